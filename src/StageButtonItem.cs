/*
 * One marker or building on the stage map. Start takes the stage type as its index, and
 * ApplySettings compares it with Game.noOfStagesUnlocked to pick the sprite, collider and lock
 * state. The newest stage registers itself as the scroll focus and bobs, optionally after a
 * delayed unlock effect. A click checks locks and the practice studio cooldown, sets the round
 * duration and current stage, then loads GamePlay.
 */
using UnityEngine;
using System.Collections;

public class StageButtonItem : MonoBehaviour 
{

	#region Data
	
	[SerializeField]
	private bool isBuilding;
	[SerializeField]
	private Game.StageType myStageType;	
	private UISprite thisSprite;
	private UIButton myButton;
	private bool isStageLocked;
	private int itemIndex;
	private string buildingName;
	
	#endregion
	
	#region MonoBehaviour functions
	
	void Start()
	{
		thisSprite 			= gameObject.GetComponent<UISprite>();
		// The sprite set in the scene is kept as the building's base name, used for the locked
		// "_InActive" variant.
		buildingName 		= thisSprite.spriteName;
		myButton 				= GetComponent<UIButton>();
		itemIndex 			= (int)myStageType;
		ApplySettings();
	}
	#endregion
	
	#region Private functions
	
	private void ApplySettings()
	{
		string spriteName = string.Empty;
		// With 3 stages unlocked, indices 0 and 1 show Completed, index 2 shows Active, and 3 and
		// up show Inactive with the collider off.
		if(itemIndex < Game.noOfStagesUnlocked)
		{
			GetComponent<BoxCollider>().enabled = true;
			isStageLocked = false;
			spriteName = "SC_StageMarker_Completed";
		}
		else
		{
			spriteName = "SC_StageMarker_Inactive";
			GetComponent<BoxCollider>().enabled = false;
			isStageLocked = true;
		}
		if(itemIndex == Game.noOfStagesUnlocked - 1)
		{
			spriteName = "SC_StageMarker_Active";
		}
		thisSprite.spriteName = spriteName;
		if(isBuilding)
		{
			thisSprite.spriteName = buildingName;
			if(isStageLocked) {
				thisSprite.spriteName = buildingName + "_InActive";
			}
		}
		
		if(itemIndex == Game.noOfStagesUnlocked - 1 && myStageType != Game.StageType.PracticeStudio) 
		{
			StageSelectScreen.instance.currentButtonToFocus = transform;
			if(StageSelectScreen.showNewLevelUnlockEffect)
			{	
				// The static flag is cleared at once, so only the first matching button plays the
				// effect. The marker shows Inactive until the coroutine switches it to Active.
				StageSelectScreen.showNewLevelUnlockEffect = false;
				if(!isBuilding) {
					thisSprite.spriteName = "SC_StageMarker_Inactive";
				}
				StartCoroutine(ShowLevelUnlockingEffect());
			}
			else
			{
				AnimateLastStageButton();
			}
		}
	}
	
	IEnumerator ShowLevelUnlockingEffect()
	{	
		yield return new WaitForSeconds(1);
		AudioManager.Play("SFX/newlevelunlock", 1.0f);
		StageSelectScreen.instance.EmitNewStageUnlockStarParticles(transform.localPosition);
		if(!isBuilding) {
			thisSprite.spriteName = "SC_StageMarker_Active";
		}
		yield return new WaitForSeconds(0.5f);
		AnimateLastStageButton();
	}
	
	void AnimateLastStageButton()
	{
		// Bobs the button 5 units above and below its current position, ping-ponging over 0.3 s.
		gameObject.AddComponent<TweenPosition>();
		TweenPosition tweenPosition = gameObject.GetComponent<TweenPosition>();
		tweenPosition.duration = 0.3f;
		Vector3 originalPosition = transform.localPosition;
		tweenPosition.style = UITweener.Style.PingPong;
		tweenPosition.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		tweenPosition.from = new Vector3(originalPosition.x, originalPosition.y - 5 ,originalPosition.z);
		tweenPosition.to = new Vector3(originalPosition.x, originalPosition.y + 5, originalPosition.z);
	}
	#endregion
	
	#region Public functions
	
	public void OnButtonClicked()
	{
		AudioManager.Play("SFX/tap_house_on_map", 1.0f);
		
		// FreshManTryouts passes this check even when locked.
		if(isStageLocked && myStageType != Game.StageType.FreshManTryouts) {
			NativeAlertManager.instance.ShowAlertWindowWithButton("Locked" , string.Empty , "Close");
			return;
		}
		
		if(myStageType == Game.StageType.PracticeStudio) {
			if(!PracticeStudioTimer.instance.PracticeStudioClicked()) {
				return;
			}
			TimeManager.currentGamePlayDuration = GameVariables.gamePlayDurationPracticeStudio;
		}else {
			TimeManager.currentGamePlayDuration = GameVariables.gamePlayDurationDefault;
		}
		
		Game.currentLevelIndex 	= itemIndex;
		Game.currentStage 		= myStageType;
		if(PSDKWrapper.Instance)
		{
			PSDKWrapper.LogEvent("Map", false, new string[]{ "Clicks", "GamePlay" });
		}
		Game.isTutorialOn = false;
		Application.LoadLevel("GamePlay");
	}
	#endregion
}
