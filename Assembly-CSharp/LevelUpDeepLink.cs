/// <summary>
/// Deep link with no fields; only its type carries meaning.
/// </summary>
public class LevelUpDeepLink : DeepLink
{
    public LevelUpDeepLink() { }
}
