/*
 * Tests buying props from the PROP menu. PropMenu builds that menu with one prop card, a
 * random-prop roller whose only outcome is 50 coins, and the GoldSpree and DiamondDeficiency
 * dialogs. StartAtProps starts the game with that setup and opens the menu. Tests call BuyProp and
 * check the saved counts, balances and mission counters, often across Restart to see what
 * persists. RaceStartProps stands in for the race start to check that a bought roll is applied
 * once.
 */
using UnityEngine;
using Xunit;

public class PropTests : GameTest
{
	/// <summary>
	/// Set by PropMenu on each start and read by the tests.
	/// </summary>
	private static PropShowController card;
	private static RandomProp roll;

	private static void PropMenu(int index, PropType type, CostType costType, int cost)
	{
		DialogRootController dialogs = GameObject.Find("DialogRoot").GetComponent<DialogRootController>();
		// The first existing dialog is kept, and the two shortfall dialogs are added for BuyProp
		// to open.
		dialogs.Dialogs = new[]
		{
			dialogs.Dialogs[0],
			new DialogContainer { type = DialogType.GoldSpree, dialogItems = new[] { Scenes.Child(dialogs.gameObject, "GoldSpree") } },
			new DialogContainer { type = DialogType.DiamondDeficiency, dialogItems = new[] { Scenes.Child(dialogs.gameObject, "DiamondDeficiency") } },
		};
		new GameObject("DiamondBuyQueue").AddComponent<DiamondBuyQueue>();

		MenuRootController root = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
		GameObject menu = Scenes.Child(root.gameObject, "PropMenu");
		menu.SetActive(false);
		root.Menus = new[] { root.Menus[0], new MenuContainer { type = MenuType.PROP, menuItems = new[] { menu } } };
		roll = Scenes.Child<RandomProp>(menu, "RandomProp");
		// A single outcome, so any roll gives 50 coins and the label is expected to contain "50".
		roll.randomPropInfos = new[] { new PropInfo { type = PropType.Coin, value = 50 } };
		Fill(roll);

		card = Scenes.Child<PropShowController>(menu, "Prop" + index);
		card.propData = card.gameObject.AddComponent<PropData>();
		card.propData.propIndex = index;
		// Every card grants 3 of its prop type.
		card.propData.propInfo = new PropInfo { type = type, value = 3 };
		card.propData.buyCost = new CostInfo { type = costType, value = cost };
		card.costIcons = new GameObject[4];
		for (int i = 0; i < 4; i++) card.costIcons[i] = Scenes.Child(card.gameObject, "CostIcon" + i);
		card.randomProp = roll;
		Fill(card);
	}

	private static void StartAtProps(int index, PropType type, CostType costType, int cost)
	{
		StartGame(() => PropMenu(index, type, costType, cost));
		MenuRootController.instance.ShowMenu(MenuType.PROP);
		// Two frames let the menu show before the card state is asserted.
		EngineHost.Frames(2);
	}

	private static PropSelectedInfo RaceStartProps()
	{
		PropSelectedInfo selected = new GameObject("SelectedProp").AddComponent<PropSelectedInfo>();
		// The race start sees only the card's prop.
		selected.propDatas = new[] { card.propData };
		return selected;
	}

	[Fact]
	public void FirstPropIsFreeThenBoughtWithGold()
	{
		StartAtProps(1, PropType.StartSprint, CostType.Gold, 100);
		// The first purchase of a prop is free.
		Assert.True(card.freeLabel.activeSelf);
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 150);

		// The free buy sets Prop1Free to false and the count to 1, leaving gold at 150.
		card.BuyProp();
		EngineHost.Frames(2);
		Assert.False(CommonUtil.GetDataBool("Prop1Free", true));
		Assert.Equal(1, CommonUtil.GetDataInt("Prop1Count", 0));
		Assert.Equal(150, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal("1", card.numLabel.text);
		Assert.True(card.buyLabel.activeSelf);

		// The paid buy takes 150 - 100 = 50. Both buys count toward the lifetime and daily mission
		// counters.
		card.BuyProp();
		EngineHost.Frames(2);
		Assert.Equal(2, CommonUtil.GetDataInt("Prop1Count", 0));
		Assert.Equal(50, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(2, MissionDataCollector.buyPropCount);
		Assert.Equal(2, MissionDataCollector.dailyBuyPropCount);

		// Free flag, count and buy counter are all read back after a restart.
		Restart();
		StartAtProps(1, PropType.StartSprint, CostType.Gold, 100);
		Assert.False(GameData.propDatas[1].isFree);
		Assert.Equal(2, GameData.propDatas[1].propCount);
		Assert.Equal(2, MissionDataCollector.buyPropCount);
	}

	[Fact]
	public void ShortBalanceOpensTheShortfallDialogAndGrantsNothing()
	{
		Saved();
		// Free flags off, so the buys below must pay.
		CommonUtil.SetDataBool("Prop1Free", false);
		CommonUtil.SetDataBool("Prop6Free", false);
		StartAtProps(1, PropType.StartSprint, CostType.Gold, 100);
		// One gold short of the cost of 100.
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 99);
		card.BuyProp();
		Assert.Equal(DialogType.GoldSpree, DialogRootController.instance.CurrentType());
		Assert.Equal(0, CommonUtil.GetDataInt("Prop1Count", 0));
		Assert.Equal(99, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));

		Restart();
		StartAtProps(6, PropType.Missile, CostType.Diamond, 10);
		CommonUtil.SetDataInt(GameData.DIAMOND_COUNT, 9);
		card.BuyProp();
		Assert.Equal(DialogType.DiamondDeficiency, DialogRootController.instance.CurrentType());
		Assert.Equal(0, CommonUtil.GetDataInt("Prop6Count", 0));
		// A refused buy does not count for missions.
		Assert.Equal(0, MissionDataCollector.buyPropCount);
	}

	[Fact]
	public void RollIsAppliedAtTheNextRaceStartOnce()
	{
		StartAtProps(0, PropType.Roll, CostType.Gold, 350);
		Assert.False(roll.infoLabel.gameObject.activeSelf);

		// A Roll is saved as RandomPropIndex 0, the only roll entry, not as a prop count.
		card.BuyProp();
		Assert.Equal(0, CommonUtil.GetDataInt("RandomPropIndex", -1));
		Assert.Equal(0, CommonUtil.GetDataInt("Prop0Count", 0));
		Assert.True(roll.infoLabel.gameObject.activeSelf);
		Assert.Contains("50", roll.infoLabel.text);

		// The roll and its text outlast a restart, and the race start (LevelLoad) applies it once.
		string shown = roll.infoLabel.text;
		Restart();
		StartAtProps(0, PropType.Roll, CostType.Gold, 350);
		// After a restart the saved roll entry is reloaded and its text is shown again.
		Assert.Same(roll.randomPropInfos[0], GameData.randomProp);
		Assert.Equal(shown, roll.infoLabel.text);
		PropSelectedInfo selected = RaceStartProps();
		// Applying selected props turns the 50-coin roll on and clears RandomPropIndex to -1.
		selected.InitSeletedProps();
		Assert.True(selected.isCoin);
		Assert.Equal(50f, selected.coinValue);
		Assert.Equal(-1, CommonUtil.GetDataInt("RandomPropIndex", 0));

		// With the roll used up, the next start has no roll and the race start grants no coins.
		Restart();
		StartAtProps(0, PropType.Roll, CostType.Gold, 350);
		Assert.Null(GameData.randomProp);
		selected = RaceStartProps();
		selected.InitSeletedProps();
		Assert.False(selected.isCoin);
	}
}
