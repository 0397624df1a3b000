using UnityEngine;

/// <summary>
/// Very simple script that will sync up the global camera's viewport to the specified camera range.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
				// Screen y grows upward, so the bottom-right corner gives the rect's y. Example:
				// on a 1000x500 screen, corners at (100,400) and (600,100) give x 0.1, y 0.2,
				// width 0.5, height 0.6.
				Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height,
					(v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);

				// The orthographic size scales with the viewport's height fraction.
				float size = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;

				// Only enable the camera if the viewport is visible
				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
