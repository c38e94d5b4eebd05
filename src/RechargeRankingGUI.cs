/*
 * Shows a recharge ranking activity page inside a PayActivityMainGUI. The constructor requests
 * ranking data for activity 10, and Init reads that activity, sizes a scroll list with one row per
 * suit across its packs, and finds its button entry by type. Draw renders within the parent's
 * SonGUIRect: the player's ingots and position, the scrollable reward rows whose cells open a
 * reward view, the ranking list, and a claim button driven by ab.times. GUIEvent either claims
 * using the first pack and suit ids or shows the selected reward, and Close frees the resource and
 * drops the references.
 */
using UnityEngine;
using System;


public class RechargeRankingGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;

	/// <summary>
	/// Formatted activity time range; stays empty when the activity has no packs.
	/// </summary>
	private string actTimeDes = string.Empty;

	private PayActivityMainGUI pam;

	private SliderControl sliderControl;
	private float sliderY;
	/// <summary>
	/// One heightSpace per suit across all packs, used as the scroll extent.
	/// </summary>
	private float sideHeight;

	private Activity act;

	private float heightSpace;
	private float widthSpace;

	/// <summary>
	/// Button entry for the activity's type; its times field decides the claim button's label and
	/// state.
	/// </summary>
	private ActBtn ab;

	private Rect rect_0;
	private Rect rect_1;
	private Rect rect_2;
	private Rect rect_8;

	/// <summary>
	/// Screen position of the parent's child area, used to place the slider in screen coordinates.
	/// </summary>
	private int TEMP_X;
	private int TEMP_Y;

	/// <summary>
	/// Ids sent with the claim request; pack_id and set_id come from the first suit of the first
	/// pack and stay 0 when there is none.
	/// </summary>
	private int act_id;
	private int pack_id;
	private int set_id;

	/// <summary>
	/// The reward cell clicked last, read by GUIEvent(2).
	/// </summary>
	private Reward selectReward;

	public RechargeRankingGUI(PayActivityMainGUI mainGUI)
	{
		pam = mainGUI;

		// The ranking request is made at construction with id 10, the same activity Init looks up.
		Control.rechargeAwardsManager.Ranking(true,10,null);
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_RechargeRankingGUI;
		guiRes = new GUIResource("RechargeRankingGUI",true,0,0);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		if(Control.rechargeAwardsManager.acts.TryGetValue(10,out act))
		{
			int suitCount = 0;

			if(act.packs != null)
			{
				actTimeDes = string.Format("<color={0}>活动时间：</color><color={1}>{2}至{3}</color>",CommonText.strTextColors[4],CommonText.strTextColors[1],act.start_time,act.end_time);
				foreach(Pack item in act.packs)
				{
					suitCount += item.suits.Count;
				}
				// Suits from all packs are summed: packs with 2 and 3 suits give 5 *
				// rects[10].height.
				sideHeight = suitCount * guiRes.rects[10].height;
			}
			else
			{
				actTimeDes = string.Empty;
				sideHeight = 0f;
			}
		}
		heightSpace = guiRes.rects[10].height;
		widthSpace = guiRes.rects[34].width;

		// act is used here and below without a check, so activity 10 must exist.
		Control.rechargeAwardsManager.actBtnDic.TryGetValue(act.type, out ab);

		rect_0 = new Rect(guiRes.rects[9].x,guiRes.rects[9].y,guiRes.rects[9].width,guiRes.rects[9].height);

		// rect_1 and rect_2 are rects[32] and rects[2] relative to the row rect rects[10], so
		// adding rowY places them in any row.
		rect_1 = new Rect(guiRes.rects[32].x - guiRes.rects[10].x,guiRes.rects[32].y - guiRes.rects[10].y,
			guiRes.rects[32].width,guiRes.rects[32].height);

		rect_2 = new Rect(guiRes.rects[2].x - guiRes.rects[10].x,guiRes.rects[2].y - guiRes.rects[10].y,
			guiRes.rects[2].width,guiRes.rects[2].height);

		rect_8 = new Rect(guiRes.rects[8].x,guiRes.rects[8].y,guiRes.rects[8].width,guiRes.rects[8].height);

		// Parent window origin plus SonGUIRect origin gives this page's screen offset.
		TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
		TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

		// The slider is given the parent's GuiData rather than this page's.
		sliderControl = new SliderControl(new Rect(guiRes.rects[14].x + TEMP_X,guiRes.rects[14].y + TEMP_Y,guiRes.rects[14].width,guiRes.rects[14].height),
			Control.inputManager,pam.GetGUIData());

		act_id = act.id;
		if(act.packs != null && act.packs.Length > 0 && act.packs[0].suits.Count > 0)
		{
			pack_id = act.packs[0].id;
			set_id = act.packs[0].suits[0].id;
		}

		// Each Init starts the list scrolled to the top.
		sliderControl.SlideToTop();
	}

	private void Free()
	{
		pam = null;
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		act = null;
		sliderControl = null;
		actTimeDes = null;
	}
	
	public void Open()
	{
		Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
		
		gdata.isShow = true;
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Action()
	{
		// The scroll offset changes only while this page has focus.
		if(sliderControl != null && gdata != null && gdata.isFocus)
		{
			sliderY = sliderControl.SliderUpDown(sideHeight,0f,false);
		}
	}
	
	public void Draw()
	{
		if(gdata != null && gdata.isShow && pam != null)
		{
			// Drawing inside SonGUIRect makes the guiRes rects local to the child area; the
			// flashing arrow is drawn after the group ends.
			GUI.BeginGroup(pam.SonGUIRect);
			ShowArea();
			GUI.EndGroup();

			if(sliderControl != null)
			{
				sliderControl.DrawFlashingArrow(false);
			}
		}
	}

	private void ShowArea()
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[15],guiRes.images[15],10);

		// A position of -1 shows a fixed not-ranked text instead of a number.
		GUI.Label(rect_0,string.Format("活动期间你充值的金元宝：{0} 你的排名：{1}",Control.rechargeAwardsManager.chongzhi_ingots,
			Control.rechargeAwardsManager.chongzhi_position == -1 ? "未上榜" : Control.rechargeAwardsManager.chongzhi_position.ToString()),CommonText.str26leftStyles[4]);

		// Same two-group scrolling as the slider expects: the outer group clips to rects[14], the
		// inner one is shifted by sliderY.
		GUI.BeginGroup(guiRes.rects[14]);
		GUI.BeginGroup(new Rect(0,sliderY,guiRes.rects[14].width,guiRes.rects[14].height + sideHeight));

		if(act.packs != null)
		{
			float rowY = 0f;

			for(int i = 0; i < act.packs.Length; i++)
			{
				for(int j = 0; j < act.packs[i].suits.Count; j++)
				{
					Graphics.DrawTextureWithPixBorder(new Rect(0,0 + rowY,guiRes.rects[10].width,guiRes.rects[10].height),guiRes.images[15],10);
		
					// When a pack has several suits, each row's title gets a numbered option tag
					// starting at j + 1 = 1.
					if(act.packs[i].suits.Count > 1)
					{
						GUI.Label(new Rect(rect_2.x,rect_2.y + rowY,rect_2.width,rect_2.height),act.packs[i].name + "<color=lime>[可选套餐" + (j + 1) + "]</color>",CommonText.str22leftStyles[10]);
					}
					else
					{
						GUI.Label(new Rect(rect_2.x,rect_2.y + rowY,rect_2.width,rect_2.height),act.packs[i].name,CommonText.str22leftStyles[10]);
					}

					// Prizes continue in the columns after pas: with 2 pas and 3 prizes, the
					// prizes take columns 2, 3 and 4.
					int prizeColumnStart = 0;
					
					if(act.packs[i].suits[j].pas != null)
					{
						for(int k = 0; k < act.packs[i].suits[j].pas.Length; k++)
						{
							Rect itemRect = new Rect(rect_1.x + k * widthSpace, rect_1.y + rowY, rect_1.width,rect_1.height);

							Graphics.DrawRewardInfo(itemRect,act.packs[i].suits[j].pas[k],false);

							if(GUI.Button(itemRect,string.Empty,CommonStyle.rectEmptyButtonStyle))
							{
								// A press selects the reward only when the slider's IsClick is
								// true.
								if(sliderControl.IsClick)
								{
									selectReward = act.packs[i].suits[j].pas[k];
								
									GUIEvent(2);
								}
							}
						}
						prizeColumnStart = act.packs[i].suits[j].pas.Length;
					}
					
					if(act.packs[i].suits[j].prizes != null)
					{
						for(int k = 0; k < act.packs[i].suits[j].prizes.Length; k++)
						{
							Rect prizeRect = new Rect(rect_1.x + (prizeColumnStart + k) * widthSpace, rect_1.y + rowY, rect_1.width,rect_1.height);

							Graphics.DrawRewardInfo(prizeRect,act.packs[i].suits[j].prizes[k],false);

							if(GUI.Button(prizeRect,string.Empty,CommonStyle.rectEmptyButtonStyle))
							{
								if(sliderControl.IsClick)
								{
									selectReward = act.packs[i].suits[j].prizes[k];
								
									GUIEvent(2);
								}
							}
						}
					}

					// Each suit takes one row, matching how sideHeight was counted.
					rowY += heightSpace;
				}
			}
		}
		
		GUI.EndGroup();
		GUI.EndGroup();

		GUI.Label(guiRes.rects[29],string.Format("<color={0}>{1}</color>\n{2}",CommonText.strTextColors[10],act.des,actTimeDes),CommonText.str22leftStyles[0]);

		Graphics.DrawTextureWithPixBorder(guiRes.rects[1],guiRes.images[15],10);
		GUI.DrawTexture(guiRes.rects[3],guiRes.images[3]);
		GUI.DrawTexture(guiRes.rects[22],guiRes.images[22]);

		if(Control.rechargeAwardsManager.chongzhi_ranking.Count > 0)
		{
			for(int i = 0; i < Control.rechargeAwardsManager.chongzhi_ranking.Count; i++)
			{
				// Ranking rows stack by each column rect's own height, one row per ranking entry.
				GUI.Label(new Rect(guiRes.rects[4].x,guiRes.rects[4].y + i * guiRes.rects[4].height,guiRes.rects[4].width,guiRes.rects[4].height),
					Control.rechargeAwardsManager.chongzhi_ranking[i].num.ToString(),CommonText.str20middleStyles[0]);

				GUI.Label(new Rect(guiRes.rects[5].x,guiRes.rects[5].y + i * guiRes.rects[5].height,guiRes.rects[5].width,guiRes.rects[5].height),"-",CommonText.str20middleStyles[0]);

				GUI.Label(new Rect(guiRes.rects[6].x,guiRes.rects[6].y + i * guiRes.rects[6].height,guiRes.rects[6].width,guiRes.rects[6].height),
					Control.rechargeAwardsManager.chongzhi_ranking[i].ingots.ToString(),CommonText.str20leftStyles[0]);

			}
		}

		// times 0 shows a gray claim button, a negative value a gray already-claimed button, and a
		// positive value a live button with the count and a claimable label.
		if(ab.times == 0)
		{
			MyGUI.Button(new Rect(rect_8.x,rect_8.y,rect_8.width,rect_8.height),"领取",CommonStyle.buttonGrayStyle);
		}
		else if(ab.times < 0)
		{
			MyGUI.Button(new Rect(rect_8.x,rect_8.y,rect_8.width,rect_8.height),"已领取",CommonStyle.buttonGrayStyle);
		}
		else
		{
			if(MyGUI.Button(new Rect(rect_8.x,rect_8.y,rect_8.width,rect_8.height),"领取(" + ab.times + ")",CommonStyle.buttonStyle))
			{
				GUIEvent(1);
			}

			GUI.Label(guiRes.rects[7],"可领取",CommonText.str28middleStyles[0]);
		}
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
	
	public void GUIEvent(int eventType)
	{		
		// The type is recorded first; nothing else happens unless the page is focused and
		// inputManager.GetState() is true.
		Control.guiManager.currentGUIEventType = eventType;
		if(!gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}

		if(eventType == 1)
		{
			Control.rechargeAwardsManager.GetAwards(true,act_id,pack_id,set_id,null);
		}
		else if(eventType == 2)
		{
			// Rewards of iType 1 and 2 open different views; any other iType does nothing.
			if(selectReward.iType == 1)
			{
				Control.packageManager.ViewReward(selectReward);
			}
			else if(selectReward.iType == 2)
			{
				Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps,true,-1L,selectReward.id,-1,null,new EnumMenu[0]);
			}
		}
	}
	
	public void SetFoucs( bool ok )
	{
		gdata.isFocus = ok;
		// The slider's focus is set only when it exists, as Close nulls it.
		if(sliderControl != null)
		{
			sliderControl.SetFoucs( ok );
		}
	}
}
