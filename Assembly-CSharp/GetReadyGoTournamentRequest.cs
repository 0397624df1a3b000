/*
 * Asks the call router for one ready-go tournament. It posts the user id and tournament id as form
 * fields and reads the reply into a ReadyGoTournamentResult.
 */
using System;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

/// <summary>
/// Fetches one ready-go tournament for a user.
/// </summary>
public class GetReadyGoTournamentRequest : CallRouterRequest
{
	public int csUserId;
	public Guid tournamentId;

	public ReadyGoTournamentResult response;

	public override string method { get { return "GetReadyGoTournament"; } }

	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();
		form.AddField("csUserId", csUserId.ToString());
		// The Guid is sent in its default hyphenated text form.
		form.AddField("tournamentId", tournamentId.ToString());
		return form.data;
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		response = ParseCallRouterResponse<ReadyGoTournamentResult>(www);
	}
}
