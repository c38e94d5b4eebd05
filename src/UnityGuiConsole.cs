using UnityEngine;

/// <summary>
/// Shows the last log lines on screen; Control adds it when Debuger.EnableLog is on.
/// </summary>
public class UnityGuiConsole : MonoBehaviour
{
	void OnGUI()
	{
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Join("\n", Debuger.lines));
	}
}
