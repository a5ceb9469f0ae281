/// <summary>
/// What a mission counts.
/// </summary>
public enum MissionInfoType
{
	PassLevel,
	BuyProp,
	UpdateMotor,
	GetCoin,
	Roller,
	Spiral,
	Knocked,
}
