using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the avatar's swing: idle, backswing (held at the power set) and downswing, which reaches
/// the ball at contactTime and ends at downswingTime, after which the avatar is idle again. The
/// swing type picks the animation set; handedness mirrors it.
/// </summary>
public class AvatarAnimationController : MonoBehaviour
{
	public enum SwingType
	{
		FullFar,
		FullClose,
		Flop,
		Pitch,
		Chip,
		Putt
	}

	private enum State
	{
		Idle,
		Backswing,
		Downswing
	}

	public float contactTime = 0.3f;
	public float downswingTime = 1f;

	public SwingType swingType { get; private set; }
	public float backswingPower { get; private set; }
	public bool leftHanded { get; private set; }

	private State state = State.Idle;
	private float downswingElapsed;

	public void SetSwingType(SwingType swingType, bool forceTransition)
	{
		this.swingType = swingType;
		if (forceTransition)
		{
			StartIdle();
		}
	}

	public void SetBackswingPower(float power)
	{
		backswingPower = power;
	}

	public void UpdateHandedness(bool left)
	{
		leftHanded = left;
	}

	public void StartIdle()
	{
		state = State.Idle;
		backswingPower = 0f;
	}

	public void StartBackwing()
	{
		state = State.Backswing;
	}

	public void StartDownswing()
	{
		state = State.Downswing;
		downswingElapsed = 0f;
	}

	public bool IsIdle()
	{
		return state == State.Idle;
	}

	public IEnumerator WaitForDownswingContact()
	{
		while (state == State.Downswing && downswingElapsed < contactTime)
		{
			yield return null;
		}
	}

	public IEnumerator WaitForDownswingComplete()
	{
		while (state == State.Downswing)
		{
			yield return null;
		}
	}

	private void Update()
	{
		if (state != State.Downswing)
		{
			return;
		}
		downswingElapsed += Time.deltaTime;
		if (downswingElapsed >= downswingTime)
		{
			StartIdle();
		}
	}
}
