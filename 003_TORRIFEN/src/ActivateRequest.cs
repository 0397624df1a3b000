using System;
using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// Activates the player in a multiplayer game; the reply describes the game and its actors.
/// </summary>
public class ActivateRequest : NeutronRequest
{
	/// <summary>
	/// The same description of the game as OpenGameRequest's reply.
	/// </summary>
	[XmlRoot("response"), XmlType("ActivateResponse")]
	public class Response : OpenGameRequest.Response
	{
		/// <summary>
		/// The actor with this number, or null.
		/// </summary>
		public NeutronActorData FindActorDataByActorNum(int actorNum)
		{
			return Array.Find(actors, a => a.actorNum == actorNum);
		}
	}

	public Response response;

	/// <summary>
	/// The game's lobby name, as MpGameIdentifier.EncodeNameString makes it.
	/// </summary>
	public string name;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "Activate"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("Name", name);
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
