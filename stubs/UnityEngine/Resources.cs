// Part of the stand-in for the Unity engine: Resources (assets from the project's Resources folder), TextAsset, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] data;

		public byte[] bytes => data;

		public string text
		{
			get
			{
				using (StreamReader r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
					return r.ReadToEnd();
			}
		}
	}

	public static class Resources
	{
		// "Layout/UserLoginGUI" is Resources/Layout/UserLoginGUI.<any extension>, found ignoring case as Unity does.
		public static Object Load(string path) => Load(path, typeof(Object));

		// Any texture is a blank placeholder (there is no art); a file gives a TextAsset; anything else is missing.
		public static Object Load(string path, Type type)
		{
			if (typeof(Texture).IsAssignableFrom(type))
				return Placeholder(path);
			string file = Find(path);
			return file != null && type.IsAssignableFrom(typeof(TextAsset)) ? FromFile(file) : null;
		}

		public static Object[] LoadAll(string path, Type type)
		{
			string dir = Find(path, true);
			if (dir == null)
				return new Object[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => typeof(Texture).IsAssignableFrom(type) ? (Object)Placeholder(f) : FromFile(f))
				.Where(type.IsInstanceOfType).ToArray();
		}

		// Nothing is held between loads, so there is nothing to free.
		public static void UnloadAsset(Object assetToUnload) { }

		/// <summary>
		/// The operation here is already done when it is returned, unlike Unity, which frees unused
		/// assets asynchronously and reports isDone only once that finishes.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };

		internal static Texture2D Placeholder(string path) => new Texture2D(64, 64) { name = Path.GetFileNameWithoutExtension(path) };

		static TextAsset FromFile(string file) => new TextAsset { name = Path.GetFileNameWithoutExtension(file), data = File.ReadAllBytes(file) };

		static string Find(string path, bool folder = false)
		{
			string at = PlayerLoop.resourcesFolder;
			string[] parts = path.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < parts.Length && at != null; i++)
			{
				bool last = i == parts.Length - 1 && !folder;
				if (!Directory.Exists(at))
					return null;
				IEnumerable<string> entries = last ? Directory.GetFiles(at) : Directory.GetDirectories(at);
				at = entries.OrderBy(e => e, StringComparer.Ordinal).FirstOrDefault(e =>
					string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase) ||
					last && string.Equals(Path.GetFileNameWithoutExtension(e), parts[i], StringComparison.OrdinalIgnoreCase));
			}
			return folder ? (Directory.Exists(at) ? at : null) : (File.Exists(at) ? at : null);
		}
	}

	// Kept in playerprefs.json in the run folder, written at every change.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> prefs;

		static string FileName => Path.Combine(PlayerLoop.runFolder, "playerprefs.json");

		// Each value is kept with its kind: "i:5", "s:text".
		static Dictionary<string, string> Prefs => prefs ??= File.Exists(FileName)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName))
			: new Dictionary<string, string>();

		static string Get(string key, char kind) => Prefs.TryGetValue(key, out string v) && v[0] == kind ? v.Substring(2) : null;

		static void Set(string key, char kind, string value)
		{
			Prefs[key] = kind + ":" + value;
			// Each change writes the file at once here, whereas Unity keeps changes in memory
			// until Save is called or the application quits.
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, 's', value);
		public static bool HasKey(string key) => Prefs.ContainsKey(key);

		public static void DeleteKey(string key)
		{
			Prefs.Remove(key);
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(PlayerLoop.runFolder);
			File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs));
		}
	}
}
