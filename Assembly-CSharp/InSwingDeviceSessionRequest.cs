using System;

/// <summary>
/// Base of the game server operations that run inside a swing device session: every sending
/// carries the session id and the device type, and error 3126 (PlayerSwingDeviceSessionNotValid)
/// tells the caller to start a new session and send again under its id.
/// </summary>
public abstract class InSwingDeviceSessionRequest : NeutronRequest
{
	private Guid swingDeviceSessionId;
	private readonly TORRIFEN.DAO.GameServer.SwingDeviceType swingDeviceType;

	protected InSwingDeviceSessionRequest(Guid swingDeviceSessionId, TORRIFEN.DAO.GameServer.SwingDeviceType swingDeviceType)
	{
		this.swingDeviceSessionId = swingDeviceSessionId;
		this.swingDeviceType = swingDeviceType;
	}

	/// <summary>
	/// Sends the request under a newly started session from now on.
	/// </summary>
	public void ResetSwingDeviceSessionId(Guid swingDeviceSessionId)
	{
		this.swingDeviceSessionId = swingDeviceSessionId;
	}

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("SwingDeviceSessionId", swingDeviceSessionId.ToString());
		// The device type goes out as its byte value, as StartSwingDeviceSession sends it.
		p.Add("SwingDeviceType", ((byte)swingDeviceType).ToString());
		AddOtherRequestParameters(p);
	}

	/// <summary>
	/// Adds the operation's own parameters after the session's.
	/// </summary>
	protected abstract void AddOtherRequestParameters(RequestParameters p);
}
