// Stand-in for NGUI's panels and scrolling: UIPanel with its alpha and depth, the scroll view and
// the parts that drag and centre it, SpringPanel that moves a panel to a place over frames, and
// UIRoot, the top of the UI with its design height.
using System.Linq;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	private float shownAlpha = 1f;

	public float alpha
	{
		get { return shownAlpha; }
		set { shownAlpha = Mathf.Clamp01(value); }
	}

	public int depth { get; set; }

	public Transform cachedTransform
	{
		get { return transform; }
	}

	public GameObject cachedGameObject
	{
		get { return gameObject; }
	}

	/// <summary>The clipped area: x and y its centre's offset from the panel, z and w its width and height (the screen's).</summary>
	public Vector4 finalClipRegion
	{
		get { return new Vector4(0f, 0f, Screen.width, Screen.height); }
	}

	/// <summary>Redraws the panel; nothing is drawn, so there is nothing to do.</summary>
	public void Refresh()
	{
	}

	/// <summary>Marks the panel to be redrawn; nothing is drawn, so there is nothing to do.</summary>
	public void SetDirty()
	{
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical
	}

	public Movement movement = Movement.Horizontal;
	private Vector3? startPosition;

	/// <summary>The speed left over from a drag.</summary>
	public Vector3 currentMomentum { get; set; }

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal; }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical; }
	}

	private void Awake()
	{
		startPosition = transform.localPosition;
	}

	/// <summary>Puts the view back at its start, the beginning of its content.</summary>
	public void ResetPosition()
	{
		if (startPosition == null)
			startPosition = transform.localPosition;
		transform.localPosition = startPosition.Value;
		currentMomentum = Vector3.zero;
	}

	/// <summary>Scrolls to a place from (0, 0), the start, to (1, 1), the end. The content is not measured, so the view rests at its start.</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		ResetPosition();
	}
}

/// <summary>Lets a widget drag the scroll view it sits in.</summary>
public class UIDragScrollView : MonoBehaviour
{
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;
	private GameObject centered;

	/// <summary>The child last centred.</summary>
	public GameObject centeredObject
	{
		get { return centered; }
	}

	/// <summary>Centres the child and calls onCenter with it.</summary>
	public void CenterOn(Transform target)
	{
		centered = target != null ? target.gameObject : null;
		if (onCenter != null)
			onCenter(centered);
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public OnFinished onFinished;
	private Vector3 target;
	private float strength;

	/// <summary>Moves the object to the local position over frames, faster for a greater strength, then calls onFinished.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponents<SpringPanel>().FirstOrDefault();
		if (spring == null)
			spring = go.AddComponent<SpringPanel>();
		spring.target = pos;
		spring.strength = strength;
		spring.onFinished = null;
		spring.enabled = true;
		return spring;
	}

	private void Update()
	{
		float step = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		Vector3 position = transform.localPosition;
		position += (target - position) * step;
		bool arrived = (target - position).magnitude < 0.5f;
		transform.localPosition = arrived ? target : position;
		if (!arrived)
			return;
		enabled = false;
		if (onFinished != null)
			onFinished();
	}
}

public class UIRoot : MonoBehaviour
{
	/// <summary>The screen height the UI is laid out for.</summary>
	public int manualHeight = 720;
}
