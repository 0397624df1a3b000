/*
 * Requests the coins leaderboard through an ExecuteRequestCommand and, on success, copies the
 * active player's division, group and own weekly coin total onto the Player. OnRun starts the
 * request. GetCurrentWeekComplete reads both the request and its wrapper from the two fields, then
 * exits and destroys the wrapper whatever the result.
 */
using UnityEngine;

/// <summary>
/// Updates player data for our comparison
/// </summary>
public class CoinsPlayerUpdateCommand : TypedBaseCommand<CoinsPlayerUpdateCommand>
{
    GetCoinsLeaderboardRequest gclReqCurrentWeek;
    ExecuteRequestCommand ercThisWeek;

    protected override void OnRun()
    {
        GetCurrentWeekLeaderboard();
    }

    private void GetCurrentWeekLeaderboard()
    {
        gclReqCurrentWeek = new GetCoinsLeaderboardRequest();
        gclReqCurrentWeek.weekToCheck = string.Empty;
        ercThisWeek = ExecuteRequestCommand.Create(this, gclReqCurrentWeek, "Updating Profile");
        // The failure dialog is suppressed only for NoWeeklyTournamentForUser, since a player
        // outside any weekly tournament is an expected case.
        ercThisWeek.shouldShowFailure = (Request req) =>
        {
            return (int)((GetCoinsLeaderboardRequest)req).errorCode != (int)GetCoinsLeaderboardRequest.ErrorCode.NoWeeklyTournamentForUser;
        };

        ercThisWeek.allowCancel = ExecuteRequestCommand.CancelFlags.AfterError;
        ercThisWeek.OnComplete += GetCurrentWeekComplete;
        ercThisWeek.Run();
    }

    private void GetCurrentWeekComplete(BaseCommand obj)
    {
        obj.OnComplete -= GetCurrentWeekComplete;

        // On failure nothing on the player changes and CoinsPlayerUpdatedDone stays as it was.
        if (ercThisWeek.result == ExecuteRequestCommand.Result.Success)
        {
            Player activePlayer = ClientSession.instance.activePlayer;
            activePlayer.CurrentWeeklyDivision = gclReqCurrentWeek.response.Division;
            activePlayer.CurrentDivisionGroup = gclReqCurrentWeek.response.Group;

            // Array.Find returns null when the player is not in the entries, so WeeklyCoinEarnings
            // then keeps its previous value.
            GetCoinsLeaderboardRequest.LeaderboardEntry entry = System.Array.Find<GetCoinsLeaderboardRequest.LeaderboardEntry>(gclReqCurrentWeek.response.leaderboardEntries, le => le.UserId == activePlayer.UserId);
            if (entry != null)
            {
                activePlayer.WeeklyCoinEarnings = entry.Coins;
            }
            activePlayer.CoinsPlayerUpdatedDone = true;
        }

        Exit();
        obj.Destroy();
    }
}
