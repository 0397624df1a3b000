/// <summary>
/// The player's subscription: free or paid.
/// </summary>
public enum SubscriptionTier
{
	Free,
	Plus
}
