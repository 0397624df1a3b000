using System.Xml.Serialization;
using TORRIFEN.DAO.ProShop;

/// <summary>
/// Base of the pro shop web service's requests: a path under the service's version, a form body
/// (a GET when there is none) and a plain XML reply. A failed reply carries an error element
/// whose code names the ApiError.
/// </summary>
public abstract class ProShopRequest : Request
{
	[XmlRoot("error")]
	public class ErrorResponse
	{
		[XmlAttribute("code")]
		public ApiError code;

		[XmlText]
		public string message;
	}

	public ApiError apiErrorCode;

	public abstract string GetUrlPath();

	/// <summary>
	/// Whether the session cookie is sent.
	/// </summary>
	public virtual bool useAuth { get { return true; } }

	public virtual bool isSecure { get { return true; } }

	public virtual byte[] GetBody() { return null; }

	public override void ParseErrorResponse(WWWWrapper www)
	{
		base.ParseErrorResponse(www);
		if (string.IsNullOrEmpty(www.text))
			return;
		ErrorResponse error = ParseXmlResponse<ErrorResponse>(www);
		if (error == null)
			return;
		apiErrorCode = error.code;
		debugMessage = error.message;
	}
}
