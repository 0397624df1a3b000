/*
 * Inbox component for a store pack, carrying only the count and pack colour attributes that
 * IItemInboxPackComponentData requires.
 */
using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer.Interfaces;

namespace TORRIFEN.DAO.GameServer{
   [XmlRoot( "ItemInboxStorePackComponent" )]
   public class ItemInboxStorePackComponentData : IItemInboxPackComponentData
   {

      #region IItemInboxPackComponentData implementation

      [XmlAttributeAttribute("count")]
      public int Count { get; set; }

      [XmlAttributeAttribute("packColor")]
      public string PackColor { get; set; }

      #endregion

   }
}
