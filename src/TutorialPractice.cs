/*
 * Runs the first-time tutorials for the Freshman Tryouts and Practice Studio stages, and destroys
 * itself on any other stage or once the matching PlayerPrefs key exists. Taps in Update advance
 * from a welcome phase, and calls from outside to OnMovePerformed and OnBasketTossPerformed drive
 * the later steps. Coroutines swap the instruction text by playing its TweenScale in reverse,
 * waiting half a second and playing it forward. Each path ends by clearing Game.isTutorialOn and
 * reloading the scene, where Start then finds the stored key and skips the tutorial.
 */
using UnityEngine;
using System.Collections;

public class TutorialPractice : MonoBehaviour {
	enum TutorialPhases{
		WelcomeScreen,
		PlayMovesInstruction,
		ShowTimer,
		EndTutorialInstruction,
		EndTutorial,
		PracticeWelcomeScreen,
		PracticePlayMovesInstruction
	};

    TutorialPhases tutPhase;
    public static TutorialPractice instance;
	[SerializeField]
	GameObject onImage, offImage;
	[SerializeField]
	GameObject tapToBeginButton;
	[SerializeField]
	GameObject instruction;
	[SerializeField]
	UILabel messageText;
	[SerializeField]
	GameObject stuntHand;
	[SerializeField]
	GameObject sliderHand;
	[SerializeField]
	GameObject timeHand;
	[SerializeField]
	GameObject basketTossHand;

    private int moveCount;
    private float timeCreated;
    /// <summary>
    /// Starts at -1 so the first ShowStuntMessage, with moveCount 0, is not skipped.
    /// </summary>
    private int previousMoveCount = -1;

    // Use this for initialization
    void Awake()
    {
        instance = this;
        // Taps are ignored for two seconds after this time, which lines up with the two-second
        // delay before the tryouts welcome appears.
        timeCreated = Time.time;
    }// end of Awake

    void Start () {
		bool practice = false ;
		//enable tutorial only when player plays the game first time
		//start the tutorial , if tutorial is played only once
		if (Game.currentStage == Game.StageType.FreshManTryouts)
		{
			// The tryouts key is written only when that tutorial ends, so leaving midway shows it
			// again next time; the practice key below is written at once.
			if(!PlayerPrefs.HasKey ("Freshman Tryouts Tutorial Played")){
				Game.isTutorialOn = true;
				//disable the on off buttons here
				offImage.transform.parent.gameObject.SetActive (false);
			}
		}
		else if(Game.currentStage == Game.StageType.PracticeStudio){
			practice = true;
			if(!PlayerPrefs.HasKey ("Practice Studio Tutorial Played")){
				PlayerPrefs.SetInt ("Practice Studio Tutorial Played", 1);

				Game.isTutorialOn = true;
				//disable the on off buttons here
				offImage.transform.parent.gameObject.SetActive (false);
			}
		}
		else{
			offImage.transform.parent.gameObject.SetActive (false);
			Game.isTutorialOn = false;
		}

		tapToBeginButton.SetActive(false);
		instruction.SetActive (false);
		timeHand.SetActive (false);
		stuntHand.SetActive (false);
		basketTossHand.SetActive (false);

		//start updating tutorial moves

		if(Game.isTutorialOn)
		{
			offImage.SetActive (false);//off button will be set active in OnDisable()
			if(practice){
				ShowPracticeWelcomeMessage();
			}
			else{

				Invoke ("ShowWelcomeMessage", 2); 
			}
		}
		else{
			tapToBeginButton.SetActive (true);
			onImage.SetActive (false);//already enabled
			// The tap-to-begin button is shown and the tutorial object removed, so Update and the
			// coroutines never run in this case.
			Destroy(gameObject);
		}
	}// end of Start()

	void ShowWelcomeMessage(){
		tutPhase = TutorialPhases.WelcomeScreen;
		messageText.text = "Welcome to your first Tryouts!";

		instruction.SetActive (true);
		//start music

		AudioManager.Play("SFX/instruction_change", 1.0f);
	}

	IEnumerator ShowStuntMessage(string msg){
		// A second tap during the half-second wait would start another run for the same count;
		// previousMoveCount, set before the wait, makes that run exit here.
		if(moveCount == previousMoveCount){
			yield break;
		}

		previousMoveCount = moveCount;

		instruction.GetComponent<TweenScale> ().PlayReverse ();
		yield return new WaitForSeconds(0.5f);
        
		AudioManager.Play("SFX/instruction_change", 1.0f);
		instruction.GetComponent<TweenScale> ().PlayForward ();

		tutPhase = TutorialPhases.PlayMovesInstruction;
		messageText.text = msg;
		
		// The pointing hand only appears for the first move; OnMovePerformed hides it again.
		if(moveCount == 0){
			stuntHand.SetActive (true);
		}

		// Each stunt instruction is followed by one generated tutorial move.
		MoveButtonGeneration.instance.GenerateTutorialMove ();
	}

	void ShowPracticeWelcomeMessage(){
		tutPhase = TutorialPhases.PracticeWelcomeScreen;
		messageText.text = "Welcome to my studio!";
		
		instruction.SetActive (true);
		//start music

		AudioManager.Play("SFX/instruction_change", 1.0f);
	}

	IEnumerator ShowPracticeMovesMessage(){
		// Set before the wait, so further taps during it start no second run.
		tutPhase =TutorialPhases.PracticePlayMovesInstruction;
		yield return new WaitForSeconds(1.5f);

		timeHand.SetActive (true);
		messageText.text = "You have 30 seconds to practice all the moves for free!";
		
		instruction.SetActive (true);

		AudioManager.Play("SFX/instruction_change", 1.0f);

		//wait for a second.
		yield return new WaitForSeconds(1.0f);

		//disable instruction , and start showing moves.
		StartCoroutine(PracticeTutorialEnds ());
	}

	//changes the phase itself , but not message
	public void OnMovePerformed(){
		//stunt hant is hidden hide here
		stuntHand.SetActive (false);
		// Move 1 brings the second stunt message and move 2 the closing message; any further move
		// only hides the hand.
		moveCount++;

		if(moveCount == 1){
			StartCoroutine(ShowStuntMessage("Nice! Let's try another one!"));
		}
		if(moveCount == 2){
			StartCoroutine(ShowEndTutorialMessage());
		}
	}
	IEnumerator ShowBasketTossMessage(){
		instruction.GetComponent<TweenScale> ().PlayReverse ();
		yield return new WaitForSeconds(0.5f);

		basketTossHand.SetActive (true);

		AudioManager.Play("SFX/instruction_change", 1.0f);
		instruction.GetComponent<TweenScale> ().PlayForward ();
		
		tutPhase = TutorialPhases.PlayMovesInstruction;
		messageText.text = "You've completed 4 moves and activated the Basket Toss. Let's try it!";
	}

	/// <summary>
	/// Marks the tryouts tutorial as played and turns it off at once, before the timer message
	/// appears three seconds later.
	/// </summary>
	public void OnBasketTossPerformed(){
		instruction.GetComponent<TweenScale> ().PlayReverse ();
		
		basketTossHand.SetActive (false);
		StartCoroutine(ShowTimerMessage());

		PlayerPrefs.SetInt ("Freshman Tryouts Tutorial Played", 1);
		Game.isTutorialOn = false;
	}

	IEnumerator ShowTimerMessage(){
		yield return new WaitForSeconds(3.0f);
		
		instruction.GetComponent<TweenScale> ().PlayReverse ();
		yield return new WaitForSeconds(0.5f);

		timeHand .SetActive (true);
		
		AudioManager.Play("SFX/instruction_change", 1.0f);
		instruction.GetComponent<TweenScale> ().PlayForward ();
		
		messageText.text = "You'll have 30 seconds to practice in the Practice Studio.";
		
		
		yield return new WaitForSeconds(1.0f);
		tutPhase = TutorialPhases.ShowTimer;
	}

	IEnumerator ShowEndTutorialMessage(){
		tutPhase = TutorialPhases.EndTutorialInstruction;


		yield return new WaitForSeconds(0.5f);
        
		AudioManager.Play("SFX/instruction_change", 1.0f);
		instruction.GetComponent<TweenScale> ().PlayForward ();

		messageText.text = "You did it! Time for your tryout. Good Luck!";
		// Finishing the tryouts tutorial also marks the practice tutorial as played, so the studio
		// will not show its own.
		PlayerPrefs.SetInt ("Practice Studio Tutorial Played", 1);
		yield return new WaitForSeconds(1.0f);
		
		StartCoroutine(TutorialEnds ());
	}

	IEnumerator TutorialEnds(){
		PlayerPrefs.SetInt ("Freshman Tryouts Tutorial Played", 1);
		
		Game.isTutorialOn = false;

		yield return new WaitForSeconds(1.0f);
		// Reloading restarts the scene with isTutorialOn false and the key stored, so Start takes
		// the non-tutorial branch.
		Application.LoadLevel(Application.loadedLevel);
	}

	IEnumerator PracticeTutorialEnds(){

		Game.isTutorialOn = false;

		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	#region mono callback

	// Update is called once per frame
	void Update () {
		// Only the two welcome phases react to taps; later phases advance through moves and timed
		// coroutines.
		if(Input.GetMouseButtonDown(0) && Time.time >  timeCreated + 2){//add some time to skip messages
            if (tutPhase == TutorialPhases.WelcomeScreen)
            {
                StartCoroutine(ShowStuntMessage("Tap the move when it's in the circle!"));
            }
            else if (tutPhase == TutorialPhases.PracticeWelcomeScreen)
            {
                StartCoroutine(ShowPracticeMovesMessage());
            }
        }
	}// end of Update()
	#endregion

// end of class
}
