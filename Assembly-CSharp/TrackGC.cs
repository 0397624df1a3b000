using System.Collections.Generic;
using System.Text;
using UnityEngine;

//
// A simple class to track object creation.
// Inherit from this class, and call new TrackGC(name), to track instance counts of this object.
//
public class TrackGC
{
	//
	// public api
	//

	public TrackGC(string id)
	{
		this.id = id;
		Add();
	}

	/// <summary>
	/// Counts by runtime type name, so subclasses sharing a name share a counter.
	/// </summary>
	public TrackGC(object obj)
	{
		this.id = obj.GetType().Name;
		Add();
	}

	public static void DumpInstanceCounts()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("TrackGC.instanceCounts = {");
		foreach (var kvp in instanceCounts)
		{
			sb.AppendFormat("{0}: {1},\n", kvp.Key, kvp.Value);
		}
		sb.AppendLine("}");
		Debug.Log(sb.ToString());
	}

	//
	// implementation
	//
	~TrackGC()
	{
		Remove();
	}

	void Add()
	{
		if (instanceCounts.ContainsKey(id))
		{
			instanceCounts[id]++;
		}
		else
		{
			instanceCounts[id] = 1;
		}
	}

	void Remove()
	{
		instanceCounts[id]--;
	}

	static Dictionary<string, int> instanceCounts = new Dictionary<string, int>();

	private string id;
}
