using System.Collections.Generic;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// The game-entity family definitions, by family id, that server game entities are read with.
/// </summary>
public static class ServerGameEntityDefCache
{
	private static readonly Dictionary<int, ServerGameEntityFamilyDef> familyDefs = new Dictionary<int, ServerGameEntityFamilyDef>();

	public static void Add(int familyId, ServerGameEntityFamilyDef familyDef)
	{
		familyDefs[familyId] = familyDef;
	}

	/// <summary>
	/// Null for an unknown family.
	/// </summary>
	public static ServerGameEntityFamilyDef GetServerGameEntityFamilyDefById(int familyId)
	{
		ServerGameEntityFamilyDef familyDef;
		familyDefs.TryGetValue(familyId, out familyDef);
		return familyDef;
	}
}
