/*
 * Describes one course as read from child elements: identifiers, front and back nine availability,
 * green fees, tournament flags and its pin configuration choices.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	public class Course
	{
		#region Fields / Properties

		[XmlElement("Code")]
		public string code;

		[XmlElement("CourseType")]
		public CourseType courseType;

		[XmlElement("ExcludeFromStrokePlay")]
		public bool excludeFromStrokePlay;

		/// <summary>
		/// XmlElementAttribute is the same attribute as XmlElement. This value is read only from
		/// the element named exactly GreenFeee18Holes, so that string must match the incoming XML.
		/// </summary>
		[XmlElementAttribute("GreenFeee18Holes")]
		public int greenFee18Holes;

		[XmlElementAttribute("GreenFee9Holes")]
		public int greenFee9Holes;

		[XmlElementAttribute("GreenFeeCtth")]
		public int greenFeeCtth;

		[XmlElement("HasBack9")]
		public bool hasBack9;

		[XmlElement("HasFront9")]
		public bool hasFront9;

		[XmlElement("ID")]
		public string id;

		[XmlElement("IsUserCreatedTournamentAllowed")]
		public bool isUserCreatedTournamentAllowed;

		[XmlElement("Name")]
		public string name;

		[XmlArray("PinConfigOptions")]
		[XmlArrayItem("PinConfigOption")]
		public PinConfigOption[] pinConfigOptions;

		[XmlElement("UserFriendlyName")]
		public string userFriendlyName;
		#endregion
	}
}
