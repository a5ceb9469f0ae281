/*
 * Builds the example's scenes by hand, standing in for the scene files. Register binds the name
 * MenuScene to Menu, and Program calls it before building Splash, so the name is known by the time
 * the logos ask for it. Menu then builds the UI root with its menu and dialog roots, the managers
 * and the garage, wiring each reference a component reads. Child and Child<T> hang every new
 * object under a parent.
 */
using UnityEngine;

/// <summary>
/// Does the engine's part for the scenes the code loads: creates each scene's objects and sets the
/// fields the inspector would, with plain values.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("MenuScene", Menu);
	}

	/// <summary>The first scene: the splash logos, which load MenuScene.</summary>
	public static void Splash()
	{
		LogoController logo = new GameObject("Logo").AddComponent<LogoController>();
		logo.logo_sp = new Texture();
		logo.logo_cp = new Texture();
		logo.black = new Texture();
	}

	/// <summary>
	/// Sets transform.parent so that lookups up or down the hierarchy, such as
	/// GetComponentInParent, find the object where the scene would place it.
	/// </summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	public static void Menu()
	{
		GameObject ui = new GameObject("UI Root");
		UICamera camera = Child<UICamera>(ui, "Camera");

		MenuRootController menuRoot = Child<MenuRootController>(ui, "MenuRoot");
		menuRoot.NGUICamera = camera;
		GameObject main = Child(menuRoot.gameObject, "MainMenu");
		// Only MAIN has a container, holding MainMenu as its single item; no other MenuType is
		// built here.
		menuRoot.Menus = new[] { new MenuContainer { type = MenuType.MAIN, menuItems = new[] { main } } };

		// Each currency gets a parent object with a Label child. Program prints these three label
		// texts once the menu has loaded.
		TopBoardController topBoard = Child<TopBoardController>(main, "TopBoard");
		topBoard.rootController = menuRoot;
		topBoard.gold = Child(topBoard.gameObject, "Gold");
		topBoard.goldLabel = Child<UILabel>(topBoard.gold, "Label");
		topBoard.diamond = Child(topBoard.gameObject, "Diamond");
		topBoard.diamondLabel = Child<UILabel>(topBoard.diamond, "Label");
		topBoard.star = Child(topBoard.gameObject, "Star");
		topBoard.starLabel = Child<UILabel>(topBoard.star, "Label");
		topBoard.backGround = Child(topBoard.gameObject, "BackGround");

		DialogRootController dialogRoot = Child<DialogRootController>(ui, "DialogRoot");
		dialogRoot.NGUICamera = camera;
		// Only the GuideTip and Reward dialogs exist. The dialog root shares the menu root's
		// camera.
		dialogRoot.Dialogs = new[]
		{
			new DialogContainer { type = DialogType.GuideTip, dialogItems = new[] { Child(dialogRoot.gameObject, "GuideTip") } },
			new DialogContainer { type = DialogType.Reward, dialogItems = new[] { Child(dialogRoot.gameObject, "Reward") } },
		};
		GameObject load = Child(ui, "Load");

		GameObject managers = new GameObject("Managers");
		GameDataManager dataManager = managers.AddComponent<GameDataManager>();
		dataManager.UI = ui;
		MenuUIManager uiManager = managers.AddComponent<MenuUIManager>();
		uiManager.menuRoot = menuRoot;
		uiManager.dialogRoot = dialogRoot;
		uiManager.loadRoot = load;
		SoundManager sound = managers.AddComponent<SoundManager>();
		// The music source sits on the managers object itself and loops one empty clip.
		sound.MenuBackGroundMusic = managers.AddComponent<AudioSource>();
		sound.MenuBackGroundMusic.clip = new AudioClip();
		sound.MenuBackGroundMusic.loop = true;

		GarageManager garage = new GameObject("Garage").AddComponent<GarageManager>();
		garage.menuController = menuRoot;
		MotorShowController show = Child<MotorShowController>(garage.gameObject, "MotorShow");
		show.menuController = menuRoot;
		garage.showController = show;
		show.planeFrame = Child(show.gameObject, "PlaneFrame");
		show.planeFrame.AddComponent<RotationAnimation>();
		// MotorShow starts inactive, and so does each bike under it, with its TweenPosition
		// disabled.
		show.gameObject.SetActive(false);
		show.Motors = new GameObject[GameData.motorCount];
		for (int i = 0; i < GameData.motorCount; i++)
		{
			show.Motors[i] = Child(show.gameObject, "Motor" + i);
			show.Motors[i].SetActive(false);
			show.Motors[i].AddComponent<TweenPosition>().enabled = false;
			show.Motors[i].AddComponent<RotationAnimation>();
			MotorData motor = show.Motors[i].AddComponent<MotorData>();
			motor.motorIndex = i;
			motor.motorName = "Motor" + i;
			motor.motorUnits = new MotorUnit[GameData.motorUnitCount];
			for (int u = 0; u < GameData.motorUnitCount; u++)
			{
				// Unit u gets MotorUnitType u, in the order of the motorUnits array, with five
				// grades each.
				motor.motorUnits[u] = new MotorUnit { type = (MotorUnitType)u, unitGradeInfos = new MotorUnitGradeInfo[5] };
				for (int g = 0; g < 5; g++)
				{
					// Grade g has value 100*(g+1) and costs 200*g gold. Grade 0 is 100 at no cost;
					// grade 4 is 500 for 800.
					motor.motorUnits[u].unitGradeInfos[g] = new MotorUnitGradeInfo { unitValue = 100 * (g + 1), buyCost = new CostInfo { type = CostType.Gold, value = 200 * g } };
				}
			}
			// Bike i unlocks for 1000*i gold and is hired for 100*i, so bike 0 is free and bike 3
			// costs 3000 and 300.
			motor.unLockCost = new CostInfo { type = CostType.Gold, value = 1000 * i };
			motor.hiredCost = new CostInfo { type = CostType.Gold, value = 100 * i };
			motor.allUpdateCost = new CostInfo { type = CostType.Gold, value = 2000 };
			motor.handselCost = new CostInfo { type = CostType.Gold, value = 500 };
			motor.promoCost = new CostInfo { type = CostType.Yuan, value = 6, payCode = "promo" + i };
		}
	}
}
