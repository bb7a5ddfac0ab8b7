/*
 * Stage map screen. Start resets the scroll view and, after a short wait, scrolls to the uniform
 * shop, a centred view or the current stage button. It also shows a pending game-end popup and
 * routes the back, store and uniform-shop buttons. StageButtonItem fills currentButtonToFocus and
 * calls EmitNewStageUnlockStarParticles.
 */
using UnityEngine;
using System.Collections;

public class StageSelectScreen : MonoBehaviour 
{

	public static StageSelectScreen instance = null;

	#region Data
	
	[SerializeField]
	private ParticleEmitter starParticles;
	
	[SerializeField]
	private UIPanel scrollViewPanel;
	
	/// <summary>
	/// Read and cleared by StageButtonItem, which plays the unlock effect only while this is true.
	/// </summary>
	public static bool showNewLevelUnlockEffect;
	
	[SerializeField]
	private GameObject shop;
	
	
	#endregion
	
	internal Transform currentButtonToFocus;
	
	#region MonoBehavior functions
	
	private void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () 
	{
		scrollViewPanel.GetComponent<UIScrollView>().ResetPosition();
		StartCoroutine(AdjustScrollView());
		
		//for game end popup
		if(MainMenuScreen.shouldShowCongratulationPopup)
		{
			StartCoroutine(ShowCongratulationPopup());
			// The flag is cleared right away, so the popup appears once even though it spawns a
			// second later.
			MainMenuScreen.shouldShowCongratulationPopup = false;
		}
		
	}
	#endregion
	
  	#region Private functions
	
	//used for game end
	private IEnumerator ShowCongratulationPopup()
	{
		yield return new WaitForSeconds(1.0f);
		GameObject congratulationPopup = (GameObject)Resources.Load("Panel - Game End");
		congratulationPopup = NGUITools.AddChild(GameObject.FindGameObjectWithTag("Root"), congratulationPopup);
		congratulationPopup.SetActive(true);
	}
	
	IEnumerator AdjustScrollView()
	{
		// The wait lets StageButtonItem.Start, which sets currentButtonToFocus, run before a
		// position is chosen.
		yield return new WaitForSeconds(0.02f);
		if(!PlayerPrefs.HasKey("Uniform Store Visited")) {
			// Example: a shop at x = 1500 clamps to 1000, so the panel moves to x = -1000; a shop
			// at x = 40 clamps to 100.
			float posX = Mathf.Clamp(shop.transform.localPosition.x, 100, 1000);
			scrollViewPanel.transform.localPosition = new Vector3(-posX, 0 , 0);
		}else if(Game.noOfStagesUnlocked <= 3) {
			// With three or fewer stages unlocked, the panel shifts left by half of however much
			// the view width exceeds 1071.
			scrollViewPanel.transform.localPosition = new Vector3(-(scrollViewPanel.GetViewSize().x - 1071)*0.5f,0,0);
		}else if(currentButtonToFocus != null)
		{
			float posX = Mathf.Clamp(currentButtonToFocus.localPosition.x, 100, 1000);
			
			scrollViewPanel.transform.localPosition = new Vector3(-posX, 0 , 0);
		}
	}
	#endregion
	
	#region Public functions
	public void OnBackButtonPressed()
	{
		if(PSDKWrapper.Instance)
		{
			PSDKWrapper.LogEvent("Map", false, new string[]{ "Clicks", "Home" });
		}
		AudioManager.Play("SFX/general_click", 1.0f);
		gameObject.SetActive(false);
		ScreenHandler.instance.ShowMainMenuScreen();
	}

	public void CheerleaderShopButtonClicked()
	{
		if(PSDKWrapper.Instance)
		{
			PSDKWrapper.LogEvent("Map", false, new string[]{ "Clicks", "Clothes_Select" });
		}
		// Setting this key stops AdjustScrollView from scrolling to the shop on later visits.
		PlayerPrefs.SetInt("Uniform Store Visited" , 1);
		Application.LoadLevel("Store");
	}
	
	public void StoreButtonPressed()
	{
		AudioManager.Play("SFX/general_click", 1.0f);
		MainMenuScreen.instance.StoreButtonPressed();
	}
	
	public void EmitNewStageUnlockStarParticles(Vector3 position)
	{
		starParticles.transform.localPosition = position;
		starParticles.emit = true;
	}
	#endregion
}
