/*
 * Drives the main menu. Each button plays a click sound before it acts. On Start it jumps to stage
 * selection if the static mainMenuCameraPosition was set to Map before the scene loaded. It also
 * hides store buttons once every purchase is owned and restores store transactions on the first
 * boot. While enabled it listens to InAppController.onPurchaseCompleteEvent, so store buttons hide
 * right after a purchase.
 */
using UnityEngine;

public class MainMenuScreen : MonoBehaviour
{
	public static MainMenuScreen instance;

	public enum CameraPosition
	{
		None,
		MainScreen,
		ShopScreen,
		Map
	}
	/// <summary>
	/// This is static, so it survives scene reloads. CheckForCameraPosition reads Map once and then
	/// resets it to MainScreen.
	/// </summary>
	public static CameraPosition mainMenuCameraPosition = CameraPosition.MainScreen;
	public static bool shouldShowCongratulationPopup;

	public GameObject mainCamera;

	[SerializeField]
	private GameObject resetContainer;
	[SerializeField]
	private TweenScale settingMiniPanelTween;
	[SerializeField]
	private GameObject[] storeButtons;
	[SerializeField]
	private TweenScale playButtonTween;

	#region Hidden stuff

	[SerializeField]
	private bool isSettingWidgetHidden = true;

	private static bool isStarting = true;

	#endregion


	private void Awake()
	{
		instance = this;
	}

	private void Start ()
	{
		RateItHandler.Init();
		if (Game.isReadyForAppStore)
		{
			// Scaling to zero hides the reset controls while leaving their object active.
			resetContainer.transform.localScale = Vector3.zero;
		}
		if (isStarting)
		{
			isStarting = false;
		}
		CheckForCameraPosition();
		CheckForStoreButtons();
		// Transactions are restored only once. The flag is saved right away, so later boots skip
		// the restore.
		if (ValPlayerPrefs.GetInt("First Boot",0) == 0)
		{
			Unibiller.restoreTransactions();

			ValPlayerPrefs.SetInt("First Boot",1);

			ValPlayerPrefs.Save();
		}
	}

	private void OnEnable()
	{
		InAppController.onPurchaseCompleteEvent += CheckForStoreButtons;
	}

	private void OnDisable()
	{
		InAppController.onPurchaseCompleteEvent -= CheckForStoreButtons;
	}

	private void CheckForStoreButtons ()
	{
		if (Game.IsEverythingAvailable())
		{
			// Buttons are only hidden here. Nothing in this class shows them again.
			for (int i = 0; i < storeButtons.Length; i++)
			{
				storeButtons[i].SetActive(false);
			}
		}
	}

	private void CheckForCameraPosition ()
	{
		if (mainMenuCameraPosition == CameraPosition.Map)
		{
			ScreenHandler.instance.mainMenuPanel.SetActive(false);
			ScreenHandler.instance.ShowStageSelectionScreen();
			mainMenuCameraPosition = CameraPosition.MainScreen;
		}
	}

	public void PlayButtonPressed ()
	{
		AudioManager.Play("SFX/general_click", 1f);
		playButtonTween.PlayForward();
		if (! isSettingWidgetHidden)
		{
			settingMiniPanelTween.ResetToBeginning();
			isSettingWidgetHidden = true;
		}

		// The 1 s delay lets the play tween run before the screen changes. ShowPlayerSelectScreen
		// then resets the tween and the scale so the button looks normal on return.
		Invoke("ShowPlayerSelectScreen", 1f);
	}

	private void ShowPlayerSelectScreen ()
	{
		playButtonTween.ResetToBeginning();
		playButtonTween.transform.localScale = Vector3.one;
		gameObject.SetActive(false);
		ScreenHandler.instance.ShowPlayerSelectScreen();
	}

	public void StoreButtonPressed ()
	{
		AudioManager.Play("SFX/general_click", 1f);
		if (PSDKWrapper.Instance && ScreenHandler.instance.stageSelectScreen.activeSelf)
		{
			PSDKWrapper.LogEvent("Map", false, new string[] { "Clicks", "Store" } );
		}
		GameObject storeWidget = (GameObject)Resources.Load("Panel - Store");

		// AddChild instantiates the prefab under the object tagged "Root", so each press adds
		// another store panel.
		storeWidget = NGUITools.AddChild(GameObject.FindGameObjectWithTag("Root"), storeWidget);
		storeWidget.SetActive(true);
	}

	public void SettingsButtonPressed ()
	{
		AudioManager.Play("SFX/general_click", 1f);
		if (! isSettingWidgetHidden)
		{
			settingMiniPanelTween.PlayReverse();
		}
		else
		{
			settingMiniPanelTween.PlayForward();
		}

		// The state flips after the tween direction is chosen from the old value.
		isSettingWidgetHidden = !isSettingWidgetHidden;
	}

	public void AudioButtonClicked ()
	{
		AudioManager.Play("SFX/general_click", 1f);
	}

	public void RateButtonClicked ()
	{
		AudioManager.Play("SFX/general_click", 1f);
		Application.OpenURL(Constants.storeURL);
	}

	public void ResetButtonClicked ()
	{
		AudioManager.Play("SFX/general_click", 1f);
		// Reset deletes all PlayerPrefs, including purchase flags and the audio setting. The scene
		// reload makes every Start read the cleared values.
		Game.Reset();
		Application.LoadLevel(Application.loadedLevel);
	}

	public void ForParentsClicked ()
	{
		AudioManager.Play("SFX/general_click", 1f);

		// When offline, the alert is shown and no page is opened.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Prime31.EtceteraAndroid.showAlert("Sorry!", "Please check your internet connection and try again.", "OK");
			return;
		}

		if (PSDKWrapper.Instance)
		{
			PSDKWrapper.LogEvent("For_Parents", false, new string[] { "Clicked_From_Scene", GlobalObject.instance.currentSceneName } );
		}
		Application.OpenURL("http://www.tabtale.com/privacy_policy.html");
	}

	public void SelterexRayClicked ()
	{
		AudioManager.Play("SFX/general_click", 1f);
	}

	public void MoreGamesClicked ()
	{
		AudioManager.Play("SFX/general_click", 1f);
		GlobalObject.instance.MoreGames();
	}

	public void TestModeButtonClicked ()
	{
		// The static flag persists across the reload, and Start applies the new reset-container
		// scaling.
		Game.isReadyForAppStore = ! Game.isReadyForAppStore;
		Application.LoadLevel(Application.loadedLevel);
	}
}
