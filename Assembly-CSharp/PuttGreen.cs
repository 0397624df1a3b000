using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The putting grid laid over the green: a grid of points over a rectangle of this object's
/// ground plane (x across, z away), each lifted to the ground's height (heightFunc, scaled by
/// heightRange) and marked with its distance to the green (greenFunc, 0 on it) and how steep
/// it is (steepFunc). Drop balls sit on the grid's green points and roll the way the slope runs
/// (dirFunc). Sampling uses world positions; relativeObject, when set, is the frame heights are
/// measured from.
/// </summary>
public class PuttGreen : MonoBehaviour
{
	public Func<Vector3, float> heightFunc;
	public Func<Vector3, float> greenFunc;
	public Func<Vector3, float> steepFunc;
	public Func<Vector3, Vector3> dirFunc;

	public float heightRange = 1f;
	public Transform relativeObject;
	public Camera skyBoxCamera;
	public float fadeTime = 0.5f;

	public Vector3[] vertices { get; private set; }
	public float[] distanceToGreen { get; private set; }
	public float[] steepness { get; private set; }
	public List<Vector3> dropBallPositions { get; private set; }
	public List<Vector3> dropBallDirections { get; private set; }
	public float alpha { get; private set; }

	private Rect gridRect;
	private float gridSize;
	private Vector2 gridOffset;
	private int columns;
	private int rows;
	private float fadeTarget;

	private void Awake()
	{
		Clear();
	}

	public void Clear()
	{
		vertices = new Vector3[0];
		distanceToGreen = new float[0];
		steepness = new float[0];
		dropBallPositions = new List<Vector3>();
		dropBallDirections = new List<Vector3>();
	}

	/// <summary>
	/// A point every gridSize over the rectangle, the grid shifted by offset.
	/// </summary>
	public void SetGridRect(Rect rect, float gridSize, Vector2 offset)
	{
		gridRect = rect;
		this.gridSize = gridSize;
		gridOffset = offset;
		columns = Mathf.FloorToInt(rect.width / gridSize) + 1;
		rows = Mathf.FloorToInt(rect.height / gridSize) + 1;
	}

	public void UpdateMesh()
	{
		vertices = new Vector3[columns * rows];
		distanceToGreen = new float[columns * rows];
		steepness = new float[columns * rows];
		float baseHeight = relativeObject != null ? relativeObject.position.y : transform.position.y;
		for (int row = 0; row < rows; row++)
		{
			for (int column = 0; column < columns; column++)
			{
				int i = row * columns + column;
				Vector3 local = new Vector3(gridRect.x + gridOffset.x + column * gridSize, 0f, gridRect.y + gridOffset.y + row * gridSize);
				Vector3 world = transform.TransformPoint(local);
				local.y = (heightFunc(world) - baseHeight) * heightRange;
				vertices[i] = local;
				distanceToGreen[i] = greenFunc(world);
				steepness[i] = steepFunc(world);
			}
		}
	}

	/// <summary>
	/// Places a drop ball on each grid point that lies on the green.
	/// </summary>
	public void UpdateDropBalls()
	{
		dropBallPositions = new List<Vector3>();
		dropBallDirections = new List<Vector3>();
		for (int i = 0; i < vertices.Length; i++)
		{
			if (distanceToGreen[i] > 0f)
			{
				continue;
			}
			Vector3 world = transform.TransformPoint(vertices[i]);
			dropBallPositions.Add(world);
			dropBallDirections.Add(dirFunc(world));
		}
	}

	/// <summary>
	/// Puts the drop balls back on their grid points a frame after the grid is shown.
	/// </summary>
	public IEnumerator ResetBall()
	{
		yield return null;
		UpdateDropBalls();
	}

	public void FadeIn()
	{
		gameObject.SetActive(true);
		fadeTarget = 1f;
	}

	public void FadeOut()
	{
		fadeTarget = 0f;
	}

	private void Update()
	{
		float step = Time.deltaTime / fadeTime;
		alpha = alpha < fadeTarget ? Mathf.Min(fadeTarget, alpha + step) : Mathf.Max(fadeTarget, alpha - step);
		if (alpha == 0f && fadeTarget == 0f)
		{
			gameObject.SetActive(false);
		}
	}
}
