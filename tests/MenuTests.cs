/*
 * Tests the menu stack as the bottom-bar buttons drive it. The start button walks MAIN, LEVEL,
 * LEVEL_INFO, GARAGE, PROP and START_LOAD, and the back button pops. The other buttons push their
 * own menus, and Escape opens the Exit dialog unless a load, guide or animation is running. A
 * locked level or bike disables start. Build runs as the StartGame setup callback, and every test
 * calls it first. It wires the root's menus, the dialogs, one season of two levels, one weapon and
 * each button's controllers into the fields the tests then tap and assert on.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Set by Build on each run, so they are only valid after Build has been called in the same
	/// test.
	/// </summary>
	private MenuRootController root;
	private DialogRootController dialogs;
	private MotorShowController show;
	private SeasonShowController seasons;
	private StartButton start;
	private BackButton back;
	/// <summary>
	/// Button GameObjects that MenuButtonsPushTheirMenusAndEscapeOpensExit taps in turn.
	/// </summary>
	private GameObject option, garage, motorView, store, mission;

	[Fact]
	public void StartButtonLeadsFromMainToStartLoadAndBackPops()
	{
		Build();
		// From MAIN the first start tap opens the level list.
		Tap(start.gameObject);
		Assert.Equal(MenuType.LEVEL, root.currentType());
		// LEVEL_INFO is pushed directly on the root, as the level select button would.
		root.ShowMenu(MenuType.LEVEL_INFO); // as LevelSelectButton does
		EngineHost.Frame();
		Tap(start.gameObject);
		Assert.Equal(MenuType.GARAGE, root.currentType());
		Tap(start.gameObject);
		Assert.Equal(MenuType.PROP, root.currentType());
		Tap(start.gameObject);
		Assert.Equal(MenuType.START_LOAD, root.currentType());
		// START_LOAD records the selections shown: motor 0 of the show controller and level 0 of
		// season 0.
		Assert.Same(show.Motors[0].GetComponent<MotorData>(), GameData.selectedMotor);
		Assert.Same(seasons.seasonDatas[0].levelDatas[0], GameData.selectedLevel);
		EngineHost.Frame();
		// Once the race is loading, the start button is disabled.
		Assert.False(start.uiButton.isEnabled);

		Tap(back.gameObject);
		Assert.Equal(MenuType.PROP, root.currentType());
		// After the first back the stack is MAIN, LEVEL, LEVEL_INFO, GARAGE, PROP. Four pops reach
		// MAIN, and the last two taps check that back at MAIN leaves it there.
		for (int i = 0; i < 6; i++)
		{
			EngineHost.Frame();
			Tap(back.gameObject);
		}
		Assert.Equal(MenuType.MAIN, root.currentType());
		EngineHost.Frame();
		// At MAIN the back button is disabled and the main icon is shown instead.
		Assert.False(back.GetComponent<UIButton>().isEnabled);
		Assert.True(back.mainIcon.activeSelf);
		// BackMenu on the bottom menu keeps MAIN and leaves its first item active.
		root.BackMenu();
		Assert.Equal(MenuType.MAIN, root.currentType());
		Assert.True(root.Menus[0].menuItems[0].activeSelf);
	}

	[Fact]
	public void StartButtonSkipsTheStepAlreadyTaken()
	{
		Build();
		// Visiting the garage first makes start from LEVEL_INFO go straight to PROP instead of
		// GARAGE.
		Tap(garage);
		EngineHost.Frame();
		Tap(start.gameObject);
		Assert.Equal(MenuType.LEVEL, root.currentType());
		root.ShowMenu(MenuType.LEVEL_INFO);
		EngineHost.Frame();
		Tap(start.gameObject);
		Assert.Equal(MenuType.PROP, root.currentType());
	}

	[Fact]
	public void MenuButtonsPushTheirMenusAndEscapeOpensExit()
	{
		Build();
		// Parallel arrays: tapping buttons[i] must put expected[i] on top.
		MenuType[] expected = { MenuType.OPTION, MenuType.GARAGE, MenuType.MOTOR_VIEW, MenuType.STORE, MenuType.MISSION };
		GameObject[] buttons = { option, garage, motorView, store, mission };
		for (int i = 0; i < buttons.Length; i++)
		{
			Tap(buttons[i]);
			Assert.Equal(expected[i], root.currentType());
			// Each menu is popped before the next button is tapped, so every push starts from
			// MAIN.
			Tap(back.gameObject);
			EngineHost.Frame();
		}
		// After the store visit the third toggle, Spree in the order Build gives, is on.
		Assert.True(Find<StoreBoardController>().toggles[2].value);

		// The key is queued for the next frame's input read.
		Input.keysDown.Add(KeyCode.Escape);
		EngineHost.Frame();
		Assert.Equal(DialogType.Exit, dialogs.CurrentType());
	}

	[Fact]
	public void EscapeIsIgnoredWhileTheRaceLoadsOrAGuideOrAnimationRuns()
	{
		Build();
		// Clears any open dialog so that None is the baseline for each busy case.
		dialogs.CloseDialog();
		foreach (System.Action busy in new System.Action[]
		{
			() => root.ShowMenu(MenuType.START_LOAD),
			() => GameData.isShowMenuGuide = true,
			() => GameData.isPlayAnimation = true,
		})
		{
			// Each action makes the menus busy. The two resets after the assert clear that state
			// before the next case.
			busy();
			Input.keysDown.Add(KeyCode.Escape);
			EngineHost.Frame();
			Assert.Equal(DialogType.None, dialogs.CurrentType());
			root.ClearMenu();
			GameData.isShowMenuGuide = GameData.isPlayAnimation = false;
		}
	}

	[Fact]
	public void StartButtonIsDisabledOnALockedLevelOrBike()
	{
		Build();
		root.ShowMenu(MenuType.LEVEL);
		root.ShowMenu(MenuType.LEVEL_INFO);
		// Level 1 is expected locked, while level 0 below is open.
		seasons.levelIndex = 1;
		EngineHost.Frame();
		Assert.False(start.uiButton.isEnabled);
		Tap(start.gameObject);
		Assert.Equal(MenuType.LEVEL_INFO, root.currentType());

		seasons.levelIndex = 0;
		EngineHost.Frame();
		Assert.True(start.uiButton.isEnabled);
		Tap(start.gameObject);
		Assert.Equal(MenuType.GARAGE, root.currentType());

		// Bike 1 is expected locked: start is disabled and its side light is off.
		show.ShowByIndex(1);
		EngineHost.Frame();
		Assert.False(start.uiButton.isEnabled);
		Assert.False(start.sideLight.activeSelf);
		Tap(start.gameObject);
		Assert.Equal(MenuType.GARAGE, root.currentType());

		show.ShowByIndex(0);
		EngineHost.Frame();
		Assert.True(start.uiButton.isEnabled);

		// Back onto props with a locked bike goes on to the levels, shown also when they lie just beneath.
		show.ShowByIndex(1);
		// Stack LEVEL, PROP, OPTION with the locked bike selected. Back from OPTION skips PROP and
		// lands on LEVEL, whose item must be active.
		root.ClearMenu();
		root.ShowMenu(MenuType.LEVEL);
		root.ShowMenu(MenuType.PROP);
		root.ShowMenu(MenuType.OPTION);
		Tap(back.gameObject);
		Assert.Equal(MenuType.LEVEL, root.currentType());
		Assert.True(System.Array.Find(root.Menus, m => m.type == MenuType.LEVEL).menuItems[0].activeSelf);
	}

	private void Build()
	{
		StartGame(() =>
		{
			root = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
			// The bottom bar (buttons and the controllers they read) shows with every menu.
			GameObject bar = Scenes.Child(root.gameObject, "BottomBar");
			// Starts hidden, like the menu objects it is appended to below.
			bar.SetActive(false);
			List<MenuContainer> menus = new List<MenuContainer>(root.Menus);
			// One container per menu type, each holding the child named after the enum value.
			foreach (MenuType type in new[] { MenuType.LEVEL, MenuType.LEVEL_INFO, MenuType.GARAGE, MenuType.PROP, MenuType.START_LOAD,
				MenuType.OPTION, MenuType.MOTOR_VIEW, MenuType.STORE, MenuType.MISSION })
				menus.Add(new MenuContainer { type = type, menuItems = new[] { Scenes.Child(root.gameObject, type.ToString()) } });
			// Runs over the containers already on the root as well, so MAIN also carries the bar.
			foreach (MenuContainer menu in menus)
				menu.menuItems = new List<GameObject>(menu.menuItems) { bar }.ToArray();
			root.Menus = menus.ToArray();
			dialogs = GameObject.Find("DialogRoot").GetComponent<DialogRootController>();
			List<DialogContainer> dialogList = new List<DialogContainer>(dialogs.Dialogs);
			// The Exit dialog that Escape is expected to open.
			dialogList.Add(new DialogContainer { type = DialogType.Exit, dialogItems = new[] { Scenes.Child(dialogs.gameObject, "Exit") } });
			dialogs.Dialogs = dialogList.ToArray();
			show = GameObject.Find("Garage").GetComponent<GarageManager>().showController;

			seasons = Scenes.Child<SeasonShowController>(bar, "Seasons");
			seasons.springPanel = Scenes.Child<SpringPanel>(seasons.gameObject, "Panel");
			seasons.leftButton = Scenes.Child(bar, "Left");
			seasons.rightButton = Scenes.Child(bar, "Right");
			SeasonData season = Scenes.Child<SeasonData>(seasons.springPanel.gameObject, "Season0");
			season.seasonController = seasons;
			// Two levels, each needing 99 stars and having no tasks.
			season.levelDatas = new LevelData[2];
			for (int i = 0; i < 2; i++)
			{
				season.levelDatas[i] = Scenes.Child<LevelData>(season.gameObject, "Level" + i);
				season.levelDatas[i].levelIndex = i;
				season.levelDatas[i].lockNeedStarNum = 99;
				season.levelDatas[i].tasks = new LevelTask[0];
			}
			seasons.seasonDatas = new[] { season };
			WeaponSelectController weapons = Scenes.Child<WeaponSelectController>(bar, "Weapons");
			weapons.weapons = new[] { Scenes.Child<WeaponData>(weapons.gameObject, "Boots") };

			// The start button reads the root, motor, season and weapon controllers to pick the
			// next menu and the selections.
			start = Button<StartButton>(bar, "Start");
			start.rootController = root;
			start.motorController = show;
			start.seasonController = seasons;
			start.weaponController = weapons;
			start.uiButton = start.GetComponent<UIButton>();
			start.sideLight = Scenes.Child(start.gameObject, "SideLight");
			back = Button<BackButton>(bar, "Back");
			back.rootController = root;
			back.motorController = show;
			back.mainIcon = Scenes.Child(bar, "MainIcon");

			option = Button<OptionButton>(bar, "Option").gameObject;
			option.GetComponent<OptionButton>().rootController = root;
			garage = Button<GarageButton>(bar, "Garage").gameObject;
			garage.GetComponent<GarageButton>().rootController = root;
			MotorViewButton view = Button<MotorViewButton>(bar, "MotorView");
			view.rootController = root;
			view.showController = show;
			motorView = view.gameObject;
			StoreBoardController board = Scenes.Child<StoreBoardController>(bar, "StoreBoard");
			board.rootController = root;
			// Order matters: index 2 (Spree) is the toggle the store test asserts.
			board.toggles = new[] { Scenes.Child<UIToggle>(board.gameObject, "Diamond"), Scenes.Child<UIToggle>(board.gameObject, "Gold"), Scenes.Child<UIToggle>(board.gameObject, "Spree") };
			StoreButton storeButton = Button<StoreButton>(bar, "Store");
			storeButton.storeController = board;
			storeButton.sideLight = Scenes.Child(storeButton.gameObject, "SideLight");
			store = storeButton.gameObject;
			AllMissionsController missions = Scenes.Child<AllMissionsController>(bar, "Missions");
			missions.addUpMissions = new MissionData[0];
			missions.dailyMissions = Scenes.Child<DailyMissions>(missions.gameObject, "Daily");
			// One daily mission per GameData.allDailyMissionCount, each asking for 100 coins.
			missions.dailyMissions.dailyMissionDatas = new MissionData[GameData.allDailyMissionCount];
			for (int i = 0; i < GameData.allDailyMissionCount; i++)
			{
				MissionData daily = Scenes.Child<MissionData>(missions.dailyMissions.gameObject, "Daily" + i);
				daily.type = MissionType.Daily;
				daily.missinInfo = new[] { new MissionInfo { type = MissionInfoType.GetCoin, totalCount = 100 } };
				missions.dailyMissions.dailyMissionDatas[i] = daily;
			}
			MissionButton missionButton = Button<MissionButton>(bar, "Mission");
			missionButton.rootController = root;
			missionButton.missionController = missions;
			missionButton.tipTag = Scenes.Child(missionButton.gameObject, "Tip");
			missionButton.countLabel = Scenes.Child<UILabel>(missionButton.tipTag, "Count");
			mission = missionButton.gameObject;
		});
	}
}
