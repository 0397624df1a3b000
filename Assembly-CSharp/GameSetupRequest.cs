/// <summary>
/// Sets up a new game on the game server; a game session keeps the request it was started with.
/// </summary>
public class GameSetupRequest : NeutronRequest
{
	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "GameSetup"; } }
}
