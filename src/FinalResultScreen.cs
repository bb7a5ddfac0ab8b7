/*
 * Drives the end-of-level results panel: on start it picks a random message for the stars earned
 * from ScoreManager, starts the star animation on FinalScreenStars and waits out a two-second
 * coroutine. Its buttons replay the current level, go back to the main menu map or hide the panel,
 * each with a click sound.
 */
using UnityEngine;
using System.Collections;

public class FinalResultScreen : MonoBehaviour {

    [SerializeField]
    private UILabel messageText; 

	// Use this for initialization
	void Start () {
		// A star count outside 0 to 3 leaves the label text unchanged.
		if (ScoreManager.instance.starsEarned == 0) {
			messageText.text = GameVariables.zeroStarMsgs [Random.Range (0, GameVariables.zeroStarMsgs.Length)];
		} else if (ScoreManager.instance.starsEarned == 1) {
			messageText.text = GameVariables.oneStarMsgs [Random.Range (0, GameVariables.oneStarMsgs.Length)];
		} else if (ScoreManager.instance.starsEarned == 2) {
			messageText.text = GameVariables.twoStarMsgs [Random.Range (0, GameVariables.twoStarMsgs.Length)];
		} else if (ScoreManager.instance.starsEarned == 3) {
			messageText.text = GameVariables.threeStarMsgs [Random.Range (0, GameVariables.threeStarMsgs.Length)];
		}
		AnimateStars ();
		StartCoroutine(CheckForRateITPopup());
	}

	IEnumerator CheckForRateITPopup (){
		yield return new WaitForSeconds (2f);
	}

	void AnimateStars (){
		// The coroutine runs on this component, so deactivating this panel stops the star
		// animation.
		StartCoroutine(FinalScreenStars.instance.AnimateStars (ScoreManager.instance.starsEarned));
	}

	public void RestartButtonClicked () {
		AudioManager.Play ("SFX/general_click_2", 1f);
        Application.LoadLevel (Application.loadedLevel);
	}

	public void HomeButtonClicked () {
		AudioManager.Play ("SFX/general_click_2", 1f);
		// Reverts to outfit 0 when the worn outfit is marked as rewarded and no uniform was
		// bought.
		GamePlayGUI.instance.ResetRewardedCostumes ();
		// Set before loading so the main menu opens on the map view.
		MainMenuScreen.mainMenuCameraPosition = MainMenuScreen.CameraPosition.Map;
        Application.LoadLevel ("MainMenu");
	}

	public void OnBackButtonClicked () {
        gameObject.SetActive(false);
		AudioManager.Play ("SFX/general_click", 1f);
    }
}
