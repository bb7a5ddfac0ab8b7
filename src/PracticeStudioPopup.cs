/*
 * Popup that copies the practice studio countdown once per second. It closes itself, turning the
 * main camera back on when a main menu exists, and starts the unlock-everything purchase.
 */
using UnityEngine;

public class PracticeStudioPopup : MonoBehaviour 
{
	public UILabel timerText;
	// Use this for initialization
	void Start () 
	{
		InvokeRepeating("UpdateTime" , 0 , 1);
	}
	
	void UpdateTime() {
		// Reads the label text directly, so PracticeStudioTimer.instance must exist while this
		// popup is open.
		timerText.text = PracticeStudioTimer.instance.timeText.text;
	}
	
	public void OnBackButtonClicked() {
		AudioManager.Play("SFX/general_click_2", 1.0f);
		if(MainMenuScreen.instance) {
			MainMenuScreen.instance.mainCamera.SetActive(true);
		}
		Destroy(gameObject);
	}
	
	public void IAPBtnUnlockEverything() {
		AudioManager.Play("SFX/general_click_2", 1.0f);
		InAppController.instance.PurchaseProduct(InAppController.unlockEverythingInAppIdentifier, "Practice Studio Popup");
	}
}
