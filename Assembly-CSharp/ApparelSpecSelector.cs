using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The specs view of an apparel item: one attribute row per stat of the item given.
/// </summary>
public class ApparelSpecSelector : MonoBehaviour
{
	public List<GearAttribute> attributes;

	public ApparelItem Item
	{
		set { GearLogic.SetAttributes(value, attributes, true); }
	}
}
