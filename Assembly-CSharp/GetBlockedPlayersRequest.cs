/*
 * Fetches a user's blocked player ids from the call router's GetBlockedPlayers method and, on
 * success, copies them into the client session's blockedUserIds.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

public class GetBlockedPlayersRequest : CallRouterRequest
{
	public int csUserId;
	public BlockedPlayersResult response;
		
	public override string method { get { return "GetBlockedPlayers"; } }
	
	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();
		form.AddField("csUserId", csUserId.ToString());
		return form.data;
	}
	
	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		// State becomes Successful only when parsing returns a result with rc 0, so response is
		// non-null in the check below; an absent id array is stored as an empty list.
		response = ParseCallRouterResponse<BlockedPlayersResult>(www);
		// The ids read are the session's blocked players.
		if (state == State.Successful)
			ClientSession.instance.blockedUserIds = new List<string>(response.userIds ?? new string[0]);
	}
		
	public class BlockedPlayersResult : TORRIFEN.DAO.CallRouter.Result
	{
		[XmlArrayAttribute("StringArray"), XmlArrayItemAttribute(ElementName="string",
		    Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
		public string[] userIds;
	}
}
