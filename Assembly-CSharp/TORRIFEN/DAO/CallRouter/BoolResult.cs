/*
 * Carries a result whose boolean may be absent.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO;

namespace TORRIFEN.DAO.CallRouter
{
	[Serializable()]
	public class BoolResult : Result
	{
		[XmlElement("Bool")]
		public bool? boolValue;
	}
}
