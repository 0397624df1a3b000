using System;
using TORRIFEN.DAO.GameServer.Events;

/// <summary>
/// An invitation to join a country club, from the invitations reply or from a server event.
/// </summary>
public class CCInvitation
{
	public Guid inviteCode;

	public CCInvitation(GetCountryClubInvitationsRequest.Invitation invitation)
	{
		inviteCode = invitation.invitationCode;
	}

	public CCInvitation(CountryClubInvitationEvent e)
	{
		inviteCode = e.invitationCode;
	}
}
