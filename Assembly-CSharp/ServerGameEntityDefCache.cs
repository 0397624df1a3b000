using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// The game-entity family definitions, by family id, that server game entities are read with.
/// </summary>
public static class ServerGameEntityDefCache
{
	private static readonly Dictionary<int, ServerGameEntityFamilyDef> familyDefs = new Dictionary<int, ServerGameEntityFamilyDef>();

	/// <summary>
	/// A family as the bundled definitions list it: its id, the full names of its main data type
	/// and its entity type, and its components.
	/// </summary>
	[XmlType("family")]
	public class Family
	{
		[XmlAttribute("id")]
		public int id;

		[XmlAttribute("mainComponentDataType")]
		public string mainComponentDataType;

		[XmlAttribute("entityType")]
		public string entityType;

		[XmlElement("component")]
		public Component[] components = new Component[0];
	}

	/// <summary>
	/// A component as the bundled definitions list it: its element name, the full name of its data
	/// type and its bit.
	/// </summary>
	public class Component
	{
		[XmlAttribute("name")]
		public string name;

		[XmlAttribute("dataType")]
		public string dataType;

		[XmlAttribute("bit")]
		public int bit;
	}

	public static void Add(int familyId, ServerGameEntityFamilyDef familyDef)
	{
		familyDefs[familyId] = familyDef;
	}

	/// <summary>
	/// Adds each listed family; its entities are made by the entity type's constructor that takes
	/// the initialization info.
	/// </summary>
	public static void Add(Family[] families)
	{
		foreach (Family family in families)
		{
			Type entityType = Type.GetType(family.entityType, true);
			ServerGameEntityFamilyDef familyDef = new ServerGameEntityFamilyDef
			{
				MainComponentDataType = Type.GetType(family.mainComponentDataType, true),
				ServerGameEntityCreatorFunc = info => (ServerGameEntity)Activator.CreateInstance(entityType, info)
			};
			foreach (Component component in family.components)
				familyDef.componentDefs[component.name] = new ServerGameEntityComponentDef { DefName = component.name, DataType = Type.GetType(component.dataType, true), bit = component.bit };
			Add(family.id, familyDef);
		}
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
