/*
 * Deserializes a root of repeated CountryClubData elements straight into a club search array.
 */
using System.Xml.Serialization;
using TORRIFEN.DAO.CallRouter;

[XmlRoot("ArrayOfCountryClubData")]
public class CountryClubSearchResult
{
	#region Fields / Properties

	[XmlElement("CountryClubData")]
	public CountryClubSearchData[] countryClubSearchData;

	#endregion
}
