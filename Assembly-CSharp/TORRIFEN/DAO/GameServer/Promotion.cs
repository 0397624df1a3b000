using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {

//<promotion name="p1" items="item1_id,item2_id"/>
//<promotion name="p4" items="item1_id,item2_id">
//  <detailedItems>
//    <e>
//      <gameObjects>
//        <e id="item1_id" />
//        <e id="item2_id" />
//      </gameObjects>
//    </e>
//    <e>
//      <gameObjects>
//        <e id="item3_id" />
//        <e id="item4_id" />
//      </gameObjects>
//    </e>
//  </detailedItems>
//</promotion>

   public class Promotion {

      // attributes -----------------------------------------------------
      [XmlAttribute( "name" )]
      public string Name;
	
      /// <summary>
      /// The raw comma-separated id list shown above; it is not split here.
      /// </summary>
      [XmlAttribute( "items" )]
      public string Items;

      // element arrays -------------------------------------------------
      [XmlArray( "detailedItems" ), XmlArrayItem( "e" ) ]
      public PromotionItem[] DetailedItems;
   }
}
