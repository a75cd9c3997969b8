using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a clip and calls onComplete once it has run its length. Unless useTimeScale, the wait is
/// on unscaled time, so it also runs while the game is paused (the book is open with timeScale 0).
/// </summary>
public static class AnimationExtensions
{
	public static IEnumerator Play(this Animation animation, string clipName, bool useTimeScale, Action onComplete)
	{
		animation.Play(clipName);
		float length = animation.GetClip(clipName).length;
		if (useTimeScale) {
			yield return new WaitForSeconds(length);
		} else {
			float end = Time.realtimeSinceStartup + length;
			while (Time.realtimeSinceStartup < end)
				yield return null;
		}
		onComplete();
	}
}
