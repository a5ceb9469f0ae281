/// <summary>
/// Melee weapons; Boots is the one always owned.
/// </summary>
public enum WeaponType
{
	Boots,
	Bat,
	Chain,
	Cactus,
}
