/*
 * A fixed information panel about two mountains, gold and silver, each with a short description
 * and a "攻占按钮" button. The window is placed at the resource's ox/oy offsets. Action closes it
 * through GUIEvent 0 when the left mouse button is pressed outside its rect. The two buttons send
 * GUIEvent 1 and 2. For those events GUIEvent only records the type and plays the click sound, and
 * event 0 is the only one that closes the window.
 */
using UnityEngine;

public class HordeGoldMountainGUI : IGUI
{
	private GUIResource guiRes=null;//GUI资源包
	private GuiData gdata =null;
	
	public HordeGoldMountainGUI()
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
		gdata.id = GUIDef.GUI_HordeGoldMountainGUI;
		
		// Unlike HordeChooseGUI, this window is not centred; its position comes from guiRes.ox and
		// guiRes.oy.
		guiRes = new GUIResource("HordeGoldMountainGUI", true , -1 , -1);
		
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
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
				// Builds the window rect in screen space to match the scaled mouse position.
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
		GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
		
		GUI.DrawTexture(guiRes.rects[56], guiRes.images[56]);
		// Reuses images[56] at rects[4], and later images[37] at rects[10], to draw the same
		// decoration twice.
		GUI.DrawTexture(guiRes.rects[4], guiRes.images[56]);
		
		GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
		GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
		
		GUI.Label(guiRes.rects[81],"金山：龙渊谷底" , CommonText.str24middleStyles[5]);
		GUI.Label(guiRes.rects[7],"银山：十寒之地" , CommonText.str24middleStyles[10]);
		
		GUI.DrawTexture(guiRes.rects[37],guiRes.images[37]);
		GUI.Label(guiRes.rects[9],"简介：天空妖族的地盘，攻占难度大，" , CommonText.str16middleStyles[10]);
		GUI.DrawTexture(guiRes.rects[10],guiRes.images[37]);
		GUI.Label(guiRes.rects[11],"每天产出大量金币，较高概率产出阵营宝物。" , CommonText.str16middleStyles[10]);
		GUI.Label(guiRes.rects[12],"简介：巨熊的地盘，攻占难度中等，" , CommonText.str16middleStyles[10]);
		GUI.Label(guiRes.rects[13],"每天产出大量银币，中等概率产出阵营宝物。" , CommonText.str16middleStyles[10]);
		
		// The button at rects[8] sends event 1 and the button at rects[1] sends event 2.
		if(GUI.Button(guiRes.rects[8],"攻占按钮",CommonStyle.buttonStyle))
		{
			GUIEvent(1);
		}
		
		if(GUI.Button(guiRes.rects[1],"攻占按钮" , CommonStyle.buttonStyle))
		{
			GUIEvent(2);
		}
	}
	
	//GUI事件接口
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		// The event type is recorded before the focus and input checks, even when the click is
		// then ignored.
		if(gdata.isFocus==false || Control.inputManager.GetState()==false)
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji");
		
		if(eventType == 0)//GUI关闭
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_HordeGoldMountainGUI);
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
