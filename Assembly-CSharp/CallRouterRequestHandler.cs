/*
 * Runs call router requests as coroutines on a single global object. execute builds an https URL
 * from the golf API config and the request's method, posts the request's body with an optional
 * Accept-Language header, waits for the transfer, then lets the request parse and notify before
 * disposing the transfer. Init must run, with a "_Globals" object present, before instance is
 * used.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using TORRIFEN.DAO.CallRouter;

public class CallRouterRequestHandler : MonoBehaviour
{
    private EnvironmentConfig.GolfApi config { get { return EnvironmentConfig.instance.golfApi; } }
    private string callRouterHostname
    { 
        get { return config.hostname; }
    }
    
    private string callRouterPath
    {
        get { return config.callrouterPath; }
    }
    
	public static CallRouterRequestHandler instance { get; private set; }

	public static void Init()
	{
		GameObject go = new GameObject("CallRouterRequestHandler");
		instance = go.AddComponent<CallRouterRequestHandler>();
		instance.transform.parent = GameObject.Find("_Globals").transform;
	}
			
	public IEnumerator execute(CallRouterRequest req)
	{
	    string url = GetRequestUrl(req);
	    byte[] body = req.GetBody();
	    WWWWrapper www = WWWFactory.instance.Create(url, body, GetRequestHeaders(req));
		yield return StartCoroutine(www);
		
		// A request canceled while in flight is neither parsed nor notified.
		if (req.state == Request.State.Canceled) 
		{
			yield break;
		}
		
		req.ParseResponse(www);
		req.NotifyComplete();
		www.Dispose();
	}

    private string GetRequestUrl(CallRouterRequest req)
    {
        return string.Format("https://{0}{1}/{2}",
            callRouterHostname, callRouterPath, req.method);
    }

    private Dictionary<string, string> GetRequestHeaders(CallRouterRequest req)
    {   
        Dictionary<string, string> headers = new Dictionary<string, string>();
        
        if (LocalizationLogic.hasSpecifiedLanguage)
        {
            headers.Add("Accept-Language", LocalizationLogic.languageCode);
        }

        return headers;
    }
}
