/*
 * Requests the member list of one club from the game server, sending csClubId. The reply is
 * deserialized into MemberResponse, whose CountryClubMembers wrapper holds one e element per
 * member.
 */
using System.Xml.Serialization;


namespace TORRIFEN.DAO.P31WebService.GameServer
{
	public class GetCountryClubMembersRequest : NeutronRequest
	{
		public int csClubId;
		public MemberResponse response;


		public GetCountryClubMembersRequest()
		{
		}


		public GetCountryClubMembersRequest(int csClubId, CallRouter.CountryClubMemberSortType sortType)
		{
		    this.csClubId = csClubId;
		}


		public override NeutronRequest.Endpoint endpoint
		{
			get { return NeutronRequest.Endpoint.GameServer; }
		}


		public override string operationName
		{
			get { return "GetCountryClubMembers"; }
		}


		public override void AddRequestParameters(RequestParameters p)
		{
			p.Add("csClubId", csClubId.ToString());
		}


		public override void ParseSuccessResponse(WWWWrapper www)
		{
			base.ParseSuccessResponse(www);
			response = ParseNeutronResponse<MemberResponse>(www);
		}


		/// <summary>
		/// The root element must be named response, and members stays null when the reply has no
		/// CountryClubMembers element.
		/// </summary>
		[XmlRoot("response", ElementName = "response")]
		public class MemberResponse : NeutronRequest.BaseResponse
		{
			[XmlArray("CountryClubMembers"), XmlArrayItem("e")]
			public global::TORRIFEN.DAO.GameServer.CountryClubMemberData[] members;
		}
	}
}
