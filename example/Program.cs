using System;
using UnityEngine;

/// <summary>
/// The start: registers what each scene name holds, creates the splash scene and runs frames until
/// the menu has loaded, then prints what the menu shows.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Scenes.Register();
		EngineHost.Build(Scenes.Splash);
		if (!EngineHost.RunUntil(() => MenuUIManager.isLoadUIFinished, 2000))
		{
			Console.WriteLine("The menu did not load.");
			return 1;
		}
		EngineHost.Frames(100);

		TopBoardController top = UnityEngine.Object.FindObjectOfType<TopBoardController>();
		MotorShowController show = UnityEngine.Object.FindObjectOfType<MotorShowController>();
		Console.WriteLine("menu: " + MenuRootController.instance.currentType());
		Console.WriteLine("dialog: " + DialogRootController.instance.CurrentType());
		Console.WriteLine("gold: " + top.goldLabel.text);
		Console.WriteLine("diamonds: " + top.diamondLabel.text);
		Console.WriteLine("stars: " + top.starLabel.text);
		Console.WriteLine("bike: " + show.showIndex);
		return 0;
	}
}
