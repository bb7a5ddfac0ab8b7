using UnityEngine;

public class TutorialUniformPopup  : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void OpenStoreButton()
	{
		AudioManager.Play("SFX/general_click_2", 1.0f);
		if(PSDKWrapper.Instance)
		{
			PSDKWrapper.LogEvent("Map", false, new string[]{ "Clicks", "Clothes_Select" });
		}
		// This uses a different key from the map's shop button, so it does not change how the map
		// scrolls.
		PlayerPrefs.SetInt("Uniform Store Visited After Popup" , 1);
		Application.LoadLevel("Store");
	}
	
	
	
}
