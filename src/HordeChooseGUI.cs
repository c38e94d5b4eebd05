/*
 * A centred pop-up where the player picks one of two factions. Window draws the artwork, the
 * slogans and two "加入我们" buttons. One button sends GUIEvent 2 and the other GUIEvent 3, and these
 * call HandleJoinHorde with faction 2 or 1. Action closes the window through GUIEvent 0 when the
 * left mouse button is pressed outside the window rect. Close releases the resource pack and
 * gdata.
 */
using UnityEngine;

public class HordeChooseGUI : IGUI
{
	private GUIResource guiRes=null;//GUI资源包
	private GuiData gdata =null;
	
	public HordeChooseGUI()
	{
			
	}
	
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
		gdata.id = GUIDef.GUI_HordeChooseGUI;
		
		// After loading with -1,-1 the window is centred on screen. Example: a 1280 wide screen
		// and an 800 wide window give x = 240.
		guiRes = new GUIResource("HordeChooseGUI", true , -1, -1);
		
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		gdata.x = (Screen.width-gdata.width)/2f;
		gdata.y = (Screen.height-gdata.height)/2f;
	}
	//释放GUI中所有Texture
	private void Free()
	{
		if(guiRes != null){
			guiRes.Free();
			guiRes = null;
		}
		
		gdata = null;
	}
	
	//设置UI状态，打开
	public void Open()
	{
		gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou3");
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
			Vector2 scaledMousePos = Control.inputManager.ScaledScreenMousePosition;
			if(Control.inputManager.GetMouseButtonDown(0))	//左键点下
			{
				// Uses the scaled mouse position so it lines up with the screen rect built from
				// gdata.
				if(!new Rect(gdata.x, gdata.y, gdata.width, gdata.height).Contains(scaledMousePos))
				{
					GUIEvent(0);//关闭GUI界面
					return;
				}
			}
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
		// Draws the frame texture with an 80 pixel border.
		Graphics.DrawTextureWithPixBorder(guiRes.rects[44], guiRes.images[44] , 80);
		
		GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
		GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
		// Reuses images[14] at rects[46], and later images[3] at rects[4], for the matching
		// decoration on each side.
		GUI.DrawTexture(guiRes.rects[46], guiRes.images[14]);
		
		GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
		
		GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
		GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
		GUI.DrawTexture(guiRes.rects[4], guiRes.images[3]);
		GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
		
		GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);
		
		MyGUI.Label(guiRes.rects[103] , "阵营选择" , CommonText.str28middleStyles[0],1f);
		
		MyGUI.Label(guiRes.rects[8] , "我心即天心，我意胜天意！" , CommonText.str18middleStyles[4] ,1f);
		MyGUI.Label(guiRes.rects[9] , "我们飞扬刚烈，力量激情！" , CommonText.str18middleStyles[4] ,1f);
		
		MyGUI.Label(guiRes.rects[10] , "八方飞意，无人无我应天行！" , CommonText.str18middleStyles[2] ,1f);
		MyGUI.Label(guiRes.rects[11] , "我们飘逸灵动，智慧神秘！" , CommonText.str18middleStyles[2] ,1f);
		
		// The rects[28] button joins faction 2 and the rects[6] button joins faction 1.
		if(MyGUI.Button(guiRes.rects[28],"加入我们" , CommonStyle.buttonStyle))
		{
			GUIEvent(2);
		}
		
		if(MyGUI.Button(guiRes.rects[6] , "加入我们" , CommonStyle.buttonStyle))
		{
			GUIEvent(3);
		}
	}
	
	//GUI事件接口
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		// Focus and input are checked after the event type is recorded, so an ignored click still
		// updates currentGUIEventType.
		if (gdata.isFocus == false || Control.inputManager.GetState () == false) {
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji");
		
		if(eventType == 0)//GUI关闭
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_HordeChooseGUI);
		}else if(eventType == 2){//暗组
			// Sends the join request but leaves this window open; GUIEvent 0 is the only branch
			// that closes it.
			Control.hordeManager.HandleJoinHorde(true , 2, null);
		}else if(eventType == 3){//明军
			Control.hordeManager.HandleJoinHorde(true , 1, null);
		}
	}
	
	//界面是否获得焦点
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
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
