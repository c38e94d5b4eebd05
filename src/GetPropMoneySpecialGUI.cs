/*
 * Shows a short reward popup for an item or an amount of currency, with a rotating glow, a pulsing
 * backdrop and the icon with its name and count. Open starts a timer and plays a sound, Action
 * drives the pulse and closes the popup after fShowTiem seconds or on a click outside it, and
 * Close frees the layout.
 */
using UnityEngine;

public class GetPropMoneySpecialGUI : IGUI
{
	private GUIResource 	guiRes;
	private GuiData  		gdata;
	private Rect			rectCloseWindow;
	private Props			curShowProps;			//当前获得的道具
	private int				iCurMoneyType;			//当前获得的货币类型
	private int				iGetNum;				//当前获得的数量
	private float			fOpenWindowTime;		//打开窗口的时间，用于显示的时间
	private float			fShowTiem = 2;			//当前窗口打开，进行显示的时间
	private float			fMaxScale = 1.3f;		//图片放大的最大值
	private float			fMinScale = 1f;			//图片放大的最小值
	private bool			isScaleBigest = false;	//是否图片以及达到最大值
	private bool			isScaleMinest = false;	//是否图片以及达到最小值
	private float			fCurScale = 1;			//每帧计算出的大小值
	
	
	public GetPropMoneySpecialGUI(int iMoneyType,int iNum)
	{
		// Currency reward: curShowProps is null, so ShowWindow picks the icon and name from
		// iMoneyType.
		iCurMoneyType = iMoneyType;
		iGetNum = iNum;
		curShowProps = null;
	}
	
	public GetPropMoneySpecialGUI(Props p)
	{
		// Item reward: the count comes from the item's stack, and the currency type is ignored
		// because ShowWindow checks the item first.
		iCurMoneyType = 0;
		curShowProps = p;
		iGetNum = p.iCurStack;
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_GetPropMoneySpecialGUI;
		
		guiRes = new GUIResource("GetPropMoneySpecialGUI",true,-1,-1);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// Centred on screen; rectCloseWindow keeps the same rect in screen coordinates for the
		// outside-click test.
		gdata.x = (Screen.width - gdata.width)/2;
		gdata.y = (Screen.height - gdata.height)/2;
		
		rectCloseWindow = new Rect(gdata.x,gdata.y,gdata.width,gdata.height);
	}
	
	private void Free()
	{
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
	}
	
	public void Open()
	{
		gdata.isShow = true;
		fOpenWindowTime = Time.time;
		Control.audioManager.PlaySound("yx_ui_shengji_cw",0,0); 
	}

	public void Close()
	{
		Free();
	}

	public void Action()
	{
		// One pulse: scale grows by 1 per second from 1 to 1.3, taking about 0.3 s, then shrinks
		// back to 1, where it is clamped and stays because both flags remain true.
		if(!isScaleBigest)
		{
			fCurScale += Time.deltaTime;
		}
		else if(!isScaleMinest)
		{
			fCurScale -= Time.deltaTime;
		}
		//最大值时切换放大为缩小
		if(fCurScale >= fMaxScale)
		{
			isScaleBigest = true;
		}
		//最小值时切换缩小为放大
		if(fCurScale <= fMinScale)
		{
			isScaleMinest = true;
			fCurScale = fMinScale;
		}
		
		//当窗口打开以后，时间到了将窗口关闭掉
		if(Time.time - fOpenWindowTime >= fShowTiem)
		{
			fOpenWindowTime = Time.time;
			GUIEvent(0);
			return;
		}
		Vector2 distVector = Control.inputManager.ScaledScreenMousePosition;
		//鼠标点击,鼠标在空白位置点击
		if(Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(distVector))
		{
			GUIEvent(0);
			return;
		}
		
	}
	
	public void Draw()
	{
		if(gdata != null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			ShowWindow(gdata.id);
			GUI.EndGroup();
		}
	}
	
	private void ShowWindow (int windowID) 
	{
		// The glow's angle grows by 100 per second.
		float iRotate = Time.time*100;
		//光
		Graphics.DrawRotateTexture(guiRes.rects[14],iRotate,guiRes.images[14]);
		//背景框
		GUI.DrawTexture(guiRes.rects[2],guiRes.images[2]);
		//变大变小
		Graphics.DrawScaleTexture(guiRes.rects[3],new Vector2(fCurScale,fCurScale),guiRes.images[3]);
		
		//如果显示是道具
		if(curShowProps != null)
		{
			GUI.DrawTexture(guiRes.rects[4],CommonTexture2.PropsColorBGSquare[curShowProps.iQuality]);
			// A missing icon is loaded on the frame it is found missing and drawn from the next
			// frame on.
			if(curShowProps.texPicture == null)
			{
				curShowProps.texPicture = Resource.GetIcon(curShowProps.strPictureName,1,1,false,false);
			}
			else 
			{
				GUI.DrawTexture(guiRes.rects[4],curShowProps.texPicture);
			}
			MyGUI.Label(guiRes.rects[9],curShowProps.strName+"x"+curShowProps.iCurStack,CommonText.str24middleStyles[curShowProps.iQuality]);
		}
		//如果出现获得的是金钱
		else if(iCurMoneyType >= 0 && iCurMoneyType < CommonTexture2.EconomicIcon.Length)
		{
			GUI.DrawTexture(guiRes.rects[4],CommonTexture2.PropsColorBGSquare[(int)EnumColor.White]);
			GUI.DrawTexture(guiRes.rects[4],CommonTexture2.EconomicIcon[iCurMoneyType]);
			MyGUI.Label(guiRes.rects[9],EnumManager.strEnumEconomicValue[iCurMoneyType]+"x"+iGetNum,CommonText.str24middleStyles[0]);
		}
		
		// The animated frame over the icon advances its frame index at 80 per second.
		Graphics.DrawFrameTexture(guiRes.rects[4],CommonTexture2.frameTex,8,8,(int)(Time.time*80),Graphics.addtiveTextureMaterial);
	}

	public int CurrentClickButton()
	{
		return EnumEventType.NONE;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type) {}
	
	public GuiData GetGUIData()
	{
		return gdata;
	}

	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		// Closes only when the popup has focus and the input manager's state allows it.
		if(gdata.isFocus && Control.inputManager.GetState ())
		{
			if(eventType == EnumEventType.CLOSE_WINDOW)
			{
				Control.guiManager.CloseGUI(GUIDef.GUI_GetPropMoneySpecialGUI);
			}
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
}
