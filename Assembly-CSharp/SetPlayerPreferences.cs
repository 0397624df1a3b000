/// <summary>
/// Saves the player's country club pass choices and equipment mode (1 on, 0 off).
/// </summary>
public class SetPlayerPreferences : NeutronRequest
{
	public int? AutoActivateCCPass;
	public int? AutoAllowCCPassFund;
	public int CustomEquipment;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "SetPlayerPreferences"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		if (AutoActivateCCPass.HasValue)
			p.Add("AutoActivateCCPass", AutoActivateCCPass.Value.ToString());
		if (AutoAllowCCPassFund.HasValue)
			p.Add("AutoAllowCCPassFund", AutoAllowCCPassFund.Value.ToString());
		p.Add("CustomEquipment", CustomEquipment.ToString());
	}
}
