using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's courses as the menus show them: names, pictures, flag, whether they are new or
/// coming, the level that unlocks them and the pictures of their stroke play rounds and
/// challenges. Read once from Config/courseConfig.
/// </summary>
[XmlRoot("courseConfig")]
public class CourseConfig
{
	public class Image
	{
		[XmlAttribute("image")]
		public string image;
	}

	public class StrokePlay
	{
		[XmlElement("front9")]
		public Image front9;

		[XmlElement("back9")]
		public Image back9;

		[XmlElement("full18")]
		public Image full18;
	}

	public class Course
	{
		[XmlAttribute("courseId")]
		public string courseId;

		[XmlAttribute("name")]
		public string name;

		[XmlAttribute("location")]
		public string location;

		[XmlAttribute("courseImage")]
		public string courseImage;

		[XmlAttribute("flag")]
		public string flag;

		[XmlAttribute("comingSoon")]
		public bool comingSoon;

		[XmlAttribute("newCourse")]
		public bool newCourse;

		[XmlAttribute("unlocksAtLevel")]
		public int unlocksAtLevel;

		[XmlElement("strokePlay")]
		public StrokePlay strokePlay = new StrokePlay();

		[XmlElement("challenge")]
		public Image[] challenges = new Image[0];
	}

	[XmlElement("course")]
	public List<Course> courses = new List<Course>();

	private static CourseConfig _instance;

	public static CourseConfig instance
	{
		get
		{
			if (_instance == null)
			{
				TextAsset textAsset = (TextAsset)TORRIFENResources.Load("Config/courseConfig", typeof(TextAsset));
				_instance = XmlHelper.ParseXml<CourseConfig>(textAsset.text);
			}
			return _instance;
		}
	}

	/// <summary>
	/// The course with that id, or null.
	/// </summary>
	public Course FindByCourseId(string courseId)
	{
		return courses.Find(c => c.courseId == courseId);
	}
}
