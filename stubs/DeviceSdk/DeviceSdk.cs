// Stands in for the phone's SDK (channel sign-in, billing, device info) that DeviceInterface calls.
using System;

/// <summary>
/// Answers as the phone does: "Method|code|text" (code 1 success, 0 failure) sent through
/// SendMessage, which the game points at Control.DeviceCallback. Sign-in signs in this machine's
/// user (the channel token the login server gets); payment answers unpaid, only a test that sets
/// answerPaid gets a paid answer.
/// </summary>
public static class DeviceSdk
{
	public static Action<string> SendMessage;
	public static bool answerPaid;

	public static void Login()
	{
		SendMessage("SdkLogin|1|" + Environment.UserName);
	}

	public static void Pay(string amount, string orderId, string ext, string roleId, string productName, string productDesc)
	{
		SendMessage(answerPaid ? "SdkPay|1|" + orderId : "SdkPay|0|未支付");
	}

	/// <summary>
	/// The SDK's exit dialog; the player stays in the game.
	/// </summary>
	public static void ExitUI()
	{
		SendMessage("SdkExit|0|取消退出");
	}

	public static string GetMetaData(string key)
	{
		return string.Empty;
	}

	public static string GetChannelID()
	{
		return "0";
	}

	public static bool GetWifiConnect()
	{
		return true;
	}

	/// <summary>
	/// Calls the phone answers nothing to (exit, notices, opening a URL, installing a package,
	/// reports): written to the console.
	/// </summary>
	public static void Call(string method, params string[] args)
	{
		Console.WriteLine("DeviceSdk." + method + "(" + string.Join(", ", args) + ")");
	}
}
