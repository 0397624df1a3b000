/*
 * Drives one course-setting selector on the tournament creation screen, such as tees, pin, green
 * speed or wind, which the player cycles by pressing its button. One Init overload reads a list of
 * level options and the other reads a course's pin configs. Each builds the Option's
 * allowedSelections from the configured parameterOptions that the source contains, then shows a
 * saved choice or the first match. NextSelection steps through allowedSelections and wraps to the
 * start, and the getters map the shown option back to a source entry. Whether selectedCourse was
 * set decides which source NextSelection uses, and Init only appends to allowedSelections.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CourseParameterOption : MonoBehaviour
{
    [Serializable]
    public class SelectionOption
    {
        public OptionType type;

        public string selection;

        public UILabel optionLabel;

        public UILabel optionLabelLocked;

        public UISprite arrowSprite;
    }

    public enum OptionType
    {
        Green = 0,
        Hole = 1,
        Lies = 2,
        Tees = 3,
        Wind = 4
    }

    [Serializable]
    public class ParameterOption
    {
        /// <summary>
        /// Compared with LevelOption.value or PinConfigOption.code to pair this visual with a
        /// source entry.
        /// </summary>
        public string levelOptionReference;

        public string atlasSprite;
    }

    [Serializable]
    public class Option
    {
        public OptionType optionType;

        public UIButton optionButton;

        public UILabel optionLabel;
        
        public UISprite atlasSprite;

        /// <summary>
        /// The option shown last, set by SetVisuals. SelectedParameter reads its reference, so it
        /// must be non-null before any lookup or cycling.
        /// </summary>
        public ParameterOption currentSelection;

        /// <summary>
        /// Filled by the outer Init in parameterOptions order, and that order is the cycling order
        /// for NextOption.
        /// </summary>
        public List<string> allowedSelections;

        public List<ParameterOption> parameterOptions;

        /// <summary>
        /// Shown by SetNotSelectable, which also makes it the currentSelection.
        /// </summary>
        public ParameterOption lockedOption;

        public void SetSelection(CountryClubCourseSettings.LevelOption levelOption)
        {
            // A value outside allowedSelections is ignored, so the previous visuals stay.
            if (!allowedSelections.Contains(levelOption.value))
            {
                return;
            }

            ParameterOption visuals = parameterOptions.Find(po => po.levelOptionReference == levelOption.value);

            if (visuals == null)
            {
                return;
            }

            SetVisuals(visuals, levelOption.text);
        }

        public void SetSelection(CCCourse.PinConfigOption configOption)
        {
            // A null config is looked up under the empty reference and shown with no label.
            string level = string.Empty;
            string display = string.Empty;

            if (configOption != null)
            {
                level = configOption.code;
                display = configOption.label;
            }

            ParameterOption visuals = parameterOptions.Find(po => po.levelOptionReference == level);

            if (visuals == null)
            {
                return;
            }

            SetVisuals(visuals, display);
        }

        public void SetNotSelectable()
        {
            SetVisuals(lockedOption, string.Empty);
            optionButton.isEnabled = false;
        }

        /// <summary>
        /// Maps the current visual back to a level option by its reference, giving null when
        /// nothing matches.
        /// </summary>
        public CountryClubCourseSettings.LevelOption SelectedLevelOption(List<CountryClubCourseSettings.LevelOption> levels)
        {
            ParameterOption selectedParameter = SelectedParameter;
            // A locked selector shows no value, so it gives none.
            return selectedParameter == null ? null : levels.Find(lo => lo.value == selectedParameter.levelOptionReference);
        }

        public CCCourse.PinConfigOption PinSelection(CCCourse course)
        {
            ParameterOption selectedParameter = SelectedParameter;

            if (selectedParameter == null || course == null)
            {
                return null;
            }

            // Null when the course has no config with that code.
            return course.pinConfigOptions.Find(pc => pc.code == selectedParameter.levelOptionReference);
        }


        public void NextOption(List<CountryClubCourseSettings.LevelOption> levelOptions)
        {
            ParameterOption nextSelection = NextAvailableOption;
            // The next reference came from allowedSelections, which Init built only from values
            // found in levelOptions.
            CountryClubCourseSettings.LevelOption selection = levelOptions.Find(lo => lo.value == nextSelection.levelOptionReference);
            SetVisuals(nextSelection, selection.text);
            currentSelection = nextSelection;
        }

        public void NextOption(CCCourse course)
        {
            ParameterOption nextSelection = NextAvailableOption;
            CCCourse.PinConfigOption selection = course.pinConfigOptions.Find(pc => pc.code == nextSelection.levelOptionReference);
            // A code the course lacks, such as the empty reference, shows an empty label.
            SetVisuals(nextSelection, selection != null ? selection.label : string.Empty);
            currentSelection = nextSelection;
        }

        private void SetVisuals(ParameterOption option, string text)
        {
            currentSelection = option;
            optionLabel.text = text;
            atlasSprite.spriteName = option.atlasSprite;
        }

        private ParameterOption SelectedParameter
        {
            get
            {
                // Resolves currentSelection back to its entry in parameterOptions by reference,
                // giving null if no entry shares that reference.
                return parameterOptions.Find(po => po.levelOptionReference == currentSelection.levelOptionReference);
            }
        }

        private ParameterOption NextAvailableOption
        {
            get
            {
                ParameterOption selectedOption = SelectedParameter;

                // Example: with allowed [a, b, c] and b shown, index 1 becomes 2 and gives c, and
                // from c, 3 % 3 wraps back to a. A reference that is not in the list gives -1, so
                // the first allowed option comes next.
                var currentOptionIndex = allowedSelections.IndexOf(selectedOption.levelOptionReference);
                var nextSelectionIndex = ++currentOptionIndex % allowedSelections.Count;

                return parameterOptions.Find(po => po.levelOptionReference == allowedSelections[nextSelectionIndex]);
            }
        }
    }

    public Option option;

    /// <summary>
    /// Set only by the pin Init. When it is non-null, NextSelection cycles through the course's pin
    /// configs.
    /// </summary>
    private CCCourse selectedCourse;

    /// <summary>
    /// Set only by the level Init. While it is null, SelectedLevelOption returns null.
    /// </summary>
    private List<CountryClubCourseSettings.LevelOption> levelOptions;

    public void Init(CCCourse.PinConfigOption selectedPinConfig, CCCourse selectedCourse)
    {
        this.selectedCourse = selectedCourse;
        // A pin config passed in wins. Otherwise the first parameter option found on the course is
        // chosen.
        CCCourse.PinConfigOption chosen = selectedPinConfig;
        foreach (ParameterOption parameterOption in option.parameterOptions)
        {
            CCCourse.PinConfigOption result = selectedCourse.pinConfigOptions.Find(pc => pc.code == parameterOption.levelOptionReference);
            if (result != null)
            {
                option.allowedSelections.Add(parameterOption.levelOptionReference);

                if (chosen == null)
                {
                    chosen = result;
                }
            }

            // The empty reference is allowed only while nothing has been chosen yet. If the course
            // has no config with an empty code, result is null, and SetSelection(null) then shows
            // the empty-reference option with no label.
            if (parameterOption.levelOptionReference == string.Empty && chosen == null)
            {
                option.allowedSelections.Add(parameterOption.levelOptionReference);
                chosen = result;
            }
        }
        option.SetSelection(chosen);
    }

    public void Init(CountryClubCourseSettings.LevelOption selectedOption, List<CountryClubCourseSettings.LevelOption> levelOptions)
    {
        this.levelOptions = levelOptions;
        CountryClubCourseSettings.LevelOption chosen = null;

        if (selectedOption != null)
        {
            chosen = selectedOption;
        }

        foreach (ParameterOption parameterOption in option.parameterOptions)
        {
            // FilterOut returns false for every reference, so no option is skipped.
            if (FilterOut(parameterOption.levelOptionReference))
            {
                continue;
            }

            var result = levelOptions.Find(lo => lo.value == parameterOption.levelOptionReference);
            if (result != null)
            {
                option.allowedSelections.Add(parameterOption.levelOptionReference);

                if (chosen == null)
                {
                    chosen = result;
                }
            }
        }

        // Neither a saved selection nor any matching option exists, so the selector is disabled.
        if (chosen == null)
        {
            InitNotSelectable();
            return;
        }
        option.SetSelection(chosen);
    }

    public void InitNotSelectable()
    {
        option.SetNotSelectable();
    }

    public void NextSelection()
    {
        if (selectedCourse != null)
        {
            option.NextOption(selectedCourse);
        }
        else
        {
            option.NextOption(levelOptions);
        }
    }

    public CountryClubCourseSettings.LevelOption SelectedLevelOption
    {
        get
        {
            return levelOptions == null ? null : option.SelectedLevelOption(levelOptions);
        }
    }

    public CCCourse.PinConfigOption PinSelection
    {
        get
        {
            return option.PinSelection(selectedCourse);
        }
    }

    private bool FilterOut(string levelOptionReference)
    {
        return false;
    }
}
