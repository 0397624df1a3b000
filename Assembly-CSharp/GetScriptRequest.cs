/*
 * Fetches an automation script from the "getscript" path, posting the base class's default form
 * with one empty field, and parses the XML reply into response: result, script text and id as
 * attributes, and setvar child elements as a list of SetVar values.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;

public class GetScriptRequest : AutomationRequest
{
	[XmlRootAttribute("getScriptResponse")]
    public class Response
    {
		[XmlAttributeAttribute]
		public GetScriptRequest.Result result;
		
		[XmlAttributeAttribute]
		public string script;
		
		[XmlAttributeAttribute]
		public string scriptId;
		
		[XmlElementAttribute(ElementName = "setvar", Type = typeof(AutoScriptRunner.SetVar))]
		public List<AutoScriptRunner.SetVar> setVars;
    }

    public enum Result
    {
        SUCCESS,
        UNKNOWN_FAILURE,
		SCRIPT_NOT_FOUND
    }

    public Response response;

	public override string GetUrlPath() {
		StringBuilder builder = new StringBuilder();
		builder.Append("getscript");
		return builder.ToString();
	}
	
	public override void ParseSuccessResponse(WWWWrapper www)
    {
        base.ParseSuccessResponse(www);
        response = ParseXmlResponse<Response>(www);
    }

    /// <summary>
    /// Unlike the other automation requests, a failure leaves response untouched, null if never
    /// parsed, so callers must check it before reading result.
    /// </summary>
    public override void ParseErrorResponse(WWWWrapper www)
    {
        base.ParseErrorResponse(www);
    }
}
