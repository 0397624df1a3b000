/*
 * Deserialized from a resources XML root, it builds a static lookup from award name to game
 * service id for the running environment. Init picks the GameServiceIds block whose environment
 * attribute equals EnvironmentConfig's environment name and resolves each entry's name through the
 * shared GameServiceIdMap. It then fills the dictionary that FindIdByName reads, so Init has to
 * run before any lookup.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("resources")]
public class GameServiceIDsConfig
{
	public void Init()
	{
		awardNameToIdMap = new Dictionary<string, string>();

		GameServiceIds thisEnvironmentGameServiceIds = FindAchievementsByEnvironmentId(EnvironmentConfig.instance.environmentName);

		foreach (GameServiceId gameServiceId in thisEnvironmentGameServiceIds.gameServiceId)
		{
			string awardName = GetAwardNameForGameServiceId(gameServiceId.name);
			// Dictionary.Add throws on a repeated key, so Init stops if two entries resolve to the
			// same award name, including two that both fall back to the empty string.
			awardNameToIdMap.Add(awardName, gameServiceId.id);
		}
	}

	public string FindIdByName(string name)
	{
		if (awardNameToIdMap.ContainsKey(name))
			return awardNameToIdMap[name];
		return string.Empty;
	}

	private string GetAwardNameForGameServiceId(string gameServiceIdName)
	{
		// Matches the map entry's text against the given name and returns that entry's name
		// attribute as the award name.
		foreach (GameServiceId m in gameServiceIdMap.awardIdToGameServiceId)
			if (m.id == gameServiceIdName)
				return m.name;
		return string.Empty;
	}

	private GameServiceIds FindAchievementsByEnvironmentId(string id)
	{
		foreach (GameServiceIds g in gameServiceIds)
			if (g.environment == id)
				return g;
		return null;
	}

	public class GameServiceIdMap
	{
		[XmlElement("string")]
		public GameServiceId[] awardIdToGameServiceId;
	}

	public class GameServiceIds
	{
		[XmlAttribute]
		public string environment;

		[XmlElement("string")]
		public GameServiceId[] gameServiceId;
	}

	public class GameServiceId
	{
		[XmlAttribute]
		public string name;

		[XmlText]
		public string id;
	}

	[XmlElement("GameServiceIdMap")]
	public GameServiceIdMap gameServiceIdMap;

	[XmlElement("GameServiceIds")]
	public GameServiceIds[] gameServiceIds;

	#region static

	public static GameServiceIDsConfig instance { get; set; }
	private static Dictionary<string, string> awardNameToIdMap { get; set; }

	#endregion
}
