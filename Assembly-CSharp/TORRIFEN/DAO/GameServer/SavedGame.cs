/*
 * Describes a saved game listed from the server: course, host, hole, scores and tournament
 * context. Typed values such as the save time, game mode, round type and swing device sit in
 * XmlIgnore fields. They reach XML only through wrapper properties that convert them to and from
 * numbers. actualGameType derives the effective game type from these fields.
 */
using System;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {
   public class SavedGame {
      
      [XmlAttribute("Datetime")]
      public long datetimeMs {
         // The save time travels as Unix milliseconds in UTC, and DateTimeHelper converts it to
         // and from savedOn.
         get { return DateTimeHelper.EncodeUnixMillisecondsUtc (savedOn); }
         set { savedOn = DateTimeHelper.DecodeUnixMillisecondsUtc (value); }
      }

      [XmlAttribute("GameMode")]
      public int gameModeInt {
         get { return (int) gameMode; }
         set { gameMode = (GameMode) value; }
      }

      [XmlAttribute ( "PlayType") ]
      public int tournamentRoundTypeInt {
         get {return (int) tournamentRoundType;}
         set {tournamentRoundType = (TournamentRoundType) value;}
      }

      public GameType actualGameType {
         // Here the choice depends on the round type: any non-default (nonzero) round type selects
         // tournamentSubtype, otherwise type is used; round type 0 with type 4 gives (GameType)4.
         get { return tournamentRoundType != default(TournamentRoundType) ? 
                        (GameType) tournamentSubtype : (GameType) type; }
      }

      [XmlAttribute("SwingDeviceType")]
      public byte swingDeviceTypeByte {
         // Cast to a byte for the attribute and back to the enum, with no check that the byte is a
         // defined SwingDeviceType member.
         get { return (byte) swingDeviceType; }
         set { swingDeviceType = (SwingDeviceType) value; }
      }

      // Fields -----------------------------------------------------------------------------
      
      [XmlAttribute("CourseId")]
      public string courseId;

      /// <summary>
      /// Kept as a raw int and not used by actualGameType.
      /// </summary>
      [XmlAttribute("GameType")]
      public int gameTypeInt;

      [XmlAttribute("HoleNumber")]
      public int holeNumber;

      [XmlAttribute("HostUsername")]
      public string hostUsername;

      [XmlAttribute("Id")]
      public string id;

      [XmlAttribute("InitialNumPlayers")]
      public int initialNumPlayers;

      [XmlAttribute("IsActiveMultiplayer")]
      public bool isActiveMultiplayer;

      [XmlAttribute("IsGreenFeeCourse")]
      public bool isGreenFeeCourse;

      /// <summary>
      /// Stored as text, not a number, so no parsing happens while deserializing.
      /// </summary>
      [XmlAttribute("NumOfHoles")]
      public string numOfHoles;

      [XmlAttribute("Score")]
      public int score;

      [XmlAttribute("Type")]
      public int type;

      [XmlAttribute("TournamentSubtype")]
      public int tournamentSubtype;

      [XmlAttribute("Name")]
      public string tournamentName;

      [XmlAttribute("EogChallengeId")]
      public string EndOfGameChallengeId;
    
      [XmlArray("TotalScores"), XmlArrayItem("e")]
      public TotalScore[] totalScores;

      [XmlAttribute("UseRealisticTerrain")]
      public bool useRealisticTerrain;

      [XmlAttribute("StarterBallId")]
      public string starterBallId;

      [XmlAttribute ("CoinEntryFee") ]
      public string coinEntryFee;

      [XmlAttribute( "IsAllInRiskPool" ) ]
      public bool isAllInRiskPool;

      [XmlAttribute("ASID")]
      public string ASID;

      [XmlIgnore]
      public DateTime savedOn;

      [XmlIgnore]
      public GameMode gameMode;

      [XmlIgnore]
      public TournamentRoundType tournamentRoundType;

      [XmlIgnore]
      public SwingDeviceType swingDeviceType;
   }
}
