/// <summary>
/// Axis RotationAnimation spins around.
/// </summary>
public enum AxisnType
{
	x,
	y,
	z,
}
