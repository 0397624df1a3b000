/*
 * Result subclass that can carry one player's info, a wrapped array of several players' info, or
 * both.
 */
using System.Xml.Serialization;
using TORRIFEN.DAO.CallRouter;

public class PlayerInfoResult : Result
{
	[XmlElement("PlayerInfoData")]
	public PlayerInfoData playerInfoData;

	[XmlArray("PlayerInfoDataArray")]
	[XmlArrayItem("PlayerInfoData")]
	public PlayerInfoData[] playerInfoDataArray;
}
