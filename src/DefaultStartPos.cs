using UnityEngine;

/// <summary>
/// Countdown camera path MotorCamera falls back on while no countdown path is set; null until
/// Awake copies the inspector value into it.
/// </summary>
public class DefaultStartPos : MonoBehaviour
{
	public static StartPos defaultStartPos;
	public StartPos startPos;

	void Awake()
	{
		defaultStartPos = startPos;
	}
}
