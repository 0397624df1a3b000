using System.Collections.Generic;
using TORRIFEN;

/// <summary>
/// State of the logged-in session: the player and the name they logged in with, the game being
/// played, the swing device session, friends, invitations and level-up messages not yet shown.
/// </summary>
public class ClientSession
{
	public static ClientSession instance { get; private set; } = new ClientSession();

	public Player activePlayer;

	public string username;

	public GameSession activeGameSession;

	/// <summary>
	/// The open swing device session; an Id of Guid.Empty means there is none.
	/// </summary>
	public SwingDeviceSession swingDeviceSession { get; set; }

	public List<FriendData> friends = new List<FriendData>();

	public List<FriendData> pendingFriends = new List<FriendData>();

	/// <summary>
	/// Players asked to be friends whose data has not been loaded yet.
	/// </summary>
	public List<string> pendingFriendUserIds = new List<string>();

	public List<string> blockedUserIds = new List<string>();

	public int friendReferralCount;

	public List<CCInvitation> countryClubInvitations = new List<CCInvitation>();

	public List<Invitation> invitations = new List<Invitation>();

	/// <summary>
	/// Levels reached during the session, oldest first, until the level-up screen shows them.
	/// </summary>
	public List<NewLevelMessage> newLevelMessages = new List<NewLevelMessage>();

	/// <summary>
	/// Starts a new, empty session.
	/// </summary>
	public static void Reset()
	{
		instance = new ClientSession();
	}
}
