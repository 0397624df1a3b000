using UnityEngine;

/// <summary>
/// A choice on the tournament creation screens: its toggle and the club setting it stands for.
/// </summary>
public class TournamentCreationOption : MonoBehaviour
{
	public DynamicToggle dynamicToggle;

	public CountryClubCourseSettings.LevelOption option { get; set; }
}
