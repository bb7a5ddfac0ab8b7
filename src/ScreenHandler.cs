/*
 * Switches the main-menu scene between its main menu, character select and stage select panels,
 * and publishes a static instance for the other screens. An interstitial is shown on each switch
 * or store popup once the tutorial is finished and ads have not been removed.
 */
using UnityEngine;

public class ScreenHandler : MonoBehaviour 
{
	public static ScreenHandler instance;
	
	#region Data
	
	[SerializeField]
	private GameObject mainScreenParticleEffects;
	
	#endregion
	
	#region Components
	
	public GameObject mainMenuPanel;
	
	public GameObject characterSelectPanel;
	
	public GameObject stageSelectScreen;
	
	#endregion
	
	#region MonoBehaviour functions
	
	private void Awake()
	{
		// Game settings load before any panel is toggled on.
		Game.LoadGameSettings();
		instance = this;
		mainMenuPanel.SetActive(true);
		characterSelectPanel.SetActive(false);
		stageSelectScreen.SetActive(false);
	}
	
	// Use this for initialization
	void Start () 
	{
		if(GameObject.Find("AudioManager"))
		{
			// If a GameObject named AudioManager is found when this scene starts, it is destroyed.
			Destroy(GameObject.Find("AudioManager"));
		}
	}
	#endregion
	
	#region Public functions
	
	public void ShowMainMenuScreen()
	{
		instance.mainScreenParticleEffects.SetActive(true);
		mainMenuPanel.SetActive(true);
		ShowSceneTransitionInterstitial();
	}

	public void ShowPlayerSelectScreen()
	{
		instance.mainScreenParticleEffects.SetActive(false);
		characterSelectPanel.SetActive(true);
		PlayerSelectScreen.instance.OnFocus();
		ShowSceneTransitionInterstitial();
	}
	
	public void ShowStageSelectionScreen()
	{
		instance.mainScreenParticleEffects.SetActive(false);
		stageSelectScreen.SetActive(true);
		ShowSceneTransitionInterstitial();
	}
	
	public void ShowStorePopup()
	{
		if(mainMenuPanel.activeSelf)
		{
			mainScreenParticleEffects.SetActive(false);
		}
		// The store prefab is instantiated under the object tagged "Root".
		GameObject popUpPanel = (GameObject)Resources.Load("Panel - Store");
		popUpPanel = NGUITools.AddChild(GameObject.FindGameObjectWithTag("Root"), popUpPanel);
		popUpPanel.SetActive(true);
		ShowSceneTransitionInterstitial();
	}
	#endregion
	
	#region Private functions
	
	void ShowSceneTransitionInterstitial() {
		// A missing "NoAds Purchased" key reads as 0, so ads keep showing until that key is set to
		// 1.
		if(PSDKWrapper.Instance && PlayerPrefs.GetInt("NoAds Purchased") != 1 && TutorialStageSelectScreen.IsTutorialFinished()) {
			PSDKWrapper.Instance.ShowPopup(PSDKWrapper.kInterstitialKey);
		}	
	}
	#endregion
	
}
