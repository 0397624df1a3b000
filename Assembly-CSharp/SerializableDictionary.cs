using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/// <summary>
/// Represents an XmlSerializable version of the <see cref="Dictionary{TKey,TValue}" />.
/// </summary>
/// <typeparam name="TKey">The type of the key.</typeparam>
/// <typeparam name="TValue">The type of the value.</typeparam>
[XmlRoot("dictionary")]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
{
	/// <summary>
	/// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null
	/// (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema is required, apply the <see cref="XmlSchemaProviderAttribute"/>
	/// to the class.
	/// </summary>
	/// <returns>Always null (Nothing in Visual Basic)</returns>
	public XmlSchema GetSchema()
	{
		return null;
	}

	/// <summary>
	/// Expects each entry as item, key, value in that order, the format WriteXml produces; a
	/// duplicate key makes Add throw ArgumentException, which is not rewrapped.
	/// </summary>
	public void ReadXml(XmlReader reader)
	{
		try
		{
			// We need to know what each type's deserializer is, so hardcode it
			var keyDeserializer = new XmlSerializer(typeof(TKey));
			var valueDeserializer = new XmlSerializer(typeof(TValue));

			// Read past the 'dictionary' start tag manually...
			bool isEmptyElement = reader.IsEmptyElement;
			// IsEmptyElement must be read before Read moves off the start tag; an empty dictionary
			// has no end tag to consume.
			reader.Read();

			// If the reader is pointing to an empty element, we can return now...
			if (isEmptyElement)
			{
				return;
			}

			// Otherwise, we parse all the <item> elements...
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				// Read past 'item'
				reader.ReadStartElement("item");

				// Read past the 'key' accessor
				reader.ReadStartElement("key");

				// Read the TKey
				TKey key = (TKey)keyDeserializer.Deserialize(reader);

				// Read past the 'key' accessor
				reader.ReadEndElement();

				// read past the 'value' accessor
				reader.ReadStartElement("value");

				// Read the TValue
				TValue value = (TValue)valueDeserializer.Deserialize(reader);

				// Read past the 'value' accessor
				reader.ReadEndElement();

				// Add the Keypair to the dictionary
				Add(key, value);

				// Read past 'item'
				reader.ReadEndElement();

				// Move to the next node
				reader.MoveToContent();
			}

			// At this point we have completely parsed the dictionary, so we can safely read past the 'dictionary' end tag...
			reader.ReadEndElement(); //<dictionary> 
		}
		catch (System.InvalidOperationException ex)
		{
			// Only InvalidOperationException, which XmlSerializer throws for malformed content, is
			// turned into XmlException; the inner exception keeps the details.
			throw new System.Xml.XmlException("Error parsing SerializableDictionary", ex);
		}
	}

	/// <summary>
	/// Only the items are written; the serializer of this type writes the enclosing dictionary
	/// element, which ReadXml reads itself.
	/// </summary>
	public void WriteXml(XmlWriter writer)
	{
		// We need to know what each type's deserializer is, so hardcode it
		var keyDeserializer = new XmlSerializer(typeof(TKey));
		var valueDeserializer = new XmlSerializer(typeof(TValue));

		// Iterate through the KeyPairs in this collection
		foreach (var key in Keys)
		{
			// Write the open 'item' element
			writer.WriteStartElement("item");

			// Write the 'key' accessor
			writer.WriteStartElement("key");
			// Each key and value carries its own type's root element inside the wrapper, which is
			// what the nested Deserialize calls expect.
			keyDeserializer.Serialize(writer, key);
			writer.WriteEndElement();

			// Write the 'value' accessor
			writer.WriteStartElement("value");
			TValue value = this[key];
			valueDeserializer.Serialize(writer, value);
			writer.WriteEndElement();

			// Write the close 'item' element
			writer.WriteEndElement();
		}
	}
}
