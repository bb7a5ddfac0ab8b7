using UnityEngine;
using System.Collections;

/// <summary>
/// Wraps a routine so that the engine runs it: Run steps it and yields what it yields.
/// </summary>
public class SGFCoroutine
{
	public Coroutine Coroutine;
	private IEnumerator routine;

	public SGFCoroutine (IEnumerator routine)
	{
		this.routine = routine;
	}

	public IEnumerator Run ()
	{
		while (routine.MoveNext()) {
			yield return routine.Current;
		}
	}
}

public class SGFCoroutine<T> : SGFCoroutine
{
	public SGFCoroutine (IEnumerator routine) : base (routine)
	{
	}
}
