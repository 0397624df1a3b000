/// <summary>
/// No session id, unlike JoinJalleviaGameDeepLink; carries nothing.
/// </summary>
public class JoinInvitedJalleviaGameDeepLink : DeepLink {
    public JoinInvitedJalleviaGameDeepLink() {}
}
