/*
 * Destroys this object on the first frame it has no children.
 */
using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour {
	
	void Update () {
		if (transform.GetChildCount () == 0) {
			GameObject.Destroy(this.gameObject);
		}
	}
}
