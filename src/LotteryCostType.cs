/// <summary>
/// Currency a lottery draw costs.
/// </summary>
public enum LotteryCostType
{
	Coin,
	Diamond,
}
