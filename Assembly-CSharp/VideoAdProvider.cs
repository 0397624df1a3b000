/// <summary>
/// Network that serves a video ad placement.
/// </summary>
public enum VideoAdProvider
{
	None
}
