/// <summary>
/// Bike models, 0 to 10 in ChooseMotorFromType's order.
/// </summary>
public enum MotorType
{
	ChuanQi,
	FaLaLi,
	ChuangZhanJi,
	DaoQi,
	HaLei,
	LiFan,
	BenTian,
	LinMu,
	YAMAHA,
	BaoMa,
	Haojue,
}
