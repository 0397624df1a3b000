/*
 * Extends game setup data with what a game needs to resume: awards, the Hio challenge flag, the
 * actor who plays next and one GameState per player. Each GameState holds that player's ball
 * position, surface, tournament context, pass flags and HoleState records for each hole. Several
 * values arrive as text or ints and are converted by wrapper properties into XmlIgnore fields.
 * FindGameStateByUserId looks up one player in that array.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {
   public class ResumeGameData : GameSetupData {

      [XmlArray("Awards"), XmlArrayItem("e")]
      public Award[] awards;

      [XmlAttribute ( "IsHioChallengeActive" ) ]
      public bool isHioChallengeActive;

      [XmlAttribute ( "NextUserActorNum" )]
      public int nextUserActorNum;

      [XmlArray("GameData"), XmlArrayItem( "e")]
      public GameState[] gameState;

      // Methods (Public) -----------------------------------------------
      public GameState FindGameStateByUserId( string userId ) {
         // A linear scan that returns the first exact, case-sensitive userId match; a null
         // gameState throws on Length, and when nothing matches a general Exception names the
         // missing id.
         for (int i = 0; i < gameState.Length; i++) {
            if (gameState[i].userId == userId)
               return gameState[i];
         }
         throw new System.Exception("Could not find game state for userId: " + userId);
      }
      // Classes --------------------------------------------------------
      public class HoleState {

         [XmlAttribute("Score")]
         public int score;

         [XmlAttribute ( "IsComplete" )]
         public bool isComplete;

         [XmlAttribute ( "GIR" ) ]
         public bool isGIR;

         [XmlAttribute ( "Fairway" ) ]
         public bool isFairway;

         [XmlAttribute ( "Putts" ) ]
         public int putts;

         [XmlAttribute ( "HasConcededHole" ) ]
         public bool hasConcededHole;

         [XmlAttribute ( "SkinsWon")]
         public int	skinsWon;

         [XmlAttribute ( "SkinsLost")]
         public int skinsLost;

         [XmlAttribute ("Penalty")]
         public int penalty;

         [XmlAttribute ( "Distance" ) ]
         public int distance;

         [XmlAttribute ( "Surface" ) ]
         public string surface;

         [XmlAttribute ( "PointsAwarded" ) ]
         public int pointsAwarded;
      }

      /// <summary>
      /// One player's saved position and game context; fields marked XmlIgnore get their values
      /// only through the string or int properties above them.
      /// </summary>
      public class GameState {

         [XmlAttribute("FinalPosition")]
         public string finalPositionString {
            // RequestHelper encodes and decodes the position; finalPosition is nullable so the
            // position can be absent.
            get { return RequestHelper.EncodeOptionalVector3(finalPosition); }
            set { finalPosition = RequestHelper.DecodeOptionalVector3(value); }
         }

        [XmlAttribute("SurfaceDepth")]
        public string surfaceDepthString
        {
            // Written with invariant culture so the decimal separator is always a period.
            get { return surfaceDepth.ToString(System.Globalization.CultureInfo.InvariantCulture); }
            set
            {
                // Null or empty text gives a depth of 0, and so does an absent attribute, since
                // the setter is then never called; "0.25" parses as 0.25 on any device locale, and
                // malformed text throws FormatException.
                if (value == null || value == string.Empty)
                    surfaceDepth = 0;
                else
                    surfaceDepth = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

         [XmlAttribute("PlayType")]
         public int tournamentRoundTypeInt
         {
            get { return (int) tournamentRoundType; }
            // Any integer is cast to TournamentRoundType, even one that matches no member.
            set { tournamentRoundType = (TournamentRoundType) value; }
         }

         [XmlAttribute("UsePass")]
         public string usePassString
         {
            get { return usePass.ToString(); }
            // Only True, true or 1 give true; TRUE, 0, empty or null all give false, and the
            // getter writes True or False.
            set { usePass = value == "True" || value == "true" || value == "1"; }
         }

         [XmlAttribute("UseSuperPass")]
         public string useSuperPassString
         {
            get { return useSuperPass.ToString(); }
            set { useSuperPass = value == "True" || value == "true" || value == "1"; }
         }

        [XmlAttribute("UserId")]
        public string userId;

        [XmlAttribute("Username")]
        public string username;

        [XmlAttribute("Rank")]
        public string rank;

        [XmlIgnore]
        public Nullable<Vector3> finalPosition;

        [XmlAttribute( "SurfaceId")]
        public string surfaceId;  

        [XmlIgnore]
        public float surfaceDepth;

        [XmlAttribute ( "FinalLieAngle" ) ]
        public string finalLieAngle;

        [XmlAttribute ( "FootAngle" ) ]
        public string footAngle;

        [XmlAttribute("TotalScore")]
        public int totalScore;   

        [XmlAttribute("TournamentId")]
        public string tournamentId;

        [XmlAttribute("TournamentPath")]
        public string tournamentPath;

        [XmlAttribute("TournamentGroupId")]
        public string tournamentGroupId;

        [XmlIgnore]
        public TournamentRoundType tournamentRoundType;

        [XmlAttribute("Type")]
        public int type;

        [XmlAttribute("TournamentSubtype")]
        public int tournamentSubType;

        [XmlAttribute("GameType")]
        public int gameType;

        [XmlIgnore]
        public bool usePass;

        [XmlIgnore]
        public bool useSuperPass;

        [XmlArray("Holes"),XmlArrayItem("e")]
        public HoleState[] holes;   

        [XmlAttribute ( "RestrictSlowMeter" ) ]
        public int restrictSlowMeter;      
        
        public GameType actualGameType 
        {
            // A zero gameType makes type the source, otherwise tournamentSubType: gameType 0 with
            // type 3 gives (GameType)3, and gameType 2 with tournamentSubType 5 gives (GameType)5.
            get { return gameType == 0 ? (GameType)type : (GameType)tournamentSubType; }
        }
      }
   }
}
