// Stand-in for the iTween tweening helper: each call adds a tween to the object that moves its
// transform over the given time in game time (linear easing) and ends at the target.
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring }

	public static class Defaults
	{
		public static EaseType easeType = EaseType.linear;
	}

	enum Kind { Move, Rotate, Scale, Punch }
	Kind kind;
	Vector3 start, end;
	float time, elapsed;

	static void Add(GameObject target, Kind kind, Vector3 start, Vector3 end, float time)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.start = start;
		t.end = end;
		t.time = time;
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time) { Add(target, Kind.Punch, target.transform.localScale, amount, time); }
	public static void MoveBy(GameObject target, Vector3 amount, float time) { Add(target, Kind.Move, target.transform.position, target.transform.position + amount, time); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { Add(target, Kind.Move, target.transform.position, position, time); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Add(target, Kind.Rotate, target.transform.eulerAngles, rotation, time); }

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Add(target, Kind.Scale, scale, target.transform.localScale, time);
		target.transform.localScale = scale;
	}

	/// <summary>Ends the object's tweens where they are.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
		if (kind == Kind.Move) transform.position = Vector3.Lerp(start, end, t);
		if (kind == Kind.Rotate) transform.eulerAngles = Vector3.Lerp(start, end, t);
		if (kind == Kind.Scale) transform.localScale = Vector3.Lerp(start, end, t);
		// The punch swings out and back, and ends at the scale it started from.
		if (kind == Kind.Punch) transform.localScale = start + end * (Mathf.Sin(t * 6 * Mathf.PI) * (1 - t));
		if (t >= 1) Destroy(this);
	}
}
