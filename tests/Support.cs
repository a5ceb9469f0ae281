using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine, the game's statics as at launch and empty PlayerPrefs.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "motor-racing-tests-" + Environment.ProcessId + ".json");
		File.Delete(PlayerPrefs.path);
		Restart();
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}

	/// <summary>A new launch: the engine and the game's statics start afresh; the saved file stays.</summary>
	protected static void Restart()
	{
		EngineHost.Reset();
		foreach (Type type in typeof(GameData).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition) continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			if (type.TypeInitializer == null) continue;
			// Reflection does not run a type initializer twice; a call from IL does.
			DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = init.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			init.Invoke(null, null);
		}
	}

	/// <summary>Starts the game as the example does, the menu scene built with extra objects where given, and runs until the menu has loaded.</summary>
	protected static void StartGame(Action extra = null)
	{
		Scenes.Register();
		if (extra != null) EngineHost.RegisterScene("MenuScene", () => { Scenes.Menu(); extra(); });
		EngineHost.Build(Scenes.Splash);
		Assert.True(EngineHost.RunUntil(() => MenuUIManager.isLoadUIFinished, 2000), "the menu did not load");
		EngineHost.Frames(60);
	}

	/// <summary>A tap as NGUI delivers it to an active object whose collider, if any, is enabled.</summary>
	protected static void Tap(GameObject go)
	{
		if (!go.activeInHierarchy || (go.GetComponent<Collider>() != null && !go.GetComponent<Collider>().enabled)) return;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Saves written before the first start belong to this device, so the start keeps them.</summary>
	protected static void Saved()
	{
		CommonUtil.SetDataString(GameData.GAME_DATA_KEY, SystemInfo.deviceUniqueIdentifier);
	}

	/// <summary>Gives each unset widget or object field of the component a child of its own, as the inspector links them.</summary>
	protected static T Fill<T>(T c) where T : Component
	{
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.GetValue(c) == null && f.FieldType == typeof(GameObject)) f.SetValue(c, Scenes.Child(c.gameObject, f.Name));
			else if (f.GetValue(c) == null && f.FieldType.Assembly == typeof(UILabel).Assembly && typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, Scenes.Child(c.gameObject, f.Name).AddComponent(f.FieldType));
		return c;
	}

	/// <summary>A button as the scene has it: a collider for taps, a UIButton, and the given handler.</summary>
	protected static T Button<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = Scenes.Child(parent, name);
		go.AddComponent<BoxCollider>();
		UIButton button = go.AddComponent<UIButton>();
		return button as T ?? go.AddComponent<T>();
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}
}
