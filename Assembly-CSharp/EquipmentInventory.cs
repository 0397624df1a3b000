/*
 * XML layout of an inventory: a list of slots and a custom-equipment flag. Each slot has a slot
 * type, a list of item thumbnails, and optional recommended and custom items.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using TORRIFEN.DAO.ProShop;

[XmlRoot("Inventory")]
public class EquipmentInventory
{
    public class InventorySlot {
        [XmlElement("SlotType")]
        public TopEquipmentInventory.DictionaryKey slotType;
        
        [XmlArray("Items")]
        [XmlArrayItem("ItemThumbnail")]
        public List<Item> items;
        
        [XmlElement("RecommendedItem")]
        public Item recommendedItem;
        
        [XmlElement("CustomItem")]
        public Item customItem;
        
        /// <summary>
        /// slotItems is neither read from nor written to XML.
        /// </summary>
        [XmlIgnore]
        public List<Item> slotItems;
    }
	
	[XmlArray("Slots")]
	[XmlArrayItem("InventorySlot")]
    public List<InventorySlot> inventorySlots;

    [XmlElement("CustomEquipment")]
    public bool customEquipment;
}
