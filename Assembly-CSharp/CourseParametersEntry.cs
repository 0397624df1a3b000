/*
 * Holds the four course-setting selectors for a tournament round and feeds them from the creation
 * data. Init stores the data and sets up tees, pin, green speed and wind, finding each selector by
 * its OptionType. The getters later read each chosen value back from the matching selector.
 * SelectedCourse and Settings read through the stored tournamentData, so Init must run before any
 * getter. Each lookup expects one selector of its type in parameterOptions.
 */
using System.Collections.Generic;
using UnityEngine;

public class CourseParametersEntry : MonoBehaviour
{
    public List<CourseParameterOption> parameterOptions;

    /// <summary>
    /// Kept so that SelectedCourse and Settings read the current round each time they are accessed.
    /// </summary>
    private CountryClubCreateTournamentData tournamentData;

    public void Init(CountryClubCreateTournamentData tournamentData)
    {
        this.tournamentData = tournamentData;
        SetupOptions(tournamentData);
    }

    /// <summary>
    /// Attaches every selector's button to one new listener and returns that listener to the
    /// caller.
    /// </summary>
    public ClickListener CreateClicklistener()
    {
        ClickListener clickListener = new ClickListener();
        foreach (CourseParameterOption parameterOption in parameterOptions)
        {
            clickListener.Attach(parameterOption.option.optionButton);
        }

        return clickListener;
    }

    public CountryClubCourseSettings.LevelOption TeeSelection
    {
        get
        {
            // Null when the tee selector was made not selectable, because it then has no
            // levelOptions.
            return parameterOptions.Find(po => po.option.optionType == CourseParameterOption.OptionType.Tees).SelectedLevelOption;
        }
    }

    public CountryClubCourseSettings.LevelOption WindSelection
    {
        get
        {
            return parameterOptions.Find(po => po.option.optionType == CourseParameterOption.OptionType.Wind).SelectedLevelOption;
        }
    }

    public CountryClubCourseSettings.LevelOption GreenSpeedSelection
    {
        get
        {
            return parameterOptions.Find(po => po.option.optionType == CourseParameterOption.OptionType.Green).SelectedLevelOption;
        }
    }

    public CCCourse.PinConfigOption PinSelection
    {
        get
        {
            // Null when the round's course has no pin configs, because selectedCourse is then
            // never set.
            return parameterOptions.Find(po => po.option.optionType == CourseParameterOption.OptionType.Hole).PinSelection;
        }
    }

    private void SetupOptions(CountryClubCreateTournamentData tournamentData)
    {
        SetTeeOptions(tournamentData);
        SetPinOptions(tournamentData);
        SetGreenSpeedOptions(tournamentData);
        SetWindOptions(tournamentData);
    }

    private void SetTeeOptions(CountryClubCreateTournamentData tournamentData)
    {
        CourseParameterOption courseParameterOption = parameterOptions.Find(o => o.option.optionType == CourseParameterOption.OptionType.Tees);

        // Tees can be chosen only in stroke play, and any other game type disables the selector.
        if (SelectedCourse.gameType == GameType.StrokePlay)
        {
            courseParameterOption.Init(tournamentData.CurrentRoundData.teeSelection, Settings.teeCodeOptions);
        }
        else
        {
            courseParameterOption.InitNotSelectable();
        }
    }

    private void SetPinOptions(CountryClubCreateTournamentData tournamentData)
    {
        CourseParameterOption courseParameterOption = parameterOptions.Find(o => o.option.optionType == CourseParameterOption.OptionType.Hole);

        if (SelectedCourse.pinConfigOptions.Count <= 0) // this course doesn't have any pin config options
        {
            courseParameterOption.InitNotSelectable();
        }
        else
        {
            // Pin choices come from the course itself, not from Settings.
            courseParameterOption.Init(tournamentData.CurrentRoundData.pinSelection, SelectedCourse);
        }
    }

    private void SetGreenSpeedOptions(CountryClubCreateTournamentData tournamentData)
    {
        CourseParameterOption courseParameterOption = parameterOptions.Find(o => o.option.optionType == CourseParameterOption.OptionType.Green);
        // Green speed and wind always take their lists from Settings. The selector is disabled
        // when there is neither a saved selection nor any matching option.
        courseParameterOption.Init(tournamentData.CurrentRoundData.greenSpeedSelection, Settings.greenSpeedOptions);
    }

    private void SetWindOptions(CountryClubCreateTournamentData tournamentData)
    {
        CourseParameterOption courseParameterOption = parameterOptions.Find(o => o.option.optionType == CourseParameterOption.OptionType.Wind);
        courseParameterOption.Init(tournamentData.CurrentRoundData.windSelection, Settings.windSpeedOptions);
    }

    private CCCourse SelectedCourse
    {
        get
        {
            return tournamentData.CourseForCurrentRound;
        }
    }

    private CCGetCourseSettingsRequest.Response Settings
    {
        get
        {
            return tournamentData.settingsData;
        }
    }
}
