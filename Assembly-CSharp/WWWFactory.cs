using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

/// <summary>
/// Provides versions of WWW objects with configuration options.
/// </summary>
public class WWWFactory
{
	public static WWWFactory instance { get; private set; }

	/// <summary>
	/// Must run before instance is used. Each authorization is also handed to the platform
	/// credential store for its host and realm.
	/// </summary>
	public static void Init(WWWFactoryConfig config)
	{
		instance = new WWWFactory(config);

		foreach (var auth in config.authorizations)
		{
			TORRIFENUtilities.SetNSURLCredentials(auth.host, auth.port, auth.protocol, auth.realm, auth.user, auth.password);
		}
	}

	/// <summary>
	/// Complete WWW url with options
	/// </summary>
	/// <param name="url"></param>
	/// <returns></returns>
	public WWWWrapper Create(string url)
	{
		return CreateInternal(url, null, null);
	}

	/// <summary>
	/// Complete WWW url with options
	/// </summary>
	/// <param name="url"></param>
	/// <param name="form"></param>
	/// <returns></returns>
	public WWWWrapper Create(string url, WWWForm form)
	{
		// The form's body is sent together with the form's own headers.
		return CreateInternal(url, form.data, form.headers);
	}

	/// <summary>
	/// Complete WWW url with options
	/// </summary>
	/// <param name="url"></param>
	/// <param name="postData"></param>
	/// <returns></returns>
	public WWWWrapper Create(string url, byte[] postData)
	{
		return CreateInternal(url, postData, null);
	}

	/// <summary>
	/// Complete WWW url with options
	/// </summary>
	/// <param name="url"></param>
	/// <param name="postData"></param>
	/// <param name="headers"></param>
	/// <returns></returns>
	public WWWWrapper Create(string url, byte[] postData, Dictionary<string, string> headers)
	{
		return CreateInternal(url, postData, headers);
	}


	private WWWFactory(WWWFactoryConfig config)
	{
		this.config = config;
	}

	private WWWWrapper CreateInternal(string url, byte[] postData, Dictionary<string, string> headers)
	{
		// Headers are chosen from the original url's host, not the rewritten one.
		var www = new WWW(ResolveUrl(url), postData, GetHeaders(url, headers));
		return new WWWWrapper(www);
	}
	
	/// <summary>
	/// The first matching rewrite wins, so more specific prefixes must come first in config.
	/// </summary>
	private string ResolveUrl(string url)
	{
		foreach (var rewrite in config.rewrites)
		{
			if (MatchPrefix(url, rewrite.oldPrefix, rewrite.ignoreCase))
			{
				return rewrite.newPrefix + url.Substring(rewrite.oldPrefix.Length);
			}
		}
		return url;
	}

	private bool MatchPrefix(string target, string prefix, bool ignoreCase)
	{
		if (ignoreCase)
		{
			return target.ToLower().StartsWith(prefix.ToLower());
		}
		else
		{
			return target.StartsWith(prefix);
		}
	}

	private Dictionary<string, string> GetHeaders(string url, Dictionary<string, string> headers)
	{
		// Headers are copied so the caller's dictionary is never given the auth header.
		try
		{
			var uri = new Uri(url);
			var result = Clone(headers);
			AddAuthHeaders(uri, result);
			
			return result;
		}
		catch (UriFormatException)
		{
			// WWW will handle this, not us.
			return headers;
		}
	}

	/// <summary>
	/// Add throws if the caller already supplied an Authorization header for a host that has
	/// credentials.
	/// </summary>
	private void AddAuthHeaders(Uri uri, Dictionary<string, string> headers)
	{
		string token = GetAuthorizationTokenForHost(uri.Host);
		if (token != null)
		{
			headers.Add(kAuthorizationHeader, token);
		}
	}
	
	/// <summary>
	/// Matches realm against the host name, not the host field. Example: user "a", password "b"
	/// encodes "a:b" as "Basic YTpi".
	/// </summary>
	public string GetAuthorizationTokenForHost(string hostname)
	{
		foreach (var auth in config.authorizations)
		{
			if (auth.realm == hostname)
			{
				var info = string.Format("{0}:{1}", auth.user, auth.password);
				var encodedInfo = Convert.ToBase64String(Encoding.ASCII.GetBytes(info));
				return "Basic " + encodedInfo;
			}
		}
		return null;
	}

	private Dictionary<string, string> Clone(Dictionary<string, string> input)
	{
		return input == null ? new Dictionary<string, string>() : new Dictionary<string, string>(input);
	}

	private const string kAuthorizationHeader = "Authorization";

	private WWWFactoryConfig config;
}
