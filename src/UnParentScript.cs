using UnityEngine;

public class UnParentScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Moves the object to the scene root once, at Start.
		gameObject.transform.parent = null;
	}
}
