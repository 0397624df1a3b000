using UnityEngine;

using System.Collections;

/// <summary>
/// Base for interface panels: hides by alpha rather than deactivation, so hidden panels keep their
/// objects and state.
/// </summary>
public class BasePanel : MonoBehaviour
{
    bool _isVisible = true;

    protected bool IsVisible
    {
        get { return _isVisible; }
        private set { _isVisible = value; }
    }

    protected bool IsPanelTransparent
    {
        // Reads only the UIPanel on this object, not children, and fails if that component is
        // absent.
        get { return GetComponent<UIPanel>().alpha < 1f; }
    }

    /// <summary>
    /// Whether the panel fades in when it first shows.
    /// </summary>
    public virtual bool DoWeNeedAPanelInitFade
    {
        get { return false; }
    }

    public void Destroy()
    {
        // Child panels are disabled first because Destroy only takes effect at the end of the
        // frame, and they must stop drawing in the meantime.
        DisableForDestroy();
        Destroy(gameObject);
    }

    virtual protected void OnHide()
    { }

    virtual protected void OnShow()
    { }

    public void Hide(bool hide)
    {
        // Asking for the state the panel is already in does nothing, so OnShow and OnHide run only
        // on a real change.
        if (IsVisible == !hide)
        {
            return;
        }

        // The flag is set before the alpha update and the callbacks, so overrides of OnShow and
        // OnHide already see the new IsVisible.
        IsVisible = !hide;
        UpdatePanelAlpha();

        if (IsVisible)
        {
            OnShow();
        }
        else
        {
            OnHide();
        }
    }

    public void Activate(bool active)
    {
        gameObject.SetActive(active);
    }

    public void OffsetDepth(int offset)
    {
        // Passing true includes inactive children, so every nested panel keeps the same relative
        // depth after the shift.
        UIPanel[] panels = GetComponentsInChildren<UIPanel>(true);
        foreach (UIPanel panel in panels)
        {
            panel.depth += offset;
            panel.Refresh();
        }
    }

    virtual public void SetDirty()
    {
        UIPanel[] panels = GetComponentsInChildren<UIPanel>(true);
        foreach (UIPanel panel in panels)
        {
            panel.SetDirty();
        }
    }

    private void UpdatePanelAlpha()
    {
        UIPanel[] panels = GetComponentsInChildren<UIPanel>(true);
        foreach (UIPanel panel in panels)
        {
            // Alpha is 1 or 0 with nothing in between, so IsPanelTransparent is true exactly while
            // hidden unless something else changes alpha.
            panel.alpha = IsVisible ? 1 : 0;
            if (IsVisible)
            {
                panel.Refresh();
            }
        }
    }

    private void DisableForDestroy()
    {
        UIPanel[] panels = GetComponentsInChildren<UIPanel>(true);
        foreach (UIPanel panel in panels)
        {
            panel.enabled = false;
        }
    }

    /// <summary>
    /// Side effect: moves this object's world Z to refPosition's Z before reading the local
    /// position that is returned.
    /// </summary>
    private Vector3 LocalPosition(Vector3 refPosition, int zOffset)
    {
        // Set Z position to be the same as the base black panel
        Vector3 position = transform.position;
        position.z = refPosition.z;
        transform.position = position;

        // Local position is initial position but with Z += zOffset (should return to original depth)
        position = transform.localPosition;
        // With a local Z of 0 after the move and a zOffset of 5, the result has Z 5.
        position.z = position.z + zOffset;

        return position;
    }

    protected IEnumerator RepositionGrid(UIGrid grid)
    {
        // wait one frame to let the UI panel complete any processing
        yield return 1;

        grid.Reposition();
    }

    protected IEnumerator RepositionTable(UITable table)
    {
        // wait one frame to let the UI panel complete any processing
        yield return 1;

        table.Reposition();
    }

    protected IEnumerator RepositionScrollView(UIScrollView scrollView, Vector2 amount)
    {
        // wait one frame to let the UI panel complete any processing
        yield return 1;

        scrollView.ResetPosition();
        scrollView.SetDragAmount(amount.x, amount.y, false);
    }

    protected IEnumerator RepositionScrollViewAndScrollBars(UIScrollView scrollView, Vector2 amount, bool scrollBars)
    {
        // wait one frame to let the UI panel complete any processing
        yield return 1;

        scrollView.ResetPosition();
        scrollView.SetDragAmount(amount.x, amount.y, scrollBars);
    }

    protected IEnumerator RepositionScrollViewAndShowBottomOfView(UITable table, UIScrollView scrollView, Vector2 amount, bool scrollBars = false)
    {
        // wait one frame to let the UI panel complete any processing
        yield return 1;

        // we have to make sure the new grid items are correctly aligned before we find the bottom of the scrollview
        table.Reposition();
        scrollView.ResetPosition();

        // A second frame lets the repositioned table and reset view settle before the drag amount
        // is applied.
        yield return 1;
        scrollView.SetDragAmount(amount.x, amount.y, scrollBars);
    }

    protected IEnumerator RepositionScrollViewAndShowTopOfView(UIGrid grid, UIScrollView scrollView, bool scrollBars = false)
    {
        // wait one frame to let the UI panel complete any processing
        yield return 1;

        // we have to make sure the new grid items are correctly aligned before we find the top of the scrollview
        grid.Reposition();
        scrollView.ResetPosition();

        yield return 1;

        // A drag amount of (0, 0) places the view at its top.
        scrollView.SetDragAmount(0, 0, scrollBars);
    }

    protected IEnumerator SortWrapContentAlphabetically(UIWrapContent wrapContent)
    {
        // wait one frame to let the UI panel complete any processing
        yield return 1;

        // The component is enabled before sorting, so the sort runs with it active.
        wrapContent.enabled = true;
        wrapContent.SortAlphabetically();
    }
}
