/*
 * Shows a scrollable list of consumption reward packs for activity 7 inside the tab area of the
 * parent PayActivityMainGUI. Above the list it shows the player's consumed ingots and the gap to
 * the next award. The constructor requests consume data, Init reads activity 7 and precomputes
 * layout rects and the scroll height, and Open makes the tab visible. Each frame, Action turns
 * slider input into a vertical offset and Draw renders the rows shifted by it. Clicks on items or
 * claim buttons go through GUIEvent, which acts only while this GUI has focus, and Close releases
 * the resource and clears the fields.
 */
using UnityEngine;
using System;

public class ConsumedGiftGUI : IGUI
{
	
	GUIResource guiRes=null;
	GuiData gdata = null;
	PayActivityMainGUI pam=null;
    SliderControl sliderControl=null;
    /// <summary>
    /// Vertical offset of the scrolled content, written by Action from the slider and read by
    /// ShowArea as the inner group's y.
    /// </summary>
    float sliderY;
    /// <summary>
    /// Total height of all suit rows, one rects[14].height per suit across every pack; it is the
    /// slider's scroll range and is added to the inner group's height.
    /// </summary>
    float sideHeight;
    Activity act=null;
    float heightSpace;
    float widthSpace;
    /// <summary>
    /// rect_0 is absolute in the tab area, while rect_1, rect_2, rect_5 and rect_8 are stored
    /// relative to the row template rects[14], so ShowArea can place them in any row by adding that
    /// row's heightY.
    /// </summary>
    Rect rect_0;
    Rect rect_1;
    Rect rect_2;
    Rect rect_5;
    Rect rect_8;
    string actTimeDes = string.Empty;
    /// <summary>
    /// Screen origin of the tab area, the parent's position plus SonGUIRect's offset, used only to
    /// place the slider rect.
    /// </summary>
    int TEMP_X;
    int TEMP_Y;
    /// <summary>
    /// Target of the next claim, set from the clicked row just before GUIEvent(1) reads it.
    /// </summary>
    int act_id;
    int pack_id;
    int set_id;
    /// <summary>
    /// Reward last clicked in the list, set just before GUIEvent(2) reads it.
    /// </summary>
    Reward selectReward;
    
	public ConsumedGiftGUI(PayActivityMainGUI mainGUI)
	{
		this.pam=mainGUI;
        // Requests consume reward data from rechargeAwardsManager; Init later reads activity 7
        // from its acts dictionary.
        Control.rechargeAwardsManager.Consume(true, null);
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
        gdata.id = GUIDef.GUI_ConsumedGiftGUI;
        guiRes = new GUIResource("ConsumedGiftGUI", true, 0, 0);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
       
        // If key 7 is missing, act is left null and actTimeDes and sideHeight keep their previous
        // values; ShowArea reads act directly, so drawing needs this lookup to succeed.
        if (Control.rechargeAwardsManager.acts.TryGetValue(7, out act))
        {
            int len=0;
            if (act.packs != null)
            {
                actTimeDes = string.Format("<color={0}>活动时间：</color><color={1}>{2}至{3}</color>"
                , CommonText.strTextColors[4], CommonText.strTextColors[1], act.start_time,act.end_time);
              
                foreach(Pack pa in act.packs){
                    len += pa.suits.Count;
                }
                // Example: packs with 2 and 1 suits give len 3, so sideHeight is three row
                // heights, matching the three rows ShowArea draws.
                sideHeight = len * guiRes.rects[14].height;
            }
            else
            {
                actTimeDes = string.Empty;
                sideHeight = 0;
            }
        }
        heightSpace = guiRes.rects[14].height;
        widthSpace = guiRes.rects[24].width;
        rect_0 = new Rect(guiRes.rects[32].x, guiRes.rects[32].y, guiRes.rects[32].width, guiRes.rects[32].height);
        // Subtracting rects[14]'s position makes these rects row-relative. Example: rects[23] at y
        // 140 and rects[14] at y 120 give rect_1.y 20, so the third row draws its items at 20 plus
        // two row heights.
        rect_1 = new Rect(guiRes.rects[23].x - guiRes.rects[14].x, guiRes.rects[23].y - guiRes.rects[14].y, guiRes.rects[23].width, guiRes.rects[23].height);
        rect_2 = new Rect(guiRes.rects[31].x - guiRes.rects[14].x, guiRes.rects[31].y - guiRes.rects[14].y, guiRes.rects[31].width, guiRes.rects[31].height);
        rect_5 = new Rect(guiRes.rects[26].x - guiRes.rects[14].x, guiRes.rects[26].y - guiRes.rects[14].y, guiRes.rects[26].width, guiRes.rects[26].height);
        rect_8 = new Rect(guiRes.rects[8].x - guiRes.rects[14].x, guiRes.rects[8].y - guiRes.rects[14].y, guiRes.rects[8].width, guiRes.rects[8].height);
       
        // Draw nests ShowArea in a group at pam.SonGUIRect, but the slider rect is built here from
        // rects[16] moved by the parent origin plus SonGUIRect. Example: parent x 100,
        // SonGUIRect.x 20 and rects[16].x 30 give a slider x of 150.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
        sliderControl = new SliderControl(new Rect(guiRes.rects[16].x + TEMP_X, guiRes.rects[16].y + TEMP_Y, guiRes.rects[16].width, guiRes.rects[16].height), Control.inputManager, pam.GetGUIData());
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
        // gdata is read here, so Open must come after Init and before Close clears it.
        gdata.isShow =true;
        
    }
	//关闭
	public void Close()
    {
		// After Free, gdata and pam are null, so Draw and Action skip their work.
		Free();
	}
	//动作计算，鼠标，键盘等
	public void Action()
    {
        if (sliderControl != null && gdata != null && gdata.isFocus)
        {
            // The offset is stored for the next ShowArea; sideHeight sets how far the list can
            // scroll.
            sliderY = sliderControl.SliderUpDown(sideHeight, 0f, false);
        }
	}
	//绘制
	public void Draw()
    {
        if (gdata != null && gdata.isShow && pam != null)
        {
           
            // Everything in ShowArea is relative to the tab area; the slider arrow is drawn after
            // EndGroup, outside that group.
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
        GUI.Label(rect_0, string.Format("活动期间你消费的元宝：{0}       距下一奖励差：{1}", Control.rechargeAwardsManager.xiaofeiyouli_ingots, Control.rechargeAwardsManager.xiaofeiyouli_next_award), CommonText.str26leftStyles[4]);//元宝数，距下一奖励差差
       
        // The outer group clips to the visible list area. The inner group is shifted by sliderY
        // and is sideHeight taller, so rows below the view can scroll into it.
        GUI.BeginGroup(guiRes.rects[16]);
        GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[16].width, guiRes.rects[16].height + sideHeight));
        if (act.packs != null)
        {
            float heightY = 0;
            // Each suit of each pack is one row, and heightY advances one heightSpace per row
            // across packs, the same count used for sideHeight.
            for (int i = 0; i < act.packs.Length; i++)
            {
                for (int j = 0; j < act.packs[i].suits.Count; j++)
                {
                    Graphics.DrawTextureWithPixBorder(new Rect(0, 0 + heightY, guiRes.rects[14].width, guiRes.rects[14].height), guiRes.images[15], 10);//背景区
                    // Packs with more than one suit add a numbered choice suffix to each row's
                    // name, using j + 1 so the first suit reads 1.
                    if (act.packs[i].suits.Count > 1)
                    {
                        GUI.Label(new Rect(rect_2.x, rect_2.y + heightY, rect_2.width, rect_2.height), act.packs[i].name + "<color=lime>[可选套餐"+(j+1)+"]</color>", CommonText.str22leftStyles[10]);//礼包名称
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
                    // Pas items fill the first columns and prizes continue after them. Example: 2
                    // pas and 3 prizes put the prizes in columns 2, 3 and 4, each widthSpace
                    // apart.
                    int index_pas = 0;
                    if (act.packs[i].suits[j].pas != null)
                    {
                        for (int k = 0; k < act.packs[i].suits[j].pas.Length; k++)
                        {
                            Rect itemRect = new Rect(rect_1.x + k * widthSpace, rect_1.y + heightY, rect_1.width, rect_1.height);
                            Graphics.DrawRewardInfo(itemRect, act.packs[i].suits[j].pas[k], false);
                            // The empty button over each item opens it through GUIEvent(2) only
                            // when sliderControl.IsClick also holds.
                            if (GUI.Button(itemRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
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
                            if (GUI.Button(itemRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                            {
                                selectReward = act.packs[i].suits[j].prizes[n];
                                GUIEvent(2);
                            }
                        }
                    }
                    // Claim state comes from the pack's times, so every suit row of one pack shows
                    // the same state. A value of 0 or below draws a gray button whose result is
                    // ignored; a positive value shows the count and can be clicked.
                    if (act.packs[i].times == 0)
                    {
                        GUI.Button(new Rect(rect_8.x, rect_8.y + heightY, rect_8.width, rect_8.height), "领取", CommonStyle.buttonGrayStyle);
                    }
                    else if (act.packs[i].times < 0)
                    {
                        GUI.Button(new Rect(rect_8.x, rect_8.y + heightY, rect_8.width, rect_8.height), "已领取", CommonStyle.buttonGrayStyle);
                    }
                    else
                    {
                        if (GUI.Button(new Rect(rect_8.x, rect_8.y + heightY, rect_8.width, rect_8.height), "领取(" + act.packs[i].times + ")", CommonStyle.buttonStyle35) && sliderControl.IsClick)
                        {
                            // The clicked row's ids are stored before GUIEvent(1), which passes
                            // them to GetAwards.
                            act_id = act.id;
                            pack_id = act.packs[i].id;
                            set_id = act.packs[i].suits[j].id;
                            GUIEvent(1);
                        }
                    }
                    heightY += heightSpace;
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        GUI.Label(guiRes.rects[29], string.Format("<color={0}>{1}</color>\n{2}", CommonText.strTextColors[10], act.des, actTimeDes), CommonText.str22leftStyles[0]);//活动描述
        GUI.Label(guiRes.rects[33], "注：寄售行消费元宝不计算在本活动元宝消费数量中", CommonText.str22leftStyles[7]);
      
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
        // The event type is recorded first, even when the click is then dropped here for lack of
        // focus or a false input state.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {// 还没有获得焦点,或者事件已经处理..
			return ;
		}
        if (eventType == 1)//领取
        {
            // Claims with the ids stored by the last clicked claim button.
            Control.rechargeAwardsManager.GetAwards(true, act_id, pack_id, set_id, null);
        }
        else if (eventType == 2)//查看奖励物品
        {
            // iType 1 opens the reward view and iType 2 opens the props view by reward id; any
            // other type does nothing.
            if (selectReward.iType ==  1)
            {
                Control.packageManager.ViewReward(selectReward);
            }
            else if (selectReward.iType == 2)
            {
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps
                 , true, -1, selectReward.id);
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
		// gdata is read here, so focus can only be set between Init and Close; the slider gets the
		// same focus state.
		this.gdata.isFocus=ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
	}
}
