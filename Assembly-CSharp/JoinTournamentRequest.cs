using System;

/// <summary>
/// Enters the player in a tournament.
/// </summary>
public class JoinTournamentRequest : NeutronRequest
{
	public string tournamentId;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "JoinTournament"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("TournamentId", tournamentId);
	}
}
