using UnityEngine;

/// <summary>
/// One stat row of a two-player scorecard: the local player's value in the first label, the
/// remote player's in the second.
/// </summary>
public class MPStatCategoryEntry : MonoBehaviour
{
	public UILabel[] categoryAmountLabel;

	public void Init(string local, string remote)
	{
		string[] values = { local, remote };
		for (int i = 0; i < categoryAmountLabel.Length && i < values.Length; i++)
		{
			categoryAmountLabel[i].text = values[i];
		}
	}
}
