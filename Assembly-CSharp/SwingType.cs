/// <summary>
/// Kinds of swing a shot is played with.
/// </summary>
public enum SwingType
{
	Full,
	Punch,
	Flop,
	Pitch,
	Chip,
	Putt,
	Drive
}
