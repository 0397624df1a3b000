/*
 * Inbox component for a sponsor pack that adds a sponsor attribute to the pack count and colour
 * required by IItemInboxPackComponentData.
 */
using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer.Interfaces;

namespace TORRIFEN.DAO.GameServer{

   [XmlRoot("ItemInboxSponsorPackComponent")]
   public class ItemInboxSponsorPackComponentData : IItemInboxPackComponentData
   {

      // attributes -----------------------------------------------------
      [XmlAttributeAttribute("sponsor")]
      public string Sponsor;

      #region IItemInboxPackComponentData implementation

      /// <summary>
      /// Uses the same attribute names as the store pack component, so code can read either one
      /// through the shared interface.
      /// </summary>
      [XmlAttributeAttribute("count")]
      public int Count { get; set; }

      [XmlAttributeAttribute("packColor")]
      public string PackColor { get; set; }

      #endregion

   }
}
