/*
 * Builds a call router request whose form carries the club id and the active player's user id,
 * then parses the SOAP reply into CountryClubSettingsResult. GetCountryClubData gives callers the
 * first entry of the CountryClubs array, or null when parsing produced nothing or the array is
 * empty. Each permission comes back as a raw string and is not interpreted here.
 */
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

/// <summary>
/// Fetches the logged-in player's permissions in one club through the call router method
/// GetCountryClubInfo.
/// </summary>
public class CCGetSettingsRequest : CallRouterRequest
{
    /// <summary>
    /// Stays null until a response is parsed, and is null after a SOAP fault or XML error because
    /// ParseCallRouterResponse returns null then.
    /// </summary>
    public CountryClubSettingsResult response;
	
	private int csClubId;
	
	public CCGetSettingsRequest(int csClubId)
	{
		this.csClubId = csClubId;
	}
	
	public override string method
	{
	    get{ return "GetCountryClubInfo"; }
	}
	
	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		response = ParseCallRouterResponse<CountryClubSettingsResult>(www);
		
	}

	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();
		form.AddField("csClubId", csClubId.ToString());
		// With no active player the user id is sent as "0" rather than leaving the field out.
		form.AddField("csUserId", ClientSession.instance.activePlayer == null ? "0" : ClientSession.instance.activePlayer.CsUserId.ToString());
		return form.data;
	}
	
    public CountryClubSettings GetCountryClubData()
    {
        if(response != null && response.clubSettings != null &&
           response.clubSettings.Length > 0 )
        {
            // Only the first club in the array is used; any further entries are ignored.
            return response.clubSettings[0];
        }
        return null;
    }
	
	public class CountryClubSettingsResult : TORRIFEN.DAO.CallRouter.Result
	{
	    [XmlArrayAttribute("CountryClubs"), XmlArrayItemAttribute("CountryClubData")]
	    public CountryClubSettings[] clubSettings;
    }

	
	public class CountryClubSettings
	{
		[XmlElementAttribute("SuperPassPermission")]
		public string superPassPermissions;
		[XmlElementAttribute("MessagePermission")]
		public string messagePermissions;
		[XmlElementAttribute("EmailPermission")]
		public string emailPermissions;
		[XmlElementAttribute("InvitePermission")]
		public string invitePermissions;                        
		[XmlElementAttribute("ApprovePermission")]
		public string approveyPermissions;
		[XmlElementAttribute("CreateTourneyPermission")]
		public string createTourneyPermissions;
		[XmlElementAttribute("ManageCoursesPermission")]
		public string manageCoursesPermission;
		[XmlElementAttribute("PublishCoursesPermission")]
		public string publishCoursesPermission;
	}	
}
