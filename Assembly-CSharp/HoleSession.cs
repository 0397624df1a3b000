/// <summary>
/// One hole of a round: its definition, the pin used and whether play on it is over.
/// </summary>
public class HoleSession
{
	public HoleDef HoleDef;

	public string PinId;

	public bool IsComplete;

	/// <summary>
	/// An extra hole played to break a tie; it is not one of the round's holes.
	/// </summary>
	public bool IsTieBreakHole;
}
