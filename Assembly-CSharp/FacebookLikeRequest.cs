/*
 * Reports to the game server's "FacebookLike" operation whether the like button was pressed and
 * whether it was shown at initial load and on the scorecard, each as "1" or "0"; success parsing
 * adds nothing beyond the base class.
 */
using UnityEngine;

public class FacebookLikeRequest : NeutronRequest
{
	public bool facebookLikePressed;
	public bool initialLoadFBLikeShown;
	public bool scorecardFBLikeShown;

    public override Endpoint endpoint { get { return Endpoint.GameServer; } }
    public override string operationName { get { return "FacebookLike"; } }

    public override void AddRequestParameters(
        RequestParameters p)
    {
        p.Add("FBLikePressed", facebookLikePressed ? "1" : "0");
        p.Add("InitialLoadFBLikeShown", initialLoadFBLikeShown ? "1" : "0");
        p.Add("ScorecardFBLikeShown", scorecardFBLikeShown ? "1" : "0");
    }

    public override void ParseSuccessResponse(WWWWrapper www)
    {
        base.ParseSuccessResponse(www); 
    }
}
