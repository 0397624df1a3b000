// Stand-in for NGUI's layouts: UIGrid places its active children in cells, UITable stacks them
// downwards by their height, UIWrapContent keeps its children in name order.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	/// <summary>Horizontal fills rows left to right, Vertical fills columns top to bottom.</summary>
	public Arrangement arrangement = Arrangement.Horizontal;

	/// <summary>The cells in a row (or column) before the next begins; 0 for one line.</summary>
	public int maxPerLine;

	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>Places the active children, in order of name, one a cell from the grid's origin.</summary>
	public void Reposition()
	{
		List<Transform> cells = transform.children.Where(c => c.gameObject.activeSelf)
			.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList();
		for (int i = 0; i < cells.Count; i++)
		{
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int place = maxPerLine > 0 ? i % maxPerLine : i;
			Vector3 position = cells[i].localPosition;
			if (arrangement == Arrangement.Horizontal)
			{
				position.x = place * cellWidth;
				position.y = -line * cellHeight;
			}
			else
			{
				position.x = line * cellWidth;
				position.y = -place * cellHeight;
			}
			cells[i].localPosition = position;
		}
	}
}

public class UITable : MonoBehaviour
{
	/// <summary>Stacks the active children downwards from the table's origin, in their order, each below the last by its height.</summary>
	public void Reposition()
	{
		float y = 0f;
		foreach (Transform child in transform.children.Where(c => c.gameObject.activeSelf).ToArray())
		{
			Vector3 position = child.localPosition;
			position.y = y;
			child.localPosition = position;
			y -= Height(child.gameObject);
		}
	}

	/// <summary>The height of a row: its own widget's, else its tallest widget's, else 0.</summary>
	private static float Height(GameObject row)
	{
		UIWidget own = row.GetComponents<UIWidget>().FirstOrDefault();
		if (own != null)
			return own.height;
		UIWidget[] widgets = row.GetComponentsInChildren<UIWidget>();
		return widgets.Length > 0 ? widgets.Max(w => w.height) : 0f;
	}
}

public class UIWrapContent : MonoBehaviour
{
	/// <summary>Puts the children in order of name.</summary>
	public void SortAlphabetically()
	{
		List<Transform> sorted = transform.children.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList();
		transform.children.Clear();
		transform.children.AddRange(sorted);
	}
}
