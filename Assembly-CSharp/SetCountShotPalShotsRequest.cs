/// <summary>
/// Turns on or off whether the player's Shot Pal shots are counted.
/// </summary>
public class SetCountShotPalShotsRequest : NeutronRequest
{
	public bool isEnabled { get; set; }

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "SetCountShotPalShots"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("IsEnabled", isEnabled ? "1" : "0");
	}
}
