using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Loads the choices a country club tournament may be set up with: the entry fee range and the
/// options for payout, round duration, shot clock, play type, tees, green speed and wind, and the
/// courses a round may be played on.
/// </summary>
public class CCGetCourseSettingsRequest : ProShopRequest
{
	[XmlRoot("CCTourneyCourseSettings")]
	public class Response
	{
		[XmlElement("MinEntryFee")]
		public int minEntryFee;

		[XmlElement("MaxEntryFee")]
		public int maxEntryFee;

		[XmlArray("PayOutRuleOptions"), XmlArrayItem("LevelOption")]
		public List<CountryClubCourseSettings.LevelOption> payOutRuleOptions;

		[XmlArray("RoundDurationOptions"), XmlArrayItem("LevelOption")]
		public List<CountryClubCourseSettings.LevelOption> roundDurationOptions;

		[XmlArray("ShotClockOptions"), XmlArrayItem("LevelOption")]
		public List<CountryClubCourseSettings.LevelOption> shotClockOptions;

		[XmlArray("PlayTypeOptions"), XmlArrayItem("LevelOption")]
		public List<CountryClubCourseSettings.LevelOption> playTypeOptions;

		[XmlArray("TeeCodeOptions"), XmlArrayItem("LevelOption")]
		public List<CountryClubCourseSettings.LevelOption> teeCodeOptions;

		[XmlArray("GreenSpeedOptions"), XmlArrayItem("LevelOption")]
		public List<CountryClubCourseSettings.LevelOption> greenSpeedOptions;

		[XmlArray("WindSpeedOptions"), XmlArrayItem("LevelOption")]
		public List<CountryClubCourseSettings.LevelOption> windSpeedOptions;

		[XmlArray("Courses"), XmlArrayItem("Course")]
		public List<CCCourse> courses;
	}

	public Response response;

	public override string GetUrlPath()
	{
		return "/tournament/countryclub/coursesettings";
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		response = ParseXmlResponse<Response>(www);
	}
}
