/*
 * Fills one row of a country-club activity list from a CountryClubActivityData record. A helper
 * parses the record's markdown body, and its text and labels fill the date, message, author and
 * club-or-tournament labels. The row then decides whether its second link names a club or a
 * tournament, enables each button only when its label has text, and places the message and the
 * tournament label one after another to the right of the author name.
 */
using System;
using UnityEngine;
using TORRIFEN.DAO.ProShop;

public class CC_ActivityEntry : MonoBehaviour
{
    public enum ActivityType
    {
        None,
        CountryClub,
        Tournament
    };

    public CountryClubActivityData activityData;
    public UIButton authorNameButton;
    public UIButton tournamentNameButton;
    public UILabel date;
    public UILabel authorName;
    public UILabel tournamentName;
    public UILabel verbage;
    public UISprite rowTint;
    public ActivityType activityType;
    public String tournamentId;


    public void Init (int sequenceNumber, CountryClubActivityData data)
    {
        // Even sequence numbers (0, 2, 4…) turn the tint on, so alternate rows are shaded; Init
        // never turns it off.
        if (sequenceNumber % 2 == 0)
        {
            rowTint.gameObject.SetActive(true);
        }
        
        CountryClubActivityHelper h = new CountryClubActivityHelper();
        h.ParseElements(data.markdownBody);
        activityData = data;

        date.text = data.dateCreated.ToString("dd MMM");
        verbage.text = h.GetTextAtIndex(0);
        authorName.text = h.GetLabelForType("user");
        authorNameButton.enabled = !String.IsNullOrEmpty(authorName.text);
        NGUITools.AddWidgetCollider(authorName.gameObject);

        // A 'club' label takes priority over a 'tourney' link. Only the tourney case records an
        // id, so tournamentId keeps any earlier value on club rows.
        string tournamentName = h.GetLabelForType("club");
        if (!String.IsNullOrEmpty(tournamentName))
        {
            activityType = ActivityType.CountryClub;
        }

        else
        {
            CountryClubActivityHelper.Link c = h.GetLinkForType ("tourney");
            if (c == null)
            {
                tournamentName = String.Empty;
            }
            else
            {
                tournamentName = c.label.ToString();
                // An empty tourney label leaves activityType unchanged (None on a fresh row), and
                // the button below stays disabled.
                if (!String.IsNullOrEmpty(tournamentName))
                {
                    activityType = ActivityType.Tournament;
                    tournamentId = c.data.ToString();
                }
            }
        }
        tournamentNameButton.enabled = !String.IsNullOrEmpty (tournamentName);
        this.tournamentName.text = tournamentName;
        NGUITools.AddWidgetCollider(this.tournamentName.gameObject);

        // Positioning runs after every label's text is set, because each widget is placed right
        // after the previous one's extent: author, then message, then tournament name.
        verbage.transform.localPosition = 
            MathHelper.PositionWidgetRelativeToWidgetHorizontal (authorName, verbage, 0.0f, MathHelper.PositionToThe.Right);

        this.tournamentName.transform.localPosition =
            MathHelper.PositionWidgetRelativeToWidgetHorizontal (verbage, this.tournamentName, 0.0f, MathHelper.PositionToThe.Right);
    }
}
