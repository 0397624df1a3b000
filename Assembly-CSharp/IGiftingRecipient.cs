/// <summary>
/// A player a gift can be sent to.
/// </summary>
public interface IGiftingRecipient
{
	string Username { get; }

	string UserId { get; }

	string ImageUrl { get; }
}
