/*
 * Shows the country club join panel as a command: Create stores the anchor, RunInternal builds the
 * panel at that anchor and finishes at once, and AttachButton and OnDestroy then act on whichever
 * panel entry exists.
 */
using System.Collections;
using UnityEngine;

public class JoinCountryClubBillboardCommand : TypedBaseCommand<JoinCountryClubBillboardCommand>
{
    private JoinCountryClubBillboardEntry    ccJoinEntry;
    private JoinCountryClubLowBillboardEntry ccJoinLowEntry;

    public Transform anchor;


    public static JoinCountryClubBillboardCommand Create
    (
          BaseCommand parent
        , Transform anchor
    )
    {
        JoinCountryClubBillboardCommand cmd = Create(parent);
        cmd.anchor = anchor;
        return cmd;
    }

    protected override IEnumerator RunInternal()
    {
        ccJoinEntry = PanelFactory.Instance().CreateJoinCountryClubHomePanel();
        ccJoinEntry.Init(anchor);

        yield break;
    }

    public void AttachButton(ClickListener click)
    {
        // The main entry takes priority; if neither entry exists, for example before RunInternal
        // has run, the listener is not attached.
        if (ccJoinEntry != null)
        {
            ccJoinEntry.AttachButton(click);
        }
        else if (ccJoinLowEntry != null)
        {
            ccJoinLowEntry.AttachButton(click);
        }
    }

    protected override void OnDestroy()
    {
        if (ccJoinEntry != null)
        {
            ccJoinEntry.Destroy();
        }

        if (ccJoinLowEntry != null)
        {
            ccJoinLowEntry.Destroy();
        }
    }
}
