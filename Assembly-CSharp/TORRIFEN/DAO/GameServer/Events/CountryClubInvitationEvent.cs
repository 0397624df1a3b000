using System;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// The player was invited to a country club, or an invitation was withdrawn.
	/// </summary>
	public class CountryClubInvitationEvent : BaseEvent
	{
		[XmlAttribute("InvitationCode")]
		public Guid invitationCode;

		[XmlAttribute("IsCancelled")]
		public bool isCancelled;
	}
}
