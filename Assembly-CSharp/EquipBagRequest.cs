/// <summary>
/// Equips one of the player's bags with the setup stored under bagSetNumber.
/// </summary>
public class EquipBagRequest : NeutronRequest
{
	public string bagId;
	public int bagSetNumber;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "EquipBag"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("BagId", bagId);
		p.Add("BagSetNumber", bagSetNumber.ToString());
	}
}
