using UnityEngine;

public class TimeManager : MonoBehaviour {
	public static int currentGamePlayDuration = 60;

	public static TimeManager instance;
	public UILabel timeLabel;

	internal int timeLeft;
	internal bool isUpdating;

	#region mono callback
	// Use this for initialization
	void Awake () {
		instance = this;
		// Read in Awake, so currentGamePlayDuration must be set before the scene loads.
		timeLeft = currentGamePlayDuration;
		if(Game.currentStage != Game.StageType.PracticeStudio){
			timeLabel.gameObject.SetActive(false);
		}
	}// end of Awake
	
	// Use this for initialization
	void Start () {
		timeLabel.color = Color.white;
		// Shows "00:60" for the default; this format assumes under 100 seconds.
		timeLabel.text = "00:" + timeLeft.ToString();
	}// end of start

	#endregion
	public void StartUpdatingTime(){

		// In the tutorial the timer is started later through StartUpdatingTimeInTutorial.
		if(Game.isTutorialOn)//wait to start the timer , tutorial always run for 30 second logically, so don't start the timer here
		{
		}
		else{
			// Cancel first so a repeated start never runs two timers at double speed.
			CancelInvoke("UpdateTime");
			InvokeRepeating("UpdateTime", 1.0f, 1.0f);
			Start();//update label
			isUpdating = true;
		}
	}

	public void StartUpdatingTimeInTutorial(){
		CancelInvoke("UpdateTime");
		InvokeRepeating("UpdateTime", 1.0f, 1.0f);
		Start();//update label
		isUpdating = true;
	}

	internal void StopUpdatingTime(){
		isUpdating = false;
		CancelInvoke("UpdateTime");
	}

	void UpdateTime(){
		// Ticks are skipped, not lost, while not Playing, so pausing freezes the count.
		if(Game.gameState != Game.GameState.Playing){
			return;
		}

		timeLeft --;

		if(timeLeft <= 0){
			CancelInvoke("UpdateTime");
			timeLeft = 0;
			timeLabel.text = "00:" + timeLeft.ToString();
			GameController.instance.OnActOver();
		}
		// Falls through after OnActOver with timeLeft 0, so the label ends as "00:00".
		if(timeLeft >= 10){
			timeLabel.text = "00:" + timeLeft.ToString();
		}
		else{
			timeLabel.text = "00:0" + timeLeft.ToString();
		}

		// At 10 the label turns red; 10 and 5 get a bell and larger punch, the others from 9 to 1
		// get a tick.
		if(timeLeft == 10){
			timeLabel.color = Color.red;
			AudioManager.Play("SFX/warning_bell", 1.0f);
			iTween.PunchScale(timeLabel.gameObject, new Vector3(0.2f,0.2f,0.2f) ,0.5f);
		}
		else if (timeLeft == 5){
			AudioManager.Play("SFX/warning_bell", 1.0f);
			iTween.PunchScale(timeLabel.gameObject, new Vector3(0.2f,0.2f,0.2f) ,0.5f);
		}
		else if(timeLeft < 10 && timeLeft > 0)
		{
			AudioManager.Play("SFX/clock_tick", 1.0f);
			iTween.PunchScale(timeLabel.gameObject, new Vector3(0.1f,0.1f,0.1f) ,0.5f);
		}
	}
}
