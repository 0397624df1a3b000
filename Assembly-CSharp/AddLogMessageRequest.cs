/*
 * Sends one log line for an automation script to the "addlogmessage" path as a form with the
 * script id, name and message, then stores the server's XML result in response. A failed request
 * still sets response, to UNKNOWN_FAILURE, so callers can read response.result after either
 * outcome.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;

public class AddLogMessageRequest : AutomationRequest
{
    [XmlRootAttribute("addLogMessageResponse")]
    public class Response
    {
		[XmlAttributeAttribute]
		public Result result;
	}

    public enum Result
    {
        SUCCESS,
        UNKNOWN_FAILURE,
		SCRIPT_NOT_FOUND
    }
	
	public string scriptId;
	public string scriptName;
	public string message;
	public Response response;

	public override string GetUrlPath() {
		StringBuilder builder = new StringBuilder();
		builder.Append("addlogmessage");
		return builder.ToString();
	}

	public override byte[] GetBody() {
		WWWForm body = new WWWForm();
		
		body.AddField("scriptId", scriptId);
		body.AddField("scriptName", scriptName);
		// message must be non-null here, since ToString is called on it.
		body.AddField("message", message.ToString());
		
		return body.data;
	}

    public override void ParseSuccessResponse(WWWWrapper www)
    {
        base.ParseSuccessResponse(www);
        this.response = ParseXmlResponse<Response>(www);
    }

    public override void ParseErrorResponse(WWWWrapper www)
    {
        base.ParseErrorResponse(www);
        this.response = new Response();
        this.response.result = Result.UNKNOWN_FAILURE;
    }
}
