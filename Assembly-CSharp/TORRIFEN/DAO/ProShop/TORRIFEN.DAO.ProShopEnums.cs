/*
 * Declares the enums for ProShop API errors and results, for shop items (category, currency,
 * filter, rental, sort, subtype and type), and for country club joining, devices, platforms,
 * promotions, snacks and Jallevia game modes. Most enums here count up from 0 with no
 * initializers, so each member's number is its position in the list. Inserting or reordering
 * members changes the numbers of every later member. ItemSubType and ResponseError are the
 * exceptions, with explicit values that leave gaps. Names repeated across enums, such as Ball,
 * Recommended or Distance, carry different numbers in each, so values should be mapped between
 * enums by name, never cast.
 */
namespace TORRIFEN.DAO.ProShop {
    /// <summary>
    /// None is 0 and the default; every other member is numbered by position, so Unknown is 1 and
    /// Unauthorized is 2. Any value kept or exchanged as a number would map to a different name if
    /// a member were inserted before it.
    /// </summary>
    public enum ApiError {
        None = 0,
        Unknown,
        Unauthorized,
        ForgotPw_EmailMissing,
        ForgotPw_EmailInvalid,
        ForgotPw_CaptchMissing,
        ForgotPw_CaptchaInvalid,
        ForgotPw_EmailServerError,
        ForgotPw_UserLoggedIn,
        ForgotPw_UsernameInvalid,
        ForgotPw_UserHasNoEmail,
        Input_GuidInvalid,
        Input_GuidMissing,
        Input_IdMissing,
        PlayerStats_Error,
        ProShop_BrandInvalid,
        ProShop_BrandMissing,
        ProShop_BrandOrCategoryMissing,
        ProShop_CategoryInvalid,
        ProShop_CategoryMissing,
        ProShop_DurationInvalid,
        ProShop_DurationMissing,
        ProShop_DurationNotFound,
        ProShop_EquipError,
        ProShop_FilterInvalid,
        ProShop_GameObjectIdMissing,
        ProShop_GroupItemNotFound,
        ProShop_GroupMissing,
        ProShop_InsufficientCredits,
        ProShop_InventoryNotFound,
        ProShop_ItemCannotBeEmailed,
        ProShop_ItemCannotBeGifted,
        ProShop_ItemCannotBePurchased,
        ProShop_ItemCannotBeRented,
        ProShop_ItemGiftFailed,
        ProShop_ItemIdInvalid,
        ProShop_ItemNotFound,
        ProShop_ItemPurchaseFailed,
        ProShop_ItemRentFailed,
        ProShop_ItemTypeInvalid,
        ProShop_ItemTypeMissing,
        ProShop_ItemsMissing,
        ProShop_LevelUpBoostLevelsFormat,
        ProShop_PlayerAlreadyOwns,
        ProShop_PlayerAlreadyOwnsOrRents,
        ProShop_PlayerLevelInvalid,
        ProShop_PlayerNotFound,
        ProShop_PlayerTierInvalid,
        ProShop_QuantityInvalid,
        ProShop_RecipientAlreadyEquipped,
        ProShop_RecipientAlreadyOwns,
        ProShop_RecipientEmailAlreadyRegistered,
        ProShop_RecipientLevelIncreased,
        ProShop_RecipientLevelIncreasedPrice,
        ProShop_RecipientLevelInvalid,
        ProShop_RecipientMissing,
        ProShop_RecipientTierInvalid,
        ProShop_SettingKeyInvalid,
        ProShop_SettingKeyMissing,
        ProShop_SettingNotFound,
        ProShop_SettingsNotFound,
        ProShop_SortInvalid,
        ProShop_UserNotFound,
        ScoreHistory_Error,
        Signup_CaptchaMissing,
        Signup_CaptchaInvalid,
        Signup_DateOfBirthInvalid,
        Signup_EmailInUse,
        Signup_EmailAndUsernameInUse,
        Signup_EmailInvalid,
        Signup_EmailMissing,
        Signup_EmailServerError,
        Signup_PasswordInvalid,
        Signup_PasswordMissing,
        Signup_ProviderAppInvalid,
        Signup_ProviderAppMissing,
        Signup_ProviderIdInvalidFormat,
        Signup_ProviderIdMissingFormat,
        Signup_ProviderInvalid,
        Signup_ProviderScopeInvalidFormat,
        Signup_ProviderScopeNotFound,
        Signup_ProviderUnlinkedFormat,
        Signup_ProviderTorrifenUserExistsFormat,
        Signup_RequiredFieldsMissing,
        Signup_ServerError,
        Signup_UserLoggedIn,
        Signup_UsernameInUse,
        Signup_UsernameInvalid,
        Signup_UsernameMissing,
        Signup_UsernameServerError,
        Signup_UserNotFound,
        User_NotFound,
        User_ProviderAppInvalid,
        User_ProviderAppMissing,
        User_ProviderIdInvalid,
        User_ProviderIdMissing,
        User_ProviderInvalid,
        User_ProviderTokenInvalid,
        User_ProviderTokenMissing,
        User_ProviderTorrifenUserExistsFormat,
        User_ProviderAppRestricted,
        User_CaptchaInvalid,
        User_EmailMissing,
        User_EmailInUse,
        User_EmailExists,
        TournamentResults_NotFound,
        TournamentResults_ServerError,
        User_CredentialsInvalid,
        User_BannedOrDisabled,
        User_DeviceNotFound,
        User_UpdateFailed,
        Login_IsDeviceUser,
        Login_CredentialsInvalid,
        Login_UserDisabled,
        Upload_RequestEntityTooLarge,
        User_DeviceIdMissing,
        User_CaptchaMissing,
        User_DeviceIdExists,
        Input_IdInvalid,
        CountryClub_TierInvalid,
        CountryClub_NameMissing,
        CountryClub_AlreadyMember,
        CountryClub_NameInvalid,
        CountryClub_CaptchaMissing,
        CountryClub_CaptchaInvalid,
        CountryClub_InsufficientCredits,
        CountryClub_CostServerError,
        CountryClub_CreateError,
        CountryClub_NotMember,
        CountryClub_AccessDenied,
        CountryClub_RecieverMissing,
        CountryClub_RecieverInvalid,
        CountryClub_UserNotFound,
        CountryClub_TransferNotAccepted,
        CountryClub_TransferCancelled,
        CountryClub_TransferPending,
        CountryClub_ClubIdInvalid,
        CountryClub_SettingMissing,
        CountryClub_SettingInvalid,
        CountryClub_TitleMissing,
        Upload_MissingFile,
        Upload_LengthRequired,
        Upload_UnsupportedMediaType,
        Upload_SaveFailed,
        Upload_ServerError,
        CCTourney_CourseTypeInvalid,
        CCTourney_MaxFreeTourneys,
        CCTourney_MaxPaidTourneys,
        Throttled,
        ProShop_ItemCannotBeRefilled,
        ProShop_IdListTooLong
    }

    public enum CountryClubLookingForMembers {
        None,
        AutoJoinDisabled,
        AutoJoinEnabled
    }

    public enum Device {
        None,
        Desktop,
        Tablet,
        Phone
    }

    /// <summary>
    /// Numbered by position from None at 0 to Billboards at 23, with Balls at 8.
    /// </summary>
    public enum ItemCategory {
        None,
        Drivers,
        Woods_Hybrids,
        Irons,
        Wedges,
        Putters,
        Bundles,
        ClubSets,
        Balls,
        Avatars,
        Drinks,
        Elite,
        CoinGear,
        Subscriptions,
        Enhancements,
        Passes,
        BallEffects,
        GolfGear,
        PremiumBalls,
        SponsoredBalls,
        Sales,
        Recommended,
        ProShopRecommendedItemSubscriptions,
        Billboards
    }

    public enum ItemCurrency {
        None,
        Credits,
        Coins
    }

    public enum ItemFilter {
        None,
        Available,
        NotAlreadyOwned,
        AvailableAndNotAlreadyOwned
    }

    /// <summary>
    /// The numbers do not follow rental length. Day1 is 0 and the default, Day7 is 1 and Day30 is
    /// 2, but the shortest rental, Hour2, is 3, so sorting by value does not sort by duration.
    /// </summary>
    public enum ItemRentalDuration {
        Day1,
        Day7,
        Day30,
        Hour2
    }

    public enum ItemRentalPromoType {
        None,
        Rental
    }

    /// <summary>
    /// Distance is 9 here but 1 in QuickItemSortOrder, and Recommended is 8 here but 6 there, so
    /// the two enums share names but not values.
    /// </summary>
    public enum ItemSortOrder {
        None,
        All,
        Newest,
        Price,
        PriceDescending,
        Brand,
        LevelDescending,
        Level,
        Recommended,
        Distance,
        MeterSpeed,
        Precision,
        Spin,
        SortOrder
    }

    /// <summary>
    /// Explicit values leave 5, 8 and 9 unnamed. Wedge is 4, Putter 6, ClubSet 7 and Ball 10, and
    /// the members after Ball count up to Pack at 17.
    /// </summary>
    public enum ItemSubType {
        None,
        Driver,
        WoodHybrid,
        IronSet,
        Wedge,
        Putter = 6,
        ClubSet,
        Ball = 10,
        Boost,
        Avatar,
        MeterBoost,
        LevelUpBoost,
        SpeedUpBoost,
        Bag,
        Pack
    }

    /// <summary>
    /// Ball is 3 here, while ItemSubType.Ball is 10 and ItemCategory.Balls is 8. Bag is 7 here and
    /// 16 in ItemSubType.
    /// </summary>
    public enum ItemType {
        None,
        Bundle,
        Club,
        Ball,
        Avatar,
        Snack,
        RealWorld,
        Bag,
        Gear
    }

    public enum Order {
        None,
        Ascending,
        Descending
    }

    public enum Platform {
        None,
        Android,
        Facebook,
        iOS
    }

    public enum PromoType {
        None,
        ProShop_Brand,
        ProShop_Category,
        ProShop_Item,
        QuickPlay,
        Tournament,
        DeepLink,
        Tourneys_Bracket,
        Tourneys_ReadyGo,
        ProShop_ItemById
    }

    public enum QuickItemSortOrder {
        None,
        Distance,
        MeterSpeed,
        Precision,
        Spin,
        Durability,
        Recommended
    }

    /// <summary>
    /// Grouped by thousands: ProShop_ItemEquipped counts to 11001, and ProShop_TransactionDenied
    /// and ProShop_LookupFailed take 12001 and 12002. This type is separate from the Evritix and
    /// SkyTrak ResponseError enums, so a file importing more than one of these namespaces must
    /// qualify the name.
    /// </summary>
    public enum ResponseError {
        None = 0,
        ProShop_Error = 10000,
        ProShop_ItemDisabled = 11000,
        ProShop_ItemEquipped,
        ProShop_TransactionFailed = 12000,
        ProShop_TransactionDenied,
        ProShop_LookupFailed
    }

    /// <summary>
    /// Numbered 0 to 9 by position, so MeterBoost is 2 and SpeedUpBoost 3 here, against 13 and 15
    /// in ItemSubType.
    /// </summary>
    public enum SnackType {
        None,
        Drink,
        MeterBoost,
        SpeedUpBoost,
        LevelUp,
        CountryClubTicket,
        SlowMeter,
        CountryClubCourse,
        PremierMembership,
        GolfBallEffects
    }

    /// <summary>
    /// Numbered by position from 0 to 3, so TopScramble is 3.
    /// </summary>
    public enum JalleViaGameMode {
        /// <summary>
        /// This member is spelled TopGold, not JalleVia; refer to it by that exact name.
        /// </summary>
        TopGold,
        TopPressure,
        TopShot,
        TopScramble
    }
}
