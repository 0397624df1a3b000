/*
 * Declares the enums for server error codes, event codes, game results, Google purchase results,
 * languages, chat and equip states, Neutron actor, channel and game states, platforms, swing
 * devices and Jallevia actor states. ErrorCode and EventCode matter most by number. They set
 * explicit values at the start of blocks, and the members without an initializer count up by one
 * from the member before them. So gaps between blocks carry no name, and inserting a member inside
 * a block renumbers every later member of that block. The System import is needed only for the
 * Obsolete attributes in EventCode.
 */
using System;

namespace TORRIFEN.DAO.GameServer
{
    /// <summary>
    /// Numbered in declaration order, from None at 0 to Veteran at 5.
    /// </summary>
    public enum CountryClubTitle
    {
        None,
        Recruit,
        Member,
        Director,
        Owner,
        Veteran
    }

    /// <summary>
    /// Declaration order is not numeric order here. For example, UserDisabled (143) is written
    /// before UserIgnored (141) and ActorSessionKicked (133), so Enum.GetValues returns them sorted
    /// by value, not as written. Casting an int that has no name here still gives an ErrorCode;
    /// only Enum.IsDefined tells such a value apart.
    /// </summary>
    public enum ErrorCode
    {
        NeutronUserNotRegistered = 101,
        NeutronWrongPassword = 103,
        SessionExpired = 107,
        AppInstanceTooFewActorSessions = 112,
        ActorSessionExpired = 113,
        UserDisabled = 143,
        UserIgnored = 141,
        ActorSessionKicked = 133,
        FatalUserIdInvalid = 1001,
        /// <summary>
        /// Counts up from FatalUserIdInvalid, so FatalUnexpectedError is 1002 and the run ends with
        /// SoftCurrencyDisabled at 1014.
        /// </summary>
        FatalUnexpectedError,
        FatalNoAvatarMappingsDefined,
        FatalDebugException,
        FatalNoQuickPlayTourneyFound,
        FatalBadTourneyConfiguration,
        FatalChaseConnectionError,
        FatalChaseUnknownError,
        FatalChaseTemporaryIssueError,
        FatalChaseTemporaryGenerelError,
        FatalInvitationItemInvalid,
        FatalNoFacebookTourneyFound,
        FatalZongConnectionError,
        SoftCurrencyDisabled,
        MaxReplaysReached = 1050,
        /// <summary>
        /// TiersMissing is 1051, and this run reaches TourneyMembershipAlreadyOwning at 1069,
        /// leaving 1070 unnamed before GameNameInvalid.
        /// </summary>
        TiersMissing,
        CannotAddTiers,
        TierAlreadyExists,
        PlayerDoesNotExist,
        RoundAlreadyExists,
        TourneyNotEligible,
        NoTourneyMembershipOwning,
        TeeboxDoesNotExist,
        TourneyIdInvalid,
        DateParamsInvalid,
        InvalidOperationGameHalted,
        GameIdInvalid,
        ParameterInvalid,
        ShotIdInvalid,
        ReplayIdInvalid,
        UserNotContactable,
        MailContentNotFound,
        ZipcodeWrongSyntax,
        TourneyMembershipAlreadyOwning,
        GameNameInvalid = 1071,
        InvalidOperation,
        CourseSetupMissing,
        CourseSetupInvalid,
        TourneyWrongStatus,
        NoEmptyFieldsAllowed,
        SlotNumberInvalid,
        NoSavedGameFound,
        GameStateIdInvalid,
        TourneyTypeInvalid,
        GameIdInUse,
        MultiplayerGameNotResumable,
        GuestGameNotResumable,
        PracticeGameNotResumable,
        BillingError,
        NoScorecardFound,
        CsUserIdAlreadyExisting,
        ScoreRangeDoesNotExist,
        RegionCodeInvalid,
        FieldLengthExceeded,
        GameAlreadyResumed,
        PlayerNotActive,
        NoSaveBagAllowedWhileOpenGame,
        ClubNotInInventory,
        DropInvalid,
        GameNameOutdated,
        MatchplayGameFinished,
        LobbyNotReady,
        /// <summary>
        /// Counting from GameNameInvalid at 1071 puts this member at 1099, so the explicit 1100
        /// that follows has no gap. Adding one more member to this run would make it 1100 as well,
        /// which C# accepts without error as a duplicate of UserIdInvalid.
        /// </summary>
        ChallengeAmountOutOfRange,
        UserIdInvalid = 1100,
        UserIdAlreadyExists,
        EmailAlreadyExists,
        EmailInvalid,
        WrongPassword,
        TourneyNoRoundRunning,
        PasswordIncorrect,
        TourneyRoundOver,
        TourneyOver,
        GameFinished,
        CardnumberValidationFailed,
        ChaseFieldError,
        ChaseCreditCardError,
        UserIdIncorrect,
        ChaseUnknownFieldError,
        ChaseCardNumberFieldError,
        ChaseExpirationDateFieldError,
        ChaseVerificationNumberFieldError,
        ChaseNameFieldError,
        ChaseAddressFieldError,
        ChaseZipFieldError,
        ChaseAmountFieldError,
        AllItemsAlreadyOwned,
        EmailSyntaxCheckFailed,
        ChaseProfileNoLongerExists,
        NotEnoughPlayers,
        BagNotValidForTier,
        BagTooFewClubs,
        InvitationPending,
        InvitationAlreadyAccepted,
        BallsNotValidForTier,
        CountryclubAlreadyExists,
        PlayerAlreadyInCountryclub,
        InvitationCancelled,
        PlayerIsOwnerOfCountryclub,
        PlayerIsNotInCountryClub,
        CountryClubTooManyCreditTourneys,
        CountryClubTooManyFreeTourneys,
        PlayerAlreadyHasPowerupEquipped,
        PromotionCodeInvalid,
        NoDateOfBirthDefined,
        PlayerTooYoung,
        DateOfBirthAlreadyDefined,
        LoginProviderMappingAlreadyExists,
        NoLoginProviderMappingFound,
        ProviderIdentifierTooLong,
        PlayerTooOld,
        CountryclubAlreadyFull,
        PlayerNoVip,
        /// <summary>
        /// PlayerNoVip counts to 1148, so 1149 through 1152 have no name before this explicit 1153.
        /// </summary>
        PlayerRecentlyPlayed = 1153,
        NotEnoughCredits = 3000,
        WrongTransaction,
        SetupInvalidOperation,
        AvatarNotOwned,
        AvatarAlreadyOwned,
        RematchForMultiplayerGamesOnly,
        OccRepeatMe,
        TourneyFull,
        BadCourseConfiguration,
        GameAlreadyStarted,
        AsidInvalid,
        /// <summary>
        /// AsidInvalid counts to 3010, which leaves 3011 unnamed; this member and TeamDoesNotExist
        /// are pinned at 3012 and 3013.
        /// </summary>
        RentedClubExpired = 3012,
        TeamDoesNotExist = 3013,
        /// <summary>
        /// Restarts after an unnamed 3014, and the run counts up to ChallengeWrongPosition at 3045.
        /// </summary>
        ConcedeTooLate = 3015,
        GameTypeNotAvailableForGuests,
        GiftError,
        TransactionAlreadyFinished,
        TransactionAlreadyFailed,
        WrongAmountOfPlayers,
        ConcedeMaximumReached,
        HoleConceded,
        NoValidTicketSingleplayer,
        NoValidTicketMultiplayer,
        GameTypeOrModeAllowedOnFeeCourses,
        NoGreenFeeNeeded,
        PlayerHasNoGreenFee,
        EogChallengeIdInvalid,
        EogChallengeExpired,
        EogChallengeConsumed,
        NoChallengeSetYet,
        PlayerAlreadyBlocked,
        PlayerIsBlocking,
        PlayerIsAlreadyVip,
        PlayerIsNotVipEligible,
        BagAlreadyOwned,
        BagNotOwned,
        PlayerNotInGame,
        WrongPayoutValue,
        HoleAlreadyFinished,
        HoleNotAllowed,
        ChallengeAlreadyExists,
        ChallengeNotAllowed,
        HioChallengeRestricted,
        ChallengeWrongPosition,
        NoClashFound = 3058,
        /// <summary>
        /// ClashClosed follows as 3062, so 3059, 3060 and 3063 carry no name.
        /// </summary>
        NoClashExistsForEventId = 3061,
        ClashClosed,
        NoClashExists = 3064,
        NotEnoughCoins = 3083,
        /// <summary>
        /// JalleviaGameNotFound takes 3089.
        /// </summary>
        JalleviaPlayerDisconnected = 3088,
        JalleviaGameNotFound,
        PlayerSwingDeviceSessionNotValid = 3126
    }

    /// <summary>
    /// Activate through Join are 0 to 5, and the obsolete Turn, TextMessage and Data are 6 to 8,
    /// with 9 and 11 left unnamed.
    /// </summary>
    public enum EventCode
    {
        Activate,
        Deactivate,
        Quit,
        End,
        Start,
        Join,
        /// <summary>
        /// Using any of the three obsolete members raises a compiler warning carrying the text
        /// "deprecated", but the members and their values remain usable.
        /// </summary>
        [Obsolete("deprecated")]
        Turn,
        [Obsolete("deprecated")]
        TextMessage,
        [Obsolete("deprecated")]
        Data,
        Kicked = 10,
        /// <summary>
        /// Buddy and ReservedSlots follow as 13 and 14.
        /// </summary>
        PropertyChanged = 12,
        Buddy,
        ReservedSlots,
        Status = 50,
        Invitation = 51,
        Match = 52,
        Poll = 53,
        News = 54,
        Announcement = 55,
        /// <summary>
        /// Value 56 is skipped, so Presence does not directly follow Announcement.
        /// </summary>
        Presence = 57,
        InvitationCanceled = 58,
        /// <summary>
        /// RegisterResponse and Renamed follow as 71 and 72.
        /// </summary>
        LoginResponse = 70,
        RegisterResponse,
        Renamed,
        /// <summary>
        /// Counts up to DropResponse at 114, which meets Welcome's explicit 115 without a gap; 116
        /// is unnamed.
        /// </summary>
        GameSetup = 101,
        ShotHitBall,
        ShotLoadComplete,
        ShotStart,
        FirstTurn,
        GameEnd,
        ShotLoadTimeout,
        HitBallTimeout,
        InventoryChanged,
        EquippedBallSetChanged,
        ResumableGame,
        MultiplayerResume,
        DropRequest,
        DropResponse,
        Welcome = 115,
        /// <summary>
        /// ProposeResponse is 118, and the run ends with ShotGimme at 137, so 138 is unnamed.
        /// </summary>
        Propose = 117,
        ProposeResponse,
        CreditBalanceChanged,
        NewUrgentMessage,
        HoleConceded,
        PuttConceded,
        NewLevel,
        CountryClubInvitation,
        ObjectiveCompleted,
        PowerUpChanged,
        UserInfoChanged,
        PlayerOutOfGame,
        SkinsChallengeAccepted,
        SkinsChallengeSet,
        PickedUpBall,
        BlitzChallengeAccepted,
        BlitzChallengeSet,
        OnlineMessage,
        NewTier,
        AppStorePurchase,
        ShotGimme,
        /// <summary>
        /// BattleClosed, BattleActive and ClashEventClosed take 140 to 142, AmazonPurchase restarts
        /// at 144 after an unnamed 143, and 146 is unnamed before HeadToHeadChallenge.
        /// </summary>
        GooglePlayPurchase = 139,
        BattleClosed,
        BattleActive,
        ClashEventClosed,
        AmazonPurchase = 144,
        CoinBalanceChanged,
        HeadToHeadChallenge = 147,
        /// <summary>
        /// Counts up from 150 to BroadcastTeamSelect at 157, which leaves 158 free for
        /// JalleviaGameJoin.
        /// </summary>
        PrivateMessage = 150,
        PublicMessage,
        WhisperMessage,
        BroadcastShotSetup,
        KickedBeforeAccept,
        BroadcastNewLevel,
        BroadcasePowerupChanged,
        BroadcastTeamSelect,
        /// <summary>
        /// JalleviaGameStart follows at 149.
        /// </summary>
        JalleviaGamePending = 148,
        JalleviaGameStart,
        JalleviaGameJoin = 158,
        JalleviaGameEnd,
        /// <summary>
        /// Declared before JalleviaPlayerData, but the explicit values put 161 and 162 in numeric
        /// order regardless of the member order.
        /// </summary>
        JalleviaRejoinGame = 162,
        JalleviaPlayerData = 161,
        JalleviaWaitingForPlayers = 163,
        /// <summary>
        /// Value 164 is skipped, and TournamentHitBallTimeout after this member counts to 166.
        /// </summary>
        JalleviaGameModeratorChanged = 165,
        TournamentHitBallTimeout,
        /// <summary>
        /// Value 167 is skipped. TurfWarEnded is 169, and the two purchase confirmations are 170
        /// and 171.
        /// </summary>
        TurfWarStatusChange = 168,
        TurfWarEnded,
        GearPackPurchaseConfirmation,
        GearItemPurchaseConfirmation,
        /// <summary>
        /// The explicit 172 equals what counting would give, and the list ends with
        /// PlayerConsentRequiresAction at 174.
        /// </summary>
        NewItemInboxItem = 172,
        ItemInboxItemDeleted,
        PlayerConsentRequiresAction
    }

    /// <summary>
    /// Regular is 0 and so the default; the members count up to SecondDisconnect at 7.
    /// </summary>
    public enum GameResultReason
    {
        Regular,
        Drop,
        Forfeit,
        DisconnectMaxReached,
        DisconnectTimeout,
        HitBallTimeouts,
        ShotLoadTimeouts,
        SecondDisconnect
    }

    public enum GearRarity
    {
        Common,
        Rare,
        Epic
    }

    public enum GooglePurchaseStatus
    {
        /// <summary>
        /// Success is 0, so a field never assigned reads as Success.
        /// </summary>
        Success,
        Cancelled,
        AlreadyConsumed,
        AlreadyAwarded,
        InvalidPayload,
        InvalidProduct,
        UnexpectedError,
        /// <summary>
        /// Set apart at 100, which leaves 7 to 99 unnamed after UnexpectedError at 6.
        /// </summary>
        OutdatedReceipt = 100
    }

    public enum LanguageId
    {
        /// <summary>
        /// Declared first but valued 255. The implicit numbering continues from None, so English is
        /// 1 and German is 4, and default(LanguageId) is None, not PigLatin.
        /// </summary>
        PigLatin = 255,
        None = 0,
        English,
        French,
        Spanish,
        German
    }

    public enum MpPlayerChatState
    {
        None,
        Present,
        Exited
    }

    public enum MpPlayerEquipState
    {
        None,
        SettingUp,
        Started,
        Done,
        ReadyToPlay
    }

    public enum NeutronActorState
    {
        None,
        Active,
        Inactive,
        Left,
        Kicked
    }

    public enum NeutronChannel
    {
        /// <summary>
        /// Starts at 1, so 0 and 4 match no member, and a field left at its default holds 0.
        /// </summary>
        ApplicationLongLife = 1,
        ActorShortLife,
        ActorLongLife,
        AppInstance = 5
    }

    /// <summary>
    /// Numbered 0 to 2 on its own, so its values do not line up with NeutronChannel's.
    /// </summary>
    public enum NeutronChannelType
    {
        GlobalShortLife,
        GlobalLongLife,
        InGame
    }

    public enum NeutronGamePool
    {
        Random,
        Skill,
        Named,
        Torrifen
    }

    public enum NeutronGameState
    {
        /// <summary>
        /// Running is 2 and Ended is 3; a default value of 0 names no state.
        /// </summary>
        Setup = 1,
        Running,
        Ended
    }

    /// <summary>
    /// Web is 0 and the default. In the ProShop Platform enum, None takes 0, so Facebook and iOS
    /// are 2 and 3 there rather than 1 and 2.
    /// </summary>
    public enum PlatformId
    {
        Web,
        Facebook,
        iOS,
        Google,
        Amazon,
        OSxAppStore
    }

    public enum SwingDeviceType
    {
        None,
        SkyTrak,
        EvriTix
    }

    public enum JalleviaActorState
    {
        None,
        WaitingToPlay,
        Playing
    }
}
