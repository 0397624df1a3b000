/*
 * Fetches one country club's tournament settings from the authenticated pro shop path, sending
 * csClubId and an includeAssets flag as "1" or "0". On success the XML root CCTourneyClubSettings
 * is deserialized into Response, whose fields hold currency, member counts, experience level, the
 * free and paid tourney counts with their limits, and the tee asset list.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using TORRIFEN.DAO.CallRouter;

public class CCGetClubSettingsRequest : ProShopRequest
{
	public bool includeAssets;
	public int csClubId;
	
	public override string GetUrlPath()
	{
        return "/tournament/countryclub/clubsettings";
    }
	
	public override bool useAuth { get { return true; } }
	
	public Response response { get; private set; }

	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();
		form.AddField("includeAssets", includeAssets ? "1" : "0");
		form.AddField("csClubId", csClubId.ToString());
		return form.data;
	}

    public override void ParseSuccessResponse(WWWWrapper www)
    {
        base.ParseSuccessResponse(www);
		// The new Response is replaced at once by the parsed result, so response ends up as
		// whatever ParseXmlResponse returns.
		response = new Response();
		response = ParseXmlResponse<Response>(www);
    }
		
	[XmlRootAttribute("CCTourneyClubSettings")]
	public class Response
	{
		[XmlElementAttribute("CourseBuilderCurrency")]
		public int courseBuilderCurrency;
		
		[XmlElementAttribute("CurrentMemberCount")]
		public int currentMemberCount;
		
		[XmlElementAttribute("ExperienceLevel")]
		public int experienceLevel;
		
		[XmlElementAttribute("FreeTourneys")]
		public int freeTourneys;
		
		[XmlElementAttribute("MaxFreeTourneys")]
		public int maxFreeTourneys;
		
		[XmlElementAttribute("PaidTourneys")]
		public int paidTourneys;
		
		[XmlElementAttribute("MaxPaidTourneys")]
		public int maxPaidTourneys;

		[XmlElementAttribute("MinMemberCountForBrackets")]
		public int minMemberCountForBrackets;

		[XmlArrayAttribute("TeeAssets"), XmlArrayItemAttribute("TeeAssetData")]
		public List<CCAsset> assets;
	}
}
