/*
 * Plain data about one friend, plus a comparer for sorting by username.
 */
using System;

public class FriendData {
    public bool isOnline;
    public decimal? averageScore;
    public string countryCode;
    public int experienceLevel;
    public Tier tier;
    public string userId;
    public string username;

    public int CsUserId;
    public string ccInviteId;
	public bool customAvatar;
    public string avatarProfile;
    public int CsCountryClubId;
    public SwingDeviceType swingDeviceType;
    public bool hallOfFame;

    /// <summary>
    /// string.CompareTo compares using the current culture. The comparer fits
    /// List.Sort(Comparison), but a null username on a throws.
    /// </summary>
    public static int CompareByUsername(FriendData a, FriendData b) {
        return a.username.CompareTo(b.username);
    }
}
