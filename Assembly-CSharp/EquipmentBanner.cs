/*
 * Tints the banner sprite and shows exactly one of its two labels: the good one when good is true,
 * else the bad one.
 */
using UnityEngine;

public class EquipmentBanner : MonoBehaviour 
{
	public UISprite sprite;

	public UILabel goodLabel;

	public UILabel badLabel;

	public void SetGoodOrBad(Color c, bool good)
	{
		this.sprite.color = c;
		NGUITools.SetActive(this.goodLabel.gameObject, good ? true : false);
		NGUITools.SetActive(this.badLabel.gameObject, good ? false : true);
	}
}
