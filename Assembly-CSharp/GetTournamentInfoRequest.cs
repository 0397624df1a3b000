using System;
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

/// <summary>
/// Fetches a tournament's full details for a user: its data, the user's position in it and its
/// prize tables.
/// </summary>
public class GetTournamentInfoRequest : CallRouterRequest
{
	[Serializable()]
	public class TournamentInfoResult : Result
	{
		[XmlElement("TournamentData")]
		public TournamentDataExpanded tournamentData;
	}

	public int csUserId;
	public string tournamentId;

	public TournamentInfoResult response;

	public override string method { get { return "GetTournamentInfo"; } }

	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();
		form.AddField("csUserId", csUserId.ToString());
		form.AddField("tournamentId", tournamentId);
		return form.data;
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		response = ParseCallRouterResponse<TournamentInfoResult>(www);
	}
}
