using System.IO;
using Xunit;
using UnityEngine;

public class ImguiTests
{
	class Form : MonoBehaviour
	{
		public string account = "";
		public int clicks;
		public string sent;
		public float scale = 1f;

		void OnGUI()
		{
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale, scale, 1f));
			GUI.BeginGroup(new Rect(100, 50, 400, 300));
			GUI.Label(new Rect(10, 10, 200, 30), "<color=#ffffff>Account</color>");
			account = GUI.TextArea(new Rect(10, 50, 200, 30), account, 12, GUIStyle.none);
			if (GUI.Button(new Rect(10, 100, 120, 40), "OK", GUIStyle.none))
			{
				clicks++;
				sent = account;
			}
			// Outside the group's clip area: drawn nowhere, clickable nowhere.
			GUI.Button(new Rect(10, 400, 120, 40), "Hidden", GUIStyle.none);
			GUI.EndGroup();
		}
	}

	static Form Start(float scale)
	{
		string dir = Path.Combine(Path.GetTempPath(), "imgui-tests");
		PlayerLoop.Setup(Path.Combine(dir, "Resources"), Path.Combine(dir, "run"));
		Form form = new GameObject("form").AddComponent<Form>();
		form.scale = scale;
		Host.Frames(1);
		return form;
	}

	[Fact]
	public void TypedTextIsReadBackWhenTheButtonIsClicked()
	{
		Form form = Start(1f);
		Host.Type(1, "hero");
		Host.Frames(1);
		Assert.True(Host.Click("OK"));
		Host.Frames(1);
		Assert.True(Input.GetMouseButtonDown(0));
		Assert.Equal(0, form.clicks);
		Host.Frames(1);
		Assert.True(Input.GetMouseButtonUp(0));
		Assert.Equal(1, form.clicks);
		Assert.Equal("hero", form.sent);
		Host.Drawn label = Host.LastFrame.Find(d => d.Text == "Account");
		Assert.Equal(new Rect(110, 60, 200, 30), label.Rect);
		Assert.DoesNotContain(Host.LastFrame, d => d.Text == "Hidden");
	}

	[Fact]
	public void ClicksGoBackThroughTheGuiMatrix()
	{
		Form form = Start(2f);
		Host.Drawn button = Host.LastFrame.Find(d => d.Text == "OK");
		Assert.Equal(new Rect(220, 300, 240, 80), button.Rect);
		Host.Click(230, 310); // (115, 155) in GUI space: inside the button
		Host.Frames(2);
		Assert.Equal(1, form.clicks);
		Host.Click(218, 310); // (109, 155): just left of it
		Host.Frames(2);
		Assert.Equal(1, form.clicks);
	}
}
