/*
 * Holds a game's actor list, minAS and maxAS values, moderator actor number, name, pool, reserved
 * slots, state and a string property map, with GameKey as a property key constant.
 */
using System.Collections.Generic;
using TORRIFEN.DAO.GameServer;

public class NeutronGame
{
	public const string kPropertyKeyGameKey = "GameKey";
	public const int kVmActorNum = 1;

	public List<NeutronActor> actors = new List<NeutronActor>();
	public int minAS;
	public int maxAS;
	public int moderatorActorNum;
	public string name;
	public NeutronGamePool pool;
	public int reservedSlots;
	public NeutronGameState state;
	public Dictionary<string, string> properties = new Dictionary<string, string>();
}
