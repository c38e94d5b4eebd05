// Part of the stand-in for the Unity engine: Application, levels, Time, Screen, device settings and Debug.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		// Levels in the order first loaded; OnLevelWasLoaded gets the place (the start scene is 0).
		internal static readonly List<string> levels = new List<string>();

		// The game is built for Android phones (it installs .apk client packages).
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;

		// Folders under the run folder, made when first asked for.
		public static string persistentDataPath => RunFolder("persistent");

		static string RunFolder(string name) => Directory.CreateDirectory(Path.Combine(PlayerLoop.runFolder, name)).FullName;

		// The load happens at the start of the next frame (levels hold only their main camera).
		public static void LoadLevel(string name) => LoadLevelAsync(name);

		public static AsyncOperation LoadLevelAsync(string name)
		{
			PlayerLoop.pendingLevel = name;
			return PlayerLoop.pendingLoad = new AsyncOperation();
		}

		public static void Quit() => PlayerLoop.Quit();
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;

		// A level load held back by allowSceneActivation stops at 0.9, as in Unity.
		public float progress => isDone ? 1f : allowSceneActivation ? 0f : 0.9f;
	}

	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double lastFrame;
		static float delta;
		internal static float fixedTime;
		internal static bool inFixedStep;

		public static float time { get; private set; }
		public static float deltaTime => inFixedStep ? fixedDeltaTime : delta;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			clock.Restart();
			lastFrame = 0;
			time = delta = fixedTime = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}

		// A frame's step is the real time since the last one, at most 1/3 s (Unity's maximumDeltaTime).
		internal static void NextFrame()
		{
			double now = clock.Elapsed.TotalSeconds;
			delta = (float)Math.Min(now - lastFrame, 1.0 / 3.0) * timeScale;
			lastFrame = now;
			time += delta;
			frameCount++;
		}
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		// The window stays 1280 x 720.
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;

		// Nothing is drawn, so the level changes nothing.
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	// What the device offers: render textures in every format.
	public static class SystemInfo
	{
		public static bool supportsRenderTextures => true;

		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => true;
	}

	public static class Handheld
	{
		public static void ClearShaderCache() { }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
	}
}
