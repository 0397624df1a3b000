/*
 * Searches country clubs through an authenticated pro shop request whose filters all travel in the
 * URL query, and stores the parsed CountryClubSearchResult in response. The parameterless
 * constructor leaves the filters at their defaults, to be set through the public fields.
 */
using System.Xml.Serialization;
using TORRIFEN.DAO.CallRouter;

public class FindCountryClubsRequest : ProShopRequest
{
    public string searchString;
    public string country;
    public CountryClubSortType sortType;
    public bool lookingForMembersOnly;
    public int resultCount;
    
    
    public CountryClubSearchResult response;

	public FindCountryClubsRequest()
	{
	}
	
	public FindCountryClubsRequest(string searchString, string country, CountryClubSortType sortType,
	    bool lookingForMembersOnly, int resultCount)
	{
		this.searchString = searchString;
        this.country = country;
        this.sortType = sortType;
        this.lookingForMembersOnly = lookingForMembersOnly;
        this.resultCount = resultCount;
    }
	
	public override string GetUrlPath()
	{
	    // Example: searchString "Pine Hill", country null, membersOnly true and count 20 give
	    // "name=Pine+Hill&country=&sort=<enum name>&membersOnly=1&count=20".
	    return string.Format("/countryclubs/find?name={0}&country={1}&sort={2}&membersOnly={3}&count={4}",
	        EncodeString(searchString), EncodeString(country), sortType.ToString(),
	        lookingForMembersOnly ? "1" : "0", resultCount.ToString() );
    }
	
	private string EncodeString(string s)
	{
		// Null and empty both become an empty parameter rather than being left out of the query.
		if (string.IsNullOrEmpty(s))
		{
			return string.Empty;
		}
		// encode all the invalid characters
		string encoded = System.Uri.EscapeDataString(s);
		// encode spaces as pluses
		return encoded.Replace("%20", "+");
	}

    public override void ParseSuccessResponse(WWWWrapper www)
    {
        base.ParseSuccessResponse(www);
        response = ParseXmlResponse<CountryClubSearchResult>(www);
    }

	public override bool useAuth {
		get {
			return true;
		}
	}
}
