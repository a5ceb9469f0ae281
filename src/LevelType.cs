/// <summary>
/// Race rules of a level; None is unset.
/// </summary>
public enum LevelType
{
	None,
	Classic,
	Knockout,
	Fence,
	Guide,
}
