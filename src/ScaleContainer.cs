using UnityEngine;

//Attach this script on the container. 
//Please make container into NGUI mode instead of ScreenUI
// This script would ensure that the container ends up covering the full screen. NO MATTER WHAT
public class ScaleContainer : MonoBehaviour 
{	
	// Use this for initialization
	void Start () 
	{
		// Horizontal scale is 1 when the screen is 3:2; for a 16:9 screen it is about 1.185.
		float aspectRatio = (float)Screen.width/ Screen.height;
		transform.localScale = new Vector3(aspectRatio/1.5f,1,1);
	}
}
