/// <summary>
/// The in-app products the store offers.
/// </summary>
public class ProductRepository
{
	/// <summary>
	/// Badge a product shows in the credits list.
	/// </summary>
	public enum ProductFlag
	{
		None
	}
}
