/*
 * Base for home menu billboards: it reparents itself under an anchor with zero offset and unit
 * scale, removes Unity's "(Clone)" name suffix, and attaches its one button to a given
 * ClickListener or detaches it.
 */
using UnityEngine;

public abstract class TopHomeMenuBillboard : BasePanel
{
    public GameObject eventTimerParent;
    public TimerLabel timerLabel;
    public UIButton button;

    public void Anchor(Transform anchor)
    {
        transform.parent = anchor;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    public void RemoveCloneFromName()
    {
        var cloneIndex = gameObject.name.IndexOf("(Clone)");
        if (cloneIndex < 0) return;
        // For example, "Banner(Clone)" becomes "Banner"; any text after the suffix is dropped as
        // well.
        gameObject.name = gameObject.name.Substring(0, cloneIndex);
    }
    
    public void AttachButton(ClickListener click)
    {
        click.Attach(button);
    }

    public void DetachButton(ClickListener click)
    {
        click.Detach(button);
    }
}
