/*
 * Shows one recharge activity's reward rows as a scrolling panel inside the child area of a parent
 * PayActivityMainGUI, one row per suit of each pack. Init looks up activity key 3, sizes the
 * scroll range from the suit count, and builds a slider in screen coordinates from the parent's
 * position. While focused, Action reads the slider offset each frame, and Draw shifts the row
 * group by that offset. A claim or reward click first stores ids or the clicked reward in fields
 * and then calls GUIEvent, which reads them. Close releases everything through Free, so Init must
 * run again before the panel is reused.
 */
using System;
using UnityEngine;

public class AccumulatedPayGUI : IGUI
{
    GUIResource guiRes;

    GuiData gdata;
    /// <summary>
    /// Parent panel. Its GUI data and SonGUIRect give this panel's screen offset and drawing group.
    /// </summary>
    PayActivityMainGUI pam;    
    SliderControl sliderControl;
    /// <summary>
    /// Vertical offset of the content group. Action writes it and ShowArea reads it.
    /// </summary>
    float sliderY;
    /// <summary>
    /// Extra scrollable height, equal to the number of rows times the row height. It is passed to
    /// the slider and also enlarges the inner content group.
    /// </summary>
    float sideHeight = 0;
    Activity act;
    string actTimeDes = string.Empty;
    float heightSpace;
    float widthSpace;
    /// <summary>
    /// Positions relative to the row background rects[14], so adding a row's tempY puts an element
    /// in that row.
    /// </summary>
    Rect rect_1, rect_2, rect_5, rect_8;
    /// <summary>
    /// Screen offset of the parent's child area. It turns rects that are relative to the panel into
    /// slider coordinates.
    /// </summary>
    int TEMP_X, TEMP_Y;
    /// <summary>
    /// Captured when a claim button is clicked, for GUIEvent(1) to send.
    /// </summary>
    int act_id, pack_id, set_id;
    /// <summary>
    /// Reward whose tip is requested, read by GUIEvent(2).
    /// </summary>
    Reward selectReward;

    public AccumulatedPayGUI(PayActivityMainGUI mainGUI)
    {
        pam = mainGUI;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_AccumulatedPayGUI;
        guiRes = new GUIResource("AccumulatedPayGUI");
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // If key 3 is absent, act becomes null and actTimeDes and sideHeight keep the values they
        // had before.
        if (Control.rechargeAwardsManager.acts.TryGetValue(3, out act))
        {
            int tempPackCount = 0;
            if (act.packs != null)
            {
                actTimeDes = string.Format("<color={0}>活动时间：</color><color={1}>{2}至{3}</color>", CommonText.strTextColors[4], CommonText.strTextColors[1], act.start_time, act.end_time);
                foreach (Pack p in act.packs)
                {
                    tempPackCount += p.suits.Count;
                }
                // Rows are counted per suit, not per pack: packs with 1 and 3 suits and a row
                // height of 100 give 4 × 100 = 400.
                sideHeight = tempPackCount * guiRes.rects[14].height;
            }
            else
            {
                actTimeDes = string.Empty;
                sideHeight = 0;
            }
        }
        heightSpace = guiRes.rects[14].height;//装套餐的背景和单个道具的背景高一致所以少写变量
        // Horizontal step between reward icons in a row.
        widthSpace = guiRes.rects[24].width;

        // Offsets of the reward icon, name label, unused slot and claim button from the row
        // background's origin.
        rect_1 = new Rect(guiRes.rects[23].x - guiRes.rects[14].x, guiRes.rects[23].y - guiRes.rects[14].y, guiRes.rects[23].width, guiRes.rects[23].height);
        rect_2 = new Rect(guiRes.rects[9].x - guiRes.rects[14].x, guiRes.rects[9].y - guiRes.rects[14].y, guiRes.rects[9].width, guiRes.rects[9].height);
        rect_5 = new Rect(guiRes.rects[26].x - guiRes.rects[14].x, guiRes.rects[26].y - guiRes.rects[14].y, guiRes.rects[26].width, guiRes.rects[26].height);
        rect_8 = new Rect(guiRes.rects[8].x - guiRes.rects[14].x, guiRes.rects[8].y - guiRes.rects[14].y, guiRes.rects[8].width, guiRes.rects[8].height);

        // Parent position plus its child-area position, for example 200 + 30 = 230 for X.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

        //闪白顶端，而addButton是Action执行后执行，会有间隙，所以要提前加载一次，为闪白自动底端的位置和新增控制项保证同一帧内发生
        sliderControl = new SliderControl(new Rect(guiRes.rects[16].x + TEMP_X, guiRes.rects[16].y + TEMP_Y, guiRes.rects[16].width, guiRes.rects[16].height), Control.inputManager, pam.GetGUIData());
        sliderControl.SlideToTop();
    }

    void Free()
    {
        //由于Control形式导致的代码在free时将空指针一起回收会导致引用set空指针抛出nullerror（因为关于界面的都是gui对象所以会短路）
        //这里暂只要注意在其界面打开之前也要手动把父界面传一下进来，如果释放就要注意自行set null
        pam = null;

        // The guard means a repeated Close does not call Free on a released resource.
        if (guiRes != null)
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
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
        // Needs gdata from Init. After Close it is null, so Init must run first.
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        // The offset changes only while the panel is focused. When it is not, Draw keeps the last
        // offset.
        if (sliderControl != null && gdata != null && gdata.isFocus)
        {
            sliderY = sliderControl.SliderUpDown(sideHeight, 0, false);
        }     
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow && pam != null)
        {
            // Everything ShowArea draws is positioned relative to the parent's child area.
            GUI.BeginGroup(pam.SonGUIRect);
            ShowArea();
            GUI.EndGroup();

            if (sliderControl != null)
            {
                // Drawn after the group is closed, so the group does not clip the arrow.
                sliderControl.DrawFlashingArrow(false);
            }
        }
    }

    void ShowArea()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 10);

        // The outer group clips to the visible list. The inner group moves the content by sliderY
        // and is sideHeight taller so that every row fits.
        GUI.BeginGroup(guiRes.rects[16]);
        
        GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[16].width, guiRes.rects[16].height + sideHeight));
        if (act.packs != null)
        {
            float tempY = 0;
            int allPackCount = 0;
            // Each suit of each pack takes one row, and tempY grows by heightSpace per row, for
            // example 0, 100, 200.
            for (int i = 0; i < act.packs.Length; i++)
            {
                for (int j = 0; j < act.packs[i].suits.Count; j++)
                {
                    Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[14].x, guiRes.rects[14].y + tempY, guiRes.rects[14].width, guiRes.rects[14].height), guiRes.images[15], 10);
                    // Packs with several suits label each one with its 1-based option number.
                    if (act.packs[i].suits.Count > 1)
                    {
                        GUI.Label(new Rect(rect_2.x, rect_2.y + tempY, rect_2.width, rect_2.height),act.packs[i].name+"<color=lime>[可选套餐"+(j+1)+"]</color>", CommonText.str22leftStyles[10]);
                    }
                    else
                    {
                        GUI.Label(new Rect(rect_2.x, rect_2.y + tempY, rect_2.width, rect_2.height), act.packs[i].name, CommonText.str22leftStyles[10]);
                    }

                    float tempPass = 0;
                    if (act.packs[i].suits[j].pas != null)
                    {
                        tempPass += act.packs[i].suits[j].pas.Length * widthSpace;
                    }
                    if (act.packs[i].suits[j].prizes != null)
                    {
                        tempPass += act.packs[i].suits[j].prizes.Length * widthSpace;
                    }
                    // The number of pas icons already placed, so prizes continue on the same row:
                    // with 2 pas, prize 0 sits at 2 × widthSpace.
                    int tempCount = 0;
                    if (act.packs[i].suits[j].pas != null)
                    {
                        for (int m = 0; m < act.packs[i].suits[j].pas.Length; m++)
                        {
                            Rect tempRect = new Rect(rect_1.x + m * widthSpace, rect_1.y + tempY, rect_1.width, rect_1.height);//防止闪图用tempX命名而不是相加前者
                            Graphics.DrawRewardInfo(tempRect, act.packs[i].suits[j].pas[m]);

                            //查看道具tips
                            if (GUI.Button(tempRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                            {
                                selectReward = act.packs[i].suits[j].pas[m];
                                GUIEvent(2);
                            }
                        }
                        tempCount = act.packs[i].suits[j].pas.Length;
                    }

                    if (act.packs[i].suits[j].prizes != null)
                    {
                        for (int m = 0; m < act.packs[i].suits[j].prizes.Length; m++)
                        {
                            Rect tempRect = new Rect(rect_1.x + (tempCount + m) * widthSpace, rect_1.y + tempY, rect_1.width, rect_1.height);//防止闪图用tempX命名而不是相加前者
                            Graphics.DrawRewardInfo(tempRect, act.packs[i].suits[j].prizes[m]);

                            //查看道具tips
                            if (GUI.Button(tempRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                            {
                                selectReward = act.packs[i].suits[j].prizes[m];
                                GUIEvent(2);
                            }
                        }
                    }
                    // times decides the button: 0 gives a gray claim label, a negative value gives
                    // a gray claimed label, and a positive value gives an active button that shows
                    // the count. Clicks on the gray buttons are ignored.
                    if (act.packs[i].times == 0)
                    {
                        MyGUI.Button(new Rect(rect_8.x, rect_8.y + tempY, rect_8.width, rect_8.height), "领取", CommonStyle.buttonGrayStyle);
                    }
                    else if (act.packs[i].times < 0)
                    {
                        MyGUI.Button(new Rect(rect_8.x, rect_8.y + tempY, rect_8.width, rect_8.height), "已领取", CommonStyle.buttonGrayStyle);
                    }
                    else
                    {
                        if (MyGUI.Button(new Rect(rect_8.x, rect_8.y + tempY, rect_8.width, rect_8.height), "领取(" + act.packs[i].times + ")", CommonStyle.buttonStyle35))
                        {
                            // The ids are stored before GUIEvent because GUIEvent reads these
                            // fields and not the loop variables.
                            act_id = act.id;
                            pack_id = act.packs[i].id;
                            set_id = act.packs[i].suits[j].id;
                            GUIEvent(1);
                        }
                    }
                    tempY += heightSpace;
                    allPackCount++;
                }
            
            }
            
        }
        GUI.EndGroup();
        GUI.EndGroup();
        // Drawn outside both groups, so the description and time line do not scroll.
        GUI.Label(guiRes.rects[29], string.Format("<color={0}>{1}</color>\n{2}", CommonText.strTextColors[10], act.des, actTimeDes), CommonText.str22leftStyles[0]);
    }

    /// <summary>
    /// 获得当前点击按钮
    /// </summary>
    /// <returns></returns>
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

    //action button
    public void GUIEvent(int eventType)
    {
        // The event type is recorded before the focus and input check, so it is recorded even when
        // the event is ignored.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        if (eventType == 1)
        {
            // Sends the ids captured by the last claim click.
            Control.rechargeAwardsManager.GetAwards(true,act_id,pack_id,set_id,null);
        }
        else if (eventType == 2)
        {
              // iType 1 opens the reward view and iType 2 opens the item view. Any other type does
              // nothing.
              if (selectReward.iType == 1)
              {
                  Control.packageManager.ViewReward(selectReward);
              }
              else if (selectReward.iType == 2)//道具
              {
                  Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, selectReward.id);
              }
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            // Focus goes to the slider as well, so both stay in step.
            sliderControl.SetFoucs(ok);
        }
    }
}
