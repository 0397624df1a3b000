/*
 * Marks a promotion or demotion boundary in the coin leaderboard. It plays the matching arrow
 * tween and labels the division a player would move to.
 */
using UnityEngine;
using System;

public class CoinLeaderboardDividerEntry : MonoBehaviour
{
    public UIPlayTween tweenArrowUp;      // Going up in division
    public UIPlayTween tweenArrowDown;    // Going down in division
    public UILabel labelDestinationDivision;

    public void Init(bool goingUp, int currentDivision)
    {
        UIPlayTween arrowSwitch = (goingUp) ? tweenArrowUp : tweenArrowDown ;
        arrowSwitch.Play(true);

        // The destination is one division away, so division 3 going up gives 4. Its display name
        // comes from the config entry with that division number.
        var destDisivion = (goingUp) ? currentDivision+1 : currentDivision-1 ;
        MobileConfigVars.ProgressSetting ps = Array.Find(MobileConfigRepository.instance.MobileConfigVars.softCurrency.progressSettings, (psearch) => psearch.division == destDisivion);
        string text = (goingUp) ? StringTable.GetString("coinLeaderboard.promotion") : StringTable.GetString("coinLeaderboard.demotion");
        labelDestinationDivision.text = text + ps.divisionName;
    }
}
