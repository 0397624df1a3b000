/// <summary>
/// Deep link carrying an actor session id, stored exactly as passed in.
/// </summary>
public class JoinMPGameDeepLink : DeepLink
{
    public string actorSessionId;

    public JoinMPGameDeepLink(string id)
    {
        this.actorSessionId = id;
    }
}
