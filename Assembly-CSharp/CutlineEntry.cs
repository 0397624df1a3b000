/*
 * Shows a tournament cutline rule in parentheses. It chooses a localized format by cutline type
 * and inserts the cutline value.
 */
using TORRIFEN.DAO.CallRouter;
using UnityEngine;

public class CutlineEntry : MonoBehaviour
{
    public UILabel scoreLabel;

    public void Init( TORRIFEN.DAO.CallRouter.Cutline cutline ) 
    {
        // For example, TopPercent with val 25 fills the cutlineTypeTop text with 25%, and the
        // result is wrapped in parentheses.
        scoreLabel.text = "( " + SetCutLineType( cutline.type, cutline.val ) + " )";
    }

    private string SetCutLineType(CutlineType type, int val)
    {
        string typeString = string.Empty;
        switch (type)
        {
            case CutlineType.TopPercent:
                typeString = string.Format(StringTable.GetExpandedString("cutlineTypeTop"), val.ToString() + "%");
                break;
            case CutlineType.TopPercentAndTies:
                typeString = string.Format(StringTable.GetExpandedString("cutlineTypeTopAndTies"), val.ToString() + "%");
                break;
            // Player-count types reuse the percent keys but pass the bare number.
            case CutlineType.TopPlayers:
                typeString = string.Format(StringTable.GetExpandedString("cutlineTypeTop"), val.ToString());
                break;
            case CutlineType.TopPlayersAndTies:
                typeString = string.Format(StringTable.GetExpandedString("cutlineTypeTopAndTies"), val.ToString());
                break;
            case CutlineType.WithinShotsOfLeader:
                typeString = string.Format(StringTable.GetExpandedString("cutlineTypeWithinShotsOfLeader"), val.ToString());
                break;
            // Any other type shows the enum name without formatting.
            default:
                typeString = type.ToString();
                break;
        }
        return typeString;
    }
}
