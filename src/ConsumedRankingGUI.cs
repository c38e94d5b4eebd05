/*
 * Shows the consumption ranking tab for activity 8 inside the parent PayActivityMainGUI's tab
 * area. The tab holds a scrollable list of reward packs, the player's consumed ingots and rank, a
 * ranking table and one claim button for the whole tab. The constructor requests ranking data for
 * 8, and Init reads activity 8 and its ActBtn, precomputes row-relative rects and fixes the claim
 * target. Each frame, Action maps slider input to a scroll offset and Draw renders the list
 * shifted by it. Item clicks and the claim go through GUIEvent, which acts only with focus, and
 * Close frees the resource and clears the fields, which stops Draw and Action.
 */
using UnityEngine;
using System;

public class ConsumedRankingGUI : IGUI
{
	
	GUIResource guiRes=null;
	GuiData gdata = null;
	PayActivityMainGUI pam=null;
    SliderControl sliderControl=null;
    /// <summary>
    /// Scroll offset written by Action from the slider and used by ShowArea as the inner group's y.
    /// </summary>
    float sliderY;
    Activity act=null;
    float heightSpace;
    float widthSpace;
    string actTimeDes = string.Empty;
    /// <summary>
    /// rect_1, rect_2 and rect_5 are relative to the row template rects[10]. rect_0 and rect_8 stay
    /// absolute, because the ranking label and the single claim button sit outside the scrolled
    /// rows.
    /// </summary>
    Rect rect_0;
    Rect rect_1;
    Rect rect_2;
    Rect rect_5;
    Rect rect_8;
    int TEMP_X;
    int TEMP_Y;
    /// <summary>
    /// Height of all suit rows, one rects[10].height per suit; it is the scroll range and the extra
    /// height of the inner group.
    /// </summary>
    float sideHeight;
    /// <summary>
    /// Claim target, fixed once in Init rather than taken from a clicked row.
    /// </summary>
    int act_id;
    int pack_id;
    int set_id;
    Reward selectReward;
    /// <summary>
    /// Claim state for this activity's type; its times picks how ShowArea draws the claim button.
    /// </summary>
    ActBtn ab;
    public ConsumedRankingGUI(PayActivityMainGUI mainGUI)
	{
		this.pam=mainGUI;
        // Requests ranking data for activity 8, the same key Init looks up in acts.
        Control.rechargeAwardsManager.Ranking(true, 8, null);
	}

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ConsumedRankingGUI;
        guiRes = new GUIResource("ConsumedRankingGUI", true, 0, 0);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // If key 8 is missing, act is left null, yet the actBtnDic lookup below and ShowArea read
        // it directly, so this lookup needs to succeed.
        if (Control.rechargeAwardsManager.acts.TryGetValue(8, out act))
        {
            int len = 0;
            if (act.packs != null)
            {
                actTimeDes = string.Format("<color={0}>活动时间：</color><color={1}>{2}至{3}</color>"
                , CommonText.strTextColors[4], CommonText.strTextColors[1], act.start_time, act.end_time);

                foreach (Pack pa in act.packs)
                {
                    len += pa.suits.Count;
                }
                // Example: 3 packs with 1 suit each give 3 rows and a sideHeight of three
                // rects[10] heights.
                sideHeight = len * guiRes.rects[10].height;
            }
            else
            {
                actTimeDes = string.Empty;
                sideHeight = 0;
            }
        }
        heightSpace = guiRes.rects[10].height;
        widthSpace = guiRes.rects[34].width;
        // The lookup is keyed by the activity's type, not its id. If the key is missing, ab gets
        // its default value, and ShowArea still reads its times.
        Control.rechargeAwardsManager.actBtnDic.TryGetValue(act.type, out ab);
        
        rect_0 = new Rect(guiRes.rects[9].x, guiRes.rects[9].y, guiRes.rects[9].width, guiRes.rects[9].height);
        // Subtracting rects[10]'s position gives offsets inside a row, and ShowArea adds each
        // row's heightY to them.
        rect_1 = new Rect(guiRes.rects[32].x - guiRes.rects[10].x, guiRes.rects[32].y - guiRes.rects[10].y, guiRes.rects[32].width, guiRes.rects[32].height);
        rect_2 = new Rect(guiRes.rects[2].x - guiRes.rects[10].x, guiRes.rects[2].y - guiRes.rects[10].y, guiRes.rects[2].width, guiRes.rects[2].height);
        rect_5 = new Rect(guiRes.rects[36].x - guiRes.rects[10].x, guiRes.rects[36].y - guiRes.rects[10].y, guiRes.rects[36].width, guiRes.rects[36].height);
        rect_8 = new Rect(guiRes.rects[8].x, guiRes.rects[8].y, guiRes.rects[8].width, guiRes.rects[8].height);
        // The slider rect is rects[14] moved by the parent origin plus SonGUIRect, since ShowArea
        // draws relative to that group. Example: parent y 50, SonGUIRect.y 40 and rects[14].y 10
        // give a slider y of 100.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
        sliderControl = new SliderControl(new Rect(guiRes.rects[14].x + TEMP_X, guiRes.rects[14].y + TEMP_Y, guiRes.rects[14].width, guiRes.rects[14].height), Control.inputManager, pam.GetGUIData());
        // There is one claim for the whole tab, so its target is fixed at the first pack's first
        // suit. When act has no such suit, the pack and suit ids keep their previous values. act
        // must not be null, since it is read here without a check.
        act_id = act.id;
        if (act.packs != null && act.packs.Length > 0 && act.packs[0].suits.Count > 0)
        {
            pack_id = act.packs[0].id;
            set_id = act.packs[0].suits[0].id;
        }
        sliderControl.SlideToTop();
	}
	//释放
	void Free()
    {
        pam = null;
		if(guiRes!=null){
			guiRes.Free();
			guiRes=null;
		}
		
		gdata=null;
        act = null;
      
        sliderControl = null;
        actTimeDes = null;
		
	}
	//打开
	public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
        // gdata is read here, so Open must come after Init and before Close.
        gdata.isShow =true;
        
    }
	//关闭
	public void Close()
    {
		// After Free, gdata and pam are null, so Draw and Action do nothing.
		Free();
	}
	//动作计算，鼠标，键盘等
	public void Action()
    {
        if (sliderControl != null && gdata != null && gdata.isFocus)
        {
            // Stores the offset for ShowArea; sideHeight bounds the scroll.
            sliderY = sliderControl.SliderUpDown(sideHeight, 0f, false);
        }
	}
	//绘制
	public void Draw()
    {
        if (gdata != null && gdata.isShow && pam != null)
        {
           
            // ShowArea draws relative to the tab area; the slider arrow is drawn outside this
            // group.
            GUI.BeginGroup(pam.SonGUIRect);
            ShowArea();
            GUI.EndGroup();
           
            if (sliderControl != null)
            {
                sliderControl.DrawFlashingArrow(false);
            }
        }
    }
    void ShowArea()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 10);//背景区
        // A position of -1 is shown as the unranked text instead of a number.
        GUI.Label(rect_0, string.Format("活动期间你消费的金元宝：{0} 你的排名：{1}",
            Control.rechargeAwardsManager.xiaofei_ingots,
            Control.rechargeAwardsManager.xiaofei_position==-1?"未上榜":Control.rechargeAwardsManager.xiaofei_position.ToString()), CommonText.str26leftStyles[4]);//元宝数，排名
        
        GUI.BeginGroup(guiRes.rects[14]);
        // The inner group is shifted by sliderY and is sideHeight taller than the visible
        // rects[14] area, which the outer group clips.
        GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[14].width, guiRes.rects[14].height + sideHeight));
        
        
        if (act.packs != null)
        {
            float heightY = 0;
            for (int i = 0; i < act.packs.Length; i++)
            {
                // One row per suit, with heightY growing by heightSpace per row across all packs;
                // unlike the gift tab, these rows have no claim button.
                for (int j = 0; j < act.packs[i].suits.Count; j++)
                {
                    Graphics.DrawTextureWithPixBorder(new Rect(0, 0 + heightY, guiRes.rects[10].width, guiRes.rects[10].height), guiRes.images[15], 10);//背景区
                    if (act.packs[i].suits.Count > 1)
                    {
                        GUI.Label(new Rect(rect_2.x, rect_2.y + heightY, rect_2.width, rect_2.height), act.packs[i].name + "<color=lime>[可选套餐" + (j + 1) + "]</color>", CommonText.str22leftStyles[10]);//礼包名称
                    }
                    else
                    {
                        GUI.Label(new Rect(rect_2.x, rect_2.y + heightY, rect_2.width, rect_2.height), act.packs[i].name, CommonText.str22leftStyles[10]);//礼包名称
                    }
                    float initX = 0;
                    if (act.packs[i].suits[j].pas != null)
                    {
                        initX += act.packs[i].suits[j].pas.Length * widthSpace;
                    }
                    if (act.packs[i].suits[j].prizes != null)
                    {
                        initX += act.packs[i].suits[j].prizes.Length * widthSpace;
                    }
                    // Pas fill the first columns and prizes start at column index_pas. Example: 1
                    // pas and 2 prizes put the prizes in columns 1 and 2.
                    int index_pas = 0;
                    if (act.packs[i].suits[j].pas != null)
                    {
                        for (int k = 0; k < act.packs[i].suits[j].pas.Length; k++)
                        {
                            Rect itemRect = new Rect(rect_1.x + k * widthSpace, rect_1.y + heightY, rect_1.width, rect_1.height);
                            Graphics.DrawRewardInfo(itemRect, act.packs[i].suits[j].pas[k], false);
                            // Item clicks count only when sliderControl.IsClick also holds;
                            // GUIStyle.none keeps the button invisible over the drawn item.
                            if (GUI.Button(itemRect, string.Empty, GUIStyle.none) && sliderControl.IsClick)
                            {
                                selectReward = act.packs[i].suits[j].pas[k];
                                GUIEvent(2);
                            }
                        }
                        index_pas = act.packs[i].suits[j].pas.Length;
                    }
                    if (act.packs[i].suits[j].prizes != null)
                    {
                        for (int n = 0; n < act.packs[i].suits[j].prizes.Length; n++)
                        {
                            Rect itemRect = new Rect(rect_1.x + (index_pas + n) * widthSpace, rect_1.y + heightY, rect_1.width, rect_1.height);
                            Graphics.DrawRewardInfo(itemRect, act.packs[i].suits[j].prizes[n], false);
                            if (GUI.Button(itemRect, string.Empty, GUIStyle.none) && sliderControl.IsClick)
                            {
                                selectReward = act.packs[i].suits[j].prizes[n];
                                GUIEvent(2);
                            }
                        }
                    }
                    heightY += heightSpace;
                }
            }
        }
       
            
     
        GUI.EndGroup();
        GUI.EndGroup();
        
        // The description and time text are drawn after both groups close, so they do not scroll.
        GUI.Label(guiRes.rects[29], string.Format("<color={0}>{1}</color>\n{2}", CommonText.strTextColors[10], act.des, actTimeDes), CommonText.str22leftStyles[0]);//活动描述
        GUI.Label(guiRes.rects[33], "注：寄售行消费元宝不计算在本活动元宝消费数量中", CommonText.str22leftStyles[7]);
       
       
        // The ranking panel sits outside the scroll area and does not move with sliderY.
        Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[15], 10);

        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);//排名
        GUI.DrawTexture(guiRes.rects[22], guiRes.images[22]);//合服名次
        if (Control.rechargeAwardsManager.xiaofei_ranking.Count>0)
        {
            // Each entry is one line, and each column rect advances by its own height. Example:
            // entry 2 in the first column is drawn at rects[4].y plus two rects[4].height.
            for (int i = 0; i < Control.rechargeAwardsManager.xiaofei_ranking.Count; i++)
            {
                GUI.Label(new Rect(guiRes.rects[4].x, guiRes.rects[4].y + i * guiRes.rects[4].height, guiRes.rects[4].width, guiRes.rects[4].height), Control.rechargeAwardsManager.xiaofei_ranking[i].num.ToString(), CommonText.str20middleStyles[0]);
                GUI.Label(new Rect(guiRes.rects[5].x, guiRes.rects[5].y + i * guiRes.rects[5].height, guiRes.rects[5].width, guiRes.rects[5].height), "-", CommonText.str20middleStyles[0]);
                GUI.Label(new Rect(guiRes.rects[6].x, guiRes.rects[6].y + i * guiRes.rects[6].height, guiRes.rects[6].width, guiRes.rects[6].height), Control.rechargeAwardsManager.xiaofei_ranking[i].ingots.ToString(), CommonText.str20leftStyles[0]);
            }
        }
        // When ab.times is 0 or below, a gray button is drawn and its result ignored. A positive
        // value shows the count, adds a label at rects[7] and can be clicked. Unlike the item
        // buttons, this click is not also gated by sliderControl.IsClick.
        if (ab.times == 0)
        {
            MyGUI.Button(new Rect(rect_8.x, rect_8.y, rect_8.width, rect_8.height), "领取", CommonStyle.buttonGrayStyle);
        }
        else if (ab.times < 0)
        {
            MyGUI.Button(new Rect(rect_8.x, rect_8.y, rect_8.width, rect_8.height), "已领取", CommonStyle.buttonGrayStyle);
        }
        else
        {
            if (MyGUI.Button(new Rect(rect_8.x, rect_8.y, rect_8.width, rect_8.height), "领取(" + ab.times + ")", CommonStyle.buttonStyle35))
            {
                // Claims with the act, pack and suit ids fixed in Init.
                GUIEvent(1);
            }
            GUI.Label(guiRes.rects[7], "可领取", CommonText.str28middleStyles[0]);
        }
    }
	/// <summary>
	/// 當前點擊的按鈕 0 表示都没有
	/// </summary>
	public int CurrentClickButton()
	{
		return 0;
	}

	
	/// <summary>
	/// 繪製提示框
	/// </summary>
	public void DrawHintBox (Rect targetposition,bool showme,HintType type=new HintType())
	{
		//empty
	}

	//==========
	//	屬性方法
	//==========


	public GuiData GetGUIData()
    {
		return gdata;
	}

	/// <summary>
	/// 處理事件
	/// </summary>
	/// <param name='eventType'>
	/// 事件類型 1 領取 2 查看獎勵物品
	/// </param>
	public void GUIEvent (int eventType)
    {
		//设置当前点击的按钮类型。。。
		Control.guiManager.currentGUIEventType=eventType;
        // The event type is recorded before this check, so it is set even when the click is
        // dropped.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {// 还没有获得焦点,或者事件已经处理..
			return ;
		}
        if (eventType == 1)//领取
        {
            // Uses the first pack's first suit, as set in Init.
            Control.rechargeAwardsManager.GetAwards(true, act_id, pack_id, set_id, null);
        }
        else if (eventType == 2)//查看奖励物品
        {
            // iType 1 opens the reward view and iType 2 the props view by id; other types do
            // nothing.
            if (selectReward.iType == 1)
            {
                Control.packageManager.ViewReward(selectReward);
            }
            else if (selectReward.iType == 2)
            {
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps
                 ,true, -1, selectReward.id);
            }
        }
    }
	/// <summary>
	/// 设置该GUI的输入焦点
	/// </summary>
	/// <param name='ok'>
	/// 表示是否获得焦点
	/// </param>
	public void SetFoucs(bool ok)
    {
		// gdata is read here, so this only works between Init and Close; the slider shares the
		// focus state.
		this.gdata.isFocus=ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
	}
}
