/*
 * Builds a call-router request that posts a user id and the client's platform id as form fields,
 * then parses a successful reply into the public response field.
 */
using UnityEngine;

public class GetActiveReadyGoTournamentsRequest : CallRouterRequest
{
	private int csUserId;
	private TORRIFEN.DAO.GameServer.PlatformId platformId;

	public TORRIFEN.DAO.CallRouter.ReadyGoTournamentResult response;

	/// <summary>
	/// Without an argument, csUserId stays at its default 0, so GetBody sends "0".
	/// </summary>
	public GetActiveReadyGoTournamentsRequest() : base()
	{
		this.platformId = TORRIFENUtilities.GetClientPlatformId();
	}

	public GetActiveReadyGoTournamentsRequest(int csUserId) : base()
	{
		this.csUserId = csUserId;
		this.platformId = TORRIFENUtilities.GetClientPlatformId();
	}

	public override string method
	{
		get { return "GetActiveReadyGoTournaments"; }
	}

	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();

		form.AddField("csUserId", this.csUserId.ToString());
		form.AddField("platformId", RequestHelper.EncodePlatformId(this.platformId));

		return form.data;
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);

		// Until a successful parse runs, response stays null.
		this.response = ParseCallRouterResponse<TORRIFEN.DAO.CallRouter.ReadyGoTournamentResult>(www);
	}
}
