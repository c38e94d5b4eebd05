/*
 * Steps the main camera through a fixed list of positions and rotations, holding each one for
 * cutTime seconds, and draws a fade overlay around each cut. Start builds one-pixel fade textures
 * from the start and end colours, sets duration from the number of positions and finds the camera
 * tagged MainCamera. After that, Update snaps the camera to the entry chosen from Percent, while
 * OnGUI draws the fade.
 */
using UnityEngine;
using System.Collections.Generic;


//相机切换动作
public class CameraCut : CameraAnimationBase
{
	public List<Vector3> posList = new List<Vector3>();
	public List<Quaternion> lookList = new List<Quaternion>();
	public float cutTime = 2;

	void Start()
	{
		if (bIsStartFade)
		{
			stColor = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			stColor.SetPixel(0, 0, clrStart);
			stColor.Apply();
		}

		if (bIsEndFade)
		{
			etColor = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			etColor.SetPixel(0, 0, clrEnd);
			etColor.Apply();
		}

		// Three positions with cutTime 2 give a duration of 6 seconds.
		duration = cutTime * posList.Count;

		GameObject tmpobjcam = GameObject.FindWithTag ("MainCamera");
		if (tmpobjcam) {
			mainCamera=tmpobjcam.GetComponent<Camera>();
		}
	}

	void Update()
	{
		if (isPlaying && mainCamera)
		{
			UpdateCamera(mainCamera, Percent);
		}
	}

	void OnGUI()
	{
		if (isPlaying || isEnded)
		{
			UpdateFade();
		}
	}

	void UpdateFade()
	{
		// Alpha is 1 at each cut and 0 mid-shot: with two positions, Percent 0.25 gives
		// sin(π/2)=1, so alpha 0, and Percent 0.5 gives sin(π)=0, so alpha 1.
		float alpha = 1 - Mathf.Abs(Mathf.Sin(Percent * Mathf.PI * posList.Count));

		// stColor only exists when bIsStartFade was set at Start, and etColor only when bIsEndFade
		// was set; a fade is drawn only with a texture that was created.
		Texture2D fadeTex = isEnded ? (bIsEndFade ? etColor : null) : (bIsStartFade ? stColor : null);
		if (fadeTex != null)
		{
			GUI.color = new Color(1, 1, 1, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTex, ScaleMode.StretchToFill, true);
			GUI.color = Color.white;
		}
	}

	public void UpdateCamera(Camera cam, float per)
	{
		// With four positions and per 0.6, 0.6/0.25 = 2.4, so the index is 2. Min keeps per at its
		// end on the last entry. lookList needs at least as many entries as posList.
		int index = Mathf.Min((int)(per / (1f / posList.Count)), posList.Count - 1);

		cam.transform.position = posList[index];
		cam.transform.rotation = lookList[index];
	}
	
	public override void DrawGizmo()
    {

    }
}
