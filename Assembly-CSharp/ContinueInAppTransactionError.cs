/// <summary>
/// Why the server refused to complete an in-app purchase.
/// </summary>
public enum ContinueInAppTransactionError
{
	NONE,
	PRODUCT_UNKNOWN,
	PURCHASE_ALREADY_IN_PROGRESS
}
