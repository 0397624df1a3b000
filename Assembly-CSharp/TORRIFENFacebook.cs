/// <summary>
/// The game's Facebook settings.
/// </summary>
public static class TORRIFENFacebook
{
	/// <summary>
	/// Facebook log-in is offered only when the mobile config turns it on.
	/// </summary>
	public static bool isLoginEnabled
	{
		get { return MobileConfigRepository.instance.MobileConfigVars.facebook.facebookLogin; }
	}
}
