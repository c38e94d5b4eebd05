using UnityEngine;

/// <summary>
/// The scene's day cycle: the weather of each time slot (set on the scene object) and, from the
/// time point the server sends, the blend into the next slot's weather over its last
/// BLEND_TIME seconds.
/// </summary>
public class WeatherState : MonoBehaviour
{
	public enum TimeSlot
	{
		Unknow = 0,
		DayTime = 1,
		Dusk = 2,
		Evening = 3,
	}

	public const float BLEND_TIME = 60f;

	public WeatherData[] weathers = new WeatherData[4];		//按 TimeSlot

	private TimeSlot current = TimeSlot.Unknow;
	private TimeSlot next = TimeSlot.Unknow;
	private float fEndTime;

	public void SetTimePoint(TimeSlot current, TimeSlot next, float leftTime)
	{
		this.current = current;
		this.next = next;
		fEndTime = Time.time + leftTime;
	}

	void Update()
	{
		WeatherData from = weathers[(int)current];
		if (from == null)
		{
			return;
		}
		WeatherData to = weathers[(int)next];
		float t = to == null ? 0f : Mathf.Clamp01(1f - (fEndTime - Time.time) / BLEND_TIME);
		RenderSettings.ambientLight = to == null ? from.ambient_light : Color.Lerp(from.ambient_light, to.ambient_light, t);
	}

	/// <summary>
	/// dst = a + (b - a) * t, pixel by pixel; the three must be the same size. dst may be a.
	/// </summary>
	public static void LerpTexture2D(Texture2D dst, Texture2D a, Texture2D b, float t)
	{
		Color[] ca = a.GetPixels();
		Color[] cb = b.GetPixels();
		for (int i = 0; i < ca.Length; i++)
		{
			ca[i] = Color.Lerp(ca[i], cb[i], t);
		}
		dst.SetPixels(ca);
		dst.Apply();
	}
}
