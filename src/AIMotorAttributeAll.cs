/// <summary>
/// Bundles three serializable AIMotorAttribute sets under one name.
/// </summary>
[System.Serializable]
public class AIMotorAttributeAll {
	public string name;
	public AIMotorAttribute beforePlayerAttribute;
	public AIMotorAttribute afterPlayerAttribute;
	public AIMotorAttribute nearPlayerAttribute;
}
