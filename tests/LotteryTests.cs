/*
 * Tests the lottery: which buttons open it, and what a draw charges, grants and animates.
 * LotteryScene adds GARAGE and LOTTERY menus, the three lottery buttons, the shortfall dialogs and
 * a start button whose prizes come from the tuples passed in. It keeps the components in static
 * fields for the test bodies. OpenLottery skips the first-entry state and opens the lottery menu
 * directly.
 */
using UnityEngine;
using Xunit;

public class LotteryTests : GameTest
{
	/// <summary>
	/// Refilled by every LotteryScene call, so each field refers to the latest scene built.
	/// </summary>
	private static LotteryButton mainButton;
	private static LotteryButton garageButton;
	private static OtherLotteryButton otherButton;
	private static LotteryStartButton start;

	private static LotteryData Prize(GameObject parent, LotteryType type, int index, int count, int weight)
	{
		LotteryData prize = Scenes.Child<LotteryData>(parent, "Prize" + type + index);
		prize.type = type;
		prize.lotteryIndex = index;
		prize.lotteryCount = count;
		prize.probabilities = weight;
		return prize;
	}

	/// <summary>
	/// Each prize tuple is (type, index, count, weight). A weight of 0 means the prize is never
	/// drawn.
	/// </summary>
	private static void LotteryScene(LotteryCostType costType, int costCount, int lotteryCount, params (LotteryType type, int index, int count, int weight)[] prizes)
	{
		MenuRootController root = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
		GameObject garage = Scenes.Child(root.gameObject, "GarageMenu");
		GameObject lottery = Scenes.Child(root.gameObject, "LotteryMenu");
		root.Menus = new[]
		{
			root.Menus[0],
			new MenuContainer { type = MenuType.GARAGE, menuItems = new[] { garage } },
			new MenuContainer { type = MenuType.LOTTERY, menuItems = new[] { lottery } },
		};
		MotorShowController show = GameObject.Find("Garage").GetComponent<GarageManager>().showController;
		// Only motor 2 is marked as unlocked by lottery. It is the bike the garage buttons react
		// to.
		show.Motors[2].GetComponent<MotorData>().unLockCost.type = CostType.Lottery;

		mainButton = Button<LotteryButton>(GameObject.Find("MainMenu"), "LotteryButton");
		garageButton = Button<LotteryButton>(garage, "LotteryButton");
		otherButton = Button<OtherLotteryButton>(garage, "OtherLotteryButton");
		// Both LotteryButtons share the same setup. Only the one in the garage depends on the
		// shown bike.
		foreach (LotteryButton b in new[] { mainButton, garageButton })
		{
			b.rootController = root;
			b.motorController = show;
			b.uiButton = b.GetComponent<UIButton>();
		}
		otherButton.rootController = root;
		otherButton.motorController = show;
		otherButton.uiButton = otherButton.GetComponent<UIButton>();

		new GameObject("DiamondBuyQueue").AddComponent<DiamondBuyQueue>();
		DialogRootController dialogs = GameObject.Find("DialogRoot").GetComponent<DialogRootController>();
		dialogs.Dialogs = new[]
		{
			dialogs.Dialogs[0],
			new DialogContainer { type = DialogType.GoldSpree, dialogItems = new[] { Scenes.Child(dialogs.gameObject, "GoldSpree") } },
			new DialogContainer { type = DialogType.DiamondDeficiency, dialogItems = new[] { Scenes.Child(dialogs.gameObject, "DiamondDeficiency") } },
		};

		start = Button<LotteryStartButton>(lottery, "LotteryStartButton");
		start.costType = costType;
		start.costCount = costCount;
		start.lotteryCount = lotteryCount;
		// There is one card per prize, and the cards share the Prizes panel that also gets the
		// scroll view.
		start.lotteryDatas = new LotteryData[prizes.Length];
		start.PrizeItems = new GameObject[prizes.Length];
		UIPanel panel = Scenes.Child<UIPanel>(lottery, "Prizes");
		for (int i = 0; i < prizes.Length; i++)
		{
			start.lotteryDatas[i] = Prize(panel.gameObject, prizes[i].type, prizes[i].index, prizes[i].count, prizes[i].weight);
			ItemLotteryAnimation card = Scenes.Child<ItemLotteryAnimation>(panel.gameObject, "PrizeItem" + i);
			card.fatherUIPanel = panel;
			// The start button is the reset target for every card.
			card.ResetTagert = start.gameObject;
			Fill(card);
			start.PrizeItems[i] = card.gameObject;
		}
		start.scrollView = panel.gameObject.AddComponent<UIScrollView>();
		Fill(start);
	}

	private static void OpenLottery()
	{
		// Clearing the first-entry flag and closing the opening dialog lets the lottery menu open
		// with no setup in between.
		GameData.isFirstIntoGame = false;
		DialogRootController.instance.CloseDialog();
		MenuRootController.instance.ShowMenu(MenuType.LOTTERY);
		EngineHost.Frames(2);
	}

	[Fact]
	public void LotteryButtonsOpenTheLotteryWhereTheyMayBeUsed()
	{
		Saved();
		// The garage starts on bike 1, which is not a lottery bike.
		CommonUtil.SetDataInt("MotorShowIndex", 1);
		StartGame(() => LotteryScene(LotteryCostType.Coin, 100, 1, (LotteryType.Gold, 0, 300, 1)));
		DialogRootController.instance.CloseDialog();
		Tap(mainButton.gameObject);
		Assert.Equal(MenuType.LOTTERY, MenuRootController.instance.currentType());

		// In the garage only a locked bike won by lottery offers it.
		MenuRootController.instance.BackMenu();
		MenuRootController.instance.ShowMenu(MenuType.GARAGE);
		EngineHost.Frames(2);
		// On a bike not won by lottery, both garage buttons are disabled, and tapping them keeps
		// GARAGE open.
		Assert.False(garageButton.uiButton.isEnabled);
		Assert.False(otherButton.uiButton.isEnabled);
		Tap(garageButton.gameObject);
		Tap(otherButton.gameObject);
		Assert.Equal(MenuType.GARAGE, MenuRootController.instance.currentType());

		Find<MotorShowController>().ShowByIndex(2);
		EngineHost.Frames(2);
		Assert.True(garageButton.uiButton.isEnabled);
		Tap(garageButton.gameObject);
		Assert.Equal(MenuType.LOTTERY, MenuRootController.instance.currentType());

		// A hired lottery bike offers it through OtherLotteryButton.
		MenuRootController.instance.BackMenu();
		// A hired lottery bike turns on OtherLotteryButton after two frames.
		GameData.motorDatas[2].isHired = true;
		GameData.motorDatas[2].hiredTimes = 3;
		EngineHost.Frames(2);
		Assert.True(otherButton.uiButton.isEnabled);
		Tap(otherButton.gameObject);
		Assert.Equal(MenuType.LOTTERY, MenuRootController.instance.currentType());
	}

	[Fact]
	public void DrawChargesGrantsThePrizeAndPlaysTheCards()
	{
		Saved();
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 1000);
		StartGame(() => LotteryScene(LotteryCostType.Coin, 100, 1, (LotteryType.Gold, 0, 300, 1)));
		OpenLottery();
		Assert.Equal("100", start.costLabel.text);
		Assert.True(start.coinIcon.activeSelf);

		Tap(start.gameObject);
		// 1000 gold, minus the 100 cost, plus the 300 prize gives 1200.
		Assert.Equal(1200, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		// The scroll view stays disabled while the cards play. About 30 frames in, the prize
		// background shows; after 200 more, scrolling returns and the background is hidden.
		Assert.False(start.scrollView.enabled);
		EngineHost.Frames(30);
		Assert.True(start.PrizeItems[0].GetComponent<ItemLotteryAnimation>().PrizeBG.activeSelf);
		EngineHost.Frames(200);
		Assert.True(start.scrollView.enabled);
		Assert.False(start.PrizeItems[0].GetComponent<ItemLotteryAnimation>().PrizeBG.activeSelf);
	}

	[Fact]
	public void WeaponPrizesGiveChargesOrKeepTheWeaponForever()
	{
		Saved();
		CommonUtil.SetDataInt(GameData.DIAMOND_COUNT, 30);
		// Two draws for one charge. The gold prize has weight 0, so both draws give weapon 1 three
		// charges.
		StartGame(() => LotteryScene(LotteryCostType.Diamond, 10, 2, (LotteryType.Gold, 0, 300, 0), (LotteryType.Weapon, 1, 3, 1)));
		OpenLottery();
		Assert.True(start.diamondIcon.activeSelf);
		Tap(start.gameObject);
		// 30 - 10 = 20 diamonds, because the cost is charged once per tap, not once per draw. The
		// weapon has 3 + 3 = 6 charges, and no gold is paid.
		Assert.Equal(20, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.Equal(6, CommonUtil.GetDataInt("Weapon1Count", 0));
		Assert.Equal(0, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));

		Restart();
		// A weapon prize with a count of 0 makes the weapon permanent instead of adding charges.
		StartGame(() => LotteryScene(LotteryCostType.Diamond, 10, 1, (LotteryType.Weapon, 2, 0, 1)));
		Assert.False(GameData.weaponDatas[2].isForever);
		OpenLottery();
		Tap(start.gameObject);
		// After a restart, the permanent flag, the 6 charges and 20 - 10 = 10 diamonds are all
		// still there.
		Restart();
		StartGame();
		Assert.True(GameData.weaponDatas[2].isForever);
		Assert.Equal(6, GameData.weaponDatas[1].weaponCount);
		Assert.Equal(10, GameData.diamondCount);
	}

	[Fact]
	public void DrawsFollowTheWeights()
	{
		Saved();
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 100);
		// 100 gold pays for the single charge, leaving 0. Each of the 200 draws then adds 1 to
		// gold or to weapon 1 charges, so the two always sum to 200.
		StartGame(() => LotteryScene(LotteryCostType.Coin, 100, 200, (LotteryType.Gold, 0, 1, 1), (LotteryType.Weapon, 1, 1, 3)));
		OpenLottery();
		// A fixed UnityEngine.Random seed makes the draw sequence repeatable.
		Random.seed = 7;
		Tap(start.gameObject);
		int gold = CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0);
		Assert.Equal(200, gold + CommonUtil.GetDataInt("Weapon1Count", 0));
		// A weight of 1 against 3 gives gold about 200 / 4 = 50 draws; the allowed range is 30 to
		// 70.
		Assert.InRange(gold, 30, 70);
	}

	[Fact]
	public void ShortBalanceOpensTheShortfallDialogAndDrawsNothing()
	{
		Saved();
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 99);
		StartGame(() => LotteryScene(LotteryCostType.Coin, 100, 1, (LotteryType.Gold, 0, 300, 1)));
		OpenLottery();
		// With 99 gold against a cost of 100, GoldSpree opens, nothing is charged and scrolling
		// stays enabled.
		Tap(start.gameObject);
		Assert.Equal(DialogType.GoldSpree, DialogRootController.instance.CurrentType());
		Assert.Equal(99, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.True(start.scrollView.enabled);

		Restart();
		// No diamond count is written here, so the diamond draw opens DiamondDeficiency and the
		// weapon is not made permanent.
		StartGame(() => LotteryScene(LotteryCostType.Diamond, 10, 1, (LotteryType.Weapon, 2, 0, 1)));
		OpenLottery();
		Tap(start.gameObject);
		Assert.Equal(DialogType.DiamondDeficiency, DialogRootController.instance.CurrentType());
		Assert.False(CommonUtil.GetDataBool("Weapon2Forever", false));
	}
}
