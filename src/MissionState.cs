/// <summary>
/// Mission progress, saved as int: a fresh save reads 0, Undone.
/// </summary>
public enum MissionState
{
	Undone,
	Done,
	Received,
}
