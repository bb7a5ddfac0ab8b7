// The prefabs that the scripts load from Resources or copy, made and wired as the prefab files would
// hold them.
using System.Linq;
using UnityEngine;
using static Build;

static class Prefabs
{
	public static void Register()
	{
		Resources.Register("Panel - Store", () =>
		{
			GameObject panel = Go("Panel - Store");
			Button("Store Back", panel, -550, 300, Add<StoreScreenScript>(panel).OnBackButtonClicked);
			return panel;
		});
		Resources.Register("Panel - Pause", () =>
		{
			GameObject panel = Go("Panel - Pause");
			PauseScreenScript pause = Add<PauseScreenScript>(panel, "pauseTweenScale", Tween<TweenScale>(panel, Vector3.zero, Vector3.one));
			Button("Restart", panel, -200, 0, pause.RestartButtonClicked);
			Button("Main Menu", panel, 0, 0, pause.MainMenuButtonClicked);
			Button("Close", panel, 200, 0, pause.CloseButtonClicked);
			return panel;
		});
		Resources.Register("Panel - Rate", () =>
		{
			GameObject panel = Go("Panel - Rate");
			Tween<TweenScale>(panel, Vector3.zero, Vector3.one);
			RatePopupScript rate = Add<RatePopupScript>(panel);
			GameObject dontShow = Button("Don't Show Again", panel, 0, -100, rate.DontShowMeAgainClicked);
			rate.checkSign = Sprite("Check", dontShow, "Check", 0, 0, false).gameObject;
			Button("Later", panel, -200, -200, rate.LaterButtonClicked);
			Button("Rate Now", panel, 200, -200, rate.RateButtonClicked);
			return panel;
		});
		Resources.Register("Panel - Game End", () =>
		{
			GameObject panel = Go("Panel - Game End");
			Tween<TweenScale>(panel, Vector3.zero, Vector3.one);
			Label("Message", panel, "Congratulations! You won the Finals!");
			Button("Close", panel, 0, -200, Add<GameEndCongratulationScreen>(panel).CloseButtonClicked);
			return panel;
		});
		Resources.Register("Panel -  Tutorial Uniform Popup", () =>
		{
			GameObject panel = Go("Panel -  Tutorial Uniform Popup");
			Button("Open Store", panel, 0, -200, Add<TutorialUniformPopup>(panel).OpenStoreButton);
			return panel;
		});
		Resources.Register("Panel - Practice Studio Popup", () =>
		{
			GameObject panel = Go("Panel - Practice Studio Popup");
			PracticeStudioPopup popup = Add<PracticeStudioPopup>(panel, "timerText", Label("Timer", panel));
			Button("Unlock Everything", panel, 0, -100, popup.IAPBtnUnlockEverything);
			Button("Back", panel, -550, 300, popup.OnBackButtonClicked);
			return panel;
		});
		Resources.Register("Panel - IAP Moves Popup", () => MovesPopup("Panel - IAP Moves Popup"));
		Resources.Register("Panel - IAP Practice Popup", () => MovesPopup("Panel - IAP Practice Popup"));
		Resources.Register("Cheerleaders/Cheerleader_InGame", Cheerleader);
	}

	static GameObject MovesPopup(string name)
	{
		GameObject panel = Go(name);
		UnlockMovesPopup popup = Add<UnlockMovesPopup>(panel);
		GameObject moves = Button("Unlock Moves", panel, -200, 0, popup.UnlockAllMovesButtonClicked);
		GameObject everything = Button("Unlock Everything", panel, 200, 0, popup.IAPBtnUnlockEverything);
		Button("Close", panel, 0, -200, popup.CloseButtonClicked);
		Wire(popup, "unlockMovesButton", moves, "movePriceText", Label("Moves Price", moves), "getFullVersionButton", everything,
			"fullVersionPriceText", Label("Everything Price", everything));
		return panel;
	}

	// Every clip that the scripts play; each move is shorter than the gap between two moves.
	static readonly string[] clipNames = new[] { "idle", "startidle", "pick", "toss1", "toss2", "finishedhandraise" }
		.Concat(Enumerable.Range(1, 8).Select(i => "move" + i)).ToArray();

	static GameObject Cheerleader()
	{
		GameObject dancer = Go("Cheerleader_InGame");
		Animation animation = Clips(dancer, clipNames.SelectMany(c => new object[] { c, c.StartsWith("move") ? 1f : 1.75f }).ToArray());
		Add<PlayerAnimationScript>(dancer, "animationComponent", animation, "clipNames", clipNames);
		GameObject body = Go("Body Control", dancer);
		Add<PlayerScript>(dancer, "hairs", Enumerable.Range(0, 4).Select(i => Go("Hair " + i, dancer, 0, 0, false)).ToArray(),
			"bodyMeshRenderer", Add<Renderer>(Go("Body", dancer)), "bodyControl", body.transform, "shadow", Go("Shadow", dancer).transform,
			"pomPomPrefab", Prefab(Go("Pom Pom")), "handParticlesPrefab", Prefab(Add<ParticleSystem>(Go("Hand Particles")).gameObject),
			"handTrailPrefab", Prefab(Go("Hand Trail")), "leftWrist", Go("Left Wrist", body, -1, 1).transform, "rightWrist", Go("Right Wrist", body, 1, 1).transform);
		return dancer;
	}

	// Falls from above to meet the target line 1.8 s after it appears, before its 2 s miss timer.
	public static GameObject FallingMove()
	{
		GameObject move = Go("Falling Move");
		Add<UISprite>(move);
		Tween<TweenPosition>(move, new Vector3(0, 340, 0), new Vector3(0, -260, 0), 2f);
		Add<FallingMove>(move);
		return Prefab(move);
	}
}
