/*
 * Result subclass adding one wrapped array of club tournament entries, each read from a
 * CountryClubTournamentData element.
 */
using System.Xml.Serialization;
using TORRIFEN.DAO.CallRouter;

public class CountryClubTournamentResult : Result
{
	#region Fields / Properties
	
	[XmlArray( "CountryClubTournamentDataArray" )]
	[XmlArrayItem( "CountryClubTournamentData" )]
	public CountryClubTournamentData[] countryClubTournamentDataArray;
	#endregion
}
