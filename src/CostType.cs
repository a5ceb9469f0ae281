/// <summary>
/// Currency of a price. Gold to Lottery follow the order of CostInfo's icon arrays; None is unset.
/// </summary>
public enum CostType
{
	Gold,
	Diamond,
	Yuan,
	Lottery,
	None,
}
