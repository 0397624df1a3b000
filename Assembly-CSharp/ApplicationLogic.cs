/// <summary>
/// The app's legal pages, as the mobile config names them.
/// </summary>
public static class ApplicationLogic
{
	public static string GetTermsURL()
	{
		return MobileConfigRepository.instance.MobileConfigVars.urlDefs.termsUrl;
	}

	public static string GetPrivacyURL()
	{
		return MobileConfigRepository.instance.MobileConfigVars.urlDefs.privacyUrl;
	}
}
