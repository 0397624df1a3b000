/*
 * Calls the call router's FindPlayers method with username, tier, country, state and an
 * online-only flag posted as a form, and stores the parsed PlayerSearchResult in response.
 */
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

public class FindPlayersRequest : CallRouterRequest
{
	public string username;
    public string tier;
    public string country;
    public string stateName;
    public bool onlinePlayersOnly;

    public PlayerSearchResult response;

	public FindPlayersRequest()
	{
	}
	
	public FindPlayersRequest(
		string username, string tier, string country, string stateName,	
		bool onlinePlayersOnly)
	{
		this.username = username;
		this.tier = tier;
		this.country = country;
		this.stateName = stateName;
		this.onlinePlayersOnly = onlinePlayersOnly;
	}
	
	public override string method { get { return "FindPlayers"; } }
	
	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();
		form.AddField("username", EncodeString(username));
		form.AddField("tier", EncodeString(tier));
		form.AddField("country", EncodeString(country));
		form.AddField("state", EncodeString(stateName));
		// bool.ToString gives "True" or "False", so lower-casing sends "true" or "false", unlike
		// the "1"/"0" flags other requests use.
		form.AddField("onlinePlayersOnly", onlinePlayersOnly.ToString().ToLower());
		return form.data;
	}
	
	private string EncodeString(string s)
	{
	    // Null is sent as an empty string, and XML special characters are turned into entities
	    // before WWWForm adds its own form encoding.
	    return StringHelper.EncodeXmlCharacterEntities(s ?? string.Empty);
	}
	
	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		response = ParseCallRouterResponse<PlayerSearchResult>(www);
	}
}
