// Stand-in for NGUI's tweens: UITweener runs while enabled, from its start to its end over
// duration seconds of frames (or back, when played in reverse), then disables itself and fires
// onFinished. TweenAlpha fades the widget or panel of its object, TweenScale, TweenPosition and
// TweenRotation move its transform. UIPlayTween plays a group of tweens and fires its onFinished
// once all of them have finished.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}
}

public abstract class UITweener : MonoBehaviour
{
	/// <summary>The group a UIPlayTween plays this tween with.</summary>
	public int tweenGroup;

	/// <summary>Seconds from start to end.</summary>
	public float duration = 1f;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	/// <summary>Called after onFinished, for the UIPlayTween that waits on this tween.</summary>
	internal event Action<UITweener> finished;

	private float factor;
	private bool forward = true;

	/// <summary>Runs the tween from where it stands towards its end, or towards its start when not forward.</summary>
	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	/// <summary>Puts the tween back where its direction starts: the start forwards, the end in reverse.</summary>
	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		Sample(factor);
	}

	private void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor = Mathf.Clamp01(factor + (forward ? step : -step));
		Sample(factor);
		if (forward ? factor < 1f : factor > 0f)
			return;
		enabled = false;
		EventDelegate.Execute(onFinished);
		if (finished != null)
			finished(this);
	}

	/// <summary>Sets the value the tween has at the factor, 0 at the start and 1 at the end.</summary>
	protected abstract void Sample(float factor);

	protected static Vector3 Lerp(Vector3 from, Vector3 to, float factor)
	{
		return from + (to - from) * factor;
	}

	internal override UnityEngine.Object CloneObject()
	{
		UITweener copy = (UITweener)base.CloneObject();
		copy.onFinished = new List<EventDelegate>(onFinished);
		copy.finished = null;
		return copy;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	private float alpha = 1f;

	/// <summary>The alpha of the object's widget or panel, or the tween's own when it has neither.</summary>
	public float value
	{
		get
		{
			UIWidget widget = gameObject.GetComponents<UIWidget>().FirstOrDefault();
			if (widget != null)
				return widget.color.a;
			UIPanel panel = gameObject.GetComponents<UIPanel>().FirstOrDefault();
			return panel != null ? panel.alpha : alpha;
		}
		set
		{
			alpha = value;
			UIWidget widget = gameObject.GetComponents<UIWidget>().FirstOrDefault();
			if (widget != null)
			{
				Color color = widget.color;
				color.a = value;
				widget.color = color;
			}
			UIPanel panel = gameObject.GetComponents<UIPanel>().FirstOrDefault();
			if (panel != null)
				panel.alpha = value;
		}
	}

	protected override void Sample(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Lerp(from, to, factor);
	}
}

public class TweenRotation : UITweener
{
	/// <summary>Euler angles in degrees.</summary>
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localRotation = Quaternion.Euler(Lerp(from, to, factor));
	}
}

public class UIPlayTween : MonoBehaviour
{
	/// <summary>Only the target's tweens of this group are played.</summary>
	public int tweenGroup;

	/// <summary>Plays the tweens of the target's children too.</summary>
	public bool includeChildren;

	/// <summary>Puts each tween back to its beginning before playing it.</summary>
	public bool resetOnPlay;

	/// <summary>Puts each tween that is not running back to its beginning before playing it.</summary>
	public bool resetIfDisabled;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private GameObject target;
	private List<UITweener> playing = new List<UITweener>();

	/// <summary>The object whose tweens are played; its own object unless set.</summary>
	public GameObject tweenTarget
	{
		get { return target != null ? target : gameObject; }
		set { target = value; }
	}

	/// <summary>
	/// Plays the target's active tweens of the group, forwards or in reverse, and fires onFinished
	/// once all have finished, at once when there are none.
	/// </summary>
	public void Play(bool forward)
	{
		foreach (UITweener tween in playing)
			tween.finished -= OnTweenFinished;
		playing.Clear();
		GameObject go = tweenTarget;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		foreach (UITweener tween in tweens)
		{
			if (tween.tweenGroup != tweenGroup || !tween.gameObject.activeInHierarchy)
				continue;
			bool reset = resetOnPlay || (resetIfDisabled && !tween.enabled);
			tween.Play(forward);
			if (reset)
				tween.ResetToBeginning();
			tween.finished += OnTweenFinished;
			playing.Add(tween);
		}
		if (playing.Count == 0)
			EventDelegate.Execute(onFinished);
	}

	private void OnTweenFinished(UITweener tween)
	{
		tween.finished -= OnTweenFinished;
		playing.Remove(tween);
		if (playing.Count == 0)
			EventDelegate.Execute(onFinished);
	}

	internal override UnityEngine.Object CloneObject()
	{
		UIPlayTween copy = (UIPlayTween)base.CloneObject();
		copy.onFinished = new List<EventDelegate>(onFinished);
		copy.playing = new List<UITweener>();
		return copy;
	}
}
