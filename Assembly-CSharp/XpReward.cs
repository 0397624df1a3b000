/// <summary>
/// Extra experience a player can earn after a round by watching a video.
/// </summary>
public class XpReward
{
}
