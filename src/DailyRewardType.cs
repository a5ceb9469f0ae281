/// <summary>
/// Currency of a daily login reward.
/// </summary>
public enum DailyRewardType
{
	Diamond,
	Gold,
}
