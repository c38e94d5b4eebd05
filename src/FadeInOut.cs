using UnityEngine;

/// <summary>
/// 淡入淡出: sits on the main camera; SceneManager.FadeInOut sends it "FadeIn" / "FadeOut" and it
/// fades a black screen away or in. Its static parts dim screen areas for the windows.
/// </summary>
public class FadeInOut : MonoBehaviour
{
	public static Texture2D fadeOutTexture = (Texture2D)Resources.Load("UI/black_pixel", typeof(Texture2D));
	/// <summary>
	/// Alpha DrawAlpha dims with when given -1.
	/// </summary>
	public const float DEFAULT_ALPHA = 0.5f;

	public float fadeSpeed = 1.5f;
	// A new camera's screen starts black and fades in.
	private float alpha = 1f;
	private int fadeDir = -1;

	/// <summary>
	/// Darkens rect with the black texture at alpha (-1: DEFAULT_ALPHA).
	/// </summary>
	public static void DrawAlpha(Rect rect, float alpha = -1)
	{
		Color c = GUI.color;
		GUI.color = new Color(c.r, c.g, c.b, alpha == -1 ? DEFAULT_ALPHA : alpha);
		GUI.DrawTexture(rect, fadeOutTexture);
		GUI.color = c;
	}

	void FadeIn()
	{
		fadeDir = -1;
	}

	void FadeOut()
	{
		fadeDir = 1;
	}

	void Update()
	{
		alpha = Mathf.Clamp01(alpha + fadeDir * fadeSpeed * Time.deltaTime);
	}

	void OnGUI()
	{
		if (alpha <= 0f)
		{
			return;
		}
		GUI.matrix = GUIManager.gui_matrix;
		GUI.depth = -1000;
		DrawAlpha(new Rect(0, 0, Screen.width, Screen.height), alpha);
	}
}
