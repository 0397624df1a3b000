using System;
using System.Collections.Generic;
using TORRIFEN.DAO.FifteenMinutes.Proshop;
using TORRIFEN.DAO.GameServer;
using TORRIFEN.DAO.GameServer.Events;

/// <summary>
/// The log-in session: started after the profile loads, ended at log-out. It starts the poll for
/// the game server's events; while it runs it passes the friend, invitation and urgent-message
/// events on, adds each new level to the session's newLevelMessages, and keeps the player's club
/// permissions.
/// </summary>
public static class SessionLogic
{
	private static readonly Dictionary<string, bool> clubPermissions = new Dictionary<string, bool>();

	public static event Action<BuddyItem> OnFriendEvent;

	public static event Action OnUrgentMessage;

	public static bool isSessionStarted { get; private set; }

	/// <summary>
	/// The local player used a country-club pass in the current round.
	/// </summary>
	public static bool UsedCCPass
	{
		get
		{
			PlayerGameSession playerGameSession = ClientSession.instance.activeGameSession == null ? null : GameLogic.LocalMultiplayerSession();
			return playerGameSession != null && playerGameSession.usedCountryClubPass;
		}
	}

	/// <summary>
	/// The pass used in the current round was a super pass: the round offered one.
	/// </summary>
	public static bool UsedCCSuperPass
	{
		get { return UsedCCPass && ClientSession.instance.activeGameSession.isSuperPassAvailable; }
	}

	public static bool HasClubPermissions(string permission)
	{
		bool granted;
		return clubPermissions.TryGetValue(permission, out granted) && granted;
	}

	public static void HandlePermissionsUpdate(GetClubPermissions request)
	{
		foreach (KeyValuePair<string, bool> permission in request.response)
			clubPermissions[permission.Key] = permission.Value;
	}

	public static void HandleLogin(LoginRequest loginRequest)
	{
		ClientSession.Reset();
		ClientSession.instance.username = loginRequest.response.username ?? loginRequest.username;
	}

	public static void StartSession()
	{
		isSessionStarted = true;
		NeutronRequestHandler.instance.onEventReceived -= OnEventReceived;
		NeutronRequestHandler.instance.onEventReceived += OnEventReceived;
		// The poll is made and started on first use, and runs on under _Globals.
		_ = PollGameServerEventsCommand.instance;
	}

	public static void HandleLogout()
	{
		isSessionStarted = false;
		if (NeutronRequestHandler.instance != null)
			NeutronRequestHandler.instance.onEventReceived -= OnEventReceived;
		clubPermissions.Clear();
		PlayerProgression.ClearServerProgression();
		ClientSession.Reset();
	}

	private static void OnEventReceived(BaseEvent ev)
	{
		switch (ev.code)
		{
			case EventCode.Buddy:
				BuddyEvent buddyEvent = (BuddyEvent)ev;
				FriendsLogic.HandleBuddyEvent(buddyEvent);
				RaiseFriendEvent((BuddyOpRequest.Type)buddyEvent.type == BuddyOpRequest.Type.SendRequest ? BuddyItem.Type.Requests : BuddyItem.Type.Friends);
				break;
			case EventCode.Presence:
				FriendsLogic.HandlePresenceEvent((PresenceEvent)ev);
				RaiseFriendEvent(BuddyItem.Type.Friends);
				break;
			case EventCode.Invitation:
			case EventCode.InvitationCanceled:
				InvitationManager.instance.HandleInvitationEvent((InvitationEvent)ev);
				break;
			case EventCode.NewLevel:
				ClientSession.instance.newLevelMessages.Add((NewLevelMessage)ev);
				break;
			case EventCode.NewUrgentMessage:
				if (OnUrgentMessage != null)
					OnUrgentMessage();
				break;
		}
	}

	private static void RaiseFriendEvent(BuddyItem.Type type)
	{
		if (OnFriendEvent == null)
			return;
		BuddyItem buddyItem = new BuddyItem();
		buddyItem.type = type;
		OnFriendEvent(buddyItem);
	}
}
