/// <summary>
/// The practice putting greens.
/// </summary>
public class PracticePuttingConfig
{
	/// <summary>
	/// One practice green.
	/// </summary>
	public class Green
	{
	}
}
