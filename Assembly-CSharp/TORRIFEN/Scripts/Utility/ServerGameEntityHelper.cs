/*
 * Builds one server game entity from XML. It reads the id, component bit field and family id
 * attributes and looks up the family definition. It then deserializes mainComponent and the
 * allowed components and passes them to the family's creator function. After Skip, Deserialize or
 * ReadComponents has already moved the reader to the next node, skipReadOnce makes the next pass
 * look at that node instead of calling Read again, which would lose it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace TORRIFEN.Scripts.Utility
{
    public static class ServerGameEntityHelper
    {
        /// <summary>
        /// Collects the components of one entity, keyed by DefName, stopping at the end tag of the
        /// components element. Elements unknown to the family or whose bit is not set in
        /// componentBitField are skipped whole.
        /// </summary>
        public static Dictionary<string, object> ReadComponents(XmlReader reader, ServerGameEntityFamilyDef serverGameEntityFamilyDef, long componentBitField)
        {
            var dictionary = new Dictionary<string, object>();
            // An empty components element has no end tag: step past it and leave the reader on the
            // node that follows.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return dictionary;
            }
            var skipReadOnce = false;
            while (skipReadOnce || reader.Read())
            {
                skipReadOnce = false;
                // Child elements are consumed whole, so the first end tag seen here is the one for
                // components itself, and the reader is left on it.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    return dictionary;
                }

                if (reader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                ServerGameEntityComponentDef serverGameEntityComponentDef;
                // An unknown name's whole subtree is skipped, and Skip leaves the reader on the
                // next sibling.
                if (!serverGameEntityFamilyDef.TryGetGameEntityComponentDef(reader.Name, out serverGameEntityComponentDef))
                {
                    reader.Skip();
                    skipReadOnce = true;
                    continue;
                }

                if (!ServerGameEntity.HasComponent(componentBitField, serverGameEntityComponentDef))
                {
                    reader.Skip();
                    skipReadOnce = true;
                    continue;
                }

                try
                {
                    var xmlSerializer = XmlHelper.GetXmlSerializer(serverGameEntityComponentDef.DataType, null);
                    var deserializeObject = xmlSerializer.Deserialize(reader);
                    // A repeated element gives the same DefName, so Add throws, and that exception
                    // surfaces as XmlParseException.
                    dictionary.Add(serverGameEntityComponentDef.DefName, deserializeObject);
                }
                catch (Exception ex)
                {
                    throw new XmlParseException("unable to parse xml", ex);
                }

                skipReadOnce = true;
            }

            return dictionary;
        }

        public static ServerGameEntity ParseServerGameEntity(XmlReader reader)
        {
            // GetAttribute returns null for a missing attribute, so parsing throws before any
            // child is read.
            var newServerGameEntityId = new Guid(reader.GetAttribute("gameEntityId"));
            var componentsBitField = long.Parse(reader.GetAttribute("componentsBitField"));
            var gameEntityFamilyId = int.Parse(reader.GetAttribute("gameEntityFamilyId"));

            var serverGameEntityFamilyDef = ServerGameEntityDefCache.GetServerGameEntityFamilyDefById(gameEntityFamilyId);

            Dictionary<string, object> components = null;
            object mainComponentData = null;
            var skipReadOnce = false;
            // The loop ends at the entity's own end tag, so a reader over a list of entities is left
            // there; an empty entity element has nothing to read.
            var entityDepth = reader.Depth;
            var isEmpty = reader.IsEmptyElement;
            while (!isEmpty && (skipReadOnce || reader.Read()))
            {
                skipReadOnce = false;
                // The depth test keeps end tags of nested elements from ending the entity early.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == entityDepth)
                {
                    break;
                }
                if (reader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                switch (reader.Name)
                {
                    case "components":
                        components = ReadComponents(reader, serverGameEntityFamilyDef, componentsBitField);
                        // ReadComponents leaves the reader on an unexamined node, either the
                        // components end tag or the node after an empty element, and that end tag
                        // is deeper than the entity, so it just falls through.
                        skipReadOnce = true;
                        break;
                    case "mainComponent":
                        try
                        {
                            var xmlSerializer = XmlHelper.GetXmlSerializer(serverGameEntityFamilyDef.MainComponentDataType, null);
                            mainComponentData = xmlSerializer.Deserialize(reader);
                        }
                        catch (Exception ex)
                        {
                            throw new XmlParseException("unable to parse xml", ex);
                        }
                        skipReadOnce = true;
                        break;
                    default:
                        // Other elements are not skipped, so the loop walks their contents node by
                        // node.
                        continue;
                }
            }

            // components and mainComponentData stay null when their elements are absent.
            return serverGameEntityFamilyDef.ServerGameEntityCreatorFunc(new ServerGameEntityInitializationInfo(newServerGameEntityId, mainComponentData, componentsBitField, components));
        }
    }
}
