/*
 * Fetches one bracket tournament, identified by its Guid, for a given user from the call router's
 * GetBracketTournament method and stores the parsed BracketTournamentResult in response.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

public class GetBracketTournamentRequest : CallRouterRequest
{
    public Guid tournamentId;
	public int csUserId;
	public BracketTournamentResult response;
		
	public GetBracketTournamentRequest()
	{
	}
	
	public GetBracketTournamentRequest(Guid tournamentId, int csUserId)
	{
	    this.tournamentId = tournamentId;
		this.csUserId = csUserId;
	}
	
	public override string method { get { return "GetBracketTournament"; } }
	
	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();
		// Guid.ToString gives the hyphenated 8-4-4-4-12 hex digit form; csUserId goes through the
		// int overload of AddField.
		form.AddField("tournamentId", tournamentId.ToString());
		form.AddField("csUserId", csUserId);
		return form.data;
	}
	
	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		response = ParseCallRouterResponse<BracketTournamentResult>(www);
	}
}
