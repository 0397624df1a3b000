using UnityEngine;

/// <summary>
/// One stat row of a single-player scorecard: its name and value.
/// </summary>
public class StatCatagloryEntry : MonoBehaviour
{
	public UILabel categoryLabel;
	public UILabel categoryAmountLabel;

	public void Init(string label, string value)
	{
		categoryLabel.text = label;
		categoryAmountLabel.text = value;
	}
}
