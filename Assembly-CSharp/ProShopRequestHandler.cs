/*
 * Sends one pro shop request as a coroutine and hands the reply back to it. The URL comes from the
 * request's secure flag, the golf API host, APIVersion and the request's path, and stored cookies
 * go in one Cookie header when the request uses authorisation. Init must run before instance is
 * used, and needs a _Globals object to sit under.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Sends pro shop requests to {scheme}://{golfApi host}/{APIVersion}{path}, with the session
/// cookies when the request uses authorisation.
/// </summary>
public class ProShopRequestHandler : MonoBehaviour
{
	public static ProShopRequestHandler instance { get; private set; }

	public string APIVersion = "v1";

	/// <summary>
	/// Keyed by name, so adding an existing name replaces its value.
	/// </summary>
	private readonly Dictionary<string, string> cookies = new Dictionary<string, string>();

	public static void Init()
	{
		GameObject go = new GameObject("ProShopRequestHandler");
		instance = go.AddComponent<ProShopRequestHandler>();
		instance.transform.parent = GameObject.Find("_Globals").transform;
	}

	public void AddCookie(string name, string value)
	{
		cookies[name] = value;
	}

	public IEnumerator execute(ProShopRequest req)
	{
		string url = string.Format("{0}://{1}/{2}{3}", req.isSecure ? "https" : "http", EnvironmentConfig.instance.golfApi.hostname, APIVersion, req.GetUrlPath());
		Dictionary<string, string> headers = new Dictionary<string, string>();
		if (req.useAuth && cookies.Count > 0)
			headers["Cookie"] = string.Join("; ", cookies.Select(c => c.Key + "=" + c.Value).ToArray());
		WWWWrapper www = WWWFactory.instance.Create(url, req.GetBody(), headers);
		yield return StartCoroutine(www);

		// A request canceled while the reply was awaited is neither parsed nor notified.
		if (req.state == Request.State.Canceled)
			yield break;

		req.ParseResponse(www);
		req.NotifyComplete();
		www.Dispose();
	}

	/// <summary>
	/// The answer to a captcha token from this device: the hex SHA-256 of "token:deviceId".
	/// </summary>
	public static string ProcessCaptchaToken(string token, string deviceId)
	{
		using (SHA256 sha = SHA256.Create())
		{
			byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(token + ":" + deviceId));
			// BitConverter gives upper-case pairs split by hyphens; removing the hyphens and
			// lowering leaves 64 lower-case hex digits.
			return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
		}
	}

	public static string Base64Encode(string text, Encoding encoding)
	{
		return Convert.ToBase64String(encoding.GetBytes(text));
	}
}
