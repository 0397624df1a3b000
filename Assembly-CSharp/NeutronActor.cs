/*
 * Holds one actor's number, revision, state, identity and invite flag, plus a string property map;
 * equipState is stored in that map under Equipping, encoded by MpPlayerEquipStateHelper, and reads
 * as None when absent.
 */
using System.Collections.Generic;
using TORRIFEN.DAO.GameServer;

public class NeutronActor
{
	public const string kPropertyEquipping = "Equipping";
	public const string kPropertyChatSession = "ChatSession";

	public int actorNum;
	public int revision;
	public NeutronActorState state;
	public string userId;
	public string username;
	public JalleviaActorState jalleViaState;
	public bool isInvited;
	public MpPlayerEquipState equipState
	{
		get {
			string encodedValue;
			if (properties.TryGetValue(kPropertyEquipping, out encodedValue)) {
				return MpPlayerEquipStateHelper.Decode(encodedValue);
			}
			else {
				return MpPlayerEquipState.None;
			}
		}
		set {
			properties[kPropertyEquipping] = MpPlayerEquipStateHelper.Encode(value);
		}
	}
	/// <summary>
	/// Backing store for equipState, so replacing this dictionary also drops the equip state.
	/// </summary>
	public Dictionary<string, string> properties = new Dictionary<string, string>();

	public override string ToString()
	{
		return string.Format("NeutronActor({0}, {1}, {2})", actorNum, userId, username);
	}
}
