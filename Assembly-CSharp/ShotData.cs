/// <summary>
/// One shot as a launch monitor measures it: timings, ball speed (mph), launch angles (degrees),
/// spin (rpm) with the confidence of each reading, and the frame rate at the time.
/// </summary>
public class ShotData
{
	public float startTime;

	public float speedTime;

	public float spinTime;

	public float totalTime;

	public float totalSpeedMPH;

	public float vertAngle;

	public float horzAngle;

	public float speedConfidence;

	public float backSpin;

	public float sideSpin;

	public float spinConfidence;

	public float frameRate;

	public bool isPutting;
}
