/*
 * A modal numeric keypad centred on screen. Digit presses build an integer that is capped at the
 * maximum from INumPadEvent, and OK passes the value to ProcessOK and closes the pad. Init reads
 * the minimum and maximum once, so they stay fixed while the pad is open. ShowWindow turns button
 * presses into event codes: 0–9 for digits, 11 backspace, 12 Max, 13 Min, 14 OK. Action sends -1
 * for a click outside the pad, and GUIEvent handles each code. After a clamp, a limit tip replaces
 * the number for fTipsTime seconds.
 */
using UnityEngine;
public class NumberPadGUI : IGUI 
{
	private GUIResource guiRes;
	private GuiData gdata;
	
	private int currentclientbtnIndex=-1;
	
	/// <summary>
	/// Display text kept in step with iInput; it reads "0" when the value is zero.
	/// </summary>
	private string strInput="0";
	private string strTitle;
	private int iInput=0;
	private int iMaxInput;
	private int iMinInput;
	/// <summary>
	/// Set by Calculate on a clamp and cleared by Action once fTipsTime (0.5 s) has passed since
	/// fStartTime.
	/// </summary>
	private bool isShowFixTips = false;
	private string strFixTips = "输入超出限制！";
	private float fStartTime;
	private float fTipsTime = 0.5f;

	private INumPadEvent numPadEvent;
	private Rect rectCloseWindow;
	public NumberPadGUI(INumPadEvent numEvent, string title)
	{
		numPadEvent = numEvent;
		strTitle = title;
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	//初始化界面数据
	public void Init()	
	{
		gdata=new GuiData();
		gdata.isShow=false;
		gdata.id=GUIDef.GUI_NumberPadGUI;
		guiRes = new GUIResource("NumberPadGUI",true,0,0);
		gdata.width=guiRes.width;
		gdata.height=guiRes.height;
		gdata.x=(Screen.width-gdata.width)/2f;
		gdata.y=(Screen.height-gdata.height)/2f;
		// Read once here; later changes on the event object are not seen.
		iMaxInput = numPadEvent.CalculationMax();
		iMinInput = numPadEvent.CalculationMin();
		rectCloseWindow=new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
	}
	//释放界面GUI资源
	private void Free()
	{
		if(guiRes!=null)
		{
			guiRes.Free();
			guiRes=null;
		}
		gdata=null;
	}
	//打开界面
	public void Open()	
	{
		gdata.isShow=true;
	}
	
	//关闭界面
	public void Close()	
	{
		Free();
	}
	
	//动作
	public void Action()	
	{
		// The tip timer runs before the focus check, so it still expires while the pad is
		// unfocused.
		if (isShowFixTips)
		{
			if (Time.time - fStartTime >= fTipsTime)
			{
				isShowFixTips = false;
			}
		}

		if(gdata==null || !gdata.isShow || !gdata.isFocus)
			return;
		
		Vector2 pos=Control.inputManager.ScaledScreenMousePosition;
		// A left press outside the pad closes it through event -1.
		if(Control.inputManager.GetMouseButtonDown(0)&&!rectCloseWindow.Contains(pos))
		{
			GUIEvent(-1);
			return;
		}
	}
	
	//画
	public void Draw()	
	{
		if(gdata!=null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			ShowWindow(gdata.id);
			GUI.EndGroup();
		}
	}
	private void ShowWindow(int windowID)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[30],guiRes.images[30],80);
		GUI.Label(guiRes.rects[116],strTitle,CommonText.str24leftStyles[16]);
		//计算板
		Graphics.DrawTextureWithPixBorder(guiRes.rects[21],guiRes.images[21],10);
		if(isShowFixTips)
		{
			GUI.Label(guiRes.rects[12],strFixTips,CommonText.str18middleStyles[6]);
		}
		else
		{
			MyGUI.Label(guiRes.rects[12], strInput,CommonText.str22middleStyles[0],1f);
		}
		if (MyGUI.Button(guiRes.rects[1],"退格",CommonStyle.buttonStyle31))
		{
			GUIEvent(11);
		}
		GUI.DrawTexture(guiRes.rects[35],guiRes.images[35]);

		Graphics.DrawTextureWithPixBorder(guiRes.rects[19],guiRes.images[19],50);
		if (MyGUI.Button(guiRes.rects[53],"1",CommonStyle.buttonStyle13))
		{
			GUIEvent(1);			
		}
		if (MyGUI.Button(guiRes.rects[3],"2",CommonStyle.buttonStyle13))
		{
			GUIEvent(2);
		}
		if (MyGUI.Button(guiRes.rects[4],"3",CommonStyle.buttonStyle13))
		{
			GUIEvent(3);
		}
		if (MyGUI.Button(guiRes.rects[5],"4",CommonStyle.buttonStyle13))
		{
			GUIEvent(4);
		}
		if (MyGUI.Button(guiRes.rects[6],"5",CommonStyle.buttonStyle13))
		{
			GUIEvent(5);
		}
		if (MyGUI.Button(guiRes.rects[7],"6",CommonStyle.buttonStyle13))
		{
			GUIEvent(6);
		}
		if (MyGUI.Button(guiRes.rects[8],"7",CommonStyle.buttonStyle13))
		{
			GUIEvent(7);
		}
		if (MyGUI.Button(guiRes.rects[9],"8",CommonStyle.buttonStyle13))
		{
			GUIEvent(8);
		}
		if (MyGUI.Button(guiRes.rects[10],"9",CommonStyle.buttonStyle13))
		{
			GUIEvent(9);
		}
		if (MyGUI.Button(guiRes.rects[11],"0",CommonStyle.buttonStyle13))
		{
			GUIEvent(0);
		}
		if (MyGUI.Button(guiRes.rects[16],"Max",CommonStyle.buttonStyle13))
		{
			GUIEvent(12);
		}
		if (MyGUI.Button(guiRes.rects[14],"Min",CommonStyle.buttonStyle13))
		{
			GUIEvent(13);
		}
		// OK is greyed and inert while the value is 0 and the minimum is positive.
		if ( iInput == 0 && iMinInput > 0)
		{
			MyGUI.Button(guiRes.rects[61],"确定",CommonStyle.buttonGrayStyle);
		}
		else if (MyGUI.Button(guiRes.rects[61],"确定",CommonStyle.buttonStyle))
		{
			GUIEvent(14);
		}
	}
	//返回当前单击的按钮ID,确认返回buttonxxx
	public int CurrentClickButton()
	{
		return currentclientbtnIndex;
	}
	public void DrawHintBox(Rect targetposition,bool showme,HintType type)
	{
		
	}
	//获取当前界面的数据结构
	public GuiData GetGUIData()
	{
		return gdata;
	}
	//通知界面发生了事件
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType=eventType;
		// Events are dropped while the pad is unfocused or inputManager.GetState() is false; only
		// the event type is recorded.
		if(!gdata.isFocus || !Control.inputManager.GetState())
			return;
		
		//播放单击按钮音效
		Control.audioManager.PlaySound("yx_ui_dianji",0,0);
		if (eventType == -1)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
		}
		else if (eventType == 0)
		{
			Calculate(0);
		}
		else if (eventType == 1)
		{
			Calculate(1);
		}
		else if (eventType == 2)
		{
			Calculate(2);
		}
		else if (eventType == 3)
		{
			Calculate(3);
		}
		else if (eventType == 4)
		{
			Calculate(4);
		}
		else if (eventType == 5)
		{
			Calculate(5);
		}
		else if (eventType == 6)
		{
			Calculate(6);
		}
		else if (eventType == 7)
		{
			Calculate(7);
		}
		else if (eventType == 8)
		{
			Calculate(8);
		}
		else if (eventType == 9)
		{
			Calculate(9);
		}
		else if (eventType == 10)//Del
		{
			iInput = 0;
			strInput = "0";
		}
		else if (eventType == 11)//退格
		{
			// Backspace uses integer division: 123 becomes 12, then 1, then 0, which shows as "0".
			if (iInput > 0)
			{
				iInput /= 10;
				if (iInput == 0)
				{
					strInput = "0";
				}
				else
				{
					strInput = iInput.ToString();
				}
			}
		}
		else if (eventType == 12)//Max
		{
			// Max and Min set the value directly, with no clamp or tip.
			iInput = iMaxInput;
			strInput = iInput + "";
		}
		else if (eventType == 13)//Min
		{
			iInput = iMinInput;
			strInput = iInput + "";
		}
		else if (eventType == 14)//确定
		{
			// The current value goes to the caller before the pad closes.
			numPadEvent.ProcessOK(iInput);
			Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
			
		}
	}

	/// <summary>
	/// Appends a digit while the text is shorter than 9 characters. At most 999,999,999 fits in an
	/// int, so Parse cannot overflow. When the value is 0, the text is emptied first so the "0" is
	/// replaced: "0" then 5 gives "5". The clamp runs even when the digit was not appended. With
	/// max 500, "50" then 7 gives 507, which is clamped to 500 and shows the tip.
	/// </summary>
	private void Calculate(int number)
	{
		if(strInput.Length < 9)
		{
			if (iInput == 0)
			{
				strInput = string.Empty;
			}
			strInput = strInput + number;
			iInput = int.Parse(strInput);
		}
		if (iInput > iMaxInput)
		{
			iInput = iMaxInput;
			strInput = iInput + "";
			fStartTime = Time.time;
			isShowFixTips = true;
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus=ok;
	}
}
