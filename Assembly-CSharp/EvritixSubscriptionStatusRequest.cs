/*
 * Asks the subscription service for a user's subscription state. The body is a UTF-8 JSON object
 * that holds userId under evritix_uid, sent with a JSON content type over HTTPS to the path
 * production. ParseSuccessResponse copies the reply's evritix_uid and subscription_status into a
 * new Response. ParseErrorResponse stores an empty Response, so response is set after either path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TORRIFEN.DAO.Evritix;

public class EvritixSubscriptionStatusRequest : EvritixRequest
{
    public string userId;

    public Response response;

    public EvritixSubscriptionStatusRequest()
    {
    }

    public override string method { get { return "production"; } }
    public override bool isSecure { get { return true; } }

    public override string GetUrlPath() { return method; }
    public override string GetUrlQuery() { return string.Empty; }

    public override Dictionary<string, string> GetHeaders()
    {
        var ret = new Dictionary<string, string>();
        ret.Add("Content-Type", "application/json");
        return ret;
    }

    public override byte[] GetBody()
    {
        var dict = new Dictionary<string, string>();
        // userId must be set before the body is built, because a null userId throws here.
        dict.Add("evritix_uid", userId.ToString());

        return Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(dict));
    }

    public override void ParseSuccessResponse(WWWWrapper www)
    {
        base.ParseSuccessResponse(www);

        response = new Response();

        // A missing evritix_uid leaves evritixUserId null.
        response.evritixUserId = jsonResponse.ContainsKey("evritix_uid") ? jsonResponse["evritix_uid"].ToString() : null;
        // Codes are compared as text, so the number 2 and the string "2" both map to active. A
        // missing key leaves status at its default value, and any other value gives
        // SubscriptionUnknown.
        if (jsonResponse.ContainsKey("subscription_status"))
        {
            switch (jsonResponse["subscription_status"].ToString())
            {
                case "0":
                    response.status = SubscriptionStatus.NoSubscription;
                    break;
                
                    case "1":
                    response.status = SubscriptionStatus.SubscriptionExpired;
                    break;

                case "2":
                    response.status = SubscriptionStatus.SubscriptionActive;
                    break;

                default:
                    response.status = SubscriptionStatus.SubscriptionUnknown;
                    break;
            }
        }
        UnityEngine.Debug.Log("Evritix_Userid      = " + response.evritixUserId);
        UnityEngine.Debug.Log("Subscription Status = " + response.status);
    }

    public override void ParseErrorResponse(WWWWrapper www)
    {
        base.ParseErrorResponse(www);
        response = new Response();
    }

    public class Response
    {
        public string evritixUserId;
        public SubscriptionStatus status;
    }
}
