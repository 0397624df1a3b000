using UnityEngine;

/// <summary>
/// Springs the parent scroll view so a chosen child sits at the panel's centre.
/// </summary>
public class CenterOnGivenChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;

	UIScrollView mDrag;
	GameObject mCenteredObject;

	/// <summary>
	/// Game object that's currently centered by the drag script.
	/// </summary>

	public GameObject centeredObject { get { return mCenteredObject; } }

    // Centers the given object in the panel
    public void Recenter(GameObject go)
    {
        // Looked up once and cached; without a parent UIScrollView the component disables itself
        // and does nothing further.
        if (mDrag == null)
        {
            mDrag = NGUITools.FindInParents<UIScrollView>(gameObject);

            if (mDrag == null)
            {
                if (Application.isEditor)
                    Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
                enabled = false;
                return;
            }
        }

        if (mDrag.panel == null) return;

        // The clip region's x and y offset the panel's local position to its visible centre, then
        // it is converted to world space.
        Vector4 cr = mDrag.panel.finalClipRegion;
        Transform panelTrans = mDrag.panel.cachedTransform;
        Vector3 panelCenter = panelTrans.localPosition;
        panelCenter.x += cr.x;
        panelCenter.y += cr.y;

        panelCenter = panelTrans.parent.TransformPoint(panelCenter);

        // Clearing momentum stops leftover drag motion from fighting the spring.
        mDrag.currentMomentum = Vector3.zero;

        Transform target = go.transform;
        mCenteredObject = target.gameObject;

        Vector3 targetLocal = panelTrans.InverseTransformPoint(target.position);
        Vector3 panelLocal = panelTrans.InverseTransformPoint(panelCenter);
        Vector3 offset = targetLocal - panelLocal;

        // The axis the view does not scroll on is the one zeroed here.
        if (mDrag.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
        if (mDrag.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
        offset.z = 0f;

        // Uses a fixed strength of 1000, which reaches the target almost at once, ignoring
        // springStrength.
        SpringPanel.Begin(mDrag.gameObject, panelTrans.localPosition - offset, 1000f).onFinished = onFinished;
    }

	/// <summary>
	/// Caller supplies the centre in world space; a null target or missing scroll view clears
	/// centeredObject instead.
	/// </summary>
	public void CenterOn (Transform target, Vector3 panelCenter)
	{
		// Find the scroll view that this script belongs to and cache it for future use.
		if (mDrag == null) mDrag = NGUITools.FindInParents<UIScrollView>(gameObject);

		if (target != null && mDrag != null && mDrag.panel != null)
		{
			Transform panelTrans = mDrag.panel.cachedTransform;  
			mCenteredObject = target.gameObject;

			// Figure out the difference between the chosen child and the panel's center in local coordinates
			Vector3 targetLocal = panelTrans.InverseTransformPoint(target.position);
			Vector3 panelLocal = panelTrans.InverseTransformPoint(panelCenter);
			Vector3 offset = targetLocal - panelLocal;

			// Spring the panel to this calculated position
			if (!mDrag.canMoveHorizontally) offset.x = 0f;
			if (!mDrag.canMoveVertically) offset.y = 0f;
			offset.z = 0f;
			SpringPanel.Begin(mDrag.panel.cachedGameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
		}
		else mCenteredObject = null;
	}
}
