/*
 * Holds difficulty ranks read from a CourseDifficulties XML document: per-course stroke-play and
 * CTTH rankings, tee, pin, wind and green-speed ranks, and default settings per ranked tier. A
 * shared copy sits in the static instance property. The lookup methods search the lists by id with
 * List.Find, so the first entry with a matching id wins. They return 0f when a course or play type
 * is missing rather than failing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot( "CourseDifficulties" )]
public class CourseDifficulties {

	/// <summary>
	/// The CTTH list and the Courses list both use Course elements but sit under different parents,
	/// so each holds its own course ids and rankings.
	/// </summary>
	[XmlArray("CTTH"), XmlArrayItem("Course")]
	public List<CTTHCourse> ctthCourses = new List<CTTHCourse>();

    [XmlArray( "Courses" ), XmlArrayItem( "Course" )]
    public List<RankingCourse> rankingCourses = new List<RankingCourse>();

    [XmlArray( "Tees" ), XmlArrayItem( "Tee" )]
    public List<Tee> tees = new List<Tee>();

    [XmlArray( "Pins" ), XmlArrayItem( "Pin" )]
    public List<Pin> pins = new List<Pin>();

    [XmlArray( "Winds" ), XmlArrayItem( "Wind" )]
    public List<Wind> winds = new List<Wind>();

    [XmlArray( "GreenSpeeds" ), XmlArrayItem( "GreenSpeed" )]
    public List<GreenSpeeds> greenSpeeds = new List<GreenSpeeds>();

    [XmlArray( "RankedTierDefaults" ), XmlArrayItem( "Tier" )]
    public List<RankedTierDefaults> rankedTierDefaults = new List<RankedTierDefaults>();

    /// <summary>
    /// Null until assigned; callers reach the lookups through it.
    /// </summary>
    public static CourseDifficulties instance
    {
        get;
        set;
    }

    public float GetStrokePlayCourseRanking( string courseId, StrokePlayEntry.StrokePlayType holeSelection )
    {
        RankingCourse course = rankingCourses.Find( rc => rc.id == courseId );
        if( course != null )
        {
            // Random3 has no rank of its own and is scored with the Full18 entry, so a course
            // needs only Full18 listed to rank either selection.
            StrokePlayEntry.StrokePlayType courseTypeSelection = holeSelection;
			if( courseTypeSelection == StrokePlayEntry.StrokePlayType.Random3 )
			{
				courseTypeSelection = StrokePlayEntry.StrokePlayType.Full18;
			}
			
            var playType = course.playTypes.Find( pt => pt.strokePlayType == courseTypeSelection );
            if( playType != null )
            {
                return playType.rank;
            }
        }
        return 0f;
    }

    /// <summary>
    /// Same lookup as the overload above, with the course id and hole selection taken from the
    /// PlayCourse; the two must change together to stay consistent.
    /// </summary>
    public float GetStrokePlayCourseRanking(GameSelectionCommand.PlayCourse course)
    {
        var rankingCourse = rankingCourses.Find(rc => rc.id == course.courseData.courseId);
        if (rankingCourse != null)
        {
            var courseTypeSelection = course.holeSelection;
            if (courseTypeSelection == StrokePlayEntry.StrokePlayType.Random3)
            {
                courseTypeSelection = StrokePlayEntry.StrokePlayType.Full18;
            }

            var playType = rankingCourse.playTypes.Find(pt => pt.strokePlayType == courseTypeSelection);
            if (playType != null)
            {
                return playType.rank;
            }
        }
        return 0f;
    }
	    
	public float GetCTTHCourseRanking(GameSelectionCommand.PlayCourse course)
	{
		var CTTHCourse = ctthCourses.Find(cc => cc.id == course.courseData.courseId);
		// Missing course ids rank as 0f, matching the stroke-play lookups.
		return CTTHCourse != null ? CTTHCourse.ranking : 0f;
	}

    public RankedTierDefaults GetRankedTierDefaultsForTier( Tier tier )
    {
        var defaults = rankedTierDefaults.Find( rt => rt.tier == tier );
	    // Unknown tiers fall back to the first listed defaults; the result is null only when the
	    // list is empty.
	    if( defaults == null && rankedTierDefaults.Count > 0 )
		{
			defaults = rankedTierDefaults[ 0 ];
		}
		
        return defaults;
    }

	public class CTTHCourse {
		[XmlAttribute("Id")]
		public string id;
		
		[XmlAttribute ("Ranking")]
		public float ranking;
	}
	
	public class RankingCourse
	{
		[XmlAttribute("Id")]
        public string id;

        /// <summary>
        /// One rank per stroke-play type; lookups use the first entry whose type matches.
        /// </summary>
        [XmlArray("StrokePlayTypes"), XmlArrayItem("StrokePlayType")]
        public List<StrokePlayType> playTypes = new List<StrokePlayType>();
		
		public class StrokePlayType
		{
			[XmlAttribute ("Id")]
			public StrokePlayEntry.StrokePlayType strokePlayType;
			
			[XmlAttribute ("rank")]
			public float rank;
		}
	}
	
	public class Tee
	{
		[XmlAttribute("Id")]
        public string id;

        [XmlAttribute("rank")]
        public float rank;
	}
	
	public class Pin
	{
		[XmlAttribute("Id")]
        public string id;

        [XmlAttribute("rank")]
        public float rank;
	}
	
	/// <summary>
	/// Keyed by an enum value rather than by a string id, unlike Tee and Pin.
	/// </summary>
	public class Wind
	{
		[XmlAttribute("Id")]
        public WindSpeed windspeed;

        [XmlAttribute("rank")]
        public float rank;
	}
	
	public class GreenSpeeds
	{
		[XmlAttribute("Id")]
        public GreenSpeed greenSpeed;

        [XmlAttribute("rank")]
        public float rank;
	}
	
	public class Lie
	{
		[XmlAttribute("Id")]
        public Lies lie;

        [XmlAttribute("rank")]
        public float rank;
	}

    /// <summary>
    /// Default course settings for one tier, keyed by the Id attribute; XmlSerializer reads the
    /// enum attributes by their member names.
    /// </summary>
    public class RankedTierDefaults
    {
        [XmlAttribute( "Id" )]
        public Tier tier;

        [XmlAttribute( "Pin" )]
        public string pin;

        [XmlAttribute( "Tee" )]
        public string tee;

        [XmlAttribute( "GreenSpeed" )]
        public GreenSpeed greenSpeed;
	       
        [XmlAttribute( "Wind" )]
        public WindSpeed windSpeed;

        [XmlAttribute( "Lies" )]
        public Lies lies;
    }
}
