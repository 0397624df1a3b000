using System;
using System.Globalization;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Ground of a hole as a grid of elevations in course coordinates (x, y across, z up), with a
/// mask of the cells that are green. Points given as Vector3 are in the engine's axes (y up);
/// GetElevation(x, y) takes course x and y.
/// </summary>
public class Terrain
{
	[XmlAttribute("originX")]
	public float originX;

	[XmlAttribute("originY")]
	public float originY;

	[XmlAttribute("cellSize")]
	public float cellSize = 1f;

	[XmlAttribute("columns")]
	public int columns;

	[XmlAttribute("rows")]
	public int rows;

	/// <summary>
	/// Elevations, row by row from originY, separated by spaces.
	/// </summary>
	[XmlElement("heights")]
	public string heightsText;

	/// <summary>
	/// One character a cell, row by row: '1' for green.
	/// </summary>
	[XmlElement("green")]
	public string greenMask;

	private float[] heights;

	private float[] Heights
	{
		get
		{
			if (heights == null)
			{
				string[] values = (heightsText ?? string.Empty).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				heights = new float[values.Length];
				for (int i = 0; i < values.Length; i++)
					heights[i] = float.Parse(values[i], CultureInfo.InvariantCulture);
			}
			return heights;
		}
	}

	private float HeightAt(int column, int row)
	{
		if (Heights.Length == 0)
			return 0f;
		column = Mathf.Clamp(column, 0, columns - 1);
		row = Mathf.Clamp(row, 0, rows - 1);
		return Heights[row * columns + column];
	}

	private bool IsGreen(int column, int row)
	{
		int index = row * columns + column;
		return column >= 0 && row >= 0 && column < columns && row < rows && greenMask != null && index < greenMask.Length && greenMask[index] == '1';
	}

	/// <summary>
	/// Elevation at course point (x, y), read between the four nearest grid points.
	/// </summary>
	public float GetElevation(float x, float y)
	{
		float gx = (x - originX) / cellSize;
		float gy = (y - originY) / cellSize;
		int cx = Mathf.FloorToInt(gx);
		int cy = Mathf.FloorToInt(gy);
		float tx = gx - cx;
		float ty = gy - cy;
		float bottom = Mathf.Lerp(HeightAt(cx, cy), HeightAt(cx + 1, cy), tx);
		float top = Mathf.Lerp(HeightAt(cx, cy + 1), HeightAt(cx + 1, cy + 1), tx);
		return Mathf.Lerp(bottom, top, ty);
	}

	public float GetElevation(Vector3 position)
	{
		return GetElevation(position.x, -position.z);
	}

	/// <summary>
	/// The point on the ground under or over the given one.
	/// </summary>
	public Vector3 GetGroundPoint(Vector3 position)
	{
		return new Vector3(position.x, GetElevation(position), position.z);
	}

	/// <summary>
	/// Distance across the ground to the nearest green cell: 0 on the green, maxDistance when none
	/// is that close.
	/// </summary>
	public float GetDistanceToGreen(Vector3 position, float maxDistance)
	{
		float x = position.x;
		float y = -position.z;
		int cx = Mathf.FloorToInt((x - originX) / cellSize);
		int cy = Mathf.FloorToInt((y - originY) / cellSize);
		if (IsGreen(cx, cy))
			return 0f;
		int reach = (int)Math.Ceiling(maxDistance / cellSize);
		float best = maxDistance;
		for (int row = cy - reach; row <= cy + reach; row++)
		{
			for (int column = cx - reach; column <= cx + reach; column++)
			{
				if (!IsGreen(column, row))
					continue;
				float dx = originX + (column + 0.5f) * cellSize - x;
				float dy = originY + (row + 0.5f) * cellSize - y;
				best = Mathf.Min(best, (float)Math.Sqrt(dx * dx + dy * dy));
			}
		}
		return best;
	}

	/// <summary>
	/// Slope of the ground at the point, in degrees, as a part of maxSlope (0 flat, 1 at maxSlope
	/// or steeper); measured over sampleDistance each way.
	/// </summary>
	public float GetSteepness(Vector3 position, float maxSlope, float sampleDistance)
	{
		Vector2 gradient = Gradient(position.x, -position.z, sampleDistance);
		float degrees = (float)Math.Atan(gradient.magnitude) * Mathf.Rad2Deg;
		return Mathf.Clamp01(degrees / maxSlope);
	}

	/// <summary>
	/// The downhill direction at the point, level and of length 1 in the engine's axes; zero where
	/// the ground is flat.
	/// </summary>
	public Vector3 GetDirection(Vector3 position, float sampleDistance)
	{
		Vector2 gradient = Gradient(position.x, -position.z, sampleDistance);
		Vector3 downhill = new Vector3(-gradient.x, 0f, gradient.y);
		return downhill.magnitude > 0f ? downhill.normalized : Vector3.zero;
	}

	/// <summary>
	/// Rise over run along course x and y.
	/// </summary>
	private Vector2 Gradient(float x, float y, float sampleDistance)
	{
		float dx = (GetElevation(x + sampleDistance, y) - GetElevation(x - sampleDistance, y)) / (2f * sampleDistance);
		float dy = (GetElevation(x, y + sampleDistance) - GetElevation(x, y - sampleDistance)) / (2f * sampleDistance);
		return new Vector2(dx, dy);
	}
}
