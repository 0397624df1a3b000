/*
 * XML-serialized settings that hold authorization entries (host, port, protocol, realm, user and
 * password) and URL prefix rewrites. Both arrays start out empty, so a document that lacks either
 * element leaves a zero-length array rather than null.
 */
using System.Xml.Serialization;


public class WWWFactoryConfig
{
	[XmlArray("authorizations")]
	[XmlArrayItem("authorization")]
	public Authorization[] authorizations = new Authorization[0];

	[XmlArray("rewrites")]
	[XmlArrayItem("rewrite")]
	public Rewrite[] rewrites = new Rewrite[0];

	public class Authorization
	{
		[XmlAttribute]
		public string host;

		[XmlAttribute]
		public int port;

		[XmlAttribute]
		public string protocol;

		[XmlAttribute]
		public string realm;

		[XmlAttribute]
		public string user;

		[XmlAttribute]
		public string password;
	}

	public class Rewrite
	{
		[XmlAttribute]
		public string oldPrefix;

		[XmlAttribute]
		public string newPrefix;

		[XmlAttribute]
		public bool ignoreCase;
	}
}
