/*
 * Keeps the friend, pending-friend and blocked-user collections on ClientSession.instance up to
 * date, and answers counts and lookups over them. Local buddy requests go through
 * HandleBuddyOpRequest, which changes the lists at once. Server pushes go through HandleBuddyEvent
 * and HandlePresenceEvent, which edit the same lists. Pending requests live in two stores:
 * pendingFriends holds FriendData objects, and pendingFriendUserIds holds bare ids. The class also
 * builds FriendData from search results and opens the Android share sheet with invite text.
 */
using UnityEngine;
using System.Collections.Generic;

using TORRIFEN.DAO.CallRouter;
using TORRIFEN.DAO.GameServer;
using TORRIFEN.DAO.GameServer.Events;

// manages a player's friend list
public static class FriendsLogic {

  public static int numFriends { get { return ClientSession.instance.friends.Count; } }
  /// <summary>
  /// Adds the sizes of both pending stores. The SendRequest event branch only adds an id that is in
  /// neither store, so that path never counts one user twice.
  /// </summary>
  public static int numPendingFriends { get { return ClientSession.instance.pendingFriends.Count + ClientSession.instance.pendingFriendUserIds.Count; } }
  public static int numOnlineFriends {
    get {
      int onlineFriends = 0;
      var friends = ClientSession.instance.friends;
      foreach (var friend in friends) {
        if (friend.isOnline) {
          onlineFriends++;
        }
      }
      return onlineFriends;
    }
  }
  public static int numOnlineSwingDeviceFriends {
    get {
      int numOnlineSwingDeviceFriends = 0;
      var friends = ClientSession.instance.friends;
      foreach (var friend in friends) {
        // Counts only online friends whose device type equals the current SwingDeviceManager mode.
        if (friend.isOnline && friend.swingDeviceType == SwingDeviceManager.swingDeviceMode) {
          ++numOnlineSwingDeviceFriends;
        }
      }
      return numOnlineSwingDeviceFriends;
    }
  }

  // fields related to friendReferral
  public static int friendReferralCount { get { return ClientSession.instance.friendReferralCount; } }

  public static bool IsFriend(string userId) {
    return (FindByUserId(userId, ClientSession.instance.friends) != null);
  }

  public static bool IsPendingFriend(string userId) {
    return (FindByUserId(userId, ClientSession.instance.pendingFriends) != null);
  }

  public static bool IsPlayerBlocked(string userId) {
    return (ClientSession.instance.blockedUserIds.Contains(userId));
  }

  // returns the friends Friend list sorted case insensitively by username
  public static List<FriendData> GetFriendsSortedByUsername() {
    // Sorts a new list so the session's own friends list keeps its order. The FriendData objects
    // are shared, not copied.
    List<FriendData> l = new List<FriendData>(ClientSession.instance.friends);
    l.Sort(FriendData.CompareByUsername);
    return l;
  }

  /// <summary>
  /// Searches friends first, then pendingFriends. An id held only in pendingFriendUserIds is not
  /// found, so the result is null.
  /// </summary>
  public static FriendData FindFriendData(string userId) {
    FriendData friendData = FindByUserId(userId, ClientSession.instance.friends);
    if (friendData == null) {
      friendData = FindByUserId(userId, ClientSession.instance.pendingFriends);
    }
    return friendData;
  }

  // returns true in case we can fulfill the request and no event is received
  // returns false in case we cannot fulfill the request and wait for the event
  public static bool HandleBuddyOpRequest(BuddyOpRequest request) {
    switch (request.type) {
      case BuddyOpRequest.Type.AcceptRequestAndAdd:
        return HandleAccept(request);
      case BuddyOpRequest.Type.RejectRequest:
        return HandleReject(request);
      case BuddyOpRequest.Type.RemoveBilateral:
        return HandleRemove(request);
      case BuddyOpRequest.Type.SendRequest:
        return HandleSend(request);
    }
    // Any request type not listed returns false.
    return false;
  }

  private static bool HandleAccept(BuddyOpRequest r) {
    var pendingFriendData = FindByUserId(r.userId, ClientSession.instance.pendingFriends);
    var friendData = FindByUserId(r.userId, ClientSession.instance.friends);
    // Moves the pending entry only when the user is pending and not already a friend. It is added
    // to friends before being removed from pendingFriends. In every other case no list changes and
    // the result is false.
    if (pendingFriendData != null && friendData == null) {
      ClientSession.instance.friends.Add(pendingFriendData);
      RemoveByUserId(pendingFriendData.userId, ClientSession.instance.pendingFriends);
      return true;
    }
    return false;
  }
  private static bool HandleReject(BuddyOpRequest r) {
    // The result is whether an entry was actually removed, so rejecting an unknown id returns
    // false.
    return RemoveByUserId(r.userId, ClientSession.instance.pendingFriends);
  }
  private static bool HandleRemove(BuddyOpRequest r) {
    return RemoveByUserId(r.userId, ClientSession.instance.friends);
  }
  private static bool HandleSend(BuddyOpRequest r) {
    // Sending changes no local list and always returns true.
    return true;
  }

  public static void HandleBuddyEvent(BuddyEvent e) {
    // The event type is cast to the request enum. Accept and reject events leave all lists
    // unchanged.
    switch ((BuddyOpRequest.Type)e.type) {
      case BuddyOpRequest.Type.AcceptRequestAndAdd:
        break;
      case BuddyOpRequest.Type.RejectRequest:
        break;
      case BuddyOpRequest.Type.RemoveBilateral:
        // Checks friends, then pendingFriends, then pendingFriendUserIds, and removes the id from
        // the first store that holds it.
        if (IsFriend(e.userId)) {
          RemoveByUserId(e.userId, ClientSession.instance.friends);
        }
        else if (IsPendingFriend(e.userId)) {
          RemoveByUserId(e.userId, ClientSession.instance.pendingFriends);
        }
        else if (ClientSession.instance.pendingFriendUserIds.Contains(e.userId)) {
          ClientSession.instance.pendingFriendUserIds.Remove(e.userId);
        }
        break;
      case BuddyOpRequest.Type.SendRequest:
        // Records the id only when neither pending store has it yet.
        if (!IsPendingFriend(e.userId) && !ClientSession.instance.pendingFriendUserIds.Contains(e.userId)) {
          ClientSession.instance.pendingFriendUserIds.Add(e.userId);
        }
        break;
    }
  }

  public static void HandlePresenceEvent(PresenceEvent e) {
    // Events about the active player are dropped before any lookup.
    if (ClientSession.instance.activePlayer != null &&
      e.userId == ClientSession.instance.activePlayer.UserId) {
      // This event is specifically for the activePlayer.  Discard because we dont need our UI showing a presence for ourselves
      return;
    }
    // Presence updates reach friends and pendingFriends entries. Ids held only in
    // pendingFriendUserIds fall through to the warning.
    FriendData friendData = FindFriendData(e.userId);
    if (friendData != null) {
      friendData.isOnline = e.isOnline;
    }
    else {
      Debug.LogWarning("Received presence event for unknown user: " + e.userId);
    }
  }

  public static List<FriendData> CreateFriends(PlayerSearchData[] playerSearchData) {
    List<FriendData> friends = new List<FriendData>();
    // Produces one FriendData per search entry, in input order.
    foreach (var psd in playerSearchData) {
      friends.Add(CreateFriend(psd));
    }
    return friends;
  }

  /// <summary>
  /// isOnline is true for every player status except Offline.
  /// </summary>
  private static FriendData CreateFriend(PlayerSearchData psd) {
    return new FriendData() {
      averageScore = psd.averageScore,
      countryCode = psd.country,
      experienceLevel = psd.level,
      isOnline = (psd.playerStatus != PlayerStatus.Offline),
      tier = psd.tier,
      userId = psd.userId,
      username = psd.username,
    };
  }

  private static FriendData FindByUserId(string userId, List<FriendData> friends) {
    foreach (var friend in friends) {
      // Returns the first entry whose userId matches by ordinal string equality.
      if (friend.userId == userId) {
        return friend;
      }
    }
    return null;
  }

  private static bool RemoveByUserId(string userId, List<FriendData> friends) {
    int size = friends.Count;
    // The count is read only once. This works because the loop returns right after the single
    // RemoveAt, so only the first match is removed.
    for (int i = 0; i < size; i++) {
      if (friends[i].userId == userId) {
        friends.RemoveAt(i);
        return true;
      }
    }
    return false;
  }

  public static void ShareWithFriends() {
    // A null tracking URL becomes an empty string. The message format gets the URL as argument 0
    // and the username as argument 1.
    string url = MobileConfigRepository.instance.GetTrackingURLById("add_friend") ?? string.Empty;
    string message = System.String.Format(GolfStrings.ContactFriendMessage, url, ClientSession.instance.activePlayer.Username);
    Prime31.EtceteraAndroid.shareWithNativeShareIntent(message, string.Empty, string.Empty, null);
  }

  public static void ShareWithFriendsCountryClub() {
    // The formatted URL text goes to the share call as its second argument. The golfer-name and
    // club-name strings are joined into the first argument.
    string url = System.String.Format(GolfStrings.ContactFriendCountryClubMessage, MobileConfigRepository.instance.GetTrackingURLById("invite_countryclub"));
    string username = System.String.Format(GolfStrings.ContactFriendCountryClubGolferName, ClientSession.instance.activePlayer.Username);
    string countryClub = System.String.Format(GolfStrings.ContactFriendCountryClubName, ClientSession.instance.activePlayer.CountryClub);
    Prime31.EtceteraAndroid.shareWithNativeShareIntent(username + countryClub, url, string.Empty, null);
  }

  public static bool ReferFriendsEnabled() {
    // Reads the flag straight from the loaded mobile config settings on each call.
    return MobileConfigRepository.instance.MobileConfigVars.settings.referFriendEnabled;
  }
}
