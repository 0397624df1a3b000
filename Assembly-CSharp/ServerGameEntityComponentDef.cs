using System;

/// <summary>
/// One kind of component an entity can have: the element name it is read from, the type its data
/// is read into, and its bit in an entity's components bit field.
/// </summary>
public class ServerGameEntityComponentDef
{
	public string DefName;

	public Type DataType;

	public int bit;
}
