using System.Collections;

/// <summary>
/// Saves the player's avatar choices: the choices are made valid together and the looks kept on
/// this device; the hand becomes the avatar handedness and the gender the active player's avatar
/// asset through OptionsLogic, whose listeners switch the gear and reload the avatar. Nothing is
/// sent to the server.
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
		AvatarLogic.StoreAvatarData(avatarData);
		OptionsLogic.SetAvatarHandedness(avatarData.hand == AvatarLogic.GetOptions(AvatarCustomizationConfig.BodyPart.Hand)[1]);
		OptionsLogic.SetAvatarMale(avatarData.gender == AvatarLogic.GetOptions(AvatarCustomizationConfig.BodyPart.Gender)[0]);
		yield break;
	}
}
