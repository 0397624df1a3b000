using TORRIFEN.DAO.GameServer;

/// <summary>
/// A player's equip state as it travels in the actor properties: the state's number.
/// </summary>
public static class MpPlayerEquipStateHelper
{
	public static MpPlayerEquipState Decode(string value)
	{
		return (MpPlayerEquipState)int.Parse(value);
	}

	public static string Encode(MpPlayerEquipState state)
	{
		return ((int)state).ToString();
	}
}
