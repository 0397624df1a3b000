using System;
using UnityEngine;

/// <summary>
/// Counts down on its label every frame and calls OnTimerComplete once when zero is reached.
/// </summary>
public class TimerLabel : MonoBehaviour
{
	public UILabel label;

	public Action OnTimerComplete;

	private DateTime endTime;
	private bool showDays;
	private bool running;

	public void InitAndStartTimer(int seconds)
	{
		InitAndStartTimer(TimeSpan.FromSeconds(seconds), false);
	}

	/// <summary>
	/// With showDays a span of a day or more is shown as days before the hours.
	/// </summary>
	public void InitAndStartTimer(TimeSpan time, bool showDays)
	{
		this.showDays = showDays;
		StartTimer(DateTime.Now + time);
	}

	public void InitAndStartTimer(DateTime endTime)
	{
		showDays = true;
		StartTimer(endTime);
	}

	private void StartTimer(DateTime endTime)
	{
		this.endTime = endTime;
		running = true;
		UpdateLabel();
	}

	private void Update()
	{
		if (running)
		{
			UpdateLabel();
		}
	}

	private void UpdateLabel()
	{
		TimeSpan remaining = endTime - DateTime.Now;
		if (remaining <= TimeSpan.Zero)
		{
			remaining = TimeSpan.Zero;
			running = false;
		}
		// For example 1 day 2:03:04 shows "1d 02:03:04" with showDays and "26:03:04" without.
		label.text = showDays && remaining.Days > 0
			? string.Format("{0}d {1:00}:{2:00}:{3:00}", remaining.Days, remaining.Hours, remaining.Minutes, remaining.Seconds)
			: string.Format("{0:00}:{1:00}:{2:00}", (int)remaining.TotalHours, remaining.Minutes, remaining.Seconds);
		if (!running && OnTimerComplete != null)
		{
			OnTimerComplete();
		}
	}
}
