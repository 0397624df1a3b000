/*
 * Fetches the scores of one bracket tournament, identified by its Guid, for a given user from the
 * call router's GetBracketTournamentScores method and stores the parsed result in response.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

public class GetBracketTournamentScoresRequest : CallRouterRequest
{
    public Guid tournamentId;
	public int csUserId;
	public BracketTournamentScoresResult response;
		
	public GetBracketTournamentScoresRequest()
	{
	}
	
	public GetBracketTournamentScoresRequest(Guid tournamentId, int csUserId)
	{
	    this.tournamentId = tournamentId;
		this.csUserId = csUserId;
	}
	
	public override string method { get { return "GetBracketTournamentScores"; } }
	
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
		response = ParseCallRouterResponse<BracketTournamentScoresResult>(www);
	}
}
