/// <summary>
/// Menus that MenuRootController stacks; NONE is the empty stack.
/// </summary>
public enum MenuType
{
	NONE,
	MAIN,
	LEVEL,
	GARAGE,
	MOTOR_UPDATE,
	OPTION,
	STORE,
	PROP,
	MISSION,
	MOTOR_VIEW,
	LEVEL_INFO,
	LOTTERY,
	START_LOAD,
	WEAPON,
	PLAY,
	PAUSE,
	OVER,
	COUNT_DOWN,
	BACK_LOAD,
	GAME_OPTION,
	BUTTON_PLAY,
	DAMAGE,
	KNOCKED,
}
