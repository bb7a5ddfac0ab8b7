using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class DebugTest : Play
{
	ITestOutputHelper o; public DebugTest(ITestOutputHelper o) { this.o = o; }
	[Fact] public void Dbg()
	{
		Do("click Play", "wait 1", "click 0", "wait 2");
		var f = Find("Fader"); var b = f.GetComponent<UIButton>();
		o.WriteLine("delegates " + b.onClick.Count + " target=" + (b.onClick[0].target == null ? "null" : b.onClick[0].target.ToString()) + " m=" + b.onClick[0].methodName + " time=" + Time.time);
		var t = Object.FindObjectsOfType(typeof(TutorialStageSelectScreen));
		o.WriteLine("tut count " + t.Length + " same=" + ReferenceEquals(t[0], b.onClick[0].target));
		o.WriteLine("shown at " + typeof(TutorialStageSelectScreen).GetField("timeTutorialStepShown", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(t[0]));
		Do("click Fader");
		foreach (var l in Engine.Lines) o.WriteLine(l);
	}
}
