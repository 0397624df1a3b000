/// <summary>
/// Parameterless deep link; nothing beyond its type is passed on.
/// </summary>
public class NewOptionsDeepLink : DeepLink
{
    public NewOptionsDeepLink() { }
}
