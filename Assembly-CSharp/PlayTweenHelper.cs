/*
 * Wrappers over NGUI's UIPlayTween that set the tween group and reset flag, then play forward or
 * in reverse. Some calls play and return at once, and others are coroutines that yield each frame
 * until onFinished fires. The overloads taking a GameObject swap it in as tweenTarget and then put
 * the previous target back.
 */
using System.Collections;
using UnityEngine;

public class PlayTweenHelper
{
	public static void PlayTweenGroup(UIPlayTween playTween, int tweenGroup, bool resetOnPlay = false)
	{
		PlayTweenGroup(playTween, tweenGroup, AnimationOrTween.Direction.Forward, resetOnPlay);
	}

	public static void PlayTweenGroup(UIPlayTween playTween, int tweenGroup, AnimationOrTween.Direction direction, bool resetOnPlay = false)
	{
		playTween.tweenGroup = tweenGroup;
		playTween.resetOnPlay = resetOnPlay;
		playTween.Play(direction == AnimationOrTween.Direction.Forward);
	}

	public static void PlayTweenGroup(UIPlayTween playTween, int tweenGroup, AnimationOrTween.Direction direction, GameObject tweenTarget)
	{
		GameObject old = playTween.tweenTarget;
		playTween.tweenTarget = tweenTarget;
		playTween.tweenGroup = tweenGroup;
		playTween.Play(direction == AnimationOrTween.Direction.Forward);
		// The old target is restored right after Play, so the swapped target only serves to start
		// this call.
		playTween.tweenTarget = old;
	}

	public static IEnumerator PlayTweenAndWaitForFinish(UIPlayTween playTween, int tweenGroup, AnimationOrTween.Direction direction = AnimationOrTween.Direction.Forward, bool resetOnPlay = false)
	{
		bool isTweening = true;
		playTween.tweenGroup = tweenGroup;
		playTween.resetOnPlay = resetOnPlay;
		EventDelegate.Add(playTween.onFinished, delegate
		{
			isTweening = false;
		}, true);
		playTween.Play(direction == AnimationOrTween.Direction.Forward);
		while (isTweening)
		{
			yield return null;
		}
	}

	public static IEnumerator PlayTweenAndWaitForFinish(UIPlayTween playTween, int tweenGroup, AnimationOrTween.Direction direction, GameObject tweenTarget, bool resetOnPlay = false)
	{
		bool isTweening = true;
		GameObject oldTweenTarget = playTween.tweenTarget;
		playTween.tweenGroup = tweenGroup;
		playTween.tweenTarget = tweenTarget;
		playTween.resetOnPlay = resetOnPlay;
		EventDelegate.Add(playTween.onFinished, delegate
		{
			isTweening = false;
		}, true);
		playTween.Play(direction == AnimationOrTween.Direction.Forward);
		while (isTweening)
		{
			yield return null;
		}
		// The target is restored only after the finish, because it must stay set while the tween
		// runs; if the coroutine is stopped early, this line never runs.
		playTween.tweenTarget = oldTweenTarget;
	}
}
