/// <summary>
/// Place in the game where an interstitial video may play.
/// </summary>
public enum InterstitialAdVideoPlacement
{
	None
}
