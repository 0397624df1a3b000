/// <summary>
/// A look for the avatar: the chosen value of each customisable body part.
/// </summary>
public class AvatarData
{
	public AvatarCustomizationConfig.ConfigOption.OptionValue face { get; set; }

	public AvatarCustomizationConfig.ConfigOption.OptionValue hair { get; set; }

	public AvatarCustomizationConfig.ConfigOption.OptionValue hairColor { get; set; }

	public AvatarCustomizationConfig.ConfigOption.OptionValue skin { get; set; }

	public AvatarCustomizationConfig.ConfigOption.OptionValue hand { get; set; }

	/// <summary>
	/// The gender's value; its id is the avatar asset the player wears.
	/// </summary>
	public AvatarCustomizationConfig.ConfigOption.OptionValue gender { get; set; }
}
