/// <summary>
/// Removes a push notification token from the player's account, so the device gets no more
/// messages for it.
/// </summary>
public class RemoveRegistrationIdRequest : NeutronRequest
{
	public string registrationId;

	public RemoveRegistrationIdRequest(string registrationId)
	{
		this.registrationId = registrationId;
	}

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "RemoveRegistrationId"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("RegistrationId", registrationId);
	}
}
