/// <summary>
/// Deep link choosing a start tab, Inbox by default, and whether to force the display, false by
/// default.
/// </summary>
public class SpinsAndScratchersDeepLink : DeepLink
{
    public enum StartTab 
    {
        Inbox,
        Bonus
    }

    public bool forceDisplay;
    public StartTab tab;

    public SpinsAndScratchersDeepLink(bool force = false, StartTab newTab = StartTab.Inbox)
    {
        this.forceDisplay = force;
        this.tab = newTab;
    }
}
