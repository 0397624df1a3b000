/*
 * Sends EvritixRequest objects from one scene object created by Init. Init must run before
 * instance is used, and it needs an object named _Globals in the scene. execute builds the URL
 * from the request's overrides and waits on the download as a coroutine. It then parses the reply
 * and notifies the request, unless the request was canceled in the meantime.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TORRIFEN.DAO.Evritix;
using TORRIFEN.Scripts.Requests;


public class EvritixRequestHandler : MonoBehaviour
{
    public static EvritixRequestHandler instance { get; private set; }
    private string hostName { get { return "subscription-api.example"; } }
    private string apiPath { get { return string.Empty; } }

    public static void Init()
    {
        var go = new GameObject("EvritixRequestHandler");
        instance = go.AddComponent<EvritixRequestHandler>();
        instance.transform.parent = GameObject.Find("_Globals").transform;
    }

    public IEnumerator execute(EvritixRequest req)
    {
        string url = GetRequestUrl(req);
        byte[] body = req.GetBody();
        Dictionary<string, string> headers = req.GetHeaders();

        WWWWrapper www = WWWFactory.instance.Create(url, body, headers);
        yield return StartCoroutine(www);

        if (Application.isEditor == true)
        {
            Debug.Log(www.text);
        }
        
        // A request canceled while the download ran returns here without being parsed or notified.
        if (req.state == Request.State.Canceled) yield break;

        req.ParseResponse(www);
        req.NotifyComplete();

        www.Dispose();
    }

    private string GetRequestUrl(EvritixRequest req)
    {

        var scheme = req.isSecure ? "https" : "http";
        var path = req.GetUrlPath();
        var query = req.GetUrlQuery();

        var sb = new StringBuilder();
        sb.AppendFormat("{0}://{1}/{2}{3}", scheme, hostName, apiPath, path);
        if (string.IsNullOrEmpty(query) == false) sb.Append(query);
        var url = sb.ToString();
        return url;
    }
}
