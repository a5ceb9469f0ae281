/// <summary>
/// Add_Up missions count over the whole game; Daily ones are drawn each day.
/// </summary>
public enum MissionType
{
	Add_Up,
	Daily,
}
