/*
 * Reports whether an automation script succeeded or failed to the "setstatus" path, posting script
 * id, name and status as a form, and stores the XML result in response. On an error response it
 * sets response to UNKNOWN_ERROR and logs the raw body, so response is set after either outcome.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;

public class SetScriptStatusRequest : AutomationRequest
{	
	[XmlRootAttribute("setScriptStatusResponse")]
	public class Response
	{
		[XmlAttributeAttribute]
		public Result result;
	}
	
    /// <summary>
    /// The members are named differently from the other automation result enums (UNKNOWN_ERROR,
    /// placed last); XmlSerializer matches enum values by name.
    /// </summary>
    public enum Result
    {
        SUCCESS,
		SCRIPT_NOT_FOUND,
		UNKNOWN_ERROR
    }
	
	public enum Status
	{
		SUCCESS,
		FAILED
	}
	
	public string scriptId;
	public string scriptName;
	public Status status;
	public Response response;

	public override string GetUrlPath() {
		StringBuilder builder = new StringBuilder();
		builder.Append("setstatus");
		return builder.ToString();
	}
	
	public override byte[] GetBody() {

		WWWForm body = new WWWForm();
		
		body.AddField("scriptId", scriptId);
		body.AddField("scriptName", scriptName);
		// The string value of the enum value can used as that is the same format
		// the requesting serice is expecting.
		body.AddField("status", status.ToString());
		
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
        this.response.result = Result.UNKNOWN_ERROR;
		Debug.Log(www.text);
    }
}
