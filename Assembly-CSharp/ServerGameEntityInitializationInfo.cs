using System;
using System.Collections.Generic;

/// <summary>
/// What was read of an entity, handed to its family's creator function.
/// </summary>
public class ServerGameEntityInitializationInfo
{
	public Guid id;

	public object mainComponentData;

	public long componentsBitField;

	public Dictionary<string, object> components;

	public ServerGameEntityInitializationInfo(Guid id, object mainComponentData, long componentsBitField, Dictionary<string, object> components)
	{
		this.id = id;
		this.mainComponentData = mainComponentData;
		this.componentsBitField = componentsBitField;
		this.components = components;
	}
}
