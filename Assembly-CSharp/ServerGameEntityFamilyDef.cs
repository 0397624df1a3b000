using System;
using System.Collections.Generic;

/// <summary>
/// A family of server entities: the type of their main data, the components they can have, and
/// the function that builds one from what was read.
/// </summary>
public class ServerGameEntityFamilyDef
{
	public Type MainComponentDataType;

	public Func<ServerGameEntityInitializationInfo, ServerGameEntity> ServerGameEntityCreatorFunc;

	public Dictionary<string, ServerGameEntityComponentDef> componentDefs = new Dictionary<string, ServerGameEntityComponentDef>();

	public bool TryGetGameEntityComponentDef(string defName, out ServerGameEntityComponentDef componentDef)
	{
		return componentDefs.TryGetValue(defName, out componentDef);
	}
}
