// The game's scenes and prefabs, made and wired as the engine's scene files would hold them.
using System.Linq;
using UnityEngine;
using static Build;

static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Loading", Loading);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("GamePlay", GamePlay);
		Engine.RegisterScene("Store", Store);
		foreach (string folder in new[] { "SFX", "CheerSounds", "Musics" }) Resources.RegisterArt(folder, typeof(AudioClip));
		foreach (string folder in new[] { "StageTextures", "Outfits" }) Resources.RegisterArt(folder, typeof(Texture2D));
		Prefabs.Register();
	}

	static void Loading()
	{
		GameObject global = Go("Global Object");
		Add<PSDKWrapper>(global);
		Add<InAppController>(global);
		Add<GlobalObject>(global);
	}

	static GameObject Root()
	{
		Add<Camera>(Go("Main Camera", null, 0, 5)).tag = "MainCamera";
		GameObject root = Go("UI Root");
		root.tag = "Root";
		return root;
	}

	static void BackKeyHandlers(GameObject root)
	{
		GameObject handlers = Go("Back Key", root);
		Add<AndroidBackPressHandler>(handlers);
		Add<NativeAlertManager>(handlers);
	}

	static void MainMenu()
	{
		GameObject root = Root();
		ScreenHandler screens = Add<ScreenHandler>(root);
		BackKeyHandlers(root);
		GameObject music = Go("Main Menu Music", root);
		Add<AudioSource>(music, "clip", Resources.Load<AudioClip>("Musics/main_menu"), "loop", true);
		GameObject particles = Go("Main Screen Particles", root);
		Add<ParticleSystem>(particles);

		// Main menu
		GameObject menuPanel = Go("Main Menu Panel", root);
		MainMenuScreen menu = Add<MainMenuScreen>(menuPanel, "mainCamera", GameObject.Find("Main Camera"));
		GameObject play = Button("Play", menuPanel, 0, -100, menu.PlayButtonPressed);
		GameObject store = Button("Store", menuPanel, 300, -100, menu.StoreButtonPressed);
		Button("Settings", menuPanel, -300, -250, menu.SettingsButtonPressed);
		Button("Logo", menuPanel, 300, 250, menu.SelterexRayClicked);
		GameObject settings = Go("Settings Panel", menuPanel, -300, -100);
		settings.transform.localScale = Vector3.zero;
		// The audio switch sits on the music, which stays active while the menu panel is hidden.
		GameObject audio = Button("Audio", settings, 0, 60, menu.AudioButtonClicked);
		AudioOnOffScript audioOnOff = Add<AudioOnOffScript>(music, "audioOffSprite", Sprite("Audio Off", audio, "Audio Off").gameObject);
		audio.GetComponent<UIButton>().onClick.Add(new EventDelegate(audioOnOff.OnAudioButtonClicked));
		Button("Rate", settings, 0, 120, menu.RateButtonClicked);
		Button("More Games", settings, 0, 180, menu.MoreGamesClicked);
		Button("For Parents", settings, 0, 240, menu.ForParentsClicked);
		Button("Test Mode", settings, 0, 300, menu.TestModeButtonClicked);
		GameObject reset = Go("Reset Container", settings, 0, 360);
		Button("Reset", reset, menu.ResetButtonClicked);
		Wire(menu, "resetContainer", reset, "settingMiniPanelTween", Tween<TweenScale>(settings, Vector3.zero, Vector3.one),
			"playButtonTween", Tween<TweenScale>(play, Vector3.one, new Vector3(1.2f, 1.2f, 1.2f)));

		// Cheerleader select
		GameObject selectPanel = Go("Player Select Panel", root);
		PlayerSelectScreen select = Add<PlayerSelectScreen>(selectPanel, "titleTweenPosition",
			Tween<TweenPosition>(Sprite("Choose Your Cheerleader", selectPanel, "Title").gameObject, new Vector3(0, 400, 0), new Vector3(0, 300, 0), 0.5f));
		Button("Back", selectPanel, -550, 300, select.OnBackButtonPressed);
		GameObject selectStore = Button("Select Store", selectPanel, 550, 300, select.StoreButtonPressed);
		PlayerItem[] cards = Enumerable.Range(0, 4).Select(i => Card(selectPanel, i)).ToArray();
		Wire(select, "playerItemScripts", cards);

		// Stage map
		GameObject mapPanel = Go("Stage Select Panel", root);
		StageSelectScreen map = Add<StageSelectScreen>(mapPanel);
		Button("Map Back", mapPanel, -550, 300, map.OnBackButtonPressed);
		GameObject mapStore = Button("Map Store", mapPanel, 550, 300, map.StoreButtonPressed);
		GameObject scroll = Go("Scroll View", mapPanel);
		Add<UIPanel>(scroll, "viewSize", new Vector2(1280, 720));
		Add<UIScrollView>(scroll);
		GameObject shop = Button("Shop", scroll, 300, 100, map.CheerleaderShopButtonClicked);
		UISprite shopLabel = Sprite("Shop Label", shop, "Label_Store");
		UISprite[] stages = new UISprite[Game.totalNumberOfStages];
		GameObject stars = Go("Stars", scroll);
		for (int i = 0; i < stages.Length; i++)
		{
			var type = (Game.StageType)i;
			string building = type == Game.StageType.PracticeStudio ? "SC_Building_Practice" : type == Game.StageType.FreshManTryouts ? "SC_Building_Freshman"
				: type == Game.StageType.JVTryouts ? "SC_Building_JV" : type == Game.StageType.VarsityTryouts ? "SC_Building_Varsity" : type == Game.StageType.Finals ? "SC_Building_Finals" : null;
			GameObject stage = Go(type.ToString(), scroll, -200 + 150 * i, i % 2 == 0 ? -100 : 0);
			stages[i] = Add<UISprite>(stage, "spriteName", building ?? "SC_StageMarker_Inactive");
			stage.AddComponent<BoxCollider>();
			StageButtonItem item = Add<StageButtonItem>(stage, "isBuilding", building != null, "myStageType", type);
			Add<UIButton>(stage).onClick.Add(new EventDelegate(item.OnButtonClicked));
			Sprite("Stars " + i, stars, "Stars_0", stage.transform.localPosition.x, stage.transform.localPosition.y - 60);
		}
		Add<StarsDisplayManager>(Go("Stars Display", scroll), "starsContainer", stars.transform);
		GameObject studio = stages[0].gameObject;
		Add<PracticeStudioTimer>(Go("Practice Studio Timer", studio), "timeText", Label("Studio Timer", studio),
			"practiceStudioDisabledImage", Sprite("Studio Closed", studio, "SC_Studio_Closed").gameObject);
		GameObject starParticles = Go("Star Particles", scroll);
		Wire(map, "starParticles", Add<ParticleEmitter>(starParticles), "scrollViewPanel", scroll.GetComponent<UIPanel>(), "shop", shop);

		GameObject cheerleader = Go("Player In Map", mapPanel, -500, -200);
		Add<PlayerInMap>(cheerleader, "hairs", Enumerable.Range(0, 4).Select(i => Go("Hair " + i, cheerleader, 0, 0, false)).ToArray(),
			"animationComponent", Clips(cheerleader, "idle", 1f, "fightfight", 2f), "bodyMeshRenderer", Add<Renderer>(Go("Body", cheerleader)));

		// Map tutorial, over the map
		GameObject tutorial = Go("Map Tutorial", mapPanel);
		TutorialStageSelectScreen tutorialScript = Add<TutorialStageSelectScreen>(tutorial);
		GameObject fader = Button("Fader", tutorial, tutorialScript.OnFaderClicked);
		GameObject bubble = Go("Thought Bubble", tutorial, -350, 100);
		Wire(tutorialScript, "fadedBG", Tween<TweenAlpha>(fader, 0f, 0.6f), "labelStore", shopLabel, "storeButton", shop.GetComponent<UISprite>(),
			"labelFT", Sprite("Tryouts Label", stages[1].gameObject, "Label_Tryouts"), "freshmanTryoutsButton", stages[1], "freshmanButton", stages[2],
			"instructionText", Label("Instruction", bubble), "thoughtBubbleTween", Tween<TweenScale>(bubble, Vector3.zero, Vector3.one),
			"labelPS", Sprite("Studio Label", studio, "Label_Studio"), "practiceStudioButton", stages[0]);

		Wire(screens, "mainScreenParticleEffects", particles, "mainMenuPanel", menuPanel, "characterSelectPanel", selectPanel, "stageSelectScreen", mapPanel);
		Wire(menu, "storeButtons", new[] { store, selectStore, mapStore });
	}

	static PlayerItem Card(GameObject panel, int index)
	{
		GameObject card = Go(index.ToString(), panel, -450 + 300 * index, 0);
		Add<UISprite>(card, "spriteName", "Card");
		card.AddComponent<BoxCollider>();
		PlayerItem item = Add<PlayerItem>(card, "itemIndex", index, "isMystery", index == 3, "isLocked", index > 0,
			"lockImage", Sprite("Lock", card, "Lock").gameObject, "playerImage", Sprite("Player", card, "Cheerleader_" + index).gameObject,
			"mysteryImage", Sprite("Mystery", card, "Mystery", 0, 0, false).gameObject, "starSign", Sprite("Star", card, "Star").gameObject,
			"playerTweenScale", Tween<TweenScale>(card, Vector3.zero, Vector3.one, 0.5f));
		Add<UIButton>(card).onClick.Add(new EventDelegate(item.OnPlayerClicked));
		return item;
	}

	static void GamePlay()
	{
		GameObject root = Root();
		GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
		camera.transform.localPosition = new Vector3(0, 3, -10);
		camera.transform.localEulerAngles = new Vector3(10, 0, 0);
		Add<CameraMovement>(camera);

		GameObject controller = Go("Game Controller");
		GameObject stage = Go("Stage", controller);
		Add<ScaleContainer>(stage);
		Add<GameController>(controller, "stageRenderer", Add<Renderer>(stage));
		GameObject floor = Go("Floor Particles", controller), floorParticle = Go("Floor Particle", floor);
		Add<ParticleSystem>(floorParticle);
		Add<ParticleSystem>(Go("Sparkles", floorParticle));
		Add<CFX_ShurikenThreadFix>(floorParticle);
		Add<FloorParticles>(floor, "floorParticle", floorParticle, "colors", new[] { Color.red, Color.white, Color.yellow });
		Add<ScoreManager>(controller);
		GameObject confetti = Go("Confetti", controller);
		Add<ParticleSystem>(confetti);
		Add<PlayerManager>(controller, "player0InitialPos", Go("Player 0 Position", controller, -3, 0).transform,
			"player1InitialPos", Go("Player 1 Position", controller, 3, 0).transform, "mainPlayerInitialPos", Go("Main Player Position", controller, 0, 0).transform,
			"confettiParticles", confetti);

		// The HUD
		GameObject gui = Go("GUI", root);
		GamePlayGUI hud = Add<GamePlayGUI>(gui);
		GameObject bar = Go("Score Bar", gui, 0, 320);
		Add<UIProgressBar>(bar);
		Add<GameScoreBar>(bar, "scorebar", bar.GetComponent<UIProgressBar>(),
			"star1", Sprite("Star 1", bar, "Star", -100).gameObject, "star2", Sprite("Star 2", bar, "Star", 50).gameObject, "star3", Sprite("Star 3", bar, "Star", 200).gameObject,
			"starParticle1", Add<ParticleEmitter>(Go("Star Particles 1", bar)), "starParticle2", Add<ParticleEmitter>(Go("Star Particles 2", bar)),
			"starParticle3", Add<ParticleEmitter>(Go("Star Particles 3", bar)));
		GameObject tapToBegin = Button("Tap to Begin", gui, hud.StartButtonClicked);
		GameObject countdown = Go("Countdown", gui, 0, 0, false);
		GameObject menu = Go("Menu", gui, 0, 0, false);
		Button("Restart", menu, hud.RestartButtonClicked);
		Button("Main Menu", menu, hud.MainMenuButtonClicked);
		Button("Back", menu, hud.OnBackButtonClicked);
		GameObject tutorialToggle = Button("Tutorial", gui, -550, 250, hud.TutorialButtonClicked);
		Wire(hud, "scoreBar", bar, "tapToBeginGO", tapToBegin, "perfectShotParticles", Go("Perfect Particles", gui), "goodShotParticles", Go("Good Particles", gui),
			"timer", countdown, "timer3", Label("3", countdown, "3").gameObject, "timer2", Label("2", countdown, "2").gameObject,
			"timer1", Label("1", countdown, "1").gameObject, "timerGO", Label("GO", countdown, "GO!").gameObject, "pause", Button("Pause", gui, 550, 320, hud.PauseButtonClicked));
		Add<TimeManager>(Go("Time Manager", gui), "timeLabel", Label("Timer", gui));

		// Move buttons: 0-3 and 5-8 the regular moves, 4 the basket toss; the outer four are paid.
		GameObject buttons = Go("Move Buttons", gui, 0, -300);
		GameObject[] regular = new GameObject[8];
		MovesButton basketToss = null;
		for (int child = 0; child < 9; child++)
		{
			int move = child < 4 ? child + 1 : child;
			string name = child == 4 ? "Basket Toss" : "Move " + move;
			GameObject button = Button(name, buttons, child == 0 ? -410 : child == 8 ? 410 : 0, 0);
			button.GetComponent<UISprite>().width = 200;
			GameObject lockSprite = Sprite("Lock", button, "Lock").gameObject;
			Sprite("Black Overlay", button, "Black Overlay");
			MovesButton script = Add<MovesButton>(button, "lockSprite", lockSprite, "animationName", child == 4 ? "baskettoss" : "move" + move, "audioFileName", child == 4 ? "baskettoss" : "move" + move,
				"isPaidMove", child == 0 || child == 1 || child == 7 || child == 8);
			button.GetComponent<UIButton>().onClick.Add(new EventDelegate(child == 4 ? (EventDelegate.Callback)script.BasketTossButtonClicked : script.OnButtonClicked));
			if (child == 4) basketToss = script; else regular[move - 1] = button;
		}
		Add<MoveButtonsManager>(buttons, "basketTossButton", basketToss, "basketTossButtonRay", Sprite("Ray", basketToss.gameObject, "Ray").gameObject);
		GameObject line = Go("Target Line", gui, 0, -200);
		Add<UISprite>(line, "spriteName", "Circle");
		Tween<TweenColor>(line, Color.white, Color.white, 0f);
		Add<MoveButtonGeneration>(Go("Move Generation", gui), "bottomLine", line.transform, "UIRoot", root, "fallingMovePrefab", Prefabs.FallingMove(), "moveButtons", regular);

		// Results, shown at the end; the watch-video screen, which nothing opens
		GameObject results = Go("Final Result Panel", root, 0, 0, false);
		FinalResultScreen resultScreen = Add<FinalResultScreen>(results, "messageText", Label("Message", results));
		Add<FinalScreenStars>(results, "starImages", Enumerable.Range(1, 3).Select(i => Sprite("Result Star " + i, results, "Star").gameObject).ToArray(),
			"starParticles", Enumerable.Range(1, 3).Select(i => Add<ParticleEmitter>(Go("Result Star Particles " + i, results))).ToArray());
		Button("Results Restart", results, -200, -200, resultScreen.RestartButtonClicked);
		Button("Home", results, 200, -200, resultScreen.HomeButtonClicked);
		Button("Results Back", results, -550, 300, resultScreen.OnBackButtonClicked);
		Add<GamePlayScreenHandler>(Go("Screen Handler", root), "finalResultPanel", results);
		GameObject video = Go("Watch Video Screen", root, 0, 0, false);
		WatchVideoScreen videoScreen = Add<WatchVideoScreen>(video);
		Button("Watch Video", video, videoScreen.ButtonWatchVideo);
		Button("Video Close", video, videoScreen.CloseButtonClicked);

		// The tryouts and practice tutorial
		GameObject tutorial = Go("Gameplay Tutorial", root);
		GameObject instruction = Go("Instruction", tutorial, 0, 150);
		Tween<TweenScale>(instruction, Vector3.zero, Vector3.one);
		Add<TutorialPractice>(tutorial, "onImage", Sprite("On", tutorialToggle, "Tutorial On").gameObject, "offImage", Sprite("Off", tutorialToggle, "Tutorial Off").gameObject,
			"tapToBeginButton", tapToBegin, "instruction", instruction, "messageText", Label("Message", instruction),
			"stuntHand", Sprite("Stunt Hand", tutorial, "Hand").gameObject, "sliderHand", Sprite("Slider Hand", tutorial, "Hand").gameObject,
			"timeHand", Sprite("Time Hand", tutorial, "Hand").gameObject, "basketTossHand", Sprite("Basket Toss Hand", tutorial, "Hand").gameObject);
	}

	static void Store()
	{
		GameObject root = Root();
		BackKeyHandlers(root);
		GameObject store = Go("Uniform Store", root);
		Button("Home", store, -550, 300, Add<CheerleaderStore>(store).HomeButtonClicked);
	}
}
