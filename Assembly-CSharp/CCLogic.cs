/*
 * Keeps the client's country club state in step with the server and turns club data into values
 * for display. Invitation requests and events add to the list held on the client session, and
 * removal takes one out by code. Each change is announced through OnInvitationsAdded so listeners
 * can refresh. Turf war members read only the first entry of the active player's turf war state,
 * gated first by the mobile config switch and then by the end date. The remaining members map
 * course configs and club event award data to image URLs, icon names, colours and formatted
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRIFEN.DAO.GameServer.Events;

public static class CCLogic
{
    public const float kWinningClubBonus = 0.15f;
    public const float kLosingClubBonus = 0.05f;

    public const int kWinningCoinsBonusAddOn = 2000;
    public const int kLosingCoinsBonusAddOn = 200;

    public const int PURCHASE_COST = 50;

    /// <summary>
    /// Both actions start as empty delegates, so they can be invoked without a null check when
    /// nothing has subscribed.
    /// </summary>
    public static System.Action OnInvitationsAdded = delegate() { };
    public static System.Action OnClubEventExpired = delegate() { };

    /// <summary>
    /// Counts only what is held on the client session, that is, invitations already merged in by
    /// the methods below.
    /// </summary>
    public static int numOfCCInvitations
    {
        get
        {
            return (ClientSession.instance.countryClubInvitations.Count);
        }
    }
    
    /// <summary>
    /// A club id of zero is read as belonging to no club.
    /// </summary>
    public static bool IsInClub()
    {
        return (ClientSession.instance.activePlayer.CsCountryClubId != 0);
    }

    /// <summary>
    /// Only entries of the Invitation type that are not cancelled are kept. The notification fires
    /// whenever any invitation is held afterwards, so it also fires when this response added
    /// nothing but older invitations remain.
    /// </summary>
    public static void UpdateCCInvitations(GetCountryClubInvitationsRequest.Response response)
    {
        // Invitations are appended to the ones already held; one held already is not added again.
        foreach (GetCountryClubInvitationsRequest.Invitation invitation in response.invitations)
        {
            // Always check for cancelled here in case one is cancelled without being sent do to a disconnect after a previous send
            if (!invitation.isCancelled && invitation.type == GetCountryClubInvitationsRequest.Type.Invitation
                && !ClientSession.instance.countryClubInvitations.Exists(held => held.inviteCode == invitation.invitationCode))
            {
                ClientSession.instance.countryClubInvitations.Add(new CCInvitation(invitation));
            }
        }

        if (ClientSession.instance.countryClubInvitations.Count > 0)
        {
            OnInvitationsAdded();
        }
    }

    /// <summary>
    /// Removes the first held invitation with a matching code. An unknown code leaves the list
    /// unchanged and raises nothing.
    /// </summary>
    public static void RemoveCCInvite(Guid inviteId)
    {
        foreach (CCInvitation invite in ClientSession.instance.countryClubInvitations)
        {
            if (invite.inviteCode == inviteId)
            {
                // Returning straight after Remove matters, because continuing the foreach over a
                // list that has just changed would throw on the enumerator's next step. Listeners
                // are told through the same action used for additions.
                ClientSession.instance.countryClubInvitations.Remove(invite);
                OnInvitationsAdded();
                return;
            }
        }
    }

    /// <summary>
    /// A pushed event adds its invitation and notifies at once. A cancelled event is ignored and
    /// does not remove any invitation already held.
    /// </summary>
    public static void HandleCCInvitationEvent(CountryClubInvitationEvent e)
    {
        if (!e.isCancelled)
        {
            ClientSession.instance.countryClubInvitations.Add(new CCInvitation(e));
            OnInvitationsAdded();
        }
    }

    /// <summary>
    /// Membership is checked first, so a player outside a club gets false without the permission
    /// lookup.
    /// </summary>
    public static bool CanInvitePlayers()
    {
        if (!IsInClub())
        {
            return (false);
        }

        return SessionLogic.HasClubPermissions("Invite");
    }

    #region Turf War

    /// <summary>
    /// True only when turf war is switched on in the mobile config, the active player has at least
    /// one turf war entry, and that first entry has no end date or has not yet passed it. The end
    /// date string is parsed with Convert.ToDateTime and compared against DateTime.UtcNow.
    /// </summary>
    public static bool hasTurfWarData
    {
        get
        {
            if (!TurfWarEnabled())
            {
                return false;
            }

            if (ClientSession.instance.activePlayer == null || ClientSession.instance.activePlayer.turfWarState == null || ClientSession.instance.activePlayer.turfWarState.Length == 0)
            {
                return false;
            }

            var turfWarData = ClientSession.instance.activePlayer.turfWarState[0];
            // An empty end date skips the expiry check, so such an entry counts as live.
            if (!String.IsNullOrEmpty(turfWarData.TurfWarEndDate))
            {
                var turfWarEnd = Convert.ToDateTime(ClientSession.instance.activePlayer.turfWarState[0].TurfWarEndDate);
                if (DateTime.UtcNow > turfWarEnd)
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Activation needs live data, no clash event already running, enough passes and the CallToArms
    /// state. For example, 5 passes spent against 5 required in CallToArms gives true, while 4
    /// against 5 gives false.
    /// </summary>
    public static bool canActivateTurfWar
    {
        get
        {
            if (!hasTurfWarData)
            {
                return false;
            }

            var turfWarData = ClientSession.instance.activePlayer.turfWarState[0];

            if (turfWarData.hasActiveClashEvent)
            {
                return false;
            }
            return (turfWarData.PassesSpent >= turfWarData.PassesRequired) && turfWarData.turfWarState == TurfWarData.TurfWarState.CallToArms;
        }
    }

    /// <summary>
    /// Falls back to None whenever hasTurfWarData is false, so callers see None alike for disabled,
    /// missing or expired turf wars.
    /// </summary>
    public static TurfWarData.TurfWarState turfWarState
    {
        get
        {
            if (!hasTurfWarData)
            {
                return TurfWarData.TurfWarState.None;
            }
        
            return ClientSession.instance.activePlayer.turfWarState[0].turfWarState;
        }
    }

    public static bool TurfWarEnabled()
    {
        return MobileConfigRepository.instance.MobileConfigVars.settings.turfWarEnabled;
    }

    /// <summary>
    /// Uses the same gating as hasTurfWarData, then reports the first entry's clash flag.
    /// </summary>
    public static bool hasActiveClashAndTurfState
    {
        get
        {
            if (!hasTurfWarData)
            {
                return false;
            }

            var turfWarData = ClientSession.instance.activePlayer.turfWarState[0];
            return turfWarData.hasActiveClashEvent;
        }
    }

    /// <summary>
    /// Unlike hasTurfWarData, this checks no end date: once the feature is on, any non-empty last
    /// match array counts.
    /// </summary>
    public static bool hasLastMatchTurfWarData
    {
        get
        {
            if (!TurfWarEnabled())
            {
                return false;
            }

            if (ClientSession.instance.activePlayer.turfWarLastMatchState == null ||
                ClientSession.instance.activePlayer.turfWarLastMatchState.Length == 0)
            {
                return false;
            }

            return true;
        }
    }

    #endregion
    #region Tournaments

    /// <summary>
    /// Builds a new list on each read from every value of the enum except Random3.
    /// </summary>
    public static List<StrokePlayEntry.StrokePlayType> AvailableStrokePlayTypesForTournaments
    {
        get
        {
            var types = new List<StrokePlayEntry.StrokePlayType>();
            foreach (var type in EnumConverter.GetValues<StrokePlayEntry.StrokePlayType>())
            {
                if (type == StrokePlayEntry.StrokePlayType.Random3)
                {
                    continue; // we don't support this in tournaments.
                }
                
                types.Add(type);
            }
            return types;
        }
    }

    /// <summary>
    /// Yields an empty string when the course is not found or the chosen section has no config. It
    /// does the same for any type other than Front9, Back9 and Full18.
    /// </summary>
    public static string StrokePlayImageUrl(string courseId, StrokePlayEntry.StrokePlayType type)
    {
        var course = CourseConfig.instance.FindByCourseId(courseId);
        if (course == null)
        {
            return String.Empty;
        }

        switch (type)
        {
            case StrokePlayEntry.StrokePlayType.Front9:
                return course.strokePlay.front9 == null ? String.Empty : course.strokePlay.front9.image;
            case StrokePlayEntry.StrokePlayType.Back9:
                return course.strokePlay.back9 == null ? String.Empty : course.strokePlay.back9.image;
            case StrokePlayEntry.StrokePlayType.Full18:
                return course.strokePlay.full18 == null ? String.Empty : course.strokePlay.full18.image;
        }

        return String.Empty;
    }

    /// <summary>
    /// Returns empty for an unknown course. Otherwise index goes straight into the course's
    /// challenges, so it must lie within that array.
    /// </summary>
    public static string SkillChallengeImageUrl(int index, string courseId)
    {
        var course = CourseConfig.instance.FindByCourseId(courseId);
        if (course == null)
        {
            return String.Empty;
        }

        return course.challenges[index].image;
    }

    public static CourseConfig.Course ConfigFor(CCCourse course)
    {
        return CourseConfig.instance.FindByCourseId(course.code);
    }

    #endregion // Tournaments

    #region Country Club Event Battles
    
	/// <summary>
	/// These are the six ids GetAwardInfo knows how to fill; the icon helpers below also accept
	/// "winner" and "participation".
	/// </summary>
	public static string[] awardIds = new string[] { "LongestHoledShot", "LongestPutt", "TotalDistanceOfPuttsMade", "TotalSandSave", "TotalBoB", "TotalGir"};
	public struct AwardInfoDisplay
	{
		public string name;
		public float value;
		public string valueString;
		public string iconName;
        public string iconColor;
        public bool isSoloAward;
	}

	public static void ClubEventHasExpired()
	{
		OnClubEventExpired();
	}

	/// <summary>
	/// Icon name and colour are filled for any id, but name and value only for the six award ids,
	/// so an unknown id yields a zero value with null name and value string. Only the two
	/// longest-shot awards carry a player name and are marked solo.
	/// </summary>
	public static AwardInfoDisplay GetAwardInfo(GetCCEventBattleInfoRequest.ClubAwardsInfo awardInfo, string awardId)
	{
		AwardInfoDisplay displayInfo = new AwardInfoDisplay();
		displayInfo.iconName = GetAwardIconName(awardId);
		displayInfo.iconColor = GetAwardIconColor(awardId);
		switch (awardId)
		{
			case "LongestHoledShot":
				displayInfo.name = awardInfo.LongestHoledShotPlayerName;
				displayInfo.value = awardInfo.LongestHoledShot;
				// The stored value is divided by 100 before being treated as feet, so 4550 becomes
				// 45.5 feet before unit conversion and rounding.
				displayInfo.valueString = UnitHelper.GetRoundedDistanceAndUnitsFromFeet(displayInfo.value / 100.0f);
                displayInfo.isSoloAward = true;
				break;
			case "LongestPutt":
				displayInfo.name = awardInfo.LongestPuttPlayerName;
				displayInfo.value = awardInfo.LongestPutt;
				displayInfo.valueString = UnitHelper.GetRoundedDistanceAndUnitsFromFeet(displayInfo.value / 100.0f, true);
                displayInfo.isSoloAward = true;
				break;
			case "TotalDistanceOfPuttsMade":
				displayInfo.value = awardInfo.TotalDistanceOfPuttsMade;
				displayInfo.valueString = UnitHelper.GetRoundedDistanceAndUnitsFromFeet(displayInfo.value / 100.0f, true);
				break;
			case "TotalSandSave":
				// Sand save rate is saves over all sand attempts: 3 saved and 1 missed gives 0.75,
				// which format P0 shows as a whole percentage of 75. Zero holes or zero attempts
				// give 0 instead of a division by zero.
				float sandShotTotal = awardInfo.TotalSandSave + awardInfo.TotalSandSaveMissed;
				displayInfo.value = (awardInfo.NumOfHoles == 0 || sandShotTotal == 0) ? 0.0f : (awardInfo.TotalSandSave/sandShotTotal);
				displayInfo.valueString = displayInfo.value.ToString("P0");
				break;
			case "TotalBoB":
				// Birdie-or-better rate is per hole played: 4 over 18 holes gives about 0.222,
				// shown by P0 as 22 percent.
				displayInfo.value = (awardInfo.NumOfHoles == 0) ? 0.0f : ((float)awardInfo.TotalBirdieOrBetter / (float)awardInfo.NumOfHoles);
				displayInfo.valueString = displayInfo.value.ToString("P0");
				break;
			case "TotalGir":
				displayInfo.value = (awardInfo.NumOfHoles == 0) ? 0.0f : ((float)awardInfo.TotalGir / (float)awardInfo.NumOfHoles);
				displayInfo.valueString = displayInfo.value.ToString("P0");
				break;
		}
		return (displayInfo);
	}

	public static string GetAwardIconName(string awardId)
	{
		switch (awardId)
		{
			case "LongestHoledShot":
				return ("cc_award_holed_approached_icon");
			case "LongestPutt":
				return ("cc_award_longest_putt_icon");		
            case "TotalDistanceOfPuttsMade":
                return ("cc_award_total_distance_putt_icon");
			case "TotalSandSave":
				return ("cc_award_sand_saves_icon");		
			case "TotalBoB":
				return ("cc_award_birdie_icon");		
			case "TotalGir":
				return ("cc_award_green_in_regulation_icon");
            case "winner":
                return ("cc_award_winner_icon");
            case "participation":
                return ("cc_award_participation_icon");
		}
		return string.Empty;
	}

	/// <summary>
	/// Colours come back as six hex digits without a leading '#'. An unknown id gives an empty
	/// string, as the icon name lookup above also does.
	/// </summary>
	public static string GetAwardIconColor(string awardId)
	{
		switch (awardId)
		{
			case "LongestHoledShot":
				return ("1D7A2B");
			case "LongestPutt":
				return ("962BB0");		
            case "TotalDistanceOfPuttsMade":
                return ("C9125B");
			case "TotalSandSave":
				return ("A36E00");		
			case "TotalBoB":
				return ("0093A3");		
			case "TotalGir":
				return ("549900");
            case "winner":
                return ("FF0000");       
            case "participation":
                return ("1F5EFF");
		}
		return string.Empty;
	}
	
	/// <summary>
	/// The string table key is the id with a "clashAward." prefix, for example
	/// "clashAward.TotalGir".
	/// </summary>
	public static string GetAwardName(string awardId)
	{
		return (StringTable.GetString("clashAward."+awardId));
	}
	
	/// <summary>
	/// A null array gives null, while an array with no match for userId gives an empty array.
	/// Matches keep their original order.
	/// </summary>
	public static GetCCBattleResultsRequest.AwardDetails[] FindAwardsForPlayer(string userId, GetCCBattleResultsRequest.AwardDetails[] awards)
	{
		if (awards == null)
			return (null);
		
		List<GetCCBattleResultsRequest.AwardDetails> awardList = new List<GetCCBattleResultsRequest.AwardDetails>();
		foreach (GetCCBattleResultsRequest.AwardDetails awardDetails in awards)
		{
			if (awardDetails.Player == userId)
			{
				awardList.Add(awardDetails);
			}
		}
		return (awardList.ToArray());
	}

	#endregion // Country Club Event Battles
}
