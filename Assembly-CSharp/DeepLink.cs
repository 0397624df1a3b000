/// <summary>
/// Empty base class; subclasses carry each deep link's parameters.
/// </summary>
public class DeepLink
{
    public DeepLink() { }
}
