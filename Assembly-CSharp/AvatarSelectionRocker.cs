using UnityEngine;

/// <summary>
/// One arrow of an avatar picker row: the body part it changes and the way it steps.
/// </summary>
public class AvatarSelectionRocker : MonoBehaviour
{
	public SettingsRocker.Direction direction { get; set; }

	public AvatarCustomizationConfig.BodyPart BodyPart { get; set; }
}
