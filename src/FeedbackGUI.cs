/*
 * Shows a feedback panel where the player picks one of four categories, types up to 200
 * characters, then sends or cancels. Init builds the layout and text style from a GUIResource and
 * must run before Open, Draw or Action. Close frees that resource. Draw renders the controls each
 * frame, and every click, including the outside-click close from Action, goes through the one
 * switch in GUIEvent.
 */
using System;
using UnityEngine;

public class FeedbackGUI : IGUI
{
	private const int PanelId = 30;

	private const int EventNothing = 0;
	private const int EventClose = 1;
	private const int EventType1Select = 2;
	private const int EventType2Select = 3;
	private const int EventType3Select = 4;
	private const int EventType4Select = 5;
	private const int EventSend = 6;
	private const int EventCancel = 7;

	private const short FeedbackBug = 1;
	private const short FeedbackComplaint = 2;
	private const short FeedbackSuggestion = 3;
	private const short FeedbackOther = 4;

	private GuiData gdata;
	private GUIResource guiRes;
	private GUIStyle textAreaStyle;
	
	
	/// <summary>
	/// Starts on the bug category, so the first category cell is highlighted before any click.
	/// </summary>
	private short feedbackType = FeedbackBug;
	private string content;
	private Rect rectClose;
	/// <summary>
	/// Content starts empty, so the placeholder label in Window shows until the player types.
	/// </summary>
	private string tempStr = string.Empty;

	public FeedbackGUI () {
	}

	public void SetGUIResourceList () {
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init () {
		this.gdata = new GuiData();
		this.gdata.id = PanelId;
		this.guiRes = new GUIResource("FeedbackGUI", true, -1, -1);
		this.gdata.x = (int)(this.guiRes.ox);
		this.gdata.y = (int)(this.guiRes.oy);
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		
		textAreaStyle = new GUIStyle();
		textAreaStyle.font = CommonFont.commonFont;
		textAreaStyle.fontSize = CommonFont.Size22;
		textAreaStyle.normal.textColor = Color.white;
		textAreaStyle.wordWrap = true;
		
		content = tempStr;
		
		// Covers the whole panel in screen coordinates, the same space as the scaled mouse
		// position that Action tests against it.
		rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
	}

	public void Open () {
		Control.audioManager.PlaySound("yx_ui_chuangkou3", 0f, 0.0f);
		this.gdata.isShow = true;
	}

	public void Close () {
		// With gdata null, Action and Draw return early, so the panel does nothing until Init runs
		// again.
		this.gdata = null;
		textAreaStyle = null;
		if (guiRes != null) {
			guiRes.Free();
			guiRes = null;
		}
	}

	public void Action () {
		if (gdata == null || !gdata.isShow || !gdata.isFocus) {
			return;
		}

		Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
		// Only a left-button press outside the panel closes it. For example, with the panel at
		// (100,50) and size 400x300, a click at (20,20) raises EventClose, while a click at
		// (150,100) does nothing here.
		if (Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(mousePos)) GUIEvent(EventClose);
		return;
	}
	
	public void Draw () {
		if (gdata == null || !gdata.isShow)
			return;
		
		// Inside the group, the rects used by Window are relative to the panel origin.
		GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
		Window(gdata.id);
		GUI.EndGroup();
	}
	
	private void Window (int windowID) {
		Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[5], guiRes.images[5], 50);
		GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
		MyGUI.Label(guiRes.rects[103], "联系客服", CommonText.str28middleStyles[0], 1f);
		
		GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
		MyGUI.Label(guiRes.rects[9], "类型", CommonText.str26middleStyles[10], 1f);
		GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
		// Each category draws its frame, overlays the highlight image when it is the current type,
		// then puts an invisible button over the same rect. Rects 10 to 13 map to bug, suggestion,
		// complaint and other, in that order.
		if (feedbackType == FeedbackBug) GUI.DrawTexture(guiRes.rects[10], guiRes.images[14]);
		if (GUI.Button(guiRes.rects[10], string.Empty, GUIStyle.none)) GUIEvent(EventType1Select);
		MyGUI.Label(guiRes.rects[15], "提交BUG", CommonText.str24middleStyles[4], 1f);
		GUI.DrawTexture(guiRes.rects[11], guiRes.images[10]);
		if (feedbackType == FeedbackSuggestion) GUI.DrawTexture(guiRes.rects[11], guiRes.images[14]);
		if (GUI.Button(guiRes.rects[11], string.Empty, GUIStyle.none)) GUIEvent(EventType2Select);
		MyGUI.Label(guiRes.rects[16], "游戏建议", CommonText.str24middleStyles[4], 1f);
		GUI.DrawTexture(guiRes.rects[12], guiRes.images[10]);
		if (feedbackType == FeedbackComplaint) GUI.DrawTexture(guiRes.rects[12], guiRes.images[14]);
		if (GUI.Button(guiRes.rects[12], string.Empty, GUIStyle.none)) GUIEvent(EventType3Select);
		MyGUI.Label(guiRes.rects[17], "投诉", CommonText.str24middleStyles[4], 1f);
		GUI.DrawTexture(guiRes.rects[13], guiRes.images[10]);
		if (feedbackType == FeedbackOther) GUI.DrawTexture(guiRes.rects[13], guiRes.images[14]);
		if (GUI.Button(guiRes.rects[13], string.Empty, GUIStyle.none)) GUIEvent(EventType4Select);
		MyGUI.Label(guiRes.rects[18], "其他", CommonText.str24middleStyles[4], 1f);
		if (content.Equals(string.Empty)) GUI.Label(guiRes.rects[19], "内容", CommonText.str26middleStyles[10]);
		// TextArea returns the edited text every frame, capped at 200 characters.
		content = GUI.TextArea(guiRes.rects[20], content, 200, textAreaStyle);
		
		// Returning skips the rest of the frame once an event may have closed the panel.
		if (MyGUI.Button(guiRes.rects[7], "发送", CommonStyle.buttonStyle)) {
			GUIEvent(EventSend);
			return;
		}
		if (MyGUI.Button(guiRes.rects[1], "取消", CommonStyle.buttonStyle)) {
			GUIEvent(EventCancel);
			return;
		}
	}
	
	public int CurrentClickButton () {
		return EventNothing;
	}
	
	public void DrawHintBox (Rect targetposition, bool showme, HintType type) {
	}
	
	public GuiData GetGUIData () {
		return this.gdata;
	}
	
	public void GUIEvent (int eventType) {
		// A filterEvent of -1 lets every event through, and any other value lets only that event
		// through.
		if (gdata.filterEvent != -1 && gdata.filterEvent != eventType) {
			return;
		}
		// The event type is recorded even when the panel lacks focus, but nothing below runs
		// without focus.
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus) {
			return;
		}
		
		switch(eventType) {
		case EventClose:
			Control.guiManager.CloseGUI();
			break;
		case EventType1Select:
			feedbackType = FeedbackBug;
			break;
		case EventType2Select:
			feedbackType = FeedbackSuggestion;
			break;
		case EventType3Select:
			feedbackType = FeedbackComplaint;
			break;
		case EventType4Select:
			feedbackType = FeedbackOther;
			break;
		case EventSend:
			// Empty content shows a red tip and keeps the panel open. Only non-empty text is sent,
			// and then the panel closes.
			if(content.Equals(string.Empty)) {
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "请输入内容！", Color.red, false));
				return;
			}
			MailManager.SendFeedback(true, feedbackType, content, null);
			Control.guiManager.CloseGUI();
			break;
		case EventCancel:
			Control.guiManager.CloseGUI();
			break;
		}
	}
	
	public void SetFoucs (bool ok) {
		this.gdata.isFocus = ok;
	}
}
