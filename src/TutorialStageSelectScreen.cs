/*
 * Runs the stage-map tutorial as a step machine saved in PlayerPrefs under "TutorialStep" by enum
 * name. Start removes this object once the tutorial is finished, otherwise it shows the saved
 * step. Each step's coroutine shows the fader, highlights a button and sets the bubble text. Fader
 * clicks advance Welcome, KeepCompeting and StudioClosed, the store button saves TryOuts, and
 * NewUniform moves to KeepCompeting as soon as it shows. End marks the tutorial finished, which
 * ScreenHandler checks before showing ads.
 */
using UnityEngine;
using System.Collections;

public class TutorialStageSelectScreen : MonoBehaviour 
{	
	public enum TutorialStep 
	{
		Welcome,
		UniformStore,
		TryOuts,
		NewUniform,
		KeepCompeting,
		StudioUnlocked,
		StudioClosed,
		End
	};
	
	
	#region ComponentData
	
	[SerializeField]
	private TweenAlpha fadedBG;
		
	[SerializeField]
	private UISprite labelStore;
	
	[SerializeField]
	private UISprite storeButton;
	
	[SerializeField]
	private UISprite labelFT;
	
	[SerializeField]
	private UISprite freshmanTryoutsButton;
	
	[SerializeField]
	private UISprite freshmanButton;
	
	//instruction
	[SerializeField]
	private UILabel instructionText;
	
	[SerializeField]
	private TweenScale thoughtBubbleTween;
	
	[SerializeField]
	private UISprite labelPS;
	
	[SerializeField]
	private UISprite practiceStudioButton;
	
	#endregion
	
	private float timeTutorialStepShown;
	
	#region static functions
	
	public static void SetCurrentTutorial(TutorialStep step)
	{
		// Saved immediately so the step survives quitting the app.
		PlayerPrefs.SetString("TutorialStep" , step.ToString());
		PlayerPrefs.Save();
	}
	
	public static TutorialStep GetCurrentTutorial()
	{
		try
		{
			// Any stored value that fails to parse, including an absent key, ends in the catch and
			// falls back to Welcome. Parsing ignores case.
			TutorialStep step = (TutorialStep)System.Enum.Parse(typeof(TutorialStep) , PlayerPrefs.GetString("TutorialStep") , true);
			return step;
 		}
		catch(System.Exception)
		{
			
		}
		return TutorialStep.Welcome;
	}
	
	public static bool IsTutorialFinished()
	{
		// A missing key reads as 0, so a new install counts as unfinished.
		return PlayerPrefs.GetInt("TutorialFinished" , 0) != 0;
	}
	
	public static void SetTutorialFinished()
	{
		PlayerPrefs.SetInt("TutorialFinished" , 1);
		PlayerPrefs.Save();
	}
	#endregion
	// Use this for initialization
	void Start () 
	{
		// Both overlays start hidden, so a finished tutorial leaves nothing on screen and each
		// step turns on only what it needs.
		fadedBG.gameObject.SetActive(false);
		thoughtBubbleTween.gameObject.SetActive(false);
		if(IsTutorialFinished())
		{
			Destroy(gameObject);
			return;
		}
		
		TutorialStep currentStep = TutorialStageSelectScreen.GetCurrentTutorial();

		
		ShowTutorial(currentStep);
	}
	
	void ShowTutorial(TutorialStep step) {
		// Recorded so OnFaderClicked can ignore clicks in the first second of each step.
		timeTutorialStepShown = Time.time;
 		if(step == TutorialStep.Welcome){
			StartCoroutine(ShowWelcomeMessage());
		}
		else if(step == TutorialStep.UniformStore){
			StartCoroutine(ShowUniformStoreMessage());
		}
		else if(step == TutorialStep.TryOuts){
			StartCoroutine(ShowTryOutsMessage());
		}
		else if(step == TutorialStep.NewUniform){
			StartCoroutine(ShowNewUniformMessage());
		}
		else if(step == TutorialStep.KeepCompeting){
			StartCoroutine(ShowKeepCompetingMessage());
		}
		else if(step == TutorialStep.StudioUnlocked){
			StartCoroutine(ShowStudioUnlockedMessage());
		}
		else if(step == TutorialStep.StudioClosed){
			StartCoroutine(ShowStudioClosedMessage());
		}

		else if(step == TutorialStep.End){
			// Marking the tutorial finished makes Start destroy this object on later visits. It
			// also adds one satisfaction point.
			SetTutorialFinished();
			fadedBG.gameObject.SetActive(false);
			Destroy(gameObject);
			RateItHandler.AddSatisfactionPoints(1);
		}
		else{
			// Only a value outside the named steps reaches here, such as a number Enum.Parse
			// accepted. The tutorial closes without being marked finished.
			fadedBG.gameObject.SetActive(false);
			Destroy(gameObject);
		}
	}
	
	
	#region message coroutine
	
	IEnumerator ShowWelcomeMessage()
	{
 		ShowFader();
		AudioManager.Play("SFX/select_cheerleader3", 1.0f);
		AudioManager.Play("SFX/instruction_change", 1.0f);
 		ChangeMessageText("Ready to be the BEST cheerleader?");
	 	yield break;
	}

	//Store
	IEnumerator ShowUniformStoreMessage()
	{
		ShowFader();
		// Depth 6 over 5 draws the label on top of its button.
		labelStore.depth = 6;
 		storeButton.depth = 5;
		AnimateButton(storeButton.gameObject);
		
		// The listener only saves TryOuts and does not call ShowTutorial, so the new step appears
		// the next time Start runs.
		storeButton.GetComponent <UIButton>().onClick.Add(new EventDelegate(delegate()
		{		
			TutorialStageSelectScreen.SetCurrentTutorial (TutorialStageSelectScreen.TutorialStep.TryOuts);
		}));
		AudioManager.Play("SFX/instruction_change", 1.0f);
		ChangeMessageText("Let's go to the uniform store and" +
			" pick our favorite cheer colors!");
		yield break;
	}
	
	//Tryouts
	IEnumerator ShowTryOutsMessage()
	{
	 	//to ensure that the tryout panel is shown again
		PlayerPrefs.DeleteKey("Freshman Tryouts Tutorial Played");
		ShowFader();
		AudioManager.Play("SFX/select_cheerleader3", 1.0f);
		labelFT.depth = 6;
 		freshmanTryoutsButton.depth = 5;
		AnimateButton(freshmanTryoutsButton.gameObject);
		// The Freshman building gets its normal sprite and a working collider for this step.
		freshmanTryoutsButton.GetComponent <UISprite>().spriteName = "SC_Building_Freshman";
		freshmanTryoutsButton.GetComponent <Collider>().enabled = true;
		AudioManager.Play("SFX/instruction_change", 1.0f);
		ChangeMessageText("You look GREAT! Let's go to our first tryouts!");
		yield break;
	}

	//New Uniform
	IEnumerator ShowNewUniformMessage()
	{
		ShowFader();
		AudioManager.Play("SFX/select_cheerleader3", 1.0f);
		AudioManager.Play("SFX/instruction_change", 1.0f);
		ChangeMessageText("You made the team and earned a new uniform! Let's try it on!");
	  	// Opens the uniform popup under the Root-tagged object. KeepCompeting is saved at once, so
	  	// the next visit shows that step instead of this popup.
	  	GameObject uniformtutorialPopup = (GameObject)Resources.Load("Panel -  Tutorial Uniform Popup");
		NGUITools.AddChild(GameObject.FindGameObjectWithTag("Root"), uniformtutorialPopup);
		TutorialStageSelectScreen.SetCurrentTutorial (TutorialStageSelectScreen.TutorialStep.KeepCompeting);
		yield break;
	}
	
	//KeepCompeting
	IEnumerator ShowKeepCompetingMessage()
	{
		ShowFader();
		AudioManager.Play("SFX/select_cheerleader3", 1.0f);
		AudioManager.Play("SFX/instruction_change", 1.0f);
		ChangeMessageText("Let's keep competing! Maybe we can make JV!");
		yield break;
	}
	#endregion
	
	//Studio	
	IEnumerator ShowStudioUnlockedMessage()
	{
		//to ensure that it can be shown again
		PlayerPrefs.DeleteKey("Practice Studio Tutorial Played");
		ShowFader();
		AudioManager.Play("SFX/select_cheerleader3", 1.0f);
		labelPS.depth = 6;
 		practiceStudioButton.depth = 5;
		AnimateButton(practiceStudioButton.gameObject);
		practiceStudioButton.GetComponent <UISprite>().spriteName = "SC_Building_Practice";
		AudioManager.Play("SFX/instruction_change", 1.0f);
		ChangeMessageText("My studio unlocked! Let's try all the" +
			" moves for free!");
		yield break;
	}
	
	//StudioClosed
	IEnumerator ShowStudioClosedMessage()
	{
		ShowFader();
 		AudioManager.Play("SFX/select_cheerleader3", 1.0f);
		AudioManager.Play("SFX/instruction_change", 1.0f);
		ChangeMessageText("My Studio is now closed but come back later!");
		yield break;
	}
	
	void ChangeMessageText(string msg)
	{
		thoughtBubbleTween.gameObject.SetActive(true);
		// Restarting the scale tween pops the bubble in again on every message change.
		thoughtBubbleTween.ResetToBeginning();	
		thoughtBubbleTween.PlayForward();
		instructionText.text = msg;
	}
	
	void AnimateButton(GameObject currentButton)
	{
		// Adds a tween that bobs the button 5 units above and below its original position,
		// ping-ponging over 0.3 s.
		currentButton.AddComponent<TweenPosition>();
		TweenPosition tweenPosition = currentButton.GetComponent<TweenPosition>();
		tweenPosition.duration = 0.3f;
		Vector3 originalPosition = currentButton.transform.localPosition;
		tweenPosition.style = UITweener.Style.PingPong;
		tweenPosition.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		tweenPosition.from = new Vector3(originalPosition.x, originalPosition.y - 5 ,originalPosition.z);
		tweenPosition.to = new Vector3(originalPosition.x, originalPosition.y + 5, originalPosition.z);
	}
	
	
	void ShowFader()
	{
		fadedBG.gameObject.SetActive(true);
		fadedBG.PlayForward();
	}
	
	// Called when the faded background is clicked
 	public void OnFaderClicked()
	{	
 		//to controll the mis-click issue
		if(Time.time < timeTutorialStepShown + 1.0f) 
			return;
		// Only these three steps advance by clicking the fader; in every other step a click does
		// nothing.
		TutorialStep step = TutorialStageSelectScreen.GetCurrentTutorial();
		
  	 	if(step == TutorialStep.Welcome)
		{
			TutorialStageSelectScreen.SetCurrentTutorial(TutorialStep.UniformStore);
			ShowTutorial(TutorialStep.UniformStore);
		}
		else if(step == TutorialStep.KeepCompeting)
		{
	 		TutorialStageSelectScreen.SetCurrentTutorial(TutorialStep.StudioUnlocked);
			ShowTutorial(TutorialStep.StudioUnlocked);
		}
		else if(step == TutorialStep.StudioClosed)
		{
	 	 	TutorialStageSelectScreen.SetCurrentTutorial(TutorialStep.End);
			ShowTutorial(TutorialStep.End);
		}
	}
}
