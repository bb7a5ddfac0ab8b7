// The start: registers the scenes with the engine stand-in, loads the first and runs the game with
// typed commands, one a line, in place of touches.
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			if (!Run(line)) break;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Starts the program as a fresh process would, on the given data folder (or the default one):
	/// loads "Loading", which makes the persistent objects, then "MainMenu".
	/// </summary>
	public static void Start(string dataPath = null)
	{
		if (dataPath != null) Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		// The classes reset before Application read the data folder from it, so it gets the new one first.
		Application.persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Application.persistentDataPath;
		foreach (Assembly assembly in new[] { typeof(Engine).Assembly, typeof(Game).Assembly }) ResetStatics(assembly);
		Scenes.Register();
		Application.LoadLevel("Loading");
		Engine.Step(0.1f);
		Application.LoadLevel("MainMenu");
		Engine.Step(0.1f);
	}

	// Gives every class its first values again, as a new process would.
	static void ResetStatics(Assembly assembly)
	{
		foreach (Type type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer == null) continue;
			var rerun = new DynamicMethod("Rerun", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			rerun.Invoke(null, null);
		}
	}

	/// <summary>Runs one command; false once the program should end.</summary>
	public static bool Run(string command)
	{
		string[] words = command.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0].ToLowerInvariant())
		{
			case "": return true;
			case "click": Click(arg); break;
			case "wait":
				float seconds;
				if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) Engine.Step(seconds);
				else Engine.Print("wait takes seconds, e.g. wait 1.5");
				break;
			case "key":
				if (arg.ToLowerInvariant() != "escape") { Engine.Print("the only key is escape"); break; }
				Input.Press(KeyCode.Escape);
				Engine.Frame();
				break;
			case "tap":
				Input.Tap();
				Engine.Frame();
				break;
			case "alert":
				Engine.Frame(() =>
				{
					if (!Prime31.EtceteraAndroid.PressButton(arg)) Engine.Print("no open alert has a button " + arg);
				});
				break;
			case "net":
				Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				Engine.Print("network " + (arg == "off" ? "off" : "on"));
				break;
			case "look": Engine.Print(Look()); break;
			case "quit":
				PlayerPrefs.Save();
				return false;
			default:
				Engine.Print("commands: click NAME, wait SECONDS, key escape, tap, alert BUTTON, net on|off, look, quit");
				break;
		}
		return !Engine.QuitRequested;
	}

	/// <summary>Why the button can't be clicked now, or null if it can.</summary>
	public static string WhyNotClickable(GameObject go)
	{
		if (!go.activeInHierarchy) return "it is not shown";
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.localScale.x == 0 || t.localScale.y == 0) return "it is scaled to nothing";
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && !collider.enabled) return "its collider is off";
		if (!go.GetComponent<UIButton>().enabled) return "the button is disabled";
		return null;
	}

	static void Click(string name) { Engine.Frame(() => ClickNow(name)); }

	static void ClickNow(string name)
	{
		var buttons = Engine.Objects.Where(o => o.name == name && o.GetComponent<UIButton>() != null).Reverse().ToList();
		GameObject button = buttons.FirstOrDefault(b => WhyNotClickable(b) == null);
		if (button == null)
		{
			Engine.Print(buttons.Count == 0 ? "no button " + name : "can't click " + name + ": " + WhyNotClickable(buttons[0]));
			return;
		}
		Engine.Print("clicked " + name);
		EventDelegate.Execute(button.GetComponent<UIButton>().onClick);
	}

	/// <summary>The active objects of the scene as a tree, with what a player sees of each.</summary>
	public static string Look()
	{
		var text = new StringBuilder("[" + Application.loadedLevelName + "]");
		foreach (GameObject o in Engine.Objects.Where(o => o.transform.parent == null)) Describe(o, 0, text);
		return text.ToString();
	}

	static void Describe(GameObject o, int depth, StringBuilder text)
	{
		if (!o.activeSelf) return;
		text.Append('\n').Append(' ', depth * 2).Append(o.name);
		UILabel label = o.GetComponent<UILabel>();
		if (label != null) text.Append(" \"" + label.text + "\"");
		UISprite sprite = o.GetComponent<UISprite>();
		if (sprite != null && sprite.spriteName != o.name) text.Append(" sprite=" + sprite.spriteName);
		UIProgressBar bar = o.GetComponent<UIProgressBar>();
		if (bar != null) text.AppendFormat(" value={0:0.##}", bar.value);
		Animation animation = o.GetComponent<Animation>();
		if (animation != null) text.Append(" playing=" + animation.playing);
		if (o.GetComponent<FallingMove>() != null && MoveButtonGeneration.instance)
			text.AppendFormat(" {0:0} above the line", o.transform.localPosition.y - MoveButtonGeneration.instance.bottomLine.localPosition.y);
		if (o.GetComponent<UIButton>() != null) text.Append(WhyNotClickable(o) == null ? " [button]" : " [button: " + WhyNotClickable(o) + "]");
		foreach (Transform child in o.transform) Describe(child.gameObject, depth + 1, text);
	}
}
