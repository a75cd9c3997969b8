// Stand-in for NGUI 2.x UITweener, TweenScale, TweenPosition, TweenAlpha: run on unscaled time by the host.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour, IHostTween
{
	public enum Method { Linear, EaseIn, EaseOut }

	public Method method = Method.Linear;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;
	bool running;

	void OnEnable() { running = false; }

	// from/to are read here, not in Awake: callers set them right after AddComponent.
	public void TweenUpdate(float unscaledDeltaTime)
	{
		factor = !running ? 0f : duration > 0f ? Math.Min(1f, factor + unscaledDeltaTime / duration) : 1f;
		running = true;
		float f = method == Method.EaseIn ? 1f - (float)Math.Sin(0.5 * Math.PI * (1f - factor))
			: method == Method.EaseOut ? (float)Math.Sin(0.5 * Math.PI * factor) : factor;
		Apply(factor >= 1f ? 1f : f);
		if (factor < 1f) return;
		running = false;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
	}

	protected abstract void Apply(float f);
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f), to = new Vector3(1f, 1f, 1f);
	protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	// As on a panel object: every widget on this object and its children follows the tween.
	protected override void Apply(float f)
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = from + (to - from) * f;
	}
}

public static class NGUITools
{
	public static float soundVolume { get; set; } = 1f;
}
