using System.Xml.Serialization;

/// <summary>
/// Runs the automation server's test scripts.
/// </summary>
public static class AutoScriptRunner
{
	/// <summary>
	/// A variable a script sets before it runs.
	/// </summary>
	public class SetVar
	{
		[XmlAttribute("name")]
		public string name;

		[XmlAttribute("value")]
		public string value;
	}
}
