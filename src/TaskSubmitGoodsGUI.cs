/*
 * A modal dialog that asks the player to hand in the items one task step requires. Init builds the
 * window data and layout, picks the step's event from the task, and sets the click-away rectangle
 * to the window's own bounds. Action and Draw run each frame only while the data exists and is
 * shown. Both buttons and an outside click go through GUIEvent, which either closes the GUI or
 * reports the step as done to the task manager.
 */
using System;
using UnityEngine;

public class TaskSubmitGoodsGUI : IGUI
{
	private GuiData gdata;

	private GUIResource guiRes;

	private Task task;

	/// <summary>
	/// Zero-based position of the step within the task's event array; it is sent one higher on
	/// submit.
	/// </summary>
	private int index;

	private TaskEvent te;

	/// <summary>
	/// Window bounds; a left click outside this area counts as cancel.
	/// </summary>
	private Rect rectClose;

	public TaskSubmitGoodsGUI(Task task, int index)
	{
		this.task = task;
		this.index = index;
	}

	/// <summary>
	/// guiRes is only created in Init, so this registers a real resource only when called after
	/// Init.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.id = GUIDef.GUI_TaskSubmitGoodsGUI;
		this.guiRes = new GUIResource("TaskSubmitGoodsGUI", true, -1, -1);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		// Assumes index is within the task's event array, or this line throws.
		this.te = this.task.task_event[this.index];
		this.rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
	}

	public void Open()
	{
		Control.audioManager.PlaySound("yx_ui_chuangkou3", 0f, 0f);
		this.gdata.isShow = true;
	}

	public void Close()
	{
		// Clearing gdata makes Action and Draw skip all work from now on.
		this.gdata = null;
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
	}

	public void Action()
	{
		if (this.gdata != null && this.gdata.isShow && this.gdata.isFocus)
		{
			Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
			if (Control.inputManager.GetMouseButtonDown(0))
			{
				// Uses the scaled mouse position so it matches the layout coordinates of
				// rectClose.
				if (!this.rectClose.Contains(mousePos))
				{
					this.GUIEvent(1);
				}
			}
		}
	}

	public void Draw()
	{
		if (this.gdata != null)
		{
			if (this.gdata.isShow)
			{
				// Layout rects are relative to this group, so each slot is offset by the window
				// position.
				GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
				this.Window(this.gdata.id);
				GUI.EndGroup();
			}
		}
	}

	private void Window(int windowID)
	{
		GUI.DrawTexture(this.guiRes.rects[3], this.guiRes.images[3]);
		GUI.Label(this.guiRes.rects[6], "是否提交以下物品", CommonText.str24middleStyles[10]);
		if (this.te.xuqiu_wupin != null && this.te.xuqiu_wupin.Length > 0)
		{
			// Slot choice depends on item count: one item uses slot 21, two use 9 and 7, and three
			// or more use 4, 21 and 5. Only the first three items are drawn.
			if (this.te.xuqiu_wupin.Length == 1)
			{
				GUI.DrawTexture(this.guiRes.rects[21], this.guiRes.images[21]);
				GUI.DrawTexture(this.guiRes.rects[21], te.xuqiu_wupin[0].texIcon);
				GUI.Label(this.guiRes.rects[21], this.te.xuqiu_wupin[0].iNum.ToString(), CommonText.str16lowerrightStyles[2]);
			}
			else if (this.te.xuqiu_wupin.Length == 2)
			{
				GUI.DrawTexture(this.guiRes.rects[9], this.guiRes.images[21]);
				GUI.DrawTexture(this.guiRes.rects[9], te.xuqiu_wupin[0].texIcon);
				GUI.Label(this.guiRes.rects[9], this.te.xuqiu_wupin[0].iNum.ToString(), CommonText.str16lowerrightStyles[2]);
				GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[21]);
				GUI.DrawTexture(this.guiRes.rects[7], te.xuqiu_wupin[1].texIcon);
				GUI.Label(this.guiRes.rects[7], this.te.xuqiu_wupin[1].iNum.ToString(), CommonText.str16lowerrightStyles[2]);
			}
			else
			{
				GUI.DrawTexture(this.guiRes.rects[4], this.guiRes.images[21]);
				GUI.DrawTexture(this.guiRes.rects[4], te.xuqiu_wupin[0].texIcon);
				GUI.Label(this.guiRes.rects[4], this.te.xuqiu_wupin[0].iNum.ToString(), CommonText.str16lowerrightStyles[2]);
				GUI.DrawTexture(this.guiRes.rects[21], this.guiRes.images[21]);
				GUI.DrawTexture(this.guiRes.rects[21], te.xuqiu_wupin[1].texIcon);
				GUI.Label(this.guiRes.rects[21], this.te.xuqiu_wupin[1].iNum.ToString(), CommonText.str16lowerrightStyles[2]);
				GUI.DrawTexture(this.guiRes.rects[5], this.guiRes.images[21]);
				GUI.DrawTexture(this.guiRes.rects[5], te.xuqiu_wupin[2].texIcon);
				GUI.Label(this.guiRes.rects[5], this.te.xuqiu_wupin[2].iNum.ToString(), CommonText.str16lowerrightStyles[2]);
			}
		}
		else
		{
			// A step with no required items (TaskManager reads an empty list) closes the dialog on its
			// first draw, before any buttons are made, so there is nothing to submit.
			this.GUIEvent(1);
			return;
		}
		// Because of the else, Cancel is not drawn on the frame Submit is clicked.
		if (GUI.Button(this.guiRes.rects[8], "提交", CommonStyle.buttonStyle))
		{
			this.GUIEvent(2);
		}
		else
		{
			if (GUI.Button(this.guiRes.rects[1], "取消", CommonStyle.buttonStyle))
			{
				this.GUIEvent(1);
			}
		}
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

	public void GUIEvent(int eventType)
	{
		// A filterEvent of -1 lets every event through; any other value lets only that event type
		// pass.
		if (this.gdata.filterEvent != -1)
		{
			if (this.gdata.filterEvent != eventType)
			{
				return;
			}
		}
		// Recorded even when the window lacks focus, though the action below runs only with focus.
		Control.guiManager.currentGUIEventType = eventType;
		if (this.gdata.isFocus)
		{
			switch (eventType)
			{
			case 1:
				Control.guiManager.CloseGUI();
				return;
			case 2:
				// Sends the 1-based step number, so index 0 reports step 1; the dialog itself is
				// not closed here.
				Control.taskManager.TaskEventState(true, this.task.id, (byte)(this.index + 1), 0, null);
				return;
			default:
				return;
			}
		}
	}

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
	}
}
