/*
 * Defines Evritix call results and subscription states; the zero members are the defaults, and
 * Failed counts to 2.
 */
namespace TORRIFEN.DAO.Evritix {
    public enum ResponseError {
        Unknown = 0,
        Success = 1,
        Failed
    }

    public enum SubscriptionStatus {
        SubscriptionUnknown = 0,
        NoSubscription = 1,
        SubscriptionExpired = 2,
        SubscriptionActive = 3
    }
}
