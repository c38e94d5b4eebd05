/*
 * Shows six shortcut tiles for raising combat power and sends each click to the matching module:
 * equipment, fashion, skill and pet, plus the tiles that open MountGUI and MagicWeaponGUI. Counts
 * passed to the constructor decide which tiles get the badge image images[10]. Init also opens a
 * QuestionGUI prompt for players of level 16 to 20 who are in a scene, with JumpToLevel15PianZhang
 * as its handler. GUIEvent maps tile clicks to events 1–6 and a click outside the window to 0.
 * Close only hides the window, keeping guiRes and gdata.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

// 战力提升GUI
public class RaiseForceGUI : IGUI
{
	#region Variable
	private GUIResource guiRes;
	private GuiData gdata;
	
	private Rect rectCloseWindow;
	
	/// <summary>
	/// Each count above zero draws the badge on its tile; zero or a negative count hides it.
	/// </summary>
	private int iEquipCount;
	private int iFashionCount;
	private int iSkillCount;
	private int iPetCount;
	private int iZuoQiCount;
	private int iFaBaoCount;
	#endregion
	
	public RaiseForceGUI(int iEquipCount, int iFashionCount, int iSkillCount, int iPetCount, int iZuoQiCount, int iFaBaoCount)
	{
		this.iEquipCount = iEquipCount;
		this.iFashionCount = iFashionCount;
		this.iSkillCount = iSkillCount;
		this.iPetCount = iPetCount;
		this.iZuoQiCount = iZuoQiCount;
		this.iFaBaoCount = iFaBaoCount;
	}
	
	#region GUI基础函数
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_RaiseForceGUI;
		
		guiRes = new GUIResource("RaiseForceGUI", 
			true,0, 0);
		
		gdata.width=guiRes.width; gdata.height = guiRes.height;
		gdata.x = (Screen.width - gdata.width) / 2; gdata.y = (Screen.height - gdata.height) / 2;
		
		// Window bounds in screen space, fixed at Init, which Action uses to detect clicks outside
		// the window.
		rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
		
		
		//弹出证书关卡的提示
		if(PlayerManager.player.iLevel>=16 && PlayerManager.player.iLevel<=20 && PlayerManager.isInScene)
		{
			string question = "<color=green>温馨提示</color>\n前往已通关的副本，收集<color=red>当前等级</color>的装备，可以迅速提升战斗力哦！";
			QuestionGUI gui = new QuestionGUI(question,new JumpToLevel15PianZhang(), "立即前往","稍后再说",true);
			Control.guiManager.OpenGUI(gui);
		}
	}
	
	public void Open()
	{
		gdata.isShow = true;
		
		Control.audioManager.PlaySound("yx_ui_chuangkou3", 0);
	}
	
	public void Close()
	{
		// Only hides the window; unlike the other windows nothing is freed here, so Draw and
		// Action simply stop acting while isShow is false.
		gdata.isShow = false;
	}
	
	public void Action()
	{
		if (gdata != null && gdata.isShow && gdata.isFocus)
		{
			Vector2 inputpoint = Control.inputManager.ScaledScreenMousePosition;
			if (Control.inputManager.GetMouseButtonDown(0))
			{
				if (!rectCloseWindow.Contains(inputpoint))
				{
					//点击窗口外的空白处关闭当前界面
					GUIEvent(0);
					return;
				}
			}
		}
	}
	
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			DrawWindow(gdata.id);
			GUI.EndGroup();
		}
	}
	
	private void DrawWindow(int id)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);
		GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
		GUI.Label(guiRes.rects[14], "战力提升", CommonText.str26middleStyles[12]);
		
        GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);
        GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
        
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
		GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
		// Every tile follows one pattern: its background, then the badge when its count is
		// positive, then an invisible button over the same rect that sends events 1 to 6.
		if(iEquipCount > 0)
		{
			GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
		}
		if(GUI.Button(guiRes.rects[6], "", CommonStyle.rectEmptyButtonStyle))
		{
			GUIEvent(1);
		}
		
		GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
		if(iFashionCount > 0)
		{
			GUI.DrawTexture(guiRes.rects[11], guiRes.images[10]);
		}
		if(GUI.Button(guiRes.rects[7], "", CommonStyle.rectEmptyButtonStyle))
		{
			GUIEvent(2);
		}
		
		GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
		if(iSkillCount > 0)
		{
			GUI.DrawTexture(guiRes.rects[15], guiRes.images[10]);
		}
		if(GUI.Button(guiRes.rects[2], "", CommonStyle.rectEmptyButtonStyle))
		{
			GUIEvent(3);
		}
		
		GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
		if(iPetCount > 0)
		{
			GUI.DrawTexture(guiRes.rects[16], guiRes.images[10]);
		}
		if(GUI.Button(guiRes.rects[4], "", CommonStyle.rectEmptyButtonStyle))
		{
			GUIEvent(4);
		}
		
		GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
		if(iZuoQiCount > 0)
		{
			GUI.DrawTexture(guiRes.rects[17], guiRes.images[10]);
		}
		if(GUI.Button(guiRes.rects[1], "", CommonStyle.rectEmptyButtonStyle))
		{
			GUIEvent(5);
		}
		
		GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
		if(iFaBaoCount > 0)
		{
			GUI.DrawTexture(guiRes.rects[18], guiRes.images[10]);
		}
		if(GUI.Button(guiRes.rects[5], "", CommonStyle.rectEmptyButtonStyle))
		{
			GUIEvent(6);
		}
	}
	#endregion
	
	/// <summary>
	/// GUI事件处理函数
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        // Event 0, the click outside the window, closes it without the click sound.
        if(eventType != 0)
        {
		    Control.audioManager.PlaySound("yx_ui_dianji", 0);
        }
		
		if (eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_RaiseForceGUI);
		}
		else if (eventType == 1)	// 装备培养
		{
            // Every other GUI is closed first, and the target from GetGUIFromID is opened only if
            // it is non-null.
            Control.guiManager.CloseAllGUI();
			IGUI gui = Control.guiManager.GetGUIFromID(152, "3");
			if(gui != null)
			{
				Control.guiManager.OpenGUI(gui);
			}
		}
		else if (eventType == 2)	// 时装培养
		{
            Control.guiManager.CloseAllGUI();
			IGUI gui = Control.guiManager.GetGUIFromID(156, "0");
			if(gui != null)
			{
				Control.guiManager.OpenGUI(gui);
			}
		}
		else if (eventType == 3)	// 技能培养
		{
            // Events 3–6 act only when OpenModule returns true; otherwise nothing is closed or
            // opened.
            if (Control.fightGUI.OpenModule(BtnFunc.jineng))
            {
                Control.guiManager.CloseAllGUI();
                // The skill tile opens through heroSoulManager.Init rather than through OpenGUI.
                Control.heroSoulManager.Init(true, null);
            }
		}
		else if(eventType == 4)		// 宠物培养
		{
            if (Control.fightGUI.OpenModule(BtnFunc.chongwu))
            {
                Control.guiManager.CloseAllGUI();
                Control.guiManager.OpenGUI(PetGUI.Instance(0, 0));
            }
		}
		else if(eventType == 5)
		{
            if (Control.fightGUI.OpenModule(BtnFunc.zuoqi))
            {
                Control.guiManager.CloseAllGUI();
                Control.guiManager.OpenGUI(MountGUI.Instance(0, 1));
            }
		}
		else if(eventType == 6)
		{
            if (Control.fightGUI.OpenModule(BtnFunc.fabao))
            {
                Control.guiManager.CloseAllGUI();
                Control.guiManager.OpenGUI(new MagicWeaponGUI(MagicWeaponGUITag.Baptize));
            }
		}
	}

	/// <summary>
	/// 设置本UI是否是当前焦点操作UI
	/// </summary>
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
	
	public int CurrentClickButton(){
		return 0;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
		
	}
	
	/// <summary>
	/// 获取当前的GUI数据
	/// </summary>
	public GuiData GetGUIData()
	{
		return gdata;
		
	}
}

/// <summary>
/// Handler for the level 16–20 prompt. Both answers close the QuestionGUI by id, which QuestionGUI
/// relies on for OK and cancel clicks.
/// </summary>
public class JumpToLevel15PianZhang : IGUIEvent{
	public JumpToLevel15PianZhang(){

	}
	public void ProcessOK(){
		// The prompt is closed before the chapter window opens.
		Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
		
		//打开证书关卡界面
		FubenManager.OpenChapterGUI(102);
	}
	public void ProcessCancel(){
		Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
	}
}
