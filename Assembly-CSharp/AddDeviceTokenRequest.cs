/// <summary>
/// Registers this device's push notification token with the player's account.
/// </summary>
public class AddDeviceTokenRequest : NeutronRequest
{
	public string deviceToken;

	public AddDeviceTokenRequest(string deviceToken)
	{
		this.deviceToken = deviceToken;
	}

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "AddDeviceToken"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("DeviceToken", deviceToken);
	}
}
