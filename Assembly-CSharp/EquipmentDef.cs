/*
 * Defines one equipment definition as read from XML: an id attribute plus a proShopData element.
 * That element carries store attributes such as prices, image names, level and tier requirements,
 * sort order, and enabled, hidden, rentable and resale flags. The tier is kept as an enum but is
 * stored in XML as a string, and minimumTierString converts between the two.
 * EquipmentDefRepository stores these objects and casts them to derived definition types.
 */
using System;
using System.Xml.Serialization;

public class EquipmentDef {
    [XmlAttribute("id")]
    public string Id;
    
    [XmlElement("proShopData")]
    public ProShopData proShopData;

    public class ProShopData {
        [XmlAttribute("brand")]
        public string brand;
        
        [XmlAttribute("model")]
        public string model;
        
        [XmlAttribute("color")]
        public string color;

		[XmlAttribute("price")]
        public int price;
        
        [XmlAttribute("priceRetail")]
        public int priceRetail;
        
        [XmlAttribute("objectType")]
        public string objectType;
        
        [XmlAttribute("imageSmall")]
        public string imageSmall;

        [XmlAttribute("imageMedium")]
        public string imageMedium;
        
        [XmlAttribute("imageLarge")]
        public string imageLarge;
        
        [XmlAttribute("imageExtra")]
        public string imageExtra;
        
        [XmlAttribute("featuredItems")]
        public string featuredItems;
        
        [XmlAttribute("minimumLevel")]
        public int minimumLevel;
        
        /// <summary>
        /// Not mapped directly; it is set through minimumTierString. When the attribute is absent
        /// it keeps Tier's default value.
        /// </summary>
        [XmlIgnore]
        public Tier minimumTier;

        /// <summary>
        /// The tier is written as the enum name. Enum.Parse is case-sensitive and throws
        /// ArgumentException for a name not in Tier, so an unknown minimumTier attribute makes
        /// deserialization fail.
        /// </summary>
        [XmlAttribute("minimumTier")]
        public string minimumTierString {
            get { return minimumTier.ToString(); }
            set { minimumTier = (Tier)Enum.Parse(typeof(Tier), value); }
        }

        [XmlElement("descriptionShort")]
        public string descriptionShort;

        [XmlElement("descriptionLong")]
        public string descriptionLong;

        [XmlAttribute("categories")]
        public string categories;

        [XmlAttribute("isIndividualResale")]
        public bool isIndividualResale;

        [XmlAttribute("sortOrder")]
        public int sortOrder;

        [XmlAttribute("isUnlockIgnored")]
        public bool isUnlockIgnored;
        
        [XmlAttribute("isRentable")]
        public bool isRentable;

        [XmlAttribute("isEnabled")]
        public bool isEnabled;

        [XmlAttribute("isHidden")]
        public bool isHidden;

        [XmlAttribute("replacementId")]
        public string replacementId;
    }

    /// <summary>
    /// Attribute-only holder of icon URLs, each paired with a class id: one pair for the item, one
    /// for its brand make and one for its brand model.
    /// </summary>
    public class IconDisplay {
        [XmlAttribute("iconUrl")]
        public string iconUrl;
        
        [XmlAttribute("iconClassId")]
        public string iconClassId;
        
        [XmlAttribute("brandMakeIconUrl")]
        public string brandMakeIconUrl;
        
        [XmlAttribute("brandMakeClassId")]
        public string brandMakeClassId;
        
        [XmlAttribute("brandModelIconUrl")]
        public string brandModelIconUrl;
        
        [XmlAttribute("brandModelClassId")]
        public string brandModelClassId;
    }
}
