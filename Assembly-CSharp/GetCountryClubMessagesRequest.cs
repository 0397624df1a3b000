using System;
using System.Xml.Serialization;

/// <summary>
/// Loads the chat messages of the player's country club, each with its date, text, sender and
/// the sender's club title.
/// </summary>
public class GetCountryClubMessagesRequest : NeutronRequest
{
	public class ClubMessage
	{
		[XmlAttribute]
		public DateTime MessageDate;

		[XmlAttribute]
		public string MessageText;

		[XmlAttribute]
		public string UserName;

		[XmlAttribute]
		public TORRIFEN.DAO.GameServer.CountryClubTitle CountryClubTitle;
	}

	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlArray("Messages"), XmlArrayItem("e")]
		public ClubMessage[] messages;
	}

	public Response response;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "GetCountryClubMessages"; } }

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
