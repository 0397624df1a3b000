/// <summary>
/// Deep link carrying an actor session id, stored exactly as passed in.
/// </summary>
public class JoinJalleviaGameDeepLink : DeepLink {
    public string actorSessionId;

    public JoinJalleviaGameDeepLink(string id) {
        this.actorSessionId = id;
    }
}
