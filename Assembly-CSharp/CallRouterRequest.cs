/*
 * Base for requests to the call router service, which answers in a SOAP envelope. Subclasses name
 * the service method and build the form body; ParseCallRouterResponse unwraps Envelope and Body,
 * turns a Fault into a failed state with a message, or deserializes the result inside the
 * "<method>Response" element and sets state, errorCode and debugMessage from its rc and dbg
 * fields. Serializers are reused per method and result type, so each pair builds its serializer
 * only once.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using TORRIFEN.DAO.CallRouter;

public abstract class CallRouterRequest : Request
{
    public int errorCode;

    public abstract string method { get; }
    
    protected CallRouterRequest() {}

    /// <summary>
    /// Static cache shared by every subclass, keyed as method plus type full name, e.g.
    /// "GetBlockedPlayers/GetBlockedPlayersRequest+BlockedPlayersResult".
    /// </summary>
    private static Dictionary<string, XmlSerializer> serializerCache = new Dictionary<string, XmlSerializer>();
    private static XmlSerializer GetXmlSerializer(string method, System.Type type)
    {
        string key = string.Format("{0}/{1}", method, type.FullName);
        if (serializerCache.ContainsKey(key))
        {
            return serializerCache[key];
        }
        else
        {
            XmlRootAttribute root = new XmlRootAttribute();
            // The result element is expected to be named after the method plus "Result" in the
            // game server namespace, e.g. "GetBlockedPlayersResult", in place of any root the type
            // declares.
            root.ElementName = method + "Result";
            root.Namespace = "Exitgames.Torrifen.GameServer";
            
            XmlSerializer serializer = new XmlSerializer(type, root);
            serializerCache[key] = serializer;
            return serializer;
        }
    }

	/// <summary>
	/// By default no body is posted; subclasses override this to send a form.
	/// </summary>
	public virtual byte[] GetBody() { return null; }

	/**
     * This function parses the response into the expected object from the response
     * XML file. If any errors occur, then return null. 
     */
    protected T ParseCallRouterResponse<T>(WWWWrapper www) where T : TORRIFEN.DAO.CallRouter.Result
    {
        // Format, XML and invalid-operation errors (the last is what XmlSerializer throws on bad
        // content) go to OnParseXmlError and give null; other exception types propagate to the
        // caller.
        try
        {
            using (StringReader textReader = new StringReader(www.text))
            {
                using (XmlReader reader = XmlReader.Create(textReader))
                {
                    reader.ReadStartElement("Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                    reader.ReadStartElement("Body", "http://schemas.xmlsoap.org/soap/envelope/");
                    if (reader.IsStartElement("Fault", "http://schemas.xmlsoap.org/soap/envelope/"))
                    {
                        // A fault marks the request failed with errorCode 0 and a generic message,
                        // and returns no result.
                        reader.Read();
                        state = State.Failed;
                        
                        errorCode = 0;
                        debugMessage = "A server error occurred.";
                        // Scans forward through faultstring elements; the first marked xml:lang
                        // "en-US" replaces the generic message, otherwise the generic one stays.
                        while (reader.ReadToFollowing("faultstring"))
                        {
                            if (reader.XmlLang == "en-US")
                            {
                                debugMessage = reader.ReadElementString();
                                break;
                            }
                        }

                        return null;
                    }

                    // note: the response is expected to be appended with "Response"
                    reader.ReadStartElement(method + "Response", "Exitgames.Torrifen.GameServer");
                    // Deserialize consumes the "<method>Result" element, leaving the reader on the
                    // Response end tag that ReadEndElement then closes.
                    T result = (T)GetXmlSerializer(method, typeof(T)).Deserialize(reader);
                    reader.ReadEndElement();
                    // A result code of zero means success; any other code marks the request
                    // failed, yet the parsed result is still returned.
                    state = (result.rc == 0 ? State.Successful : State.Failed);

                    errorCode = result.rc;
                    debugMessage = result.dbg;
                    return result;
                }
            }
        }
        catch (System.FormatException e) 
        {
            OnParseXmlError(e);
            return null;
        }
        catch (XmlException e)
        {
            OnParseXmlError(e);
            return null;
        }
        catch (System.InvalidOperationException e)
        {
            OnParseXmlError(e);
            return null;
        }
    }
}
