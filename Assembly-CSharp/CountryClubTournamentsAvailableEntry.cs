/*
 * Shows free and paid tournament counts as "active/max" labels. The data comes either from
 * tournament creation data or from a club settings response, and both Init overloads format
 * through SetLabel.
 */
using UnityEngine;

public class CountryClubTournamentsAvailableEntry : MonoBehaviour {
    [Header("Labels")]
    public UILabel freeTournamentsAvailable;
    public UILabel paidTournamentsAvailable;

    public void Init(CountryClubCreateTournamentData tournamentData) {
        SetLabel(freeTournamentsAvailable, tournamentData.activeFreeTournaments, tournamentData.maxFreeTournaments);
        SetLabel(paidTournamentsAvailable, tournamentData.activePaidTournaments, tournamentData.maxPaidTournaments);
    }

    public void Init(CCGetClubSettingsRequest.Response clubSettings) {
        SetLabel(freeTournamentsAvailable, clubSettings.freeTourneys, clubSettings.maxFreeTourneys);
        SetLabel(paidTournamentsAvailable, clubSettings.paidTourneys, clubSettings.maxPaidTourneys);
    }

    void SetLabel(UILabel label, int available, int max) {
        // For example, 2 and 5 give "2/5". Values are not clamped, so a count above max shows as
        // it is.
        label.text = string.Format("{0}/{1}", available, max);
    }
}
