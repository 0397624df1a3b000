/// <summary>
/// Hides BaseCommand.Create so that Create(parent) returns T, forwarding to
/// Create&lt;T&gt;(parent).
/// </summary>
public class TypedBaseCommand<T> : BaseCommand
    where T : BaseCommand {

	public static new T Create(BaseCommand parent)
	{
		return Create<T>(parent);
	}
}
