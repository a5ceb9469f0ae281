/// <summary>
/// What a mission tier pays out.
/// </summary>
public enum MissionRewardType
{
	Coin,
	Diamond,
	Performance,
	Reserve,
	RevivalSprint,
	Shield,
	StartSprint,
}
