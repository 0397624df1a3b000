/*
 * Maps SkyTrak result codes with Unknown at -1 and Success at 0, unlike the Evritix enum, where
 * Success is 1.
 */
namespace TORRIFEN.DAO.SkyTrak {
    public enum ResponseError {
        Unknown = -1,
        Success,
        InvalidDeveloperCode,
        SSLDisabled = 443,
        InvalidUsernamePassword = 1000,
        UsernameRequired,
        PasswordRequired,
        InvalidSession = 1015,
        /// <summary>
        /// Shares 1015 with InvalidSession, so the two compare equal, and ToString on 1015 may
        /// return either name.
        /// </summary>
        ResetPassword = 1015,
        InvalidSessionKey = 1018,
        PersmissionDeniedPrivateAccount = 1031,
        PersmissionDenied = 1046,
        ExternalSiteError = 9000
    }
}
