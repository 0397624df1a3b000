/*
 * Adds multiplayer outcome data to a saved game: game name, whether it can resume, shot timeout,
 * per-player timeout seconds, credit amounts, tie and winner details, and a result reason held as
 * an enum behind an int attribute.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {
   public class SavedMultiplayerGame : SavedGame {
      
      [XmlAttribute("GameName")]
      public string gameName;

      [XmlAttribute("IsResumable")]
      public bool isResumable;

      [XmlAttribute("ShotTimeout")]
      public int shotTimeout;   

      /// <summary>
      /// A player's entry can be found with TimeoutSeconds.FindByUserId.
      /// </summary>
      [XmlArray("TimeoutSeconds"), XmlArrayItem("e")]
      public TimeoutSeconds[] timeoutSeconds;

      [XmlAttribute("CreditsWon")]
      public int creditsWon;

      [XmlAttribute("Fee")]
      public int fee;
		
      [XmlAttribute("IsTie")]
      public bool isTie;
      
      [XmlAttribute("Purse")]
      public int purse;

	   [XmlAttribute("ResultReason")]
	   public int resultReasonInt {
		   // Any integer is cast to GameResultReason without a range check.
		   get { return (int) resultReason; }
		   set { resultReason = (GameResultReason) value; }
	   }
         
      [XmlAttribute("SkinsWon")]
      public int skinsWon;   
      
      [XmlAttribute("Stake")]
      public int stake;

      [XmlAttribute("WinnerUserId")]
      public string winnerUserId;

      [XmlAttribute("WinnerUsername")]
      public string winnerUsername;

	   [XmlIgnore]
	   public GameResultReason resultReason;
   }
}
