/*
 * Shows the details of one checkpoint in a single shared window. Instance stores the wanted
 * checkpoint id in a static field, and Init reads it to build the layout, fetch the checkpoint
 * from FubenManager and load its icons. SetCheckpointData can supply the data later, but only for
 * the same id. Draw shows the attributes, completion conditions with stars, remaining attempts and
 * rewards, paging the random rewards three at a time. Every button goes through GUIEvent, which
 * checks the event filter, focus, input state and guide manager before it enters, forms a team,
 * mops up, offers to buy attempts, pages or shows a reward. Close frees the resources and icons
 * and clears the singleton, so the next Instance call builds a fresh object.
 */
using UnityEngine;


public class FubenInfoGUI : IGUI
{
	GuiData guiData=null;
	GUIResource guiRes=null;
	
	
	/// <summary>
	/// Three fixed slots for the random rewards that are shown at one time.
	/// </summary>
	private Rect[] awardRects=null;
	/// <summary>
	/// Index of the first random reward shown. GUIEvent moves it in steps of 3.
	/// </summary>
	private int iStartAwardIndex=0;
	
	/// <summary>
	/// The shared instance. Close clears it, so paging state does not carry over to the next
	/// opening.
	/// </summary>
	private static FubenInfoGUI chooseFubenGUI=null;
	
	CheckpointData checkpoint=null;
	
	Rect outRect;
	
	/// <summary>
	/// Static, so it keeps the last id passed to Instance, even across Close.
	/// </summary>
	private static int iCheckpointId=-1;
	
	/// <summary>
	/// Set just before AwardIconClick is raised, so that GUIEvent knows which reward to show.
	/// </summary>
	private Reward clickAward=null;

	private Rect[] completeNeedNameRect=null;
	private Rect[] completeNeedStarRect=null;
	private FubenInfoGUI(){}
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	

	/// <summary>
	/// Overwrites the stored id on every call, even when the instance already exists. Call this
	/// before Init, because Init reads the id.
	/// </summary>
	public static FubenInfoGUI Instance(int checkpoint)
	{
		if(chooseFubenGUI==null)
		{
			chooseFubenGUI=new FubenInfoGUI();
		}
		iCheckpointId=checkpoint;
		return chooseFubenGUI;
	}
	
	public void Init()
	{

		//初始化数据
		guiData=new GuiData();
		guiData.isShow=false;
		guiData.id=GUIDef.GUI_FubenInfoGUI;
		guiData.isSingleUI=true;
		
		//初始化图片资源
		guiRes=new GUIResource("FubenInfoGUI", true, -1, -1);

		guiData.x=(int)guiRes.ox;
		guiData.y=(int)guiRes.oy;
		guiData.width=guiRes.width;
		guiData.height = guiRes.height;
		
		awardRects=new Rect[3];
		// Each slot copies rect 25 and shifts its x by i times the gap from rect 25 to rect 27.
		// For example, x values of 100 and 180 give slots at 100, 180 and 260.
		for(int i=0;i<3;i++)
		{
			awardRects[i]=guiRes.rects[25];
			awardRects[i].x=guiRes.rects[25].x+(guiRes.rects[27].x-guiRes.rects[25].x)*i;
		}
		
		completeNeedNameRect=new Rect[3];
		completeNeedNameRect[0]=guiRes.rects[14];
		completeNeedNameRect[1]=guiRes.rects[15];
		completeNeedNameRect[2]=guiRes.rects[16];
		
		completeNeedStarRect=new Rect[3];
		completeNeedStarRect[0]=guiRes.rects[36];
		completeNeedStarRect[1]=guiRes.rects[17];
		completeNeedStarRect[2]=guiRes.rects[18];
		
		// Can be null when FubenManager has no data yet. Draw then shows a disabled layout until
		// SetCheckpointData supplies the data.
		checkpoint = FubenManager.GetCheckpoint (iCheckpointId);
		if (checkpoint != null)
			LoadIcon ();
		
		// Moves rect 4 from group coordinates into screen coordinates, so Action can test the
		// screen mouse position against it.
		outRect=guiRes.rects[4];
		outRect.x+=guiData.x;
		outRect.y+=guiData.y;
	}

	public void Open()
	{
		guiData.isShow=true;
	}
	
	/// <summary>
	/// Frees the icons by the same name strings that LoadIcon used. This runs only when checkpoint
	/// data arrived.
	/// </summary>
	public void Close()
	{
		guiData.isShow=false;
		chooseFubenGUI=null;
		guiData=null;
		guiRes.Free();
		if(checkpoint!=null)
			FreeIcon ();

	}

	/// <summary>
	/// Stores 60x60 textures on the checkpoint and reward objects themselves. Null reward entries
	/// are skipped, both here and in FreeIcon.
	/// </summary>
	void LoadIcon()
	{
		checkpoint.fubenIcon= Resource.GetIcon(checkpoint.strFubenIcon,60,60,false, false);
		if(checkpoint.firstFinishAward != null)
		{
			foreach(Reward reward in checkpoint.firstFinishAward)
			{
				if(reward==null)continue;
				reward.texIcon=Resource.GetIcon(reward.strIcon,60,60, false, false);
			}
		}
		if(checkpoint.finishAward !=null)
		{
			foreach(Reward reward in checkpoint.finishAward)
			{
				if(reward==null)continue;
				reward.texIcon=Resource.GetIcon(reward.strIcon,60,60, false, false);
			}
		}
	}
	
	void FreeIcon()
	{
		Resource.FreeIcon(checkpoint.strFubenIcon);
		if(checkpoint.firstFinishAward != null)
		{
			foreach(Reward reward in checkpoint.firstFinishAward)
			{
				if(reward==null)continue;
				Resource.FreeIcon(reward.strIcon);
			}
		}
		if(checkpoint.finishAward !=null)
		{
			foreach(Reward reward in checkpoint.finishAward)
			{
				if(reward==null)continue;
				Resource.FreeIcon(reward.strIcon);
			}
		}
	}
	
	/// <summary>
	/// Ignores null data and data for any checkpoint other than the one set through Instance.
	/// </summary>
	public void SetCheckpointData(CheckpointData data)
	{
		if (data == null || data.iCheckPointId != iCheckpointId)
			return;

		checkpoint = data;
		LoadIcon ();
	}
	
	public void Action()
	{
		// A null guiData returns here, so the outside-click check does not run after Close.
		if(guiData==null || !guiData.isFocus)
			return;
	
	
		//关闭整个界面
		if(Control.inputManager.GetMouseButtonDown(0))
		{
			Vector2 screenPoint=Control.inputManager.ScaledScreenMousePosition;
			if(!outRect.Contains(screenPoint))
			{
				GUIEvent((int)EFubenEvent.EFubenEvent_Close);
				
			}
		}
	}
	
	public void Draw()
	{
		if(guiData != null && guiData.isShow)
		{
			GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width,guiData.height));
			Window(guiData.id);	
			GUI.EndGroup();
		}
		
		
	}
	void Window(int windowId)
	{
		// Saves the enabled state, which is restored at the end of a full draw.
		bool prevEnable = GUI.enabled;
		GUI.DrawTexture(guiRes.rects[4],guiRes.images[4]);
		
		GUI.DrawTexture(guiRes.rects[5],guiRes.images[5]);
		//进度条
		Graphics.DrawTextureWithPixBorder(guiRes.rects[6],guiRes.images[6],10);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[7],guiRes.images[7],10);
		// 大物品格子
		GUI.DrawTexture(guiRes.rects[8],guiRes.images[8]);

		GUI.DrawTexture(guiRes.rects[9],guiRes.images[8]);
		//标题
		GUI.Label(guiRes.rects[35],"随机奖励",CommonText.str24middleStyles[10]);
		GUI.Label(guiRes.rects[55],"首通奖励",CommonText.str24middleStyles[0]);
		//属性
		GUI.Label(guiRes.rects[31],"推荐战力：",CommonText.str20leftStyles[14]);
		GUI.Label(guiRes.rects[32],"副本难度：",CommonText.str20leftStyles[14]);
		GUI.Label(guiRes.rects[33],"限定时间：",CommonText.str20leftStyles[14]);
		GUI.Label(guiRes.rects[34],"通关条件：",CommonText.str20leftStyles[14]);
		
		GUI.Label(guiRes.rects[56],"消耗体力：",CommonText.str20leftStyles[14]);
		GUI.Label(guiRes.rects[3],"进入次数：",CommonText.str20leftStyles[14]);
		
		// Without data, the paging buttons are drawn disabled and the enter and mop-up buttons are
		// drawn gray with their results ignored, so clicks do nothing.
		if(checkpoint==null)
		{
			GUI.enabled=false;
			GUI.Button(guiRes.rects[20],string.Empty,CommonStyle.leftPageBtnSmallStyle);
			GUI.Button(guiRes.rects[10],string.Empty,CommonStyle.rightPageBtnSmallStyle);
			GUI.enabled = true;
			GUI.Label(guiRes.rects[3],"进入次数：",CommonText.str20leftStyles[14]);
			GUI.Button(guiRes.rects[12],"进入副本",CommonStyle.buttonGrayStyle);
			GUI.Button(guiRes.rects[11],"扫 荡",CommonStyle.buttonGrayStyle);
			return;
		}
		
		
		
		if(checkpoint.fubenIcon)
			GUI.DrawTexture(guiRes.rects[6],checkpoint.fubenIcon);
		
		if(checkpoint.listCompleteNeed != null && checkpoint.listCompleteNeed.Count>0)
		{
			
			for(int i=0;i<checkpoint.listCompleteNeed.Count;i++)
			{
				// Only three conditions have name and star slots, so entries past the third, and
				// null entries, are skipped.
				if(checkpoint.listCompleteNeed[i] == null || i >= completeNeedNameRect.Length)continue;
				
				MyGUI.Label(completeNeedNameRect[i],checkpoint.listCompleteNeed[i].strComplete,CommonText.str16rightStyles[0]);
				
				// Star j sits at the slot's x plus j widths; for example, a width of 20 and 3
				// stars give offsets 0, 20 and 40.
				for(int j=0;j<checkpoint.listCompleteNeed[i].iStar;j++)
				{
					Rect rect = new Rect(completeNeedStarRect[i].x+j *completeNeedStarRect[i].width,completeNeedStarRect[i].y,completeNeedStarRect[i].width,completeNeedStarRect[i].height);
					GUI.DrawTexture(rect,guiRes.images[36]);
				}
				
				
			}
		}
		
		//显示剩余次数
		
		if(checkpoint.iSurpTime < 0)
		{
			GUI.Label(guiRes.rects[13],"无限制",CommonText.str20leftStyles[0]);
		}
		else
		{
			GUI.Label(guiRes.rects[13],checkpoint.iSurpTime.ToString(),CommonText.str20leftStyles[10]);
		}
		
		
		MyGUI.Label(guiRes.rects[45],checkpoint.strName,CommonText.str30middleStyles[0]);
	
	
		GUI.Label(guiRes.rects[37],checkpoint.iFighting.ToString(),CommonText.str20leftStyles[10]);
		GUI.Label(guiRes.rects[38],checkpoint.strDifficult,CommonText.str20leftStyles[10]);
		GUI.Label(guiRes.rects[39],checkpoint.iSpentTili.ToString(),CommonText.str20leftStyles[10]);
		GUI.Label(guiRes.rects[40],checkpoint.strLimitTime,CommonText.str20leftStyles[10]);
		GUI.Label(guiRes.rects[41],checkpoint.strFinish,CommonText.str20leftStyles[10]);
		MyGUI.Label(guiRes.rects[48],checkpoint.strDes,CommonText.str20leftStyles[9]);
		

		DrawAward(checkpoint.firstFinishAward,checkpoint.finishAward);
		
		if(MyGUI.Button(guiRes.rects[12],"进入副本",CommonStyle.buttonStyle))
		{
			GUIEvent((int)EFubenEvent.EFubenEvent_Enter);
		}
		
		// Rect 11 holds one button: team when the checkpoint allows teams, a gray team button in a
		// team zone, and otherwise mop-up, which is enabled only when iAppraisal reaches
		// iMopUpApp.
		if(checkpoint.isCanTeam)
		{
			if(MyGUI.Button(guiRes.rects[11],"组    队",CommonStyle.buttonStyle21))
			{
				GUIEvent((int)EFubenEvent.EFubenEvent_Team);
			}
		}else if(checkpoint.isTeamZone)
		{
			MyGUI.Button(guiRes.rects[11],"组    队",CommonStyle.buttonGrayStyle);
		}
		else
		{
			if(checkpoint.iAppraisal >=checkpoint.iMopUpApp)
			{
				if(MyGUI.Button(guiRes.rects[11],"扫 荡",CommonStyle.buttonStyle21))
				{
					GUIEvent((int)EFubenEvent.EFubenEvent_MopUp);
				}
			}else
			{
				MyGUI.Button(guiRes.rects[11],"扫 荡",CommonStyle.buttonGrayStyle);
			}
		}
		
		GUI.enabled = prevEnable;
	}
	


	void DrawAward(Reward[] firstAward,Reward[] finishAward)
	{
		// Only the first first-clear reward is shown. Rect 1 is overlaid once the checkpoint has
		// been cleared (iAppraisal > 0), and an invisible button over the same rect makes the
		// reward clickable.
		if(firstAward!= null && firstAward.Length>0)
		{
			//首通奖励
			Graphics.DrawRewardInfo(guiRes.rects[24],firstAward[0],false);
			
			//首次已通关
			if(checkpoint.iAppraisal >0)
			{
				GUI.DrawTexture(guiRes.rects[1],guiRes.images[1]);
			}
			
			if(GUI.Button(guiRes.rects[24],string.Empty,GUIStyle.none))
			{
				clickAward=firstAward[0];
				GUIEvent((int)EFubenEvent.EFubenEvent_AwardIconClick);
			}
			
		}else
		{
			GUI.DrawTexture(guiRes.rects[24],guiRes.images[25]);
		}
		
	
	
		
		//随机奖励
		if(finishAward != null && finishAward.Length>0)
		{
			//当前显示出来的奖励最后一个序列
			int j=0;
			// Shows at most three rewards starting at iStartAwardIndex. With 7 rewards and a start
			// of 3, it shows indices 3 to 5, and both the left (3 >= 3) and right (6 < 7) buttons
			// appear. Paging right to 6 shows only index 6 and hides the right button.
			for(int i=iStartAwardIndex;i<finishAward.Length;i++)
			{
				//设置当前显示最后奖励的序号
				if(j>=3)
				{
					break;
				}
				
				//显示奖励物品
				Graphics.DrawRewardInfo(awardRects[j],finishAward[i],false);
		
				//点击获取奖励
				if(GUI.Button(awardRects[j],string.Empty,GUIStyle.none))
				{
					clickAward=finishAward[i];
					GUIEvent((int)EFubenEvent.EFubenEvent_AwardIconClick);
				}
				j++;
			}
			
			//显示左翻页
			if(iStartAwardIndex >= 3)
			{
				if(GUI.Button (guiRes.rects[20],string.Empty,CommonStyle.leftPageBtnSmallStyle))
				{
					GUIEvent((int)EFubenEvent.EFubenEvent_AwardPageLeft);
				}
			}
			
			//显示右翻页
			if(iStartAwardIndex+3 < finishAward.Length)
			{
				if(GUI.Button (guiRes.rects[10],string.Empty,CommonStyle.rightPageBtnSmallStyle))
				{
					GUIEvent((int)EFubenEvent.EFubenEvent_AwardPageRight);
				}
			}
			
			
		}
	}

	public int CurrentClickButton()
	{
		return -1;
	}
	
	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
		
	}
	
	
	
	public GuiData GetGUIData()
	{
		return guiData;
	}
	
	
	
	public void GUIEvent(int eventType)
    {
		// A filterEvent of -1 lets every event through. Any other value passes only that event
		// type, and the check runs before the event is recorded.
		if(this.guiData.filterEvent != -1 && this.guiData.filterEvent != eventType)
		{
			return;
		}
        Control.guiManager.currentGUIEventType = eventType;
        if (guiData.isFocus && Control.inputManager.GetState() == true)
        {
			// The guide manager can block all UI events even when the window has focus.
			if(Control.myGuideManager.CanTriggerUiEvent() == false)
			{
				return;
			}
			
            switch (eventType)
            {
                case (int)EFubenEvent.EFubenEvent_ClickOutWindow:
                    Control.guiManager.CloseGUI();
                    break;
                case (int)EFubenEvent.EFubenEvent_Enter:
                    // With no attempts left, a purchase question for this checkpoint opens if buys
                    // remain, and a tip opens otherwise. With attempts left, stamina is checked
                    // first (only when the cost is positive), then at least 3 free package slots,
                    // and only then is the checkpoint entered.
                    if(checkpoint.iSurpTime == 0)
                    {
                        if(checkpoint.iSurpBuyTime > 0)
                        {
                            string strQues;
                            strQues = string.Format("是否需要花费<color=yellow>{0}{1}</color>购买1次进入次数?\n剩余购买次数<color=yellow>{2}</color>",checkpoint.iValueForBuy,
                                                        EnumManager.strEnumEconomicValue[checkpoint.bTyprForBuy],checkpoint.iSurpBuyTime);
                           
                            BuyEnterTimeQuestion buyEnterTimeQues = new BuyEnterTimeQuestion(ComponentEngine.ESceneType.ECheckpoint,checkpoint.iCheckPointId);
                            QuestionGUI questionGUI = new QuestionGUI(strQues,buyEnterTimeQues);
                            Control.guiManager.OpenGUI(questionGUI);
                        }
                        else
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2, "当天进入次数已用完!", false));
                        }
                    }
                    else
                    {
                        if(checkpoint.iSpentTili > 0 && checkpoint.iSpentTili > PlayerManager.player.iTiLi)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2,"体力不足，无法进入！\n<color=green>Tips:公会温泉可以恢复体力哦~</color>",false));
                        }
						else if(Control.packageManager.PackageEmptyCount(1) < 3)
						{
							Control.guiManager.OpenGUI( new TipsInfoGUI(2,"背包空格数不足3个，无法进入副本\n清理一下背包中的装备吧",CommonText.textColors[7],false));

						}
						else
                        {
                            FubenManager.HandleLoginCheckpoint(true,checkpoint.iCheckPointId,null);
                        }     
                    }
                    break;
                case (int)EFubenEvent.EFubenEvent_Team:
                    {
                        Control.guiManager.OpenGUI(TeamGUI.Instance().InitAttribute(checkpoint.strName,checkpoint.iCheckPointId));
                    }
                    break;
                case (int)EFubenEvent.EFubenEvent_MopUp:
                    // Uses the same attempt and purchase checks as Enter, but opens MopUpGUI
                    // without the stamina or package checks.
                    if(checkpoint.iSurpTime == 0)
                    {
                        if(checkpoint.iSurpBuyTime > 0)
                        {
                            string strQues;
                            strQues = string.Format("是否需要花费<color=yellow>{0}{1}</color>购买1次进入次数?\n剩余购买次数<color=yellow>{2}</color>",checkpoint.iValueForBuy,
                                                        EnumManager.strEnumEconomicValue[checkpoint.bTyprForBuy],checkpoint.iSurpBuyTime);
                           
                            BuyEnterTimeQuestion buyEnterTimeQues = new BuyEnterTimeQuestion(ComponentEngine.ESceneType.ECheckpoint,checkpoint.iCheckPointId);
                            QuestionGUI questionGUI = new QuestionGUI(strQues,buyEnterTimeQues);
                            Control.guiManager.OpenGUI(questionGUI);
                        }
                        else
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2, "当天进入次数已用完!", false));
                        }
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(MopUpGUI.Instance(checkpoint));
                    }
                    break;
                // Draw shows the page buttons only when a step of 3 keeps the start index inside
                // the reward list.
                case (int)EFubenEvent.EFubenEvent_AwardPageLeft: 
                    iStartAwardIndex-=3;
                    break;
                case (int)EFubenEvent.EFubenEvent_AwardPageRight:
                    iStartAwardIndex+=3;
                    break;
                case (int)EFubenEvent.EFubenEvent_AwardIconClick:
                    if(clickAward != null)
                    {
                        Control.packageManager.ViewReward(clickAward);
                    }
                    break;
                case (int)EFubenEvent.EFubenEvent_Close:
                    Control.guiManager.CloseGUI(guiData.id);
                    break;
                default:
                    break;
            }
        }
    }
	/// <summary>
	/// Sets focus on the shared GuiData; GUIEvent and Action act only while it is set.
	/// </summary>
	public void SetFoucs(bool ok){guiData.isFocus=ok; }
	
}
