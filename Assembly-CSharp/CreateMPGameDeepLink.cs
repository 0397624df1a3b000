/// <summary>
/// Holds options for creating a multiplayer game: an exit destination plus either isFTE or
/// playFriends, since each constructor sets only one and leaves the other false.
/// </summary>
public class CreateMPGameDeepLink : DeepLink
{
    public enum ExitLink
    {
        Home,
        PlayMenu,
        TurfWar
    }
    
    public bool playFriends;
    public bool isFTE;
    public ExitLink exitLink;

    public CreateMPGameDeepLink(bool FTE = false, ExitLink link = ExitLink.Home)
    {
        this.exitLink = link;
        this.isFTE = FTE;
    }
    
    public CreateMPGameDeepLink(ExitLink link, bool playFriends)
    {
        this.exitLink = link;
        this.playFriends = playFriends;
    }
}
