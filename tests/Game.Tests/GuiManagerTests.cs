/*
 * Checks how GUIManager stacks two open windows. The window opened last becomes current and has
 * focus. A click over buttons that both windows draw in the same place reaches only that top
 * window. Closing it calls its Close and gives current status and focus back to the lower window.
 * Win is a minimal IGUI stub that draws one button and counts clicks and closes.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GuiManagerTests
{
	// A window whose only control is a button with its name, at the same place for every window.
	class Win : IGUI
	{
		public GuiData gdata;
		public int clicks, closes;
		readonly string name;
		readonly int id;

		public Win(string name, int id) { this.name = name; this.id = id; }

		/// <summary>
		/// gdata exists only after Init runs, and Open and SetFoucs write to it, so the manager
		/// must call Init first.
		/// </summary>
		public void Init() { gdata = new GuiData(); gdata.id = id; gdata.width = 1280; gdata.height = 720; }
		public void Open() { gdata.isShow = true; }
		public void Close() { closes++; }
		public void Action() { }
		public void Draw()
		{
			// Both windows use this same rect, so one click lands on both buttons; the clicks
			// counters show which window the manager let take the input.
			if (MyGUI.Button(new Rect(100, 100, 200, 50), name, CommonStyle.buttonStyle))
			{
				clicks++;
			}
		}
		public int CurrentClickButton() { return 0; }
		public void DrawHintBox(Rect targetposition, bool showme, HintType type) { }
		public GuiData GetGUIData() { return gdata; }
		public void GUIEvent(int eventType) { }
		public void SetFoucs(bool ok) { gdata.isFocus = ok; }
		public void SetGUIResourceList() { }
	}

	[Fact]
	public void TopWindowHasFocusTakesTheClickAndGivesFocusBackWhenClosed()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gui-manager-tests");
		PlayerLoop.Setup(Path.Combine(dir, "Resources"), Path.Combine(dir, "run"));
		GUIManager manager = new GameObject("GUIManager").AddComponent<GUIManager>();
		Win lower = new Win("lower", 1), upper = new Win("upper", 2);

		manager.OpenGUI(lower);
		manager.OpenGUI(upper);
		Assert.Same(upper, manager.GetCurrentGUI());
		Assert.True(upper.gdata.isFocus);
		Assert.False(lower.gdata.isFocus);
		// FindGUI finds a window by the id that Init copied into gdata, so 1 returns lower.
		Assert.Same(lower, manager.FindGUI(1));

		// Both are drawn; the click over both buttons reaches only the top window.
		Host.Frames(1);
		Assert.Contains(Host.LastFrame, d => d.Text == "lower");
		Assert.True(Host.Click("upper"));
		Host.Frames(2);
		Assert.Equal(1, upper.clicks);
		Assert.Equal(0, lower.clicks);

		// CloseGUI takes the window's id (2 here), not the window object.
		manager.CloseGUI(2);
		Assert.Equal(1, upper.closes);
		Assert.Same(lower, manager.GetCurrentGUI());
		Assert.True(lower.gdata.isFocus);
		Host.Frames(1);
		Assert.DoesNotContain(Host.LastFrame, d => d.Text == "upper");
		Assert.True(Host.Click("lower"));
		Host.Frames(2);
		Assert.Equal(1, lower.clicks);
	}
}
