using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The message shown for a refused log-in, by the request's server error code or API error.
/// </summary>
[XmlRoot("loginErrorConfig")]
public class LoginErrorConfig
{
	public class ErrorTextInfo
	{
		[XmlAttribute("serverError")]
		public string serverError;

		[XmlAttribute("apiError")]
		public string apiError;

		/// <summary>
		/// The string table id of the message.
		/// </summary>
		[XmlAttribute("text")]
		public string text;
	}

	[XmlElement("error")]
	public ErrorTextInfo[] errors = new ErrorTextInfo[0];

	/// <summary>
	/// The first entry that names the request's error, or the fallback when none does.
	/// </summary>
	public static ErrorTextInfo GetError(Request request, ErrorTextInfo fallback)
	{
		TextAsset textAsset = (TextAsset)TORRIFENResources.Load("Config/loginErrorConfig", typeof(TextAsset));
		LoginErrorConfig config = XmlHelper.ParseXml<LoginErrorConfig>(textAsset.text);
		string serverError = request is NeutronRequest ? ((NeutronRequest)request).errorCode.ToString() : null;
		string apiError = request is ProShopRequest ? ((ProShopRequest)request).apiErrorCode.ToString() : null;
		foreach (ErrorTextInfo info in config.errors)
		{
			if ((info.serverError != null && info.serverError == serverError) || (info.apiError != null && info.apiError == apiError))
				return info;
		}
		return fallback;
	}
}
