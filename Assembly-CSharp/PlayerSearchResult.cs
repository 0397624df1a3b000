/*
 * Result subclass carrying a wrapped array of player search entries.
 */
using System.Xml.Serialization;
using TORRIFEN.DAO.CallRouter;

public class PlayerSearchResult : Result
{
	[XmlArray("PlayerSearchDataArray")]
	[XmlArrayItem("PlayerSearchData")]
	public PlayerSearchData[] playerSearchData;
}
