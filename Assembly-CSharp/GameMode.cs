/// <summary>
/// How a round is played; Practice is the free mode.
/// </summary>
public enum GameMode
{
	Practice
}
