/*
 * Holds the single GamePlayVars set given to Add, replacing any earlier one, and offers tier and
 * shot-type lookups into it.
 */
using System.Xml.Serialization;

public class GamePlayVarRepository {
	private GamePlayVars gamePlayVars;

	public static GamePlayVarRepository instance {get; private set;}
	
	public static void Init() {
		instance = new GamePlayVarRepository();
	}
	
	public void Add(GamePlayVars sourceData) {
		this.gamePlayVars = sourceData;
	}
	
	public GamePlayVars GamePlayVars {
		get {
			return gamePlayVars;
		}
	}
	
	/// <summary>
	/// List.Find returns the first gimme entry with an equal tier, or null when none matches. Add
	/// must have been called first.
	/// </summary>
	public GamePlayVars.GimmeDef GimmeTier(Tier playerTier) {
		return gamePlayVars.gimmies.Find(g => g.tier == playerTier);
	}
	
	public GamePlayVars.Suspense.ShotType GetSuspenseShotType(string shotType) {
		return gamePlayVars.suspense.shotTypes.Find(s => s.id == shotType);
	}
}
