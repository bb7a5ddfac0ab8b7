// Stand-in for NGUI's tweens: an enabled tween moves its value from `from` to `to` over its duration
// in unscaled time; a Once tween disables itself at its end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style;
	public AnimationCurve animationCurve = new AnimationCurve();
	public float duration = 1f;
	float factor;
	int direction = 1;

	void Update()
	{
		// Always uses unscaled time; NGUI's tweener honours its ignoreTimeScale setting and a
		// start delay.
		factor += (duration > 0 ? Time.unscaledDeltaTime / duration : 1f) * direction;
		if (style == Style.Loop && factor > 1) factor -= Mathf.Floor(factor);
		if (style == Style.PingPong && (factor > 1 || factor < 0))
		{
			factor = factor > 1 ? 2 - factor : -factor;
			direction = -direction;
		}
		if (style == Style.Once && (factor >= 1 || factor <= 0))
		{
			factor = Mathf.Clamp01(factor);
			// NGUI also runs its onFinished callbacks here; this stub has none.
			enabled = false;
		}
		Sample();
	}

	void Sample() { OnUpdate(animationCurve.Evaluate(factor)); }
	protected abstract void OnUpdate(float t);

	public void Play(bool forward = true)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void ResetToBeginning()
	{
		factor = direction < 0 ? 1 : 0;
		Sample();
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float t)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w) w.color = Color.Lerp(from, to, t);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float t)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w) w.color.a = from + (to - from) * t;
	}
}
