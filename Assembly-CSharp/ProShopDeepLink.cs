/// <summary>
/// Deep link holding which TopShopCommand start link to open, with Deals as the default.
/// </summary>
public class ProShopDeepLink : DeepLink
{
    public TopShopCommand.TopShopDeepLink startLink;

    public ProShopDeepLink(TopShopCommand.TopShopDeepLink startLink = TopShopCommand.TopShopDeepLink.Deals)
    {
        this.startLink = startLink;
    }
}
