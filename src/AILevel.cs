/// <summary>
/// Skill of an AI rider.
/// </summary>
public enum AILevel
{
	VeryEasy,
	Easy,
	Mid,
	Hard,
	VeryHard,
	Shit,
	TooEasy,
}
