/// <summary>
/// Dialogs DialogRootController opens; None means no dialog.
/// </summary>
public enum DialogType
{
	None,
	Exit,
	GuideTip,
	Reward,
	BuyWait,
	BuyFail,
	BuySuccess,
	GoldSpree,
	DiamondDeficiency,
	Confirm,
	FirstSpree,
	MotorPromo,
	SpreeSuccess,
	MissileSpree,
	ValueSpree,
}
