/*
 * Holds one contributor's avatar URL, country, username and contribution count, all read from XML
 * attributes.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO;

namespace TORRIFEN.DAO.CallRouter
{
	[Serializable()]
	public class CountryClubContributer
	{
		[XmlAttribute()]
		public string AvatarImageUrl;
		
		[XmlAttribute()]
		public string Country;
		
		[XmlAttribute()]
		public int Contributions;
		
		[XmlAttribute()]
		public string Username;
	}
}
