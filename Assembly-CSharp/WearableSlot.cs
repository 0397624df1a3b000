/// <summary>
/// Places on the avatar a wearable goes.
/// </summary>
public enum WearableSlot
{
	Hat,
	Head,
	Torso,
	Arms,
	Pants,
	Legs,
	Feet
}
