/*
 * Drives the garage: picking bikes by swipe, buying with gold, diamonds or billing, hiring, and
 * upgrading units. Build runs inside StartGame and wires the menu and dialog containers, the show
 * controller and each button, keeping them in fields that the tests read. Tests set saved currency
 * through CommonUtil, call button methods or tap, and then check both saved keys (GoldCount,
 * Motor1Lock, Motor0Unit1 and similar) and GameData's in-memory copies. The two can differ until
 * the unlock animation ends.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
	/// <summary>
	/// These fields are set only by Build and are null until a test calls it.
	/// </summary>
	private MenuRootController root;
	private DialogRootController dialogs;
	private MotorShowController show;
	private MotorViewButton view;
	private BuyMotorButton buy;
	private MotorLockTag lockTag;
	private HireMotorButton hire;
	private UpdateUnitButton brake;
	private AllUpdateMotorButton allUpdate;
	private UpdateMaxMotorButton maxButton;

	[Fact]
	public void SwipesWrapAroundAndEachSlideEndsInClosePre()
	{
		Build();
		// Starting on the last bike, so swipes wrap in both directions.
		int last = GameData.motorCount - 1;
		show.ShowByIndex(last);
		// A 200-pixel left swipe goes from the last bike to 0 and saves the index. The outgoing
		// bike stays active while it slides, and a swipe during the slide is dropped.
		Swipe(-200f);
		Assert.Equal(0, show.showIndex);
		Assert.Equal(0, CommonUtil.GetDataInt("MotorShowIndex", -1));
		Assert.True(show.Motors[last].activeSelf);
		Swipe(200f); // still sliding: ignored
		Assert.Equal(0, show.showIndex);

		// After 60 frames the tween has finished: ClosePre has hidden the previous bike, and the
		// current one sits at the origin.
		EngineHost.Frames(60);
		Assert.False(show.Motors[last].activeSelf);
		Assert.True(show.Motors[0].activeSelf);
		Assert.Equal(Vector3.zero, show.Motors[0].transform.localPosition);
		// A right swipe from 0 wraps to the last bike.
		Swipe(200f);
		Assert.Equal(last, show.showIndex);
		Assert.Equal(last, CommonUtil.GetDataInt("MotorShowIndex", -1));
		EngineHost.Frames(60);
		Assert.False(show.Motors[0].activeSelf);
		Assert.True(show.Motors[last].activeSelf);
	}

	[Fact]
	public void BuyingWithGoldUnlocksTheBikeAfterTheAnimation()
	{
		Build();
		// Bike 1 costs 300 gold, so 500 becomes 200.
		Show(1, new CostInfo { type = CostType.Gold, value = 300 });
		CommonUtil.SetDataInt("GoldCount", 500);
		buy.BuyMotor();
		Assert.Equal(200, CommonUtil.GetDataInt("GoldCount", 0));
		// The saved lock clears at once, but the in-memory lock stays set until isPlayAnimation
		// goes false. Only then are the data unlocked and the lock icon hidden, with MOTOR_VIEW
		// showing.
		Assert.False(CommonUtil.GetDataBool("Motor1Lock", true));
		Assert.True(GameData.motorDatas[1].isLock);
		Assert.True(EngineHost.RunUntil(() => !GameData.isPlayAnimation, 200));
		Assert.False(GameData.motorDatas[1].isLock);
		Assert.False(lockTag.lockGO.activeSelf);
		Assert.Equal(MenuType.MOTOR_VIEW, root.currentType());
	}

	[Fact]
	public void ShortfallsAndUnpaidBillingGrantNothing()
	{
		Build();
		// 200 gold is short of 300: the GoldSpree dialog opens and nothing is charged.
		Show(1, new CostInfo { type = CostType.Gold, value = 300 });
		CommonUtil.SetDataInt("GoldCount", 200);
		buy.BuyMotor();
		Assert.Equal(DialogType.GoldSpree, dialogs.CurrentType());
		Assert.Equal(200, CommonUtil.GetDataInt("GoldCount", 0));

		// The cost is changed on the same bike so each payment branch is tried in turn; 20
		// diamonds against 50 opens DiamondDeficiency.
		buy.showController.Motors[1].GetComponent<MotorData>().unLockCost = new CostInfo { type = CostType.Diamond, value = 50 };
		CommonUtil.SetDataInt("DiamondCount", 20);
		buy.BuyMotor();
		Assert.Equal(DialogType.DiamondDeficiency, dialogs.CurrentType());
		Assert.Equal(20, CommonUtil.GetDataInt("DiamondCount", 0));

		// A Yuan price with a pay code goes through the BillingManager made in Build. The BuyFail
		// dialog is expected without BuyWait, and 60 frames later the bike is still locked with no
		// animation running.
		buy.showController.Motors[1].GetComponent<MotorData>().unLockCost = new CostInfo { type = CostType.Yuan, value = 6, payCode = "motor1" };
		buy.BuyMotor();
		Assert.Equal(DialogType.BuyFail, dialogs.CurrentType());
		Assert.False(Dialog(DialogType.BuyWait).activeSelf);
		EngineHost.Frames(60);
		Assert.True(CommonUtil.GetDataBool("Motor1Lock", true));
		Assert.True(GameData.motorDatas[1].isLock);
		Assert.False(GameData.isPlayAnimation);
	}

	[Fact]
	public void QueuedDiamondPurchaseCompletesOnceToppedUp()
	{
		Build();
		Show(1, new CostInfo { type = CostType.Diamond, value = 50 });
		CommonUtil.SetDataInt("DiamondCount", 20);
		buy.BuyMotor();
		// The short diamond purchase opens DiamondDeficiency and is kept for later; ExecuteNext at
		// the same balance opens no Confirm.
		Assert.Equal(DialogType.DiamondDeficiency, dialogs.CurrentType());
		dialogs.CloseDialog();
		DiamondBuyQueue.instance.ExecuteNext();
		Assert.NotEqual(DialogType.Confirm, dialogs.CurrentType());

		// After topping up to 60, ExecuteNext opens Confirm showing the cost of 50 and the bike's
		// name, and buying leaves 10.
		CommonUtil.SetDataInt("DiamondCount", 60);
		DiamondBuyQueue.instance.ExecuteNext();
		Assert.Equal(DialogType.Confirm, dialogs.CurrentType());
		Assert.Equal("50", DiamondBuyQueue.instance.countLabel.text);
		Assert.Contains("Motor1", DiamondBuyQueue.instance.infoLabel.text);
		DiamondBuyQueue.instance.DoDiamondBuy();
		Assert.Equal(10, CommonUtil.GetDataInt("DiamondCount", 0));
		Assert.False(CommonUtil.GetDataBool("Motor1Lock", true));
		Assert.True(EngineHost.RunUntil(() => !GameData.isPlayAnimation, 200));
		Assert.False(GameData.motorDatas[1].isLock);

		// A second DoDiamondBuy charges nothing, because the queued purchase has already been
		// used.
		DiamondBuyQueue.instance.DoDiamondBuy();
		Assert.Equal(10, CommonUtil.GetDataInt("DiamondCount", 0));
	}

	[Fact]
	public void HiringChargesAndMakesTheBikeUsable()
	{
		Build();
		Show(1, null);
		// 250 becomes 150, so a hire costs 100 here. The hire count is saved at once, and after a
		// frame the bike's data is unlocked and marked hired.
		CommonUtil.SetDataInt("GoldCount", 250);
		hire.HireMotor();
		Assert.Equal(150, CommonUtil.GetDataInt("GoldCount", 0));
		Assert.Equal(1, CommonUtil.GetDataInt("Motor1HiredTimes", 0));
		EngineHost.Frame();
		MotorData bike = show.Motors[1].GetComponent<MotorData>();
		Assert.False(bike.isLock);
		Assert.True(bike.isHired);
		Assert.Equal(1, bike.hiredTimes);
	}

	[Fact]
	public void BuyAndHireAreOfferedOnlyForALockedUnhiredNonLotteryBike()
	{
		Build();
		// For bike 0, as the scene sets it up, both buttons are disabled, and so are they for a
		// bike priced in Lottery. For locked bike 1 both are enabled. Hiring with exactly 100 gold
		// disables both after a frame.
		Show(0, null);
		Assert.False(hire.uiButton.isEnabled);
		Assert.False(buy.uiButton.isEnabled);
		Show(2, new CostInfo { type = CostType.Lottery });
		Assert.False(hire.uiButton.isEnabled);
		Assert.False(buy.uiButton.isEnabled);
		Show(1, null);
		Assert.True(hire.uiButton.isEnabled);
		Assert.True(buy.uiButton.isEnabled);
		CommonUtil.SetDataInt("GoldCount", 100);
		hire.HireMotor();
		EngineHost.Frame();
		Assert.False(hire.uiButton.isEnabled);
		Assert.False(buy.uiButton.isEnabled);
	}

	[Fact]
	public void UpgradingAUnitChargesAndShowsTheMaxTagAtTheTop()
	{
		Build();
		MotorData bike = show.Motors[0].GetComponent<MotorData>();
		// The brake is unit 1 (key Motor0Unit1). Grade 2's price is set to 200, so going from
		// grade 1 turns 500 into 300, leaves unit 0 alone and adds one upgrade to the mission
		// counter.
		bike.motorUnits[1].unitGradeInfos[2].buyCost.value = 200;
		SetGrades(0, 0, 1, 0, 0);
		CommonUtil.SetDataInt("GoldCount", 500);
		int missions = MissionDataCollector.updateMotorCount;
		brake.UpdateUnit();
		Assert.Equal(300, CommonUtil.GetDataInt("GoldCount", 0));
		Assert.Equal(2, CommonUtil.GetDataInt("Motor0Unit1", 0));
		Assert.Equal(0, CommonUtil.GetDataInt("Motor0Unit0", 0));
		Assert.Equal(missions + 1, MissionDataCollector.updateMotorCount);
		EngineHost.Frame();
		Assert.True(brake.updateButton.gameObject.activeSelf);
		Assert.False(brake.maxTag.activeSelf);

		// Two more upgrades reach grade 4. There the max tag replaces the upgrade button.
		CommonUtil.SetDataInt("GoldCount", 5000);
		brake.UpdateUnit();
		EngineHost.Frame();
		brake.UpdateUnit();
		EngineHost.Frame();
		Assert.Equal(4, GameData.motorDatas[0].motorUnits[1].unitGrade);
		Assert.True(brake.maxTag.activeSelf);
		Assert.False(brake.updateButton.gameObject.activeSelf);
	}

	[Fact]
	public void UpgradeAllMaxesEveryUnitAndCreditsOnlyTheMissingGrades()
	{
		Build();
		// 2500 becomes 500, so 2000 is spent bringing every unit to grade 4. The max button is
		// disabled before and enabled after, while upgrade-all ends disabled.
		SetGrades(0, 1, 4, 0, 2);
		CommonUtil.SetDataInt("GoldCount", 2500);
		root.ShowMenu(MenuType.MOTOR_UPDATE);
		EngineHost.Frame();
		Assert.False(maxButton.uiButton.isEnabled);
		int missions = MissionDataCollector.updateMotorCount;
		Tap(allUpdate.gameObject);
		Assert.Equal(500, CommonUtil.GetDataInt("GoldCount", 0));
		for (int u = 0; u < GameData.motorUnitCount; u++)
			Assert.Equal(4, CommonUtil.GetDataInt("Motor0Unit" + u, 0));
		Assert.Equal(missions + 3 + 0 + 4 + 2, MissionDataCollector.updateMotorCount);
		EngineHost.Frame();
		Assert.True(maxButton.uiButton.isEnabled);
		Assert.False(allUpdate.uiButton.isEnabled);
	}

	private void Show(int index, CostInfo unLockCost)
	{
		// A null cost keeps the bike's own unlock cost. The frame after showing lets the buttons
		// refresh before the tests check them.
		if (unLockCost != null) show.Motors[index].GetComponent<MotorData>().unLockCost = unLockCost;
		show.ShowByIndex(index);
		EngineHost.Frame();
	}

	private void SetGrades(int motor, params int[] grades)
	{
		// Both the in-memory grade and its saved key are written so runtime and saved data agree.
		for (int u = 0; u < grades.Length; u++)
		{
			GameData.motorDatas[motor].motorUnits[u].unitGrade = grades[u];
			CommonUtil.SetDataInt("Motor" + motor + "Unit" + u, grades[u]);
		}
		EngineHost.Frame();
	}

	/// <summary>A swipe as the finger gives it: pressed, moved by dx, released.</summary>
	private void Swipe(float dx)
	{
		// The press and the move are split across frames, as a finger would make them, and the
		// mouse state and OnPress are set together.
		Input.mousePosition = new Vector3(500f, 300f, 0f);
		Input.mouseButtons[0] = Input.mouseButtonsDown[0] = true;
		view.gameObject.SendMessage("OnPress", true);
		EngineHost.Frame();
		Input.mousePosition = new Vector3(500f + dx, 300f, 0f);
		EngineHost.Frame();
		Input.mouseButtons[0] = false;
		view.gameObject.SendMessage("OnPress", false);
	}

	private GameObject Dialog(DialogType type)
	{
		// Returns the first item of the first container of that type, or null when there is none.
		foreach (DialogContainer dialog in dialogs.Dialogs)
			if (dialog.type == type) return dialog.dialogItems[0];
		return null;
	}

	private void Build()
	{
		StartGame(() =>
		{
			root = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
			GameObject panel = Scenes.Child(root.gameObject, "GaragePanel");
			panel.SetActive(false);
			// The three garage menus are added, each from a child named after its MenuType.
			List<MenuContainer> menus = new List<MenuContainer>(root.Menus);
			foreach (MenuType type in new[] { MenuType.GARAGE, MenuType.MOTOR_VIEW, MenuType.MOTOR_UPDATE })
				menus.Add(new MenuContainer { type = type, menuItems = new[] { Scenes.Child(root.gameObject, type.ToString()) } });
			// The shared garage panel is appended to every menu's items, the existing ones
			// included, so it shows whichever menu is open.
			foreach (MenuContainer menu in menus)
				menu.menuItems = new List<GameObject>(menu.menuItems) { panel }.ToArray();
			root.Menus = menus.ToArray();
			dialogs = GameObject.Find("DialogRoot").GetComponent<DialogRootController>();
			List<DialogContainer> dialogList = new List<DialogContainer>(dialogs.Dialogs);
			// The purchase-flow dialogs are registered the same way, from children named after
			// each DialogType.
			foreach (DialogType type in new[] { DialogType.GoldSpree, DialogType.DiamondDeficiency, DialogType.Confirm, DialogType.BuyWait, DialogType.BuyFail, DialogType.BuySuccess })
				dialogList.Add(new DialogContainer { type = type, dialogItems = new[] { Scenes.Child(dialogs.gameObject, type.ToString()) } });
			dialogs.Dialogs = dialogList.ToArray();

			show = GameObject.Find("Garage").GetComponent<GarageManager>().showController;
			// The ends of a slide are set 10 units to each side.
			show.leftPosition = new Vector3(-10f, 0f, 0f);
			show.rightPosition = new Vector3(10f, 0f, 0f);
			show.UpdateGlow = new GameObject("UpdateGlow");
			show.UpdateGlow.SetActive(false);
			// Each bike's position tween calls ClosePre when it finishes, which the swipe checks
			// depend on.
			foreach (GameObject motor in show.Motors)
				motor.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(show, "ClosePre"));

			view = Button<MotorViewButton>(panel, "MotorView");
			view.rootController = root;
			view.showController = show;

			buy = Button<BuyMotorButton>(panel, "Buy");
			buy.menuController = root;
			buy.dialogController = dialogs;
			buy.showController = show;
			buy.uiButton = buy.GetComponent<UIButton>();
			buy.costLabel = Scenes.Child<UILabel>(buy.gameObject, "Cost");
			buy.costIcons = Icons(buy.gameObject);
			buy.handselTag = Scenes.Child(buy.gameObject, "Handsel");
			buy.handselLabel = Scenes.Child<UILabel>(buy.handselTag, "Label");
			buy.handselIcons = Icons(buy.handselTag);
			buy.sideLight = Scenes.Child(buy.gameObject, "SideLight");
			lockTag = Scenes.Child<MotorLockTag>(panel, "LockTag");
			lockTag.showController = show;
			lockTag.buyMotorButton = buy;
			lockTag.lockGO = Scenes.Child(lockTag.gameObject, "Lock");
			lockTag.lockIcon = Scenes.Child<UISprite>(lockTag.lockGO, "Icon").gameObject;
			lockTag.lockIconBG = Scenes.Child<UISprite>(lockTag.lockGO, "IconBG").gameObject;
			lockTag.lockLightBG = Scenes.Child<UISprite>(lockTag.lockGO, "LightBG").gameObject;
			lockTag.lockLightBG.AddComponent<TweenAlpha>();
			lockTag.lockLightBG.AddComponent<TweenScale>();
			lockTag.lockLightBG.AddComponent<TweensReplay>();
			buy.motorLockTag = lockTag;

			// The diamond queue and billing manager are new objects that the buy flows use.
			DiamondBuyQueue queue = new GameObject("DiamondBuyQueue").AddComponent<DiamondBuyQueue>();
			queue.motorController = show;
			queue.countLabel = Scenes.Child<UILabel>(queue.gameObject, "Count");
			queue.infoLabel = Scenes.Child<UILabel>(queue.gameObject, "Info");
			new GameObject("BillingManager").AddComponent<BillingManager>();

			hire = Button<HireMotorButton>(panel, "Hire");
			hire.rootController = dialogs;
			hire.showController = show;
			hire.uiButton = hire.GetComponent<UIButton>();
			hire.costIcons = Icons(hire.gameObject);
			hire.costLabel = Scenes.Child<UILabel>(hire.gameObject, "Cost");

			brake = Scenes.Child<UpdateUnitButton>(panel, "Brake");
			brake.type = MotorUnitType.Brake;
			brake.showController = show;
			brake.rootController = dialogs;
			brake.costLabel = Scenes.Child<UILabel>(brake.gameObject, "Cost");
			brake.costIcons = Icons(brake.gameObject);
			brake.updateButton = Button<UIButton>(brake.gameObject, "Button");
			brake.maxTag = Scenes.Child(brake.gameObject, "MaxTag");

			allUpdate = Button<AllUpdateMotorButton>(panel, "AllUpdate");
			allUpdate.rootController = root;
			allUpdate.dialogController = dialogs;
			allUpdate.showController = show;
			allUpdate.uiButton = allUpdate.GetComponent<UIButton>();
			allUpdate.costLabel = Scenes.Child<UILabel>(allUpdate.gameObject, "Cost");
			allUpdate.costIcons = Icons(allUpdate.gameObject);
			maxButton = Button<UpdateMaxMotorButton>(panel, "UpdateMax");
			maxButton.rootController = root;
			maxButton.showController = show;
			maxButton.uiButton = maxButton.GetComponent<UIButton>();
		});
	}

	private static GameObject[] Icons(GameObject parent)
	{
		// Cost icons in a fixed order: Gold, Diamond, Yuan, Lottery.
		return new[] { Scenes.Child(parent, "Gold"), Scenes.Child(parent, "Diamond"), Scenes.Child(parent, "Yuan"), Scenes.Child(parent, "Lottery") };
	}
}
