/// <summary>
/// Gifting recipient value whose username, user id and image URL are set only through the
/// constructor, since the setters are private.
/// </summary>
public struct GiftingRecipient : IGiftingRecipient {
    public string Username { get; private set; }
    public string UserId { get; private set; }
    public string ImageUrl { get; private set; }

    public GiftingRecipient(string username, string userId, string imageUrl)
        : this() {
        Username = username;
        UserId = userId;
        ImageUrl = imageUrl;
    }
}
