/*
 * Queries the pro shop's "/gdpr" path over https without auth and with no body, parsing the reply
 * as a BoolResult into response.
 */
using UnityEngine;

public class GDPRRequest : ProShopRequest
{
    public TORRIFEN.DAO.CallRouter.BoolResult response;
    
	public override string GetUrlPath() 
    {
		return string.Format("/gdpr");
    }
	
	public override bool useAuth { get { return false; }}
    public override bool isSecure { get { return true; }}
    public override void ParseSuccessResponse(WWWWrapper www)
    {
		base.ParseSuccessResponse (www);
		response = ParseXmlResponse<TORRIFEN.DAO.CallRouter.BoolResult>(www);
    }
    
     public override byte[] GetBody()
    {
        return null;
     }
}
