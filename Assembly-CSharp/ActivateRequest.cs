using System;
using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// Activates the player in a multiplayer game; the reply describes the game and its actors.
/// </summary>
public class ActivateRequest : OpenGameRequest
{
	/// <summary>
	/// The same description of the game as OpenGameRequest's reply.
	/// </summary>
	[XmlRoot("response"), XmlType("ActivateResponse")]
	public new class Response : OpenGameRequest.Response
	{
		/// <summary>
		/// The actor with this number, or null.
		/// </summary>
		public NeutronActorData FindActorDataByActorNum(int actorNum)
		{
			return Array.Find(actors, a => a.actorNum == actorNum);
		}
	}

	public new Response response;

	public override string operationName { get { return "Activate"; } }

	protected override void ParseGame(WWWWrapper www)
	{
		response = ParseNeutronResponse<Response>(www);
	}
}
