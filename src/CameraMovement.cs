/*
 * Plays the opening camera move. Start saves the pose placed in the scene and jumps the camera to
 * a fixed raised, tilted pose. One second later, iTween moves and rotates it back over one second.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

    Vector3 finalPosition;
    Vector3 finalEulerAngles;
	// Use this for initialization
	void Start () {

        finalPosition = transform.position;
        finalEulerAngles = transform.localEulerAngles;

        transform.position = new Vector3(0f, 25f, -28f);
        transform.localEulerAngles = new Vector3(40f, 0, 0);

        Invoke("StartMovement", 1f);
	}

    void StartMovement()
    {
        iTween.MoveTo(gameObject, finalPosition, 1f);
        iTween.RotateTo(gameObject, finalEulerAngles, 1f);
    }
	
}
