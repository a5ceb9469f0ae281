/// <summary>
/// Prize kind of a lottery slot.
/// </summary>
public enum LotteryType
{
	Gold,
	Weapon,
}
