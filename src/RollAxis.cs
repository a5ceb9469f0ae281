/// <summary>
/// Local axis of an airborne roll (AIrRollTrigger sets it on MotorControl).
/// </summary>
public enum RollAxis
{
	X,
	Y,
	Z,
}
