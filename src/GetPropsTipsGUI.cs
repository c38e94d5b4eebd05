using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 获得物品提示: items just gained, up to one row (MAX_SHOW) at a time, each row shown SHOW_TIME
/// seconds; items given while it is open queue behind. A press outside the window closes it
/// and drops the queue.
/// </summary>
public class GetPropsTipsGUI : IGUI
{
	const int MAX_SHOW = 4;
	const float SHOW_TIME = 2f;

	static GetPropsTipsGUI instance;
	public static GetPropsTipsGUI Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GetPropsTipsGUI();
			}
			return instance;
		}
	}

	GUIResource guiRes;
	GuiData gdata;
	List<Props> showProps = new List<Props>();
	float fShowStartTime;

	/// <summary>
	/// Queues the items and opens the window if it is not open.
	/// </summary>
	public void SetShowProps(List<Props> props)
	{
		showProps.AddRange(props);
		if (gdata == null)
		{
			Control.guiManager.OpenGUI(this);
		}
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_GetPropsTipsGUI;
		guiRes = new GUIResource("GetPropsTipsGUI", true, -1, -1);
		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
	}

	public void Open()
	{
		gdata.isShow = true;
		fShowStartTime = Time.time;
		Control.audioManager.PlaySound("yx_ui_shengji_cw", 0f, 0f);
	}

	public void Close()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		showProps.Clear();
	}

	public void Action()
	{
		if (gdata == null || !gdata.isShow)
			return;
		if (Time.time - fShowStartTime >= SHOW_TIME)
		{
			showProps.RemoveRange(0, Mathf.Min(MAX_SHOW, showProps.Count));
			fShowStartTime = Time.time;
			if (showProps.Count == 0)
			{
				Control.guiManager.CloseGUI(this);
			}
			return;
		}
		if (gdata.isFocus && Control.inputManager.GetMouseButtonDown(0)
			&& !new Rect(gdata.x, gdata.y, gdata.width, gdata.height).Contains(Control.inputManager.ScaledScreenMousePosition))
		{
			Control.guiManager.CloseGUI(this);
		}
	}

	public void Draw()
	{
		if (gdata == null || !gdata.isShow)
			return;
		GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
		Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1], 30);
		MyGUI.Label(guiRes.rects[2], "获得物品", CommonText.str24middleStyles[5], 1f);
		// Cells of the first cell's size two widths apart (room for the name under each), the row
		// centred in the window.
		Rect cell = guiRes.rects[3];
		int count = Mathf.Min(MAX_SHOW, showProps.Count);
		float x = (gdata.width - (count * 2 - 1) * cell.width) / 2f;
		for (int i = 0; i < count; i++)
		{
			Graphics.DrawPropsInfo(new Rect(x + i * 2 * cell.width, cell.y, cell.width, cell.height), showProps[i], true);
		}
		GUI.EndGroup();
	}

	public void GUIEvent(int eventType)
	{
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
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
