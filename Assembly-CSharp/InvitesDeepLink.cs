/// <summary>
/// Parameterless deep link; nothing beyond its type is passed on.
/// </summary>
public class InvitesDeepLink : DeepLink
{
    public InvitesDeepLink() { }

}
