/// <summary>
/// Deep link with no data; its type alone identifies the request.
/// </summary>
public class SwingDeviceDeepLink : DeepLink
{
    public SwingDeviceDeepLink() {}
}
