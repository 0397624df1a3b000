/*
 * A per-player timeout in seconds, with a static helper that finds one player's entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {
   public class TimeoutSeconds {
      
      // Static Methods -------------------------------------------------
      public static TimeoutSeconds FindByUserId( IEnumerable<TimeoutSeconds> ts, string userId ) {
         // Returns the first entry whose userId matches exactly, or null if none does; a null
         // sequence throws.
         foreach (TimeoutSeconds t in ts) {
            if (t.userId == userId)
               return t;
         } 
         return null;
      }
      // Fields ---------------------------------------------------------

      [XmlAttribute("UserId")]
      public string userId;

      [XmlAttribute("Seconds")]
      public int seconds;

   }
}
