using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TORRIFEN.DAO.GameServer.Events;

/// <summary>
/// Sends game server operations: a POST of the operation's parameters to the endpoint's path on
/// the game server host, with op and the invocation id in the query and the session cookies.
/// </summary>
public class NeutronRequestHandler : MonoBehaviour
{
	public static NeutronRequestHandler instance { get; private set; }

	public event Action<BaseEvent> onEventReceived;

	private readonly Dictionary<string, string> cookies = new Dictionary<string, string>();

	private EnvironmentConfig.GameServer config { get { return EnvironmentConfig.instance.gameServer; } }

	public static void Init()
	{
		GameObject go = new GameObject("NeutronRequestHandler");
		instance = go.AddComponent<NeutronRequestHandler>();
		instance.transform.parent = GameObject.Find("_Globals").transform;
	}

	public void AddCookie(string name, string value)
	{
		cookies[name] = value;
	}

	/// <summary>
	/// Hands an event the game server sent on to the onEventReceived listeners.
	/// </summary>
	public void RaiseEvent(BaseEvent ev)
	{
		if (onEventReceived != null)
			onEventReceived(ev);
	}

	public IEnumerator execute(NeutronRequest req)
	{
		if (req.invocationId == null)
			req.invocationId = Guid.NewGuid().ToString();
		RequestParameters parameters = new RequestParameters();
		req.AddRequestParameters(parameters);
		WWWWrapper www = WWWFactory.instance.Create(GetRequestUrl(req), parameters.ToForm().data, GetRequestHeaders());
		yield return StartCoroutine(www);

		if (req.state == Request.State.Canceled)
			yield break;

		req.ParseResponse(www);
		req.NotifyComplete();
		www.Dispose();
	}

	private string GetRequestUrl(NeutronRequest req)
	{
		string path = req.endpoint == NeutronRequest.Endpoint.ProductRouter ? config.productRouterPath
			: req.endpoint == NeutronRequest.Endpoint.GenericRouter ? config.genericRouterPath
			: config.gameServerPath;
		return string.Format("https://{0}{1}?op={2}&invocationId={3}", config.hostname, path, req.operationName, req.invocationId);
	}

	private Dictionary<string, string> GetRequestHeaders()
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		if (cookies.Count > 0)
			headers["Cookie"] = string.Join("; ", cookies.Select(c => c.Key + "=" + c.Value).ToArray());
		return headers;
	}
}
