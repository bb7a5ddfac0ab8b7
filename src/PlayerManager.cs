using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns the three dancers, replays tapped moves with a slight stagger, and runs the basket toss
/// and ending sequences.
/// </summary>
public class PlayerManager : MonoBehaviour {
	public static PlayerManager instance = null;
	[SerializeField]
	private Transform player0InitialPos;
	[SerializeField]
	private Transform player1InitialPos;
	[SerializeField]
	private Transform mainPlayerInitialPos;
	[SerializeField]
	private GameObject confettiParticles;

	internal PlayerAnimationScript player0;
	internal PlayerAnimationScript player1;
	internal PlayerAnimationScript mainPlayer;
	string currentAnimName = string.Empty;
    /// <summary>
    /// Static so other scripts can read it without a reference; Awake resets both flags because
    /// statics survive a scene reload.
    /// </summary>
    internal static bool isPerformingMove;
	internal static bool isPerformingBasketToss = false;
	iTween.EaseType cameraEase = iTween.EaseType.spring;

	//called just before object gets enabled
	void Awake(){
		isPerformingMove = false;
		isPerformingBasketToss = false;
		instance = this;
	}

	//called just before object gets created
	void Start () {
		confettiParticles.SetActive(false);

		//let players instantiated on the field at their position and set their animations.
		//load the cheerleader
		string cheerleaderPath = string.Format("Cheerleaders/{0}", "Cheerleader_InGame");
		GameObject cheerleader = Resources.Load(cheerleaderPath) as GameObject;

		// Each dancer is renamed right after spawning; PlayerScript picks hair by these exact
		// names, so they must not change.
		GameObject player = (GameObject)GameObject.Instantiate(cheerleader,mainPlayerInitialPos.position, Quaternion.Euler(0,180,0));//main player
		player.transform.parent = transform;
		player.name = cheerleader.name;
		mainPlayer = player.GetComponent<PlayerAnimationScript>();
		player.name = "Main Player";

		player = (GameObject)GameObject.Instantiate(cheerleader,player0InitialPos.position, Quaternion.Euler(0,180,0));//player 0
		player.transform.parent = transform;
		player.name = cheerleader.name;
		player0 = player.GetComponent<PlayerAnimationScript>();
		player.name = "Player 0";

		player = (GameObject)GameObject.Instantiate(cheerleader,player1InitialPos.position, Quaternion.Euler(0,180,0));//player 1
		player.transform.parent = transform;
		player.name = cheerleader.name;
		player1 = player.GetComponent<PlayerAnimationScript>();
		player.name = "Player 1";
		
		cheerleader = null;
	}

    /// <summary>
    /// play moves paramter is name of the clip animation
    /// </summary>
    /// <param name="animationName"></param>
	public void OnCheerMoveButtonClicked(string animationName){
		// Stored in a field because the delayed Invoke calls take no argument and read it later.
		currentAnimName = animationName;
		isPerformingMove = true;

		mainPlayer.animationComponent.Play(currentAnimName);

		// The backup dancers start 0.05 s and 0.1 s after the main dancer, giving a ripple instead
		// of a unison move.
		Invoke("PlayPlayer1Anim", 0.05f);
		Invoke("PlayPlayer2Anim", 0.1f);

		//cheerleader animation finish
		Invoke("FinishMove",  mainPlayer.animationComponent[currentAnimName].clip.length);
	}

	// paramter is animation name
	public void PlayBackCheerleadersAnimation(string animationName){
		player0.animationComponent.Play(animationName);
		player1.animationComponent.Play(animationName);
	}

	void PlayPlayer1Anim(){
		player0.animationComponent.Play(currentAnimName);
	}

	void PlayPlayer2Anim(){
		player1.animationComponent.Play(currentAnimName);
	}

	void FinishMove(){
		isPerformingMove = false;
	}

	/// <summary>
	/// Function is to play the move , this function is called when user click on basket toss button
	/// </summary>
	public void PlayBasketToss(){
		isPerformingBasketToss = true;
		isPerformingMove = true;

		//set animations according to the position
		player0.transform.position = new Vector3(2, 0, -4);
		player0.transform.localEulerAngles = new Vector3(0, -90, 0);

		player1.transform.position = new Vector3(-2, 0, -4);
		player1.transform.localEulerAngles = new Vector3(0, 90, 0);

		mainPlayer.transform.position = new Vector3(0, 0, -4);

		StartCoroutine(StartJumpAnimation());
		StartCoroutine(StartCameraMovement());
	}

	IEnumerator StartCameraMovement(){
		yield return new WaitForSeconds(0.5f);

		// This sets iTween's global default ease, so it also affects every later iTween call that
		// names no ease of its own.
		iTween.Defaults.easeType = cameraEase;
		// Moves add up to zero (2 + 6 - 8), so the camera ends at its starting height if no other
		// tween runs.
		iTween.MoveBy(Camera.main.gameObject, new Vector3(0,2,0), 0.5f);

		yield return new WaitForSeconds(0.6f);
		iTween.MoveBy(Camera.main.gameObject, new Vector3(0,6,0), 1f);
		yield return new WaitForSeconds(1.5f);
		iTween.MoveBy(Camera.main.gameObject, new Vector3(0,-8,0), 1f);
	}

	//called by coroutine
	IEnumerator StartJumpAnimation(){
		yield return new WaitForSeconds(0.5f);
		
		//play picks animation
		player0.animationComponent.Play("pick");
		player1.animationComponent.Play("pick");
		
		//wait
		yield return new WaitForSeconds(0.22f);
		
		//pick one of the two toss animations at random
		if(Random.value < 0.5f)//50% change of same animation
		{
			mainPlayer.animationComponent.Play("toss1");
		}
		else{
			mainPlayer.animationComponent.Play("toss2");//other move same
		}
		
		//wait till animation finish
		yield return new WaitForSeconds(3);

		//finally, call action completion event
		OnBasketTossFinished();
	}

	void OnBasketTossFinished(){
		if (Game.currentStage != Game.StageType.PracticeStudio) {
			// Practice Studio doesn't generate moves, so nothing is restarted there.
			MoveButtonGeneration.instance.GenerateNextMove (1.0f);//start generating movesa fter some time
		}
		isPerformingBasketToss = false;
		isPerformingMove = false;

		//reset cheerleader position to original
		player0.transform.position = player0InitialPos.position;
		player0.transform.localEulerAngles = new Vector3(0, -180, 0);
		player1.transform.position = player1InitialPos.position;
		player1.transform.localEulerAngles = new Vector3(0, -180, 0);
		mainPlayer.transform.position = mainPlayerInitialPos.position;
		//now user can perform moves
	}

	/// <summary>
	/// This util function is to play the animations , this function is called when actionfinished
	/// </summary>
	public IEnumerator ShowEndingAnimations(){
		// Waits up to 10 x 0.5 s = 5 s for a running move to end, then plays the ending anyway.
		int i = 0;

		while(i<10){
			if(isPerformingMove){
				yield return new WaitForSeconds(0.5f);
			}
			else{
				break;
			}
			i++;
		}

		// Idle is set to non-looping so the hand raise can take over; it is set back to Loop after
		// the 4 s wait.
		mainPlayer.animationComponent["idle"].wrapMode = WrapMode.Default;
		player0.animationComponent["idle"].wrapMode = WrapMode.Default;
		player1.animationComponent["idle"].wrapMode = WrapMode.Default;
		player0.animationComponent.Play("finishedhandraise");
		player1.animationComponent.Play("finishedhandraise");
		mainPlayer.animationComponent.Play("finishedhandraise");
		
		//play cheer positive sound
		if(ScoreManager.instance.starsEarned > 0 || Game.isTutorialOn)
		{
			AudioManager.Play("SFX/level_clear",1);
		}
		////show the particles on screen
		confettiParticles.SetActive(true);
		
		//move the camera back
		iTween.MoveTo(Camera.main.gameObject, new Vector3(0,Camera.main.transform.position.y,-25),4);
		
		yield return new WaitForSeconds(4.0f);
		
		//back to idle animation
		mainPlayer.animationComponent["idle"].wrapMode = WrapMode.Loop;
		
		player0.animationComponent["idle"].wrapMode = WrapMode.Loop;
		player1.animationComponent["idle"].wrapMode = WrapMode.Loop;
		player0.animationComponent.Play("idle");
		player1.animationComponent.Play("idle");
		mainPlayer.animationComponent.Play("idle");

		yield return new WaitForSeconds(1.0f);

		//create effect that Game is over , move to score screen
		if(Game.currentStage == Game.StageType.PracticeStudio){
			GameController.instance.OnCheerFinishPracticeStudio();
		}
		else{
			GameController.instance.OnCheerFinishCompetition();
		}
	}
}
