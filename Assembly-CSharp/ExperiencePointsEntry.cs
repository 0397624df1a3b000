using UnityEngine;

/// <summary>
/// One row of the experience points screen: a bonus, award or total with its XP amount, its
/// description and, for some kinds, a picture. The total rows (the plain total with
/// showInLevelUp, the club pass total and the video reward total) are not awards: the level bar
/// fills from the other rows.
/// </summary>
public class ExperiencePointsEntry : MonoBehaviour
{
	public enum AWARD
	{
		NONE,
		DYNAMIC,
		COMPLETION,
		HITBALL,
		CC,
		MEMBERSHIP,
		CLUBPASS,
		TOTALXP
	}

	public UILabel nameLabel;
	public UILabel amountLabel;
	public UILabel descriptionLabel;
	public UITexture awardTexture;
	public GameObject highlight;
	public GameObject videoRewardVisual;

	public bool isAward { get; private set; }

	private float amount;

	public void Init(string name, float amount, string description, AWARD type, string textureUrl, bool showInLevelUp)
	{
		this.amount = amount;
		nameLabel.text = name;
		amountLabel.text = string.Format("+{0}", (int)amount);
		descriptionLabel.text = description;
		isAward = type != AWARD.CLUBPASS && type != AWARD.TOTALXP && !(type == AWARD.NONE && showInLevelUp);
		highlight.SetActive(true);
		videoRewardVisual.SetActive(false);
		awardTexture.gameObject.SetActive(!string.IsNullOrEmpty(textureUrl));
		if (!string.IsNullOrEmpty(textureUrl))
		{
			ImageLoader.instance.Load(this, textureUrl, awardTexture);
		}
	}

	/// <summary>
	/// A row without an amount yet, filled in later (the video reward).
	/// </summary>
	public void Init(string name, string description, AWARD type)
	{
		Init(name, 0f, description, type, null, false);
		amountLabel.text = string.Empty;
	}

	public void ShowVideoRewards(string name, int xpAmount)
	{
		amount = xpAmount;
		nameLabel.text = name;
		amountLabel.text = string.Format("+{0}", xpAmount);
	}

	public void ShowRewardVideoVisual()
	{
		videoRewardVisual.SetActive(true);
	}

	/// <summary>
	/// Drops the highlight the row had while the XP counted up.
	/// </summary>
	public void ShowFinalEntryState()
	{
		highlight.SetActive(false);
	}

	public int GetValue()
	{
		return (int)amount;
	}

	private void OnDestroy()
	{
		ImageLoader.instance.Remove(this);
	}
}
