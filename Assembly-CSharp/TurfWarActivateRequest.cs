/// <summary>
/// Answers the club's call to arms: the player's passes join the turf war pool.
/// </summary>
public class TurfWarActivateRequest : NeutronRequest
{
	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "TurfWarActivate"; } }
}
