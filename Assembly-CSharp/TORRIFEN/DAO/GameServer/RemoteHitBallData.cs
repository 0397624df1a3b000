/*
 * Extends the base hit-ball data with another player's swing settings as flat XML attributes. The
 * aim position and accuracy region are held as a Vector3 and an enum. Wrapper properties convert
 * them to and from XML on each get or set.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {
   public class RemoteHitBallData : BaseHitBallData {

      // Properties -----------------------------------------------------

      [XmlAttribute ("AccuracyRegion")]
      public string accuracyRegionString {
         // Conversion is left to ToString one way and EnumConverter the other, so a value survives
         // a round trip only if StringToAccuracyRegion accepts the ToString form.
         get{ return accuracyRegion.ToString();}
         set{ accuracyRegion = EnumConverter.StringToAccuracyRegion(value);}
      }

      [XmlAttribute ("AimXPos")]
      public float aimXPos {
         get {return aimPos.x;}
         set {aimPos.x = value;}
      }

      [XmlAttribute ( "AimYPos")]
      public float aimYPos {
         get {return aimPos.y;}
         set {aimPos.y = value;}
      }

      [XmlAttribute ( "AimZPos")]
      public float aimZPos {
         get {return aimPos.z;}
         set {aimPos.z = value;}
      }

      // Fields ---------------------------------------------------------
     
      [XmlAttribute ( "Accuracy" )]
      public float accuracy;

      [XmlIgnore]
      public AccuracyRegion accuracyRegion;
      [XmlIgnore]
      public Vector3 aimPos;
      
      [XmlAttribute ( "ClubId" ) ]
      public string clubId;

      [XmlAttribute ( "DrawFade" ) ]
      public float drawFade;

      [XmlAttribute ( "Power" )]
      public float power;
      
      [XmlAttribute ( "SwingType" ) ] 
      public SwingType swingType;
   }
}
