using UnityEngine;

/// <summary>
/// Only logs collisions for debugging.
/// </summary>
public class CircleCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnCollisionEnter (Collision collision){
        Debug.Log ("_+_+_+_+_+Collision!");
    }
}
