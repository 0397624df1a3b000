using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// Base for requests to the automation server; the server reports failures through an ERROR
/// response header.
/// </summary>
public abstract class AutomationRequest : Request
{
    /*
    * GetUrlPath returns a directory/path in the url.
    */
    public abstract string GetUrlPath();
	
    protected AutomationRequest() { }

    /*
    * GetUrlQuery returns a string of data presented in the
    * query string of the url.
    */
    public virtual string GetUrlQuery() { return string.Empty; }

    public virtual Dictionary<string, string> GetHeaders() { return null; }
    public virtual byte[] GetBody() 
    {
		WWWForm form = new WWWForm();
		// A placeholder field keeps the form body non-empty, so requests that add no fields still
		// send a body.
		form.AddField("ignore", string.Empty);
		return form.data;
    }
	
    public virtual bool useAuth { get { return false; } }
    public virtual bool isSecure { get { return false; }}
	
	/*
	* virtual function used for further parsing of the www object before
	* the sucess or error response is dispatched.
	*/
    protected override void ParseResponseInternal(WWWWrapper www)
    {
        base.ParseResponseInternal(www);

		// An ERROR header marks the request as failed even when the transport itself succeeded.
		string errorMessage = GetErrorMessage(www);
		if (!string.IsNullOrEmpty(errorMessage))
		{
			// Set the transport error if an error message has been returned by the server.
			// If a transport error was not previously set in the WWWWrapper.
			if (string.IsNullOrEmpty(debugMessage) || transportError == TransportError.RemoteError)
			{
                // The server message replaces a remote error message but never overwrites a
                // different transport error.
                debugMessage = errorMessage;
				state = State.Failed;
			}
		}
    }

	protected static string GetErrorMessage(WWWWrapper www)
	{
		// Returns the empty string when the header is absent, so callers test with IsNullOrEmpty.
		string errorMessage = null;
		if (www.responseHeaders.TryGetValue("ERROR", out errorMessage))
		{
			return errorMessage;
		}
		return string.Empty;
	}
}
