/// <summary>
/// Loads the logged-in player's profile from the game server, with the inventory when asked,
/// and closes the player's open games unless told not to.
/// </summary>
public class GetProfileRequest : NeutronRequest
{
	public bool includeInventory;
	public bool cancelOpenGames;

	public Player response;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "GetProfile"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("IncludeInventory", includeInventory ? "1" : "0");
		p.Add("CancelOpenGames", cancelOpenGames ? "1" : "0");
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Player>(www);
	}
}
