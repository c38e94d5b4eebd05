/*
 * Reads the shipped ShowInfoGUI layout and checks that it is scaled from a 1280 x 720 design to
 * the current screen. The width and height are rounded to the nearest pixel, the window is centred
 * horizontally, and its rects are scaled without rounding.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ResourceTests
{
	static void Setup()
	{
		string root = GameRun.Root;
		PlayerLoop.Setup(Path.Combine(root, "Resources"), Path.Combine(Path.GetTempPath(), "ResourceTests-" + Guid.NewGuid().ToString("N")));
	}

	[Fact]
	public void ShippedLayoutIsReadAndScaledToTheScreen()
	{
		Setup();
		// Resources/Layout/ShowInfoGUI: size 560 x 320, rect 8 (the OK button) at 200 225 160 60.
		GUIResource res = new GUIResource("ShowInfoGUI", true, -1, -1);
		// For example, on 1920 x 1080 sx = sy = 1.5, so the width is 840 and ox is (1920 - 840) /
		// 2 = 540.
		float sx = Screen.width / 1280f, sy = Screen.height / 720f;
		Assert.Equal((int)(560 * sx + 0.5f), res.width);
		Assert.Equal((int)(320 * sy + 0.5f), res.height);
		Assert.Equal((Screen.width - res.width) / 2, res.ox);
		Rect ok = res.rects[8];
		Assert.Equal(new float[] { 200 * sx, 225 * sy, 160 * sx, 60 * sy }, new float[] { ok.x, ok.y, ok.width, ok.height });
		Assert.True(res.images.ContainsKey(3));
	}
}
