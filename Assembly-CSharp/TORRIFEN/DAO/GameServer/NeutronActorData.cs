/*
 * Fills one actor's data from a single space-separated attValue attribute. Setting attValue runs
 * ParseAttValue, which assigns all seven fields together. The fields are ignored by XML and the
 * getter returns an empty string, so that setter is the only way these fields get values from XML.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {
   public class NeutronActorData {

      /// <summary>
      /// The token order that ParseAttValue expects; the first five placeholders match the Tag
      /// constants for actorNum, userId, username, state and isInvited.
      /// </summary>
      public const string kValues = "{n} {ui} {un} {s} {i} {pr} {p=Equipping}";

      // Fields ---------------------------------------------------------

      [XmlIgnoreAttribute]
      public int actorNum;
      [XmlIgnoreAttribute]
      public bool isInvited;
      [XmlIgnoreAttribute]
      public int revision;
      [XmlIgnoreAttribute]
      public NeutronActorState state;
      [XmlIgnoreAttribute]
      public string userId;
      [XmlIgnoreAttribute]
      public string username;
      [XmlIgnoreAttribute]
      public MpPlayerEquipState equipping;

      // Properties -----------------------------------------------------
      // This is here to make assigning client fields from server data easier. The fields above are assigned from values seen here
      // therefore client code may just assigned from item1.attValue to item2.attValue and ignore the above fields
      [XmlAttribute("attValue")]
      public string attValue {
         get {return string.Empty;}
         set {ParseAttValue (value);}
      }

      // Private Methods ------------------------------------------------

      private void ParseAttValue (string value)
      {
         // Splits on single spaces and keeps empty entries, so two adjacent spaces or a username
         // with a space changes the count and hits the exception below; a null value throws before
         // the check.
         string[] values = value.Split (new[] { " " }, System.StringSplitOptions.None);
         if (values.Length == 7) {
            // Example: "3 abc Bob 2 1 7 E" gives actorNum 3, userId abc, username Bob, a state
            // cast from 2, isInvited true and revision 7, with E passed to the equip decoder; a
            // non-numeric token in a numeric position makes int.Parse throw.
            actorNum = int.Parse (values [0]);
            userId = values [1];
            username = values [2];
            // The cast does not check that the number is a defined NeutronActorState member.
            state = (NeutronActorState)int.Parse (values [3]);
            // Only the exact value 1 means invited; 0, 2 or any other integer gives false.
            isInvited = int.Parse( values[ 4 ]) == 1;
            revision = int.Parse (values [5]);
            equipping = MpPlayerEquipStateHelper.Decode( values[ 6 ]);
         } else {
            throw new XmlParseException ("Wrong number of fields in att values.");
         }
      }

      // Classes --------------------------------------------------------

      public static class Tag {
         const string active = "{o}";
         const string actorNum = "{n}";
         const string actorSessionId = "{a}";
         const string allActors = "{p}";
         const string dateTime = "{d}";
         const string gameState = "{gs}";
         const string lobby = "{ul}";
         const string maxAS = "{x}";
         const string message = "{t}";
         const string minAS = "{m}";
         const string numActivated = "{c}";
         const string isInvited = "{i}";
         const string numRemainingEvents = "{q}";
         const string playerNum = "{r}";
         const string pool = "{mp}";
         const string state = "{s}";
         const string userId = "{ui}";
         const string username = "{un}";
      }
   }
}
