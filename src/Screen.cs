using UnityEngine;

/// <summary>
/// The game's screen: the engine's size, plus the render resolution chosen by picture quality.
/// src_width/src_height keep the device's own size, read before any quality change.
/// </summary>
public static class Screen
{
	public static readonly int src_width = UnityEngine.Screen.width;
	public static readonly int src_height = UnityEngine.Screen.height;

	public static int width { get { return UnityEngine.Screen.width; } }
	public static int height { get { return UnityEngine.Screen.height; } }

	//低 中 高 极高 神：渲染分辨率占原始分辨率的比例
	private static readonly float[] qualityScales = { 0.5f, 0.625f, 0.75f, 0.875f, 1f };

	public static void SetResolution(EResolutionQuality quality)
	{
		float scale = qualityScales[Mathf.Clamp((int)quality, 0, qualityScales.Length - 1)];
		UnityEngine.Screen.SetResolution((int)(src_width * scale), (int)(src_height * scale), true);
	}
}
