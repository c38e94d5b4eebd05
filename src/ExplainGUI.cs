/*
 * Shows a title over a scrollable explanation in a layout-driven window. Init builds the window
 * data from the layout's rects and images and sizes a Slide to the text, so it must run before
 * SetGUIResourceList, SetFoucs and Open, which use guiRes, gdata and slide. Each frame Action
 * drives the scroll and watches for presses outside the window. Draw paints inside the window's
 * group. Both close through GUIEvent, which acts only while the window has focus. Close frees the
 * layout and clears gdata, after which Action, Draw and GUIEvent do nothing.
 */
using UnityEngine;

/// <summary>
/// 说明界面: a title over a long explanation, the text scrolled by dragging when it is taller than
/// its area; edge is the text's black edge (as MyGUI.Label draws it). The close button or a
/// press outside the window closes it.
/// </summary>
public class ExplainGUI : IGUI
{
	private const int EVENT_CLOSE = 1;

	GUIResource guiRes;
	GuiData gdata;
	Slide slide;
	GUIStyle contentStyle;
	string strContent;
	string strTitle;
	float edge;

	public ExplainGUI(string content, string title, float edge = 0f)
	{
		strContent = content;
		strTitle = title;
		this.edge = edge;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_ExplainGUI;
		guiRes = new GUIResource("ExplainGUI", true, -1, -1);
		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		contentStyle = new GUIStyle(CommonText.str22upperleftStyles[10]);
		Rect area = guiRes.rects[4];
		// rects[4] is relative to the window, so the window origin is added for the Slide's screen
		// area. The scroll length is the text's height measured in contentStyle at the area's
		// width, so the whole text can be reached.
		slide = new Slide(new Rect(area.x + gdata.x, area.y + gdata.y, area.width, area.height), Control.inputManager, -1f, SlideType.UpDown,
			contentStyle.CalcHeight(new GUIContent(strContent), area.width));
	}

	public void Open()
	{
		gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou3", 0f, 0f);
	}

	public void Close()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		// With gdata null, later Action, Draw and GUIEvent calls return at once.
		gdata = null;
		slide = null;
	}

	public void Action()
	{
		if (gdata == null || !gdata.isShow || !gdata.isFocus)
			return;
		slide.Update();
		if (Control.inputManager.GetMouseButtonDown((int)EnumMouseButton.MOUSE_BUTTON_LEFT)
			&& !new Rect(gdata.x, gdata.y, gdata.width, gdata.height).Contains(Control.inputManager.ScaledScreenMousePosition))
		{
			GUIEvent(EVENT_CLOSE);
		}
	}

	public void Draw()
	{
		if (gdata == null || !gdata.isShow)
			return;
		GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
		Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1], 80);
		GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
		MyGUI.Label(guiRes.rects[3], strTitle, CommonText.str26middleStyles[12], 1f);

		Rect area = guiRes.rects[4];
		GUI.BeginGroup(area);
		// Clipped by the area group, the label moves by the slide's current offset, which scrolls
		// the text.
		MyGUI.Label(new Rect(0f, slide.CurrSlidePos, area.width, slide.MaxLength), strContent, contentStyle, edge);
		slide.DrawSlideBar(area);
		GUI.EndGroup();

		if (MyGUI.Button(guiRes.rects[5], "关闭", CommonStyle.buttonStyle))
		{
			GUIEvent(EVENT_CLOSE);
		}
		GUI.EndGroup();
	}

	public void GUIEvent(int eventType)
	{
		// The event type is recorded even when it is then ignored for lack of focus or input
		// state.
		Control.guiManager.currentGUIEventType = eventType;
		if (gdata == null || !gdata.isFocus || !Control.inputManager.GetState())
			return;
		if (eventType == EVENT_CLOSE)
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
			Control.guiManager.CloseGUI(this);
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		slide.Enable = ok;
	}

	public int CurrentClickButton()
	{
		return 0;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData()
	{
		return gdata;
	}
}
