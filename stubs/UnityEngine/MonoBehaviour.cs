// Stand-in for the Unity engine's MonoBehaviour, Invoke and coroutines (Coroutine, WaitForSeconds),
// run by the stand-in player loop in Engine.cs.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invocations.Add(new Invocation { target = this, method = methodName, at = Engine.now + time, repeat = repeatRate });
		}

		public void CancelInvoke() { Engine.invocations.ForEach(i => i.cancelled |= i.target == this); }

		public void CancelInvoke(string methodName)
		{
			Engine.invocations.ForEach(i => i.cancelled |= i.target == this && i.method == methodName);
		}

		// Runs to the first yield at once.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Resumes after null on the next frame and after WaitForSeconds in game time; stops when its
	// object is deactivated or destroyed.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object wait;
		int frame;
		double until;

		internal void Resume()
		{
			if (done) return;
			if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
			if (wait == null && Engine.frameCount <= frame) return;
			if (wait is WaitForSeconds && Engine.now + 1e-6 < until) return;
			Step();
		}

		internal void Step()
		{
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (System.Exception e)
			{
				done = true;
				Debug.LogException(e);
				return;
			}
			wait = routine.Current;
			frame = Engine.frameCount;
			if (wait is WaitForSeconds) until = Engine.now + ((WaitForSeconds)wait).seconds;
		}
	}
}
