/*
 * Inbox component identified by a code attribute, which draws itself by handing itself to a
 * SpinnerAndScratchPanel.
 */
using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer.Interfaces;

namespace TORRIFEN.DAO.GameServer{
   [XmlRoot( "ItemInboxStaticNotificationComponent" )]
   public class ItemInboxStaticNotificationComponentData : IItemInboxCustomDisplay
   {

      // attributes -----------------------------------------------------
      [XmlAttributeAttribute("code")]
      public string Code;

      #region IItemInboxCustomComponentData implementation

      public void Render( SpinnerAndScratchPanel spinnerAndScratchPanel, ItemInboxServerGameEntity itemInboxServerGameEntity) {
         // Passes this as its concrete type, so the compiler picks the panel's Render overload for
         // this class, not a general one.
         spinnerAndScratchPanel.Render( itemInboxServerGameEntity, this );
      }

      #endregion

   }
}
