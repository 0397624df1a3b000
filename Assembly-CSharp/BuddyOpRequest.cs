/// <summary>
/// Changes a friendship with another player: send a friend request, accept or reject one, or
/// remove a friend on both sides.
/// </summary>
public class BuddyOpRequest : NeutronRequest
{
	public enum Type
	{
		AcceptRequestAndAdd,
		RejectRequest,
		RemoveBilateral,
		SendRequest
	}

	public Type type;
	public string userId;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "BuddyOp"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("Type", ((int)type).ToString());
		p.Add("UserId", userId);
	}
}
