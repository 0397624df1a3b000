/*
 * Reads a result that maps bracket round numbers to arrays of match scores. The nested dictionary
 * reads its own XML, because the serializer cannot map Dictionary.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using TORRIFEN.DAO;

namespace TORRIFEN.DAO.CallRouter
{
	[Serializable()]
    public class BracketTournamentScoresResult : Result
	{
		/// <summary>
		/// Expects children shaped like
		/// &lt;KeyValueOfint...&gt;&lt;Key&gt;1&lt;/Key&gt;&lt;Value&gt;&lt;BracketTournamentRoundScoreData/&gt;…&lt;/Value&gt;&lt;/KeyValueOfint...&gt;
		/// in the arrays namespace.
		/// </summary>
		public class BracketTournamentScoresDictionary : Dictionary<int, BracketTournamentRoundScoreData[]>, IXmlSerializable
		{
		    private const string arrayNamespaceUri = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
		    private const string gameServerNamespaceUri = "Exitgames.Torrifen.GameServer";
		    
		    public BracketTournamentScoresDictionary()
			{
			}
		    
	        public void WriteXml(XmlWriter writer)
	        {}

            public void ReadXml(XmlReader reader)
            {
                // An empty element has no end tag to consume, so it is read past and yields an
                // empty dictionary.
                bool wasEmpty = reader.IsEmptyElement;
                reader.Read();
                if (wasEmpty)
                    return;


                // The match records themselves sit in the game server namespace, unlike the Key
                // and Value wrappers.
                XmlSerializer valueSerializer = XmlHelper.GetXmlSerializer(typeof(BracketTournamentRoundScoreData), gameServerNamespaceUri);
                
                // Stops at the first child that is not an entry in the arrays namespace, normally
                // the dictionary's end tag.
                while (reader.IsStartElement() && reader.NamespaceURI == arrayNamespaceUri && reader.LocalName.StartsWith("KeyValueOfintArrayOfBracketTournamentRoundScoreData"))
                {
                    reader.ReadStartElement();
                    reader.ReadStartElement("Key", arrayNamespaceUri);
                    int key = reader.ReadContentAsInt();
                    reader.ReadEndElement();
                    // This is captured before ReadStartElement, because an empty <Value/> has no
                    // end tag for the later ReadEndElement.
                    bool valueWasEmpty = reader.IsStartElement("Value", arrayNamespaceUri) && reader.IsEmptyElement;
                    reader.ReadStartElement("Value", arrayNamespaceUri);

                    List<BracketTournamentRoundScoreData> valueList = new List<BracketTournamentRoundScoreData>();
                    while (reader.IsStartElement())
                    {
                        valueList.Add((BracketTournamentRoundScoreData) valueSerializer.Deserialize(reader));
                    }
                    // Dictionary.Add throws on a repeated round number.
                    Add(key, valueList.ToArray());
                    if (!valueWasEmpty)
                        reader.ReadEndElement();
                    // Closes the entry element, and the read after the loop closes the dictionary
                    // element itself.
                    reader.ReadEndElement();
                }

                reader.ReadEndElement();
            }

            public XmlSchema GetSchema()
            {
                return null;
            }
		}

		[XmlElement("BracketTournamentScores")]
		public BracketTournamentScoresDictionary bracketTournamentScores;
    }
}
