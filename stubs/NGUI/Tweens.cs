// Stand-in for the NGUI plug-in's tweens: EventDelegate, UITweener and TweenScale, TweenPosition,
// TweenRotation, TweenAlpha, TweenHeight. A tween moves its value in the frame loop and calls its
// onFinished delegates at its end.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public Callback callback;

	public EventDelegate(Callback callback)
	{
		this.callback = callback;
	}

	// adds the callback unless the list holds it already, as the plug-in does
	public static void Add(List<EventDelegate> list, Callback callback)
	{
		if (!list.Exists(d => d.callback == callback))
			list.Add(new EventDelegate(callback));
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;		// 0 at from, 1 at to
	float direction = 1f;

	// applies the value at factor f between from and to
	protected abstract void Sample(float f);

	// gets or adds the tween on go and starts it forward from its beginning
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
			tween = go.AddComponent<T>();
		// NGUI's Begin methods sample the end value at once and disable the tween when duration is
		// zero or less; here such a tween reaches its end on its next Update and then calls
		// onFinished.
		tween.duration = duration;
		tween.style = Style.Once;
		tween.factor = 0f;
		tween.direction = 1f;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		// The factor moves linearly with the scaled Time.deltaTime. NGUI's UITweener shapes the
		// factor with its animationCurve, honours a start delay and by default ignores the time
		// scale; none of that happens here.
		factor += direction * (duration > 0f ? Time.deltaTime / duration : 1f);
		if (style == Style.Once && (direction > 0f ? factor >= 1f : factor <= 0f))
		{
			factor = direction > 0f ? 1f : 0f;
			Sample(factor);
			enabled = false;
			foreach (EventDelegate d in new List<EventDelegate>(onFinished))
				d.callback();
			return;
		}
		if (style == Style.Loop)
			factor -= (float)Math.Floor(factor);
		else if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 2f - factor : -factor;
			direction = -direction;
		}
		Sample(factor);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void ResetToBeginning()
	{
		factor = direction > 0f ? 0f : 1f;
		Sample(factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void Sample(float f)
	{
		value = from * (1f - f) + to * f;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = tween.value;
		tween.to = scale;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void Sample(float f)
	{
		value = from * (1f - f) + to * f;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = tween.value;
		tween.to = pos;
		return tween;
	}

	public static TweenPosition BeginFrom(GameObject go, float duration, Vector3 from, Vector3 to)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = from;
		tween.to = to;
		tween.ResetToBeginning();
		return tween;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void Sample(float f)
	{
		value = Quaternion.Euler(from * (1f - f) + to * f);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tween = Begin<TweenRotation>(go, duration);
		tween.from = tween.value.eulerAngles;
		tween.to = rot.eulerAngles;
		return tween;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// the alpha of the widget or panel on the same object
	public float value
	{
		get { return GetComponent<UIRect>().alpha; }
		set { GetComponent<UIRect>().alpha = value; }
	}

	protected override void Sample(float f)
	{
		value = from * (1f - f) + to * f;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.value;
		tween.to = alpha;
		return tween;
	}

	public static TweenAlpha BeginFrom(GameObject go, float duration, float from, float to)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = from;
		tween.to = to;
		tween.ResetToBeginning();
		return tween;
	}
}

public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	// the height of the widget on the same object
	public int value
	{
		get { return GetComponent<UIWidget>().height; }
		set { GetComponent<UIWidget>().height = value; }
	}

	protected override void Sample(float f)
	{
		value = (int)Math.Round(from * (1f - f) + to * f);
	}
}
