/// <summary>
/// Deep link whose only data is whether to start with putting, false by default.
/// </summary>
public class PlayFTEDeepLink : DeepLink
{
    public bool startWithPutting;

    public PlayFTEDeepLink(bool putt = false)
    {
        startWithPutting = putt;
    }
}
