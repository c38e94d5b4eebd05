/*
 * The main faction window, which hosts three tabbed child windows (welfare, activity and overview)
 * inside the area given by SonGUIRect. The committed tab index iStoreSelectTitle decides which
 * child gets Action and Draw each frame. A tab click changes iSelectTitle, and the difference
 * triggers GUIEvent 1, which commits the new tab and creates its child if needed. A child, once
 * created, lives until Close frees all of them, and focus changes go to every child that exists.
 * Init must finish before any child is built, because children read this window's GetGUIData and
 * SonGUIRect.
 */
using UnityEngine;

public class HordeMainGUI : IGUI
{
	private GUIResource guiRes=null;//GUI资源包
	private GuiData gdata =null;
	
	/// <summary>
	/// iSelectTitle is what SelectionGrid returns this frame. iStoreSelectTitle is the committed
	/// tab that drives the children. They differ only until GUIEvent 1 copies one into the other.
	/// </summary>
	private int iSelectTitle = 0;//当前选择选项
	private int iStoreSelectTitle = 0;//已选中选项

	//标题名称列表
	string[] strTitles = new string[]{"福\n利", "活\n动", "总\n览"};
	
	//子界面
	public HordeWelfareGUI hordeWelfareGUI = null;
	public HordeActivityGUI hordeActivityGUI = null;
	public HordeOverViewGUI hordeOverViewGUI = null;
	
	/// <summary>
	/// Sets the starting tab: 0 welfare, 1 activity, 2 overview. Any other value opens no child.
	/// </summary>
	public HordeMainGUI(int iOpenSonGUI = 0)
	{
		iSelectTitle = iOpenSonGUI;
		iStoreSelectTitle = iOpenSonGUI;
	}
		
	//////////////////// 子界面
	//打开子GUI
	public void OpenSonGUI(int iIndex)
	{
		// A child is built only the first time its tab is chosen. Returning to a tab reuses the
		// existing child and its state.
		switch(iIndex)
		{
		case 0://福利
		{
			if(hordeWelfareGUI == null)
			{
				hordeWelfareGUI = new HordeWelfareGUI(this);
				hordeWelfareGUI.Init();
				hordeWelfareGUI.Open();
				hordeWelfareGUI.SetFoucs(true);
			}
		}
		break;
		case 1://活动
		{
			if(hordeActivityGUI == null)
			{
				hordeActivityGUI = new HordeActivityGUI(this);
				hordeActivityGUI.Init();
				hordeActivityGUI.Open();
				hordeActivityGUI.SetFoucs(true);
			}
		}
		break;
		case 2://总览
		{
			if(hordeOverViewGUI == null)
			{
				hordeOverViewGUI = new HordeOverViewGUI(this);
				hordeOverViewGUI.Init();
				hordeOverViewGUI.Open();
				hordeOverViewGUI.SetFoucs(true);
			}
		}
		break;
		}
	}
	
	/// <summary>
	/// These three methods always build a new child and store it in the field, even when one
	/// already exists.
	/// </summary>
	public void OpenHordeWelfareGUI()
	{
		hordeWelfareGUI = new HordeWelfareGUI(this);
		hordeWelfareGUI.Init();
		hordeWelfareGUI.Open();
		hordeWelfareGUI.SetFoucs(true);
	}
	
	public void OpenHordeActivityGUI()
	{
		hordeActivityGUI = new HordeActivityGUI(this);
		hordeActivityGUI.Init();
		hordeActivityGUI.Open();
		hordeActivityGUI.SetFoucs(true);
	}
	
	public void OpenHordeOverViewGUI()
	{
		hordeOverViewGUI = new HordeOverViewGUI(this);
		hordeOverViewGUI.Init();
		hordeOverViewGUI.Open();
		hordeOverViewGUI.SetFoucs(true);
	}
	
	//释放子GUI
	private void FreeSonGUI()
	{
		if(hordeWelfareGUI != null)
		{
			hordeWelfareGUI.Close();
			hordeWelfareGUI = null;
		}
		
		if(hordeActivityGUI != null)
		{
			hordeActivityGUI.Close();
			hordeActivityGUI = null;
		}
		
		if(hordeOverViewGUI != null)
		{
			hordeOverViewGUI.Close();
			hordeOverViewGUI = null;
		}
	}
	
	//执行子GUI的action
	private void ActionSonGUI(int index)
	{
		// Only the committed tab's child runs. Hidden children are not updated but keep their
		// state.
		switch(index)
		{
		case 0://福利界面
			if(hordeWelfareGUI != null)
			{
				hordeWelfareGUI.Action();
			}
			break;
		case 1://活动
			if(hordeActivityGUI != null)
			{
				hordeActivityGUI.Action();
			}
			break;
		case 2://总览
			if(hordeOverViewGUI != null)
			{
				hordeOverViewGUI.Action();
			}
			break;
		}
	}
	
	//执行子GUI的draw
	private void DrawSonGUI(int index)
	{
		switch(index)
		{
		case 0://福利界面
			if(hordeWelfareGUI != null)
			{
				hordeWelfareGUI.Draw();
			}
			break;
		case 1://活动
			if(hordeActivityGUI != null)
			{
				hordeActivityGUI.Draw();
			}
			break;
		case 2://总览
			if(hordeOverViewGUI != null)
			{
				hordeOverViewGUI.Draw();
			}
			break;
		}
	}

	//设置子GUI的foucs
	private void SetSonGUIFoucs(bool ok)
	{
		if(hordeWelfareGUI != null)
		{
			hordeWelfareGUI.SetFoucs(ok);
		}
		
		if(hordeActivityGUI != null)
		{
			hordeActivityGUI.SetFoucs(ok);
		}
		
		if(hordeOverViewGUI != null)
		{
			hordeOverViewGUI.SetFoucs(ok);
		}
	}
	
	//获取SonGUI位置
	public Rect SonGUIRect{
		// The child area rect. Children are drawn inside a group at this rect, and
		// HordeActivityGUI adds it to the window position to get screen coordinates.
		get{
			return guiRes.rects[36];
		}
	}
	///////////// 子界面 结束
	
	//设置GUI资源列表
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	//初始化 ID
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_HordeMainGUI;
		
		guiRes = new GUIResource("HordeMainGUI", true , -1 , -1);
		
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		gdata.x = (Screen.width-gdata.width)/2f;
		gdata.y = (Screen.height-gdata.height)/2f;
		
		// Opens the starting tab only now, after gdata and guiRes exist, because the child's Init
		// reads both.
		OpenSonGUI(iStoreSelectTitle);
	}
	//释放GUI中所有Texture
	private void Free()
	{
		if(guiRes != null){
			guiRes.Free();
			guiRes = null;
		}
		
		gdata = null;
		//释放子界面
		FreeSonGUI();
	}
	
	//设置UI状态，打开
	public void Open()
	{
		gdata.isShow = true;
	}
	
	//设置UI状态，关闭
	public void Close()
	{
		Free();
	}
	
	//执行，每一帧
	public void Action()
	{
		if(gdata != null && gdata.isShow==true && gdata.isFocus==true)
		{
			//执行SonGUI的Action
			ActionSonGUI(iStoreSelectTitle);
		}
	}
	
	//绘画，每一帧
	public void Draw()
	{
		if(gdata != null && gdata.isShow==true)
		{
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			
			Window(gdata.id);
			
			GUI.EndGroup(); 
		}
	}
	
	//窗体界面
	void Window(int id)
	{
		GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);
		MyGUI.Label(guiRes.rects[30] , "阵营" , CommonText.str30middleStyles[4], 1f);
		
		if(GUI.Button(guiRes.rects[2], string.Empty , CommonStyle.returnButtonStyle))
		{
			// Returns straight away so nothing else is drawn this frame after a close is
			// requested.
			GUIEvent(0);
			return;
		}
		
		GUI.BeginGroup(guiRes.rects[36]);
		DrawSonGUI(iStoreSelectTitle);
		GUI.EndGroup();
		
		// The tabs are disabled while the window has no focus or input is off. The earlier
		// GUI.enabled value is restored afterwards so later controls are not affected.
		bool isEnable = GUI.enabled;
		if(gdata != null)
		{
			GUI.enabled = isEnable && gdata.isFocus && Control.inputManager.GetState();
		}
		iSelectTitle = GUI.SelectionGrid(guiRes.rects[16], iSelectTitle, strTitles, 1, CommonStyle.buttonStyle3);
		GUI.enabled = isEnable;
		if(iSelectTitle != iStoreSelectTitle)	//tab标签改变
		{
			GUIEvent(1);
		}
	}
	
	//GUI事件接口
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if(gdata.isFocus==false || Control.inputManager.GetState()==false)
		{
			return;
		}
		
		if(eventType == 0)//GUI关闭
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_HordeMainGUI);
		}
		else if(eventType == 1)//标签改变
		{
			//播放声音文件
			Control.audioManager.PlaySound("yx_ui_tabqiehuan");
			// Commits the new tab; from now on Action and Draw go to this child.
			iStoreSelectTitle = iSelectTitle;
			OpenSonGUI(iStoreSelectTitle);
		}
	}
	
	//界面是否获得焦点
	public void SetFoucs(bool ok)
	{
		// Focus goes to every child that exists, not only the visible one.
		gdata.isFocus = ok;
		
		//设置子界面焦点变化
		SetSonGUIFoucs(ok);
	}
	
	//Tips询问
	public int CurrentClickButton()
	{
		return 0;
	}
	
	//绘制新手引导提示框
	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
		return;
	}
	
	//获取GUIdata
	public GuiData GetGUIData()
	{
		return gdata;
	}
	
}
