/*
 * Posts a list of permission names to /countryclub/permissions/check with useAuth and isSecure
 * both true. The XML reply is parsed into a dictionary in response that maps each string to a
 * bool.
 */
namespace TORRIFEN.DAO.FifteenMinutes.Proshop
{
	public class GetClubPermissions : ProShopRequest
	{
		public string[] permissions;

		public SerializableDictionary<string,bool> response = new SerializableDictionary<string, bool>();


		public override string GetUrlPath()
		{
			return "/countryclub/permissions/check";
		}


		public override bool useAuth
		{
			get { return true; }
		}


		public override bool isSecure
		{
			get { return true; }
		}
		
		
		public override byte[] GetBody()
		{
			UnityEngine.WWWForm form = new UnityEngine.WWWForm();
			// The names are joined with commas into one form field, so {"a","b"} becomes "a,b",
			// and an empty array sends an empty value.
			form.AddField("permissions", string.Join(",", permissions));
			
			return form.data;
		}
		
		
		public override void ParseSuccessResponse(WWWWrapper www)
		{
			base.ParseSuccessResponse(www);
			response = ParseXmlResponse<SerializableDictionary<string, bool>>(www, null);
		}
	}
}
