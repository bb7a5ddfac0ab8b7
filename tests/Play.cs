// Starts the program as the host does, on a fresh data folder, and drives it as a player: clicks,
// waits, keys, taps and alert buttons.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "cheer-tests", Guid.NewGuid().ToString("N"));

	protected Play() { Restart(); }

	public void Dispose() { Directory.Delete(data, true); }

	/// <summary>A new start of the program on the same saved data.</summary>
	protected void Restart()
	{
		Host.Start(data);
		Engine.Output = _ => { };
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Run(c);
	}

	/// <summary>The newest object of that name; "Parent/Child" names a child.</summary>
	protected static GameObject Find(string name)
	{
		string[] path = name.Split(new[] { '/' }, 2);
		GameObject o = Engine.Objects.LastOrDefault(x => x.name == path[0]);
		return o == null || path.Length == 1 ? o : o.transform.Find(path[1])?.gameObject;
	}
	protected static bool Shown(string name) { GameObject o = Find(name); return o != null && o.activeInHierarchy; }
	protected static bool Clickable(string name) { GameObject o = Find(name); return o != null && Host.WhyNotClickable(o) == null; }
	protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
	protected static string SpriteOf(string name) { return Find(name).GetComponent<UISprite>().spriteName; }
	protected static string Dancing(string dancer) { return Find(dancer).GetComponent<Animation>().playing; }
	protected static bool Printed(string text) { return Engine.Lines.Any(l => l.Contains(text)); }
	protected static int Count(string text) { return Engine.Lines.Count(l => l.Contains(text)); }

	protected static float Score { get { return Find("Score Bar").GetComponent<UIProgressBar>().value; } }

	/// <summary>Main menu, Play, the free cheerleader: the stage map.</summary>
	protected static void ToMap() { Do("click Play", "wait 1.5", "click 0", "wait 2.5"); }

	/// <summary>The falling icon's height above the target line, or null when none falls.</summary>
	protected static float? IconAbove()
	{
		GameObject icon = Find("Falling Move(Clone)");
		if (icon == null) return null;
		return icon.transform.localPosition.y - Find("Target Line").transform.localPosition.y;
	}

	/// <summary>Waits for the next icon to come within that height of the line and taps its move.</summary>
	protected static string TapIcon(float above = 0)
	{
		for (int i = 0; i < 300 && (IconAbove() == null || IconAbove() > above); i++) Engine.Frame();
		string move = SpriteOf("Falling Move(Clone)");
		Do("click " + move);
		return move;
	}

	/// <summary>Tap to Begin, then that many icons tapped on the line and the rest missed, up to the ending.</summary>
	protected static void PlayStage(int taps = int.MaxValue)
	{
		Do("click Tap to Begin", "wait 4.1");
		for (int f = 0; f < 3000 && Game.gameState == Game.GameState.Playing; f++)
		{
			if (taps > 0 && IconAbove() != null) { TapIcon(); taps--; }
			Engine.Frame();
		}
	}

	/// <summary>The map tutorial up to the tryouts, the tryouts tutorial, then the tryouts played.</summary>
	protected static void PlayFirstTryouts()
	{
		ToMap();
		Do("click Fader", "wait 1.5", "click Shop", "wait 0.5", "click Home", "wait 2", "click FreshManTryouts", "wait 2.5", "tap");
		TapIcon();
		TapIcon();
		Do("wait 3");
		PlayStage();
		Do("wait 7");
	}

	/// <summary>The whole first run: every tutorial step, the practice studio, back on the map.</summary>
	protected static void FinishTutorials(float waitBeforeEnd = 0)
	{
		PlayFirstTryouts();
		Do("click Home", "wait 2", "click Open Store", "wait 0.5", "click Home", "wait 2", "click Fader", "wait 1.5",
			"click PracticeStudio", "wait 2.5", "tap", "wait 5", "click Tap to Begin", "wait 37", "click Close", "wait 2", "wait " + waitBeforeEnd, "click Fader", "wait 1");
	}
}
