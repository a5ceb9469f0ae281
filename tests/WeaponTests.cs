/*
 * Exercises the weapon menu end to end. BuildWeapons adds garage, weapon and lottery menus, a
 * diamond-deficiency dialog and a DiamondBuyQueue to the menu scene while it is built.
 * StartWeapons launches with a save owned by this device and past its first run, closes any open
 * dialogs, then taps the garage's WeaponButton to reach the weapon menu. Each test seeds
 * PlayerPrefs before that start, acts on a card through SelectWeapon, and checks both the GameData
 * statics and the saved keys.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
	/// <summary>The WEAPON menu (Boots free, Bat 300 gold, Chain 30 diamonds, Cactus by lottery), the LOTTERY menu and the GARAGE menu's WeaponButton.</summary>
	class WeaponScene
	{
		public MenuRootController menus;
		public WeaponSelectController select;
		/// <summary>
		/// Card i holds WeaponType i and costs[i], so its index, weapon type and price always line
		/// up.
		/// </summary>
		public WeaponShowController[] cards = new WeaponShowController[4];
		public LotteryBoardController lottery;
		public WeaponButton button;
	}

	/// <summary>
	/// Tap ignores objects that are not active in the hierarchy, so anything under a hidden menu
	/// cannot be tapped until that menu is shown.
	/// </summary>
	static GameObject Inactive(GameObject parent, string name)
	{
		GameObject go = Scenes.Child(parent, name);
		go.SetActive(false);
		return go;
	}

	static WeaponScene BuildWeapons()
	{
		WeaponScene scene = new WeaponScene();
		scene.menus = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
		DialogRootController dialogs = GameObject.Find("DialogRoot").GetComponent<DialogRootController>();
		// Keeps the scene's first two dialogs and adds the DiamondDeficiency dialog, which the
		// diamond test expects to open.
		dialogs.Dialogs = new[] { dialogs.Dialogs[0], dialogs.Dialogs[1],
			new DialogContainer { type = DialogType.DiamondDeficiency, dialogItems = new[] { Scenes.Child(dialogs.gameObject, "DiamondDeficiency") } } };
		// Tests reach this object only through DiamondBuyQueue.instance.
		new GameObject("DiamondBuyQueue").AddComponent<DiamondBuyQueue>();

		GameObject garage = Inactive(scene.menus.gameObject, "GarageMenu");
		GameObject weaponMenu = Inactive(scene.menus.gameObject, "WeaponMenu");
		GameObject lotteryMenu = Inactive(scene.menus.gameObject, "LotteryMenu");
		// Keeps the scene's own first menu container and adds the three menus these tests switch
		// between.
		scene.menus.Menus = new[] { scene.menus.Menus[0],
			new MenuContainer { type = MenuType.GARAGE, menuItems = new[] { garage } },
			new MenuContainer { type = MenuType.WEAPON, menuItems = new[] { weaponMenu } },
			new MenuContainer { type = MenuType.LOTTERY, menuItems = new[] { lotteryMenu } } };

		scene.lottery = Scenes.Child<LotteryBoardController>(lotteryMenu, "LotteryBoard");
		scene.lottery.rootController = scene.menus;
		scene.lottery.toggles = new[] { Scenes.Child<UIToggle>(scene.lottery.gameObject, "Diamond"), Scenes.Child<UIToggle>(scene.lottery.gameObject, "Gold") };

		WeaponSelectController select = scene.select = Scenes.Child<WeaponSelectController>(weaponMenu, "WeaponSelect");
		select.lotteryController = scene.lottery;
		select.weapons = new WeaponData[4];
		CostInfo[] costs = { new CostInfo { type = CostType.None }, new CostInfo { type = CostType.Gold, value = 300 },
			new CostInfo { type = CostType.Diamond, value = 30 }, new CostInfo { type = CostType.Lottery } };
		for (int i = 0; i < 4; i++)
		{
			WeaponShowController card = scene.cards[i] = Scenes.Child<WeaponShowController>(select.gameObject, "Weapon" + i);
			WeaponData weapon = select.weapons[i] = card.weaponData = card.gameObject.AddComponent<WeaponData>();
			weapon.weaponIndex = i;
			// Casting the loop index assumes the first four WeaponType values come in card order.
			// The names they give are the ones the asserted garage sprites contain, such as Bat
			// and Boots.
			weapon.type = (WeaponType)i;
			weapon.weaponName = weapon.type.ToString();
			weapon.buyCost = costs[i];
			card.selectController = select;
			card.nameLabel = Scenes.Child<UILabel>(card.gameObject, "Name");
			card.countLabel = Scenes.Child<UILabel>(card.gameObject, "Count");
			card.damageLabel = Scenes.Child<UILabel>(card.gameObject, "Damage");
			card.attributeLabel = Scenes.Child<UILabel>(card.gameObject, "Attribute");
			card.buyButton = Scenes.Child(card.gameObject, "Buy");
			card.lotteryButton = Scenes.Child(card.gameObject, "Lottery");
			card.costIcons = new GameObject[4];
			for (int c = 0; c < 4; c++) card.costIcons[c] = Scenes.Child(card.buyButton, "CostIcon" + c);
			card.costLabel = Scenes.Child<UILabel>(card.buyButton, "Cost");
			card.foreverTag = Scenes.Child(card.gameObject, "Forever");
			card.selectedTag = Scenes.Child(card.gameObject, "SelectedTag");
			card.selectedLight = Scenes.Child(card.gameObject, "SelectedLight");
			card.normalLight = Scenes.Child(card.gameObject, "NormalLight");
		}

		// The button sits under the garage menu, so StartWeapons must show the garage before it
		// taps the button.
		scene.button = Scenes.Child<WeaponButton>(garage, "WeaponButton");
		scene.button.rootController = scene.menus;
		scene.button.selectController = select;
		scene.button.iconUI = scene.button.gameObject.AddComponent<UISprite>();
		return scene;
	}

	static WeaponScene StartWeapons()
	{
		WeaponScene scene = null;
		// The prefs are written first and Restart follows, so the launch reads them the way a
		// fresh start would, along with anything the test seeded beforehand.
		Saved();
		CommonUtil.SetDataBool(GameData.IS_FIRST_INTO_GAME, false);
		Restart();
		// scene is set only when MenuScene is built inside StartGame, so it is still null before
		// this call returns.
		StartGame(() => scene = BuildWeapons());
		while (DialogRootController.instance.CurrentType() != DialogType.None) DialogRootController.instance.CloseDialog();
		scene.menus.ShowMenu(MenuType.GARAGE);
		// Gives the menu switch a couple of frames to settle before and after the tap.
		EngineHost.Frames(2);
		Tap(scene.button.gameObject);
		EngineHost.Frames(2);
		return scene;
	}

	[Fact]
	public void SelectingBuysOrPicksAWeaponAndTheGarageButtonFollows()
	{
		// 400 gold covers the Bat's 300, leaving 100 to check afterwards.
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 400);
		WeaponScene scene = StartWeapons();
		Assert.Equal(MenuType.WEAPON, scene.menus.currentType());
		Assert.True(scene.cards[0].selectedTag.activeSelf);
		Assert.True(scene.cards[1].buyButton.activeSelf);
		Assert.Equal("300", scene.cards[1].costLabel.text);

		// Buying also selects the weapon: gold drops to 400 − 300 = 100, one Bat charge is saved,
		// and the shown index becomes 1.
		scene.cards[1].SelectWeapon();
		Assert.Equal(100, GameData.goldCount);
		Assert.Equal(100, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(1, CommonUtil.GetDataInt("Weapon1Count", 0));
		Assert.Equal(1, GameData.weaponShowIndex);
		Assert.Equal(1, CommonUtil.GetDataInt("WeaponShowIndex", 0));
		EngineHost.Frames(2);
		Assert.True(scene.cards[1].selectedTag.activeSelf);
		Assert.False(scene.cards[0].selectedTag.activeSelf);
		Assert.Equal("1", scene.cards[1].countLabel.text);

		// Back in the garage the button shows the bought weapon as soon as it is shown.
		scene.menus.BackMenu();
		Assert.Equal("Icon_Weapon_Bat_Small", scene.button.iconUI.spriteName);

		// Switching back to the free Boots spends nothing. Gold stays at 100 and the Bat keeps its
		// saved charge.
		Tap(scene.button.gameObject);
		scene.cards[0].SelectWeapon();
		Assert.Equal(0, GameData.weaponShowIndex);
		Assert.Equal(0, CommonUtil.GetDataInt("WeaponShowIndex", -1));
		Assert.Equal(100, GameData.goldCount);
		Assert.Equal(1, CommonUtil.GetDataInt("Weapon1Count", 0));
		scene.menus.BackMenu();
		Assert.Equal("Icon_Weapon_Boots_Small", scene.button.iconUI.spriteName);
	}

	[Fact]
	public void ALotteryWeaponOpensTheLotteryBoard()
	{
		WeaponScene scene = StartWeapons();
		// A lottery-cost weapon shows a lottery button in place of a buy button.
		Assert.True(scene.cards[3].lotteryButton.activeSelf);
		Assert.False(scene.cards[3].buyButton.activeSelf);
		scene.cards[3].SelectWeapon();
		Assert.Equal(MenuType.LOTTERY, scene.menus.currentType());
		// toggles[0] is the Diamond toggle, so the board opens on it.
		Assert.True(scene.lottery.toggles[0].value);
		// Opening the lottery leaves the current selection on the Boots.
		Assert.Equal(0, GameData.weaponShowIndex);
	}

	[Fact]
	public void TooFewDiamondsQueueTheWeaponAndKeepTheSelection()
	{
		// 29 diamonds is one short of the Chain's 30.
		CommonUtil.SetDataInt(GameData.DIAMOND_COUNT, 29);
		WeaponScene scene = StartWeapons();
		scene.cards[2].SelectWeapon();
		Assert.Equal(DialogType.DiamondDeficiency, DialogRootController.instance.CurrentType());
		Assert.Equal(29, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.Equal(0, CommonUtil.GetDataInt("Weapon2Count", 0));
		Assert.Equal(0, GameData.weaponShowIndex);

		// Once diamonds are bought, the queued purchase goes through.
		CommonUtil.SetDataInt(GameData.DIAMOND_COUNT, 30);
		// With 30 diamonds the queued purchase completes: 30 − 30 = 0 diamonds, one Chain charge,
		// and the Chain becomes the shown weapon.
		DiamondBuyQueue.instance.DoDiamondBuy();
		Assert.Equal(0, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, -1));
		Assert.Equal(1, CommonUtil.GetDataInt("Weapon2Count", 0));
		Assert.Equal(2, GameData.weaponShowIndex);
	}

	[Fact]
	public void TheGarageButtonFallsBackWhenTheShownWeaponRunsOut()
	{
		// A saved Bat charge makes the launch show the Bat without buying it.
		CommonUtil.SetDataInt("Weapon1Count", 1);
		WeaponScene scene = StartWeapons();
		Assert.Equal(1, GameData.weaponShowIndex);
		scene.menus.BackMenu();
		EngineHost.Frames(1);
		Assert.Equal("Icon_Weapon_Bat_Small", scene.button.iconUI.spriteName);

		// A race start spends the last charge.
		GameData.weaponDatas[1].weaponCount = 0;
		CommonUtil.SetDataInt("Weapon1Count", 0);
		// Within two frames the selection falls back to index 0 and the icon updates, without the
		// weapon menu being opened again.
		EngineHost.Frames(2);
		Assert.Equal(0, GameData.weaponShowIndex);
		Assert.Equal("Icon_Weapon_Boots_Small", scene.button.iconUI.spriteName);
	}
}
