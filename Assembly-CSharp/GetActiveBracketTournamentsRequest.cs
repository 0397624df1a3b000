/*
 * Asks the call router's GetActiveBracketTournaments method for one user's active bracket
 * tournaments, posting the user id and a platform id, and stores the parsed
 * BracketTournamentResult in response.
 */
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

public class GetActiveBracketTournamentsRequest : CallRouterRequest
{
	/// <summary>
	/// Defaults to "ios"; callers set this field to send another platform.
	/// </summary>
	public string platformId = "ios";

	public int csUserId;
	public BracketTournamentResult response;
		
	public GetActiveBracketTournamentsRequest()
	{
	}
	
	public GetActiveBracketTournamentsRequest(int csUserId)
	{
		this.csUserId = csUserId;
	}
	
	public override string method { get { return "GetActiveBracketTournaments"; } }
	
	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();
		form.AddField("csUserId", csUserId.ToString());
		form.AddField("platformId", platformId);
		return form.data;
	}
	
	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		response = ParseCallRouterResponse<BracketTournamentResult>(www);
	}
}
