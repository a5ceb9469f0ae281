/// <summary>
/// Race progress; Prepared comes first as the default before the countdown.
/// </summary>
public enum RaceState
{
	Prepared,
	Ready,
	Started,
	Finished,
}
