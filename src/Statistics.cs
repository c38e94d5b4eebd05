using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Game analytics, recorded locally: each event is one line appended to statistics.txt in the
/// persistent folder.
/// </summary>
public class Statistics
{
	public static void OnStart()
	{
		Record("OnStart");
	}

	public static void OnEnd()
	{
		Record("OnEnd");
	}

	public static void SetLevel(int level)
	{
		Record("SetLevel", level);
	}

	/// <summary>
	/// Currency or items gained.
	/// </summary>
	public static void OnReward(double amount, string reason)
	{
		Record("OnReward", amount, reason);
	}

	/// <summary>
	/// A purchase: what, how many, which currency, and the price paid.
	/// </summary>
	public static void UseCoins(string item, int count, string coinType, double price)
	{
		Record("UseCoins", item, count, coinType, price);
	}

	public static void UseItem(string item, int count)
	{
		Record("UseItem", item, count);
	}

	public static void OnMission(int status, string mission, string cause)
	{
		Record("OnMission", status, mission, cause);
	}

	static void Record(params object[] fields)
	{
		File.AppendAllText(Application.persistentDataPath + "/statistics.txt", DateTime.Now.ToString("s") + "\t" + string.Join("\t", fields) + "\n");
	}
}
