/// <summary>
/// Turns on or off whether the player's Putter Pal putts are counted.
/// </summary>
public class SetCountPutterPalPuttsRequest : NeutronRequest
{
	public bool isEnabled { get; set; }

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "SetCountPutterPalPutts"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("IsEnabled", isEnabled ? "1" : "0");
	}
}
