/// <summary>
/// How even the lies of a course are.
/// </summary>
public enum Lies
{
	Even,
	Uneven
}
