// Stand-in for Unity's Time, Application, AsyncOperation, Screen and SystemInfo: each frame of
// EngineHost advances the clock by a fixed step; scenes load through EngineHost.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = EngineHost.Step;
		private static float levelLoadTime;

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = EngineHost.Step;
			realtimeSinceStartup += EngineHost.Step;
			deltaTime = EngineHost.Step * timeScale;
			time += deltaTime;
		}

		internal static void LevelLoaded() { levelLoadTime = time; }

		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = levelLoadTime = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = EngineHost.Step;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static int targetFrameRate = -1;

		public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.RequestLoad(name); }
		/// <summary>Sends OnApplicationQuit, writes PlayerPrefs to storage and runs no more frames.</summary>
		public static void Quit() { Debug.Log("Application.Quit"); EngineHost.Quit(); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		internal bool waitOneFrame;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
		public int priority;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}


	public static class SystemInfo
	{
		/// <summary>A stable id of this machine: a hash of its machine id, or of its name where there is none.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string seed = System.IO.File.Exists("/etc/machine-id") ? System.IO.File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(seed));
				return BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
			}
		}
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}
}
