/*
 * Shows a centered dialog for creating an arena team. Init reads the creation cost from
 * AthleticsGUI.staticInfo and clears the name, and Window draws the cost line and a name field
 * capped at 12 characters. The confirm and cancel buttons send codes 2 and 1 to GUIEvent. On
 * confirm, an empty name raises a tip, a name that passes Utils.CheckAthleticsName goes to the
 * manager's create handler, and any other name raises a different tip.
 */
using System;
using UnityEngine;

public class AthleticsCreateTeamGUI:IGUI
{
	private GuiData gdata;
	private GUIResource guiRes;
	private string strName;

    /// <summary>
    /// 创建竞技场需求经济类型
    /// </summary>
	public int createNeedType;
    /// <summary>
    /// 创建竞技场需求经济量
    /// </summary>
	public int createNeedNum;
	
	
	public AthleticsCreateTeamGUI()
	{
	
	}
	
	
	
	public void Init()
	{
		gdata = new GuiData();

		gdata.isShow = false;
		gdata.id = GUIDef.GUI_AthleticsCreateTeamGUI;
		guiRes = new GUIResource("AthleticsCreateTeamGUI",true,0,0);
		gdata.width = guiRes.width;
		gdata.height =guiRes.height;
		// Centered on the screen at Init, e.g. a 1280-wide screen and a 400-wide panel give x =
		// 640 - 200 = 440.
		gdata.x = (int)(Screen.width * 0.5f - guiRes.width * 0.5f);
		gdata.y = (int)(Screen.height * 0.5f - guiRes.height * 0.5f);
		
		strName = string.Empty;
		
		// The cost is copied once here, so later changes to staticInfo do not reach an open
		// dialog; createNeedType indexes strEnumEconomicValue in Window.
		createNeedType = AthleticsGUI.staticInfo.xuQiuVType;
		createNeedNum = AthleticsGUI.staticInfo.xuQiuVCount;
		
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}


	public void Close()
	{
		Free();
	}
	
	private void Free()
	{
		gdata = null;
		if (guiRes!=null)
		{
			guiRes.Free();
			guiRes = null;
		}
	}
	


	
	public void Action()
	{
		
	}
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			gdata.OnStatus();
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			Window(gdata.id);		
			GUI.EndGroup();
		}
	}
	
	
	
	
	private void Window(int windowID)
	{
		GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
		GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
		GUI.Label(guiRes.rects[57],"创建战队", CommonText.str24middleStyles[4] );
		GUI.Label(guiRes.rects[5], string.Format("创建竞技队伍需花费{0}{1}", createNeedNum, EnumManager.strEnumEconomicValue[createNeedType]), CommonText.str20leftStyles[10] );
		
		// TextArea caps input at 12 characters, and its return value replaces strName on every
		// pass.
		strName = GUI.TextArea(guiRes.rects[47], strName,12, CommonText.str20leftStyles[10] );
		// A hint label is drawn over the field only while it is empty, and it disappears once any
		// text is entered.
		if (strName==string.Empty) 
		{
			GUI.Label(guiRes.rects[47], "请输入战队名称", CommonText.str20leftStyles[10] );
		}
		
		if(GUI.Button(guiRes.rects[3],"确定",CommonStyle.buttonStyle))//确定
		{
			GUIEvent(2);
		}
		if(GUI.Button(guiRes.rects[4],"取消",CommonStyle.buttonStyle))//取消
		{
			GUIEvent(1);
		}
	}
	
	public void GUIEvent(int eventType)//与moudle中的指令对应
	{
		
		Control.guiManager.currentGUIEventType = eventType;//此处不要删除
		
		// The click is dropped, with no sound, unless this panel has focus and the input manager's
		// state check passes.
		if(!gdata.isFocus||!Control.inputManager.GetState()) return;
		
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		if(eventType == 1)//取消
		{
			Debuger.Log("取消");
			Control.guiManager.CloseGUI(GUIDef.GUI_AthleticsCreateTeamGUI);
		}
		else if(eventType == 2)//确定
		{
			Debuger.Log("确定");
			if(strName == "请输入战队名字"||strName == string.Empty)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2,"请输入战队名字!",false));
			}
			else if(Utils.CheckAthleticsName(strName))
			{
				// This branch sends the request but does not close the dialog.
				Control.athleticsTeamManager.HandleCreateArena(true,strName);
				Debuger.Log("创建战队！");
			}
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2,"战队名称不合法,请重新输入!",false));
			}
		}
	}
	
	public void Open()
	{
		gdata.isShow = true;
	}
	public int CurrentClickButton()
	{
		return 0;
	}
	
	public void DrawHintBox(Rect targetposition,bool showme,HintType type)
	{
		
	}




	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
	
	
	
}
