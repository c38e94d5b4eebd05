/*
 * Shows the month-card tab inside a PayActivityMainGUI, drawn within the parent's SonGUIRect. Init
 * places a scroll slider in screen coordinates and asks the month-card manager to initialise.
 * Drawing starts only after UpdateData copies the manager's activity, computes the scrollable
 * height, loads the card and reward icons, and sets drawFlag. Each focused frame, Action turns
 * slider input into the vertical offset monthY, which Window uses to shift a clipped list of
 * cards. Each card has a buy or claim button and a row of reward icons. Clicks store the selected
 * card or reward and go through GUIEvent, which sends them to the matching manager.
 */
using UnityEngine;




public class MonthCardGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	private int monthCardSelectIndex = -1;

	private int monthCardSelectID = -1;

	public MonthCardActivity monthCardActivity;

	private SliderControl monthCardSlider;

	private float monthTotalHeight;

	private float monthY;

	private Reward curSelectReward;

	private bool isHaveOtherMonthCard;

	private PayActivityMainGUI pam;

	/// <summary>
	/// Stays false until UpdateData finds a month-card activity. Until then Draw renders nothing,
	/// even while shown.
	/// </summary>
	public bool drawFlag;

	/// <summary>
	/// Screen-space origin of the group Draw opens: the parent window position plus SonGUIRect's
	/// offset. It is used to place the slider.
	/// </summary>
	private int TEMP_X;

	private int TEMP_Y;

	public MonthCardGUI(PayActivityMainGUI pam)
	{
		this.pam = pam;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		drawFlag = false;
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_MonthCardGUI;
		guiRes = new GUIResource("MonthCardGUI");
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		// Needs the parent's GuiData to exist already, so the parent must be initialised before
		// this tab.
		TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
		TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
		// The slider gets rects[38] moved into screen space, while Window draws rects[38] inside
		// the parent group. Both describe the same on-screen viewport.
		monthCardSlider = new SliderControl(new Rect(guiRes.rects[38].x + TEMP_X, guiRes.rects[38].y + TEMP_Y, guiRes.rects[38].width, guiRes.rects[38].height), Control.inputManager, pam.GetGUIData());
		Control.monthCardManager.HandleInitMonthCard(true);
	}

	public void UpdateData()
	{
		if (Control.monthCardManager.monthCardActivity != null)
		{
			monthCardActivity = Control.monthCardManager.monthCardActivity;
			// Content height is the card count times one row height, rects[40].height. For
			// example, 3 cards with 120-pixel rows give 360. If the manager has no activity yet,
			// nothing changes and drawFlag stays false.
			monthTotalHeight = monthCardActivity.monthCards.Length * guiRes.rects[40].height;
			LoadIcon();
			drawFlag = true;
		}
	}

	private void Free()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		monthCardSlider = null;
		pam = null;
		// Icons are released after the other fields are cleared, because FreeIcon still reads
		// monthCardActivity.
		FreeIcon();
	}

	private void LoadIcon()
	{
		if (monthCardActivity != null)
		{
			if (monthCardActivity.monthCards != null)
			{
				if (monthCardActivity.monthCards.Length > 0)
				{
					for (int i = 0; i < monthCardActivity.monthCards.Length; i++)
					{
						if (monthCardActivity.monthCards[i] != null)
						{
							// The texture is cached on the card itself. Window draws it on each
							// frame.
							monthCardActivity.monthCards[i].texture = Resource.GetIcon(monthCardActivity.monthCards[i].icon);
							if (monthCardActivity.monthCards[i].rewards != null)
							{
								Reward[] rewards = monthCardActivity.monthCards[i].rewards;
								foreach (Reward reward in rewards)
								{
									if (reward != null)
									{
										reward.texIcon = Resource.GetIcon(reward.strIcon);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	private void FreeIcon()
	{
		if (monthCardActivity != null)
		{
			if (monthCardActivity.monthCards != null)
			{
				if (monthCardActivity.monthCards.Length > 0)
				{
					for (int i = 0; i < monthCardActivity.monthCards.Length; i++)
					{
						if (monthCardActivity.monthCards[i] != null)
						{
							if (monthCardActivity.monthCards[i].icon != null)
							{
								Resource.FreeIcon(monthCardActivity.monthCards[i].icon);
							}
							if (monthCardActivity.monthCards[i].rewards != null)
							{
								Reward[] rewards = monthCardActivity.monthCards[i].rewards;
								foreach (Reward reward in rewards)
								{
									if (reward != null)
									{
										Resource.FreeIcon(reward.strIcon);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public void Open()
	{
		Control.audioManager.PlaySound("yx_ui_tabqiehuan");
		gdata.isShow = true;
	}

	public void Close()
	{
		Free();
	}

	public void Action()
	{
		if (gdata != null && gdata.isShow && gdata.isFocus)
		{
			if (monthCardSlider != null)
			{
				// The slider gets the total content height and 0. Its result is the y position of
				// the inner group in Window, so it scrolls the rows.
				monthY = monthCardSlider.SliderUpDown(monthTotalHeight, 0f);
			}
		}
	}

	public void Draw()
	{
		if (gdata != null && gdata.isShow && drawFlag)
		{
			if (pam != null)
			{
				GUI.BeginGroup(pam.SonGUIRect);
				Window();
				GUI.EndGroup();
				if (monthCardSlider != null)
				{
					// The arrow is drawn after EndGroup, so it is not clipped by the parent group.
					monthCardSlider.DrawFlashingArrow(false);
				}
			}
		}
	}

	private void Window()
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[5], guiRes.images[5], 10);
		GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
		GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);
		GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
		if (monthCardActivity != null)
		{
			GUI.Label(guiRes.rects[2], monthCardActivity.des, CommonText.str20leftStyles[10]);
			GUI.Label(guiRes.rects[39], "活动时间：永久", CommonText.str20leftStyles[10]);
			GUI.BeginGroup(guiRes.rects[38]);
			// The outer group clips to the rects[38] viewport. The inner group holds the full
			// content height and is shifted by monthY to scroll.
			GUI.BeginGroup(new Rect(0f, monthY, guiRes.rects[38].width, monthTotalHeight));
			for (int i = 0; i < monthCardActivity.monthCards.Length; i++)
			{
				// Row rects are laid out relative to the tab, so subtracting the viewport origin
				// makes them viewport-local, and i times the row height stacks them. For example,
				// with rects[38].y = 100, rects[40].y = 110, height 120 and i = 2, the row sits at
				// 110 - 100 + 240 = 250 inside the inner group.
				float offsetX = (0f - guiRes.rects[38].x);
				float offsetY = (float)(-guiRes.rects[38].y) + i * guiRes.rects[40].height;
				Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[40].x + offsetX, guiRes.rects[40].y + offsetY, guiRes.rects[40].width, guiRes.rects[40].height), guiRes.images[5], 10);
				GUI.DrawTexture(new Rect(guiRes.rects[6].x + offsetX, guiRes.rects[6].y + offsetY, guiRes.rects[6].width, guiRes.rects[6].height), monthCardActivity.monthCards[i].texture);
				GUI.Label(new Rect(guiRes.rects[7].x + offsetX, guiRes.rects[7].y + offsetY, guiRes.rects[7].width, guiRes.rects[7].height), string.Format("充值{0}钻石购买，连续{1}天， 每天可领取：", monthCardActivity.monthCards[i].zuanshi, monthCardActivity.monthCards[i].totalDays), CommonText.str20leftStyles[10]);
				// isBuy 1 shows the remaining days, plus a claim button when isGet is 1 or a grey
				// one when it is 0. isBuy 0 offers purchase unless the manager reports an owned
				// month card. Other values draw no button.
				if (monthCardActivity.monthCards[i].isBuy == 1)
				{
					GUI.Label(new Rect(guiRes.rects[34].x + offsetX, guiRes.rects[34].y + offsetY, guiRes.rects[34].width, guiRes.rects[34].height), $"剩余领取天数：{monthCardActivity.monthCards[i].remainDays}天", CommonText.str20leftStyles[10]);
					if (monthCardActivity.monthCards[i].isGet == 1)
					{
						if (MyGUI.Button(new Rect(guiRes.rects[36].x + offsetX, guiRes.rects[36].y + offsetY, guiRes.rects[36].width, guiRes.rects[36].height), "领取", CommonStyle.buttonStyle35))
						{
							// The index and card ID are stored before the event fires. GUIEvent(7)
							// reads only the ID.
							monthCardSelectIndex = i;
							monthCardSelectID = monthCardActivity.monthCards[i].cardID;
							GUIEvent(7);
						}
					}
					else if (monthCardActivity.monthCards[i].isGet == 0)
					{
						// The grey button's return value is ignored, so it is display only.
						MyGUI.Button(new Rect(guiRes.rects[36].x + offsetX, guiRes.rects[36].y + offsetY, guiRes.rects[36].width, guiRes.rects[36].height), "已领取", CommonStyle.buttonGrayStyle);
					}
				}
				else if (monthCardActivity.monthCards[i].isBuy == 0)
				{
					if (!Control.monthCardManager.isHaveMonthCard)
					{
						if (MyGUI.Button(new Rect(guiRes.rects[36].x + offsetX, guiRes.rects[36].y + offsetY, guiRes.rects[36].width, guiRes.rects[36].height), "立即购买", CommonStyle.buttonStyle24))
						{
							GUIEvent(3);
						}
					}
					else
					{
						MyGUI.Button(new Rect(guiRes.rects[36].x + offsetX, guiRes.rects[36].y + offsetY, guiRes.rects[36].width, guiRes.rects[36].height), "已有优惠", CommonStyle.buttonGrayStyle);
					}
				}
				// The reward strip is placed by rects[4]. Inside it, rewards are spaced by
				// rects[19].width.
				GUI.BeginGroup(new Rect(guiRes.rects[4].x + offsetX, guiRes.rects[4].y + offsetY, guiRes.rects[4].width, guiRes.rects[4].height));
				for (int j = 0; j < monthCardActivity.monthCards[i].rewards.Length; j++)
				{
					// Reward j moves right by j columns from rects[19]'s origin. For example, with
					// rects[19].x = 20, width 80 and j = 2, the offset is -20 + 160 = 140.
					float rewardOffsetX = (float)(-guiRes.rects[19].x) + j * guiRes.rects[19].width;
					float rewardOffsetY = (0f - guiRes.rects[19].y);
					Rect rewardRect = new Rect(guiRes.rects[27].x + rewardOffsetX, guiRes.rects[27].y + rewardOffsetY, guiRes.rects[27].width, guiRes.rects[27].height);
					Graphics.DrawRewardInfo(rewardRect, monthCardActivity.monthCards[i].rewards[j]);
					// An invisible button sits over each reward icon. It opens the reward view
					// only when the slider's IsClick is also true.
					if (GUI.Button(new Rect(guiRes.rects[27].x + rewardOffsetX, guiRes.rects[27].y + rewardOffsetY, guiRes.rects[27].width, guiRes.rects[27].height), string.Empty, CommonStyle.rectEmptyButtonStyle) && monthCardSlider.IsClick)
					{
						curSelectReward = monthCardActivity.monthCards[i].rewards[j];
						GUIEvent(6);
					}
				}
				GUI.EndGroup();
			}
			GUI.EndGroup();
			GUI.EndGroup();
		}
	}

	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
	    // Same gate as the other forms: the event type is always recorded, but sound and action
	    // need focus and the input manager's state.
	    if (!gdata.isFocus || !Control.inputManager.GetState()) return;

        Control.audioManager.PlaySound("yx_ui_dianji");
	    switch (eventType)
	    {
	        case 0:
	            Debuger.Log("关闭月卡界面");
	            Control.guiManager.CloseGUI(GUIDef.GUI_MonthCardGUI);
	            break;
	        case 3:
	            Control.playerManager.HandleRecharge();
	            break;
	        case 6:
	            Control.packageManager.ViewReward(curSelectReward);
	            break;
	        case 7:
	            // Uses the card ID captured when the claim button was clicked.
	            Control.monthCardManager.HandleGetMonthCardReward(true, monthCardSelectID);
	            break;
	    }
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		// Focus is passed on to the slider, so scrolling follows the tab's focus.
		if (monthCardSlider != null)
		{
			monthCardSlider.SetFoucs(ok);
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
}
