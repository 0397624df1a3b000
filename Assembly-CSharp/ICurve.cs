/// <summary>
/// A curve that maps an input to an output, such as the swing-device power curve.
/// </summary>
public interface ICurve
{
	float Evaluate(float input);
}
