using System;
using UnityEngine;

/// <summary>
/// The camera over the hole. Each view of the hole is a pre-rendered picture (a coverage) seen
/// from its camera position; the world camera stands there, and the screen shows a part of the
/// picture, panned (the screen's bottom left from the picture's bottom left, in screen pixels) and
/// scaled. Pans set with SetPanTarget are reached over panTime seconds unless immediate.
/// </summary>
public class GameCamera : MonoBehaviour
{
	/// <summary>
	/// The picture of one coverage, made ready before it is shown; loaders are kept and reused by
	/// CoverageLoaderCache, the least recently used going first.
	/// </summary>
	public class CoverageLoader : IDisposable
	{
		public static readonly Comparison<CoverageLoader> CompareByLastActivated = (a, b) => a.lastActivated.CompareTo(b.lastActivated);

		public HoleDef.CoverageDef coverageDef { get; private set; }

		public Texture2D texture { get; private set; }

		private float lastActivated;

		public CoverageLoader(HoleDef.CoverageDef coverageDef)
		{
			this.coverageDef = coverageDef;
		}

		/// <summary>
		/// Makes the coverage's picture, at its image size, ready to show.
		/// </summary>
		public void StartLoading()
		{
			lastActivated = Time.realtimeSinceStartup;
			texture = new Texture2D((int)coverageDef.imageWidth, (int)coverageDef.imageHeight);
		}

		public void Dispose()
		{
			texture = null;
		}
	}

	public static GameCamera instance { get; private set; }

	public Camera worldCamera;
	public float minPanScale = 1f;
	public float panTime = 0.5f;

	public HoleDef.CoverageDef activeCoverageDef;

	/// <summary>
	/// The pan and scale the screen shows the picture at.
	/// </summary>
	public Vector2 pan { get; private set; }
	public float panScale { get; private set; } = 1f;
	private Vector2 panFrom;
	private float panScaleFrom;
	private Vector2 panTarget;
	private float panScaleTarget = 1f;
	private float panElapsed;

	private void Awake()
	{
		instance = this;
		CoverageLoaderCache.Init();
		panScale = panScaleTarget = minPanScale;
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// The point of the active coverage's picture (pixels from its top left, y down) that shows the
	/// world point: the world camera's view spans the whole picture, whatever part of it is panned
	/// to. z is its depth in front of the camera.
	/// </summary>
	public Vector3 WorldToImagePoint(Vector3 worldPosition)
	{
		Vector3 screen = worldCamera.WorldToScreenPoint(worldPosition);
		float imageWidth = activeCoverageDef != null ? activeCoverageDef.imageWidth : worldCamera.pixelWidth;
		float imageHeight = activeCoverageDef != null ? activeCoverageDef.imageHeight : worldCamera.pixelHeight;
		float x = screen.x / worldCamera.pixelWidth * imageWidth;
		float y = (1f - screen.y / worldCamera.pixelHeight) * imageHeight;
		return new Vector3(x, y, screen.z);
	}

	/// <summary>
	/// Shows the whole picture from its top left at the smallest scale.
	/// </summary>
	public void SetDefaultPanValues(bool immediate)
	{
		SetPanTarget(Vector2.zero, minPanScale, immediate);
	}

	public void SetPanTarget(Vector2 panPixels, float scale, bool immediate)
	{
		panFrom = pan;
		panScaleFrom = panScale;
		panTarget = panPixels;
		panScaleTarget = scale;
		panElapsed = 0f;
		if (immediate)
		{
			pan = panTarget;
			panScale = panScaleTarget;
			panElapsed = panTime;
		}
	}

	private void Update()
	{
		if (panElapsed >= panTime)
		{
			return;
		}
		panElapsed += Time.deltaTime;
		float t = Mathf.Clamp01(panElapsed / panTime);
		pan = new Vector2(Mathf.Lerp(panFrom.x, panTarget.x, t), Mathf.Lerp(panFrom.y, panTarget.y, t));
		panScale = Mathf.Lerp(panScaleFrom, panScaleTarget, t);
	}
}
