// Stand-in for the Adjust attribution SDK's settings and event types (com.adjust.sdk.AdjustConfig,
// AdjustEvent): the game names them only as the parameters of its IAdjust interface.
namespace com.adjust.sdk
{
	/// <summary>The settings the attribution SDK starts with.</summary>
	public class AdjustConfig
	{
	}

	/// <summary>An event the attribution SDK tracks.</summary>
	public class AdjustEvent
	{
	}
}
