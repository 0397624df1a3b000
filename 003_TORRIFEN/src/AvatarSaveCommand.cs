using System.Collections;

/// <summary>
/// Saves the player's avatar choices: the choices are made valid together, the chosen gender
/// becomes the active player's avatar asset, and the avatar is reloaded with it. The tree holds
/// no request that stores the avatar on the server, so the choices are kept in the session.
/// </summary>
public class AvatarSaveCommand : TypedBaseCommand<AvatarSaveCommand>
{
	public AvatarData avatarData;

	public static AvatarSaveCommand Create(BaseCommand parent, AvatarData avatarData)
	{
		AvatarSaveCommand command = Create(parent);
		command.avatarData = avatarData;
		return command;
	}

	protected override IEnumerator RunInternal()
	{
		AvatarLogic.ValidateAvatarData(avatarData);
		ClientSession.instance.activePlayer.MobileAvatarAssetId = avatarData.gender.id;
		if (AvatarManager.instance != null)
		{
			AvatarManager.instance.ReloadAvatar(ClientSession.instance.activePlayer);
		}
		yield break;
	}
}
