/*
 * Start performs the whole boot in one frame as a fixed sequence: static initialisers first, then
 * each config read from an XML text asset through LoadConfig and stored in its repository or
 * static instance, with the front end started last.
 */
using UnityEngine;

/// <summary>
/// Starts the game from the first scene: loads the bundled environment and configs, sets up the
/// web requests and their handlers under _Globals, loads the string table, selects the start-up
/// swing device and runs the front end.
/// </summary>
public class TORRIFENBoot : MonoBehaviour
{
	/// <summary>
	/// Environment name handed to EnvironmentConfig.Init; Unity serialises this public field, so a
	/// scene can override it.
	/// </summary>
	public string environment = "Local";
	/// <summary>
	/// Code handed to StringTable.SetLanguageByCode.
	/// </summary>
	public string languageCode = "en";

	private void Start()
	{
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad(gameObject);
		DebugUtils.Init();
		// Must come before WWWFactory.Init and AdConfig.Init, which both read
		// EnvironmentConfig.instance.
		EnvironmentConfig.Init(environment);
		WWWFactory.Init(EnvironmentConfig.instance.wwwFactory);
		TORRIFENSceneManager.Init();
		CallRouterRequestHandler.Init();
		NeutronRequestHandler.Init();
		ProShopRequestHandler.Init();
		AutomationRequestHandler.Init();
		EvritixRequestHandler.Init();
		StringTable.SetLanguageByCode(languageCode);
		MobileConfigRepository.Init();
		GamePlayVarRepository.Init();
		GamePlayVarRepository.instance.Add(LoadConfig<GamePlayVars>("Config/gamePlayVars"));
		DeviceConfig.instance = LoadConfig<DeviceConfig>("Config/deviceConfig");
		FlagAssetConfig.instance = LoadConfig<FlagAssetConfig>("Config/flagAssetConfig");
		AwardDefRepository.instance.Add(LoadConfig<AwardDef[]>("Config/awardDefs"));
		GameServiceIDsConfig.instance = LoadConfig<GameServiceIDsConfig>("Config/gameServiceIDs");
		// Init runs on the instance only after it has been assigned.
		GameServiceIDsConfig.instance.Init();
		MediaProvider.mediaVersionManifest = LoadConfig<VersionManifest>("Config/mediaVersionManifest");
		MediaProvider.tabletVersionManifest = LoadConfig<VersionManifest>("Config/tabletVersionManifest");
		EquipmentDefRepository.Init();
		EquipmentDefRepository.instance.Add(LoadConfig<ClubDef[]>("Config/clubDefs"));
		EquipmentDefRepository.instance.Add(LoadConfig<ClubSetDef[]>("Config/clubSetDefs"));
		EquipmentDefRepository.instance.Add(LoadConfig<BagDef[]>("Config/bagDefs"));
		EquipmentDefRepository.instance.Add(LoadConfig<BallSetDef[]>("Config/ballSetDefs"));
		GearItemsConfig gearItems = LoadConfig<GearItemsConfig>("Config/gearItemsConfig");
		// One config file supplies both the gear packs and the gear items.
		EquipmentDefRepository.instance.Add(gearItems.gearPackDefs);
		EquipmentDefRepository.instance.Add(gearItems.gearItemDefs);
		GearConfigRepository.Init();
		GearConfigRepository.instance.Add(LoadConfig<GearConfig>("Config/gearConfig"));
		AdConfig.instance = LoadConfig<AdConfig>("Config/adConfig");
		AdConfig.Init(EnvironmentConfig.instance.apiKeys.adConfigId);
		ServerGameEntityDefCache.Add(LoadConfig<ServerGameEntityDefCache.Family[]>("Config/serverGameEntityDefs"));
		SwingDeviceManager.Init();
		SwingDeviceLogic.InitStartupDevice();
		// Runs last, once every repository and config above is filled.
		TypedBaseCommand<FrontEndCommand>.Create(null).Run();
	}

	private static T LoadConfig<T>(string path)
	{
		// Resources.Load gives null for a missing path, so a missing config throws here on .text.
		TextAsset textAsset = (TextAsset)TORRIFENResources.Load(path, typeof(TextAsset));
		return XmlHelper.ParseXml<T>(textAsset.text);
	}
}
