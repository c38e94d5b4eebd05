/*
 * Runs a VIP-gated party activity panel drawn inside a parent pay-activity window's child
 * rectangle. Init loads the layout, places the seat-list slider in screen coordinates and asks the
 * activity manager for party data. UpdateData then copies the manager's party, minimum VIP level
 * and list height into fields and sets drawFlag, which Draw waits for. Window draws either a VIP
 * notice or the party details, a scrolling seat list and two action buttons, all routed through
 * GUIEvent. A seat button stores slectSeat and opens a player picker, whose callback
 * OnSelectPlayer sends the invite for that stored seat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武林酒会
/// </summary>
public class WulinPartyGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    // 默认的VIP等
    public int needVipLevel = -1;
    public WuLinParty wulinParty;
    /// <summary>
    /// Seat whose invite or replace button was clicked last; OnSelectPlayer reads its seatPosition
    /// when the picker returns.
    /// </summary>
    private WuLinParty.PartySeat slectSeat;
    /// <summary>
    /// Id of the player picked in the social picker; an id of 0 sends no invite.
    /// </summary>
    private int iSelectedFriend;
    /// <summary>
    /// Set when the picker opens and cleared after a pick that is not already seated, so only a
    /// picker opened by this panel can trigger an invite.
    /// </summary>
    private bool isInviting;
    private int selectPosition;

    /// <summary>
    /// 酒会滑动面板
    /// </summary>
    private SliderControl sliderControl1;
    /// <summary>
    /// 滑动框数据
    /// </summary>
    private float sliderY1;
    /// <summary>
    /// Total height of the seat list (seat count × row height). It is both the slider's scroll
    /// range and the inner group's height in Window.
    /// </summary>
    private float sideHeight1;
    /// <summary>
    /// 父界面
    /// </summary>
    private PayActivityMainGUI pam;

    /// <summary>
    /// Draw shows nothing until UpdateData has seen party data.
    /// </summary>
    public bool drawFlag;
    //VIP是否能达到
    public static bool isVipEnough = true;

    /// <summary>
    /// Screen offset of the parent's child area, so the slider's input rect lines up with where
    /// rects[25] is drawn inside the parent's group.
    /// </summary>
    int TEMP_X;
    int TEMP_Y;

    /// <summary>
    /// Init reads the parent's window data and SonGUIRect, and Draw clips to SonGUIRect, so the
    /// parent must be laid out before Init.
    /// </summary>
    public WulinPartyGUI(PayActivityMainGUI pam)
    {
        this.pam = pam;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Resources must load before the slider is built, because the slider rect comes from
    /// rects[25]. drawFlag is reset so the panel stays blank until UpdateData supplies data.
    /// </summary>
    public void Init()
    {
        this.drawFlag = false;
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_WulinPartyGUI;


        guiRes = new GUIResource("WulinPartyGUI", true, -1, -1);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        //加载父窗体坐标
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;

        // Example: parent x 100 and SonGUIRect.x 20 give TEMP_X 120, so a rects[25].x of 30 puts
        // the slider at screen x 150.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

        sliderControl1 = new SliderControl(
            new Rect(guiRes.rects[25].x + TEMP_X, guiRes.rects[25].y + TEMP_Y,
            guiRes.rects[25].width, guiRes.rects[25].height),
            Control.inputManager, pam.GetGUIData());

        //向服务器请求数据
        Control.prerogativeActivityManager.HandleWuLinPartyInit(true);
    }

    /// <summary>
    /// Does nothing while the manager has no party. If partySeats is null, sideHeight1 keeps its
    /// earlier value.
    /// </summary>
    public void UpdateData()
    {
        if (Control.prerogativeActivityManager.wulinParyt != null)
        {
            wulinParty = Control.prerogativeActivityManager.wulinParyt;

            needVipLevel = wulinParty.minVIPLevel;
            if (wulinParty.partySeats != null)
            {
                // Example: 5 seats with a rects[21] row height of 60 give a scroll content height
                // of 300.
                sideHeight1 = wulinParty.partySeats.Length * guiRes.rects[21].height;
            }

            Debuger.LogError("needVipLevel: " + needVipLevel);
            Debuger.LogError("VIPManager.iPlayerVIPLevel: " + VIPManager.iPlayerVIPLevel);

            drawFlag = true;
        }
    }

    /// <summary>
    /// Clears gdata and the other fields. Open, GUIEvent and SetFoucs dereference gdata, so Init
    /// must run again before this panel is reused.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        sliderControl1 = null;
        pam = null;
        isVipEnough = false;
        needVipLevel = -1;
    }

    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0);
        gdata.isShow = true;
    }
    public void Close()
    {
        Free();
    }

    /// <summary>
    /// Scrolls only while the panel is shown and focused. The returned offset is stored in
    /// sliderY1, which Window uses as the inner group's y.
    /// </summary>
    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            if (sliderControl1 != null)
            {
                sliderY1 = sliderControl1.SliderUpDown(sideHeight1, 0);
            }
        }
    }

    /// <summary>
    /// Window's rects are relative to the parent's SonGUIRect group. The slider arrow is drawn
    /// after the group closes, in the slider's own coordinates.
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow && drawFlag)
        {
            if (pam == null)
            {
                return;
            }

            GUI.BeginGroup(pam.SonGUIRect);

            Window();

            GUI.EndGroup();

            if (sliderControl1 != null)
            {
                sliderControl1.DrawFlashingArrow(false);
            }
        }
    }

    /// <summary>
    /// Example: needVipLevel 3 and player level 2 show only the notice. The other branch sets three
    /// shared button styles to size 16 and restores them at the end, so other windows using those
    /// styles keep their sizes.
    /// </summary>
    private void Window()
    {
        if (VIPManager.iPlayerVIPLevel < needVipLevel)
        {
            GUI.DrawTexture(guiRes.rects[28], guiRes.images[28]);
            GUI.DrawTexture(guiRes.rects[5], guiRes.images[47]);
            MyGUI.Label(guiRes.rects[6], string.Format("只有VIP{0}级别以上的玩家才能开启酒会\n您目前VIP等级为{1}，尚未达到条件", needVipLevel, VIPManager.iPlayerVIPLevel), CommonText.str24middleStyles[1]);
        }
        else
        {
            int oldFontSize35 = CommonStyle.buttonStyle35.fontSize;
            int oldFontSize32 = CommonStyle.buttonStyle32.fontSize;
            int oldGrayFontSize = CommonStyle.buttonGrayStyle.fontSize;

            CommonStyle.buttonStyle35.fontSize = CommonFont.Size16;
            CommonStyle.buttonStyle32.fontSize = CommonFont.Size16;
            CommonStyle.buttonGrayStyle.fontSize = CommonFont.Size16;

            //背景1
            Graphics.DrawTextureWithPixBorder(guiRes.rects[47], guiRes.images[47], 10);
            GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
            //各种花儿
            GUI.DrawTexture(guiRes.rects[46], guiRes.images[46]);

            //背景2
            Graphics.DrawTextureWithPixBorder(guiRes.rects[49], guiRes.images[47], 10);

            //标识边框
            GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
            MyGUI.Label(guiRes.rects[12], "活动时间：", CommonText.str20leftStyles[10]);
            MyGUI.Label(guiRes.rects[48], "活动说明：", CommonText.str20leftStyles[10]);

            GUI.Label(guiRes.rects[9], "当前vip等级：", CommonText.str20leftStyles[10]);
            GUI.Label(guiRes.rects[10], "可发起酒会次数：", CommonText.str20leftStyles[10]);
            GUI.Label(guiRes.rects[13], "酒会席位：", CommonText.str20leftStyles[10]);
            GUI.Label(guiRes.rects[18], "出席好友：", CommonText.str24leftStyles[4]);
            GUI.Label(guiRes.rects[30], "本轮酒会状态：", CommonText.str20leftStyles[10]);

            // Without party data, both action buttons are drawn gray and their click results are
            // discarded.
            if (wulinParty != null)
            {
                //几行字
                if (wulinParty.activityTime.Length > 0)
                {
                    MyGUI.Label(guiRes.rects[4], wulinParty.activityTime, CommonText.str20leftStyles[11]);
                }
                else
                {
                    MyGUI.Label(guiRes.rects[4], "暂无活动", CommonText.str20leftStyles[1]);
                }

                MyGUI.Label(guiRes.rects[7], wulinParty.activityDes, CommonText.str18leftStyles[10]);
                
                GUI.Label(guiRes.rects[16], "V" + VIPManager.iPlayerVIPLevel, CommonText.str20leftStyles[4]);
                GUI.Label(guiRes.rects[11], wulinParty.leftCount.ToString(), CommonText.str20leftStyles[4]);
                GUI.Label(guiRes.rects[14], wulinParty.seatCount.ToString(), CommonText.str20leftStyles[4]);

                // A countdown shows while the party timer has time left; with no timer or no time
                // left, the ended text shows.
                if (wulinParty.wulinPartyTimeEvent != null && wulinParty.wulinPartyTimeEvent.GetSurplusTime() > 0)
                {
                    GUI.Label(guiRes.rects[22], "剩" + Utils.GetTime(wulinParty.wulinPartyTimeEvent.GetSurplusTime()), CommonText.str20leftStyles[10]);
                }
                else
                {
                    GUI.Label(guiRes.rects[22], "已结束", CommonText.str20leftStyles[10]);
                }

                //滑动表(滑动框)
                GUI.BeginGroup(guiRes.rects[25]);
                // The outer group clips to the list area. This inner group, shifted by the slider
                // offset and sideHeight1 tall, makes the rows scroll.
                GUI.BeginGroup(new Rect(0, sliderY1, guiRes.rects[25].width, sideHeight1));
                if (wulinParty.partySeats != null && wulinParty.partySeats.Length > 0)
                {
                    for (int i = 0; i < wulinParty.partySeats.Length; i++)
                    {
                        float baseX = -guiRes.rects[25].x;
                        // Row rects are in window coordinates, so the list origin is subtracted
                        // and each row moves down by one row height. Example: rects[25].y 200,
                        // rects[19].y 210, height 60: row 2 label at y 130.
                        float baseY = -guiRes.rects[25].y + i * guiRes.rects[21].height;
                        GUI.Label(new Rect(guiRes.rects[19].x + baseX, guiRes.rects[19].y + baseY, guiRes.rects[19].width, guiRes.rects[19].height),
                            wulinParty.partySeats[i].seatName, CommonText.str20leftStyles[10]);

                        // A roleID of -1 marks an empty seat. Both branches store the seat and
                        // raise event 4; only the label and button text differ.
                        if (wulinParty.partySeats[i].roleID == -1)
                        {
                            GUI.Label(new Rect(guiRes.rects[34].x + baseX, guiRes.rects[34].y + baseY, guiRes.rects[34].width, guiRes.rects[34].height),"暂无", CommonText.str20leftStyles[10]);
                            if (MyGUI.Button(new Rect(guiRes.rects[36].x + baseX, guiRes.rects[36].y + baseY, guiRes.rects[36].width, guiRes.rects[36].height),
                                "邀请好友", CommonStyle.buttonStyle35))
                            {
                                //如果滑动太长，滑入其中按钮。
                                if (sliderControl1.IsClick)
                                {
                                    slectSeat = wulinParty.partySeats[i];
                                    GUIEvent(4);
                                }
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(guiRes.rects[34].x + baseX, guiRes.rects[34].y + baseY, guiRes.rects[34].width, guiRes.rects[34].height), wulinParty.partySeats[i].roleName, CommonText.str20leftStyles[10]);

                            //按钮面板
                            if (MyGUI.Button(new Rect(guiRes.rects[36].x + baseX, guiRes.rects[36].y + baseY, guiRes.rects[36].width, guiRes.rects[36].height),
                                "更换", CommonStyle.buttonStyle35))
                            {
                                //如果滑动太长，滑入其中按钮。
                                if (sliderControl1.IsClick)
                                {
                                    slectSeat = wulinParty.partySeats[i];
                                    GUIEvent(4);
                                }
                            }
                        }
                    }
                }
                GUI.EndGroup();
                GUI.EndGroup();

                //发起酒会
                if (wulinParty.leftCount > 0)
                {
                    if (MyGUI.Button(guiRes.rects[23],
                    "发起酒会", CommonStyle.buttonStyle32))
                    {
                        GUIEvent(2);
                    }
                }
                else
                {
                    MyGUI.Button(guiRes.rects[23],
                    "发起酒会", CommonStyle.buttonGrayStyle);
                }


                //酒会助兴
                if (wulinParty.wulinPartyTimeEvent != null && wulinParty.wulinPartyTimeEvent.GetSurplusTime() > 0)
                {
                    if (MyGUI.Button(guiRes.rects[32],
                    "酒会助兴", CommonStyle.buttonStyle32))
                    {
                        GUIEvent(1);
                    }
                }
                else
                {
                    MyGUI.Button(guiRes.rects[32],
                    "酒会助兴", CommonStyle.buttonGrayStyle);
                }
            }
            else
            {
                MyGUI.Button(guiRes.rects[23],
                "发起酒会", CommonStyle.buttonGrayStyle);
                MyGUI.Button(guiRes.rects[32],
                "酒会助兴", CommonStyle.buttonGrayStyle);
            }

            CommonStyle.buttonStyle35.fontSize = oldFontSize35;
            CommonStyle.buttonStyle32.fontSize = oldFontSize32;
            CommonStyle.buttonGrayStyle.fontSize = oldGrayFontSize;
        }
    }

    /// <summary>
    /// The event type is always recorded in the GUI manager, but it is acted on only when focused
    /// and the input manager's state allows it. Type 0 closes the panel, 1 sends the boost request,
    /// 2 starts the party and 4 opens the player picker. No other type has a case.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (gdata.isFocus && Control.inputManager.GetState())
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0);
            switch (eventType)
            {
                case 0:
                    Control.guiManager.CloseGUI(GUIDef.GUI_WulinPartyGUI);
                    break;
                case 1:
                    Control.prerogativeActivityManager.HandleWuLinPartyRecharge(true);
                    break;
                case 2:
                    // With every seat filled the start request goes out at once; otherwise a
                    // confirmation dialog asks first.
                    if (CheckSeats())
                    {
                        Control.prerogativeActivityManager.HandleWuLinPartyStart(true);
                    }
                    else
                    {
                        PatryStartQuestion q = new PatryStartQuestion();
                        QuestionGUI g = new QuestionGUI("嘉宾座位尚未满席，确定要发起酒会吗？", q);
                        Control.guiManager.OpenGUI(g);
                    }
                    break;
                case 4:
                    isInviting = true;

                    Vector3 pos = Input.mousePosition;
                    // Unity's mouse y counts from the bottom, while GUI y counts from the top.
                    // Example: screen height 720 and mouse y 100 give 620, so the picker opens at
                    // the cursor.
                    pos.y = Screen.height - pos.y;

                    KeyValuePair<SocialType, string>[] tabs = new KeyValuePair<SocialType, string>[]
                    {
                    new KeyValuePair<SocialType, string>(SocialType.Friend,"好友"),
                    new KeyValuePair<SocialType, string>(SocialType.Contact,"最近联系"),
                    };

                    Control.guiManager.OpenGUI(new SocialMiniGUI(pos, OnSelectPlayer, tabs));
                    break;
            }
        }
    }

    /// <summary>
    /// Also passes focus to the slider, so scrolling stops when this panel loses focus.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;

        if (sliderControl1 != null)
        {
            sliderControl1.SetFoucs(ok);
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

    /// <summary>
    /// Handles the confirmation for starting with empty seats. OK sends the start request, and both
    /// choices dismiss the dialog with the parameterless CloseGUI.
    /// </summary>
    public class PatryStartQuestion : IGUIEvent
    {
        public void ProcessOK()
        {
            Control.prerogativeActivityManager.HandleWuLinPartyStart(true);
            Control.guiManager.CloseGUI();
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI();
        }
    }

    /// <summary>
    /// 检查嘉宾座位是否已经满席
    /// </summary>
    /// <returns></returns>
    private bool CheckSeats()
    {
        if (wulinParty != null && wulinParty.partySeats != null && wulinParty.partySeats.Length > 0)
        {
            for (int i = 0; i < wulinParty.partySeats.Length; i++)
            {
                if (wulinParty.partySeats[i] == null)
                {
                    continue;
                }

                if (wulinParty.partySeats[i].roleID == -1)
                {
                    return false;
                }
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// 检测好友是否已在当前酒会席位中
    /// </summary>
    private bool IsInSeat(int role)
    {
        Debuger.LogError("检测好友是否已在当前酒会席位中");
        if (role == PlayerManager.player.id)
        {
            return true;
        }
        if (wulinParty != null )
        {
            Debuger.LogError("酒会不为空");
            if (wulinParty.partySeats == null)
            {
                Debuger.LogError("酒会席位为空");
                return false;
            }

            for (int i = 0; i < wulinParty.partySeats.Length; i++)
            {
                if (wulinParty.partySeats[i] == null)
                {
                    continue;
                }

                if (wulinParty.partySeats[i].roleID == role)
                {
                    Debuger.LogError("好友已在当前酒会席位中");
                    return true;
                }
            }
        }

        Debuger.LogError("酒会为空");
        return false;
    }

    /// <summary>
    /// Callback from the social picker opened by event 4. An already-seated pick shows a 2-second
    /// tip and leaves isInviting unchanged. Any other pick sends the invite for slectSeat's
    /// position, if inviting and the id is nonzero.
    /// </summary>
    private void OnSelectPlayer(SocialBody role, SocialType type, string tag_name)
    {
        if (IsInSeat(role.id))
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "邀请对象已经在酒会中了", CommonText.textColors[7]));
        }
        else
        {
            //邀请好友
            iSelectedFriend = role.id;

            if (isInviting)
            {
                if (iSelectedFriend != 0 )
                {
                    Control.prerogativeActivityManager.HandleWuLinPartyInvite(true, slectSeat.seatPosition, iSelectedFriend);
                }
            }
            isInviting = false;
        }
    }
}
