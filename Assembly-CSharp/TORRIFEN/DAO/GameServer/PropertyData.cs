/*
 * A dictionary that reads and writes all of an element's XML attributes as string pairs, so any
 * set of attributes can be deserialized without declared fields.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {
   public class PropertyData : Dictionary<string,string>, IXmlSerializable
   {
      public void ReadXml(XmlReader reader)
      {
          // Each attribute becomes one entry; Add throws if the key is already present, for
          // example when the same instance is read twice.
          while (reader.MoveToNextAttribute())
          {
             // The reader doesn't aggregate all attributes so just proccess what you can
             this.Add(reader.Name, reader.Value);
          }

          // Moves off the attributes to the next node so the serializer carries on after this
          // element.
          reader.Read();
      }
       
      public void WriteXml(XmlWriter writer)
      {
          foreach (KeyValuePair<string, string> entry in this)
          {
             writer.WriteAttributeString(entry.Key, entry.Value);
          }
      }
       
      public XmlSchema GetSchema()
      {
          return null;
      }
   }
}
