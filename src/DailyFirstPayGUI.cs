/*
 * Shows the daily first-recharge reward panel inside the child area of a PayActivityMainGUI. Init
 * looks up the activity in rechargeAwardsManager, loads its two icons, takes the first suit of the
 * first pack and builds a horizontal slider over the reward strip. While the panel has focus,
 * Action reads the slider's offset each frame, and ShowArea uses it to shift the strip of rewards
 * and prizes. Clicks first store ids or the clicked reward in fields and then go through GUIEvent,
 * which acts only when the panel has focus and the input manager's state allows it. After Close
 * frees the fields, Draw skips its work because gdata and pam are null.
 */
using System;
using UnityEngine;

public class DailyFirstPayGUI : IGUI
{
	/// <summary>
	/// Parent panel: its GUI data origin and SonGUIRect give the screen offset in TEMP_X and
	/// TEMP_Y, and SonGUIRect clips everything ShowArea draws.
	/// </summary>
	private PayActivityMainGUI pam = null;
	private Activity act = null;
	private GUIResource guiRes = null;
	private GuiData gdata = null;
    private Texture2D image_1 = null;
    private Texture2D image_2 = null;
    private Suit suit = null;

    private string actTimeDes = string.Empty;
    /// <summary>
    /// Horizontal step between strip cells, taken from rects[18].width.
    /// </summary>
    private float widthSpace = 0;

    private SliderControl sliderControl = null;
    /// <summary>
    /// sliderW is the current strip offset returned by the slider; sideWidth is the strip content
    /// width passed to SliderLeftRight.
    /// </summary>
    private float sliderW = 0;
    private float sideWidth = 0;

    /// <summary>
    /// Ids captured when the claim button is clicked and passed to GetAwards by the GetDaily event.
    /// </summary>
    private int act_id = 0;
    private int pack_id = 0;
    private int set_id = 0;

    /// <summary>
    /// Index into act.packs[0].suits of the suit being shown; the Change event cycles it.
    /// </summary>
    private int suitId = 0;

    /// <summary>
    /// Reward last clicked; it is set before GUIEvent(View) is raised because the View branch reads
    /// it.
    /// </summary>
    private Reward selectReward = null;

    private float X_1 = 0;
    private float X_2 = 0;
    private float Y_1 = 0;
    private float Y_2 = 0;
    /// <summary>
    /// Screen-space origin of the child area, needed because the slider works in absolute
    /// coordinates while drawing uses group-local ones.
    /// </summary>
    private int TEMP_X = 0;
    private int TEMP_Y = 0;
	public DailyFirstPayGUI(PayActivityMainGUI mainGUI)
	{
        pam = mainGUI;
    }

    public void SetGUIResourceList()
    {
        // guiRes is null until Init runs, so call this only after Init.
        Control.guiManager.guiResources.Add(guiRes);
    }

	public void Init()
	{
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_DailyFirstPayGUI;
        
        guiRes = new GUIResource("DailyFirstPayGUI", true, 0, 0);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // When no daily-first-pay activity exists, act and suit stay null, and later code that
        // reads act.start_time has no guard for that. An activity without packs leaves only suit
        // null, which the later code checks for.
        if (Control.rechargeAwardsManager.acts.TryGetValue((int)DailyType.DAILY_FIRST_PAY, out act))
        {
            image_1 = Resource.GetIcon(act.image_1, 1, 1);
            image_2 = Resource.GetIcon(act.image_2, 1, 1);

            if (act.packs != null && act.packs.Length > 0)
            {
                suit = act.packs[0].suits[0];
            }
        }

        widthSpace = guiRes.rects[18].width;

        // Example: a parent x of 100 and a SonGUIRect.x of 20 give TEMP_X = 120, so with
        // rects[9].x = 30 the slider rect starts at x = 150.
        this.TEMP_X = (int)this.pam.GetGUIData().x + (int)this.pam.SonGUIRect.x;
        this.TEMP_Y = (int)this.pam.GetGUIData().y + (int)this.pam.SonGUIRect.y;

        sliderControl = new SliderControl(
            new Rect(guiRes.rects[9].x + TEMP_X, guiRes.rects[9].y + TEMP_Y, guiRes.rects[9].width, guiRes.rects[9].height),
            Control.inputManager,
            this.pam.GetGUIData());

        SetSideWidth();
        sliderW = 0f;
        actTimeDes = string.Format("<color={0}>活动时间：</color><color={1}>{2}至{3}</color>"
            , CommonText.strTextColors[4], CommonText.strTextColors[1], act.start_time, act.end_time);

        X_1 = guiRes.rects[28].x - guiRes.rects[9].x;
        X_2 = guiRes.rects[27].x - guiRes.rects[9].x;
        Y_1 = guiRes.rects[28].y - guiRes.rects[9].y;
        Y_2 = guiRes.rects[27].y - guiRes.rects[9].y;
	}

    private void SetSideWidth()
    {
        if (suit == null)
        {
            sideWidth = 0;
        }
        else if (suit.prizes != null)
        {
            // The strip holds pas[1..] plus every prize, so it has pas.Length - 1 + prizes.Length
            // cells; with 4 pas, 2 prizes and a step of 80 that is 5 × 80 = 400.
            sideWidth = (suit.pas.Length + suit.prizes.Length - 1) * guiRes.rects[18].width;
        }
        else
        {
            sideWidth = (suit.pas.Length - 1) * guiRes.rects[18].width;
        }
    }

    private void Free()
    {
        {
            this.pam = null;
            if (this.guiRes != null)
            {
                this.guiRes.Free();
                this.guiRes = null;
            }
            this.gdata = null;

            // Icons are released by the same activity image keys that Init loaded them with.
            Resource.FreeIcon(act.image_1);
            Resource.FreeIcon(act.image_2);
            image_1 = null;
            image_2 = null;
            
            act = null;
            actTimeDes = null;

            sliderControl = null;
        }
    }
	
	public void Open()
	{
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
		this.gdata.isShow = true;
	}
	
	public void Close()
	{
		this.Free();
	}

    public void Action()
    {
        if ((this.sliderControl != null) && (this.gdata != null) && (this.gdata.isFocus))
        {
            // The offset updates only while the panel has focus, so the strip keeps its position
            // when focus moves elsewhere.
            sliderW = sliderControl.SliderLeftRight(sideWidth);
        }
    }

    public void Draw()
    {
        if ((this.gdata != null) && (this.gdata.isShow) && (this.pam != null))
        {
            // Inside this group every guiRes rect is relative to the parent's child area.
            GUI.BeginGroup(this.pam.SonGUIRect);
            this.ShowArea();
            GUI.EndGroup();

            if(this.sliderControl != null)
            {
                // The arrow is drawn after EndGroup, so the child-area clip does not cut it off.
                this.sliderControl.DrawFlashingArrow(true);
            }
        }
    }
	
	//主客户端显示区域
	private void ShowArea()
	{
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 10);//已购明细图片说明

        if (act != null)
        {
            GUI.DrawTexture(guiRes.rects[6], image_1);

            GUI.DrawTexture(guiRes.rects[14], image_2);

            if (suit != null)
            {
                // pas[0] is featured on its own here, which is why the strip loop starts at index
                // 1.
                Graphics.DrawRewardInfo(guiRes.rects[20], suit.pas[0], false);
                // An invisible button on the same rect catches clicks on the reward icon.
                if (GUI.Button(guiRes.rects[20], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    this.selectReward = suit.pas[0];
                    GUIEvent(GuiEventType.View);
                }

                GUI.Label(guiRes.rects[16], suit.pas[0].strName, CommonText.str20middleStyles[4]);//物品名

                //数量
                MyGUI.Label(guiRes.rects[8], act.packs[0].pack_value, CommonText.str22leftStyles[7]);
            }
        }

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        GUI.Label(guiRes.rects[7], "每日首充", CommonText.str26middleStyles[4]);//顶部活动标题


        GUI.BeginGroup(guiRes.rects[9]);//物品栏底板(背景)
        {
            // The outer group clips to the visible window; this inner group starts at sliderW, so
            // changing the offset moves every cell, and its width is sideWidth plus the window
            // width so the inner group does not clip cells.
            GUI.BeginGroup(new Rect(sliderW, 0, sideWidth + guiRes.rects[9].width, guiRes.rects[9].height));
            {
                //创建内部物品
                int temp = 0;
                if (suit != null && suit.pas != null)
                {
                    for (int i = 1; i < suit.pas.Length; i++)
                    {
                        // temp counts the cells already placed, so pas[i] lands in cell i - 1 at x
                        // = (i - 1) × widthSpace.
                        Rect rect = new Rect((temp) * widthSpace, 0, guiRes.rects[27].width, guiRes.rects[27].height);
                        Graphics.DrawRewardInfo(rect, suit.pas[i], false);

                        if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle))
                        {
                            this.selectReward = suit.pas[i];
                            GUIEvent(GuiEventType.View);
                        }
                        temp++;
                    }
                }

                //VIP奖励
                if (suit != null && suit.prizes != null)
                {
                    for (int i = 0; i < suit.prizes.Length; i++)
                    {
                        // Prizes continue after the pas cells: with 4 pas, temp is 3, so prize 0
                        // sits at 3 × widthSpace.
                        Rect rect = new Rect((temp + i) * widthSpace, 0, guiRes.rects[27].width, guiRes.rects[27].height);
                        Graphics.DrawRewardInfo(rect, suit.prizes[i], false);

                        if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle))
                        {
                            this.selectReward = suit.prizes[i];
                            GUIEvent(GuiEventType.View);
                        }
                    }
                }
            }
            GUI.EndGroup();
        }
        GUI.EndGroup();

        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);//活动说明图片

		//活动说明
		GUI.Label(guiRes.rects[29],
            string.Format("<color={0}>{1}</color>\n{2}", 
            CommonText.strTextColors[(int)ColorType.Gray],
            act.des, actTimeDes), CommonText.str22leftStyles[0]);

        // Without a pack there is no suit to claim or switch to, so the buttons are not drawn.
        if (suit == null)
        {
            return;
        }

        // times selects the button: 0 gives a gray claim button and a negative value a gray
        // already-claimed button, whose click results are ignored; a positive value gives a live
        // button showing the count.
        if (act.packs[0].times == 0)
        {
            MyGUI.Button(guiRes.rects[25], "领取", CommonStyle.buttonGrayStyle);
        }
        else if(act.packs[0].times < 0)
        {
            MyGUI.Button(guiRes.rects[25], "已领取", CommonStyle.buttonGrayStyle);
        }
        else if(MyGUI.Button(guiRes.rects[25], "领取(" + act.packs[0].times + ")", CommonStyle.buttonStyle))
        {
            this.act_id = act.id;
            this.pack_id = act.packs[0].id;
            // set_id follows suitId, so the claim is for the suit currently shown.
            this.set_id = act.packs[0].suits[suitId].id;
            GUIEvent(GuiEventType.GetDaily);
        }

        // The switch button is live only when the pack has more than one suit.
        if (act.packs[0].suits.Count <= 1)
        {
            MyGUI.Button(guiRes.rects[24], "套餐", CommonStyle.buttonGrayStyle);
        }
        else if (MyGUI.Button(guiRes.rects[24], "套餐(" + (suitId + 1) + ")", CommonStyle.buttonStyle))
        {
            GUIEvent(GuiEventType.Change);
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
        // The event type is recorded before the focus and input check, so it is stored even when
        // the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        if ((!this.gdata.isFocus) || (!Control.inputManager.GetState()))
        {
            return;
        }
        if (eventType == GuiEventType.GetDaily)//领取每日首充
		{
            Control.rechargeAwardsManager.GetAwards(true, this.act_id, this.pack_id, this.set_id, null);
		}
        else if (eventType == GuiEventType.Change)//套餐
        {
            // With 3 suits the index goes 0 → 1 → 2 → 0; with one suit it stays the same, and
            // nothing is swapped.
            int index = this.suitId;
            if (index + 1 < act.packs[0].suits.Count)
            {
                index++;
            }
            else if (index + 1 == act.packs[0].suits.Count)
            {
                index = 0;
            }
            if (index != suitId)
            {
                suitId = index;
                // Swapping suit changes what the strip draws, so sideWidth is recomputed
                // here.
                suit = act.packs[0].suits[index];
                SetSideWidth();
            }
        }
        else if (eventType == GuiEventType.View)//查看物品
        {
            // Type 1 opens the reward view, type 2 opens the props view by id, and any other type
            // does nothing.
            if (selectReward.iType == 1)
            {
                Control.packageManager.ViewReward(selectReward);
            }
            else if(selectReward.iType == 2)
            {
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps,
                    true, -1, selectReward.id, -1);
            }
        }
	}
	
	public void SetFoucs(bool ok)
	{
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            // Focus is forwarded so the slider follows the panel's focus state.
            sliderControl.SetFoucs(ok);
        }
    }
}
