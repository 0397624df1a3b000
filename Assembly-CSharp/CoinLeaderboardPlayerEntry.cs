/*
 * Fills one coin leaderboard row. It picks a colour tween from the row's region and from whether
 * the row is the local player's, then shows position, name, level and coins. For the top ten it
 * also shows the coin reward configured for the given division.
 */
using UnityEngine;
using TORRIFEN.DAO;
using TORRIFEN;

public class CoinLeaderboardPlayerEntry : MonoBehaviour
{
    [Tooltip("index 0 to 2 color entry for promotion, stay and demotion respectively, index 3 to 5 same for current user")]
    public UIPlayTween[] tweensColoring;

    public UILabel labelPosition;
    public UILabel labelUsername;
    public UILabel labelLevel;
    public UILabel labelCoinsEarned;
    public UILabel labelRewards;

    public bool belongsToLocalPlayer = false;

    public UITexture textureProfilePic;

    public void Init(GetCoinsLeaderboardRequest.LeaderboardEntry le, CoinsLeaderboardPanel.LBRegion lbr, int division)
    {
        belongsToLocalPlayer = le.UserId == ClientSession.instance.activePlayer.UserId;

        // Indexes 3 to 5 mirror 0 to 2 for the local player.
        var colorIndex = (belongsToLocalPlayer) ? 3 : 0;
        var tweenType = 0;

        // Promotion and any other region keep 0. For example, the local player in Demotion plays
        // tweensColoring[5], and another player in Stay plays tweensColoring[1].
        switch (lbr) {
        case CoinsLeaderboardPanel.LBRegion.Demotion :
                tweenType = 2;
                break;
        case CoinsLeaderboardPanel.LBRegion.Stay :
                tweenType = 1;
                break;
        }

        var index = colorIndex + tweenType;
        tweensColoring[index].Play(true);

        labelPosition.text = le.Position.ToString();
        labelUsername.text = le.Username;
        labelLevel.text = le.Level.ToString();
        labelCoinsEarned.text = le.Coins.ToString();

        // Positions above 10 get no reward text and skip the config lookup.
        if (le.Position > 10)
        {
            labelRewards.text = string.Empty;
            return;
        }

        MobileConfigVars.ProgressSetting ps = System.Array.Find(MobileConfigRepository.instance.MobileConfigVars.softCurrency.progressSettings, (psearch) => psearch.division == division);

        switch (le.Position) {
        case 1:
            labelRewards.text = ps.divisionRewards.coinsFirstPlace.ToString();
            break;
        case 2:
            labelRewards.text = ps.divisionRewards.coinsSecondPlace.ToString();
            break;
        case 3:
            labelRewards.text = ps.divisionRewards.coinsThirdPlace.ToString();
            break;
        // Covers positions 4 to 10, and also any zero or negative position.
        default:
            labelRewards.text = ps.divisionRewards.coinsRestOfTopTen.ToString();
            break;
        }
    }
}
