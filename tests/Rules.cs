// The rules that the jobs rest on: saved progress, scoring and stars, unlocks, the practice cooldown,
// the tutorial steps, purchase flags and the rate prompt.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact starts on a fresh data folder from Play, and the tests run one at a time, so
/// PlayerPrefs and the static Game fields set here reach no other fact.
/// </summary>
public class Rules : Play
{
	/// <summary>Saved progress from an earlier play: the tutorials done, stages unlocked.</summary>
	void Saved(int unlocked, params int[] stars)
	{
		PlayerPrefs.SetInt("TutorialFinished", 1);
		PlayerPrefs.SetInt("Uniform Store Visited", 1);
		PlayerPrefs.SetInt("Freshman Tryouts Tutorial Played", 1);
		PlayerPrefs.SetInt("Practice Studio Tutorial Played", 1);
		// The number of stages open on the map, counted from 1 as in a reset game.
		PlayerPrefs.SetInt("levelUnlocked", unlocked);
		// Stages beyond the given stars load as zero: Saved(3) gives every stage no stars.
		PlayerPrefsX.SetIntArray("Stars Awarded", stars);
		// The values only take effect once the program starts again and reads them.
		Restart();
	}

	[Fact]
	public void ProgressIsSavedLoadedAndReset()
	{
		Game.starsAwarded = new[] { 0, 3, 2 };
		Game.noOfStagesUnlocked = 4;
		Game.SaveGameSettings();
		// Clearing the fields in memory first proves the next load really reads them back from
		// PlayerPrefs.
		Game.starsAwarded = null;
		Game.noOfStagesUnlocked = 1;
		Game.LoadGameSettings();
		// Loading pads the three saved entries with zeros to fourteen stages.
		Assert.Equal(new[] { 0, 3, 2 }.Concat(Enumerable.Repeat(0, 11)), Game.starsAwarded);
		Assert.Equal(4, Game.noOfStagesUnlocked);
		PlayerPrefs.SetInt("Move Purchased", 1);
		// Reset also drops purchase flags: the move purchase set just before reads as not bought.
		Game.Reset();
		Game.LoadGameSettings();
		Assert.Equal(new int[14], Game.starsAwarded);
		Assert.Equal(1, Game.noOfStagesUnlocked);
		Assert.False(Game.IsMovePurchased());
	}

	[Fact]
	public void StarsComeAtTheStageThresholdsAndTheBasketTossEarnsTheNextOne()
	{
		Saved(3);
		ToMap();
		Do("click FM1", "wait 1", "click Tap to Begin", "wait 4.1");
		ScoreManager score = ScoreManager.instance;
		score.OnMovePerformed(99);
		Assert.Equal(0, score.starsEarned);
		// 99 points stay below the first star at 100 and fill 99/100 of the bar's first 0.38.
		Assert.Equal(0.38f * 99 / 100, Score, 3);
		score.OnMovePerformed(1);
		Assert.Equal(1, score.starsEarned);
		// The toss lifts the score from 100 to the next threshold, 200, so a second star and the
		// bar at 0.7.
		score.OnBasketTossPerformed();
		Assert.Equal(2, score.starsEarned);
		Assert.Equal(200, score.currentActScore);
		Assert.Equal(0.7f, Score, 3);
		score.OnMovePerformed(300);
		Assert.Equal(3, score.starsEarned);
		Assert.Equal(1f, Score, 3);
		// With three stars there is no next threshold, so the score stays at 500.
		score.OnBasketTossPerformed();
		Assert.Equal(500, score.currentActScore);
		// Once the stage has ended, further moves add nothing.
		Game.gameState = Game.GameState.Finish;
		score.OnMovePerformed(100);
		Assert.Equal(500, score.currentActScore);
	}

	[Fact]
	public void ReplaysKeepTheBestStarsAndTheUnlocks()
	{
		Saved(5, 0, 3, 3, 3);
		ToMap();
		Do("click FM1", "wait 1");
		PlayStage(1);
		Do("wait 7");
		// Replaying stage one with a single tap keeps its earlier best of zero and the other stars
		// as saved.
		Assert.Equal(new[] { 0, 3, 3, 3, 0 }, Game.starsAwarded.Take(5));
		Assert.Equal(5, Game.noOfStagesUnlocked);
		// No new stage was opened, so the map shows no unlock effect.
		Assert.False(StageSelectScreen.showNewLevelUnlockEffect);
	}

	[Fact]
	public void ClearingTheFinalsBringsTheCongratulations()
	{
		Saved(14);
		Unibiller.CompletePurchase(InAppController.unlockAllMovesInAppIdentifier, null, null);
		ToMap();
		Assert.Equal("SC_Building_Finals", SpriteOf("Finals"));
		Do("click Finals", "wait 1");
		((GameObject)Resources.Load("Panel - Game End")).SetActive(false);
		PlayStage();
		// The congratulations panel comes between 0.5 and 1.1 seconds after the return home.
		Do("wait 7", "click Home", "wait 0.5");
		Assert.False(Shown("Panel - Game End(Clone)"));
		Do("wait 0.6");
		Assert.True(Shown("Panel - Game End(Clone)"));
		Do("click Close", "wait 0.1");
		Assert.False(Shown("Panel - Game End(Clone)"));
	}

	[Fact]
	public void ThePracticeStudioCoolsDownEightHoursUnlessEverythingIsOwned()
	{
		// Last played 4000 seconds ago: 28800 - 4000 = 24800 s left, that is 6h 53m 20s; the
		// pattern allows 21s for a second passing.
		PlayerPrefs.SetInt("Practice Studio Last Played Time", PracticeStudioTimer.GetCurrentTimestamp() - 4000);
		Saved(3);
		ToMap();
		Assert.True(Shown("Studio Closed"));
		Assert.Matches("^6h 53m 2[01]s$", Text("Studio Timer"));
		Do("click PracticeStudio", "wait 0.1");
		// While closed, a tap only opens the popup and the scene stays on the main menu.
		Assert.True(Shown("Panel - Practice Studio Popup(Clone)") && Application.loadedLevelName == "MainMenu");
		Unibiller.CompletePurchase(InAppController.unlockEverythingInAppIdentifier, null, null);
		Do("wait 1");
		// Buying everything takes away both the closed sign and the timer.
		Assert.False(Shown("Studio Closed") || Shown("Studio Timer"));
		// Clears that purchase too, so the cooldown applies again.
		PlayerPrefs.DeleteAll();
		// Exactly one full cooldown ago counts as open.
		PlayerPrefs.SetInt("Practice Studio Last Played Time", PracticeStudioTimer.GetCurrentTimestamp() - GameVariables.practiceStudioCoolDownTime);
		Saved(3);
		ToMap();
		Assert.False(Shown("Studio Closed"));
		Do("click PracticeStudio", "wait 0.1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.Equal(GameVariables.gamePlayDurationPracticeStudio, TimeManager.currentGamePlayDuration);
	}

	[Fact]
	public void TutorialStepsAreSavedByNameAndAnUnknownOneStartsOver()
	{
		TutorialStageSelectScreen.SetCurrentTutorial(TutorialStageSelectScreen.TutorialStep.KeepCompeting);
		Restart();
		Assert.Equal(TutorialStageSelectScreen.TutorialStep.KeepCompeting, TutorialStageSelectScreen.GetCurrentTutorial());
		// A stored name that is not a step reads as Welcome, so the tutorials start over.
		PlayerPrefs.SetString("TutorialStep", "Renamed");
		Assert.Equal(TutorialStageSelectScreen.TutorialStep.Welcome, TutorialStageSelectScreen.GetCurrentTutorial());
		ToMap();
		Assert.Equal("Ready to be the BEST cheerleader?", Text("Instruction"));
		Do("click Fader");
		// Tapping the fader moves on and saves the next step.
		Assert.Equal(TutorialStageSelectScreen.TutorialStep.UniformStore, TutorialStageSelectScreen.GetCurrentTutorial());
	}

	[Fact]
	public void QuittingTheTryoutsTutorialShowsItAgain()
	{
		ToMap();
		Do("click Fader", "wait 1.5", "click Shop", "wait 0.5", "click Home", "wait 2", "click FreshManTryouts", "wait 2.5", "tap");
		TapIcon();
		// Quitting after the first tutorial tap, before the tryouts are played.
		Restart();
		ToMap();
		Do("click FreshManTryouts", "wait 2.5");
		Assert.Equal("Welcome to your first Tryouts!", Text("Instruction/Message"));
	}

	[Fact]
	public void EachProductSetsItsPurchaseFlags()
	{
		var flags = new[] { "NoAds Purchased", "Players Purchased", "Move Purchased", "Uniform Purchased", "Mystery Purchased" };
		var products = new[] { InAppController.removeAdsInAppIdentifier, InAppController.unLockAllPlayersInAppIdentifier,
			InAppController.unlockAllMovesInAppIdentifier, InAppController.unlockUniformInAppIdentifier, InAppController.unlockMysteryPackInAppIdentifier };
		for (int i = 0; i < products.Length; i++)
		{
			PlayerPrefs.DeleteAll();
			Unibiller.CompletePurchase(products[i], null, null);
			// Each product sets its own flag and none of the others.
			Assert.Equal(new[] { flags[i] }, flags.Where(PlayerPrefs.HasKey));
		}
		PlayerPrefs.DeleteAll();
		// An unknown product sets no flag.
		Unibiller.CompletePurchase("com.example.unknown", null, null);
		Assert.DoesNotContain(flags, PlayerPrefs.HasKey);
		Unibiller.CompletePurchase(InAppController.unlockEverythingInAppIdentifier, null, null);
		Assert.True(Game.IsEverythingAvailable());
	}

	[Fact]
	public void TheRatePromptNeedsPointsAndRatingStopsIt()
	{
		FinishTutorials();
		Do("wait 300");
		RateItHandler.ResetSatisfactionPoints();
		// One point is not enough for the prompt; a second one brings it.
		RateItHandler.AddSatisfactionPoints(1);
		Do("wait 0.1");
		Assert.False(Shown("Panel - Rate(Clone)"));
		RateItHandler.AddSatisfactionPoints(1);
		Do("wait 0.1", "click Rate Now", "wait 0.1");
		// Rating opens the store page and closes the prompt.
		Assert.True(Printed("[open url] " + Constants.storeURL) && !Shown("Panel - Rate(Clone)"));
		Do("wait 400");
		// After rating, points bring no prompt while the version stays the same.
		RateItHandler.AddSatisfactionPoints(2);
		Do("wait 0.1");
		Assert.False(Shown("Panel - Rate(Clone)"));
		// A new version lets the prompt come back.
		Application.version = "1.1";
		Do("wait 400");
		RateItHandler.AddSatisfactionPoints(2);
		Do("wait 0.1");
		Assert.True(Shown("Panel - Rate(Clone)"));
	}
}
