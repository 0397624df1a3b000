using System.Collections.Generic;

/// <summary>
/// Saves what the player carries: the bag (with its setup number), the ball and the clubs.
/// </summary>
public class SaveBagRequest : NeutronRequest
{
	public string bagId;
	public int bagSetNumber;
	public string ballId;
	public List<string> clubIds = new List<string>();

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "SaveBag"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		if (!string.IsNullOrEmpty(bagId))
		{
			p.Add("BagId", bagId);
			p.Add("BagSetNumber", bagSetNumber.ToString());
		}
		p.Add("BallId", ballId);
		p.Add("ClubIds", string.Join(",", clubIds.ToArray()));
	}
}
