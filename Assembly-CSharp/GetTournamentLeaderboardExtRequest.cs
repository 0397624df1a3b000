/*
 * Asks the call router for one tier of a tournament's leaderboard, posting the tournament id, the
 * tier's text and the item count as form fields. The reply's TournamentLeaderboardData holds the
 * tournament id and its entries. Each entry's position, username and score are read from child XML
 * elements.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

/// <summary>
/// Fetches the first numberOfItems places of a tournament's leaderboard for one tier.
/// </summary>
public class GetTournamentLeaderboardExtRequest : CallRouterRequest
{
	/// <summary>
	/// One place on the leaderboard.
	/// </summary>
	[Serializable()]
	public class LeaderboardEntry
	{
		[XmlElement("Position")]
		public int position;

		[XmlElement("Username")]
		public string username;

		[XmlElement("Score")]
		public int score;
	}

	[Serializable()]
	public class TournamentLeaderboardData
	{
		[XmlElement("TournamentId")]
		public string tournamentId;

		/// <summary>
		/// The entries come wrapped in one Entries element, with one LeaderboardEntry element for
		/// each place.
		/// </summary>
		[XmlArray("Entries")]
		[XmlArrayItem("LeaderboardEntry")]
		public LeaderboardEntry[] entries;
	}

	[Serializable()]
	public class TournamentLeaderboardResult : Result
	{
		[XmlElement("TournamentLeaderboardData")]
		public TournamentLeaderboardData tournamentLeaderboardData;
	}

	public string tournamentId;
	public Tier tier;
	public int numberOfItems;

	public TournamentLeaderboardResult response;

	public override string method { get { return "GetTournamentLeaderboardExt"; } }

	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();
		form.AddField("tournamentId", tournamentId);
		form.AddField("tier", tier.ToString());
		form.AddField("numberOfItems", numberOfItems.ToString());
		return form.data;
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		// Unlike the Neutron requests, the response here is parsed whatever state the base parse
		// left.
		response = ParseCallRouterResponse<TournamentLeaderboardResult>(www);
	}
}
