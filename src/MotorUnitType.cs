/// <summary>
/// Upgradable units of a bike, in the order of its motorUnits array.
/// </summary>
public enum MotorUnitType
{
	Engine,
	Brake,
	Nitrogen,
	Tire,
}
