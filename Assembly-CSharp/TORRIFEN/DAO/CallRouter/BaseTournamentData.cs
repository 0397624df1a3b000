/*
 * Holds the fields shared by tournament records read from server XML, and filters record arrays by
 * platform.
 */
using System;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	[System.Serializable()] 
	public class BaseTournamentData
	{
		[XmlElement("ID")] 
		public string id;
		[XmlElement("Name")] 
		public string name;
		[XmlElement("Description")] 
		public string description;
		[XmlElement("EndDate")] 
		public DateTime endDate;
		
		[XmlElement("EntryFee")]
		public int entryFee;
		
		[XmlElement("TourneyGroup")] 
		public string tourneyGroup;
		
		[XmlElement("Type")] 
		public TournamentType type;
		
		[XmlElement("Reason")] 
		public PlayerTournamentStatusReason reason;
		
		[XmlElement("Status")] 
		public PlayerTournamentStatus status;

		[XmlElement("FileLocation")]
		public string fileLocation;

		[XmlElement("SmallPromoUrl")]
		public string smallPromoUrl;

		[XmlElement("MediumPromoUrl")]
		public string mediumPromoUrl;
		
		[XmlElement("LargePromoUrl")]
		public string largePromoUrl;
		
		/// <summary>
		/// Each id is a "string" element in the serialization arrays namespace, and not in the
		/// element's own namespace.
		/// </summary>
		[XmlArray("PlatformIds")]
		[XmlArrayItem(ElementName="string", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
		public String[] platformIds;

		/// <summary>
		/// Keeps, in their original order, the records whose platformIds contains platformId by
		/// exact match. It returns a new array, which is empty when nothing matches. Each record
		/// needs a non-null platformIds, because Array.IndexOf throws on a null array.
		/// </summary>
		public static T[] FilterByPlatformId<T>(T[] data, String platformId) where T : BaseTournamentData
		{
			return Array.FindAll<T>(data, (T t) => Array.IndexOf(t.platformIds, platformId) != -1);
		}
	}
}
