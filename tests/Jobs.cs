// One short test for each job in the jobs list, played through the host as a player would.
using System.Linq;
using TabTale.Plugins.Ads;
using TabTale.Plugins.PSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests drive the game through Do scripts of clicks, taps, keys, alert answers, network
/// switches and waits in game time. They check what is shown, what was printed to the log and what
/// was saved. Several tests begin with ToMap, FinishTutorials or PlayFirstTryouts to reach a later
/// point in the game.
/// </summary>
public class Jobs : Play
{
	[Fact]
	public void Launch()
	{
		// The three components must sit on the same object named Global Object. Each GetComponent
		// result goes through the engine object's bool conversion, so a missing or destroyed
		// component fails the check.
		Assert.True(Find("Global Object").GetComponent<PSDKWrapper>() && Find("Global Object").GetComponent<InAppController>() && Find("Global Object").GetComponent<GlobalObject>());
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Shown("Main Menu Panel") && Clickable("Play") && Clickable("Store"));
		// Reset must stay hidden in Settings on a normal launch. Settings() shows it appearing
		// only after Test Mode is switched on.
		Do("click Settings", "wait 1");
		Assert.False(Clickable("Reset"));
		// Only opening Settings has happened so far, so these log lines come from start-up. The
		// restore-purchases line is checked again after Restart, once First Boot holds 1, and is
		// then expected to be missing.
		Assert.True(Printed("[billing] restore purchases") && Printed("[ads] SDK set up") && Printed("[ads] report location sessionStart") && Printed("[ads] banner shown"));
		Assert.Equal(1, ValPlayerPrefs.GetInt("First Boot"));
		Restart();
		Assert.False(Printed("[billing] restore purchases"));
	}

	[Fact]
	public void PlayOpensTheCheerleaderSelect()
	{
		// The select panel is still hidden 0.5 seconds after Play and is shown one second later.
		// The transition therefore ends between 0.5 and 1.5 seconds, which is why later tests wait
		// 1.5 before clicking a character.
		Do("click Play", "wait 0.5");
		Assert.False(Shown("Player Select Panel"));
		Do("wait 1");
		Assert.True(Shown("Choose Your Cheerleader") && !Shown("Main Menu Panel"));
		// Character 0 has no lock shown, 1 and 2 have an active Lock child, and 3 shows Mystery in
		// place of Player. activeSelf checks only the child's own flag, not its parents.
		Assert.False(Shown("0/Lock"));
		Assert.True(Find("1").transform.Find("Lock").gameObject.activeSelf && Find("2").transform.Find("Lock").gameObject.activeSelf);
		Assert.True(Find("3").transform.Find("Mystery").gameObject.activeSelf && !Find("3").transform.Find("Player").gameObject.activeSelf);
	}

	/// <summary>
	/// Locked character 2 and the Select Store button both open the store clone. Only free
	/// character 0 leads on to the stage map.
	/// </summary>
	[Fact]
	public void ChooseACheerleader()
	{
		((GameObject)Resources.Load("Panel - Store")).SetActive(false);
		Do("click Play", "wait 1.5", "click 2", "wait 0.1");
		Assert.True(Shown("Panel - Store(Clone)"));
		Do("click Store Back", "wait 0.1", "click Select Store", "wait 0.1");
		Assert.True(Shown("Panel - Store(Clone)"));
		Do("click Store Back", "wait 0.1", "click 0", "wait 0.5");
		// The map is still hidden 0.5 seconds after character 0 is clicked and shown after 1.1
		// seconds, so it appears between those two times.
		Assert.False(Shown("Panel - Store(Clone)") || Shown("Stage Select Panel"));
		Do("wait 0.6");
		Assert.True(Shown("Stage Select Panel") && !Shown("Player Select Panel"));
		Assert.Equal(0, Game.currentPlayerIndex);
		Assert.True(Shown("Hair 0") && !Shown("Hair 1"));
	}

	/// <summary>
	/// Back on the character select and Map Back on the stage map both return to the main menu
	/// panel and hide the panel they came from.
	/// </summary>
	[Fact]
	public void BackGoesToTheMainMenu()
	{
		Do("click Play", "wait 1.5", "click Back", "wait 0.1");
		Assert.True(Shown("Main Menu Panel") && !Shown("Player Select Panel"));
		ToMap();
		Do("click Map Back", "wait 0.1");
		Assert.True(Shown("Main Menu Panel") && !Shown("Stage Select Panel"));
	}

	/// <summary>
	/// The map is checked before the tutorials are finished, then again after FM1 is played.
	/// </summary>
	[Fact]
	public void StageMap()
	{
		// Before the tutorials, the studio sprite is active, JV is inactive, FM1 cannot be clicked
		// and the scroll view sits at x = -300.
		ToMap();
		Assert.Equal("SC_Building_Practice", SpriteOf("PracticeStudio"));
		Assert.Equal("SC_Building_JV_InActive", SpriteOf("JVTryouts"));
		Assert.Equal("SC_StageMarker_Inactive", SpriteOf("FM1"));
		Assert.False(Clickable("FM1"));
		Assert.Equal(-300, Find("Scroll View").transform.localPosition.x);
		FinishTutorials();
		Do("click FM1", "wait 1");
		PlayStage();
		// Once FM1 is played and Home is clicked, FM1 shows as completed and the scroll view has
		// moved from -300 to -250, 50 units toward the next marker. FM2 is still inactive 0.6
		// seconds after Home.
		Do("wait 7", "click Home", "wait 0.6");
		Assert.Equal("SC_StageMarker_Completed", SpriteOf("FM1"));
		Assert.Equal("Stars_3", SpriteOf("Stars 2"));
		Assert.Equal("SC_StageMarker_Inactive", SpriteOf("FM2"));
		Assert.Equal(-250, Find("Scroll View").transform.localPosition.x);
		// One more second later the unlock sound has played and FM2 is active and clickable, so
		// the unlock plays out after the map is back.
		Do("wait 1");
		Assert.True(Printed("SFX/newlevelunlock"));
		Assert.Equal("SC_StageMarker_Active", SpriteOf("FM2"));
		Assert.True(Clickable("FM2"));
	}

	/// <summary>
	/// Clicking FreshManTryouts loads the GamePlay scene within 0.5 seconds, with that stage's
	/// texture and music. Play waits for Tap to Begin.
	/// </summary>
	[Fact]
	public void StartAStage()
	{
		FinishTutorials();
		Do("click FreshManTryouts", "wait 0.5");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.Equal("StageTextures/FreshManTryouts", Find("Stage").GetComponent<Renderer>().material.mainTexture.name);
		Assert.True(Printed("[music] Musics/hands-electro-house"));
		Assert.True(Clickable("Tap to Begin"));
	}

	[Fact]
	public void Competition()
	{
		FinishTutorials();
		// The state is still Start 3.9 seconds after Tap to Begin and Playing 0.2 seconds later,
		// so the lead-in ends between 3.9 and 4.1 seconds.
		Do("click FM1", "wait 1", "click Tap to Begin", "wait 3.9");
		Assert.Equal(Game.GameState.Start, Game.gameState);
		Do("wait 0.2");
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Do("wait 0.7");
		Assert.Equal("Move 4", SpriteOf("Falling Move(Clone)"));
		// A click on Move 4 as its icon falls counts as a wrong tap. It plays the wrong-tap sound
		// and makes the button unclickable, so the TapIcon(60) that follows leaves the score at 0.
		Do("click Move 4");
		Assert.True(Printed("SFX/dance_wrong_tap-01"));
		Assert.False(Clickable("Move 4"));
		TapIcon(60);
		Assert.Equal(0, ScoreManager.instance.currentActScore);
		// Two seconds later the button is clickable again. A TapIcon() then scores 100 with the
		// perfect effect, and a TapIcon(60) adds 50, giving 150 and the first star.
		Do("wait 2");
		Assert.True(Clickable("Move 4"));
		TapIcon();
		Assert.Equal(100, ScoreManager.instance.currentActScore);
		Assert.True(Shown("Perfect Particles") && Printed("SFX/success_hit"));
		TapIcon(60);
		Assert.Equal(150, ScoreManager.instance.currentActScore);
		Assert.True(Shown("Star 1") && !Shown("Star 2"));
		Assert.True(Score > 0.38f && Score < 0.7f);
		while (IconAbove() == null) Engine.Frame();
		Do("wait 2.1");
		Assert.Equal("move6", Dancing("Player 0"));
		Assert.Equal("move6", Dancing("Player 1"));
		Assert.NotEqual("move6", Dancing("Main Player"));
		Do("wait 1.5");
		Assert.NotNull(IconAbove());
	}

	[Fact]
	public void BasketToss()
	{
		FinishTutorials();
		Do("click FM1", "wait 1", "click Tap to Begin", "wait 4");
		// Three TapIcon(60) calls keep the basket-toss overlay up with no Ray, and the fourth
		// switches them round.
		for (int i = 0; i < 3; i++) TapIcon(60);
		Assert.True(Shown("Basket Toss/Black Overlay") && !Shown("Ray"));
		TapIcon(60);
		Assert.True(!Shown("Basket Toss/Black Overlay") && Shown("Ray"));
		Do("wait 1");
		// The camera height is read after the one-second wait, so the rise checked later comes
		// from clicking Basket Toss. That click brings three stars and a score of 400.
		float cameraY = Camera.main.transform.position.y;
		Do("click Basket Toss", "wait 1.5");
		Assert.Equal(3, ScoreManager.instance.starsEarned);
		Assert.Equal(400, ScoreManager.instance.currentActScore);
		Assert.True(Camera.main.transform.position.y > cameraY);
		Assert.True(Dancing("Main Player") == "toss1" || Dancing("Main Player") == "toss2");
		Assert.True(Shown("Basket Toss/Black Overlay") && !Shown("Ray"));
	}

	[Fact]
	public void LockedMoves()
	{
		// Moves 1 and 8 carry a lock but Move 3 does not. Clicking locked Move 1 opens the moves
		// popup with time scale 0, and Close gives back scale 1 and the Playing state.
		FinishTutorials();
		Do("click FM1", "wait 1", "click Tap to Begin", "wait 5");
		Assert.True(Shown("Move 1/Lock") && Shown("Move 8/Lock") && !Shown("Move 3/Lock"));
		((GameObject)Resources.Load("Panel - IAP Moves Popup")).SetActive(false);
		Do("click Move 1", "wait 0.1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Get It!", Text("Moves Price"));
		Assert.Equal("Get It!", Text("Everything Price"));
		Do("click Close");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.False(Shown("Panel - IAP Moves Popup(Clone)"));
	}

	[Fact]
	public void Pause()
	{
		FinishTutorials();
		Do("click FM1", "wait 1", "click Tap to Begin", "wait 5", "click Pause", "wait 0.1");
		Assert.True(Shown("Panel - Pause(Clone)"));
		Assert.Equal(0f, Time.timeScale);
		// Time.time is read before and after a one-second wait. Equal readings show that no game
		// time passes while the pause panel holds the time scale at 0.
		float time = Time.time;
		Do("wait 1");
		Assert.Equal(time, Time.time);
		Assert.Equal(Game.GameState.Pause, Game.gameState);
		Do("click Close");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("Panel - Pause(Clone)"));
		// Escape reopens the pause panel that Close shut. Restart on it goes back to Tap to Begin,
		// and Main Menu from the pause panel lands on the stage select panel.
		Do("key escape", "wait 0.1");
		Assert.True(Shown("Panel - Pause(Clone)"));
		Do("click Restart", "wait 0.1");
		Assert.True(Clickable("Tap to Begin"));
		Do("click Tap to Begin", "wait 5", "key escape", "click Main Menu", "wait 0.5");
		Assert.True(Shown("Stage Select Panel"));
	}

	[Fact]
	public void EndOfAStage()
	{
		FinishTutorials();
		Do("click FM1", "wait 1");
		// PlayStage(2) leads to stage index 2 being awarded 2 stars and to 4 unlocked stages. The
		// moves popup and applause come before the results panel, which needs Close.
		PlayStage(2);
		Do("wait 0.5");
		Assert.Equal("finishedhandraise", Dancing("Main Player"));
		Do("wait 6");
		Assert.True(Printed("Crowd Applause") && Shown("Panel - IAP Moves Popup(Clone)") && !Shown("Final Result Panel"));
		Assert.Equal(2, Game.starsAwarded[2]);
		Assert.Equal(4, Game.noOfStagesUnlocked);
		Do("click Close", "wait 1.1");
		Assert.Contains(Text("Message"), GameVariables.twoStarMsgs);
		Do("wait 2");
		Assert.True(Shown("Result Star 2") && !Shown("Result Star 3"));
		Do("click Results Restart", "wait 1");
		// The replay with PlayStage(0) shows the zero-star message, yet the saved Stars Awarded
		// array still holds 2 for this stage, so the lower result does not replace it.
		PlayStage(0);
		Do("wait 7", "click Close", "wait 1.1");
		Assert.True(Printed("Kids Booing"));
		Assert.Contains(Text("Message"), GameVariables.zeroStarMsgs);
		Assert.Equal(2, PlayerPrefsX.GetIntArray("Stars Awarded", 0, 14)[2]);
		Do("click Home", "wait 0.5");
		Assert.True(Shown("Stage Select Panel"));
	}

	[Fact]
	public void PracticeStudio()
	{
		PlayFirstTryouts();
		Do("click Home", "wait 2", "click Open Store", "wait 0.5", "click Home", "wait 2", "click Fader", "wait 1.5", "click PracticeStudio", "wait 2.5");
		Assert.Equal("Welcome to my studio!", Text("Instruction/Message"));
		Do("tap", "wait 2");
		Assert.Equal("You have 30 seconds to practice all the moves for free!", Text("Instruction/Message"));
		Do("wait 2");
		Assert.True(Clickable("Tap to Begin") && !Shown("Score Bar") && !Shown("Move 1/Lock"));
		Do("click Tap to Begin");
		// The timer starts at 00:30. After 0.5 + 0.5 + 19 = 20 seconds it reads 00:10 and is red,
		// and 16 seconds later, 36 in all, the practice popup is up.
		Assert.Equal("00:30", Text("Timer"));
		Do("click Move 1", "wait 0.5", "click Move 2", "wait 0.5");
		// Move 2 was clicked only half a second after Move 1, and the main player is still dancing
		// move1.
		Assert.Equal("move1", Dancing("Main Player"));
		Do("wait 19");
		Assert.Equal("00:10", Text("Timer"));
		Assert.Equal(Color.red, Find("Timer").GetComponent<UILabel>().color);
		Do("wait 16");
		Assert.True(Shown("Panel - IAP Practice Popup(Clone)"));
		Do("click Close", "wait 1");
		Assert.True(Shown("Stage Select Panel") && Shown("Studio Timer"));
		// Closing the popup starts a studio countdown of 8 hours, shown as 8h 0m 0s or 7h 59m. The
		// studio popup shows the same text as the map's Studio Timer.
		Assert.Matches("^(8h 0m 0s|7h 59m)", Text("Studio Timer"));
		Do("click PracticeStudio", "wait 1.1");
		Assert.Equal(Text("Studio Timer"), Text("Panel - Practice Studio Popup(Clone)/Timer"));
		Assert.True(Clickable("Unlock Everything"));
		Do("click Back", "wait 0.1");
		Assert.False(Shown("Panel - Practice Studio Popup(Clone)"));
		Assert.Equal("My Studio is now closed but come back later!", Text("Thought Bubble/Instruction"));
	}

	[Fact]
	public void TryoutsTutorial()
	{
		ToMap();
		Do("click Fader", "wait 1.5", "click Shop", "wait 0.5", "click Home", "wait 2", "click FreshManTryouts", "wait 1");
		// Neither Tap to Begin nor the instruction shows one second after entering, and the
		// welcome message is up by 2.1 seconds.
		Assert.False(Shown("Tap to Begin") || Shown("Instruction"));
		Do("wait 1.1");
		Assert.Equal("Welcome to your first Tryouts!", Text("Instruction/Message"));
		Do("tap", "wait 0.6");
		Assert.Equal("Tap the move when it's in the circle!", Text("Instruction/Message"));
		Assert.Equal("Move 5", SpriteOf("Falling Move(Clone)"));
		// Clicking Move 5 before its time turns the Target Line's colour tween red and makes the
		// button unclickable. After 2.1 seconds an icon is above, and two taps end the tutorial
		// steps.
		Do("click Move 5");
		Assert.Equal(Color.red, Find("Target Line").GetComponent<TweenColor>().to);
		Assert.False(Clickable("Move 5"));
		Do("wait 2.1");
		Assert.NotNull(IconAbove());
		TapIcon();
		TapIcon();
		Do("wait 1");
		Assert.Equal("You did it! Time for your tryout. Good Luck!", Text("Instruction/Message"));
		Do("wait 2");
		Assert.True(Clickable("Tap to Begin") && !Game.isTutorialOn);
	}

	/// <summary>
	/// Every map tutorial step is walked through in order, the store and studio included. The
	/// 37-second wait outlasts the 30-second practice so that the closed-studio step is reached,
	/// and the run leaves RateSatisfactionPoints at 2.
	/// </summary>
	[Fact]
	public void MapTutorial()
	{
		ToMap();
		Assert.Equal("Ready to be the BEST cheerleader?", Text("Instruction"));
		Do("click Fader", "wait 0.1");
		Assert.Equal("Let's go to the uniform store and pick our favorite cheer colors!", Text("Instruction"));
		Assert.NotNull(Find("Shop").GetComponent<TweenPosition>());
		Do("click Shop", "wait 0.1");
		Assert.Equal("Store", Application.loadedLevelName);
		Do("click Home", "wait 1");
		Assert.Equal("You look GREAT! Let's go to our first tryouts!", Text("Instruction"));
		Assert.True(Clickable("FreshManTryouts") && Find("FreshManTryouts").GetComponent<TweenPosition>() != null);
		Assert.Equal("SC_Building_Freshman", SpriteOf("FreshManTryouts"));
		Do("click FreshManTryouts", "wait 2.5", "tap");
		TapIcon();
		TapIcon();
		Do("wait 3");
		PlayStage();
		Do("wait 7", "click Home", "wait 1");
		Assert.Equal("You made the team and earned a new uniform! Let's try it on!", Text("Instruction"));
		Do("click Open Store", "wait 0.1");
		Assert.Equal("Store", Application.loadedLevelName);
		Do("click Home", "wait 1.1");
		Assert.Equal("Let's keep competing! Maybe we can make JV!", Text("Instruction"));
		Do("click Fader", "wait 0.1");
		Assert.Equal("My studio unlocked! Let's try all the moves for free!", Text("Instruction"));
		Do("click PracticeStudio", "wait 2.5", "tap", "wait 5", "click Tap to Begin", "wait 37", "click Close", "wait 2");
		Assert.Equal("My Studio is now closed but come back later!", Text("Instruction"));
		Do("click Fader", "wait 0.1");
		Assert.True(TutorialStageSelectScreen.IsTutorialFinished() && !Shown("Map Tutorial"));
		Assert.Equal(2, PlayerPrefs.GetInt("RateSatisfactionPoints"));
	}

	[Fact]
	public void UniformStore()
	{
		ToMap();
		Do("click Shop", "wait 0.1");
		Assert.True(Clickable("Home"));
		Do("click Home", "wait 0.1");
		Assert.True(Shown("Stage Select Panel"));
		// Escape in the store returns to the MainMenu scene on the stage select panel, just as
		// Home does.
		Do("click Shop", "wait 0.1", "key escape", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Shown("Stage Select Panel"));
	}

	[Fact]
	public void Settings()
	{
		Do("click Settings", "wait 0.5");
		Assert.True(Clickable("Audio"));
		// For Parents is clicked once online and once after "net off". The second click gives the
		// connection alert, and Audio leaves the listener volume at 0.
		Do("click Audio", "click Rate", "click More Games", "click For Parents", "net off", "click For Parents");
		Assert.True(Shown("Audio Off") && AudioListener.volume == 0);
		Assert.True(Printed("[open url] " + Constants.storeURL) && Printed("[ads] report location moreApps") && Printed("[open url] http://www.tabtale.com/privacy_policy.html"));
		Assert.True(Printed("[alert] Sorry!: Please check your internet connection and try again. [OK]"));
		Do("alert OK", "click Settings", "wait 0.5");
		Assert.False(Clickable("Audio"));
		// The audio-off state survives Restart. Test Mode then reveals Reset, which deletes
		// TutorialStep and shows the main menu panel.
		Restart();
		Assert.True(Find("Audio Off").activeSelf);
		Do("click Settings", "wait 0.5", "click Test Mode", "wait 0.1", "click Settings", "wait 0.5");
		Assert.True(Clickable("Reset"));
		ToMap();
		Do("click Fader", "wait 0.1", "click Map Back", "click Settings", "wait 0.5", "click Reset", "wait 0.1");
		Assert.False(PlayerPrefs.HasKey("TutorialStep"));
		Assert.True(Shown("Main Menu Panel"));
	}

	[Fact]
	public void RatePrompt()
	{
		FinishTutorials();
		// The 300-second wait comes before the stage, and the rate panel clone appears once the
		// stage ends.
		Do("wait 300", "click FM1", "wait 1");
		((GameObject)Resources.Load("Panel - Rate")).SetActive(false);
		PlayStage();
		Do("wait 7");
		Assert.True(Shown("Panel - Rate(Clone)"));
		// Rate Now while offline gives an alert and keeps the panel. Don't Show Again then stores
		// RateNeverShow as 1, and the store page is never opened.
		Do("net off", "click Rate Now", "wait 0.1");
		Assert.True(Printed("[alert] Sorry!") && Shown("Panel - Rate(Clone)"));
		Do("alert OK", "net on", "click Don't Show Again", "click Later", "wait 0.1");
		Assert.False(Shown("Panel - Rate(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("RateNeverShow"));
		Assert.False(Printed("[open url] " + Constants.storeURL));
	}

	[Fact]
	public void Purchases()
	{
		FinishTutorials();
		// The moves purchase is declined, which logs a failed purchase with reason Unknown and
		// leaves Move 8 locked with the popup up.
		Do("click FM1", "wait 1", "click Tap to Begin", "wait 5", "click Move 8", "wait 0.1", "click Unlock Moves");
		Assert.True(Printed("[billing] purchase com.selterex.cheerleader.moves: declined"));
		Assert.True(Printed("[analytics] Failed_Purchase {Failed_Reason=Unknown}"));
		Assert.False(Game.IsMovePurchased());
		Assert.True(Shown("Move 8/Lock") && Shown("Panel - IAP Moves Popup(Clone)"));
		// Completing the everything purchase directly unlocks the moves, closes the popup and
		// hides the banner. The price string "$4.99" is reported as 4.99 USD.
		Unibiller.CompletePurchase(InAppController.unlockEverythingInAppIdentifier, "$4.99", "USD");
		Do("wait 0.1");
		Assert.True(Game.IsEverythingAvailable());
		Assert.False(Shown("Panel - IAP Moves Popup(Clone)") || Shown("Move 8/Lock"));
		Assert.True(Printed("[ads] banner hidden") && Printed("[ads] purchase reported: 4.99 USD"));
		// After the purchase, the map has no Studio Closed or Map Store, and the select screen has
		// no store buttons, locks or mystery figure.
		Do("key escape", "wait 0.1", "click Main Menu", "wait 1");
		Assert.False(Shown("Studio Closed") || Shown("Map Store"));
		Do("click Map Back", "click Play", "wait 1.5");
		Assert.False(Shown("Store") || Shown("Select Store") || Shown("1/Lock") || Shown("3/Mystery"));
	}

	[Fact]
	public void BackKey()
	{
		// FinishTutorials(300) leaves the rate panel showing. Escape then closes the rate panel,
		// the store and the map in turn, and from the main menu asks to quit.
		FinishTutorials(300);
		Assert.True(Shown("Panel - Rate(Clone)"));
		Do("key escape", "wait 0.1");
		Assert.False(Shown("Panel - Rate(Clone)"));
		Do("click Map Store", "wait 0.1", "key escape", "wait 0.1");
		Assert.False(Shown("Panel - Store(Clone)"));
		Do("key escape", "wait 0.1");
		Assert.True(Shown("Main Menu Panel"));
		Do("click Play", "wait 1.5", "key escape", "wait 0.1");
		Assert.True(Shown("Main Menu Panel"));
		Do("key escape");
		Assert.True(Printed("[alert] Quit Game: Are you sure ? [No] [Yes]"));
		// Answering No leaves QuitRequested false even a second later, and only Yes sets it.
		Do("alert No", "wait 1");
		Assert.False(Engine.QuitRequested);
		Do("key escape", "alert Yes", "wait 1");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void AdsAndAnalytics()
	{
		ToMap();
		Do("click Map Back", "click Play", "wait 1.5");
		// The sceneTransitions location is not reported while the tutorials are unfinished, but it
		// is reported after them.
		Assert.False(Printed("report location sceneTransitions"));
		FinishTutorials();
		Do("click Map Store", "wait 0.1", "click Store Back", "click Map Back");
		Assert.True(Printed("[analytics] Map {Clicks=Store}") && Printed("[ads] report location sceneTransitions"));
		// The ad shown and closed events for sceneTransitions set the main menu music volume to 0
		// and back to 1.
		PsdkEventSystem.Instance.onShownEvent("sceneTransitions", 0);
		Assert.Equal(0, Find("Main Menu Music").GetComponent<AudioSource>().volume);
		PsdkEventSystem.Instance.onClosedEvent("sceneTransitions", 0);
		Assert.Equal(1, Find("Main Menu Music").GetComponent<AudioSource>().volume);
		Unibiller.CompletePurchase(InAppController.removeAdsInAppIdentifier, "$0.99", "USD");
		// After the remove-ads purchase, the report count stays the same through the next
		// transition.
		int reports = Count("report location sceneTransitions");
		Do("click Play", "wait 1.5");
		Assert.Equal(reports, Count("report location sceneTransitions"));
	}

	[Fact]
	public void SavedData()
	{
		FinishTutorials();
		Do("click Map Back", "click Settings", "wait 0.5", "click Audio");
		// The moves purchase, audio off, map progress and the studio time are checked after
		// Restart to show they were saved.
		Unibiller.CompletePurchase(InAppController.unlockAllMovesInAppIdentifier, null, null);
		ValPlayerPrefs.SetInt("PermanentCoins", 7);
		ValPlayerPrefs.SetInt("Coins", 3);
		ValPlayerPrefs.Save();
		Restart();
		Assert.Equal(new[] { 0, 3 }, Game.starsAwarded.Take(2));
		Assert.Equal(3, Game.noOfStagesUnlocked);
		Assert.True(TutorialStageSelectScreen.IsTutorialFinished() && Game.IsMovePurchased() && PlayerPrefs.HasKey("Practice Studio Last Played Time"));
		Assert.Equal(0, AudioOnOffScript.audioStatus);
		Assert.Equal(7, ValPlayerPrefs.GetInt("PermanentCoins"));
		// A value written with EncPlayerPrefs under Coins reads back as 0 through ValPlayerPrefs,
		// rather than 4 or the earlier 3.
		EncPlayerPrefs.SetInt("Coins", 4);
		Assert.Equal(0, ValPlayerPrefs.GetInt("Coins"));
		// DeleteAllExceptPermanentKeys keeps PermanentCoins at 7 through Restart and removes
		// Coins.
		ValPlayerPrefs.DeleteAllExceptPermanentKeys();
		Restart();
		Assert.Equal(7, ValPlayerPrefs.GetInt("PermanentCoins"));
		Assert.False(ValPlayerPrefs.HasKey("Coins"));
	}

	[Fact]
	public void GameplayTutorialButton()
	{
		PlayFirstTryouts();
		Do("click Results Restart", "wait 0.5");
		// On the gameplay screen the Tutorial button starts off. Turning it on replays the tryouts
		// tutorial and hides Tap to Begin, and a second click switches it off again.
		Assert.True(Shown("Tutorial/Off") && !Shown("Tutorial/On"));
		Do("click Tutorial", "wait 2.5");
		Assert.True(Game.isTutorialOn && !Shown("Tap to Begin"));
		Assert.Equal("Welcome to your first Tryouts!", Text("Instruction/Message"));
		Do("click Tutorial", "wait 0.5");
		Assert.True(!Game.isTutorialOn && Shown("Tap to Begin"));
	}

	[Fact]
	public void Dancers()
	{
		Unibiller.CompletePurchase(InAppController.unLockAllPlayersInAppIdentifier, null, null);
		Do("click Play", "wait 1.5", "click 3", "wait 2.5");
		FinishTutorials();
		Do("click FM1", "wait 1");
		Assert.True(Shown("Main Player/Hair 3"));
		// Single throws unless exactly one of Hair 0 to 3 is shown on a back dancer. The asserts
		// then need both back dancers to differ from the chosen hair 3 and from each other.
		int hair0 = Enumerable.Range(0, 4).Single(i => Shown("Player 0/Hair " + i)), hair1 = Enumerable.Range(0, 4).Single(i => Shown("Player 1/Hair " + i));
		Assert.True(hair0 != 3 && hair1 != 3 && hair0 != hair1);
		Assert.Equal("Outfits/0", Find("Main Player/Body").GetComponent<Renderer>().material.mainTexture.name);
		// Transform enumerates a copy of its children in order, so each wrist must hold exactly
		// these three clones in this order.
		foreach (string wrist in new[] { "Main Player/Body Control/Left Wrist", "Player 1/Body Control/Right Wrist" })
			Assert.Equal(new[] { "Pom Pom(Clone)", "Hand Particles(Clone)", "Hand Trail(Clone)" }, Find(wrist).transform.Cast<Transform>().Select(t => t.name));
		Do("click Tap to Begin", "wait 4");
		// A tap starts move4 at once on the main player, 0.05 seconds later on Player 0 and 0.1
		// seconds later on Player 1.
		TapIcon();
		Assert.Equal("move4", Dancing("Main Player"));
		Assert.NotEqual("move4", Dancing("Player 1"));
		Do("wait 0.05");
		Assert.Equal("move4", Dancing("Player 0"));
		Do("wait 0.05");
		Assert.Equal("move4", Dancing("Player 1"));
	}

	[Fact]
	public void GameplayCamera()
	{
		FinishTutorials();
		Do("click FM1", "wait 0.1");
		// At 0.1 seconds the camera is at its intro position, and by 2.2 seconds it has reached
		// its play position with a 10-degree tilt.
		Assert.Equal(new Vector3(0, 25, -28), Camera.main.transform.position);
		Do("wait 2.1");
		Assert.Equal(new Vector3(0, 3, -10), Camera.main.transform.position);
		Assert.Equal(new Vector3(10, 0, 0), Camera.main.transform.localEulerAngles);
	}
}
