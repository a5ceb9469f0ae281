// Stand-in for NGUI 3's tweens: UITweener and TweenPosition, TweenRotation, TweenScale and
// TweenAlpha. A tween runs while it is enabled: after `delay` it moves its value from `from` to
// `to` over `duration` seconds, then disables itself and runs its onFinished list of
// EventDelegates (the methods the scene hooked to its end in the inspector).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>NGUI's EventDelegate: a method of a target script, called by name.</summary>
[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate() { }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	/// <summary>Calls the method on its target; false when the target is gone or has no such method.</summary>
	public bool Execute()
	{
		return target != null && EngineHost.Call(target, methodName, null, false);
	}

	/// <summary>Calls every delegate of the list in order.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) if (del != null) del.Execute();
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	/// <summary>As NGUI (default true): the tween runs on unscaled time and plays on while the game is paused.</summary>
	public bool ignoreTimeScale = true;
	/// <summary>Called, in order, each time the tween reaches its end.</summary>
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[NonSerialized] private float elapsed;

	/// <summary>Plays on from where the tween stands toward `to`.</summary>
	public void PlayForward() { enabled = true; }

	/// <summary>Rewinds to `from` and to the start of the delay; the enabled flag is left as it is.</summary>
	public void ResetToBeginning()
	{
		elapsed = 0f;
		Apply(0f);
	}

	private void Update()
	{
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay) return;
		float run = elapsed - delay;
		float factor = duration <= 0f || run >= duration - 0.0001f ? 1f : run / duration;
		Apply(factor);
		if (factor >= 1f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	/// <summary>Sets the tweened value for a factor from 0 (from) to 1 (to).</summary>
	protected abstract void Apply(float factor);
}

/// <summary>Tweens the object's localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

/// <summary>Tweens the object's localRotation between two sets of Euler angles, the short way round.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor) { transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor); }
}

/// <summary>Tweens the object's localScale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Apply(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

/// <summary>Tweens the alpha of the widget on the same object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Apply(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
	}

	/// <summary>
	/// Fades the object's widget from its current alpha to `alpha` over `duration`, adding the
	/// tween if the object has none; a duration of 0 or less sets the alpha at once.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (tween == null) tween = go.AddComponent<TweenAlpha>();
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.alpha : 1f;
		tween.to = alpha;
		tween.duration = duration;
		tween.ResetToBeginning();
		tween.enabled = true;
		if (duration <= 0f)
		{
			tween.Apply(1f);
			tween.enabled = false;
		}
		return tween;
	}
}
