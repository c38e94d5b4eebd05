using UnityEngine;

/// <summary>
/// The bridge to the phone's SDK (DeviceSdk): sign-in, payment, exit, reports and device info. The
/// SDK answers through Control.DeviceCallback, as the phone's UnitySendMessage does.
/// </summary>
public class DeviceInterface
{
	static DeviceInterface()
	{
		DeviceSdk.SendMessage = info => GameObject.FindObjectOfType<Control>().DeviceCallback(info);
	}

	/// <summary>
	/// The phone's storage folder: the persistent data folder.
	/// </summary>
	public static string GetSDDir()
	{
		return Application.persistentDataPath;
	}

	public static void Login()
	{
		DeviceSdk.Login();
	}

	public static void Pay(string amount, string orderId, string ext, string roleId, string productName, string productDesc)
	{
		DeviceSdk.Pay(amount, orderId, ext, roleId, productName, productDesc);
	}

	public static void ExitSDKUI()
	{
		DeviceSdk.ExitUI();
	}

	public static void ExitSDK()
	{
		DeviceSdk.Call("ExitSDK");
	}

	public static void NotiInfo()
	{
		DeviceSdk.Call("NotiInfo");
	}

	public static void CallURL(string url)
	{
		DeviceSdk.Call("CallURL", url);
	}

	public static void InstallClient(string path)
	{
		DeviceSdk.Call("InstallClient", path);
	}

	public static void TransData(string roleId, string roleName, string level, string serverId, string serverName, string ext)
	{
		DeviceSdk.Call("TransData", roleId, roleName, level, serverId, serverName, ext);
	}

	public static void FBPlugins(string serverId, string roleId, string ext)
	{
		DeviceSdk.Call("FBPlugins", serverId, roleId, ext);
	}

	public static void EventCount(string eventName, string ext)
	{
		DeviceSdk.Call("EventCount", eventName, ext);
	}

	public static string GetMetaData(string key)
	{
		return DeviceSdk.GetMetaData(key);
	}

	public static string AnySDK_GetChannelID()
	{
		return DeviceSdk.GetChannelID();
	}

	public static bool GetWifiConnect()
	{
		return DeviceSdk.GetWifiConnect();
	}
}
