using TORRIFEN.DAO.GameServer;

/// <summary>
/// Stores the player's language, in which the server then sends its texts.
/// </summary>
public class SetLanguageRequest : NeutronRequest
{
	public LanguageId languageId;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "SetLanguage"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("LanguageId", ((int)languageId).ToString());
	}
}
