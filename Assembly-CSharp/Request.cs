using System;
using UnityEngine;

/// <summary>
/// Base of every request to a server. A handler sends it, hands the reply to ParseResponse and
/// then calls NotifyComplete; state tells how it ended.
/// </summary>
public abstract class Request
{
	public enum State
	{
		Pending,
		Successful,
		Failed,
		Canceled
	}

	/// <summary>
	/// Why a request failed before its reply could be read: no reply at all (NetworkError), or a
	/// reply with an HTTP error status (RemoteError).
	/// </summary>
	public enum TransportError
	{
		None,
		NetworkError,
		RemoteError
	}

	public State state { get; set; }

	public string debugMessage { get; set; }

	public TransportError transportError;

	/// <summary>
	/// The HTTP status of the reply, when one came.
	/// </summary>
	public int? httpStatus;

	public bool useCookies;

	public bool isComplete { get; private set; }

	public event Action<Request> onComplete;

	/// <summary>
	/// Reads the reply's outcome, then parses it as an error reply when the request failed, or
	/// as a success reply, which may still fail it.
	/// </summary>
	public void ParseResponse(WWWWrapper www)
	{
		ParseResponseInternal(www);
		if (state == State.Failed)
			ParseErrorResponse(www);
		else
			ParseSuccessResponse(www);
	}

	/// <summary>
	/// A transport error fails the request; otherwise it succeeds. Subclasses read more of the
	/// reply here before the success or error parse.
	/// </summary>
	protected virtual void ParseResponseInternal(WWWWrapper www)
	{
		httpStatus = www.httpStatus;
		if (!string.IsNullOrEmpty(www.error))
		{
			transportError = httpStatus.HasValue ? TransportError.RemoteError : TransportError.NetworkError;
			debugMessage = www.error;
			state = State.Failed;
			return;
		}
		transportError = TransportError.None;
		state = State.Successful;
	}

	public virtual void ParseSuccessResponse(WWWWrapper www)
	{
	}

	public virtual void ParseErrorResponse(WWWWrapper www)
	{
	}

	public void NotifyComplete()
	{
		isComplete = true;
		if (onComplete != null)
			onComplete(this);
	}

	/// <summary>
	/// Resets the request so it can be sent again.
	/// </summary>
	public void Reset()
	{
		state = State.Pending;
		isComplete = false;
		transportError = TransportError.None;
		debugMessage = null;
	}

	protected T ParseXmlResponse<T>(WWWWrapper www, string xmlNamespace = null)
	{
		try
		{
			return XmlHelper.ParseXml<T>(www.text, xmlNamespace);
		}
		catch (Exception e)
		{
			OnParseXmlError(e);
			return default(T);
		}
	}

	protected void OnParseXmlError(Exception e)
	{
		Debug.LogWarning(GetType().Name + ": " + e.Message);
		state = State.Failed;
		debugMessage = e.Message;
	}
}
