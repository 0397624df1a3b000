/*
 * Callback signatures for the SponsorPay integration: request errors and responses for
 * brand-engagement and interstitial offers, result and close notices, native exceptions,
 * successful currency responses, and a coin change paired with its transaction id.
 */
namespace SponsorPay
{
    public delegate void BrandEngageRequestErrorReceivedHandler(string message);
    public delegate void BrandEngageRequestResponseReceivedHandler(bool offersAvailable);
    public delegate void BrandEngageResultHandler(string message);
    public delegate void ErrorHandler(RequestError error);
    public delegate void InterstitialRequestErrorReceivedHandler(string message);
    public delegate void InterstitialRequestResponseReceivedHandler(bool offersAvailable);
    public delegate void InterstitialStatusCloseHandler(string closeReason);
    public delegate void InterstitialStatusErrorHandler(string message);
    public delegate void NativeExceptionHandler(string message);
    public delegate void OfferWallResultHandler(string message);
    public delegate void SuccessfulCurrencyResponseReceivedHandler(SuccessfulCurrencyResponse response);
    /// <summary>
    /// deltaOfCoins is a double, so a reported change need not be a whole number.
    /// </summary>
    public delegate void DeltaOfCoinsResponseReceivedHandler(double deltaOfCoins, string transactionId);
}
