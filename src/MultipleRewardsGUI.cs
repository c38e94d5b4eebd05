/*
 * Shows a centered, fixed-text activity panel with a live countdown, and closes it when the mouse
 * is released outside the panel. Init centers the panel on the screen, creates a timed event with
 * 172800 and registers it with the event timer manager. Window reads that event's remaining time
 * every frame. Action detects an outside release and GUIEvent closes the GUI through the GUI
 * manager while focused.
 */
using System;
using UnityEngine;

public class MultipleRewardsGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	/// <summary>
	/// Public so other code can reach the countdown; Window reads its remaining time each frame.
	/// </summary>
	public MultipleRewardsLimitTimeEvent multipleRewardsLimitTimeEvent;

	public MultipleRewardsGUI()
	{
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_MultipleRewardsGUI;
		this.guiRes = new GUIResource("MultipleRewardsGUI", true, -1, -1);
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		// Centered on the screen size as it is when Init runs; the position is not updated
		// afterward.
		this.gdata.x = (Screen.width - this.gdata.width) / 2f;
		this.gdata.y = (Screen.height - this.gdata.height) / 2f;
		// Registering with the timer manager lets the event count down on its own, and
		// GetSurplusTime reports what is left.
		this.multipleRewardsLimitTimeEvent = new MultipleRewardsLimitTimeEvent(172800, true);
		Control.eventTimerManager.Add(this.multipleRewardsLimitTimeEvent);
		Debuger.Log("打开多倍奖励界面");
	}

	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
	}

	public void Open()
	{
		this.gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
	}

	public void Close()
	{
		this.Free();
	}

	public void Action()
	{
		// Only a mouse release counts, and only while shown and focused, so a press that ends
		// outside the panel closes it.
		if (this.gdata != null && this.gdata.isShow && this.gdata.isFocus && Control.inputManager.GetMouseButtonUp(0))
		{
			// The panel rect is built in screen space from gdata, matching the scaled mouse
			// position it is tested against.
			Rect rect = new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height);
			if (!rect.Contains(Control.inputManager.ScaledScreenMousePosition))
			{
				this.GUIEvent(0);
			}
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
			this.Window(this.gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int id)
	{
		GUI.DrawTexture(this.guiRes.rects[15], this.guiRes.images[15]);
		GUI.DrawTexture(this.guiRes.rects[17], this.guiRes.images[17]);
		GUI.Label(this.guiRes.rects[16], "活动时间：", CommonText.str24leftStyles[4]);
		GUI.Label(this.guiRes.rects[6], "6.20-6.22", CommonText.str24leftStyles[5]);
		GUI.Label(this.guiRes.rects[1], "剩余时间：", CommonText.str24leftStyles[4]);
		// The countdown text is rebuilt every frame from the remaining time, formatted by
		// Utils.GetTime.
		GUI.Label(this.guiRes.rects[7], Utils.GetTime(this.multipleRewardsLimitTimeEvent.GetSurplusTime()), CommonText.str24leftStyles[5]);
		GUI.Label(this.guiRes.rects[20], "多倍奖励艺术字", CommonText.str30middleStyles[0]);
		GUI.Label(this.guiRes.rects[21], "活动说明：", CommonText.str20leftStyles[10]);
		GUI.Label(this.guiRes.rects[22], "预留三至四行XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX123456789", CommonText.str20upperleftStyles[9]);
		GUI.Label(this.guiRes.rects[2], "活动范围：", CommonText.str20leftStyles[10]);
		GUI.Label(this.guiRes.rects[3], "活动条件：", CommonText.str20leftStyles[10]);
		GUI.Label(this.guiRes.rects[4], "全副本 / 军营外野、山谷", CommonText.str20leftStyles[10]);
		GUI.Label(this.guiRes.rects[5], "角色31至50级 / VIP4级以上", CommonText.str20leftStyles[10]);
	}

	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		// Nothing happens, not even the click sound, unless the panel has focus and input is
		// enabled.
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		// Only event 0 does anything, closing this GUI through the manager by its GUIDef id.
		if (eventType == 0)
		{
			Debuger.Log("关闭多倍奖励界面");
			Control.guiManager.CloseGUI(GUIDef.GUI_MultipleRewardsGUI);
		}
	}

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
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
		return this.gdata;
	}
}
