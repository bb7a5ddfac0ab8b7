// Helpers that start the program as the host does, on a fresh data folder, and drive it as a player.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "cheer-tests", Guid.NewGuid().ToString("N"));

	protected Play()
	{
		Restart();
	}

	public void Dispose() { Directory.Delete(data, true); }

	/// <summary>A restart of the program on the same data.</summary>
	protected void Restart()
	{
		Host.Start(data);
		Engine.Output = _ => { };
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Run(c);
	}

	protected static GameObject Find(string name) { return Engine.Objects.LastOrDefault(o => o.name == name); }
	protected static bool Shown(string name) { GameObject o = Find(name); return o != null && o.activeInHierarchy; }
	protected static bool Clickable(string name) { GameObject o = Find(name); return o != null && Host.WhyNotClickable(o) == null; }
	protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
	protected static bool Printed(string line) { return Engine.Lines.Any(l => l.Contains(line)); }
}
