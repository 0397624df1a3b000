/*
 * Wraps an XmlReader and writes a Unity console line for each logged method call, showing the
 * call, its arguments and, where there is one, its result; property and indexer reads return the
 * base value unchanged and log nothing. Most overrides call the base decorator first so the result
 * is known, then log, then call PrintReaderState. Close, ResolveEntity, ReadSubtree and
 * MoveToAttribute(int) log before delegating instead. ReadSubtree passes the reader it gets back
 * through Decorate, so reads on the subtree are logged the same way.
 */
using System.Xml;

using Debug = UnityEngine.Debug;

public class DebugXmlReader : XmlReaderDecorator
{
	public DebugXmlReader(XmlReader target)
		: base(target)
	{
	}

	/// <summary>
	/// Builds a new DebugXmlReader around the given reader, so readers this one hands out, such as
	/// the ReadSubtree result, also log their calls.
	/// </summary>
	protected override XmlReader Decorate(XmlReader target)
	{
		return new DebugXmlReader(target);
	}

	/// <summary>
	/// Hands result back as given and never uses name, so a property read yields exactly the base
	/// value and writes nothing.
	/// </summary>
	private T DebugProperty<T>(string name, T result)
	{
		return result;
	}
	
	/// <summary>
	/// Writes one info-level line to the Unity console through Debug.Log.
	/// </summary>
	private void DebugMethod(string s)
	{
		Debug.Log(s);
	}
	
	public override int AttributeCount
	{
		get { return DebugProperty("AttributeCount", base.AttributeCount); }
	}
	
	public override string BaseURI
	{
		get { return DebugProperty("BaseURI", base.BaseURI); }
	}
	
	public override int Depth
	{
		get { return DebugProperty("Depth", base.Depth); }
	}
	
	public override bool EOF
	{
		get { return DebugProperty("EOF", base.EOF); }
	}
	
	public override bool HasValue
	{
		get { return DebugProperty("HasValue", base.HasValue); }
	}
	
	public override bool IsDefault
	{
		get { return DebugProperty("IsDefault", base.IsDefault); }
	}
	
	public override bool IsEmptyElement
	{
		get { return DebugProperty("IsEmptyElement", base.IsEmptyElement); }
	}
	
	/// <summary>
	/// The indexers forward to the base decorator without logging.
	/// </summary>
	public override string this[int i]
	{
		get { var v = base[i]; return v; }
	}
	
	public override string this[string name]
	{
		get { var v = base[name]; return v; }
	}
	
	public override string this[string name, string namespaceURI]
	{
		get { var v = base[name, namespaceURI]; return v; }
	}
	
	public override string LocalName
	{
		get { return DebugProperty("LocalName", base.LocalName); }
	}
	
	public override string Name
	{
		get { return DebugProperty("Name", base.Name); }
	}
	
	public override string NamespaceURI
	{
		get { return DebugProperty("NamespaceURI", base.NamespaceURI); }
	}
	
	public override XmlNameTable NameTable
	{
		get { return DebugProperty("NameTable", base.NameTable); }
	}
	
	public override XmlNodeType NodeType
	{
		get { return DebugProperty("NodeType", base.NodeType); }
	}
	
	public override string Prefix
	{
		get { return DebugProperty("Prefix", base.Prefix); }
	}
	
	public override char QuoteChar
	{
		get { return DebugProperty("QuoteChar", base.QuoteChar); }
	}
	
	public override ReadState ReadState
	{
		get { return DebugProperty("ReadState", base.ReadState); }
	}
	
	public override System.Xml.XmlReaderSettings Settings
	{
		get { return base.Settings; }
	}
	
	public override string Value
	{
		get { return DebugProperty("Value", base.Value); }
	}
	
	public override string XmlLang
	{
		get { return DebugProperty("XmlLang", base.XmlLang); }
	}
	
	public override XmlSpace XmlSpace
	{
		get { return DebugProperty("XmlSpace", base.XmlSpace); }
	}
	
	public override void Close()
	{
		// The line is written before delegating, so it still appears if the base Close throws.
		DebugMethod("Close");
		base.Close();
	}
	
	public override string GetAttribute(int i)
	{
		// The base is called first so its result can go into the line. For example,
		// "GetAttribute(id) -> 7"; a missing attribute gives null, which string.Format renders as
		// nothing after the arrow.
		var v = base.GetAttribute(i);
		DebugMethod(string.Format("GetAttribute({0}) -> {1}", i, v));
		return v;
	}
	
	public override string GetAttribute(string name)
	{
		var v = base.GetAttribute(name);
		DebugMethod(string.Format("GetAttribute({0}) -> {1}", name, v));
		return v;
	}
	
	public override string GetAttribute(string name, string namespaceURI)
	{
		var v = base.GetAttribute(name, namespaceURI);
		DebugMethod(string.Format("GetAttribute({0}, {1}) -> {2}", name, namespaceURI, v));
		return v;
	}
	
	public override bool IsStartElement()
	{
		var v = base.IsStartElement();
		DebugMethod(string.Format("IsStartElement() -> {0}", v));
		return v;
	}
	
	public override bool IsStartElement(string name)
	{
		var v = base.IsStartElement(name);
		DebugMethod(string.Format("IsStartElement({0}) -> {1}", name, v));
		return v;
	}
	
	public override bool IsStartElement(string name, string namespaceName)
	{
		var v = base.IsStartElement(name, namespaceName);
		DebugMethod(string.Format("IsStartElement({0}, {1}) -> {2}", name, namespaceName, v));
		return v;
	}
	
	public override string LookupNamespace(string prefix)
	{
		var v = base.LookupNamespace(prefix);
		DebugMethod(string.Format("LookupNamespace({0}) -> {1}", prefix, v));
		return base.LookupNamespace(prefix);
	}
	
	public override void MoveToAttribute(int i)
	{
		// This overload returns nothing, so the line shows only the index and is written before
		// the move.
		DebugMethod(string.Format("MoveToAttribute({0})", i));
		base.MoveToAttribute(i);
		PrintReaderState();
	}
	
	public override bool MoveToAttribute(string name)
	{
		var v = base.MoveToAttribute(name);
		DebugMethod(string.Format("MoveToAttribute({0}) -> {1}", name, v));
		PrintReaderState();
		return v;
	}
	
	public override bool MoveToAttribute(string name, string namespaceName)
	{
		var v = base.MoveToAttribute(name, namespaceName);
		DebugMethod(string.Format("MoveToAttribute({0}, {1}) -> {2}", name, namespaceName, v));
		PrintReaderState();
		return v;
	}
	
	public override XmlNodeType MoveToContent()
	{
		var v = base.MoveToContent();
		DebugMethod(string.Format("MoveToContent() -> {0}", v));
		PrintReaderState();
		return v;
	}
	
	public override bool MoveToElement()
	{
		var v = base.MoveToElement();
		DebugMethod(string.Format("MoveToElement() -> {0}", v));
		PrintReaderState();
		return v;
	}
	
	public override bool MoveToFirstAttribute()
	{
		var v = base.MoveToFirstAttribute();
		DebugMethod(string.Format("MoveToFirstAttribute() -> {0}", v));
		PrintReaderState();
		return v;
	}
	
	public override bool MoveToNextAttribute()
	{
		var v = base.MoveToNextAttribute();
		DebugMethod(string.Format("MoveToNextAttribute() -> {0}", v));
		PrintReaderState();
		return v;
	}
	
	public override bool Read()
	{
		// The bool is formatted as True or False. For example, "Read() -> True" while nodes
		// remain, and "Read() -> False" once the reader has no more to read.
		var v = base.Read();
		DebugMethod(string.Format("Read() -> {0}", v));
		PrintReaderState();
		return v;
	}
	
	public override bool ReadAttributeValue()
	{
		var v = base.ReadAttributeValue();
		DebugMethod(string.Format("ReadAttributeValue() -> {0}", v));
		PrintReaderState();
		return v;
	}
	
	public override string ReadInnerXml()
	{
		var v = base.ReadInnerXml();
		DebugMethod(string.Format("ReadInnerXml() -> {0}", v));
		PrintReaderState();
		return v;
	}
	
	public override string ReadOuterXml()
	{
		var v = base.ReadOuterXml();
		DebugMethod(string.Format("ReadOuterXml() -> {0}", v));
		PrintReaderState();
		return v;
	}
	
	public override string ReadString()
	{
		var v = base.ReadString();
		DebugMethod(string.Format("ReadString() -> {0}", v));
		PrintReaderState();
		return v;
	}
	
	public override XmlReader ReadSubtree()
	{
		// Logged before the subtree reader exists; the reader returned is wrapped, not the raw
		// base result.
		DebugMethod("ReadSubtree");
		return Decorate(base.ReadSubtree());
	}
	
	public override void ResolveEntity()
	{
		DebugMethod("ResolveEntity");
		base.ResolveEntity();
	}

	private void PrintReaderState()
	{
	}
}
