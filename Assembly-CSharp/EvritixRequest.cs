/*
 * Base class for JSON requests to the subscription service. Subclasses supply the URL path, query,
 * headers, body, method name and security flag, and the request handler puts them together. After
 * the base parse, the reply text becomes a dictionary, and an errorMessage key marks the call as
 * failed.
 */
using System.Collections.Generic;
using UnityEngine;
using TORRIFEN.DAO.Evritix;

public abstract class EvritixRequest : Request
{
    public string apiErrorMessage = string.Empty;
    public Dictionary<string, object> jsonResponse;

    public ResponseError apiErrorCode;
    public int errorCode;

    public abstract string GetUrlPath();
    public virtual string GetUrlQuery() { return string.Empty; }
    public virtual Dictionary<string, string> GetHeaders() { return null; }

    public virtual bool useAuth { get { return false; } }
    public virtual bool isSecure { get { return true; } }

    public virtual byte[] GetBody() { return null; }

    protected override void ParseResponseInternal(WWWWrapper www)
    {
        base.ParseResponseInternal(www);

        if (!string.IsNullOrEmpty(www.text))
        {
            // A reply that is not a JSON object, such as an array, still yields an empty
            // dictionary, so later lookups can call ContainsKey without a null check.
            jsonResponse = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object> ?? new Dictionary<string, object>();
        }
        else
        {
            jsonResponse = new Dictionary<string, object>();
        }
        if (jsonResponse.ContainsKey("errorMessage"))
        {
            apiErrorCode = ResponseError.Failed;
            apiErrorMessage = jsonResponse["errorMessage"].ToString();
        }
        
    }

    public abstract string method { get; }
}
