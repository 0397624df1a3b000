/*
 * Asks the game server for the buddy list of a swing device session, parses the XML reply into an
 * array of buddy user ids, and answers whether a given id is in it. ContainsUserId reads the
 * parsed response, so call it only after ParseSuccessResponse has run.
 */
using System;
using System.Xml.Serialization;

namespace TORRIFEN.Scripts.Requests.Neutron {
	public class GetSwingDeviceBuddyListRequest : InSwingDeviceSessionRequest {

		public GetSwingDeviceBuddyListRequest(Guid swingDeviceSessionId, TORRIFEN.DAO.GameServer.SwingDeviceType swingDeviceType) : base (swingDeviceSessionId, swingDeviceType) {}

		#region implemented abstract members of NeutronRequest

		public override Endpoint endpoint {
			get {
				return Endpoint.GameServer;
			}
		}

		public override string operationName {
			get {
				return "GetSwingDeviceBuddyList";
			}
		}

		#endregion

		public Response response;

		public override void ParseSuccessResponse (WWWWrapper www)
		{
			base.ParseSuccessResponse (www);

			response = this.ParseNeutronResponse<Response>(www);		
		}

		/// <summary>
		/// This request sends no parameters of its own.
		/// </summary>
		protected override void AddOtherRequestParameters (RequestParameters p)
		{
		}
		
		public bool ContainsUserId(string userId) {
			foreach(SwingDeviceBuddyUserId swingDeviceBuddyUserId in response.swingDeviceBuddyList) {
				// The comparison is ordinal and case-sensitive, so "Abc" does not match "abc".
				if (string.Equals(swingDeviceBuddyUserId.userId, userId)) {
					return true;
				}
			}
			return false;
		}
		
		public class SwingDeviceBuddyUserId {
			[XmlAttribute("attValue")]
			public string userId;
		}
		
		[XmlRoot("response")]
		public class Response : NeutronRequest.BaseResponse {
			/// <summary>
			/// Expects XML such as &lt;SwingDeviceBuddyList&gt;&lt;e
			/// attValue="id"/&gt;&lt;/SwingDeviceBuddyList&gt;, one e element per buddy.
			/// </summary>
			[XmlArray("SwingDeviceBuddyList")]
			[XmlArrayItem("e")]
			public SwingDeviceBuddyUserId[] swingDeviceBuddyList;
		}
	}
}
