/*
 * Runs the first step of tournament creation, choosing the game type and the round count. Init
 * adds a tournaments-available entry under its locator and switches on the toggles matching the
 * data's gameType and rounds. It then disables the type toggles when no tournament may be created
 * and the bracket toggle when brackets are not allowed, playing a notice tween group in each
 * blocked case. The click listener is a field, so LockInput and UnlockInput act on exactly the
 * controls CreateClicklistener attached.
 */
using System.Collections;
using UnityEngine;

public class CT_TypeAndRoundsPanel : BasePanel
{
  /// <summary>
  /// Shared by CreateClicklistener, LockInput and UnlockInput; only controls attached in
  /// CreateClicklistener are affected by locking and unlocking.
  /// </summary>
  private ClickListener clickListener = new ClickListener();
  [Header("Prefabs")]
  public GameObject tournamentsAvailableEntry;
  [Header("Locators")]
  public GameObject tournamentsAvailableLocator;
  [Header("Buttons")]
  public UIButton continueButton;
  [Header("Labels")]
  public UILabel minMembersForBracket;
  public UILabel noMoreTournamentSlots;
  [Header("Toggles")]
  public DynamicToggle typeCTTHToggle;
  public DynamicToggle typeStrokePlayToggle;
  public DynamicToggle rounds1Toggle;
  public DynamicToggle rounds2Toggle;
  public DynamicToggle rounds3Toggle;
  public DynamicToggle rounds4Toggle;
  public DynamicToggle rounds4BracketToggle;
  [Header("Tweens")]
  public UIPlayTween playTween;
  public int fadeInTweenGroup = 11;
  public int fadeOutTweenGroup = -11;
  public int noMoreTournamentSlotsTweenGroup = 10;
  public int minMembersForBracketTweenGroup = 20;

  public static CT_TypeAndRoundsPanel Create()
  {
    return PanelFactory.Instance().CreateCT_TypeAndRoundsPanel();
  }

  /// <summary>
  /// Attaches the seven toggles and the continue button to the panel's one listener and returns
  /// that same instance, so the caller and the lock methods share it.
  /// </summary>
  public ClickListener CreateClicklistener()
  {
    this.clickListener.Attach(this.typeCTTHToggle.toggle);
    this.clickListener.Attach(this.typeStrokePlayToggle.toggle);
    this.clickListener.Attach(this.rounds1Toggle.toggle);
    this.clickListener.Attach(this.rounds2Toggle.toggle);
    this.clickListener.Attach(this.rounds3Toggle.toggle);
    this.clickListener.Attach(this.rounds4Toggle.toggle);
    this.clickListener.Attach(this.rounds4BracketToggle.toggle);
    this.clickListener.Attach(this.continueButton);
    return this.clickListener;
  }

  public void Init(CountryClubCreateTournamentData tournamentData)
  {
    this.CreateTournamentsAvailableEntry(tournamentData);
    this.SetHighlight(tournamentData.gameType, tournamentData.rounds);
    this.AllowTournamentCreation(tournamentData);
    this.AllowBracketSelection(tournamentData);
  }

  public void LockInput()
  {
    this.clickListener.EnableAllButtons(false);
  }

  public void UnlockInput()
  {
    this.clickListener.EnableAllButtons(true);
  }

  public void AnimateIn()
  {
    PlayTweenHelper.PlayTweenGroup(this.playTween, this.fadeInTweenGroup, AnimationOrTween.Direction.Forward, false);
  }

  public IEnumerator AnimateOut()
  {
    yield return this.StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(this.playTween, this.fadeOutTweenGroup, AnimationOrTween.Direction.Forward, false));
  }

  private void CreateTournamentsAvailableEntry(CountryClubCreateTournamentData tournamentData)
  {
    // A new entry is instantiated on each Init, so calling Init again adds another one under the
    // locator.
    NGUITools.AddChild(this.tournamentsAvailableLocator, this.tournamentsAvailableEntry).GetComponent<CountryClubTournamentsAvailableEntry>().Init(tournamentData);
  }

  private void SetHighlight(GameType tournamentType, CountryClubCreateTournamentData.TournamentRounds rounds)
  {
    // Every toggle is set to whether it matches, so at most one type and one rounds toggle end up
    // on: StrokePlay with DoubleRound turns on typeStrokePlayToggle and rounds2Toggle and the
    // other five off; any other gameType leaves both type toggles off.
    this.typeCTTHToggle.toggle.Set(tournamentType == GameType.SkillChallenge, true);
    this.typeStrokePlayToggle.toggle.Set(tournamentType == GameType.StrokePlay, true);
    this.rounds1Toggle.toggle.Set(rounds == CountryClubCreateTournamentData.TournamentRounds.SingleRound, true);
    this.rounds2Toggle.toggle.Set(rounds == CountryClubCreateTournamentData.TournamentRounds.DoubleRound, true);
    this.rounds3Toggle.toggle.Set(rounds == CountryClubCreateTournamentData.TournamentRounds.TripleRound, true);
    this.rounds4Toggle.toggle.Set(rounds == CountryClubCreateTournamentData.TournamentRounds.QuadrupleRound, true);
    this.rounds4BracketToggle.toggle.Set(rounds == CountryClubCreateTournamentData.TournamentRounds.QuadrupleBracket, true);
  }

  private void AllowTournamentCreation(CountryClubCreateTournamentData tournamentData)
  {
    // When creation is blocked, only the two type toggles are disabled; the rounds toggles and the
    // continue button are not touched here.
    bool canCreateAnyTournament = tournamentData.CanCreateAnyTournament;
    if (canCreateAnyTournament)
      this.EnableCreation();
    else
      this.DisableCreation();
    if (canCreateAnyTournament)
      return;
    PlayTweenHelper.PlayTweenGroup(this.playTween, this.noMoreTournamentSlotsTweenGroup, AnimationOrTween.Direction.Forward, false);
  }

  private void EnableCreation()
  {
    this.typeStrokePlayToggle.Enable();
    this.typeCTTHToggle.Enable();
  }

  private void DisableCreation()
  {
    this.typeStrokePlayToggle.Disable();
    this.typeCTTHToggle.Disable();
  }

  private void AllowBracketSelection(CountryClubCreateTournamentData tournamentData)
  {
    bool canCreateBracket = tournamentData.CanCreateBracket;
    if (canCreateBracket)
      this.rounds4BracketToggle.Enable();
    else
      this.rounds4BracketToggle.Disable();
    // The minimum-member text is filled in either case, but its tween group plays only when
    // brackets are not allowed.
    this.minMembersForBracket.text = string.Format(StringTable.GetExpandedString("Tournaments.MinMembersForBrackets"), tournamentData.minMemberCountForBrackets);
    if (canCreateBracket)
      return;
    PlayTweenHelper.PlayTweenGroup(this.playTween, this.minMembersForBracketTweenGroup, AnimationOrTween.Direction.Forward, false);
  }
}
