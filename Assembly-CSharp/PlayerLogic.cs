using System;
using UnityEngine;

/// <summary>
/// The logged-in player and their account.
/// </summary>
public static class PlayerLogic
{
	private const string kAccountBoundKey = "PlayerAccountBound";

	public static event Action<TurfWarData> OnTurfWarStateChange;

	public static Player CurrentPlayer
	{
		get { return ClientSession.instance.activePlayer; }
	}

	/// <summary>
	/// A device player whose account is not yet bound to a name and password.
	/// </summary>
	public static bool UnBindedPlayer
	{
		get { return PlayerPrefs.GetInt(kAccountBoundKey, 0) == 0; }
	}

	public static void SetAccountBound()
	{
		PlayerPrefs.SetInt(kAccountBoundKey, 1);
	}

	/// <summary>
	/// Forgets the previous player's data before a new profile loads.
	/// </summary>
	public static void ClearUserData()
	{
		ClientSession.instance.activePlayer = null;
	}

	#region Avatar

	/// <summary>
	/// The player's avatar asset is one of the gender options: the first is male, the second
	/// female. A player with no avatar asset counts as male.
	/// </summary>
	public static bool IsMale(Player player)
	{
		string avatarAssetId = player.MobileAvatarAssetId;
		return string.IsNullOrEmpty(avatarAssetId) || avatarAssetId != AvatarLogic.GetOptions(AvatarCustomizationConfig.BodyPart.Gender)[1].id;
	}

	public static void SetGender(bool male)
	{
		CurrentPlayer.MobileAvatarAssetId = AvatarLogic.GetOptions(AvatarCustomizationConfig.BodyPart.Gender)[male ? 0 : 1].id;
	}

	/// <summary>
	/// The avatar as this device has it now, to compare changes against.
	/// </summary>
	public static AvatarData GetLocalAvatarData()
	{
		AvatarData avatarData = new AvatarData();
		avatarData.face = AvatarLogic.CurrentFacialOption;
		avatarData.hair = AvatarLogic.CurrentHairOption;
		avatarData.hairColor = AvatarLogic.CurrentHairColorOption;
		avatarData.skin = AvatarLogic.CurrentSkinOption;
		avatarData.hand = AvatarLogic.CurrentHandOption;
		avatarData.gender = AvatarLogic.CurrentGenderOption;
		return avatarData;
	}

	#endregion

	#region Facebook

	/// <summary>
	/// No Facebook session is ever open.
	/// </summary>
	public static bool HasFacebookSession()
	{
		return false;
	}

	public static void FacebookLogin()
	{
		Debug.LogWarning("Facebook log-in is not available");
	}

	public static void FacebookLogout()
	{
	}

	#endregion

	#region Equipment and gear

	/// <summary>
	/// The player uses the standard equipment rather than customising their bag.
	/// </summary>
	public static bool IsSimpleEquipment
	{
		get { return !CurrentPlayer.customEquipment; }
	}

	public static void ShowCustomEquipment(bool show)
	{
		CurrentPlayer.customEquipment = show;
	}

	public static bool HasAppearanceGearUnlocked
	{
		get { return PlayerHasAppearanceUnlocked(CurrentPlayer); }
	}

	/// <summary>
	/// The server sends appearance gear only for players who have unlocked it.
	/// </summary>
	public static bool PlayerHasAppearanceUnlocked(Player player)
	{
		return player.playerAppearanceGear != null;
	}

	/// <summary>
	/// Nothing in the game reads the inventory or the equipped bag back from here: EquipmentCommand
	/// keeps its own copy, so these only mark where the server's answers arrive.
	/// </summary>
	public static void UpdatePlayerInventory(GetInventoryRequest.Response response)
	{
	}

	public static void UpdatePlayerEquipped(SaveBagRequest saveBag)
	{
	}

	#endregion

	/// <summary>
	/// The player in turn is about to putt.
	/// </summary>
	public static bool IsPlayerPutting
	{
		get
		{
			GameSession gameSession = ClientSession.instance.activeGameSession;
			return gameSession != null && gameSession.ActivePlayerGameSession != null && gameSession.ActivePlayerGameSession.ShotParameters.SwingType == SwingType.Putt;
		}
	}

	public static bool SawBonusBlip
	{
		get { return PlayerProgression.GetCompleted(PlayerPrefsKey.SawBonusBlip); }
	}

	/// <summary>
	/// Plus for any paid subscription tier.
	/// </summary>
	public static TORRIFENMembershipStatus CurrentMembershipStatus
	{
		get { return CurrentPlayer.Tier != SubscriptionTier.Free ? TORRIFENMembershipStatus.Plus : TORRIFENMembershipStatus.None; }
	}

	/// <summary>
	/// Takes the turf-war states the server sent and tells the listeners about the first.
	/// </summary>
	public static void HandleTurfWarStatusRequest(TurfWarStatusRequest request)
	{
		CurrentPlayer.turfWarState = request.response.turfWarState;
		if (OnTurfWarStateChange != null && request.response.turfWarState.Length > 0)
			OnTurfWarStateChange(request.response.turfWarState[0]);
	}
}
