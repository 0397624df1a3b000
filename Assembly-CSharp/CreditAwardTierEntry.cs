using UnityEngine;

/// <summary>
/// Tier entry for credit awards
/// </summary>
public class CreditAwardTierEntry : MonoBehaviour 
{
    /// <summary>
    /// Sprite and label for one tier of credit awards.
    /// </summary>
    public UISprite tierFooterSprite;
    public UILabel tierLabel;
}
