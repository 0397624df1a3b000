/*
 * Shows a read-only summary of the tournament being created before the create button is pressed.
 * Init fills the header labels from the data, adds one CT_TournamentReviewEntry row per round
 * under roundsGrid, then sets the footer. Its click listener attaches only the create button.
 */
using System.Collections;
using UnityEngine;

public class CT_SummaryPanel : BasePanel
{
  [Header("Prefabs")]
  public GameObject roundEntryPrefab;
  [Header("Buttons")]
  public UIButton createButton;
  [Header("Labels")]
  public UILabel tournamentName;
  public UILabel courseType;
  public UILabel rounds;
  public UILabel entryFee;
  public UILabel currentPurse;
  public UILabel coinValue;
  public UILabel customCourseCount;
  [Header("Scroll View")]
  public UIScrollView roundsScroll;
  public UIGrid roundsGrid;
  [Header("Tweens")]
  public UIPlayTween playTween;
  public int fadeInTweenGroup = 11;
  public int fadeOutTweenGroup = -11;

  public static CT_SummaryPanel Create()
  {
    return PanelFactory.Instance().CreateCT_SummaryPanel();
  }

  public ClickListener CreateClicklistener()
  {
    ClickListener clickListener = new ClickListener();
    clickListener.Attach(this.createButton);
    return clickListener;
  }

  public void Init(CountryClubCreateTournamentData tournamentData)
  {
    this.InitHeader(tournamentData);
    this.InitRounds(tournamentData);
    this.InitFooter(tournamentData);
  }

  public void AnimateIn()
  {
    PlayTweenHelper.PlayTweenGroup(this.playTween, this.fadeInTweenGroup, AnimationOrTween.Direction.Forward, false);
  }

  public IEnumerator AnimateOut()
  {
    yield return this.StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(this.playTween, this.fadeOutTweenGroup, AnimationOrTween.Direction.Forward, false));
  }

  private void InitHeader(CountryClubCreateTournamentData tournamentData)
  {
    // Each label uses ToString of its field, so the course type shows the GameType enum member
    // name, and the rounds label shows NumberOfRounds rather than the round list length.
    this.tournamentName.text = tournamentData.tournamentName;
    this.courseType.text = tournamentData.gameType.ToString();
    this.rounds.text = tournamentData.NumberOfRounds.ToString();
    this.entryFee.text = tournamentData.entryFee.ToString();
    this.currentPurse.text = tournamentData.purse.ToString();
  }

  private void InitRounds(CountryClubCreateTournamentData tournamentData)
  {
    // Rows are added without clearing roundsGrid first, so each Init call appends another full
    // set; the loop runs over roundData.Count and passes the zero-based index.
    for (int round = 0; round < tournamentData.roundData.Count; ++round)
      this.CreateEntry(round, tournamentData);
  }

  private void InitFooter(CountryClubCreateTournamentData tournamentData)
  {
    // The footer coin value repeats the purse already shown in the header.
    this.coinValue.text = tournamentData.purse.ToString();
    // Shows the "Generic.1" string when the logic reports a custom course, and "Generic.0"
    // otherwise.
    this.customCourseCount.text = !CountryClubCreateTournamentLogic.HasCustomCourse(tournamentData) ? StringTable.GetExpandedString("Generic.0") : StringTable.GetExpandedString("Generic.1");
  }

  private void CreateEntry(int round, CountryClubCreateTournamentData tournamentData)
  {
    NGUITools.AddChild(this.roundsGrid.gameObject, this.roundEntryPrefab).GetComponent<CT_TournamentReviewEntry>().Init(round, tournamentData);
  }
}
