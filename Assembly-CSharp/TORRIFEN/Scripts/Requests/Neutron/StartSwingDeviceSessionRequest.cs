/*
 * Asks the game server for a new swing-device session through the StartSwingDeviceSession
 * operation, with the device type sent as a request parameter. The reply is read from an XML
 * element named response. Its SwingDeviceSessionId attribute is parsed into a Guid on response.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO.GameServer;

namespace TORRIFEN.Scripts.Requests.Neutron
{
    public class StartSwingDeviceSessionRequest : NeutronRequest
    {
        private readonly TORRIFEN.DAO.GameServer.SwingDeviceType swingDeviceType;
        
        public Response response;
        
        [XmlRootAttribute("response")]
        public class Response : BaseResponse
        {
            [XmlAttributeAttribute("SwingDeviceSessionId")]
            public Guid swingDeviceSessionId;
        }

        public StartSwingDeviceSessionRequest(TORRIFEN.DAO.GameServer.SwingDeviceType swingDeviceType)
        {
            this.swingDeviceType = swingDeviceType;
        }

        public override NeutronRequest.Endpoint endpoint
        {
            get { return NeutronRequest.Endpoint.GameServer; }
        }

        public override string operationName
        {
            get { return "StartSwingDeviceSession"; }
        }

        public override void ParseSuccessResponse(WWWWrapper www)
        {
            base.ParseSuccessResponse(www);
            
            response = ParseNeutronResponse<Response>(www);
        }

        public override void AddRequestParameters(RequestParameters p)
        {
            // The enum goes out as its numeric byte value, not its name: a member with value 3 is
            // sent as "3".
            p.Add("SwingDeviceType", ((byte)swingDeviceType).ToString());
        }
    }
}
