using UnityEngine;

/// <summary>
/// 竞技准备遮罩: while a team match's ready countdown runs, this empty full-screen window sits on
/// top so the fight HUD takes no input (the HUD still draws the countdown). It closes itself when
/// the countdown has run out; a fight countdown closes it earlier.
/// </summary>
public class AthleticsShieldGUI : IGUI
{
	GuiData gdata;

	public void SetGUIResourceList()
	{
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_AthleticsShieldGUI;
		gdata.isSingleUI = true;
		gdata.width = Screen.width;
		gdata.height = Screen.height;
	}

	public void Open()
	{
		gdata.isShow = true;
	}

	public void Close()
	{
		gdata = null;
	}

	public void Action()
	{
		if (gdata != null && Control.fightGUI.fReadyTime <= 0f)
		{
			Control.guiManager.CloseGUI(this);
		}
	}

	public void Draw()
	{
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
