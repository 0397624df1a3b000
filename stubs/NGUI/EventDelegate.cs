// Stand-in for NGUI's EventDelegate: a callback held in the List<EventDelegate> of a widget's event
// (UIButton.onClick, UIToggle.onChange, UISlider.onChange, the tweens' onFinished), with Add,
// Remove and Set, and Execute that the stand-in widgets call to fire such a list.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback callback;
	private readonly bool oneShot;

	private EventDelegate(Callback callback, bool oneShot)
	{
		this.callback = callback;
		this.oneShot = oneShot;
	}

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		Add(list, callback, false);
	}

	/// <summary>Adds the callback unless the list already holds it; a one-shot callback is removed once it has fired.</summary>
	public static void Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null || callback == null || list.Exists(d => d.callback == callback))
			return;
		list.Add(new EventDelegate(callback, oneShot));
	}

	public static void Remove(List<EventDelegate> list, Callback callback)
	{
		if (list != null)
			list.RemoveAll(d => d.callback == callback);
	}

	/// <summary>Makes the callback the only one in the list.</summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return;
		list.Clear();
		Add(list, callback);
	}

	/// <summary>Fires every callback of the list in order; one removed by an earlier callback is skipped.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		foreach (EventDelegate d in list.ToArray())
		{
			if (!list.Contains(d))
				continue;
			if (d.oneShot)
				list.Remove(d);
			d.callback();
		}
	}
}
