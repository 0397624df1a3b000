/*
 * Wraps XmlSerializer for parsing and encoding. GetXmlSerializer caches one serializer per
 * namespace and type, and ParseXml reads strings or readers through it, turning format, operation
 * and XML errors into XmlParseException. For the types listed in DebugTypes, ParseXml logs unknown
 * nodes as warnings. Encode and EncodeFormatted write a value without the XML declaration, and
 * LoadXmlFromFile reads a file and parses it. ReadAttributes fills fields by reflection, the
 * custom readers' route to nullable attribute fields.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Thrown when an xml string fails to be parsed. A container for other related exceptions.
/// </summary>
public class XmlParseException : Exception
{
	public XmlParseException(string message) : base(message) { }
	public XmlParseException(string message, Exception e) : base(message, e) { }
}

/// <summary>
/// A collection of helpers for Xml data manipulation
/// </summary>
public static class XmlHelper
{
	public static XmlSerializer GetXmlSerializer(Type type, string myNameSpace = null)
	{
		// The key joins the namespace, empty when null, with the type's full name, e.g.
		// "Exitgames.Torrifen.GameServer/TORRIFEN.DAO.CallRouter.BracketTournamentRoundScoreData",
		// so one type gets a separate serializer per namespace.
		string serializerKey = string.Format("{0}/{1}", (myNameSpace == null ? string.Empty : myNameSpace), type.FullName);
		if (serializerCache.ContainsKey(serializerKey))
		{
			return serializerCache[serializerKey];
		}

		XmlSerializer xmlSerializer = myNameSpace == null ? new XmlSerializer(type) : new XmlSerializer(type, myNameSpace);
		serializerCache[serializerKey] = xmlSerializer;
		return xmlSerializer;
	}
	
	public static T ParseXml<T>(string xml, string defaultNamespace = null)
	{
		using (var textReader = new StringReader(xml))
		{
			using (var xmlReader = XmlReader.Create(textReader))
			{
				return ParseXml<T>(xmlReader, defaultNamespace);
			}
		}
	}
	
	public static T ParseXml<T>(XmlReader xmlReader, string defaultNamespace = null)
	{
		XmlSerializer xmlSerializer = GetXmlSerializer(typeof(T), defaultNamespace);

		// Cached serializers are shared, so the handlers are attached only for this call and
		// detached in finally. Without that, every parse would add another pair of handlers.
		if (ShouldLogUnknownXml(typeof(T)))
		{
			xmlSerializer.UnknownElement += LogUnknownElement;
			xmlSerializer.UnknownAttribute += LogUnknownAttribute;
		}
		try
		{
			var result = (T)xmlSerializer.Deserialize(xmlReader);
			return result;
		}
		catch (FormatException e)
		{
			throw new XmlParseException("unable to parse xml", e);
		}
		catch (System.InvalidOperationException e)
		{
			throw new XmlParseException("unable to parse xml", e);
		}
		catch (XmlException e)
		{
			throw new XmlParseException("unable to parse xml", e);
		}
		finally
		{
			if (ShouldLogUnknownXml(typeof(T)))
			{
				xmlSerializer.UnknownElement -= LogUnknownElement;
				xmlSerializer.UnknownAttribute -= LogUnknownAttribute;
			}
		}
	}
	
	public static string Encode<T>(T t)
	{
		StringBuilder builder = new StringBuilder();
		var settings = new XmlWriterSettings();
		settings.OmitXmlDeclaration = true;
		XmlWriter writer = XmlWriter.Create(builder, settings);
		XmlSerializerNamespaces xmlSerializerNameSpaces = new XmlSerializerNamespaces();
		// Passing an explicit namespace set keeps the serializer from writing its default xsi and
		// xsd declarations on the root.
		xmlSerializerNameSpaces.Add(string.Empty, "urn:Placeholder");
		// A new serializer is built on each call, bypassing the cache.
		var serializer = new XmlSerializer(typeof (T));
		
		serializer.Serialize(writer, t, xmlSerializerNameSpaces);
		
		return builder.ToString();
	}
	
	public static string EncodeFormatted<T>(T t)
	{
		StringBuilder builder = new StringBuilder();
		var settings = new XmlWriterSettings();
		settings.OmitXmlDeclaration = true;
		settings.Indent = true;
		// Indents each nesting level with one tab.
		settings.IndentChars = '\t'.ToString();
		XmlWriter writer = XmlWriter.Create(builder, settings);
		XmlSerializerNamespaces xmlSerializerNameSpaces = new XmlSerializerNamespaces();
		xmlSerializerNameSpaces.Add(string.Empty, "urn:Placeholder");
		var serializer = new XmlSerializer(typeof (T));
		
		serializer.Serialize(writer, t, xmlSerializerNameSpaces);
		return builder.ToString();
	}
	
	public static T LoadXmlFromFile<T>(string path)
	{
		var xml = ReadAllText(path);
		if (xml != null)
		{
			// Parse errors still throw, unlike read errors.
			return ParseXml<T>(xml);
		}
		else
		{
			// A file that cannot be read has already been logged as a warning by ReadAllText.
			return default(T);
		}
	}

	/// <summary>
	/// Reads the element's attributes into the target's fields marked [XmlAttribute], nullable ones
	/// included (the serializer cannot read those); a field whose attribute is absent keeps its
	/// value. Leaves the reader after the element.
	/// </summary>
	public static void ReadAttributes(object target, XmlReader reader)
	{
		// GetFields returns only public fields, so a private field is never filled even when it is
		// marked.
		foreach (System.Reflection.FieldInfo field in target.GetType().GetFields())
		{
			XmlAttributeAttribute attribute = (XmlAttributeAttribute)Attribute.GetCustomAttribute(field, typeof(XmlAttributeAttribute));
			string value = attribute == null ? null : reader.GetAttribute(attribute.AttributeName);
			if (value != null)
			{
				// The text is converted with the invariant culture, so "1.5" reads as 1.5 on any
				// locale. For a nullable field it converts to the inner type, e.g. int for int?,
				// and text that cannot convert throws.
				field.SetValue(target, Convert.ChangeType(value, Nullable.GetUnderlyingType(field.FieldType) ?? field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
		// Skip moves past the whole element, children included, leaving the reader on the next
		// node.
		reader.Skip();
	}

	private static string ReadAllText(string path)
	{
		try
		{
			// Any read failure, such as a missing file or denied access, is caught below.
			return File.ReadAllText(path);
		}
		catch (Exception e)
		{
			DebugUtils.LogHandledException(e, DebugUtils.LogLevel.Warning);
			return null;
		}
	}

	/// <summary>
	/// Logs the element's name, inner XML and line, then its full outer XML.
	/// </summary>
	private static void LogUnknownElement(object sender, XmlElementEventArgs e)
	{
		UnityEngine.Debug.LogWarning("Unknown Element: " + e.Element.Name + " " + e.Element.InnerXml + " at line " + e.LineNumber);
		UnityEngine.Debug.LogWarning(e.Element.OuterXml);
	}

	private static void LogUnknownAttribute(object sender, XmlAttributeEventArgs e)
	{
		UnityEngine.Debug.LogWarning("Unknown Element: " + e.Attr.Name + " " + e.Attr.InnerXml + " at line " + e.LineNumber);
		UnityEngine.Debug.LogWarning(e.Attr.OuterXml);
	}

	private static bool ShouldLogUnknownXml(Type T)
	{
		// Only the exact types listed count, so subclasses or element types of a listed type are
		// not logged.
		return DebugTypes.Contains(T);
	}

	private static Dictionary<string, XmlSerializer> serializerCache = new Dictionary<string, XmlSerializer>();
	
	/// <summary>
	/// Types added here get unknown-node warnings during ParseXml, which is meant as a debugging
	/// aid.
	/// </summary>
	public static HashSet<Type> DebugTypes = new HashSet<Type>();
}
