/*
 * Asks the call router's GetActiveCountryClubTournaments method for one user's active country club
 * tournaments, posting only the user id, and keeps the parsed CountryClubTournamentResult in
 * response. With the parameterless constructor csUserId stays 0 unless set.
 */
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

public class GetActiveCountryClubTournamentsRequest : CallRouterRequest
{
    public int csUserId;
    public CountryClubTournamentResult response;

	public GetActiveCountryClubTournamentsRequest()
	{
	}
	
	public GetActiveCountryClubTournamentsRequest(int csUserId)
	{
		this.csUserId = csUserId;
	}
	
	public override string method { get { return "GetActiveCountryClubTournaments"; } }
	
	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();
		form.AddField("csUserId", csUserId.ToString());
		return form.data;
	}
	
	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		response = ParseCallRouterResponse<CountryClubTournamentResult>(www);
	}
}
