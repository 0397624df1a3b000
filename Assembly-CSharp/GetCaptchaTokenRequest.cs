using System;
using System.Xml.Serialization;

/// <summary>
/// Asks the pro shop service for a captcha token for the account name in id; the log-in answers
/// it with ProShopRequestHandler.ProcessCaptchaToken.
/// </summary>
public class GetCaptchaTokenRequest : ProShopRequest
{
	[XmlRoot("captcha")]
	public class Response
	{
		[XmlAttribute("token")]
		public string token;
	}

	public string id { get; set; }

	public string token;

	public override bool useAuth { get { return false; } }

	public override string GetUrlPath()
	{
		return "/captcha/token?id=" + Uri.EscapeDataString(id ?? "");
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		Response response = ParseXmlResponse<Response>(www);
		if (response != null)
			token = response.token;
	}
}
