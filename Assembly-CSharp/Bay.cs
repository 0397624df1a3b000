/// <summary>
/// Driving range bay.
/// </summary>
public enum Bay
{
	None
}
