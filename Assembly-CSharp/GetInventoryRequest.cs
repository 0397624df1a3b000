using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// Loads the player's equipment: the clubs, bags and balls owned, which of them are equipped,
/// and which rented clubs have expired.
/// </summary>
public class GetInventoryRequest : NeutronRequest
{
	public class InventoryItem
	{
		[XmlAttribute("Id")]
		public string id;

		[XmlAttribute("IsEquipped")]
		public bool isEquipped;

		[XmlAttribute("IsExpired")]
		public bool isExpired;

		/// <summary>
		/// The iron set a club belongs to, if any.
		/// </summary>
		[XmlAttribute("ClubSetId")]
		public string clubSetId;
	}

	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlArray("Clubs"), XmlArrayItem("e")]
		public InventoryItem[] clubs;

		[XmlArray("Bags"), XmlArrayItem("e")]
		public InventoryItem[] bags;

		[XmlArray("Balls"), XmlArrayItem("e")]
		public InventoryItem[] balls;

		[XmlIgnore]
		public IEnumerable<InventoryItem> items
		{
			get { return (clubs ?? new InventoryItem[0]).Concat(bags ?? new InventoryItem[0]).Concat(balls ?? new InventoryItem[0]); }
		}

		[XmlIgnore]
		public bool expiredClubs
		{
			get { return clubs != null && clubs.Any(c => c.isExpired); }
		}
	}

	public Response response;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "GetInventory"; } }

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
