/*
 * Resolves user-facing text by id. Nearly every public static property is a getter that passes one
 * fixed id to the private GetExpandedString, which forwards it to StringTable.GetExpandedString
 * and returns the result unchanged. The class keeps no fields and caches nothing, so each read
 * does a new lookup and returns whatever the table holds at that moment. The swing-device helpers
 * build ids from the SwingDeviceType enum and pass substitution dictionaries for mismatch
 * messages. The month helpers map a month number to a short name, and full localized month names
 * back to numbers.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds only static members and no fields, so there is no setup, call order or reset to manage.
/// The only shared dependency is StringTable, and the table is searched for each getter's id
/// literal, not for the property's name.
/// </summary>
public class GolfStrings 
{
    #region UseGolfStrings
    /// <summary>
    /// Club-category descriptions. Each getter's id matches its property name. Renaming a property
    /// leaves lookups unchanged as long as the id literal is kept as written.
    /// </summary>
    public static string driverDescription
    {
        get { return GetExpandedString("driverDescription"); }
    }
    public static string hybridDescription
    {
        get { return GetExpandedString("hybridDescription"); }
    }
    public static string woodDescription
    {
        get { return GetExpandedString("woodDescription"); }
    }
    public static string shortIronDescription
    {
        get { return GetExpandedString("shortIronDescription"); }
    }
    public static string middleIronDescription
    {
        get { return GetExpandedString("middleIronDescription"); }
    }
    public static string longIronDescription
    {
        get { return GetExpandedString("longIronDescription"); }
    }
    /// <summary>
    /// The iron headers use their own ids, separate from the iron descriptions. The middle header's
    /// id is midIronHeader, while the description's is middleIronDescription, so the two spellings
    /// are not interchangeable when adding entries.
    /// </summary>
    public static string shortIronHeader
    {
        get { return GetExpandedString("shortIronHeader"); }
    }
    public static string midIronHeader
    {
        get { return GetExpandedString("midIronHeader"); }
    }
    public static string longIronHeader
    {
        get { return GetExpandedString("longIronHeader"); }
    }
    /// <summary>
    /// Descriptions for wedges and the putter, followed by the shot-type descriptions (full, pitch,
    /// punch, chip, flop, putt, spin). Each has a separate id, and this class applies no shared
    /// formatting to them.
    /// </summary>
    public static string wedgesDescription
    {
        get { return GetExpandedString("wedgesDescription"); }
    }
    public static string putterDescription
    {
        get { return GetExpandedString("putterDescription"); }
    }
    public static string fullDescription
    {
        get { return GetExpandedString("fullDescription"); }
    }
    public static string pitchDescription
    {
        get { return GetExpandedString("pitchDescription"); }
    }
    public static string punchDescription
    {
        get { return GetExpandedString("punchDescription"); }
    }
    public static string chipDescription
    {
        get { return GetExpandedString("chipDescription"); }
    }
    public static string flopDescription
    {
        get { return GetExpandedString("flopDescription"); }
    }
    public static string puttDescription
    {
        get { return GetExpandedString("puttDescription"); }
    }
    public static string spinDescription
    {
        get { return GetExpandedString("spinDescription"); }
    }
    /// <summary>
    /// Green-speed labels. Each speed has its own id and property. Nothing here orders or ranks
    /// them, so the caller must map a numeric speed to one of these labels.
    /// </summary>
    public static string greenSpeedExtremelySlow
    {
        get { return GetExpandedString("greenSpeedExtremelySlow"); }
    }
    public static string greenSpeedVerySlow
    {
        get { return GetExpandedString("greenSpeedVerySlow"); }
    }
    public static string greenSpeedSlow
    {
        get { return GetExpandedString("greenSpeedSlow"); }
    }
    public static string greenSpeedStandard
    {
        get { return GetExpandedString("greenSpeedStandard"); }
    }
    public static string greenSpeedFast
    {
        get { return GetExpandedString("greenSpeedFast"); }
    }
    public static string greenSpeedVeryFast
    {
        get { return GetExpandedString("greenSpeedVeryFast"); }
    }
    public static string greenSpeedTourney
    {
        get { return GetExpandedString("greenSpeedTourney"); }
    }
    public static string greenSpeedChamp
    {
        get { return GetExpandedString("greenSpeedChamp"); }
    }
    public static string greenSpeedSuperFast
    {
        get { return GetExpandedString("greenSpeedSuperFast"); }
    }
    public static string greenSpeedTORRIFENIconSpeed
    {
        get { return GetExpandedString("greenSpeedTORRIFENIconSpeed"); }
    }
    public static string greenSpeedExtremelyFast
    {
        get { return GetExpandedString("greenSpeedExtremelyFast"); }
    }
    public static string greenSpeedInsanelyFast
    {
        get { return GetExpandedString("greenSpeedInsanelyFast"); }
    }
    public static string greenSpeedCraziness
    {
        get { return GetExpandedString("greenSpeedCraziness"); }
    }
    /// <summary>
    /// Loading-screen texts. Every access queries the table again, so a caller that needs the same
    /// text repeatedly can keep the returned string instead of rereading the property.
    /// </summary>
    public static string loadingRenderObjects
    {
        get { return GetExpandedString("loadingRenderObjects"); }
    }
    public static string loadingHole
    {
        get { return GetExpandedString("loadingHole"); }
    }
    public static string loadingCourse
    {
        get { return GetExpandedString("loadingCourse"); }
    }
    public static string loadingPhoto
    {
        get { return GetExpandedString("loadingPhoto"); }
    }
    /// <summary>
    /// Tournament entry refusal messages. The id for tournamentCloseForNewEntires is spelled
    /// exactly like the property, and an id edited here must match its table entry letter for
    /// letter.
    /// </summary>
    public static string tournamentCTTHUnderAgeMessage
    {
        get { return GetExpandedString("tournamentCTTHUnderAgeMessage"); }
    }
    public static string tournamentUnderAgeMessage
    {
        get { return GetExpandedString("tournamentUnderAgeMessage"); }
    }
    public static string tournamentClosedMessage
    {
        get { return GetExpandedString("tournamentClosedMessage"); }
    }
    public static string tournamentInvalidCountryMessage
    {
        get { return GetExpandedString("tournamentInvalidCountryMessage"); }
    }
    public static string tournamentCloseForNewEntires
    {
        get { return GetExpandedString("tournamentCloseForNewEntires"); }
    }
    public static string tournamentInvalidTier
    {
        get { return GetExpandedString("tournamentInvalidTier"); }
    }
    public static string tournamentTORRIFENNationMembersOnly
    {
        get { return GetExpandedString("tournamentTORRIFENNationMembersOnly"); }
    }
    /// <summary>
    /// Course-mode labels for front nine, back nine, full and random layouts.
    /// </summary>
    public static string courseModeFrontNineType
    {
        get { return GetExpandedString("courseModeFrontNineType"); }
    }
    public static string courseModeBackNineType
    {
        get { return GetExpandedString("courseModeBackNineType"); }
    }
    public static string courseModeFullType
    {
        get { return GetExpandedString("courseModeFullType"); }
    }
    /// <summary>
    /// This getter's id, courseModeRandom3Type, differs from the property name, so trace this text
    /// by the id, not by the property name.
    /// </summary>
    public static string courseModeRandomType
    {
        get { return GetExpandedString("courseModeRandom3Type"); }
    }
    /// <summary>
    /// General popup and error texts: close button, generic oops, purchase errors, already-sold
    /// items and account status.
    /// </summary>
    public static string panelCloseButtonText
    {
        get { return GetExpandedString("panelCloseButtonText"); }
    }
    public static string oops
    {
        get { return GetExpandedString("oops"); }
    }
    public static string purchaseGenericErrorHeader
    {
        get { return GetExpandedString("purchaseGenericErrorHeader"); }
    }
    public static string purchaseGenericErrorMessage
    {
        get { return GetExpandedString("purchaseGenericErrorMessage"); }
    }
    public static string sellItemAlreadySold
    {
        get { return GetExpandedString("sellItemAlreadySold"); }
    }
    public static string userNotFound
    {
        get { return GetExpandedString("userNotFound"); }
    }
    public static string userDisabled
    {
        get { return GetExpandedString("userDisabled"); }
    }
    /// <summary>
    /// The equipment save failure and the equip and unequip action labels, each with a separate id.
    /// </summary>
    public static string equipmentSaveFailure
    {
        get { return GetExpandedString("equipmentSaveFailure"); }
    }
    public static string equipmentSelectionEquip
    {
        get { return GetExpandedString("equipmentSelectionEquip"); }
    }
    public static string equipmentSelectionUnEquip
    {
        get { return GetExpandedString("equipmentSelectionUnEquip"); }
    }
    /// <summary>
    /// Choices offered when a saved game is found: restart, resume or forfeit.
    /// </summary>
    public static string resumeGameRestart
    {
        get { return GetExpandedString("resumeGameRestart"); }
    }
    public static string resumeGameResume
    {
        get { return GetExpandedString("resumeGameResume"); }
    }
    public static string resumeGameForfeit
    {
        get { return GetExpandedString("resumeGameForfeit"); }
    }
    /// <summary>
    /// This id is dotted and starts with a capital, CreateQuickMpGameCommand.Footer, so it does not
    /// follow the camel-case property name. The literal is passed in exactly that form.
    /// </summary>
    public static string createQuickMpGameCommandFooter
    {
        get { return GetExpandedString("CreateQuickMpGameCommand.Footer"); }
    }
    /// <summary>
    /// Reasons shown when a multiplayer game resumes or ends early. The win, lost and tie outcomes
    /// of the same cause are separate ids, so the caller picks the variant. This class holds no
    /// outcome logic.
    /// </summary>
    public static string ResumeMpGameReasonForfeitTie
    {
        get { return GetExpandedString("ResumeMpGameReasonForfeitTie"); }
    }
    public static string ResumeMpGameReasonForfeitWin
    {
        get { return GetExpandedString("ResumeMpGameReasonForfeitWin"); }
    }
    public static string ResumeMpGameReasonForfeitLost
    {
        get { return GetExpandedString("ResumeMpGameReasonForfeitLost"); }
    }
    public static string ResumeMpGameReasonDisconnectMaxWin
    {
        get { return GetExpandedString("ResumeMpGameReasonDisconnectMaxWin"); }
    }
    public static string ResumeMpGameReasonDisconnectMaxLost
    {
        get { return GetExpandedString("ResumeMpGameReasonDisconnectMaxLost"); }
    }
    public static string ResumeMpGameReasonDisconnectTimeoutTie
    {
        get { return GetExpandedString("ResumeMpGameReasonDisconnectTimeoutTie"); }
    }
    public static string ResumeMpGameReasonDisconnectTimeoutWin
    {
        get { return GetExpandedString("ResumeMpGameReasonDisconnectTimeoutWin"); }
    }
    public static string ResumeMpGameReasonDisconnectTimeoutLost
    {
        get { return GetExpandedString("ResumeMpGameReasonDisconnectTimeoutLost"); }
    }
    /// <summary>
    /// ResumeMpGameReasonHitBallTimeout has a single id with no win, lost or tie variant, unlike
    /// the entries around it.
    /// </summary>
    public static string ResumeMpGameReasonHitBallTimeout
    {
        get { return GetExpandedString("ResumeMpGameReasonHitBallTimeout"); }
    }
    public static string ResumeMpGameReasonShotLoadTimeoutWin
    {
        get { return GetExpandedString("ResumeMpGameReasonShotLoadTimeoutWin"); }
    }
    public static string ResumeMpGameReasonShotLoadTimeoutLost
    {
        get { return GetExpandedString("ResumeMpGameReasonShotLoadTimeoutLost"); }
    }
    public static string ResumeMpGameReasonErrorUnknown
    {
        get { return GetExpandedString("ResumeMpGameReasonErrorUnknown"); }
    }
    public static string ResumeMpGameReasonResumeTimeout
    {
        get { return GetExpandedString("ResumeMpGameReasonResumeTimeout"); }
    }
    public static string ResumeMpGameReasonGameIsOver
    {
        get { return GetExpandedString("ResumeMpGameReasonGameIsOver"); }
    }
    /// <summary>
    /// ResumeMpGameWaitingForPlayer lacks the Reason segment that the ids above carry.
    /// </summary>
    public static string ResumeMpGameWaitingForPlayer
    {
        get { return GetExpandedString("ResumeMpGameWaitingForPlayer"); }
    }
    /// <summary>
    /// Expiry labels, one generic and one for rentals, followed by the scorecard cup label and the
    /// ready-go prompt.
    /// </summary>
    public static string expired
    {
        get { return GetExpandedString("expired"); }
    }
    public static string expiredRental
    {
        get { return GetExpandedString("expiredRental"); }
    }
    public static string scoreCardCup
    {
        get { return GetExpandedString("scoreCardCup"); }
    }
    public static string readyGo
    {
        get { return GetExpandedString("readyGo"); }
    }
    #endregion

    /// <summary>
    /// Builds a new three-element array on every read, in the order gimmeText1, gimmeText2,
    /// gimmeText3, so index 0 holds gimmeText1. Because the array is new each time, a caller may
    /// change its elements without affecting other callers. Each read costs three lookups and an
    /// allocation.
    /// </summary>
    public static string[] gimmeText
    {
        get 
        {
            return new string[]
            {
                GetExpandedString("gimmeText1"),
                GetExpandedString("gimmeText2"),
                GetExpandedString("gimmeText3"),
            };
        }
    }
    
    /// <summary>
    /// The closest-to-the-hole mode name and its challenge variant use separate ids.
    /// </summary>
    public static string closestToTheHole
    {
        get { return GetExpandedString("closestToTheHole"); }
    }

    public static string closestToTheHoleChallenge
    {
        get { return GetExpandedString("closestToTheHoleChallenge"); }
    }
    
    public static string strokePlay
    {
        get { return GetExpandedString("strokePlay"); }
    }

    
    /// <summary>
    /// More resume-game notices, read the same way as the region above.
    /// </summary>
    public static string resumeGameSingleRoundForfeit
    {
        get { return GetExpandedString("resumeGameSingleRoundForfeit"); }
    }

    public static string resumeGameNotATabletSupportedTournament
    {
        get { return GetExpandedString("resumeGameNotATabletSupportedTournament"); }
    }
    
    public static string resumeGameUnevenLies
    {
        get { return GetExpandedString("resumeGameUnevenLies"); }
    }

    /// <summary>
    /// Hole-in-one has two ids, shotResultHoleInOne and shotResultAce. This class does not decide
    /// which one a shot shows.
    /// </summary>
    public static string shotResultHoleInOne
    {
        get { return GetExpandedString("shotResultHoleInOne"); }
    }
    
    public static string shotResultAce
    {
        get { return GetExpandedString("shotResultAce"); }
    }
    
    /// <summary>
    /// Notices that a swing meter type is not supported. The EZ variant has its own id.
    /// </summary>
    public static string ezSwingMeterNotSupportedMessage
    {
        get { return GetExpandedString("ezSwingMeterNotSupportedMessage"); }
    }

    public static string swingMeterNotSupportedMessage
    {
        get { return GetExpandedString("swingMeterNotSupportedMessage"); }
    }

    /// <summary>
    /// Confirmation texts for a cancelled request and for saved equipment, appearance and options.
    /// </summary>
    public static string userCancelledRequest
    {
        get { return GetExpandedString("userCancelledRequest"); }
    }
    
    public static string equipmentSaved
    {
        get { return GetExpandedString("equipmentSaved"); }
    }
    
    public static string appearanceSaved
    {
        get { return GetExpandedString("appearanceSaved"); }
    }
    
    public static string optionsSaved
    {
        get { return GetExpandedString("optionsSaved"); }
    }
    
    /// <summary>
    /// A remaining-hits label. The one-argument lookup passes no count, so any number shown must
    /// come from the caller or from the table text itself.
    /// </summary>
    public static string shotPutterPalHitsLeft
    {
        get { return GetExpandedString("shotPutterPalHitsLeft"); }
    }
    
    /// <summary>
    /// Returns the display name of a swing device. NONE returns string.Empty without a lookup. Any
    /// other value is turned into its enum member name, lower-cased, and used as the id for
    /// StringTable.GetString rather than for the expanding lookup the properties use. For example,
    /// a member named AbcDevice would be looked up as abcdevice. A value outside the declared
    /// members becomes its number as text, such as 7.
    /// </summary>
    public static string GetSwingDeviceString(SwingDeviceType swingDeviceType)
    {
        if (SwingDeviceType.NONE == swingDeviceType)
        {
            return string.Empty; 
        }
        else
        {
            // ToLower uses the current culture's casing rules. The id is rebuilt from the enum
            // name on every call, so renaming an enum member changes the id that is looked up.
            return StringTable.GetString(swingDeviceType.ToString().ToLower());
        }
    }
    
    /// <summary>
    /// Builds the message shown when the device a mode expects differs from the one connected.
    /// Equal values, including both NONE, give string.Empty. Otherwise exactly one of three
    /// branches applies: both set, only expected set, or only actual set. Each branch uses its own
    /// error id and fills in device names through GetSwingDeviceString.
    /// </summary>
    public static string GetSwingDeviceMismatchError(SwingDeviceType expected, SwingDeviceType actual)
    {
        // Both SwingDevices match
        if (expected == actual)
        {
            // Returning here first means the branches below only ever see differing values, so two
            // NONE values never produce error text.
            return string.Empty;
        }
        // Both SwingDevices mismatch
        if ((SwingDeviceType.NONE != expected) && (SwingDeviceType.NONE != actual))
        {
            // Both values are non-NONE here, so neither GetSwingDeviceString call takes its
            // empty-string path.
            string expectedDevice = GetSwingDeviceString(expected);
            string actualDevice = GetSwingDeviceString(actual);
            // The dictionary pairs ExpectedSwingDevice and ActualSwingDevice with the two display
            // names. For an expected device A and an actual device B, the lookup receives A's name
            // under ExpectedSwingDevice and B's under ActualSwingDevice.
            return StringTable.GetExpandedString("error.text.swingdevicemismatch", new Dictionary<string, string>() { { "ExpectedSwingDevice", expectedDevice }, { "ActualSwingDevice", actualDevice}});
        }
        // SwingDevice expected, but none detected
        else if (SwingDeviceType.NONE != expected)
        {
            // Reached only when actual is NONE, so only the expected device is named.
            string expectedDevice = GetSwingDeviceString(expected);
            // Uses the actualnone id with a single SwingDevice key that holds the expected
            // device's name.
            return StringTable.GetExpandedString("error.text.swingdevicemismatch.actualnone", new Dictionary<string, string>() { { "SwingDevice", expectedDevice } });
        }
        // SwingDevice detected, but not required
        else if (SwingDeviceType.NONE != actual)
        {
            // Reached only when expected is NONE and actual is set.
            string actualDevice = GetSwingDeviceString(actual);
            // Uses the expectednone id. The same SwingDevice key as the branch above now holds the
            // actual device's name, so the one key name refers to different devices depending on
            // the id.
            return StringTable.GetExpandedString("error.text.swingdevicemismatch.expectednone", new Dictionary<string, string>() { { "SwingDevice", actualDevice } });
        }
        return string.Empty;

    }

    /// <summary>
    /// The warning shown before cancelling a resume, with title and subtitle as separate ids,
    /// followed by the generic cancel, continue and forfeit button labels.
    /// </summary>
    public static string cancelResumeGameTitleWarning
    {
        get { return GetExpandedString("cancelResumeGameTitleWarning"); }
    }
    
    public static string cancelResumeGameSubTitleWarning
    {
        get { return GetExpandedString("cancelResumeGameSubTitleWarning"); }
    }
    
    public static string cancelTxt
    {
        get { return GetExpandedString("cancelTxt"); }
    }
    
    public static string continueTxt
    {
        get { return GetExpandedString("continueTxt"); }
    }

    public static string forfeitTxt
    {
        get { return GetExpandedString("forfeitTxt"); }
    }

    /// <summary>
    /// Shown when the game-complete sequence cannot be displayed.
    /// </summary>
    public static string unableToDisplayGameCompleteSequence
    {
        get { return GetExpandedString("unableToDisplayGameCompleteSequence"); }
    }

    // Results screen awards
    public static string awardCongratulations  
    {
        // Award texts for the results screen. awardText and award are distinct ids despite their
        // similar names.
        get { return GetExpandedString("awardCongratulations"); }
    }
    public static string awardText  
    {
        get { return GetExpandedString("awardText"); }
    }
    public static string award  
    {
        get { return GetExpandedString("award"); }
    }
    
    // FTE Strings
    public static string fteSetPower  
    {
        // FTE prompts for power, a second shot, letting go, aiming and map taps, followed by
        // camera view labels.
        get { return GetExpandedString("fteSetPower"); }
    }
    public static string fteTrySecondShot
    {
        get { return GetExpandedString("fteTrySecondShot"); }
    }
    public static string fteNowLetGo  
    {
        get { return GetExpandedString("fteNowLetGo"); }
    }
    public static string fteMoveAim  
    {
        get { return GetExpandedString("fteMoveAim"); }
    }
    /// <summary>
    /// The id ftetapMap keeps a lower-case t, matching the property, so its casing differs from
    /// neighbours such as fteMoveAim and fteSetPower.
    /// </summary>
    public static string ftetapMap  
    {
        get { return GetExpandedString("ftetapMap"); }
    }
    public static string zoomView  
    {
        get { return GetExpandedString("zoomView"); }
    }
    public static string reverseView  
    {
        get { return GetExpandedString("reverseView"); }
    }
    public static string avatarView  
    {
        get { return GetExpandedString("avatarView"); }
    }

    // Pro Shop String
    public static string proshopAccessoryQuantity
    {
        // Pro shop item attribute and purchase-state labels, followed by locked with its own id.
        get { return GetExpandedString("proshopAccessoryQuantity"); }
    }
    public static string proshopAccessoryDuration
    {
        get { return GetExpandedString("proshopAccessoryDuration"); }
    }
    public static string proshopBallEffect
    {
        get { return GetExpandedString("proshopBallEffect"); }
    }
    public static string proshopLevelUpBoostRange
    {
        get { return GetExpandedString("proshopLevelUpBoostRange"); }
    }
    public static string proshopOwned
    {
        get { return GetExpandedString("proshopOwned"); }
    }
    public static string proshopBuyNow
    {
        get { return GetExpandedString("proshopBuyNow"); }
    }
    public static string locked
    {
        get { return GetExpandedString("locked"); }
    }    
    
    // Mode Select Strings
    public static string teeOffPractice
    {
        // Mode select labels, plus out-of-balls and out-of-bounds notices that use the same
        // lookup.
        get { return GetExpandedString("teeOffPractice"); }
    }
    public static string teeOffRanked
    {
        get { return GetExpandedString("teeOffRanked"); }
    }
    public static string outOfBalls
    {
        get { return GetExpandedString("outOfBalls"); }
    }
    public static string outOfBounds
    {
        get { return GetExpandedString("outOfBounds"); }
    }
    
    // Hole In One String
    public static string hioChallengeAccepted
    {
        // The hole-in-one challenge properties use ids unrelated to their names: challengeActive
        // for accepted and challengeNotActive for declined.
        get { return GetExpandedString("challengeActive"); }
    }
    public static string hioChallengeDeclined
    {
        get { return GetExpandedString("challengeNotActive"); }
    }
    /// <summary>
    /// The ids for Congratulations and the two challenge outcomes below are all lower case, while
    /// the property names are capitalized.
    /// </summary>
    public static string Congratulations
    {
        get { return GetExpandedString("congratulations"); }
    }

    public static string HoleInOneChallengePayout
    {
        get { return GetExpandedString("holeinonechallengepayout"); }
    }

    public static string HoleInOneChallengeMissed
    {
        get { return GetExpandedString("holeinonechallengemissed"); }
    }

    /// <summary>
    /// The id mulliganText differs from MulliganText only in the case of its first letter.
    /// </summary>
    public static string MulliganText
    {
        get { return GetExpandedString("mulliganText"); }
    }

    // Facebook
    public static string FacebookSystemLoginError  
    {
        // This id is dotted, FacebookLogin.systemLoginError, unlike the camel-case ids around it.
        get { return GetExpandedString("FacebookLogin.systemLoginError"); }
    }
    /// <summary>
    /// Age verification field labels for date of birth, country, state and email. Month, day and
    /// year each have their own id.
    /// </summary>
    public static string AgeVerificationDOBMonth
    {
        get {return GetExpandedString("ageVerificationDOBMonth"); }
    }
    public static string AgeVerificationDOBDay
    {
        get { return GetExpandedString("ageVerificationDOBDay"); }
    }
    public static string AgeVerificationDOBYear
    {
        get { return GetExpandedString("ageVerificationDOBYear"); }
    }
    public static string AgeVerificationCountry
    {
        get {return GetExpandedString("ageVerificationCountry"); }
    }
    public static string AgeVerificationState
    {
        get {return GetExpandedString("ageVerificationState"); }
    }
    public static string AgeVerificationEmail
    {
        get {return GetExpandedString("ageVerificationEmail"); }
    }
    // Country Club Requests UI strings 
    public static string CountryClubAlreadyRequestedMembershipHeader
    {
        // Country club membership request messages, with the header and the error body as separate
        // ids.
        get { return GetExpandedString("CountryClubAlreadyRequestedMembershipHeader"); }
    }
    public static string CountryClubAlreadyRequestedMembershipErrorMessage
    {
        get { return GetExpandedString("CountryClubAlreadyRequestedMembershipErrorMessage"); }
    }
    // Country Club Tournaments strings
    public static string CountryClubCountrySearchAny
    {
        // Country club tournament search and title labels.
        get { return GetExpandedString("CountryClubCountrySearchAny"); }
    }
    public static string CountryClubTournament
    {
        get { return GetExpandedString("CountryClubTournament"); }
    }
    // Experience summary strings
    public static string ExperienceHitBallSummary
    {
        // Experience summary labels, one for each source of experience.
        // ExperienceConsequtiveDaysSummary is spelled the same in the property and the id, so keep
        // the id literal as written.
        get { return GetExpandedString("ExperienceHitBallSummary"); }
    }
    public static string ExperienceHoleInOneSummary
    {
        get { return GetExpandedString("ExperienceHoleInOneSummary"); }
    }
    public static string ExperienceConsequtiveDaysSummary
    {
        get { return GetExpandedString("ExperienceConsequtiveDaysSummary"); }
    }
    public static string ExperienceCompletionSummary
    {
        get { return GetExpandedString("ExperienceCompletionSummary"); }
    }
    public static string ExperienceObjectiveCompletionSummary
    {
        get { return GetExpandedString("ExperienceObjectiveCompletionSummary"); }
    }
    public static string ExperiencePowerUpSummary
    {
        get { return GetExpandedString("ExperiencePowerUpSummary"); }
    }
    public static string ExperienceChallengeBonusSummary
    {
        get { return GetExpandedString("ExperienceChallengeBonusSummary"); }
    }
    public static string ExperiencePromotionBonusSummary
    {
        get { return GetExpandedString("ExperiencePromotionBonusSummary"); }
    }
    // course difficulty strings
    public static string CourseDifficultyEasy
    {
        // Course difficulty labels for easy, moderate and hard.
        get { return GetExpandedString("CourseDifficultyEasy"); }
    }
    public static string CourseDifficultyModerate
    {
        get { return GetExpandedString("CourseDifficultyModerate"); }
    }
    public static string CourseDifficultyHard
    {
        get { return GetExpandedString("CourseDifficultyHard"); }
    }
    // Search Strings
    public static string SearchStringSortBy
    {
        get { return GetExpandedString("SearchStringSortBy"); }
    }
    // Time Strings
    public static string Hours
    {
        // Time units use single-letter ids: h for Hours, m for Minutes and s for Seconds. The
        // property names are full words, so search the table by the letter.
        get { return GetExpandedString("h"); }
    }
    public static string Minutes
    {
        get { return GetExpandedString("m"); }
    }
    public static string Seconds
    {
        get { return GetExpandedString("s"); }
    }
    // Share Score Strings
    public static string ShareScoreMessage
    {
        // Share-score message and golfer-name texts.
        get { return GetExpandedString("ShareScoreMessage"); }
    }
    public static string ShareScoreGolferName
    {
        get { return GetExpandedString("ShareScoreGolferName"); }
    }
    // Contact Friend Score Strings
    public static string ContactFriendMessage
    {
        // Contact-friend texts, with separate country club variants for the message, golfer name
        // and club name.
        get { return GetExpandedString("ContactFriendMessage"); }
    }
    public static string ContactFriendGolferName
    {
        get { return GetExpandedString("ContactFriendGolferName"); }
    }
    public static string ContactFriendCountryClubMessage
    {
        get { return GetExpandedString("ContactFriendCountryClubMessage"); }
    }
    public static string ContactFriendCountryClubGolferName
    {
        get { return GetExpandedString("ContactFriendCountryClubGolferName"); }
    }
    public static string ContactFriendCountryClubName
    {
        get { return GetExpandedString("ContactFriendCountryClubName"); }
    }
    
    // Shot Result Strings
    public static string Excellent
    {
        // Shot result praise labels.
        get { return GetExpandedString("Excellent"); }
    }
    public static string Awesome
    {
        get { return GetExpandedString("Awesome"); }
    }
    public static string Shot
    {
        get { return GetExpandedString("Shot"); }
    }
    
    // Unit type Strings
    public static string IN
    {
        // Unit labels use ids with a unit. prefix and an upper-case suffix, such as unit.YDS for
        // YDS. YD and YDS are separate ids, and NA below has no prefix.
        get { return GetExpandedString("unit.IN"); }
    }
    public static string FT
    {
        get { return GetExpandedString("unit.FT"); }
    }
    public static string YDS
    {
        get { return GetExpandedString("unit.YDS"); }
    }
    public static string YD
    {
        get { return GetExpandedString("unit.YD"); }
    }
    public static string METER
    {
        get { return GetExpandedString("unit.METER"); }
    }
    public static string CM
    {
        get { return GetExpandedString("unit.CM"); }
    }
    public static string KM
    {
        get { return GetExpandedString("unit.KM"); }
    }
    public static string NA
    {
        get { return GetExpandedString("NA"); }
    }
    
    // Popup Strings
    public static string All
    {
        // Popup button and choice labels, including the UseGameCenter prompt.
        get { return GetExpandedString("All"); }
    }
    public static string Yes
    {
        get { return GetExpandedString("Yes"); }
    }
    public static string No
    {
        get { return GetExpandedString("No"); }
    }
    public static string Ok
    {
        get { return GetExpandedString("Ok"); }
    }
    public static string UseGameCenter
    {
        get { return GetExpandedString("UseGameCenter"); }
    }
    
    // Spots Left Strings
    public static string SpotLeft
    {
        // SpotLeft and SpotsLeft are separate singular and plural ids. The caller chooses between
        // them by count.
        get { return GetExpandedString("SpotLeft"); }
    }
    public static string SpotsLeft
    {
        get { return GetExpandedString("SpotsLeft"); }
    }
    
    // Golf item Strings
    public static string DiamondI
    {
        // Golf item labels. DiamondI uses the lower-case id diamondi, and ThreeiPW uses 3iPW, an
        // id that starts with a digit and so cannot be a C# property name.
        get { return GetExpandedString("diamondi"); }
    }
    public static string ThreeiPW
    {
        get { return GetExpandedString("3iPW"); }
    }
    public static string Par
    {
        get { return GetExpandedString("par"); }
    }
    public static string x2
    {
        // x2 and x3 are separate fixed entries, not built from a multiplier value.
        get { return GetExpandedString("x2"); }
    }
    public static string x3
    {
        get { return GetExpandedString("x3"); }
    }
    
    /// <summary>
    /// Spins uses the lower-case id spins.
    /// </summary>
    public static string Spins
    {
        get { return GetExpandedString("spins"); }
    }
    /// <summary>
    /// The id for Scratches is scratchers, not a lower-cased form of the property name, so tracing
    /// this text needs the id.
    /// </summary>
    public static string Scratches
    {
        get { return GetExpandedString("scratchers"); }
    }
    
    // Local Notifications Strings
    public static string LocalNotificationInstallAlertAction
    {
        // Local notification alert action and body, read like every other property.
        get { return GetExpandedString("LocalNotificationInstallAlertAction"); }
    }
    public static string LocalNotificationInstallAlertBody
    {
        get { return GetExpandedString("LocalNotificationInstallAlertBody"); }
    }
    
    /// <summary>
    /// Fallback bracket player names, one for an invalid name and one for an anonymous player, each
    /// with its own id.
    /// </summary>
    public static string InvalidBracketPlayerName
    {
        get { return GetExpandedString("InvalidBracketPlayerName"); }
    }
    public static string AnonymousBracketPlayerName
    {
        get { return GetExpandedString("AnonymousBracketPlayerName"); }
    }
    
    // Round questionaire Strings
    public static string RoundConditions
    {
        // Round questionnaire labels for conditions, single-round play and multi-round play.
        get { return GetExpandedString("RoundConditions"); }
    }
    public static string SingleRoundPlay
    {
        get { return GetExpandedString("SingleRoundPlay"); }
    }
    public static string MultiRoundPlay
    {
        get { return GetExpandedString("MultiRoundPlay"); }
    }
    
    //Payout Method Strings
    public static string BracketPayoutMethod
    {
        // Payout method labels for bracket, leaderboard and sweepstakes.
        get { return GetExpandedString("BracketPayoutMethod"); }
    }
    public static string LeaderboardPayoutMethod
    {
        get { return GetExpandedString("LeaderboardPayoutMethod"); }
    }
    public static string SweepstakesPayoutMethod
    {
        get { return GetExpandedString("SweepstakesPayoutMethod"); }
    }
    
    // Forgot Password Popup Strings
    public static string ForgotPasswordPopupTitle
    {
        // Forgot-password popup texts: title, description, recover action, and missing-email and
        // invalid-email errors, then a separate title and description for the failure popup.
        get { return GetExpandedString("ForgotPasswordPopupTitle"); }
    }
    public static string ForgotPasswordPopupDesc
    {
        get { return GetExpandedString("ForgotPasswordPopupDesc"); }
    }
    public static string ForgotPasswordRecoverPassword
    {
        get { return GetExpandedString("ForgotPasswordRecoverPassword"); }
    }
    public static string ForgotPasswordMissingEmail
    {
        get { return GetExpandedString("ForgotPasswordMissingEmail"); }
    }
    public static string ForgotPasswordInvalidEmail
    {
        get { return GetExpandedString("ForgotPasswordInvalidEmail"); }
    }
    public static string ForgotPasswordFailedPopupTitle
    {
        get { return GetExpandedString("ForgotPasswordFailedPopupTitle"); }
    }
    public static string ForgotPasswordFailedPopupDesc
    {
        get { return GetExpandedString("ForgotPasswordFailedPopupDesc"); }
    }
    // Promo Buy Page Strings
    public static string PromoExpiration
    {
        // Promo buy page labels. The regular, sale and current prices and the savings each have
        // their own id, and no amounts are passed in here.
        get { return GetExpandedString("PromoExpiration"); }
    }
    public static string PromoRegularPrice
    {
        get { return GetExpandedString("PromoRegularPrice"); }
    }
    public static string PromoSalePrice
    {
        get { return GetExpandedString("PromoSalePrice"); }
    }
    public static string PromoCurrentPrice
    {
        get { return GetExpandedString("PromoCurrentPrice"); }
    }
    public static string PromoSavings
    {
        get { return GetExpandedString("PromoSavings"); }
    }
    public static string MoreInfo
    {
        get { return GetExpandedString("MoreInfo"); }
    }
    public static string LessInfo
    {
        get { return GetExpandedString("LessInfo"); }
    }
    public static string NotForSale
    {
        get { return GetExpandedString("NotForSale"); }
    }
    // Bag Selection Page
    public static string JoinAClub
    {
        // Bag selection page labels.
        get { return GetExpandedString("JoinAClub"); }
    }
    public static string CCPasses
    {
        get { return GetExpandedString("CCPasses"); }
    }
    // News & Updates page
    public static string AutoTapMessage
    {
        // News and updates labels. EARN, EARNED and BONUSXP use upper-case ids that match their
        // property names.
        get { return GetExpandedString("AutoTapMessage"); }
    }
    public static string EARN
    {
        get { return GetExpandedString("EARN"); }
    }
    public static string EARNED
    {
        get { return GetExpandedString("EARNED"); }
    } 
    public static string BONUSXP
    {
        get { return GetExpandedString("BONUSXP"); }
    }
    
    public static string MissingItems
    {
        // This id is dotted, EquipmentPanel.MissingItems, and does not match the property name.
        get { return GetExpandedString("EquipmentPanel.MissingItems"); }
    }
    
    public static string panelSaveCloseButtonText
    {
        // A close-button label with its own id, separate from panelCloseButtonText.
        get { return GetExpandedString("panelSaveCloseButtonText"); }
    }
    // Level up
    public static string LevelUpLevel
    {
        // Level-up texts as separate ids. No level number, item list or coin amount is passed
        // here, so any values must come from the caller or the table text.
        get { return GetExpandedString("LevelUpLevel"); }
    }
    public static string LevelUpItemsEndExt
    {
        get { return GetExpandedString("LevelUpItemsEndExt"); }
    }
    public static string LevelUpWonBegExt
    {
        get { return GetExpandedString("LevelUpWonBegExt"); }
    }
    public static string LevelUpWonEndExt
    {
        get { return GetExpandedString("LevelUpWonEndExt"); }
    }
    public static string LevelUpWonCoinsEndExt
    {
        get { return GetExpandedString("LevelUpWonCoinsEndExt"); }
    }
    
    // Results page
    public static string ResultsRanked
    {
        // Results page mode labels. Free uses the dotted id Generic.Free.
        get { return GetExpandedString("ResultsRanked"); }
    }
    public static string ResultsPractice
    {
        get { return GetExpandedString("ResultsPractice"); }
    }
    public static string Free
    {
        get { return GetExpandedString("Generic.Free"); }
    }
    
    // Modes
    public static string Holes18
    {
        // The hole-count ids start with a digit, which no C# identifier may, so the properties put
        // the number last: Holes18 reads 18Holes.
        get { return GetExpandedString("18Holes"); }
    }
    public static string Holes9
    {
        get { return GetExpandedString("9Holes"); }
    }
    public static string Holes3
    {
        get { return GetExpandedString("3Holes"); }
    }
    public static string Prizes
    {
        // Prizes and Sweepstakes use all-capital ids, PRIZES and SWEEPSTAKES, while the properties
        // use mixed case.
        get { return GetExpandedString("PRIZES"); }
    }
    public static string Sweepstakes
    {
        get { return GetExpandedString("SWEEPSTAKES"); }
    }
    public static string TypeMessageHere
    {
        get { return GetExpandedString("TypeMessageHere"); }
    }
    public static string Winner
    {
        get { return GetExpandedString("Winner"); }
    }
    public static string Tie
    {
        get { return GetExpandedString("Tie"); }
    }
    
    /// <summary>
    /// Tournament status messages, one id for each status. Which status applies is decided outside
    /// this class.
    /// </summary>
    public static string TournamentStatusMessageEntered
    {
        get { return GetExpandedString("TournamentStatusMessageEntered"); }
    }
    public static string TournamentStatusMessageNotEntered
    {
        get { return GetExpandedString("TournamentStatusMessageNotEntered"); }
    }
    public static string TournamentStatusMessageNeedsToPlay
    {
        get { return GetExpandedString("TournamentStatusMessageNeedsToPlay"); }
    }
    public static string TournamentStatusMessageNotEnteredReadyToGo
    {
        get { return GetExpandedString("TournamentStatusMessageNotEnteredReadyToGo"); }
    }
    public static string TournamentStatusMessageDisqualified
    {
        get { return GetExpandedString("TournamentStatusMessageDisqualified"); }
    }
    public static string TournamentStatusMessageOver
    {
        get { return GetExpandedString("TournamentStatusMessageOver"); }
    }
    public static string TournamentStatusMessageForfeited  
    {
        get { return GetExpandedString("TournamentStatusMessageForfeited"); }
    }
    public static string TournamentStatusMessageMissedCut  
    {
        get { return GetExpandedString("TournamentStatusMessageMissedCut"); }
    }
    public static string TournamentStatusMessageNeedsToQualify
    {
        get { return GetExpandedString("TournamentStatusMessageNeedsToQualify"); }
    }
    public static string TournamentStatusMessagePlayed
    {
        get { return GetExpandedString("TournamentStatusMessagePlayed"); }
    }
    
    /// <summary>
    /// Friends texts. Singular and plural forms, such as FriendsPlayer and FriendsPlayers, are
    /// separate ids, and the caller chooses by count.
    /// </summary>
    public static string FriendsPlayer
    {
        get { return GetExpandedString("FriendsPlayer"); }
    }
    public static string FriendsPlayers
    {
        get { return GetExpandedString("FriendsPlayers"); }
    }
    public static string FriendsFound
    {
        get { return GetExpandedString("FriendsFound"); }
    }
    public static string FriendsNewRequest
    {
        get { return GetExpandedString("FriendsNewRequest"); }
    }
    public static string FriendsNewRequests
    {
        get { return GetExpandedString("FriendsNewRequests"); }
    }
    public static string FriendsRequestAccepted
    {
        get { return GetExpandedString("FriendsRequestAccepted"); }
    }
    public static string FriendsAreYouSure
    {
        get { return GetExpandedString("FriendsAreYouSure"); }
    }
    public static string FriendsRequestSent
    {
        get { return GetExpandedString("FriendsRequestSent"); }
    }
    public static string FriendsFriend
    {
        get { return GetExpandedString("FriendsFriend"); }
    }
    public static string FriendsFriends
    {
        get { return GetExpandedString("FriendsFriends"); }
    }
    public static string FriendsTitle
    {
        get { return GetExpandedString("FriendsTitle"); }
    }
    /// <summary>
    /// FriendsJalleviaTitle and FriendsCCTitle are separate list titles, each with an id that
    /// matches its name.
    /// </summary>
    public static string FriendsJalleviaTitle
    {
        get { return GetExpandedString("FriendsJalleviaTitle"); }
    }
    public static string FriendsCCTitle
    {
        get { return GetExpandedString("FriendsCCTitle"); }
    }
    
    //Welcome back from ios Loading Strings
    public static string ResumeGameCheckingForSavedGame
    {
        // Progress texts for checking for a saved game. The three properties below cover deleting
        // or resuming a game and fetching tournaments.
        get { return GetExpandedString("ResumeGameCheckingForSavedGame"); }
    }
    //Welcome back from ios Loading Strings
    public static string ResumeGameDeletingGame
    {
        get { return GetExpandedString("ResumeGameDeletingGame"); }
    }
    //Welcome back from ios Loading Strings
    public static string ResumeGameResumingGame
    {
        get { return GetExpandedString("ResumeGameResumingGame"); }
    }
    //Welcome back from ios Loading Strings
    public static string ResumeGameGetTournaments
    {
        get { return GetExpandedString("ResumeGameGetTournaments"); }
    }
    /// <summary>
    /// Multiplayer record labels. MPVersusRecordRatio is text only, and any ratio value is supplied
    /// elsewhere.
    /// </summary>
    public static string MPVersusRecordTitle
    {
        get { return GetExpandedString("MPVersusRecordTitle"); }
    }
    public static string MPVersusRecordRatio
    {
        get { return GetExpandedString("MPVersusRecordRatio"); }
    }
    public static string MPFriendsListUserRecordTitle
    {
        get { return GetExpandedString("MPFriendsListUserRecordTitle"); }
    }
    /// <summary>
    /// Multiplayer entry labels for invitations, quick play and friend play.
    /// </summary>
    public static string Invitations
    {
        get { return GetExpandedString("Invitations"); }
    }
    public static string QuickPlay
    {
        get { return GetExpandedString("QuickPlay"); }
    }
    public static string FriendPlay
    {
        get { return GetExpandedString("FriendPlay"); }
    }
    
    //Swing devices
    public static string SkyTrak
    {
        // Swing device names with the lower-case ids skytrak and evritix. These ids have the form
        // GetSwingDeviceString builds from an enum member name, but these properties read them
        // through the expanding lookup rather than GetString.
        get { return GetExpandedString("skytrak"); }
    }
    public static string Evritix
    {
        get { return GetExpandedString("evritix"); }
    }
    
    //Tiers
    public static string Gold
    {
        // Tier labels with the lower-case ids gold and silver.
        get { return GetExpandedString("gold"); }
    }
    public static string Silver
    {
        get { return GetExpandedString("silver"); }
    }
    
    // Private Methods
    //-----------------------------------------------------------------------
    private static string GetExpandedString(string stringId)
    {
        // The single point where the properties reach StringTable. It calls the one-argument
        // overload, so no property ever supplies substitution values. The swing-device helpers
        // above skip this wrapper and call StringTable directly.
        return StringTable.GetExpandedString(stringId);
    }
    
    /// <summary>
    /// Maps a month number from 1 to 12 to its short-name id, such as 3 to shortMarch. Any other
    /// value, including 0, 13 or a negative number, returns string.Empty without a lookup. A caller
    /// that passes a zero-based month gets the previous month's name, or empty for January.
    /// </summary>
    public static string ShortMonth(int monthNum)
    {
        switch(monthNum)
        {
        case 1:
            return GetExpandedString("shortJanuary");
        case 2:
            return GetExpandedString("shortFebruary");
        case 3:
            return GetExpandedString("shortMarch");
        case 4:
            return GetExpandedString("shortApril");
        case 5:
            return GetExpandedString("shortMay");
        case 6:
            return GetExpandedString("shortJune");
        case 7:
            return GetExpandedString("shortJuly");
        case 8:
            return GetExpandedString("shortAugust");
        case 9:
            return GetExpandedString("shortSeptember");
        case 10:
            return GetExpandedString("shortOctober");
        case 11:
            return GetExpandedString("shortNovember");
        case 12:
            return GetExpandedString("shortDecember");
        // Out-of-range numbers end up here, and the empty result does not show which value was
        // passed.
        default:
            return string.Empty;
        }
    }
    
    /// <summary>
    /// Builds the reverse map from full localized month names to the numbers 1 to 12, so the text
    /// looked up for March maps to 3. Every read builds a new dictionary with twelve lookups, so a
    /// caller that checks many names can keep one instance.
    /// </summary>
    public static Dictionary<string, int> Months
    {
        get
        {
            // The collection initializer calls Add for each pair. If two ids expand to the same
            // text, Add throws ArgumentException, and a null text throws ArgumentNullException.
            // Keys use the default string comparer, so matching is case-sensitive.
            return new Dictionary<string, int>()
            {
                {GetExpandedString("January"), 1},
                {GetExpandedString("February"), 2},
                {GetExpandedString("March"), 3},
                {GetExpandedString("April"), 4},
                {GetExpandedString("May"), 5},
                {GetExpandedString("June"), 6},
                {GetExpandedString("July"), 7},
                {GetExpandedString("August"), 8},
                {GetExpandedString("September"), 9},
                {GetExpandedString("October"), 10},
                {GetExpandedString("November"), 11},
                {GetExpandedString("December"), 12}
            };
        }
    }
}
