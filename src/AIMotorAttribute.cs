/// <summary>
/// Holds one serializable set of torque, steering-angle and attack values; new instances start with
/// the field defaults shown.
/// </summary>
[System.Serializable]
public class AIMotorAttribute {
	public float speedTorque = 100f;
	public float nitroTorque = 200f;
	public float brakeTorque = 700f;
	public float maxSteerAngle = 42f;
	public float attackNear = 0.4f;
	public float attackMid = 0.1f;
	public float attackFar = 0.05f;
}
