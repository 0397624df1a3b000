/*
 * Describes a hole's ambient sounds and mini-map as read from XML rooted at a hole element. The
 * map's GetMiniMapAsset walks its asset array and returns the first asset whose id equals the
 * requested one, or null when none does.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("hole")]
public class CoverageIncludeDef
{
    [XmlElement( "ambientSounds" )]
    public AmbientSounds sounds;

    [XmlElement( "map" )]
    public MiniMap miniMap;

    //====================================================
    public class AmbientSounds
    {
        [XmlElement( "ambientBackgroundSound" )]
        public AmbientBackgroundSound background;

        /// <summary>
        /// No item name is given, so XmlSerializer expects each entry under an element named after
        /// the type, AmbientSound.
        /// </summary>
        [XmlArray( "AmbientSounds" )]
        public AmbientSound[] ambients;
    }

    //====================================================
    public class AmbientSound
    {
        /// <summary>
        /// Attributes without a name take the field's name, so these read id, assetId, surfaceId,
        /// minDistance and maxDistance.
        /// </summary>
        [XmlAttribute]
        public string id;
        [XmlAttribute]
        public string assetId;
        [XmlAttribute]
        public string surfaceId;
        [XmlAttribute]
        public int minDistance;
        [XmlAttribute]
        public int maxDistance;
    }

    //====================================================
    public class AmbientBackgroundSound
    {
        [XmlAttribute]
        public string id;
        [XmlAttribute]
        public string assetId;
    }

    //====================================================
    public class MiniMap
    {
        [XmlAttribute]
        public string id;
        [XmlAttribute]
        public int mapLeftXPos;
        [XmlAttribute]
        public int mapRightXPos;
        [XmlAttribute]
        public string url;

        /// <summary>
        /// Repeated mapAsset elements sit directly inside map, with no wrapping element.
        /// </summary>
        [XmlElement( "mapAsset" )]
        public MiniMapAsset[] mapAsset;

        /// <summary>
        /// Linear search; with duplicate ids the earliest asset in document order is returned.
        /// </summary>
        public MiniMapAsset GetMiniMapAsset( string assetId ) {
            foreach ( var asset in mapAsset ) {
                if ( asset.id == assetId ) {
                    return asset;
                }
            }
            return null;
        }
    }

    //====================================================
    public class MiniMapAsset
    {
        [XmlAttribute]
        public float feetPerPixel;

        [XmlAttribute]
        public string id;

        [XmlAttribute]
        public string linkage;

        [XmlAttribute]
        public float mapRot;

        [XmlAttribute]
        public float objXPos;

        [XmlAttribute]
        public float objYPos;

        [XmlAttribute]
        public float offsetX;

        [XmlAttribute]
        public float offsetY;

        [XmlAttribute]
        public float objRot;

        [XmlAttribute]
        public float tabletFeetPerPixel;

        [XmlAttribute]
        public float tabletPosX;

        [XmlAttribute]
        public float tabletPosY;

        [XmlAttribute]
        public float pivotX;

        [XmlAttribute]
        public float pivotY;

        /// <summary>
        /// Keeps 512 when the XML omits this attribute, because the initializer runs before
        /// deserialization; the other fields default to 0.
        /// </summary>
        [XmlAttribute]
        public float tabletPosXLeft = 512;
    }
}
