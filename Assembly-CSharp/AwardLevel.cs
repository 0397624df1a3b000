/// <summary>
/// Levels an award is earned at.
/// </summary>
public enum AwardLevel
{
	None,
	Bronze,
	Silver,
	Gold,
	Platinum
}
