/*
 * Forwards the XmlReader members it overrides to one wrapped reader, so the decorator's position,
 * node data and read state are always those of that reader. A subclass overrides only the members
 * it wants to watch or change, and each one it leaves alone keeps forwarding. The wrapped reader
 * is set once by the constructor and never replaced.
 */
using System.Xml;

/// <summary>
/// An XmlReader that hands every call to the reader it wraps; subclasses override the calls they
/// want to watch, and wrap the readers they hand out (ReadSubtree) through Decorate.
/// </summary>
public abstract class XmlReaderDecorator : XmlReader
{
	private readonly XmlReader inner;

	protected XmlReaderDecorator(XmlReader inner)
	{
		// No null check is made here, so a null reader makes each forwarded call throw
		// NullReferenceException.
		this.inner = inner;
	}

	/// <summary>
	/// Gives back the reader it is handed, unchanged, unless a subclass overrides it.
	/// </summary>
	protected virtual XmlReader Decorate(XmlReader reader)
	{
		return reader;
	}

	public override int AttributeCount { get { return inner.AttributeCount; } }
	public override string BaseURI { get { return inner.BaseURI; } }
	public override int Depth { get { return inner.Depth; } }
	public override bool EOF { get { return inner.EOF; } }
	public override bool HasValue { get { return inner.HasValue; } }
	public override bool IsDefault { get { return inner.IsDefault; } }
	public override bool IsEmptyElement { get { return inner.IsEmptyElement; } }
	public override string this[int i] { get { return inner[i]; } }
	public override string this[string name] { get { return inner[name]; } }
	public override string this[string name, string namespaceURI] { get { return inner[name, namespaceURI]; } }
	public override string LocalName { get { return inner.LocalName; } }
	public override string Name { get { return inner.Name; } }
	public override string NamespaceURI { get { return inner.NamespaceURI; } }
	public override XmlNameTable NameTable { get { return inner.NameTable; } }
	public override XmlNodeType NodeType { get { return inner.NodeType; } }
	public override string Prefix { get { return inner.Prefix; } }
	public override char QuoteChar { get { return inner.QuoteChar; } }
	public override ReadState ReadState { get { return inner.ReadState; } }
	public override XmlReaderSettings Settings { get { return inner.Settings; } }
	public override string Value { get { return inner.Value; } }
	public override string XmlLang { get { return inner.XmlLang; } }
	public override XmlSpace XmlSpace { get { return inner.XmlSpace; } }

	/// <summary>
	/// Closing the decorator closes the wrapped reader too, so the caller cannot keep reading from
	/// it afterwards.
	/// </summary>
	public override void Close() { inner.Close(); }
	public override string GetAttribute(int i) { return inner.GetAttribute(i); }
	public override string GetAttribute(string name) { return inner.GetAttribute(name); }
	public override string GetAttribute(string name, string namespaceURI) { return inner.GetAttribute(name, namespaceURI); }
	public override bool IsStartElement() { return inner.IsStartElement(); }
	public override bool IsStartElement(string name) { return inner.IsStartElement(name); }
	public override bool IsStartElement(string localname, string ns) { return inner.IsStartElement(localname, ns); }
	public override string LookupNamespace(string prefix) { return inner.LookupNamespace(prefix); }
	public override void MoveToAttribute(int i) { inner.MoveToAttribute(i); }
	public override bool MoveToAttribute(string name) { return inner.MoveToAttribute(name); }
	public override bool MoveToAttribute(string name, string ns) { return inner.MoveToAttribute(name, ns); }
	/// <summary>
	/// The skip over non-content nodes runs inside the wrapped reader, so a subclass that overrides
	/// Read does not see the nodes skipped here.
	/// </summary>
	public override XmlNodeType MoveToContent() { return inner.MoveToContent(); }
	public override bool MoveToElement() { return inner.MoveToElement(); }
	public override bool MoveToFirstAttribute() { return inner.MoveToFirstAttribute(); }
	public override bool MoveToNextAttribute() { return inner.MoveToNextAttribute(); }
	/// <summary>
	/// A subclass that wants to follow progress node by node overrides this, but the forwarded bulk
	/// reads below advance the wrapped reader without calling it.
	/// </summary>
	public override bool Read() { return inner.Read(); }
	public override bool ReadAttributeValue() { return inner.ReadAttributeValue(); }
	/// <summary>
	/// Like ReadOuterXml and ReadString, this consumes nodes inside the wrapped reader, past any
	/// Read override.
	/// </summary>
	public override string ReadInnerXml() { return inner.ReadInnerXml(); }
	public override string ReadOuterXml() { return inner.ReadOuterXml(); }
	public override string ReadString() { return inner.ReadString(); }
	/// <summary>
	/// Gives out the wrapped reader's own subtree reader, so calls made on it reach none of this
	/// decorator's overrides.
	/// </summary>
	public override XmlReader ReadSubtree() { return inner.ReadSubtree(); }
	public override void ResolveEntity() { inner.ResolveEntity(); }
}
