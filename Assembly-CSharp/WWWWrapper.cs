using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TORRIFEN.Extensions;

/// <summary>
/// Wraps a WWW so a coroutine can yield on it: MoveNext keeps returning true until the request
/// is done.
/// </summary>
public class WWWWrapper : IEnumerator, IDisposable
{
	private WWW www;

	public WWWWrapper(WWW www)
	{
		this.www = www;
	}

	public object Current
	{
		get { return null; }
	}

	public bool MoveNext()
	{
		return !www.isDone;
	}

	public void Reset()
	{
	}

	public bool isDone
	{
		get { return www.isDone; }
	}

	public string url
	{
		get { return www.url; }
	}

	public string text
	{
		get { return www.text; }
	}

	public string error
	{
		get { return www.error; }
	}

	public Dictionary<string, string> responseHeaders
	{
		get { return www.responseHeaders; }
	}

	/// <summary>
	/// The HTTP status of the reply, or null when no reply came.
	/// </summary>
	public int? httpStatus
	{
		get { return www.GetHttpStatusCode(); }
	}

	public void Dispose()
	{
		www.Dispose();
	}
}
