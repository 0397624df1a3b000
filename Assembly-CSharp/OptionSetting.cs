/*
 * Serializable description of an option tile: header text, optional header color and price,
 * whether a fade tween plays, and the ordered selections that tiles index into.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OptionSetting
{
	public class Selection
	{
		public UIAtlas atlas;

		public string spriteName;

		public string description;
	}

	public string header;

	public Color? headerColor;

	public int? price;

	public bool hasFadeTween = true;

	public List<Selection> selections = new List<Selection>();

	/// <summary>
	/// Appends, so indices follow call order: the first call becomes index 0.
	/// </summary>
	public void CreateSelection(UIAtlas atlas, string spriteName, string description)
	{
		Selection item = new Selection
		{
			atlas = atlas,
			spriteName = spriteName,
			description = description
		};
		selections.Add(item);
	}
}
