/*
 * Shows a panel of VIP-restricted dungeons inside the child area of a PayActivityMainGUI. Each row
 * shows the dungeon's name and description, its remaining and total daily entries, and an enter
 * button. Init places the scroll slider in screen coordinates and asks the activity manager to
 * prepare the data. Nothing is drawn until UpdateData copies the manager's prerogativeFuBen and
 * sets drawFlag. Clicking enter stores the row in selectFuben and raises event 1, which checks the
 * player's VIP level against the row's minVip and maxVip before asking the manager to enter.
 */
using UnityEngine;
// VIP特权副本
public class PrerogativeFuBenGUI : IGUI
{
	/// <summary>
	/// Init reads pam's GuiData and SonGUIRect, so pam must be non-null until Init has run.
	/// </summary>
	public PrerogativeFuBenGUI(PayActivityMainGUI pam)
	{
		this.pam = pam;
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	private GUIResource guiRes;
	private GuiData gdata;
	public PrerogativeFuBen prerogativeFuben;
	PrerogativeFuBen.VIPFuBen selectFuben;

	SliderControl sliderControl1;
	float sliderY1;
	float sideHeight1;//左侧列表的高度
	PayActivityMainGUI pam;
	/// <summary>
	/// Draw checks this flag, so the panel stays blank until UpdateData finds non-null data on the
	/// manager.
	/// </summary>
	public bool drawFlag;
	int tempX;
	int tempY;
	public void Init()
	{
		drawFlag = false;
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_PrerogativeFuBenGUI;
		
		guiRes = new GUIResource("PrerogativeFuBenGUI",true,-1,-1);
		
		gdata.width = guiRes.width;
		gdata.height= guiRes.height;
		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		
		// The slider works in screen space, so its origin is the parent window position plus the
		// child-area offset; for example, parent x 100 and SonGUIRect.x 20 give tempX 120, and a
		// list rect at x 30 puts the slider at 150.
		tempX = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
		tempY = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
				
		sliderControl1 =new SliderControl(new Rect(guiRes.rects[1].x+tempX,guiRes.rects[1].y+tempY,guiRes.rects[1].width,guiRes.rects[1].height),Control.inputManager, pam.GetGUIData());
		
		// Only Init makes this request; prerogativeFuben is filled later, when UpdateData is
		// called.
		Control.prerogativeActivityManager.HandleInitPrerogativeFuben(true);
	}
	public void UpdateData()
	{
		if(Control.prerogativeActivityManager.prerogativeFuBen != null){
			prerogativeFuben = Control.prerogativeActivityManager.prerogativeFuBen;
			if(prerogativeFuben.vipFuBens!=null && prerogativeFuben.vipFuBens.Length>0){
				// The scroll range is rows × row height, for example 5 × 80 = 400; when the list
				// is null or empty, sideHeight1 keeps its previous value.
				sideHeight1 = prerogativeFuben.vipFuBens.Length * guiRes.rects[17].height;	
			}
			
			drawFlag = true;
		}
	}
	private void Free()
	{
		if( null != guiRes )
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		sliderControl1 = null;
		// Clearing pam also stops Draw, which requires pam to be non-null.
		pam = null;
	}
	
	public void Open()
	{
		gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0,0);
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Action()
	{
		if(null != sliderControl1 && gdata!= null && gdata.isFocus)
		{
			// SliderUpDown returns the vertical offset that Window applies to the inner list
			// group.
			sliderY1 = sliderControl1.SliderUpDown(sideHeight1,0);
		}
		
		if(prerogativeFuben != null)
		{
			// This counts down by frame time and is clamped so it never goes below zero.
			prerogativeFuben.leftTime -= Time.deltaTime;
			if(prerogativeFuben.leftTime <= 0)
			{
				prerogativeFuben.leftTime = 0;
			}
		}
	}
	
	public void Draw()
	{
		if(gdata!= null && gdata.isShow && drawFlag && pam != null)
		{
			GUI.BeginGroup(pam.SonGUIRect);
			Window();
			GUI.EndGroup();
			
			if(null != sliderControl1)
			{
				// It is drawn after the group has ended, so the SonGUIRect offset and clip do not
				// apply to it.
				sliderControl1.DrawFlashingArrow(false);
			}
		}
	}
	
	void Window()
	{
		//横条背景
		Graphics.DrawTextureWithPixBorder(guiRes.rects[18],guiRes.images[18], 10);
		
		//绘制大矩形框		
		GUI.DrawTexture(guiRes.rects[21],guiRes.images[21]);
		
		GUI.DrawTexture(guiRes.rects[22],guiRes.images[22]);
		// 下部的背景
		Graphics.DrawTextureWithPixBorder(guiRes.rects[6],guiRes.images[18], 10);
		// 活动描述与时间
		MyGUI.Label(guiRes.rects[12],"活动时间：",CommonText.str20leftStyles[10]);
		MyGUI.Label(guiRes.rects[20],"活动说明：",CommonText.str20leftStyles[10]);
		if(prerogativeFuben != null){
			// 剩余时间
			MyGUI.Label(guiRes.rects[4],prerogativeFuben.activityTime,CommonText.str20leftStyles[11]);
			// 活动描述
			MyGUI.Label(guiRes.rects[7], prerogativeFuben.activityDes, CommonText.str20leftStyles[10]);
			
			if(prerogativeFuben.vipFuBens != null && prerogativeFuben.vipFuBens.Length>0)
			{
				GUI.BeginGroup(guiRes.rects[1]);
				// The outer group clips to the list area, and the inner group is shifted by the
				// slider offset and sized to the full content height.
				GUI.BeginGroup(new Rect(0,sliderY1,guiRes.rects[1].width,sideHeight1));
				for(int i=0;i<prerogativeFuben.vipFuBens.Length;i++){
					float x = -guiRes.rects[1].x;
					// Row templates are in window coordinates, so subtracting the list origin
					// makes them list-local; for example, with a list at y 100, a template at y
					// 110 and row height 80, row 2 lands at 110 - 100 + 160 = 170.
					float y = -guiRes.rects[1].y + i*guiRes.rects[17].height;
						
						MyGUI.Label(new Rect(guiRes.rects[8].x + x, guiRes.rects[8].y + y, guiRes.rects[8].width, guiRes.rects[8].height),prerogativeFuben.vipFuBens[i].fubenName + prerogativeFuben.vipFuBens[i].des, CommonText.str22leftStyles[11]);
						GUI.Label(new Rect(guiRes.rects[13].x + x, guiRes.rects[13].y + y, guiRes.rects[13].width, guiRes.rects[13].height), "每天剩余次数：", CommonText.str22leftStyles[10]);
						// This is rich text: the remaining count is in the entry's leftColor, and
						// "/total" is in strTextColors[9].
						GUI.Label(new Rect(guiRes.rects[39].x + x, guiRes.rects[39].y + y, guiRes.rects[39].width, guiRes.rects[39].height),string.Format("<color={0}>{1}</color><color={2}>/{3}</color>",prerogativeFuben.vipFuBens[i].leftColor,prerogativeFuben.vipFuBens[i].LeftCount,
							CommonText.strTextColors[9],prerogativeFuben.vipFuBens[i].totalCount), CommonText.str22leftStyles[0]);
						if(prerogativeFuben.vipFuBens[i].LeftCount > 0){
							// The button press alone is not enough: sliderControl1.IsClick must
							// also be true before the row is selected.
							if( MyGUI.Button(new Rect(guiRes.rects[2].x + x,guiRes.rects[2].y + y,guiRes.rects[2].width,guiRes.rects[2].height),"进入", CommonStyle.buttonStyle35)
								&& sliderControl1.IsClick)
							{
								//打开副本
								selectFuben = prerogativeFuben.vipFuBens[i];
								GUIEvent(1);
							}
						}else{							
							// With no entries left, the button is drawn grey and its click result
							// is ignored.
							MyGUI.Button(new Rect(guiRes.rects[2].x + x,guiRes.rects[2].y + y,guiRes.rects[2].width,guiRes.rects[2].height),"进入", CommonStyle.buttonGrayStyle);
						}
					
				}
				GUI.EndGroup();
				GUI.EndGroup();
			}
		}
	}
	
	public void GUIEvent(int eventType)
	{
		// The event type is recorded even when focus or input state makes the handler return
		// early.
		Control.guiManager.currentGUIEventType = eventType;
		if(gdata.isFocus == false || !Control.inputManager.GetState())
			return;
		
		Control.audioManager.PlaySound("yx_ui_dianji",0,0);
		if(eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_PrerogativeFuBenGUI);
		}
		else if(eventType == 1)
		{
			// The allowed range is inclusive: with minVip 3 and maxVip 6, level 2 gets the
			// recharge question, level 7 gets a tip, and levels 3 to 6 send the enter request with
			// the dungeon id.
			if(VIPManager.iPlayerVIPLevel < selectFuben.minVip)
			{
				//跳转弹出提升VIP界面
				LoginPrerogativeFubenQuestion gu = new LoginPrerogativeFubenQuestion();
                QuestionGUI tg = new QuestionGUI(string.Format("对不起，您VIP等级不足，无法进入该副本 [等级要求（V{0}）]\n\n是否马上充值提升VIP？", selectFuben.minVip), gu, true, -1, true);
				Control.guiManager.OpenGUI(tg);

			}else if(VIPManager.iPlayerVIPLevel > selectFuben.maxVip)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2,"VIP等级高于限制等级",CommonText.textColors[7],false));
			}
			else
			{
				Control.prerogativeActivityManager.HandleLoginPrerogativeFuben(true, selectFuben.id);
			}
		}
	}
	
	/// <summary>
	/// Free nulls gdata and sliderControl1, so this must only be called between Init and Close.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;		
		sliderControl1.SetFoucs(ok);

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


/// <summary>
/// On OK, this closes the dungeon panel by id, starts recharge, then calls the parameterless
/// CloseGUI; on Cancel, it calls only the parameterless CloseGUI.
/// </summary>
public class LoginPrerogativeFubenQuestion : IGUIEvent
{
	public  void ProcessOK()
	{
		//打开玩家充值界面
		Control.guiManager.CloseGUI(GUIDef.GUI_PrerogativeFuBenGUI);
		Control.playerManager.HandleRecharge();
		Control.guiManager.CloseGUI();
	}

	public  void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}
