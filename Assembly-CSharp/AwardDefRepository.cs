using System.Collections.Generic;

/// <summary>
/// The award definitions, by id.
/// </summary>
public class AwardDefRepository
{
	public static AwardDefRepository instance { get; } = new AwardDefRepository();

	private readonly Dictionary<string, AwardDef> awardDefs = new Dictionary<string, AwardDef>();

	public void Add(AwardDef[] defs)
	{
		foreach (AwardDef awardDef in defs)
			awardDefs[awardDef.id] = awardDef;
	}

	/// <summary>
	/// Null for an unknown id.
	/// </summary>
	public AwardDef Get(string id)
	{
		AwardDef awardDef;
		awardDefs.TryGetValue(id, out awardDef);
		return awardDef;
	}
}
