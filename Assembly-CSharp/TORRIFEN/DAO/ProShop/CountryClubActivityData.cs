using System;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.ProShop
{
	/// <summary>
	/// One entry of a country club's activity feed: when it happened and what, as markdown whose
	/// links name users, clubs and tournaments.
	/// </summary>
	public class CountryClubActivityData
	{
		[XmlElement("DateCreated")]
		public DateTime dateCreated;

		[XmlElement("MarkdownBody")]
		public string markdownBody;
	}
}
