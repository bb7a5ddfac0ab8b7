/*
 * Cooldown gate for the practice studio, keeping the last-played timestamp in PlayerPrefs.
 * UpdateTime runs every second to show or hide the disabled overlay and an h/m/s countdown.
 * PracticeStudioClicked reads the overlay to allow entry or open the purchase popup.
 */
using UnityEngine;
using System;

public class PracticeStudioTimer : MonoBehaviour 
{
	public static PracticeStudioTimer instance;
	public UILabel timeText;
	[SerializeField]
	private GameObject practiceStudioDisabledImage;
	private int coolDownTime; //in seconds
	private int lastPlayedTimeStamp;
	
	private void Awake() {
		instance = this;
		coolDownTime = GameVariables.practiceStudioCoolDownTime;
	}
	
	// Use this for initialization
	void Start () 
	{
		timeText.gameObject.SetActive(false);
		if(PlayerPrefs.HasKey("Practice Studio Last Played Time")) {
			lastPlayedTimeStamp = PlayerPrefs.GetInt("Practice Studio Last Played Time", GetCurrentTimestamp());
		}else {
			// With no saved time, the field is set to the cooldown value and the stored time is
			// backdated by one cooldown, so the timeSpan check in UpdateTime passes and the studio
			// starts open.
			lastPlayedTimeStamp = coolDownTime;
			PlayerPrefs.SetInt("Practice Studio Last Played Time", GetCurrentTimestamp() - coolDownTime);
			practiceStudioDisabledImage.SetActive(true);
		}
		InvokeRepeating("UpdateTime" , 0 , 1);
	}
	
	void UpdateTime() {
		int currentTimeStamp 	= GetCurrentTimestamp();
		int timeSpan			= currentTimeStamp - lastPlayedTimeStamp;
		practiceStudioDisabledImage.SetActive(true);
		if(timeSpan >= coolDownTime || Game.IsEverythingAvailable()) {
			practiceStudioDisabledImage.SetActive(false);
			timeText.gameObject.SetActive(false);
			return;
		}
		timeText.gameObject.SetActive(true);
		
		int activationTime 		= PlayerPrefs.GetInt("Practice Studio Last Played Time", GetCurrentTimestamp());
		int timeElapsed 		= GetCurrentTimestamp() - activationTime;
		// Example with a 7200 s cooldown and 1000 s elapsed: 7200 - 1000 = 6200 s left, shown as
		// "1h 43m 20s". The modulo restarts the count after each full cooldown.
		int timeblockElapsed 	= (timeElapsed % coolDownTime);
		int timeLeftInSeconds 	= coolDownTime - timeblockElapsed;
		int hoursLeft 			= timeLeftInSeconds / 3600;
		timeLeftInSeconds 		= timeLeftInSeconds % 3600;
		int minutesLeft 		= timeLeftInSeconds / 60;
		timeLeftInSeconds 		= timeLeftInSeconds % 60;
		int secondsLeft 		= timeLeftInSeconds % 60;
		timeText.text 			= hoursLeft.ToString() + "h " + minutesLeft.ToString() + "m " + secondsLeft.ToString() + "s";
		if(timeSpan >= coolDownTime) {
			timeText.gameObject.SetActive(false);
		}
	}
	
	public void ShowInAppPopup() {
		AudioManager.Play("open_store", 1.0f);
		GameObject inappPopup = Resources.Load("Panel - Practice Studio Popup") as GameObject;
		if(inappPopup != null)
		{
			NGUITools.AddChild(NGUITools.GetRoot(gameObject), inappPopup);
		}
	}
	
	/// <summary>
	/// Returns whole seconds since a fixed UTC base, truncated to int. Stored and current times
	/// both come from here, so only their differences matter.
	/// </summary>
	public static int GetCurrentTimestamp() {
 		DateTime baseTime = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
		double ret = (System.DateTime.UtcNow - baseTime).TotalSeconds;
		return (int)ret;
	}
	
	public bool PracticeStudioClicked() {
		if(practiceStudioDisabledImage.activeSelf) {
			ShowInAppPopup();
			return false;
		}
		return true;
	}
}
