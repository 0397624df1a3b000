/*
 * Shows a turf war billboard on the home menu: RefreshPanel picks which child group is visible
 * from the state in CCLogic, then fills the pass counter and progress bar from the given data.
 */
using UnityEngine;

[System.Serializable]
public class TurfWarBillboardEntry : TopHomeMenuBillboard
{
    [Header("Parents")]
    public GameObject callToArmsParent;
    public GameObject activeParent;
    public GameObject unlockedParent;

    [Header("Labels")]
	public UILabel playerCountLabel;
    public UILabel eventEndsInLabel;

    [Header("ProgressBars")]
	public UIProgressBar callToArmsProgress;

    public void Init(Transform anchor)
    {
        Anchor(anchor);
        RemoveCloneFromName();
    }

    public void RefreshPanel(TurfWarData data)
    {
        // In CallToArms, canActivateTurfWar chooses between this group and unlockedParent, so only
        // one of the two shows.
        callToArmsParent.SetActive(CCLogic.turfWarState == TurfWarData.TurfWarState.CallToArms && !CCLogic.canActivateTurfWar);
        eventTimerParent.SetActive(CCLogic.turfWarState == TurfWarData.TurfWarState.Active);
        activeParent.SetActive(CCLogic.turfWarState == TurfWarData.TurfWarState.Pooled);
        unlockedParent.SetActive(CCLogic.turfWarState == TurfWarData.TurfWarState.CallToArms && CCLogic.canActivateTurfWar);

        // Runs after the timer parent is set, so activeSelf reflects the current state and the
        // label shows only in Active.
        eventEndsInLabel.gameObject.SetActive(eventTimerParent.activeSelf);

        int passesSpent = data.PassesSpent;
        int passesRequired = data.PassesRequired;

        playerCountLabel.text = string.Format("{0}/{1}", passesSpent, passesRequired);
        // The float cast avoids integer division: 3 of 4 passes gives the label "3/4" and a value
        // of 0.75.
        callToArmsProgress.value = passesSpent / (float)passesRequired;
    }
}
