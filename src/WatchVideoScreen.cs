/*
 * Offers extra time for watching a video. The watch button waits half a second, sets 15 seconds
 * left and hides the screen, then after one more second restarts the timer and the game. Closing
 * goes to the results instead. instance is set in Start, so this object does not register until it
 * first becomes active.
 */
using UnityEngine;

public class WatchVideoScreen : MonoBehaviour {

    public static WatchVideoScreen instance;
	// Use this for initialization
	void Start () {
        instance = this;
	}

    public void CloseButtonClicked()
    {
        gameObject.SetActive(false);
        GamePlayScreenHandler.instance.Invoke("ShowFinalResultScreen", 1f);
        AudioManager.Play("SFX/general_click");
    }

    public void ButtonWatchVideo()
    {
        Debug.Log("ButtonWatchVideo");
        AudioManager.Play("SFX/general_click");
        Invoke("OnSuccessfulVideoWatched", 0.5f);
    }

    void OnSuccessfulVideoWatched()
    {
        TimeManager.instance.timeLeft = 15;
        TimeManager.instance.Invoke("StartUpdatingTime", 1f);
        GameController.instance.Invoke("StartGame", 1f);
        gameObject.SetActive(false);
    }



}
