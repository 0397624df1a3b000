/// <summary>
/// Which gimme rule a sponsor promotion applies.
/// </summary>
public enum GimmeCode
{
	None
}
