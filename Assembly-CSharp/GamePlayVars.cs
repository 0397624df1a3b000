/*
 * Holds gameplay tuning values read from XML through XmlSerializer, which maps each public field
 * to the child element or attribute named in its attribute. The root object groups its settings
 * into four nested sections and two lists. Each section is a separate class deserialized on its
 * own element. Values are parsed in XML Schema formats rather than the current culture, so "2.5"
 * reads as 2.5 everywhere. An int attribute holding text like "1.5" makes deserialization throw.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// Contains anything that may need to be tweaked during gameplay
/// </summary>
public class GamePlayVars {

  /// <summary>
  /// Each section maps to one child element. If that element is missing from the XML, its field is
  /// left null.
  /// </summary>
  [XmlElement("aimGridVars")]
  public AimGridVars aimGridVars;

  [XmlElement("distanceVars")]
  public DistanceVars distanceVars;

  [XmlElement("suspense")]
  public Suspense suspense;

  [XmlElement("timingVars")]
  public TimingVars timingVars;

  /// <summary>
  /// Items sit inside a wrapper, as in &lt;gimmes&gt;&lt;gimmeDef distance="3"/&gt;&lt;/gimmes&gt;,
  /// which yields one GimmeDef with distance 3, ranked false and tier Tier.Default. The field has
  /// no initializer, so it stays null when the wrapper is missing.
  /// </summary>
  [XmlArray("gimmes")]
  [XmlArrayItem("gimmeDef")]
  public List<GimmeDef> gimmies;

  [XmlArray("skyTrakAutoPutt")]
  [XmlArrayItem("autoPuttDef")]
  public List<SkyTrakAutoPuttDef> skyTrakAutoPuttDef;

  /// <summary>
  /// All values are attributes on the single aimGridVars element. Any attribute left out keeps its
  /// field at 0.
  /// </summary>
  public class AimGridVars {

    // Ball Materials
    
    [XmlAttribute("avatarAlphaRange")]
    public int avatarAlphaRange;

    // Putting
    [XmlAttribute("puttLineSize")]
    public int puttLineSize;
    [XmlAttribute("puttGridSize")]
    public int puttGridSize;
    [XmlAttribute("puttGradientRange")]
    public float puttGradientRange;
    [XmlAttribute("puttGridMargin")]
    public int puttGridMargin;
    [XmlAttribute("puttGridSpeed")]
    public float puttGridSpeed;
    [XmlAttribute("puttGridArrowDistance")]
    public int puttGridArrowDistance;

    // Chipping
    [XmlAttribute("chipGridSize")]
    public int chipGridSize;
    [XmlAttribute("chipGridMargin")]
    public int chipGridMargin;
    [XmlAttribute("chipGridSpeed")]
    public float chipGridSpeed;
    [XmlAttribute("chipGridArrowDistance")]
    public int chipGridArrowDistance;

    // Approach
    [XmlAttribute("approachGridSize")]
    public int approachGridSize;
    [XmlAttribute("approachGridMargin")]
    public int approachGridMargin;
    [XmlAttribute("approachGridSpeed")]
    public float approachGridSpeed;
    [XmlAttribute("approachGridArrowDistance")]
    public int approachGridArrowDistance;
    [XmlAttribute("approachExpandedDistance")]
    public int approachExpandedDistance;
    [XmlAttribute("approachOffGreenDistance")]
    public int approachOffGreenDistance;
    [XmlAttribute("approachAvatarDistance")]
    public int approachAvatarDistance;
    [XmlAttribute("approachSmallPipSlopeThreshold")]
    public float approachSmallPipSlopeThreshold;
    [XmlAttribute("approachSmallPipSlopeSpeedFactor")]
    public float approachSmallPipSlopeSpeedFactor;
    [XmlAttribute("approachGridScaleFactor")]
    public float approachGridScaleFactor;
    [XmlAttribute("approachGridGroundShotThreshold")]
    public int approachGridGroundShotThreshold;
    
    // Green contours
    [XmlAttribute("contourSliceCount")]
    public int contourSliceCount;
    [XmlAttribute("contourCount")]
    public int contourCount;
    [XmlAttribute("contourGapInc")]
    public int contourGapInc;
    [XmlAttribute("contourFrameInc")]
    public int contourFrameInc;
  }

  /// <summary>
  /// Plain integer attributes on one element. A missing attribute reads as 0.
  /// </summary>
  public class DistanceVars {

    [XmlAttribute("accuracyAwardDistance")]
    public int accuracyAwardDistance;
    [XmlAttribute("suspenseShotDistance")]
    public int suspenseShotDistance;
    [XmlAttribute("beautifulShotDistance")]
    public int beautifulShotDistance;
    [XmlAttribute("autoReplayMinYardsFromPin")]
    public int autoReplayMinYardsFromPin;
    [XmlAttribute("autoReplayMinFeetToPin")]
    public int autoReplayMinFeetToPin;
    [XmlAttribute("autoReplayBlitzMinInchesToPin")]
    public int autoReplayBlitzMinInchesToPin;
    [XmlAttribute("autoReplayMaxYardsFromPin")]
    public int autoReplayMaxYardsFromPin;
    [XmlAttribute("autoReplayBlitzMaxYardsFromPin")]
    public int autoReplayBlitzMaxYardsFromPin;
    [XmlAttribute("autoReplayBlitzMaxFeetToPin")]
    public int autoReplayBlitzMaxFeetToPin;
    [XmlAttribute("autoReplayMaxFeetToPin")]
    public int autoReplayMaxFeetToPin;
    [XmlAttribute("autoReplayPuttDistance")]
    public int autoReplayPuttDistance;
    [XmlAttribute("hideMarkerDistanceFromCamera")]
    public int hideMarkerDistanceFromCamera;

    [XmlAttribute("firstTimeUserShotDistance")]
    public int firstTimeUserShotDistance;   
  }

  public class Suspense {

    /// <summary>
    /// XmlElement on a list, with no XmlArray, means shotType elements repeat directly inside
    /// &lt;suspense&gt; with no wrapper. The initializer leaves an empty list rather than null when
    /// there are none.
    /// </summary>
    [XmlElement("shotType")]
    public List<ShotType> shotTypes = new List<ShotType>();

    public class ShotType {

      [XmlAttribute("id")]
      public string id;
      [XmlAttribute("defaultDistanceInFeet")]
      public float defaultDistanceInFeet;

      /// <summary>
      /// shotDefinition elements likewise repeat directly under their shotType, and the list stays
      /// empty if none appear.
      /// </summary>
      [XmlElement("shotDefinition")]
      public List<ShotDefinition> shotDefinitions = new List<ShotDefinition>();

      /// <summary>
      /// Each definition pairs a shot distance with a distance from the pin, both read as floats
      /// from attributes.
      /// </summary>
      public class ShotDefinition {
        [XmlAttribute("shotDistanceInFeet")]
        public float shotDistanceInFeet;
        [XmlAttribute("distanceFromPinInFeet")]
        public float distanceFromPinInFeet;
      }
    }
  }

  /// <summary>
  /// Fields mix int and float types, so the pause and timer attributes declared int must be whole
  /// numbers in the XML.
  /// </summary>
  public class TimingVars {
  
    [XmlAttribute("multiplayerShotTimer")]
    public int multiplayerShotTimer;
    [XmlAttribute("postShotPause")]
    public float postShotPause;
    [XmlAttribute("scorecardPause")]
    public int scorecardPause;
    [XmlAttribute("singleHolePause")]
    public float singleHolePause;
    [XmlAttribute("replayCompletePause")]
    public float replayCompletePause;
    [XmlAttribute("pinDistanceUiPerc")]     // What % of the screen should the pin distance use
    public int pinDistanceUiPerc;
  }

  public class GimmeDef {
    /// <summary>
    /// Accepts only the XML Schema boolean forms "true", "false", "1" or "0"; anything else fails
    /// deserialization.
    /// </summary>
    [XmlAttribute("ranked")]
    public bool ranked;
    [XmlAttribute("distance")]
    public float distance = 0;
    /// <summary>
    /// Read by enum member name, so the attribute text must match a Tier member exactly.
    /// </summary>
    [XmlAttribute("tier")]
    public Tier tier = Tier.Default;

  }

  public class SkyTrakAutoPuttDef {
    [XmlAttribute("strokes")]
    public int strokes = 0;
    /// <summary>
    /// A definition without a distance attribute keeps -1 here rather than 0.
    /// </summary>
    [XmlAttribute("distance")]
    public float distance = -1f;

  }
}
