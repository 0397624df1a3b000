/// <summary>
/// The equipment screen's choices.
/// </summary>
public static class EquipmentOption
{
	/// <summary>
	/// The tabs of the equipment screen, one for each kind of item the bag holds.
	/// </summary>
	public enum OptionType
	{
		Bag,
		Ball,
		Driver,
		IronSet,
		PW,
		Putter,
		Wedge,
		WoodHybrid
	}
}
