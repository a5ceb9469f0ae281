/*
 * Checks what prices and purchases do in the menu scene: CostInfo charging gold or diamonds or
 * handing yuan prices to billing, the gift bike's choice and promo, the store's gold and diamond
 * offers and tabs, bundles, the diamond shortfall queue, payment reporting and the feedback
 * button. Billing, Store and Promo each build their parts inside the menu scene through StartGame;
 * Store and Promo call Billing first, because the queue and purchase dialogs live there. Billing
 * and analytics calls show up as console lines, which Logged captures.
 * AndroidJavaClass.billingPays decides whether billing answers paid or unpaid.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Prices (CostInfo), billing, the gift bike and its promo, the store, bundles, analytics and feedback.</summary>
public class StoreTests : GameTest
{
	/// <summary>
	/// Counts the CostSuccess messages a successful charge sends to the object it was given.
	/// </summary>
	private class Receiver : MonoBehaviour
	{
		public int paid;
		void CostSuccess() { paid++; }
	}

	private Receiver receiver;
	private DiamondBuyQueue queue;
	private StoreBoardController store;
	private OpenGoldButton openGold;
	private OpenDiamondButton openDiamond;
	private BuyGoldButton buyGold;
	private BuyDiamondButton buyDiamond;
	private FirstSpreeButton firstSpreeButton;
	private ValueSpreeButton valueSpreeButton;
	private SpreeData firstSpree;
	private SpreeData valueSpree;
	private MotorPromoDialog promoDialog;
	private MotorPromo promo;

	// ---- scene parts (built inside the menu scene) ----

	private static MenuRootController MenuRoot { get { return GameObject.Find("MenuRoot").GetComponent<MenuRootController>(); } }
	private static DialogRootController DialogRoot { get { return GameObject.Find("DialogRoot").GetComponent<DialogRootController>(); } }

	private static GameObject Menu(MenuType type)
	{
		MenuRootController root = MenuRoot;
		GameObject go = Scenes.Child(root.gameObject, type.ToString());
		// The new menu is appended and the array reassigned, so menus added earlier stay in place.
		root.Menus = root.Menus.Append(new MenuContainer { type = type, menuItems = new[] { go } }).ToArray();
		return go;
	}

	private static GameObject Dialog(DialogType type)
	{
		DialogRootController root = DialogRoot;
		GameObject go = Scenes.Child(root.gameObject, type.ToString());
		root.Dialogs = root.Dialogs.Append(new DialogContainer { type = type, dialogItems = new[] { go } }).ToArray();
		return go;
	}

	private static UILabel Label(GameObject parent) { return Scenes.Child<UILabel>(parent, "Label"); }

	private static GameObject[] Icons(GameObject parent)
	{
		// Four icons, one per cost type; a yuan price lights index 2.
		return Enumerable.Range(0, 4).Select(i => Scenes.Child(parent, "Icon" + i)).ToArray();
	}

	private static SpreeContainer[] Containers(GameObject parent, int count)
	{
		return Enumerable.Range(0, count).Select(i => new SpreeContainer { iconSprite = Scenes.Child<UISprite>(parent, "Icon" + i), countLabel = Scenes.Child<UILabel>(parent, "Count" + i), handselTag = Scenes.Child(parent, "Tag" + i) }).ToArray();
	}

	/// <summary>Billing, the purchase dialogs and the diamond queue (on the Confirm dialog).</summary>
	private void Billing()
	{
		// The id and key are checked against the init line in the billing log.
		BillingManager billing = new GameObject("BillingManager").AddComponent<BillingManager>();
		billing.appID = "app-7";
		billing.appKey = "key-7";
		foreach (DialogType type in new[] { DialogType.GoldSpree, DialogType.DiamondDeficiency, DialogType.BuyWait, DialogType.BuyFail, DialogType.BuySuccess })
			Dialog(type);
		// The diamond queue sits on the Confirm dialog, which it opens once enough diamonds are
		// saved.
		queue = Dialog(DialogType.Confirm).AddComponent<DiamondBuyQueue>();
		queue.countLabel = Label(queue.gameObject);
		queue.infoLabel = Scenes.Child<UILabel>(queue.gameObject, "Info");
		queue.motorController = GameObject.Find("Garage").GetComponent<GarageManager>().showController;
		receiver = new GameObject("Receiver").AddComponent<Receiver>();
	}

	/// <summary>The store menu with its tabs and one gold and one diamond offer, the top buttons, two bundles.</summary>
	private void Store()
	{
		Billing();
		GameObject storeMenu = Menu(MenuType.STORE);
		store = storeMenu.AddComponent<StoreBoardController>();
		store.rootController = MenuRoot;
		store.toggles = new[] { Scenes.Child<UIToggle>(storeMenu, "DiamondTab"), Scenes.Child<UIToggle>(storeMenu, "GoldTab"), Scenes.Child<UIToggle>(storeMenu, "SpreeTab") };
		queue.storeController = store;

		GameObject top = new GameObject("StoreButtons");
		openGold = Scenes.Child<OpenGoldButton>(top, "OpenGold");
		openDiamond = Scenes.Child<OpenDiamondButton>(top, "OpenDiamond");
		openGold.rootController = openDiamond.rootController = MenuRoot;
		openGold.storeController = openDiamond.storeController = store;
		foreach (GameObject button in new[] { openGold.gameObject, openDiamond.gameObject })
		{
			button.AddComponent<BoxCollider>();
			button.AddComponent<UIButton>();
		}

		buyGold = Scenes.Child<BuyGoldButton>(storeMenu, "BuyGold");
		buyGold.buyCountLabel = Label(buyGold.gameObject);
		buyGold.handselCountLabel = Label(buyGold.gameObject);
		buyGold.payCountLabel = Label(buyGold.gameObject);
		// Five diamonds buy gold with a 90 bonus. From 0 gold the purchase gives 490, so the base
		// is 400, and 90 / 400 = 22.5%, shown as 23%.
		buyGold.payCost = new CostInfo { type = CostType.Diamond, value = 5 };
		buyGold.handselCost = new CostInfo { type = CostType.Gold, value = 90 };

		buyDiamond = Scenes.Child<BuyDiamondButton>(storeMenu, "BuyDiamond");
		buyDiamond.buyCountLabel = Label(buyDiamond.gameObject);
		buyDiamond.handselCountLabel = Label(buyDiamond.gameObject);
		buyDiamond.payCountLabel = Label(buyDiamond.gameObject);
		buyDiamond.hotTag = Scenes.Child(buyDiamond.gameObject, "Hot");
		buyDiamond.payCost = new CostInfo { type = CostType.Yuan, value = 6, payCode = "diamond6" };
		// Paid, the purchase gives 73 diamonds: a base of 60 plus 13, and 13 / 60 = 21.7%, shown
		// as 22%.
		buyDiamond.handselCost = new CostInfo { type = CostType.Diamond, value = 13 };

		// What a bundle grants: props through PropSelectedInfo, weapon charges through WeaponSelectController.
		PropSelectedInfo props = new GameObject("Props").AddComponent<PropSelectedInfo>();
		PropData missile = Scenes.Child<PropData>(props.gameObject, "Missile");
		missile.gameObject.SetActive(false);
		// propIndex 6 is why the bundle's missiles are saved as Prop6Count.
		missile.propIndex = 6;
		missile.propInfo = new PropInfo { type = PropType.Missile };
		missile.buyCost = new CostInfo { type = CostType.Diamond, value = 10 };
		props.propDatas = new[] { missile };
		WeaponSelectController weapons = new GameObject("Weapons").AddComponent<WeaponSelectController>();
		weapons.weapons = Enumerable.Range(0, GameData.weaponCount).Select(i =>
		{
			WeaponData weapon = Scenes.Child<WeaponData>(weapons.gameObject, "Weapon" + i);
			weapon.gameObject.SetActive(false);
			weapon.weaponIndex = i;
			// Each weapon's type is its index; the bundle's bat charges land in Weapon1Count.
			weapon.type = (WeaponType)i;
			weapon.buyCost = new CostInfo { type = CostType.Gold, value = 1000 };
			return weapon;
		}).ToArray();

		GameObject main = GameObject.Find("MainMenu");
		firstSpreeButton = Scenes.Child<FirstSpreeButton>(main, "FirstSpree");
		valueSpreeButton = Scenes.Child<ValueSpreeButton>(main, "ValueSpree");
		firstSpree = Dialog(DialogType.FirstSpree).AddComponent<SpreeData>();
		firstSpree.isFirst = true;
		firstSpree.buyCost = new CostInfo { type = CostType.Yuan, value = 10, payCode = "first" };
		firstSpree.items = new[]
		{
			new SpreeItem { type = SpreeType.Gold, count = 1000 },
			new SpreeItem { type = SpreeType.Diamond, count = 20 },
			new SpreeItem { type = SpreeType.Prop_Missile, count = 2, isHandsel = true },
			new SpreeItem { type = SpreeType.Weapon_Bat, count = 3 },
		};
		valueSpree = Dialog(DialogType.ValueSpree).AddComponent<SpreeData>();
		valueSpree.buyCost = new CostInfo { type = CostType.Yuan, value = 6, payCode = "value" };
		valueSpree.items = new[] { new SpreeItem { type = SpreeType.Gold, count = 3000 } };
		foreach (SpreeData spree in new[] { firstSpree, valueSpree })
		{
			spree.nowCountLabel = Label(spree.gameObject);
			spree.originCountLabel = Label(spree.gameObject);
			spree.containers = Containers(spree.gameObject, spree.items.Length);
		}
		// Four success containers; the bundle's third item, the missile, shows in Icon2.
		Dialog(DialogType.SpreeSuccess).AddComponent<SpreeSuccessDialog>().containers = Containers(GameObject.Find("SpreeSuccess"), 4);
	}

	/// <summary>The garage menu with the promo, the buy button and the lock tag; the promo dialog with its preview camera.</summary>
	private void Promo()
	{
		Billing();
		MotorShowController show = GameObject.Find("Garage").GetComponent<GarageManager>().showController;
		GameObject garage = Menu(MenuType.GARAGE);
		BuyMotorButton buy = Scenes.Child<BuyMotorButton>(garage, "BuyMotor");
		buy.menuController = MenuRoot;
		buy.showController = show;
		buy.uiButton = buy.gameObject.AddComponent<UIButton>();
		buy.costLabel = Label(buy.gameObject);
		buy.costIcons = Icons(buy.gameObject);
		buy.handselTag = Scenes.Child(buy.gameObject, "HandselTag");
		buy.handselLabel = Label(buy.handselTag);
		buy.handselIcons = Icons(buy.handselTag);
		buy.sideLight = Scenes.Child(buy.gameObject, "SideLight");
		MotorLockTag lockTag = Scenes.Child<MotorLockTag>(garage, "LockTag");
		lockTag.showController = show;
		lockTag.buyMotorButton = buy;
		lockTag.lockGO = Scenes.Child(lockTag.gameObject, "Lock");
		lockTag.lockIcon = Scenes.Child<UISprite>(lockTag.lockGO, "Icon").gameObject;
		lockTag.lockIconBG = Scenes.Child<UISprite>(lockTag.lockGO, "IconBG").gameObject;
		lockTag.lockLightBG = Scenes.Child<UISprite>(lockTag.lockGO, "Light").gameObject;
		lockTag.lockLightBG.AddComponent<TweenAlpha>();
		lockTag.lockLightBG.AddComponent<TweenScale>();
		lockTag.lockLightBG.AddComponent<TweensReplay>();
		buy.motorLockTag = lockTag;
		promo = garage.AddComponent<MotorPromo>();
		promo.motorController = show;
		promo.buyMotor = buy;

		promoDialog = Dialog(DialogType.MotorPromo).AddComponent<MotorPromoDialog>();
		promoDialog.motorPromoCamera = new GameObject("PromoCamera");
		promoDialog.gradeIcon = Scenes.Child<UISprite>(promoDialog.gameObject, "Grade");
		promoDialog.nameLabel = Label(promoDialog.gameObject);
		promoDialog.costIcons = Icons(promoDialog.gameObject);
		promoDialog.costLabel = Label(promoDialog.gameObject);
		promoDialog.originLabel = Label(promoDialog.gameObject);
		promoDialog.nowLabel = Label(promoDialog.gameObject);
		promoDialog.payCountLabel = Label(promoDialog.gameObject);
	}

	private static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Console.Out is restored in finally, so a throwing action does not leave output
		// redirected.
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	private static void Save(int gold, int diamonds)
	{
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, gold);
		CommonUtil.SetDataInt(GameData.DIAMOND_COUNT, diamonds);
	}

	private static DialogType Top { get { return DialogRootController.instance.CurrentType(); } }

	// ---- CostInfo ----

	[Fact]
	public void CostChargesGoldOrDiamondsAndOpensTheShortfallDialog()
	{
		StartGame(Billing);
		Save(150, 8);

		new CostInfo { type = CostType.Gold, value = 100 }.Cost(receiver.gameObject);
		Assert.Equal(50, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(1, receiver.paid);

		new CostInfo { type = CostType.Gold, value = 100 }.Cost(receiver.gameObject);
		// Short of gold: the GoldSpree dialog opens, nothing is charged, and no CostSuccess is
		// sent.
		Assert.Equal(DialogType.GoldSpree, Top);
		Assert.Equal(50, GameData.goldCount);

		new CostInfo { type = CostType.Diamond, value = 5 }.Cost(receiver.gameObject);
		Assert.Equal(3, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.Equal(2, receiver.paid);

		new CostInfo { type = CostType.Diamond, value = 5 }.Cost(receiver.gameObject);
		// Short of diamonds: the deficiency dialog opens and neither gold nor diamonds change.
		Assert.Equal(DialogType.DiamondDeficiency, Top);
		Assert.Equal(3, GameData.diamondCount);
		Assert.Equal(2, receiver.paid);
		Assert.Equal(50, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
	}

	[Fact]
	public void YuanPriceGoesToBillingWhichStartsWithTheAppKeysAndAnswersUnpaid()
	{
		string log = Logged(() => StartGame(Billing));
		Assert.Contains("com.evlero.billing.BillingManager.init(app-7, key-7)", log);

		log = Logged(() => new CostInfo { type = CostType.Yuan, value = 6, payCode = "pay6" }.Cost(receiver.gameObject));
		Assert.Contains("com.evlero.billing.BillingManager.doBilling(pay6)", log);
		// Billing answers unpaid, so BuyFail opens and nothing is granted; closing it returns to
		// the guide tip below.
		Assert.Equal(DialogType.BuyFail, Top);
		Assert.Equal(0, receiver.paid);
		Assert.Equal(0, GameData.goldCount);
		Assert.Equal(0, GameData.diamondCount);
		DialogRootController.instance.CloseDialog();
		Assert.Equal(DialogType.GuideTip, Top);
	}

	[Fact]
	public void UpdateIconShowsTheIconOfItsType()
	{
		GameObject[] icons = Enumerable.Range(0, 4).Select(i => new GameObject("Icon" + i)).ToArray();
		new CostInfo { type = CostType.Yuan }.UpdateIcon(icons);
		Assert.Equal(new[] { false, false, true, false }, icons.Select(icon => icon.activeSelf));
	}

	// ---- 10 Gift bike and promo ----

	private static void SaveUnlocked(params int[] motors)
	{
		Saved();
		foreach (int i in motors) CommonUtil.SetDataBool("Motor" + i + "Lock", false);
	}

	[Fact]
	public void GiftBikeIsALockedBikeAboveFourButNotEight()
	{
		SaveUnlocked(5, 6, 7, 9);
		// The old gift flag on bike 3 is cleared and set on bike 10, the chosen one.
		CommonUtil.SetDataBool("Motor3Handsel", true);
		RewardDate.sharedInstance().InitDate();
		GameData.LoadMotorData();
		Assert.Equal(10, GameData.motorHandselIndex);
		Assert.True(CommonUtil.GetDataBool("Motor10Handsel", false));
		Assert.False(CommonUtil.GetDataBool("Motor3Handsel", true));

		// Once bike 10 is also unlocked, no gift bike remains and no motor is flagged.
		SaveUnlocked(10);
		GameData.LoadMotorData();
		Assert.Equal(-1, GameData.motorHandselIndex);
		Assert.DoesNotContain(GameData.motorDatas, motor => motor.isHandsel);
	}

	[Fact]
	public void GiftBikeIsOfferedAtItsPromoPriceAndGrantedOncePaid()
	{
		SaveUnlocked(5, 6, 7, 9);
		CommonUtil.SetDataBool("isFirstTimeStart", false);
		StartGame(Promo);
		Assert.Equal(10, GameData.motorHandselIndex);

		MenuRootController.instance.ShowMenu(MenuType.GARAGE);
		Assert.Equal(DialogType.MotorPromo, Top);
		Assert.Equal(10, Find<GarageManager>().showController.showIndex);
		Assert.True(promoDialog.motorPromoCamera.activeSelf);
		Assert.Equal("Motor10", promoDialog.nameLabel.text);
		// The promo shows the original price of 12, the current 6, and 500 gold included.
		Assert.Equal("原价12元，", promoDialog.originLabel.text);
		Assert.Equal("仅需6元", promoDialog.nowLabel.text);
		Assert.Equal("500", promoDialog.costLabel.text);

		string log = Logged(() => promo.ToBuyMotor());
		Assert.Contains("doBilling(promo10)", log);
		Assert.Equal(DialogType.BuyFail, Top);
		Assert.True(CommonUtil.GetDataBool("Motor10Lock", true));
		Assert.Equal(0, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		DialogRootController.instance.CloseDialog();
		Assert.Equal(DialogType.MotorPromo, Top);

		// From here billing answers paid: the bike unlocks, 500 gold is granted, and the promo
		// camera turns off.
		AndroidJavaClass.billingPays = true;
		promo.ToBuyMotor();
		Assert.False(CommonUtil.GetDataBool("Motor10Lock", true));
		Assert.Equal(500, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(DialogType.BuySuccess, Top);
		Assert.False(promoDialog.motorPromoCamera.activeSelf);
		// After 100 frames the loaded motor data also shows bike 10 unlocked.
		EngineHost.Frames(100);
		Assert.False(GameData.motorDatas[10].isLock);
	}

	// ---- 16 Store ----

	[Fact]
	public void BuyGoldTradesDiamondsForGoldAndBonusAndResumesWhenShort()
	{
		StartGame(Store);
		Save(0, 7);
		Tap(openGold.gameObject);
		// The bonus share is rounded up: 90 on 400 is 22.5%.
		Assert.Equal("已送[FFF000]23%[-]", buyGold.handselCountLabel.text);
		buyGold.BuyGold();
		// 7 − 5 = 2 diamonds left, and gold goes from 0 to 490.
		Assert.Equal(2, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.Equal(490, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));

		// With 2 diamonds the second buy falls short: the deficiency dialog opens and the purchase
		// waits in the queue.
		buyGold.BuyGold();
		Assert.Equal(DialogType.DiamondDeficiency, Top);
		Assert.Equal(490, GameData.goldCount);
		// Still short, running the queue just keeps the deficiency dialog.
		queue.ExecuteNext();
		Assert.Equal(DialogType.DiamondDeficiency, Top);

		Save(500, 5);
		// With 5 diamonds the queued buy asks for confirmation, and confirming gives 500 + 490 =
		// 990 gold.
		queue.ExecuteNext();
		Assert.Equal(DialogType.Confirm, Top);
		Assert.Equal("兑换490金币？", queue.infoLabel.text);
		queue.DoDiamondBuy();
		Assert.Equal(0, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.Equal(990, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
	}

	[Fact]
	public void BuyDiamondGoesToBillingWhichAnswersUnpaid()
	{
		StartGame(Store);
		Tap(openDiamond.gameObject);
		// 13 on 60 is 21.7%, shown rounded up.
		Assert.Equal("已送[FFF000]22%[-]", buyDiamond.handselCountLabel.text);
		Assert.Contains("doBilling(diamond6)", Logged(() => buyDiamond.BuyDiamond()));
		Assert.Equal(DialogType.BuyFail, Top);
		Assert.Equal(0, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
	}

	[Fact]
	public void PaidBundleGrantsEveryItemAndTheFirstIsBoughtOnce()
	{
		StartGame(Store);
		AndroidJavaClass.billingPays = true;
		Tap(valueSpreeButton.gameObject);
		Assert.Equal(DialogType.ValueSpree, Top);
		valueSpree.CostSpree();
		// The value bundle grants 3000 gold and leaves the first-bundle flag unset.
		Assert.Equal(3000, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.False(GameData.hasBuyFirstSpree);
		Assert.Equal(DialogType.SpreeSuccess, Top);
		DialogRootController.instance.CloseDialog();

		Tap(firstSpreeButton.gameObject);
		Assert.Equal(DialogType.FirstSpree, Top);
		firstSpree.CostSpree();
		// 3000 + 1000 from the first bundle, plus 20 diamonds, 2 missiles and 3 bat charges, and
		// the flag is saved.
		Assert.Equal(4000, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(20, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.Equal(2, CommonUtil.GetDataInt("Prop6Count", 0));
		Assert.Equal(3, CommonUtil.GetDataInt("Weapon1Count", 0));
		Assert.True(CommonUtil.GetDataBool("hasBuyFirstSpree", false));
		Assert.Equal(DialogType.SpreeSuccess, Top);
		Assert.Equal("Icon_Prop_Missile", GameObject.Find("SpreeSuccess").transform.Find("Icon2").GetComponent<UISprite>().spriteName);
		EngineHost.Frame();
		// One frame later the first-bundle button hides, so it can only be bought once.
		Assert.False(firstSpreeButton.gameObject.activeSelf);
	}

	[Fact]
	public void StoreTabsSwitchAndTheOpenButtonsRestWhileTheStoreIsOpen()
	{
		StartGame(Store);
		Tap(openGold.gameObject);
		Assert.Equal(MenuType.STORE, MenuRootController.instance.currentType());
		// The gold tab is index 1.
		Assert.Equal(new[] { false, true, false }, store.toggles.Select(t => t.value));
		EngineHost.Frame();
		Tap(openDiamond.gameObject);
		// While the store is open, the diamond button leaves the tabs as they are.
		Assert.Equal(new[] { false, true, false }, store.toggles.Select(t => t.value));
		store.ShowSpree();
		Assert.Equal(new[] { false, false, true }, store.toggles.Select(t => t.value));

		MenuRootController.instance.BackMenu();
		EngineHost.Frame();
		// After leaving the store, the diamond button opens it again on tab 0.
		Tap(openDiamond.gameObject);
		Assert.Equal(MenuType.STORE, MenuRootController.instance.currentType());
		Assert.Equal(new[] { true, false, false }, store.toggles.Select(t => t.value));
	}

	// ---- 32 Analytics and feedback ----

	[Fact]
	public void PaidPurchaseIsReportedInGold()
	{
		StartGame(Store);
		AndroidJavaClass.billingPays = true;
		Tap(openDiamond.gameObject);
		string log = Logged(() => buyDiamond.BuyDiamond());
		Assert.Contains("Umeng.GA.Pay(6, 移动, Buy_Diamond, 1, 4800)", log);
		// 60 base plus 13 bonus gives 73 diamonds.
		Assert.Equal(73, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.Equal(DialogType.BuySuccess, Top);
	}

	[Fact]
	public void FeedBackButtonStartsUmengFeedback()
	{
		GameObject button = new GameObject("FeedBack");
		button.AddComponent<FeedBackButton>();
		// Tapping the feedback button starts the feedback service, which shows up as a console
		// line.
		Assert.Contains("Umeng.Analytics.FeedBackStart()", Logged(() => Tap(button)));
	}
}
