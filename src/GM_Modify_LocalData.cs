/*
 * A debug panel that lists the player's numeric values and lets each one be overwritten on this
 * client. Init must run first: it creates gdata, centres the window and lays out a grid of row
 * rectangles. After that, Open shows the panel, Draw renders it every frame and Action closes it
 * when the left button is pressed outside its bounds. Each row shows a label, the live value, a
 * text box and a button; pressing the button parses the text and assigns it straight to a field on
 * PlayerManager.player or VIPManager. Close calls Free, which nulls gdata so Draw and Action stop,
 * and Init must run again before the panel can be reused.
 */
using UnityEngine;

public class GM_Modify_LocalData : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;

	/// <summary>
	/// The window bounds in screen coordinates, fixed when Init runs; Action tests mouse presses
	/// against it to decide whether to close.
	/// </summary>
	private Rect rectClose;
	/// <summary>
	/// These four arrays are indexed by row number and hold the name, current-value, edit-box and
	/// button cells. They are relative to the window because they are only drawn inside
	/// ShowMainWindow.
	/// </summary>
	private Rect[] rectNames;
	private Rect[] rectCur;
	private Rect[] rectModify;
	private Rect[] rectBtn;

	/// <summary>
	/// One text buffer per row. IMGUI TextArea returns the edited text each frame, so the text must
	/// be stored here or typing would be lost on the next repaint.
	/// </summary>
	private string[] strModify;
	/// <summary>
	/// These values are read from Utils.scaleY and Utils.scaleX when the object is constructed, so
	/// they are not updated if the scale changes later.
	/// </summary>
	private float fUnitHeight = 30 * Utils.scaleY;
	private float fUnitWidth = 150f * Utils.scaleX;

	public GM_Modify_LocalData()
	{
		
	}

	/// <summary>
	/// Adds guiRes to the GUI manager's resource list. Free later releases it only if it is
	/// non-null.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Open()
	{
		// Throws if Init has not created gdata.
		gdata.isShow = true;
	}

	public void Close()
	{
		Free();
	}

	public void Init()
	{
		// Example: at scale 1 on a 1280x720 screen, the window is 800x600 and x = (1280-800)/2 =
		// 240, y = (720-600)/2 = 60.
		gdata = new GuiData();
		gdata.isShow = false;
		// This window id is passed both to GUI.Window and to GUI.BringWindowToFront in Draw.
		gdata.id = -100;
		gdata.width = 800f * Utils.scaleX;
		gdata.height = 600f * Utils.scaleY;
		gdata.x = (Screen.width - gdata.width)/2f;
		gdata.y = (Screen.height - gdata.height)/2f;

		rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

		// Space is reserved for 30 rows, but ShowMainWindow only draws rows 0 to 16.
		int ct = 30;
		rectNames = new Rect[ct];
		rectCur = new Rect[ct];
		rectModify = new Rect[ct];
		rectBtn = new Rect[ct];

		strModify = new string[ct];

		for (int i=0; i<ct; i++)
		{
			float xx = 50f * Utils.scaleX;
			// Rows start one unit down, so that row 0 sits under the title label at y 0. At scale
			// 1, row 2 is at y = 2*30 + 30 = 90, and row 16 spans 510 to 540, which is inside the
			// 600-high window.
			float yy = i*fUnitHeight + fUnitHeight;
			rectNames[i] = new Rect(xx, yy, fUnitWidth, fUnitHeight);
			// At scale 1 the columns start at x 50, 250, 450 and 650. The 100-wide button ends at
			// 750, which is within the 800 window width.
			rectCur[i] = new Rect(xx*2 + fUnitWidth, yy, fUnitWidth, fUnitHeight);
			rectModify[i] = new Rect(xx*3 + fUnitWidth*2, yy, fUnitWidth, fUnitHeight);
			rectBtn[i] = new Rect(xx*4 + fUnitWidth*3, yy, 100*Utils.scaleX, fUnitHeight);
			
			strModify[i] = string.Empty;
		}
	}

	private void Free()
	{
		// Nulling gdata makes Draw and Action return early. GetGUIData then returns null, and
		// SetFoucs and GUIEvent would dereference null.
		gdata = null;
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
	}

	public void Action()
	{
		// Input is handled only while the panel is both shown and focused.
		if (null == gdata || !gdata.isShow || !gdata.isFocus) 
			return;

		Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
		// Only a left press outside rectClose closes the panel. Presses inside fall through to the
		// IMGUI controls in ShowMainWindow.
		if (Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(pos))
		{
			GUIEvent((int)ConstDefine.GUI_SystemInformationGUI_EVENT.Close);
		}
	}

	public void Draw()
	{
		if (gdata == null || !gdata.isShow)
			return;

		// The window rect is recomputed from the current screen size on each frame, whereas
		// rectClose keeps the position computed in Init. The two match only while the screen size
		// is unchanged.
		GUI.Window(gdata.id, new Rect((Screen.width - gdata.width)/2f, (Screen.height - gdata.height)/2f, gdata.width, gdata.height), ShowMainWindow, string.Empty);
		// Runs on every Draw call, which keeps this window above the other IMGUI windows.
		GUI.BringWindowToFront(gdata.id);
	}

	private void ShowMainWindow(int windowID)
	{
		GUI.Label(new Rect(0, 0, gdata.width, fUnitHeight), "模拟外挂修改本地数据", CommonText.str24middleStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Fine]);

		// Each row block repeats the same steps. It draws the name, the live value read fresh each
		// frame, and a text box capped at 12 characters. When the button is pressed it parses and
		// assigns the value, then opens a success tip.
		int j = 0;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "角色等级：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iLevel, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			// The return value is ignored. int.TryParse sets lev to 0 on failure, so empty,
			// non-numeric or out-of-range text writes 0. For example, "abc" gives 0 and "-5" gives
			// -5.
			int.TryParse(strModify[j], out lev);
			// The parsed value is assigned directly, with no range check.
			PlayerManager.player.iLevel =lev;
			// A new tip window is opened every time the button is pressed, showing a message that
			// the change succeeded.
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		j = 1;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "角色声望：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iShengWang, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iShengWang =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		// Rows 2 to 4 follow the same pattern and write iJingJiJF, iJingJiJF_Week and
		// iMaxJingJiJF_Week.
		j = 2;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "竞技积分：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iJingJiJF, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iJingJiJF =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		j = 3;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "周积分：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iJingJiJF_Week, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iJingJiJF_Week =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		j = 4;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "周积分上限：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iMaxJingJiJF_Week, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iMaxJingJiJF_Week =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		// Rows 5 to 12 follow the same pattern, one player field per row.
		j = 5;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "公会贡献：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iGongHuiGX, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iGongHuiGX =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		j = 6;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "荣誉值：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iRongYu, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iRongYu =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		j = 7;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "灵气值：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iLingQi, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iLingQi =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		j = 8;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "竞技段位：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iJingJiDuanWei, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iJingJiDuanWei =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		j = 9;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "体力值：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iTiLi, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iTiLi =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		j = 10;
		GUI.Box(rectNames[j], string.Empty);
		// Rows 10 to 12 write the currency fields iDiamond, iJinBi and iYinBi in that order.
		GUI.Label(rectNames[j], "钻石：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iDiamond, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iDiamond =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		j = 11;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "金币：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iJinBi, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iJinBi =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		j = 12;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "银币：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + PlayerManager.player.iYinBi, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			PlayerManager.player.iYinBi =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		// Row 13 writes the static VIPManager.iPlayerVIPLevel rather than a field on
		// PlayerManager.player.
		j = 13;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "VIP等级：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty + VIPManager.iPlayerVIPLevel, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
			int lev = 0;
			int.TryParse(strModify[j], out lev);
			VIPManager.iPlayerVIPLevel =lev;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改成功", false));
		}

		// Rows 14 to 16 draw a label, an empty current value and an edit box, but pressing their
		// button changes nothing.
		j = 14;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "待定~~：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
		}

		j = 15;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "待定~~：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		strModify[j] = GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
		}

		j = 16;
		GUI.Box(rectNames[j], string.Empty);
		GUI.Label(rectNames[j], "待定~~：", CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectCur[j], string.Empty);
		GUI.Label(rectCur[j],  string.Empty, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		GUI.Box(rectModify[j], string.Empty);
		// The text is still stored each frame, so anything typed here stays in strModify[16] while
		// the panel exists.
		strModify[j]= GUI.TextArea(rectModify[j],strModify[j],12, CommonText.str20leftStyles[(int)ConstDefine.PlayerEquip_Cell_Color.Own]);
		if (GUI.Button(rectBtn[j], "修改", CommonStyle.buttonStyle))
		{
		}
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
		
	}

	/// <summary>
	/// Returns null after Close, because Free clears gdata.
	/// </summary>
	public GuiData GetGUIData()
	{
		return gdata;
	}

	public int CurrentClickButton()
	{
		return 0;
	}

	/// <summary>
	/// Records eventType on the GUI manager before the focus check, so the type is stored even when
	/// this panel is unfocused.
	/// </summary>
	public void GUIEvent(int eventType)
	{	
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus)
			return;

		// Only Close has an effect: it asks the GUI manager to close this panel. Confirm is
		// accepted but does nothing.
		if (eventType == (int)ConstDefine.GUI_SystemInformationGUI_EVENT.Close)
		{
			Control.guiManager.CloseGUI(this);
		}
		else if (eventType == (int)ConstDefine.GUI_SystemInformationGUI_EVENT.Confirm)
		{

		}
	}

	public void SetFoucs(bool ok)
	{
		// Sets the focus flag that Action and GUIEvent check. gdata must already exist from Init.
		gdata.isFocus = ok;
	}
}
