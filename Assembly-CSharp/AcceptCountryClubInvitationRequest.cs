using System;

/// <summary>
/// Answers a country club invitation: accepting joins the club, declining drops the invitation.
/// </summary>
public class AcceptCountryClubInvitationRequest : NeutronRequest
{
	public Guid invitationCode;
	public bool accept;

	public AcceptCountryClubInvitationRequest(Guid invitationCode, bool accept)
	{
		this.invitationCode = invitationCode;
		this.accept = accept;
	}

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "AcceptCountryClubInvitation"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("InvitationCode", invitationCode.ToString());
		p.Add("Accept", accept ? "1" : "0");
	}
}
