/*
 * Tests the first-run tutorial and the menu guides after it. GuideScene runs inside StartGame to
 * build menus, a guide controller with nine steps, weapon data and buttons, and stores them in
 * static fields. Each test then calls guide methods or taps, and checks the current GuideType, the
 * menu and the saved flags. Restart followed by another StartGame stands for a later launch,
 * showing what persists between runs.
 */
using UnityEngine;
using Xunit;

public class GuideTests : GameTest
{
	/// <summary>
	/// These statics are shared by all tests and rewritten by every GuideScene run.
	/// </summary>
	private static GuideLevel guideLevel;
	private static GuideShowController guides;
	private static GuideExeMessage guideMessage;
	private static WeaponButton weaponButton;
	private static WeaponShowController batCard;
	private static UpdateMotorButton updateMotorButton;
	private static UpdateUnitButton engineButton;

	private static GameObject Menu(MenuRootController root, MenuType type)
	{
		// The menu is the child named after the type plus "Menu". It is hidden and appended as a
		// new container.
		GameObject menu = Scenes.Child(root.gameObject, type + "Menu");
		menu.SetActive(false);
		root.Menus = new System.Collections.Generic.List<MenuContainer>(root.Menus) { new MenuContainer { type = type, menuItems = new[] { menu } } }.ToArray();
		return menu;
	}

	private static void GuideScene()
	{
		MenuRootController root = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
		DialogRootController dialogs = GameObject.Find("DialogRoot").GetComponent<DialogRootController>();
		GameObject main = GameObject.Find("MainMenu");
		main.SetActive(false);
		GameObject startLoad = Menu(root, MenuType.START_LOAD);
		GameObject weaponMenu = Menu(root, MenuType.WEAPON);
		GameObject garageMenu = Menu(root, MenuType.GARAGE);
		GameObject updateMenu = Menu(root, MenuType.MOTOR_UPDATE);
		SoundManager sound = GameObject.Find("Managers").GetComponent<SoundManager>();
		sound.GameBackGroundMusic = sound.gameObject.AddComponent<AudioSource>();
		MotorShowController show = GameObject.Find("Garage").GetComponent<GarageManager>().showController;
		show.UpdateGlow = new GameObject("UpdateGlow");

		guideLevel = new GameObject("GuideLevel").AddComponent<GuideLevel>();
		guideLevel.menuController = root;
		guideLevel.dialogController = dialogs;
		guideLevel.guideLevel = Scenes.Child<LevelData>(startLoad, "GuideLevelData");
		guideLevel.guideLevel.levelType = LevelType.Guide;
		guideLevel.guideLevel.isNeedUpdate = false;
		guideLevel.guideMotor = show.Motors[3].GetComponent<MotorData>();

		GameObject guideRoot = new GameObject("GuideRoot");
		guides = guideRoot.AddComponent<GuideShowController>();
		guides.NGUICamera = GameObject.Find("Camera").GetComponent<UICamera>();
		guides.GuideLayer = 1 << 8;
		guides.MenuLayer = 1 << 5;
		guideMessage = guideRoot.AddComponent<GuideExeMessage>();
		guideMessage.guideController = guides;
		guideMessage.weaponPanel = Scenes.Child<UIPanel>(weaponMenu, "Weapons");
		Fill(guideMessage);
		GuideType[] steps = { GuideType.CLICK_WEAPON, GuideType.START_SELECT_WEAPON, GuideType.SELECT_WEAPON, GuideType.END_SELECT_WEAPON,
			GuideType.CLICK_UPDATE_MOTOR, GuideType.START_UPDATE_MOTOR, GuideType.UPDATE_MOTOR, GuideType.END_UPDATE_MOTOR, GuideType.FINISH };
		// Guides and GuideChilds stay index-aligned with steps, and each step shows only its own
		// child.
		guides.Guides = new GuideContainer[steps.Length];
		guides.GuideChilds = new GameObject[steps.Length];
		for (int i = 0; i < steps.Length; i++)
		{
			guides.GuideChilds[i] = Scenes.Child(guideRoot, "Guide" + steps[i]);
			guides.Guides[i] = new GuideContainer { type = steps[i], GuideItems = new[] { guides.GuideChilds[i] }, ShowItems = new GameObject[0], HideItems = new GameObject[0] };
		}

		WeaponSelectController select = Scenes.Child<WeaponSelectController>(weaponMenu, "WeaponSelect");
		// Weapon 0 costs nothing and the rest cost 300 gold. The guide weapon is weapon 2, and the
		// card wraps weapon 1.
		select.weapons = new WeaponData[GameData.weaponCount];
		for (int i = 0; i < select.weapons.Length; i++)
		{
			select.weapons[i] = Scenes.Child<WeaponData>(guideMessage.weaponPanel.gameObject, "Weapon" + i);
			select.weapons[i].weaponIndex = i;
			select.weapons[i].type = (WeaponType)i;
			select.weapons[i].buyCost = new CostInfo { type = i == 0 ? CostType.None : CostType.Gold, value = 300 };
		}
		guideLevel.guideWeapon = select.weapons[2];
		batCard = Scenes.Child<WeaponShowController>(select.weapons[1].gameObject, "Card");
		batCard.weaponData = select.weapons[1];
		batCard.selectController = select;
		batCard.costIcons = new[] { Scenes.Child(batCard.gameObject, "Gold"), Scenes.Child(batCard.gameObject, "Diamond"), Scenes.Child(batCard.gameObject, "Yuan"), Scenes.Child(batCard.gameObject, "Lottery") };
		Fill(batCard);

		weaponButton = Button<WeaponButton>(main, "WeaponButton");
		weaponButton.rootController = root;
		weaponButton.iconUI = weaponButton.gameObject.AddComponent<UISprite>();
		weaponButton.selectController = select;

		updateMotorButton = Button<UpdateMotorButton>(garageMenu, "UpdateMotorButton");
		updateMotorButton.rootController = root;
		updateMotorButton.showController = show;
		updateMotorButton.uiButton = updateMotorButton.GetComponent<UIButton>();
		engineButton = Scenes.Child<UpdateUnitButton>(updateMenu, "Engine");
		engineButton.type = MotorUnitType.Engine;
		engineButton.costIcons = new[] { Scenes.Child(engineButton.gameObject, "Gold"), Scenes.Child(engineButton.gameObject, "Diamond"), Scenes.Child(engineButton.gameObject, "Yuan"), Scenes.Child(engineButton.gameObject, "Lottery") };
		engineButton.showController = show;
		engineButton.rootController = dialogs;
		Fill(engineButton);
	}

	[Fact]
	public void PassingTheTutorialSkipsItAndTheMenuGuides()
	{
		StartGame(GuideScene);
		// The first launch opens GuideTip. PassGuide clears the in-game flag and saves both
		// first-run flags as false, so after a restart the tip does not appear.
		Assert.Equal(DialogType.GuideTip, DialogRootController.instance.CurrentType());
		guideLevel.PassGuide();
		Assert.False(GameData.isInGuideScene);
		Assert.False(CommonUtil.GetDataBool(GameData.IS_FIRST_INTO_GAME, true));
		Assert.False(CommonUtil.GetDataBool(GameData.IS_NEED_MENU_GUIDE, true));

		Restart();
		StartGame(GuideScene);
		Assert.NotEqual(DialogType.GuideTip, DialogRootController.instance.CurrentType());
	}

	[Fact]
	public void StartingTheTutorialSetsItsLevelBikeAndWeaponAndLoads()
	{
		StartGame(GuideScene);
		// StartGuide selects the tutorial level, bike 3 and weapon 2 and opens START_LOAD. It
		// saves first-run as false but keeps the menu guide pending.
		guideLevel.StartGuide();
		Assert.True(GameData.isInGuideScene);
		Assert.Same(guideLevel.guideLevel, GameData.selectedLevel);
		Assert.Same(guideLevel.guideMotor, GameData.selectedMotor);
		Assert.Same(guideLevel.guideWeapon, GameData.selectedWeapon);
		Assert.Equal(MenuType.START_LOAD, MenuRootController.instance.currentType());
		Assert.False(CommonUtil.GetDataBool(GameData.IS_FIRST_INTO_GAME, true));
		Assert.True(GameData.isNeedMenuGuide);
	}

	[Fact]
	public void WeaponGuideStepsThroughOnceWithOneFreeCharge()
	{
		StartGame(GuideScene);
		GameData.isFirstIntoGame = false;
		DialogRootController.instance.CloseDialog();
		// As the menu is shown again after the tutorial race.
		GameData.isShowMenuGuide = true;
		guideMessage.ShowGuide(GuideType.CLICK_WEAPON);
		Assert.Equal(GuideType.CLICK_WEAPON, guides.CurrentType());

		// The tap opens the WEAPON menu and moves the guide on. Closing it gives SELECT_WEAPON,
		// where the weapon panel stops clipping until a weapon is picked.
		Tap(weaponButton.gameObject);
		Assert.Equal(MenuType.WEAPON, MenuRootController.instance.currentType());
		Assert.Equal(GuideType.START_SELECT_WEAPON, guides.CurrentType());
		guideMessage.CloseGuide();
		Assert.Equal(GuideType.SELECT_WEAPON, guides.CurrentType());
		Assert.Equal(UIDrawCall.Clipping.ConstrainButDontClip, guideMessage.weaponPanel.clipping);
		EngineHost.Frames(2);

		// Picking weapon 1 during the guide grants one charge and leaves gold at 0.
		batCard.SelectWeapon();
		Assert.Equal(GuideType.END_SELECT_WEAPON, guides.CurrentType());
		Assert.Equal(1, CommonUtil.GetDataInt("Weapon1Count", 0));
		Assert.Equal(0, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(1, GameData.weaponShowIndex);
		Assert.Equal(UIDrawCall.Clipping.SoftClip, guideMessage.weaponPanel.clipping);

		// Closing the last step ends the guide, clears the flag, deactivates the guide object and
		// returns to MAIN.
		guideMessage.CloseGuide();
		Assert.Equal(GuideType.NONE, guides.CurrentType());
		Assert.False(GameData.isShowMenuGuide);
		Assert.False(guideMessage.gameObject.activeSelf);
		Assert.Equal(MenuType.MAIN, MenuRootController.instance.currentType());

	}

	[Fact]
	public void UpgradeGuideStepsThroughOnceWithOneFreeGrade()
	{
		StartGame(GuideScene);
		GameData.isFirstIntoGame = false;
		DialogRootController.instance.CloseDialog();
		// As the menu is shown again after a race (PlayExeMessage.BackToMenu).
		GameData.isShowMenuGuide = true;
		// CLICK_UPDATE_MOTOR opens the garage, and the steps chain on to UPDATE_MOTOR in the
		// MOTOR_UPDATE menu.
		guideMessage.ShowGuide(GuideType.CLICK_UPDATE_MOTOR);
		Assert.Equal(MenuType.GARAGE, MenuRootController.instance.currentType());
		guideMessage.CloseGuide();
		Assert.Equal(GuideType.START_UPDATE_MOTOR, guides.CurrentType());
		EngineHost.Frames(2);

		Tap(updateMotorButton.gameObject);
		Assert.Equal(MenuType.MOTOR_UPDATE, MenuRootController.instance.currentType());
		Assert.Equal(GuideType.UPDATE_MOTOR, guides.CurrentType());
		EngineHost.Frames(2);

		// The guided upgrade takes unit 0 from grade 0 to 1 and counts once toward missions.
		engineButton.UpdateUnit();
		Assert.Equal(GuideType.END_UPDATE_MOTOR, guides.CurrentType());
		Assert.Equal(1, CommonUtil.GetDataInt("Motor0Unit0", 0));
		Assert.Equal(1, MissionDataCollector.updateMotorCount);

		guideMessage.CloseGuide();
		Assert.Equal(GuideType.NONE, guides.CurrentType());
		Assert.False(GameData.isShowMenuGuide);

		// Out of the guide the next grade is charged (400 gold for grade 2) and short gold buys nothing.
		engineButton.UpdateUnit();
		Assert.Equal(1, CommonUtil.GetDataInt("Motor0Unit0", 0));
	}

	[Fact]
	public void FinishRewardIsPaidOnce()
	{
		Saved();
		// Starting from 10 gold, the reward adds 500 gold and 50 diamonds, giving 510, and the
		// label shows 500.
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 10);
		StartGame(GuideScene);
		// As the race calls it when the tutorial race ends (PlayExeMessage.OverGame).
		guideMessage.ShowGuide(GuideType.FINISH);
		Assert.Equal(510, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(50, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.True(guideMessage.Reward.activeSelf);
		Assert.Equal("500", guideMessage.GoldLabel.text);
		Assert.Equal(GuideType.FINISH, guides.CurrentType());

		Restart();
		StartGame(GuideScene);
		// After a restart the reward flag is still set, so FINISH pays nothing and the reward
		// stays hidden.
		Assert.True(GameData.hasGetGuideReward);
		guideMessage.ShowGuide(GuideType.FINISH);
		Assert.Equal(510, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(50, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.False(guideMessage.Reward.activeSelf);
	}
}
