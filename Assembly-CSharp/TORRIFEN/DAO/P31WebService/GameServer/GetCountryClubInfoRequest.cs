/*
 * Requests one club's info from the game server by csClubId, sent as a string.
 * ParseSuccessResponse parses the reply directly as CallRouter.CountryClubData, not as the nested
 * Response type.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.P31WebService.GameServer
{
	public class GetCountryClubInfoRequest : NeutronRequest
	{
		public int csClubId;
		public CallRouter.CountryClubData response;


		/// <summary>
		/// This constructor leaves csClubId at 0, so set the field before the request is sent.
		/// </summary>
		public GetCountryClubInfoRequest()
		{
		}


		public GetCountryClubInfoRequest(int csClubId)
		{
		    this.csClubId = csClubId;
		}


		public override NeutronRequest.Endpoint endpoint
		{
			get { return NeutronRequest.Endpoint.GameServer; }
		}


		public override string operationName
		{
			get { return "GetCountryClubInfo"; }
		}


		public override void AddRequestParameters(RequestParameters p)
		{
			p.Add("csClubId", csClubId.ToString());
		}


		public override void ParseSuccessResponse(WWWWrapper www)
		{
			base.ParseSuccessResponse(www);
			response = ParseNeutronResponse<CallRouter.CountryClubData>(www);
		}


		public class Response : NeutronRequest.BaseResponse
		{
			[XmlAttribute]
			public string CountryClubExperience;

			public CallRouter.CountryClubData countryClub;
		}
	}
}
