using System;
using System.Xml.Serialization;

/// <summary>
/// Loads the country club invitations waiting for the player.
/// </summary>
public class GetCountryClubInvitationsRequest : NeutronRequest
{
	/// <summary>
	/// Invitation is a club inviting the player; Request is a player asking to join the player's
	/// club.
	/// </summary>
	public enum Type
	{
		Invitation,
		Request
	}

	public class Invitation
	{
		[XmlAttribute("InvitationCode")]
		public Guid invitationCode;

		[XmlAttribute("IsCancelled")]
		public bool isCancelled;

		[XmlAttribute("Type")]
		public Type type;
	}

	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlArray("Invitations"), XmlArrayItem("e")]
		public Invitation[] invitations;
	}

	public Response response;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "GetCountryClubInvitations"; } }

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
