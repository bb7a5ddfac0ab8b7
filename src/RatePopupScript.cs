/*
 * Rate popup that scales in on Start and logs each action through PSDKWrapper when that instance
 * exists. The checkbox toggles checkSign. Later sets never-show only if the box is checked. Rate
 * needs a network connection; it then sets never-show, opens the store page and destroys the
 * popup.
 */
using UnityEngine;

public class RatePopupScript : MonoBehaviour
{
	public static RatePopupScript instance;

	private TweenScale tweenScaleComponent;
	public GameObject checkSign;

	private void Awake ()
	{
		instance = this;
	}

	private void Start ()
	{
		if (PSDKWrapper.Instance)
		{
			PSDKWrapper.LogEvent("Rate_Us_PopUp_Opened", false, new string[] { "Clicked", string.Empty } );
		}
		tweenScaleComponent = gameObject.GetComponent<TweenScale>();
		tweenScaleComponent.PlayForward();

		AudioManager.Play("SFX/popup_woosh", 1f);
	}

	public void DontShowMeAgainClicked ()
	{
		if (PSDKWrapper.Instance)
		{
			PSDKWrapper.LogEvent("Rate_Us_Do_Not_Show_Again_Button_Click", false, new string[] { "Clicked", string.Empty } );
		}
		AudioManager.Play("SFX/general_click_2", 1f);
		// The checkbox state is simply whether the sprite is active, and LaterButtonClicked reads
		// it.
		checkSign.SetActive(! checkSign.activeSelf);
	}

	public void LaterButtonClicked ()
	{
		if (PSDKWrapper.Instance)
		{
			PSDKWrapper.LogEvent("Rate_Us_Later_Button_Click", false, new string[] { "Clicked", string.Empty } );
		}
		AudioManager.Play("SFX/general_click_2", 1f);
		if (checkSign.activeSelf)
		{
			RateItHandler.NeverShowPopupClicked();
		}
		Destroy(gameObject);
	}

	public void RateButtonClicked ()
	{
		if (PSDKWrapper.Instance)
		{
			PSDKWrapper.LogEvent("Rate_Us_Now_Button_Click", false, new string[] { "Clicked", string.Empty } );
		}
		AudioManager.Play("SFX/general_click_2", 1f);
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Prime31.EtceteraAndroid.showAlert("Sorry!", "Please check your internet connection and try again.", "OK");
			// Returning before Destroy keeps the popup open while offline.
			return;
		}
		RateItHandler.NeverShowPopupClicked();
		Application.OpenURL(Constants.storeURL);
		Destroy(gameObject);
	}
	
}
