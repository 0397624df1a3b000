using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Definition of one hole: its par, tees, the positions of its objects (tees, pins...) in course
/// coordinates (z up), and the camera coverages that picture it.
/// </summary>
[XmlRoot("holeDef")]
public class HoleDef
{
	/// <summary>
	/// A named point in course coordinates.
	/// </summary>
	public class Position
	{
		[XmlAttribute("id")]
		public string id;

		[XmlAttribute("x")]
		public float x;

		[XmlAttribute("y")]
		public float y;

		[XmlAttribute("z")]
		public float z;

		public Vector3 position
		{
			get { return new Vector3(x, y, z); }
		}

		/// <summary>
		/// The same point in the engine's axes (y up).
		/// </summary>
		public Vector3 unityPosition
		{
			get { return MathHelper.TorrifenToUnityPosition(position); }
		}
	}

	public class HoleDataDef
	{
		[XmlAttribute("par")]
		public int par;
	}

	/// <summary>
	/// A picture of the hole taken from one camera position; its tags say what it shows.
	/// </summary>
	public class CoverageDef
	{
		[XmlAttribute("id")]
		public string id;

		[XmlElement("cameraPos")]
		public Position cameraPos;

		[XmlAttribute("imageWidth")]
		public float imageWidth;

		[XmlAttribute("imageHeight")]
		public float imageHeight;

		/// <summary>
		/// Comma-separated tags.
		/// </summary>
		[XmlAttribute("tags")]
		public string tags;

		public bool HasTag(string tag)
		{
			if (string.IsNullOrEmpty(tags))
				return false;
			foreach (string t in tags.Split(','))
				if (t.Trim() == tag)
					return true;
			return false;
		}
	}

	[XmlAttribute("id")]
	public string id;

	[XmlElement("holeData")]
	public HoleDataDef holeData;

	[XmlArray("tees"), XmlArrayItem("tee")]
	public TeeDef[] teeDefs = new TeeDef[0];

	[XmlArray("renderObjects"), XmlArrayItem("renderObject")]
	public Position[] renderObjects = new Position[0];

	/// <summary>
	/// The tee with that id, or null.
	/// </summary>
	public TeeDef FindTeeDef(string teeId)
	{
		return Array.Find(teeDefs, t => t.id == teeId);
	}

	/// <summary>
	/// The position of the object with that id, or null.
	/// </summary>
	public Position FindRenderObjectPosition(string id)
	{
		return Array.Find(renderObjects, r => r.id == id);
	}
}
