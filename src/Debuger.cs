using System;
using System.Collections.Generic;

/// <summary>
/// The game's log: Log and LogWarning write to the console only while EnableLog is on
/// (Resource.ReadConfig sets it from Config.isDebugLog), LogError always. While EnableLog is on the
/// last lines are kept for UnityGuiConsole.
/// </summary>
public class Debuger
{
	public static bool EnableLog = false;
	public static List<string> lines = new List<string>();

	public static void Log(object message)
	{
		if (EnableLog)
		{
			Write("[Log] " + message);
		}
	}

	public static void LogWarning(object message)
	{
		if (EnableLog)
		{
			Write("[Warning] " + message);
		}
	}

	public static void LogError(object message)
	{
		Write("[Error] " + message);
	}

	static void Write(string line)
	{
		Console.WriteLine(line);
		if (EnableLog)
		{
			lines.Add(line);
			if (lines.Count > 20)
			{
				lines.RemoveAt(0);
			}
		}
	}
}
