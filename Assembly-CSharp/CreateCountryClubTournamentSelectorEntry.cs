/*
 * Init first sets whether the creation button is enabled. It then adds a tournaments-available
 * child under its locator, initialises that child with the same club settings, and plays its tween
 * group forward.
 */
using UnityEngine;

/// <summary>
/// Tournament-creation button, enabled while the club has a tournament slot free
/// (CanCreateCountryClubTournament) and the player holds the CreateTourney permission.
/// </summary>
public class CreateCountryClubTournamentSelectorEntry : MonoBehaviour
{
    [Header("Prefabs")]
    public GameObject tournamentsAvailablePrefab;

    [Header("Locators")]
    public GameObject tournamentsAvailableLocator;

    [Header("Buttons")]
    public UIButton selectionButton;

    [Header("Tweens")]
    public UIPlayTween playTween;

    /// <summary>
    /// Group number passed to PlayTweenGroup for the availability child, 5 unless changed in the
    /// inspector.
    /// </summary>
    public int tournamentsAvailabelTweenGroup = 5;
      
    public void Init(CCGetClubSettingsRequest.Response clubSettings)
    {
        SetButtonState(clubSettings);
        InitTournamentAvailability(clubSettings);
    }

    private void SetButtonState(CCGetClubSettingsRequest.Response clubSettings)
    {
        selectionButton.isEnabled = CountryClubCreateTournamentLogic.CanCreateCountryClubTournament(clubSettings) && SessionLogic.HasClubPermissions("CreateTourney");
    }

    private void InitTournamentAvailability(CCGetClubSettingsRequest.Response clubSettings)
    {
        // A new child is added on every call to Init.
        GameObject tournamentsAvailableInstance = NGUITools.AddChild(tournamentsAvailableLocator, tournamentsAvailablePrefab);
        var script = tournamentsAvailableInstance.GetComponent<CountryClubTournamentsAvailableEntry>();
        script.Init(clubSettings);

        PlayTweenHelper.PlayTweenGroup(playTween, tournamentsAvailabelTweenGroup, AnimationOrTween.Direction.Forward, false);
    }
}
