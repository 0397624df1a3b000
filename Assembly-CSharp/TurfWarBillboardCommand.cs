/*
 * Drives a turf war billboard panel. Running the command builds the panel at the anchor,
 * subscribes to turf war state changes, loads the player's first turf war record and starts the
 * countdown while the war is active. Later state changes re-read that record and show or hide the
 * billboard. Timer completion hides it and reports expiry, and OnDestroy unsubscribes and destroys
 * the panel.
 */
using System;
using UnityEngine;
using System.Collections;

public class TurfWarBillboardCommand : TypedBaseCommand<TurfWarBillboardCommand>
{
    public Transform anchor;

	public TurfWarData data { get; private set; }

    private TurfWarBillboardEntry entry;
    private DateTime turfWarEndDate;
    private bool timerEnabled = false;

    public static TurfWarBillboardCommand Create(BaseCommand parent, Transform anchor)
    {
        TurfWarBillboardCommand cmd = TypedBaseCommand<TurfWarBillboardCommand>.Create(parent);
        cmd.anchor = anchor;
        return cmd;
    }

    protected override IEnumerator RunInternal()
    {
        entry = PanelFactory.Instance().CreateTurfWarPanel();
        entry.Init(anchor);
        PlayerLogic.OnTurfWarStateChange += OnTurfwarStatusChange;
        // Must run before the timer start below, because StartTurfWarTimer is what sets
        // turfWarEndDate.
        CheckTurfWarStatus();
        // Shows the state the player already holds; later changes arrive through UpdateData.
        UpdateData();
        // The completion callback is set even when no countdown starts.
        entry.timerLabel.OnTimerComplete = TimerComplete;
        if (data != null && CCLogic.turfWarState == TurfWarData.TurfWarState.Active)
        {
            entry.timerLabel.InitAndStartTimer(turfWarEndDate);
        }

        yield break;
    }

    public void TimerComplete()
    {
        this.gameObject.SetActive(false);
        CCLogic.ClubEventHasExpired();
    }

    public void UpdateData()
    {
        if (!CCLogic.hasTurfWarData)
        {
            return;
        }
		data = ClientSession.instance.activePlayer.turfWarState[0];
        // A null first record hides the whole billboard rather than only the panel.
        gameObject.SetActive(data != null);
        if (data != null)
        {
            entry.RefreshPanel(data);
        }
    }

    public void Refresh()
    {
        entry.RefreshPanel(data);
        CheckTurfWarStatus();
    }

    public void CheckTurfWarStatus()
    {
        if (CCLogic.hasTurfWarData) {

            data = ClientSession.instance.activePlayer.turfWarState[0];
        }

		// Only an active war shows the timer; any other state, or missing data, hides its parent
		// object.
		if (data != null && CCLogic.turfWarState == TurfWarData.TurfWarState.Active)
		{
			StartTurfWarTimer(data);
		}
		else
		{
			entry.eventTimerParent.SetActive(false);
		}
    }

    public void SetData(TurfWarData newData)
    {
        this.data = newData;
        entry.eventTimerParent.SetActive(true);
        entry.RefreshPanel(data);
    }

    public void StartTurfWarTimer(TurfWarData turfWarData)
    {
        entry.eventTimerParent.SetActive(true);
        // Only stores the end date; the countdown itself is started in RunInternal.
        turfWarEndDate = Convert.ToDateTime(turfWarData.TurfWarEndDate);
    }

    private void OnTurfwarStatusChange(TurfWarData data)
    {
        UpdateData();
    }

    public void AttachButton(ClickListener click)
    {
        entry.AttachButton(click);
    }

    private void OnDestroy()
    {
        // Removing the handler from this static event stops later state changes from calling
        // UpdateData on a destroyed command.
        PlayerLogic.OnTurfWarStateChange -= OnTurfwarStatusChange;
        if (entry != null)
        {
			entry.Destroy();
		}
    }

    public void ClickActivate()
    {
        StartCoroutine(ActivateTurfWar());
    }

    private IEnumerator ActivateTurfWar()
    {
        TurfWarActivateRequest request = new TurfWarActivateRequest();

        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, request, StringTable.GetString("webrequest.activateTurfWar"));
        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();

        if (erc.result == ExecuteRequestCommand.Result.Success)
        {
            // Refresh first redraws the panel from this locally changed record, then
            // CheckTurfWarStatus may replace it with the player's stored state.
            data.turfWarState = TurfWarData.TurfWarState.Pooled;
            Refresh();
        }
    }
}
