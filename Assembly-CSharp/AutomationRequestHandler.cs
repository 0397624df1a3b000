using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Net;

/// <summary>
/// Single global sender for automation requests, attached under the _Globals object.
/// </summary>
public class AutomationRequestHandler : MonoBehaviour {
	
	private const string clientVersion = "0.1";
	private const string encoding = "text/xml";
	
	public static AutomationRequestHandler instance { get; private set; }

	string hostname { get { return "automation.example"; } }
	
	private Dictionary<string, string> cookies;
	private Dictionary<string, string> staticHeaders = new Dictionary<string, string>();
		
	public static string userAgent
	{	
		get
		{
			// Example: "Unity/0.1 (platform: operating system) device name device model".
			return string.Format("Unity/{0} ({1}: {2}) {3} {4}", 
			      				clientVersion, 
			                    TORRIFENUtilities.GetPlatform(), SystemInfo.operatingSystem,
			                    SystemInfo.deviceName, SystemInfo.deviceModel);
		}
	}
			
	/// <summary>
	/// Requires a _Globals object in the scene; calling this twice replaces instance with a new
	/// handler.
	/// </summary>
	public static void Init()
	{
		GameObject go = new GameObject("AutomationRequestHandler");
		instance = go.AddComponent<AutomationRequestHandler>();
		instance.transform.parent = GameObject.Find("_Globals").transform;
		instance.cookies = new Dictionary<string, string>();
		
		instance.staticHeaders.Add("Accept", encoding);
		instance.staticHeaders.Add("User-Agent", userAgent);
	}
	
	public IEnumerator execute(AutomationRequest request)
	{
		// The retry flag is always false here.
		IEnumerator enumerator = inner_execute(request, false);
		while (enumerator.MoveNext())
		{
			yield return enumerator.Current;
		}
	}
	
	public IEnumerator inner_execute(
		AutomationRequest request,
		bool retry // this parameter is kept for compatibility with the other set of requests, and may be used in the near future
		)
	{					
		byte[] body = GetRequestBody(request);
		Dictionary<string, string> headers = GetRequestHeaders(request);
		// A null body is passed on as authAsQueryParam, but the URL builder does not use that
		// flag.
		string url = GetRequestUrl(request, body == null);
		
		// Create and send off the WWW object
		WWWWrapper www = WWWFactory.instance.Create(url, body, headers);
		yield return StartCoroutine(www);

		if (request.state == Request.State.Canceled) 
		{
			// A canceled request is neither parsed nor notified, and its WWWWrapper is not
			// disposed.
			yield break;
		}

		request.ParseResponse(www);
		request.NotifyComplete();
		www.Dispose();
	}
	
	private string GetRequestUrl(AutomationRequest req, bool authAsQueryParam)
	{
		string scheme = req.isSecure ? "https" : "http";
		string path = req.GetUrlPath();
		string queryString = req.GetUrlQuery();
		
		StringBuilder builder = new StringBuilder();

		// The path is appended after a slash, so paths should not start with one.
		builder.AppendFormat("{0}://{1}/{2}", scheme, hostname, path);
			
		if (queryString != null)
		{
			// The query string is appended as is, so an override must include its own leading "?".
			builder.Append(queryString);
		}
		
		string url = builder.ToString();
		return url;
	}
	
	/// <summary>
	/// Gets the request headers.
	/// </summary>
	/// <returns>
	/// The request headers.
	/// </returns>
	/// <param name='req'>
	/// Req.
	/// </param>
	private Dictionary<string, string> GetRequestHeaders(AutomationRequest req)
	{	
		// start with our cloned default headers
		Dictionary<string, string> headers = Clone(this.staticHeaders);
		
		// get the request specific headers
		Dictionary<string, string> reqHeaders = req.GetHeaders();
		
		// overwrite existing ones with new ones
		if (reqHeaders != null)
		{
			foreach (var kvp in reqHeaders)
			{
				// Request headers replace static headers with the same key instead of throwing on
				// a duplicate Add.
				if (headers.ContainsKey(kvp.Key))
				{
					headers.Remove(kvp.Key);
				}
				
				headers.Add(kvp.Key, kvp.Value);
			}
		}
		
		// add cookies
		if(req.useCookies)
		{
			int count = 0;
			StringBuilder cookieString = new StringBuilder();
			foreach(string value in cookies.Values)
			{
				if(count > 0)
				{
					cookieString.Append(";");
				}
				cookieString.Append(value);
				++count;
			}
			
			// Add throws if a request header already supplied "Cookie".
			headers.Add("Cookie", cookieString.ToString());
		}
		
		return headers;
	}
		
	private byte[]GetRequestBody(AutomationRequest req)
	{
		// get the request body
		byte[] body = req.GetBody();
		// if there is a payload
		if (body != null)
		{
			return body;
		}
		return null;
	}
	
	/// <summary>
	/// Returns a new Dictionary filled with the contents of the passed in dictionary.
	/// </summary>
	/// <returns>
	/// The clone: A shallow clone of the passed in dictionary.
	/// </returns>
	/// <param name='input'>
	/// Input.
	/// </param>
	private Dictionary<string, string> Clone(Dictionary<string, string> input)
	{
		return input != null ? new Dictionary<string, string>(input) : new Dictionary<string, string>();
	}

}
