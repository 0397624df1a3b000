/*
 * Fills one row of the tournament summary from a single round's settings. Init takes a zero-based
 * round index, looks the round up, and displays it one-based: index 0 appears as the
 * "Generic.Round" string followed by 1. Bracket tournaments blank the play, duration,
 * set-of-the-week and shot-clock labels.
 */
using UnityEngine;

public class CT_TournamentReviewEntry : MonoBehaviour
{
  [Header("Labels")]
  public UILabel roundNumber;
  public UILabel courseName;
  public UILabel holes;
  public UILabel play;
  public UILabel duration;
  public UILabel useSetOfTheWeek;
  public UILabel shotClock;
  public UILabel tees;
  public UILabel wind;
  public UILabel greens;
  public UILabel holeLocations;
  [Header("Sprites")]
  public UISprite customCourseIcon;
  public UISprite setOfTheWeekIcon;

  public void Init(int roundNumber, CountryClubCreateTournamentData tournamentData)
  {
    CountryClubCreateTournamentData.RoundData round = tournamentData.RoundDataForRound(roundNumber);
    this.SetLabels(roundNumber + 1, round, tournamentData.IsBracket);
    this.SetIcons(round);
  }

  private void SetLabels(int roundNumber, CountryClubCreateTournamentData.RoundData round, bool IsBracket)
  {
    this.roundNumber.text = string.Format("{0} {1}", StringTable.GetExpandedString("Generic.Round"), roundNumber);
    this.courseName.text = round.selectedCourse.name;
    this.holes.text = CountryClubCreateTournamentLogic.GameTypeHeading(round.holeSelection);
    // Outside brackets, the play, duration and shot-clock selections must be set; the duration
    // value must parse as an integer, which DaysOrHours turns into text.
    this.play.text = IsBracket ? string.Empty : round.playTypeSelection.text;
    this.duration.text = IsBracket ? string.Empty : CountryClubCreateTournamentLogic.DaysOrHours(int.Parse(round.roundDurationSelection.value));
    if (IsBracket)
      this.useSetOfTheWeek.text = string.Empty;
    else
      this.useSetOfTheWeek.text = !round.useCustomClubs ? StringTable.GetExpandedString("Generic.No") : StringTable.GetExpandedString("Generic.Yes");
    this.shotClock.text = IsBracket ? string.Empty : CountryClubCreateTournamentLogic.ShotClockDuration(round.shotClockSelection);
    // Tees and hole locations fall back to "-" when unselected; wind and green speed have no
    // fallback and must be non-null.
    this.tees.text = round.teeSelection == null ? "-" : round.teeSelection.text;
    this.wind.text = round.windSelection.text;
    this.greens.text = round.greenSpeedSelection.text;
    this.holeLocations.text = round.pinSelection == null ? "-" : round.pinSelection.label;
  }

  private void SetIcons(CountryClubCreateTournamentData.RoundData round)
  {
    this.setOfTheWeekIcon.gameObject.SetActive(round.useCustomClubs);
    this.customCourseIcon.gameObject.SetActive(round.selectedCourse.isVirtual);
  }
}
