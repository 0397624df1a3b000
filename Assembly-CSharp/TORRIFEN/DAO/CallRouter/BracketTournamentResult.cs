/*
 * Carries the bracket tournament records returned in a result.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO;

namespace TORRIFEN.DAO.CallRouter
{
	[Serializable()]
	public class BracketTournamentResult : Result
	{
		/// <summary>
		/// The BracketTournamentDatas element wraps one BracketTournamentData element per record.
		/// </summary>
		[XmlArray("BracketTournamentDatas")]
		[XmlArrayItem("BracketTournamentData")]
		public BracketTournamentData[] bracketTournamentData;
	}
}
