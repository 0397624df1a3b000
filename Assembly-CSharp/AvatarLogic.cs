using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using OptionValue = AvatarCustomizationConfig.ConfigOption.OptionValue;

/// <summary>
/// The avatar's customisable parts: the options each offers (bundled
/// Config/avatarCustomizationConfig, in order), the ones this device has chosen (PlayerPrefs
/// "avatar.&lt;part&gt;" holding the option's name, else the first option) and stepping through
/// them. The gender option follows the player's avatar asset, the hand the avatar handedness.
/// </summary>
public static class AvatarLogic
{
	private const string kPrefsKeyPrefix = "avatar.";

	private static Dictionary<AvatarCustomizationConfig.BodyPart, List<OptionValue>> options;

	public static OptionValue CurrentSkinOption { get { return CurrentOption(AvatarCustomizationConfig.BodyPart.Skin); } }
	public static OptionValue CurrentHairOption { get { return CurrentOption(AvatarCustomizationConfig.BodyPart.Hair); } }
	public static OptionValue CurrentHairColorOption { get { return CurrentOption(AvatarCustomizationConfig.BodyPart.HairColor); } }
	public static OptionValue CurrentFacialOption { get { return CurrentOption(AvatarCustomizationConfig.BodyPart.Face); } }

	/// <summary>
	/// The hand follows the avatar handedness OptionsLogic keeps: the first option is right, the
	/// second left.
	/// </summary>
	public static OptionValue CurrentHandOption
	{
		get { return GetOptions(AvatarCustomizationConfig.BodyPart.Hand)[OptionsLogic.GetAvatartHandednessLeft() ? 1 : 0]; }
	}

	public static OptionValue CurrentGenderOption
	{
		get { return GetOptions(AvatarCustomizationConfig.BodyPart.Gender)[PlayerLogic.IsMale(PlayerLogic.CurrentPlayer) ? 0 : 1]; }
	}

	public static OptionValue GetNextFacialOption(OptionValue current, SettingsRocker.Direction direction) { return NextOption(AvatarCustomizationConfig.BodyPart.Face, current, direction); }
	public static OptionValue GetNextHairOption(OptionValue current, SettingsRocker.Direction direction) { return NextOption(AvatarCustomizationConfig.BodyPart.Hair, current, direction); }
	public static OptionValue GetNextHairColorOption(OptionValue current, SettingsRocker.Direction direction) { return NextOption(AvatarCustomizationConfig.BodyPart.HairColor, current, direction); }
	public static OptionValue GetNextSkinOption(OptionValue current, SettingsRocker.Direction direction) { return NextOption(AvatarCustomizationConfig.BodyPart.Skin, current, direction); }
	public static OptionValue GetNextHandOption(OptionValue current, SettingsRocker.Direction direction) { return NextOption(AvatarCustomizationConfig.BodyPart.Hand, current, direction); }
	public static OptionValue GetNextGenderOption(OptionValue current, SettingsRocker.Direction direction) { return NextOption(AvatarCustomizationConfig.BodyPart.Gender, current, direction); }

	public static bool HasFaceChanged(AvatarData a, AvatarData b) { return Changed(a.face, b.face); }
	public static bool HasHairChanged(AvatarData a, AvatarData b) { return Changed(a.hair, b.hair); }
	public static bool HasHairColorChanged(AvatarData a, AvatarData b) { return Changed(a.hairColor, b.hairColor); }
	public static bool HasSkinChanged(AvatarData a, AvatarData b) { return Changed(a.skin, b.skin); }
	public static bool HasHandChanged(AvatarData a, AvatarData b) { return Changed(a.hand, b.hand); }
	public static bool HasGenderChanged(AvatarData a, AvatarData b) { return Changed(a.gender, b.gender); }

	/// <summary>
	/// Puts every part that holds no offered option back on the part's first option.
	/// </summary>
	public static void ValidateAvatarData(AvatarData avatarData)
	{
		avatarData.face = Validate(AvatarCustomizationConfig.BodyPart.Face, avatarData.face);
		avatarData.hair = Validate(AvatarCustomizationConfig.BodyPart.Hair, avatarData.hair);
		avatarData.hairColor = Validate(AvatarCustomizationConfig.BodyPart.HairColor, avatarData.hairColor);
		avatarData.skin = Validate(AvatarCustomizationConfig.BodyPart.Skin, avatarData.skin);
		avatarData.hand = Validate(AvatarCustomizationConfig.BodyPart.Hand, avatarData.hand);
		avatarData.gender = Validate(AvatarCustomizationConfig.BodyPart.Gender, avatarData.gender);
	}

	/// <summary>
	/// Keeps the chosen looks on this device, where the current options are read from.
	/// </summary>
	public static void StoreAvatarData(AvatarData avatarData)
	{
		PlayerPrefs.SetString(kPrefsKeyPrefix + AvatarCustomizationConfig.BodyPart.Face, avatarData.face.name);
		PlayerPrefs.SetString(kPrefsKeyPrefix + AvatarCustomizationConfig.BodyPart.Hair, avatarData.hair.name);
		PlayerPrefs.SetString(kPrefsKeyPrefix + AvatarCustomizationConfig.BodyPart.HairColor, avatarData.hairColor.name);
		PlayerPrefs.SetString(kPrefsKeyPrefix + AvatarCustomizationConfig.BodyPart.Skin, avatarData.skin.name);
	}

	/// <summary>
	/// The wearable in the player's gender's version when the asset config has one, else the
	/// wearable itself.
	/// </summary>
	public static AvatarAssetConfig.WearableDef GetWearableForPlayer(string wearableId, Player player)
	{
		return AvatarAssetConfig.instance.FindWearableDef(OptionsIconName(wearableId, PlayerLogic.IsMale(player))) ?? AvatarAssetConfig.instance.FindWearableDef(wearableId);
	}

	/// <summary>
	/// The gender's version of an option icon: the icon name with the gender suffix.
	/// </summary>
	public static string OptionsIconName(string spriteName, bool isMale)
	{
		return spriteName + (isMale ? GearLogic.kMaleDefaultIconSuffix : GearLogic.kFemaleDefaultIconSuffix);
	}

	public static List<OptionValue> GetOptions(AvatarCustomizationConfig.BodyPart bodyPart)
	{
		if (options == null)
			LoadOptions();
		return options[bodyPart];
	}

	private static OptionValue CurrentOption(AvatarCustomizationConfig.BodyPart bodyPart)
	{
		List<OptionValue> partOptions = GetOptions(bodyPart);
		string name = PlayerPrefs.GetString(kPrefsKeyPrefix + bodyPart, string.Empty);
		return partOptions.Find(o => o.name == name) ?? partOptions[0];
	}

	/// <summary>
	/// The option after (Forward) or before (Back) the current one, wrapping at either end.
	/// </summary>
	private static OptionValue NextOption(AvatarCustomizationConfig.BodyPart bodyPart, OptionValue current, SettingsRocker.Direction direction)
	{
		List<OptionValue> partOptions = GetOptions(bodyPart);
		int index = current == null ? -1 : partOptions.FindIndex(o => o.name == current.name);
		int step = direction == SettingsRocker.Direction.Back ? -1 : 1;
		if (index < 0)
			index = 0;
		else
			index = (index + step + partOptions.Count) % partOptions.Count;
		return partOptions[index];
	}

	private static bool Changed(OptionValue a, OptionValue b)
	{
		return (a == null ? null : a.name) != (b == null ? null : b.name);
	}

	private static OptionValue Validate(AvatarCustomizationConfig.BodyPart bodyPart, OptionValue value)
	{
		List<OptionValue> partOptions = GetOptions(bodyPart);
		OptionValue offered = value == null ? null : partOptions.Find(o => o.name == value.name);
		return offered ?? partOptions[0];
	}

	private static void LoadOptions()
	{
		TextAsset textAsset = (TextAsset)TORRIFENResources.Load("Config/avatarCustomizationConfig", typeof(TextAsset));
		options = XmlHelper.ParseXml<AvatarCustomizationConfig>(textAsset.text).options.ToDictionary(o => o.bodyPart, o => o.values);
	}
}
