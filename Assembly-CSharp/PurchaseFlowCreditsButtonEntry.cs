using UnityEngine;

/// <summary>
/// One credits bundle offered for sale: its name, price and currency, an optional flag (most
/// popular, best value) or savings badge, and the coin picture of its size.
/// </summary>
public class PurchaseFlowCreditsButtonEntry : MonoBehaviour
{
	public UILabel ProductName;
	public UILabel ProductPrice;
	public UILabel ProductCurrencyCode;
	public UILabel FlagText;
	public UILabel SavePercent;
	public GameObject Flag;
	public GameObject PercentFlag;
	public GameObject[] coins;
	public UIButton button;

	public string ProductId { get; set; }

	/// <summary>
	/// Shows only the coin picture at the index, from the smallest pile up.
	/// </summary>
	public void SetActiveCoin(int index)
	{
		for (int i = 0; i < coins.Length; i++)
		{
			coins[i].SetActive(i == index);
		}
	}
}
