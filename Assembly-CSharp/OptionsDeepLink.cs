/// <summary>
/// Deep link with no data; its type alone identifies the request.
/// </summary>
public class OptionsDeepLink : DeepLink
{
    public OptionsDeepLink() { }
}   
