/*
 * Moves the object at constant speed in a random direction fixed at Start, adding gravity each
 * frame if gravity is set.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {
	
	public float speed = 30f;
	public bool gravity;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	private Vector3 dir;
	
	void Start () {
		dir = new Vector3 (Random.Range (0f, 360f), Random.Range (0f, 360f), Random.Range (0f, 360f)).normalized;
		// Scaling by axis keeps only its components, so the default forward axis leaves z alone.
		dir.Scale (axis);
		dir += baseDir;
	}
	
	void Update () {
		transform.Translate (dir * speed * Time.deltaTime);
		if (gravity) {
			transform.Translate (Physics.gravity * Time.deltaTime);
		}
	}
}
