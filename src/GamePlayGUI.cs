/*
 * Runs the in-game HUD: it hides the shot effects, the score bar in the practice studio and the
 * pause button until the tutorial is finished, and starts play when the player taps. The practice
 * studio starts at once and records a start timestamp in PlayerPrefs; other stages first run a
 * four-second 3, 2, 1, GO countdown. Starting calls GameController, TimeManager and
 * MoveButtonGeneration in that order. Other handlers reload the scene, go to the main menu, toggle
 * the tutorial or reset a rewarded outfit, and the static instance is set in Awake so other
 * scripts can reach it from Start on.
 */
using UnityEngine;
using System.Collections;

public class GamePlayGUI : MonoBehaviour {
    
    /// <summary>
    /// Assigned in Awake; if several exist, the last one awakened wins.
    /// </summary>
    public static GamePlayGUI instance;
    
    [SerializeField]
    private GameObject scoreBar;
    
    [SerializeField]
    private GameObject tapToBeginGO;
    
    [SerializeField]
    private GameObject perfectShotParticles;
    
    [SerializeField]
    private GameObject goodShotParticles;
    
    [SerializeField]
    private GameObject timer;
    
    [SerializeField]
    private GameObject timer3;
    
    [SerializeField]
    private GameObject timer2;
    
    [SerializeField]
    private GameObject timer1;
    
    [SerializeField]
    private GameObject timerGO;

    [SerializeField]
    private GameObject pause;

    void Awake () {
		instance = this;
	}
    
    void Start () {
        perfectShotParticles.SetActive (false);
        goodShotParticles.SetActive (false);
        if (Game.currentStage == Game.StageType.PracticeStudio) {
            scoreBar.SetActive (false);
        }

        if(!TutorialStageSelectScreen.IsTutorialFinished()) {
            pause.SetActive(false);
        }
    }
    
    public void StartButtonClicked () {
        AudioManager.Play ("SFX/general_click", 1f);
        tapToBeginGO.SetActive (false);
        
        if (Game.currentStage == Game.StageType.PracticeStudio) {
            GameController.instance.StartGame ();
            TimeManager.instance.StartUpdatingTime ();
            MoveButtonGeneration.instance.StartGeneration ();
            // Saved as the practice studio's last played time; PlayerPrefs.Save writes it to disk
            // now rather than at quit.
            PlayerPrefs.SetInt ("Practice Studio Last Played Time", PracticeStudioTimer.GetCurrentTimestamp ());
            PlayerPrefs.Save ();
        }
        else {
            timer.SetActive (true);
            StartCoroutine (CountDown());   
        }
    }
    
    /// <summary>
    /// Each step shows just one of the 3, 2, 1 and GO images for one second with a tick, then the
    /// whole timer is hidden.
    /// </summary>
    IEnumerator CountDown () {
        AudioManager.Play ("SFX/countdown_tick", 1f);
        timer3.SetActive (true);
        timer2.SetActive (false);
        timer1.SetActive (false);
        timerGO.SetActive (false);
        yield return new WaitForSeconds (1f);
        timer3.SetActive (false);
        timer2.SetActive (true);
        timer1.SetActive (false);
        timerGO.SetActive (false);
        AudioManager.Play ("SFX/countdown_tick", 1f);
        yield return new WaitForSeconds (1f);
        timer3.SetActive (false);
        timer2.SetActive (false);
        timer1.SetActive (true);
        timerGO.SetActive (false);
        AudioManager.Play ("SFX/countdown_tick", 1f);
        yield return new WaitForSeconds (1f);
        timer3.SetActive (false);
        timer2.SetActive (false);
        timer1.SetActive (false);
        timerGO.SetActive (true);
        AudioManager.Play ("SFX/countdown_tick", 1f);
        yield return new WaitForSeconds (1f);
        timer.SetActive (false);

        // Checked after the delay: pressing pause during the countdown sets the state to Pause
        // through ShowPauseScreen, so the game is then not started here.
        if(Game.gameState == Game.GameState.Start || Game.gameState == Game.GameState.Playing)
        {
            GameController.instance.StartGame ();
            TimeManager.instance.StartUpdatingTime ();
            MoveButtonGeneration.instance.StartGeneration ();
        }
    }
    
    public void PauseButtonClicked () {
        AudioManager.Play ("SFX/general_click", 1f);
        GamePlayScreenHandler.instance.ShowPauseScreen ();
    }

    public void RestartButtonClicked () {
        // Invoke finds RestartClicked by name after half a second, so renaming that method breaks
        // this without a compile error.
        Invoke ("RestartClicked", .5f);
    }

    void RestartClicked () {
        Application.LoadLevel (Application.loadedLevel);
    }

    public void MainMenuButtonClicked () {
        // Same delayed call by name as restart, here to MainMenuClicked.
        Invoke ("MainMenuClicked", .5f);
    }

    void MainMenuClicked () {
        Application.LoadLevel ("MainMenu");
    }

    public void OnBackButtonClicked () {
        gameObject.SetActive(false);
    }

	public void TutorialButtonClicked () {
        AudioManager.Play ("SFX/general_click", 1f);
		// Flips the flag and reloads, so the scene starts over with the tutorial switched.
		Game.isTutorialOn = !Game.isTutorialOn;
		Application.LoadLevel (Application.loadedLevel);
	}

    /// <summary>
    /// Shows the effect for one second; it only runs when the caller passes it to StartCoroutine.
    /// </summary>
    public IEnumerator ShowPerfectShotParticles (Vector3 pos) {
        perfectShotParticles.SetActive (true);
        yield return new WaitForSeconds (1f);
        perfectShotParticles.SetActive (false);
    }
    
    public IEnumerator ShowGoodShotParticles (Vector3 pos) {
        goodShotParticles.SetActive (true);
        yield return new WaitForSeconds (1f);
        goodShotParticles.SetActive (false);
    }

	/// <summary>
	/// Resets to outfit 0 only when no uniform is purchased and the current outfit's status string
	/// is "rv".
	/// </summary>
	public void ResetRewardedCostumes () {
		if (!Game.IsUniformPurchased ()) {
			if(Game.uniformStatus[Game.currentOutfitIndex] == "rv") {
				Game.currentOutfitIndex = 0;
			}
		}
	}
}
