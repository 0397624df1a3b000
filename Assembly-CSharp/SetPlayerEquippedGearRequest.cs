using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Saves the gear the player wears: the equipped gear codes and, once appearance gear is
/// unlocked, the appearance gear codes. A list left null is not sent.
/// </summary>
public class SetPlayerEquippedGearRequest : NeutronRequest
{
	public IEnumerable<string> playerEquippedGear;
	public IEnumerable<string> playerAppearanceGear;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "SetPlayerEquippedGear"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		if (playerEquippedGear != null)
			p.Add("EquippedGear", string.Join(",", playerEquippedGear.ToArray()));
		if (playerAppearanceGear != null)
			p.Add("AppearanceGear", string.Join(",", playerAppearanceGear.ToArray()));
	}
}
