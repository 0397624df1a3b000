using System;
using System.Collections.Generic;

/// <summary>
/// An object the game server keeps for the player (an inbox item, a reward...): its id, its main
/// data, and the components it has, marked by bits in componentsBitField and kept by def name.
/// </summary>
public class ServerGameEntity
{
	public Guid id;

	public object mainComponentData;

	public long componentsBitField;

	public Dictionary<string, object> components;

	public ServerGameEntity(ServerGameEntityInitializationInfo info)
	{
		id = info.id;
		mainComponentData = info.mainComponentData;
		componentsBitField = info.componentsBitField;
		components = info.components ?? new Dictionary<string, object>();
	}

	/// <summary>
	/// Whether the bit field has the component's bit set.
	/// </summary>
	public static bool HasComponent(long bitField, ServerGameEntityComponentDef componentDef)
	{
		return (bitField & (1L << componentDef.bit)) != 0;
	}
}
