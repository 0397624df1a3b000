using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Base of the game server's operations. The reply's root element, response, carries ErrorCode
/// (0 on success) and DebugMessage; a nonzero code fails the request.
/// </summary>
public abstract class NeutronRequest : Request
{
	/// <summary>
	/// Which of the game server's paths takes the operation.
	/// </summary>
	public enum Endpoint
	{
		GameServer,
		ProductRouter,
		GenericRouter
	}

	/// <summary>
	/// Shared part of every reply.
	/// </summary>
	[XmlRoot("response")]
	public class BaseResponse
	{
		[XmlAttribute("ErrorCode")]
		public int errorCode;

		[XmlAttribute("DebugMessage")]
		public string debugMessage;
	}

	public int errorCode;

	/// <summary>
	/// Identifies one sending of the request; a new one is made when it is null.
	/// </summary>
	public string invocationId;

	public abstract Endpoint endpoint { get; }

	public abstract string operationName { get; }

	public virtual void AddRequestParameters(RequestParameters p)
	{
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		BaseResponse response = ParseNeutronResponse<BaseResponse>(www);
		if (response == null)
			return;
		errorCode = response.errorCode;
		if (errorCode != 0)
		{
			state = State.Failed;
			debugMessage = response.debugMessage;
		}
	}

	protected T ParseNeutronResponse<T>(WWWWrapper www)
	{
		return ParseXmlResponse<T>(www);
	}
}
