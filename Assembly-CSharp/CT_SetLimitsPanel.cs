/*
 * Fills the round-limits step of tournament creation from the CountryClubCreateTournamentData
 * passed to Init, and restores the current round's saved choices on its toggles. Init must run
 * first, because it stores the data that every option-list property reads. It then binds the
 * play-type, round-duration and shot-clock options to their toggles, by value or by list position,
 * and switches on the toggles for saved selections. The round-duration list is edited in place, so
 * later readers of settingsData see it without the filtered entry. Skill challenges get every
 * shot-clock toggle disabled and no shot-clock highlight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CT_SetLimitsPanel : BasePanel
{
  [Header("Selectors")]
  public GameObject setOfTheWeekSelector;
  [Header("Buttons")]
  public UIButton continueButton;
  [Header("Toggles")]
  public TournamentCreationOption singlePlayOption;
  public TournamentCreationOption unlimitedPlayOption;
  public TournamentCreationOption roundDuration7DaysToggle;
  public TournamentCreationOption roundDuration24HoursToggle;
  public TournamentCreationOption roundDuration48HoursToggle;
  public TournamentCreationOption roundDuration72HoursToggle;
  public DynamicToggle noSetOfTheWeekToggle;
  public DynamicToggle yesSetOfTheWeekToggle;
  public TournamentCreationOption shotClockOffToggle;
  public TournamentCreationOption shotClock2secToggle;
  public TournamentCreationOption shotClock3secToggle;
  public TournamentCreationOption shotClock4secToggle;
  public TournamentCreationOption shotClock30secToggle;
  public TournamentCreationOption shotClock45secToggle;
  [Header("Tweens")]
  public UIPlayTween playTween;
  public int fadeInTweenGroup = 11;
  public int fadeOutTweenGroup = -11;
  [Header("HighlightReferences")]
  public List<TournamentCreationOption> durationHighlights;
  public List<TournamentCreationOption> shotClockHighlights;
  /// <summary>
  /// Set only in Init; every options property below dereferences it, so none of the Init steps can
  /// run before Init stores it.
  /// </summary>
  private CountryClubCreateTournamentData tournamentData;

  /// <summary>
  /// Hands back settingsData's own list object, so the Remove in FilterNonMobileRoundDurationOption
  /// changes it for every other reader of the settings.
  /// </summary>
  private List<CountryClubCourseSettings.LevelOption> RoundDurationOptions
  {
    get
    {
      return this.tournamentData.settingsData.roundDurationOptions;
    }
  }

  private List<CountryClubCourseSettings.LevelOption> ShotClockOptions
  {
    get
    {
      return this.tournamentData.settingsData.shotClockOptions;
    }
  }

  private List<CountryClubCourseSettings.LevelOption> PlayTypeOptions
  {
    get
    {
      return this.tournamentData.settingsData.playTypeOptions;
    }
  }

  private CountryClubCourseSettings.LevelOption PlayTypeSelection
  {
    get
    {
      return this.tournamentData.CurrentRoundData.playTypeSelection;
    }
  }

  private bool IsSkillChallenge
  {
    get
    {
      return this.tournamentData.gameType == GameType.SkillChallenge;
    }
  }

  public static CT_SetLimitsPanel Create()
  {
    return PanelFactory.Instance().CreateCT_SetLimitsPanel();
  }

  /// <summary>
  /// Builds a new listener on each call and attaches sixteen controls: the continue button, the
  /// set-of-the-week selector, and the inner toggle of every option.
  /// </summary>
  public ClickListener CreateClicklistener()
  {
    ClickListener clickListener = new ClickListener();
    clickListener.Attach(this.continueButton);
    clickListener.Attach(this.setOfTheWeekSelector);
    clickListener.Attach(this.singlePlayOption.dynamicToggle.toggle);
    clickListener.Attach(this.unlimitedPlayOption.dynamicToggle.toggle);
    clickListener.Attach(this.roundDuration7DaysToggle.dynamicToggle.toggle);
    clickListener.Attach(this.roundDuration24HoursToggle.dynamicToggle.toggle);
    clickListener.Attach(this.roundDuration48HoursToggle.dynamicToggle.toggle);
    clickListener.Attach(this.roundDuration72HoursToggle.dynamicToggle.toggle);
    clickListener.Attach(this.noSetOfTheWeekToggle.toggle);
    clickListener.Attach(this.yesSetOfTheWeekToggle.toggle);
    clickListener.Attach(this.shotClockOffToggle.dynamicToggle.toggle);
    clickListener.Attach(this.shotClock2secToggle.dynamicToggle.toggle);
    clickListener.Attach(this.shotClock3secToggle.dynamicToggle.toggle);
    clickListener.Attach(this.shotClock4secToggle.dynamicToggle.toggle);
    clickListener.Attach(this.shotClock30secToggle.dynamicToggle.toggle);
    clickListener.Attach(this.shotClock45secToggle.dynamicToggle.toggle);
    return clickListener;
  }

  public void Init(CountryClubCreateTournamentData tournamentData)
  {
    this.tournamentData = tournamentData;
    this.InitPlayLimits();
    this.InitRoundDuration();
    this.InitShotClock();
    this.InitSetOfTheWeek();
  }

  public void AnimateIn()
  {
    PlayTweenHelper.PlayTweenGroup(this.playTween, this.fadeInTweenGroup, AnimationOrTween.Direction.Forward, false);
  }

  /// <summary>
  /// Yields until the fade-out group finishes, so a caller yielding on this coroutine regains
  /// control only after the tween completes.
  /// </summary>
  public IEnumerator AnimateOut()
  {
    yield return this.StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(this.playTween, this.fadeOutTweenGroup, AnimationOrTween.Direction.Forward, false));
  }

  private void InitPlayLimits()
  {
    // Binds by value, not position: the option with value "1" goes to singlePlayOption and "2" to
    // unlimitedPlayOption; Find leaves either one null when no option has that value.
    this.singlePlayOption.option = this.PlayTypeOptions.Find(po => po.value == "1");
    this.unlimitedPlayOption.option = this.PlayTypeOptions.Find(po => po.value == "2");
    this.SetPlayLimits();
  }

  private void SetPlayLimits()
  {
    // Only a saved selection with value "2" changes anything; a null selection or any other value
    // leaves both play toggles as they already are.
    if (this.PlayTypeSelection == null || !(this.PlayTypeSelection.value == "2"))
      return;
    this.unlimitedPlayOption.dynamicToggle.toggle.Set(true, true);
  }

  private void InitRoundDuration()
  {
    // Filtering must come before SetToggles, which picks options by index; the removed entry would
    // otherwise shift which option lands on which toggle.
    this.FilterNonMobileRoundDurationOption();
    this.SetToggles();
    this.SetRoundDurationHighlight();
  }

  private void FilterNonMobileRoundDurationOption()
  {
    // Removes at most the first option whose value is "7200"; on a repeat Init it is already gone,
    // Find returns null and the list is left alone.
    CountryClubCourseSettings.LevelOption levelOption = this.RoundDurationOptions.Find(rd => rd.value == "7200");
    if (levelOption == null)
      return;
    this.RoundDurationOptions.Remove(levelOption);
  }

  private void SetToggles()
  {
    // Positional binding: after filtering, indexes 0 to 3 go to the 24-hour, 48-hour, 72-hour and
    // 7-day toggles, so the list must hold at least four entries in that order, or the indexing
    // throws ArgumentOutOfRangeException.
    this.roundDuration24HoursToggle.option = this.RoundDurationOptions[0];
    this.roundDuration48HoursToggle.option = this.RoundDurationOptions[1];
    this.roundDuration72HoursToggle.option = this.RoundDurationOptions[2];
    this.roundDuration7DaysToggle.option = this.RoundDurationOptions[3];
    // Each label comes from the option's value parsed as an integer, so a value that is not a
    // plain integer string throws FormatException here.
    this.SetDynamicLabel(this.roundDuration24HoursToggle.dynamicToggle, int.Parse(this.roundDuration24HoursToggle.option.value));
    this.SetDynamicLabel(this.roundDuration48HoursToggle.dynamicToggle, int.Parse(this.roundDuration48HoursToggle.option.value));
    this.SetDynamicLabel(this.roundDuration72HoursToggle.dynamicToggle, int.Parse(this.roundDuration72HoursToggle.option.value));
    this.SetDynamicLabel(this.roundDuration7DaysToggle.dynamicToggle, int.Parse(this.roundDuration7DaysToggle.option.value));
  }

  private void SetRoundDurationHighlight()
  {
    // With no saved duration, no toggle is forced on; with one, some highlight entry must carry an
    // option of the same value, since a null from Find makes the chained dynamicToggle access
    // throw.
    if (this.tournamentData.CurrentRoundData.roundDurationSelection == null)
      return;
    this.durationHighlights.Find(dh => dh.option.value == this.tournamentData.CurrentRoundData.roundDurationSelection.value).dynamicToggle.toggle.Set(true, true);
  }

  private void InitShotClock()
  {
    // Same positional rule as the durations: the shot-clock list needs at least six entries, with
    // indexes 0 to 5 going to the fields shotClockOffToggle through shotClock45secToggle in
    // declaration order.
    this.SetShotClockToggle(this.shotClockOffToggle, this.ShotClockOptions[0]);
    this.SetShotClockToggle(this.shotClock2secToggle, this.ShotClockOptions[1]);
    this.SetShotClockToggle(this.shotClock3secToggle, this.ShotClockOptions[2]);
    this.SetShotClockToggle(this.shotClock4secToggle, this.ShotClockOptions[3]);
    this.SetShotClockToggle(this.shotClock30secToggle, this.ShotClockOptions[4]);
    this.SetShotClockToggle(this.shotClock45secToggle, this.ShotClockOptions[5]);
    // For a skill challenge, the saved shot-clock choice is not restored; SetShotClockToggle has
    // already disabled all six toggles.
    if (this.IsSkillChallenge)
      return;
    this.ShotClockHighlight();
  }

  private void ShotClockHighlight()
  {
    if (this.tournamentData.CurrentRoundData.shotClockSelection == null)
      return;
    // As with durations, a non-null selection must match some highlight entry's option value, or
    // the null result from Find throws.
    this.shotClockHighlights.Find(sh => sh.option.value == this.tournamentData.CurrentRoundData.shotClockSelection.value).dynamicToggle.toggle.Set(true, true);
  }

  private void SetShotClockToggle(TournamentCreationOption toggleOption, CountryClubCourseSettings.LevelOption levelOption)
  {
    toggleOption.option = levelOption;
    // The label text is derived from the whole option by the shared logic class, unlike the
    // duration labels, which go through an int parse.
    toggleOption.dynamicToggle.SetLabel(CountryClubCreateTournamentLogic.ShotClockDuration(levelOption));
    if (!this.IsSkillChallenge)
      return;
    toggleOption.dynamicToggle.Disable();
  }

  private void InitSetOfTheWeek()
  {
    // Only a true useCustomClubs turns the yes toggle on; false leaves both set-of-the-week
    // toggles untouched.
    if (!this.tournamentData.CurrentRoundData.useCustomClubs)
      return;
    this.yesSetOfTheWeekToggle.toggle.Set(true, true);
  }

  private void SetDynamicLabel(DynamicToggle toggle, int value)
  {
    CountryClubCreateTournamentLogic.SetDynamicLabel(toggle, value);
  }
}
