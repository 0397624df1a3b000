/*
 * Holds a country club event's settings as XML attributes, and turns its remaining time into a
 * local end date.
 */
using System;
using System.Xml.Serialization;
using TORRIFEN.DAO;

namespace TORRIFEN.DAO.CallRouter
{
	[Serializable()]
	public class CountryClubEvent
	{
		[XmlAttribute()]
		public string ImageFirstPlacePrize = string.Empty;
		
		[XmlAttribute()]
		public string ImageSecondPlacePrize = string.Empty;

		[XmlAttribute()]
		public string ImageThirdPlacePrize = string.Empty;

		[XmlAttribute()]
		public int lengthOfBattlesInHours;
		
		[XmlAttribute()]
		public string eventImage;
		
		[XmlAttribute()]
		public string title;
		
		[XmlAttribute()]
		public int battleOn;
		
		[XmlAttribute()]
		public string CountryClubEventId;
		
		[XmlAttribute()]
		public int newBattlesAllowed;
		
		/// <summary>
		/// Not read from XML: the timeToEnd setter fills both of these.
		/// </summary>
		[XmlIgnoreAttribute()]
		public DateTime endDate;
		
		[XmlIgnoreAttribute()]
		public int timeToEndValue;
		
		[XmlAttribute()]
		public int timeToEnd
		{
			get
			{
				return this.timeToEndValue;
			}
			// The value is taken as seconds from the local clock at parse time. For example,
			// timeToEnd 3600 read at 10:00 gives endDate 11:00.
			set
			{
				this.timeToEndValue = value;
				this.endDate = System.DateTime.Now.AddSeconds(value);
			}
		}
	}
}
