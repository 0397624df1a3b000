/*
 * Builds the game-server request that ends a swing device session: the stored session supplies the
 * device type and id as parameters, and a successful reply is parsed into the response field.
 */
using System.Xml.Serialization;

namespace TORRIFEN.Scripts.Requests.Neutron
{
    public class EndSwingDeviceSessionRequest : NeutronRequest
    {
        public EndSwingDeviceSessionRequest.Response response;
        readonly SwingDeviceSession swingDeviceSession;

        public EndSwingDeviceSessionRequest(SwingDeviceSession swingDeviceSession)
        {
            this.swingDeviceSession = swingDeviceSession;
        }
    
        public override Endpoint endpoint { get { return NeutronRequest.Endpoint.GameServer; } }

        public override string operationName { get { return "EndSwingDeviceSession"; } }
        
        public override void ParseSuccessResponse(WWWWrapper www)
        {
            base.ParseSuccessResponse(www);

            // The response field stays null until a success reply has been parsed here.
            response = ParseNeutronResponse<Response>(www);
        }

        public override void AddRequestParameters(RequestParameters p)
        {
            // Casting the enum to byte sends the device type as its number, not its name.
            p.Add("SwingDeviceType", ((byte) swingDeviceSession.SwingDeviceType).ToString());
            p.Add("SwingDeviceSessionId", swingDeviceSession.Id.ToString());
        }

        [XmlRoot("response")]
        public class Response : BaseResponse
        {
            
        }
    }
}
