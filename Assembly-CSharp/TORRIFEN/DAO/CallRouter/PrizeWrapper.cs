/*
 * Groups one tier with its position strings and prize entries.
 */
using System;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	public class PrizeWrapper
	{
		/// <summary>
		/// Enum.Parse is case-sensitive here and throws on an unknown name. The getter writes the
		/// enum member name back.
		/// </summary>
		[XmlElement("Tier")]
		public string tierString
		{
			get { return this.tier.ToString(); }
			set { this.tier = (Tier)Enum.Parse(typeof(Tier), value); }
		}

		[XmlArray("Position")]
		[XmlArrayItem(ElementName = "string", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
		public string[] position;

		[XmlArray("Price")]
		[XmlArrayItem("TournamentPrizeData")]
		public TournamentPrizeData[] prices;

		[XmlIgnore]
		public Tier tier;
	}
}
