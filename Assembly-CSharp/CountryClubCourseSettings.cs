using System.Xml.Serialization;

/// <summary>
/// The settings a country club can choose for a tournament's courses.
/// </summary>
public class CountryClubCourseSettings
{
	/// <summary>
	/// One choice for a setting: the value sent to the server and the text shown.
	/// </summary>
	public class LevelOption
	{
		[XmlElement("Value")]
		public string value;

		[XmlElement("Text")]
		public string text;
	}
}
