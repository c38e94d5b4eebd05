/*
 * Builds and runs the team-dungeon selection window: a vertical list of checkpoints split into two
 * tabs, a detail panel for the selected one with its rewards, and Enter / Create Room buttons
 * gated by a daily entry count. Checkpoint lists and entry counters are static, so they survive
 * between openings. The static InitTeamZoneInfo and InitCheckpointIndetailInfoData fill them from
 * server messages, and InitEnterTime turns them into remaining counts using VIP permissions. On
 * the instance side, Init either asks FubenManager for data or calls InitInfo on the cached lists.
 * Draw then calls Window, which calls DrawCrossings, DrawSelectCrossing and DrawAward. Every click
 * in those methods is routed through GUIEvent by an integer code.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using ComponentEngine;

/// <summary>
/// Window object for team dungeons; instance fields hold layout, scroll and selection, while static
/// fields hold the server data and counters shared by every instance.
/// </summary>
public class TeamFubenGUI : IGUI
{
    private GuiData gData;
    private GUIResource guiRes;
    /// <summary>
    /// Tab labels with a newline between characters so each label stacks vertically in a one-column
    /// grid; InitTeamZoneInfo replaces the array with labels only for categories that have entries,
    /// and InitInfo scales the tab rect height by its length.
    /// </summary>
    private static string[] ShowNames = new string[] { "精\n英", "困\n难" };
    /// <summary>
    /// Value returned by the SelectionGrid this frame; when it differs from iSelectTab, event 2
    /// switches the shown list and then copies it into iSelectTab.
    /// </summary>
    private int iClickTab = 0;
    private int iSelectTab = 0;
    /// <summary>
    /// Row index drawn with the selection frame; set to -1 by a tab switch so no row is highlighted
    /// and any row click counts as a new selection in event 8.
    /// </summary>
    private int iSelectCrossing = 0;
    /// <summary>
    /// Row pressed in DrawCrossings, stored before raising event 8 so GUIEvent knows which row to
    /// select.
    /// </summary>
    private int iClickCrossing = 0;
    /// <summary>
    /// Reward whose icon was pressed, stored before raising event 7 so GUIEvent can pass it to the
    /// reward viewer.
    /// </summary>
    private Reward clickAward = null;
    private Rect tabRect;
    /// <summary>
    /// Vertical scroller for the checkpoint list; its MaxLength is set to row count times the row
    /// template height.
    /// </summary>
    private Slide teamSlide;
    /// <summary>
    /// Counts entries used today as read from the server and raised by ReduceEnterTime; it is an
    /// input to iSurplusTime in InitEnterTime.
    /// </summary>
    private static int iHadEnterTime = 0;//已进入的时间;
    /// <summary>
    /// Count of bought entries; raised by ModifyEnterTime and used both to add entries and to
    /// reduce remaining purchases.
    /// </summary>
    private static int iHadBuyTime = 0;//已购买的次数;
    /// <summary>
    /// Entries still available, recomputed in InitEnterTime as free + bought - entered and clamped
    /// at zero; Enter and Create Room open the buy prompt when it is zero.
    /// </summary>
    private static int iSurplusTime = 5;//剩余进入次数//副本次数=元宝次数；
    public static int iIngotForBuy = 5;//购买一次需要的元宝;
    private static int iTimeByBuy = 0;
    /// <summary>
    /// Purchases still allowed today, recomputed in InitEnterTime as VIP total - bought and clamped
    /// at zero; ShowBuyQuestion shows a refusal when it is zero.
    /// </summary>
    private static int iSurplusBuyTime = 0;//剩余购买次数
    /// <summary>
    /// Currency type for one purchase as read from the server; ShowBuyQuestion uses it as an index
    /// into EnumManager.strEnumEconomicValue for the prompt text.
    /// </summary>
    public static int bTypeForBuyTime=-1;
    /// <summary>
    /// Amount of that currency for one purchase, shown in the buy prompt.
    /// </summary>
    public static int iValueForBuyTime=0;
    private static int iCurrVipLevel =0;
    //外部数据;
    private static List<CheckpointData> eliteFubens = null;
    /// <summary>
    /// Hard checkpoints, filled the same way and shown under the other tab.
    /// </summary>
    private static List<CheckpointData> difficultyFubens = null;
    /// <summary>
    /// Points at the same list object as eliteFubens or difficultyFubens, so changes to those lists
    /// appear here without reassignment.
    /// </summary>
    private static List<CheckpointData> currShowFubens = null;
    /// <summary>
    /// Set by InitTeamZoneInfo and reset by ClearTeamZoneInfo; Init uses it to choose between
    /// requesting data and building the view from the cached lists.
    /// </summary>
    private static bool hadGetData = false;
    /// <summary>
    /// Checkpoint shown in the detail panel; while null, the Enter and Create Room buttons are
    /// drawn grey and do nothing.
    /// </summary>
    private CheckpointData currCrossing = null;
    /// <summary>
    /// Three star slots for the appraisal rating, positioned relative to a list row.
    /// </summary>
    private Rect[] starRect;
    /// <summary>
    /// Three slots for one page of random rewards.
    /// </summary>
    private Rect[] awardRects;
    /// <summary>
    /// Index into finishAward of the first reward drawn; events 5 and 6 move it by one page of
    /// three.
    /// </summary>
    private int iStartAwardIndex = 0;

    /// <summary>
    /// Hands this window's layout resource to the GUI manager's resource list.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Creates the window data and layout, derives star and reward slots from the layout rects,
    /// creates the scroller, then either requests team zone data or builds the view from cached
    /// lists.
    /// </summary>
    public void Init()
    {
        //父数据初始化;
        gData = new GuiData();
        gData.isShow = false;
        gData.id = GUIDef.GUI_TeamFubenGUI;
        gData.isSingleUI = true;

        //GUIResource初始化;
        guiRes = new GUIResource("TeamFubenGUI", true, -1, -1);

        //材质更新;
        gData.x = (int)guiRes.ox;
        gData.y = (int)guiRes.oy;
        gData.width = guiRes.width;
        gData.height = guiRes.height;

        // The star slots come from three fixed rects in the layout, in the left-to-right order
        // used for filling stars.
        starRect = new Rect[3];
        starRect[0] = guiRes.rects[5];
        starRect[1] = guiRes.rects[15];
        starRect[2] = guiRes.rects[16];

        awardRects = new Rect[3];
        // Each reward slot copies rects[60] and steps its x by the gap between rects[60] and
        // rects[61]; e.g. x of 100 and 180 gives slots at 100, 180 and 260, all with the size of
        // rects[60].
        for (int i = 0; i < 3; i++)
        {
            awardRects[i] = guiRes.rects[60];
            awardRects[i].x = guiRes.rects[60].x + (guiRes.rects[61].x - guiRes.rects[60].x) * i;
        }

        // Gives currShowFubens an empty list, so the Count checks in InitInfo and DrawCrossings
        // have something to read when neither category is assigned.
        currShowFubens = new List<CheckpointData>();
        teamSlide = new Slide(guiRes.rects[36], Control.inputManager, -1, SlideType.UpDown, 1000);

        // When nothing has been fetched, only the request is sent here and the list stays empty;
        // with cached data, InitInfo selects a tab, loads icons and computes counts right away.
        if (!hadGetData)
        {
            FubenManager.HandleInitTeamzoneInfo(true, null);
        }
        else
        {
            InitInfo();
        }
    }

    public void Open()
    {
        gData.isShow = true;
    }

    /// <summary>
    /// Frees every loaded checkpoint and reward icon, then drops the window data; Action and Draw
    /// check gData for null, so they stop working after this.
    /// </summary>
    public void Close()
    {
        FreeIcons();
        gData.isShow = false;
        gData = null;
        guiRes.Free();
    }

    /// <summary>
    /// Only the scroller needs per-frame updating; all button handling happens inside Draw.
    /// </summary>
    public void Action()
    {
        if (gData == null || !gData.isShow)
            return;

        if (teamSlide != null)
        {
            teamSlide.Update();
        }
    }

    /// <summary>
    /// The group makes every layout rect relative to the window origin at gData.x and gData.y.
    /// </summary>
    public void Draw()
    {
        if (gData != null && gData.isShow)
        {
            GUI.BeginGroup(new Rect(gData.x, gData.y, gData.width, gData.height));
            Window(gData.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Immediate-mode drawing: later calls paint over earlier ones, and buttons report clicks while
    /// they are drawn, so this order sets both layering and handling order.
    /// </summary>
    private void Window(int windowId)
    {
        //标题;
        GUI.Label(guiRes.rects[76], "组队副本", CommonText.str30leftStyles[12]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3],80);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[74], guiRes.images[74], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[40], guiRes.images[74], 10);

        GUI.DrawTexture(guiRes.rects[53], guiRes.images[53]);
        GUI.DrawTexture(guiRes.rects[54], guiRes.images[54]);

        GUI.DrawTexture(guiRes.rects[37], guiRes.images[37]);
        GUI.DrawTexture(guiRes.rects[38], guiRes.images[38]);

        GUI.Label(guiRes.rects[73], "本日可进入次数：", CommonText.str18leftStyles[10]);

        GUI.Label(guiRes.rects[75], iSurplusTime.ToString(), CommonText.str24middleStyles[5]);

        // The round plus button beside the entry count opens the purchase prompt through event 4.
        if (GUI.Button(guiRes.rects[39], string.Empty, CommonStyle.addButtonCircleStyle))
        {
            GUIEvent(4);
        }

        DrawCrossings();
        DrawSelectCrossing();

        // One column, so each tab label gets one row of tabRect; the grid returns the clicked
        // index or the current selection.
        iClickTab = GUI.SelectionGrid(tabRect, iSelectTab, ShowNames, 1, CommonStyle.buttonStyle3);

        // With a single tab there is nothing to switch to, so event 2 is only raised when two
        // labels exist.
        if (ShowNames.Length > 1 && iClickTab != iSelectTab)
        {
            GUIEvent(2);
        }

        if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(1);
        }
    }

    /// <summary>
    /// Shifts a rect by a scroll or row offset and keeps its size; used for every element drawn
    /// inside a list row.
    /// </summary>
    private Rect OffsetRect(Rect rect, Vector2 pos)
    {
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    /// <summary>
    /// Draws the fixed captions of the detail panel, then the selected checkpoint's values and
    /// rewards and the two action buttons, wiring those buttons to events 9 and 3.
    /// </summary>
    private void DrawSelectCrossing()
    {
        GUI.Label(guiRes.rects[41], "推荐战力：", CommonText.str20leftStyles[14]);
        GUI.Label(guiRes.rects[43], "副本难度：", CommonText.str20leftStyles[14]);
        GUI.Label(guiRes.rects[45], "限定时间：", CommonText.str20leftStyles[14]);
        GUI.Label(guiRes.rects[46], "通关条件：", CommonText.str20leftStyles[14]);
        GUI.Label(guiRes.rects[44], "消耗体力：", CommonText.str20leftStyles[14]);
        GUI.Label(guiRes.rects[47], "进入次数：", CommonText.str20leftStyles[14]);

        GUI.DrawTexture(guiRes.rects[55], guiRes.images[55]);
        GUI.Label(guiRes.rects[57], "首通奖励 ", CommonText.str16middleStyles[0]);
        GUI.DrawTexture(guiRes.rects[56], guiRes.images[55]);
        GUI.Label(guiRes.rects[58], "随机奖励 ", CommonText.str16middleStyles[10]);


        // Shows the same shared remaining count as the header.
        GUI.Label(guiRes.rects[52], iSurplusTime.ToString(), CommonText.str20leftStyles[9]);

        // With no selection, the buttons are drawn only for appearance and their click result is
        // ignored.
        if (currCrossing == null)
        {
            GUI.Button(guiRes.rects[64], "进入", CommonStyle.buttonGrayStyle);
            GUI.Button(guiRes.rects[66], "创建房间", CommonStyle.buttonGrayStyle);
        }
        else
        {
            // These values come from InitCheckpointIndetailInfoData and stay at their defaults
            // until that reply has been processed for this checkpoint.
            GUI.Label(guiRes.rects[72], currCrossing.iFighting.ToString(), CommonText.str20leftStyles[9]);
            GUI.Label(guiRes.rects[42], currCrossing.strDifficult, CommonText.str20leftStyles[9]);
            GUI.Label(guiRes.rects[48], currCrossing.iSpentTili.ToString(), CommonText.str20leftStyles[9]);
            GUI.Label(guiRes.rects[49], currCrossing.strLimitTime, CommonText.str20leftStyles[9]);
            GUI.Label(guiRes.rects[51], currCrossing.strFinish, CommonText.str20leftStyles[9]);
            DrawAward(currCrossing.firstFinishAward, currCrossing.finishAward);

            // State 2 draws both buttons grey and ignores clicks; in any other state Enter raises
            // event 9 and Create Room raises event 3.
            if (currCrossing.state == 2)
            {
                MyGUI.Button(guiRes.rects[64], "进入", CommonStyle.buttonGrayStyle);
                MyGUI.Button(guiRes.rects[66], "创建房间", CommonStyle.buttonGrayStyle);
            }
            else
            {
                if (MyGUI.Button(guiRes.rects[64], "进入", CommonStyle.buttonStyle21))
                {
                    GUIEvent(9);
                }

                if (MyGUI.Button(guiRes.rects[66], "创建房间", CommonStyle.buttonStyle32))
                {
                    GUIEvent(3);
                }
            }
        }
    }

    /// <summary>
    /// Draws the first element of the first-clear reward list in one slot and one page of up to
    /// three random rewards, with paging arrows; each icon is an invisible button that opens the
    /// reward view.
    /// </summary>
    private void DrawAward(Reward[] firstAward,Reward[] finishAward)
    {
        if (firstAward != null && firstAward.Length > 0)
        {
            // The quality value indexes the square background texture drawn under the icon.
            GUI.DrawTexture(guiRes.rects[59], CommonTexture2.PropsColorBGSquare[firstAward[0].iQuality]);
            GUI.DrawTexture(guiRes.rects[59], firstAward[0].texIcon);

            // The overlay from layout image 79 is drawn on the first-clear reward once the
            // selected checkpoint has an appraisal above zero.
            if (currCrossing.iAppraisal > 0)
            {
                GUI.DrawTexture(guiRes.rects[79], guiRes.images[79]);
            }
            // clickAward is set before GUIEvent runs because event 7 reads it to choose what to
            // show.
            if (GUI.Button(guiRes.rects[59], string.Empty,GUIStyle.none))
            {
                clickAward = firstAward[0];
                GUIEvent(7);
            }
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[59], guiRes.images[59]);
        }

        if (finishAward != null && finishAward.Length > 0)
        {
            int index = 0;
            // The loop starts at the page offset and stops after three slots; e.g. with 7 rewards
            // and an offset of 3, rewards 3, 4 and 5 are drawn; with an offset of 6, only reward 6
            // is drawn.
            for (int i = iStartAwardIndex; i < finishAward.Length; i++)
            {
                if(index >= 3)
                {
                    break;
                }

                GUI.DrawTexture(awardRects[index], CommonTexture2.PropsColorBGSquare[finishAward[i].iQuality]);
                GUI.DrawTexture(awardRects[index], finishAward[i].texIcon);
                if (GUI.Button(awardRects[index], string.Empty, GUIStyle.none))
                {
                    clickAward = finishAward[i];
                    GUIEvent(7);
                }
                index++;
            }

            // The left arrow appears only when an earlier page exists; the short-circuit means the
            // button is not even drawn at offset 0.
            if (iStartAwardIndex >= 1 && GUI.Button(guiRes.rects[78], string.Empty,CommonStyle.leftPageBtnSmallStyle))
            {
                GUIEvent(5);
            }
            // The right arrow appears only when rewards remain beyond this page; e.g. 7 rewards at
            // offset 3 shows it because 6 < 7, but at offset 6 it does not.
            if (iStartAwardIndex + 3 < finishAward.Length && GUI.Button(guiRes.rects[80],string.Empty, CommonStyle.rightPageBtnSmallStyle))
            {
                GUIEvent(6);
            }
        }
        else
        {
            // With no random rewards, including before detail data arrives, three empty
            // placeholder slots are drawn instead.
            GUI.DrawTexture(guiRes.rects[60], guiRes.images[60]);
            GUI.DrawTexture(guiRes.rects[61], guiRes.images[61]);
            GUI.DrawTexture(guiRes.rects[62], guiRes.images[62]);
        }
    }

    /// <summary>
    /// Draws every row of the shown list inside the clipped list area, offset by the scroll
    /// position, and turns each row into a selection button.
    /// </summary>
    private void DrawCrossings()
    {
        if (currShowFubens == null || currShowFubens.Count < 1)
            return;

        // Subtracting the origin of the row template rects[35] makes template rects relative to
        // that row; e.g. a template at (50,80) and an element at (60,90) draws at (10,10) in row
        // 0, plus the scroll offset.
        Vector2 currPos = new Vector2(-guiRes.rects[35].x, teamSlide.CurrSlidePos - guiRes.rects[35].y);
        // Rows outside the list area rect are clipped by this group.
        GUI.BeginGroup(guiRes.rects[36]);
        for (int i = 0; i < currShowFubens.Count; i++)
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[31],currPos), currShowFubens[i].fubenIcon);
            GUI.DrawTexture(OffsetRect(guiRes.rects[14], currPos), guiRes.images[14]);
            GUI.DrawTexture(OffsetRect(guiRes.rects[10], currPos), guiRes.images[10]);

            // State 2 shows layout image 77, the strOpen text and three empty stars; any other
            // state shows the description, the monster icon over a circle background and stars
            // filled up to the appraisal.
            if (currShowFubens[i].state == 2)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[4], currPos), guiRes.images[77]);
                MyGUI.Label(OffsetRect(guiRes.rects[7], currPos), currShowFubens[i].strOpen, CommonText.str20middleStyles[0], 1);

                for (int j = 0; j < starRect.Length; j++ )
                {
                    GUI.DrawTexture(OffsetRect(starRect[j], currPos), guiRes.images[16]);
                }
            }
            else
            {
                MyGUI.Label(OffsetRect(guiRes.rects[7], currPos), currShowFubens[i].strDes, CommonText.str16upperleftStyles[10], 1);
                GUI.DrawTexture(OffsetRect(guiRes.rects[4], currPos), CommonTexture2.PropsColorBGCircle[0]);
                // monsterIcon is drawn as a texture, so this is a Unity object test; it is false
                // when no icon was loaded or it has been destroyed.
                if (currShowFubens[i].monsterIcon)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[4], currPos), currShowFubens[i].monsterIcon);
                }

                for (int j = 0; j < starRect.Length; j++)
                {
                    GUI.DrawTexture(OffsetRect(starRect[j], currPos), guiRes.images[16]);
                    // Each slot gets an empty star first and a filled one on top when the
                    // appraisal exceeds its index; e.g. an appraisal of 2 fills slots 0 and 1 and
                    // leaves slot 2 empty.
                    if (currShowFubens[i].iAppraisal > j)
                    {
                        GUI.DrawTexture(OffsetRect(starRect[j], currPos), guiRes.images[5]);
                    }
                }
            }

            if (i == iSelectCrossing)
            {
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[31], currPos), CommonTexture2.SelectFrameWidth, 30);
            }

            // An invisible button covers the whole row; the row index is stored before event 8 so
            // GUIEvent knows which row to select.
            if (GUI.Button(OffsetRect(guiRes.rects[31], currPos),string.Empty,GUIStyle.none))
            {
                iClickCrossing = i;
                GUIEvent(8);
            }

            // Moves the offset down one row template height for the next checkpoint.
            currPos.y += guiRes.rects[35].height;
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// Reports no button index to callers.
    /// </summary>
    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gData;
    }

    /// <summary>
    /// Central dispatcher for every click in the window; it does nothing unless the window has
    /// focus and the input manager's state check passes, so clicks made while another window is in
    /// front are dropped.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (!gData.isFocus || !Control.inputManager.GetState())
            return;

        switch (eventType)
        {
            case 1:
                {
                    Control.guiManager.CloseGUI();
                    break;
                }
            // Points the shown list at the chosen category, clears the selection and detail panel,
            // resizes the scroll range for the new row count and scrolls back to the top.
            case 2:
                {
                    if (iClickTab == 0)
                    {
                        currShowFubens = eliteFubens;
                    }
                    else
                    {
                        currShowFubens = difficultyFubens;
                    }

                    iSelectCrossing = -1;
                    currCrossing = null;

                    teamSlide.MaxLength = currShowFubens.Count * guiRes.rects[35].height;
                    teamSlide.MoveToTop();
                    iSelectTab = iClickTab;
                    break;
                }
            // Enter: with no selection nothing happens, with zero entries left the purchase prompt
            // opens, otherwise FubenManager is asked to enter the checkpoint.
            case 9:
                {
                    if (currCrossing == null)
                        return;

                    if (iSurplusTime == 0)
                    {
                        ShowBuyQuestion();
                        return;
                    }

                    FubenManager.HandleLoginCheckpoint(true, currCrossing.iCheckPointId, null);
                    break;
                }
            // Create Room: opens the team window with the checkpoint name and id when entries
            // remain, otherwise the purchase prompt.
            case 3:
                {
                    if (currCrossing == null)
                        return;

                    if (iSurplusTime > 0)
                    {
                        Control.guiManager.OpenGUI(TeamGUI.Instance().InitAttribute(currCrossing.strName,currCrossing.iCheckPointId));
                    }
                    else
                        ShowBuyQuestion();
                    break;
                }
            case 4:
                {
                    ShowBuyQuestion();
                    break;
                }
            // Events 5 and 6 move the reward page by three; DrawAward only draws their arrows when
            // the page in that direction exists.
            case 5:
                {
                    iStartAwardIndex -= 3;
                    break;
                }
            case 6:
                {
                    iStartAwardIndex += 3;
                    break;
                }
            // Event 7 hands the reward stored in clickAward to the package manager's reward view.
            case 7:
                {
                    if (clickAward != null)
                    {
                        Control.packageManager.ViewReward(clickAward);
                    }
                    break;
                }
            // Event 8 acts only when a different row is clicked; it requests detail data once per
            // checkpoint, because InitCheckpointIndetailInfoData sets hadGetIndetailInfo when the
            // reply arrives.
            case 8:
                {
                    if (iClickCrossing != iSelectCrossing)
                    {
                        iSelectCrossing = iClickCrossing;
                        currCrossing = currShowFubens[iSelectCrossing];

                        if (!currCrossing.hadGetIndetailInfo)
                        {
                            FubenManager.HandleGetCheckpointData(true, currCrossing.iCheckPointId, null);
                        }
                    }

                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// With purchases left, opens a yes/no dialog showing the cost and remaining purchases,
    /// carrying a BuyEnterTimeQuestion for one team-dungeon entry; otherwise it shows a message
    /// that today's purchases are used up.
    /// </summary>
    private void ShowBuyQuestion()
    {
        if (iSurplusBuyTime > 0)
        {
            string str = "是否需要花费<color=yellow>" + iValueForBuyTime +EnumManager.strEnumEconomicValue[bTypeForBuyTime]+ "</color>" + "购买1次进入次数?\n剩余购买次数<color=yellow>" + iSurplusBuyTime + "</color>";
            BuyEnterTimeQuestion eventId = new BuyEnterTimeQuestion(ESceneType.ETeamFuben, 1);
            QuestionGUI _GUI = new QuestionGUI(str, eventId, false, -1f, true);
            Control.guiManager.OpenGUI(_GUI);
        }
        else
        {
            ShowInfoGUI _GUI = new ShowInfoGUI("今日可购买次数已经用完,请明天再来！", null);
            Control.guiManager.OpenGUI(_GUI);
        }
    }

    /// <summary>
    /// Disabling the scroller with focus keeps the list still while another window is on top.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gData.isFocus = ok;
        teamSlide.Enable = ok;
    }

    /// <summary>
    /// Parses the team zone summary in a fixed field order: entries used, purchases made, purchase
    /// currency type and amount, then an elite count and its records, then a hard count and its
    /// records.
    /// </summary>
    public static void InitTeamZoneInfo(Message msg)
    {
        hadGetData = true;
        iHadEnterTime = msg.GetByte();//进入次数;
        iHadBuyTime = msg.GetByte();//元宝购买次数;
        bTypeForBuyTime = msg.GetByte();//购买一次需要的物品类型;
        iValueForBuyTime = msg.GetInt();//购买一次需要的值;

        // Clamps both counters at zero so a negative value from the message cannot inflate
        // remaining entries or purchases.
        iHadEnterTime = Mathf.Max(0, iHadEnterTime);
        iHadBuyTime = Mathf.Max(0, iHadBuyTime);

        List<string> initTabNames = new List<string>();

        // The elite list is only replaced when the count is above zero; otherwise it keeps
        // whatever it held before.
        int length = msg.GetShort();
        if (length > 0)
        {
            eliteFubens = new List<CheckpointData>();
            for (int j = 0; j < length; j++)
            {
                // Each record is read as id, name, monster icon name, dungeon icon name, bound
                // checkpoint id, appraisal and description; the difficulty label is set locally
                // rather than read.
                CheckpointData cpD = new CheckpointData();
                cpD.iCheckPointId = msg.GetInt();
                cpD.strName = msg.GetString();
                cpD.strMonsterIcon = msg.GetString();
                cpD.strFubenIcon = msg.GetString();
                cpD.iBlindFuben = msg.GetInt();
                cpD.iAppraisal = msg.GetByte();
                cpD.strDes = msg.GetString();
                cpD.strDifficult = "精英";
                cpD.isTeamZone = true;
                // The record is passed by reference to FubenManager.CheckTeamFubenState before it
                // is added, so it can set the entry's state.
                FubenManager.CheckTeamFubenState(ref cpD);
                eliteFubens.Add(cpD);
            }
            initTabNames.Add("精\n英");
        }

        length = msg.GetShort();
        if (length > 0)
        {
            difficultyFubens = new List<CheckpointData>();

            for (int i = 0; i < length; i++)
            {
                CheckpointData cpD = new CheckpointData();
                cpD.iCheckPointId = msg.GetInt();
                cpD.strName = msg.GetString();
                cpD.strMonsterIcon = msg.GetString();
                cpD.strFubenIcon = msg.GetString();
                cpD.iBlindFuben = msg.GetInt();
                cpD.iAppraisal = msg.GetByte();
                cpD.strDes = msg.GetString();
                cpD.strDifficult = "困难";
                cpD.isTeamZone = true;
                FubenManager.CheckTeamFubenState(ref cpD);
                difficultyFubens.Add(cpD);
            }
            if (difficultyFubens.Count > 0)
            {
                 initTabNames.Add("困\n难");
            }
        }
        // Tabs are rebuilt from the categories that had entries, so a message with only hard
        // checkpoints yields a single tab.
        ShowNames = initTabNames.ToArray();
    }

    /// <summary>
    /// Refreshes counts, then looks the id up in the elite list and then the hard list; a matching
    /// NotOpen checkpoint fails with an optional two-second tip, other matches pass the
    /// remaining-entries check, and an unknown id returns false without a tip.
    /// </summary>
    public static bool CanEnterCrossing(int crossing, bool showWrongTip)
    {
        InitEnterTime();
        if (eliteFubens != null && eliteFubens.Count >= 0)
        {
            foreach (CheckpointData data in eliteFubens)
            {
                if (data.iCheckPointId == crossing)
                {
                    if (data.state == (byte)EnumFubenState.NotOpen)
                    {
                        if (showWrongTip)
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该关卡还未开启!", false));
                        return false;
                    }

                    if (iSurplusTime < 0)
                    {
                        if (showWrongTip)
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "进入该关卡的次数已经用完!", false));
                        return false;
                    }

                    return true;
                }
            }
        }

        if (difficultyFubens != null && difficultyFubens.Count >= 0)
        {
            foreach (CheckpointData data in difficultyFubens)
            {
                if (data.iCheckPointId == crossing)
                {
                    if (data.state == (byte)EnumFubenState.NotOpen)
                    {
                        if (showWrongTip)
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该关卡还未开启!", false));
                        return false;
                    }

                    if (iSurplusTime < 0)
                    {
                        if (showWrongTip)
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "进入该关卡的次数已经用完!", false));
                        return false;
                    }

                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Finds the checkpoint by id in both lists and marks it as having detail data, then reads its
    /// detail reply; returns false, without reading the message, when the id is in neither list.
    /// </summary>
    public static bool InitCheckpointIndetailInfoData(int checkpointId, Message reMsg)
    {
        CheckpointData checkpointData = null;
        if (eliteFubens != null)
        {
            foreach (CheckpointData cpD in eliteFubens)
            {
                if (cpD.iCheckPointId == checkpointId)
                {
                    checkpointData = cpD;
                    cpD.hadGetIndetailInfo = true;
                    break;
                }
            }
        }

        if (difficultyFubens != null)
        {
            foreach (CheckpointData cpD in difficultyFubens)
            {
                if (cpD.iCheckPointId == checkpointId)
                {
                    checkpointData = cpD;
                    cpD.hadGetIndetailInfo = true;
                    break;
                }
            }
        }

        if (checkpointData != null)
        {
            // Field order must match the reply: power, stamina cost, time limit, team flag, sweep
            // appraisal, finish text, description, purchase type and amount, two reward lists,
            // then entry and timing counts.
            checkpointData.iFighting = reMsg.GetInt();
            checkpointData.iSpentTili = reMsg.GetShort();
            checkpointData.LimitTime = reMsg.GetShort();
            // A byte of 0 means the checkpoint can be played as a team.
            checkpointData.isCanTeam = reMsg.GetByte() == 0 ? true : false;
            checkpointData.iMopUpApp = reMsg.GetByte();
            checkpointData.strFinish = reMsg.GetString();
            checkpointData.strDes = reMsg.GetString();
            checkpointData.bTyprForBuy = reMsg.GetByte();//购买一次需要的物品类型;
            checkpointData.iValueForBuy = reMsg.GetInt();//购买一次需要的值;
            int length = reMsg.GetShort();
            // Each reward list is a short count followed by that many records of type, id, number,
            // name, icon name, quality, player level and description.
            checkpointData.firstFinishAward = new Reward[length];
            for (int i = 0; i < length; i++)
            {
                checkpointData.firstFinishAward[i] = new Reward();
                checkpointData.firstFinishAward[i].iType = reMsg.GetByte();
                checkpointData.firstFinishAward[i].id = reMsg.GetInt();
                checkpointData.firstFinishAward[i].iNum = reMsg.GetInt();
                checkpointData.firstFinishAward[i].strName = reMsg.GetString();
                checkpointData.firstFinishAward[i].strIcon = reMsg.GetString();
                checkpointData.firstFinishAward[i].iQuality = reMsg.GetByte();
                checkpointData.firstFinishAward[i].iPlayerLevel = reMsg.GetShort();
                checkpointData.firstFinishAward[i].strDes = reMsg.GetString();
            }

            length = reMsg.GetShort();
            checkpointData.finishAward = new Reward[length];
            for (int i = 0; i < length; i++)
            {
                checkpointData.finishAward[i] = new Reward();
                checkpointData.finishAward[i].iType = reMsg.GetByte();
                checkpointData.finishAward[i].id = reMsg.GetInt();
                checkpointData.finishAward[i].iNum = reMsg.GetInt();
                checkpointData.finishAward[i].strName = reMsg.GetString();
                checkpointData.finishAward[i].strIcon = reMsg.GetString();
                checkpointData.finishAward[i].iQuality = reMsg.GetByte();
                checkpointData.finishAward[i].iPlayerLevel = reMsg.GetShort();
                checkpointData.finishAward[i].strDes = reMsg.GetString();
            }

            checkpointData.iTotalEnterTime = reMsg.GetShort();
            checkpointData.iHadEnterTime = reMsg.GetShort();//该副本进入次数;
            checkpointData.iHadBuyTime = reMsg.GetByte();//该副本银子购买次数;
            checkpointData.fFinishTime = reMsg.GetInt();

            // When the window is open, the new rewards get their icons at once; otherwise
            // LoadCrossingsIcons loads them on the next InitInfo, because hadGetIndetailInfo is
            // already set.
            TeamFubenGUI fubenGui = (TeamFubenGUI)Control.guiManager.FindGUI(GUIDef.GUI_TeamFubenGUI);
            if (fubenGui != null)
            {
                fubenGui.LoadAwardIcon(checkpointData);
            }

            return true;
        }
        return false;
    }


    //减少副本次数;
    public static void ReduceEnterTime(int crossingID)
    {
        if (eliteFubens != null)
        {
            foreach (CheckpointData data in eliteFubens)
            {
                if (data.iCheckPointId == crossingID)
                {
                    iHadEnterTime++;
                    break;
                }
            }
        }

        if (difficultyFubens != null)
        {
            foreach (CheckpointData data in difficultyFubens)
            {
                if (data.iCheckPointId == crossingID)
                {
                    iHadEnterTime++;
                    break;
                }
            }
        }
    }

    //修改副本评价;
    public static void ModifyCrossingApp(int crossingID, byte app)
    {
        if (eliteFubens != null)
        {
            for (int i = 0; i < eliteFubens.Count; i++)
            {
                if (eliteFubens[i].iCheckPointId == crossingID)
                {
                    if (eliteFubens[i].iAppraisal < app)
                    {
                        eliteFubens[i].iAppraisal = app;
                    }
                    return;
                }
            }
        }

        if (difficultyFubens != null)
        {
            for (int i = 0; i < difficultyFubens.Count; i++)
            {
                if (difficultyFubens[i].iCheckPointId == crossingID)
                {
                    if (difficultyFubens[i].iAppraisal < app)
                    {
                        difficultyFubens[i].iAppraisal = app;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Matches on iBlindFuben rather than the checkpoint id, and switches a matching entry to
    /// CanEnter when app is above zero; it never moves an entry away from CanEnter.
    /// </summary>
    public static void ModifyCrossingState(int crossingID,byte app)
    {
        if (eliteFubens != null)
        {
            for (int i = 0; i < eliteFubens.Count; i++)
            {
                if (eliteFubens[i].iBlindFuben == crossingID)
                {
                    if (eliteFubens[i].state !=(byte)EnumFubenState.CanEnter && app > 0)
                    {
                        eliteFubens[i].state = (byte)EnumFubenState.CanEnter;
                    }
                    return;
                }
            }
        }

        if (difficultyFubens != null)
        {
            for (int i = 0; i < difficultyFubens.Count; i++)
            {
                if (difficultyFubens[i].iBlindFuben == crossingID)
                {
                    if (difficultyFubens[i].state != (byte)EnumFubenState.CanEnter && app > 0)
                    {
                        difficultyFubens[i].state = (byte)EnumFubenState.CanEnter;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Records one more purchase and recomputes remaining entries and purchases from the VIP
    /// permissions.
    /// </summary>
    public static void ModifyEnterTime(int surTime,int surBuyTime)
    {
        iHadBuyTime++;
        InitEnterTime();
    }

    /// <summary>
    /// Empties both lists in place and resets the fetched flag, so the next Init requests fresh
    /// data; currShowFubens shares one of these lists and empties with it.
    /// </summary>
    public static void ClearTeamZoneInfo()
    {
        hadGetData = false;
        if (eliteFubens != null)
        {
            eliteFubens.Clear();
        }

        if (difficultyFubens != null)
        {
            difficultyFubens.Clear();
        }
    }

    /// <summary>
    /// Loads dungeon and monster icons for every checkpoint, plus reward icons for those whose
    /// detail data has arrived.
    /// </summary>
    private void LoadCrossingsIcons()
    {
        if (eliteFubens != null && eliteFubens.Count > 0)
        {
            for (int i = 0; i < eliteFubens.Count; i++)
            {
                eliteFubens[i].fubenIcon = Resource.GetIcon(eliteFubens[i].strFubenIcon);
                eliteFubens[i].monsterIcon = Resource.GetIcon(eliteFubens[i].strMonsterIcon);

                if (eliteFubens[i].hadGetIndetailInfo)
                {
                    LoadAwardIcon(eliteFubens[i]);
                }
            }
        }

        if (difficultyFubens != null && difficultyFubens.Count > 0)
        {
            for (int i = 0; i < difficultyFubens.Count; i++)
            {
                difficultyFubens[i].monsterIcon = Resource.GetIcon(difficultyFubens[i].strMonsterIcon);
                difficultyFubens[i].fubenIcon = Resource.GetIcon(difficultyFubens[i].strFubenIcon);
                if (difficultyFubens[i].hadGetIndetailInfo)
                {
                    LoadAwardIcon(difficultyFubens[i]);
                }
            }
        }
    }

    /// <summary>
    /// Resolves each reward's texture from its icon name, skipping null entries; called when detail
    /// data arrives and when the window's icons are reloaded.
    /// </summary>
    public void LoadAwardIcon(CheckpointData checkpoint)
    {
        if (checkpoint == null)
            return;

        if (checkpoint.firstFinishAward != null)
        {
            foreach (Reward reward in checkpoint.firstFinishAward)
            {
                if (reward != null)
                {
                    reward.texIcon = Resource.GetIcon(reward.strIcon);
                }
            }
        }

        if (checkpoint.finishAward != null)
        {
            foreach (Reward reward in checkpoint.finishAward)
            {
                if (reward != null)
                {
                    reward.texIcon = Resource.GetIcon(reward.strIcon);
                }
            }
        }
    }

    /// <summary>
    /// Releases the icons of both categories when the window closes.
    /// </summary>
    private void FreeIcons()
    {
        if (eliteFubens != null && eliteFubens.Count > 0)
        {
            foreach (CheckpointData checkpoint in eliteFubens)
            {
                FreeIcon(checkpoint);
            }
        }

        if (difficultyFubens != null && difficultyFubens.Count > 0)
        {
            foreach (CheckpointData checkpoint in difficultyFubens)
            {
                FreeIcon(checkpoint);
            }
        }
    }

    /// <summary>
    /// Releases each loaded texture by its name; checkpoint icons are also cleared, so
    /// LoadCrossingsIcons fetches them again on the next opening.
    /// </summary>
    private void FreeIcon(CheckpointData checkpoint)
    {
        if (checkpoint.fubenIcon != null)
        {
            Resource.FreeIcon(checkpoint.strFubenIcon);
            checkpoint.fubenIcon = null;
        }

        if (checkpoint.monsterIcon != null)
        {
            Resource.FreeIcon(checkpoint.strMonsterIcon);
            checkpoint.monsterIcon = null;
        }

        if (checkpoint.firstFinishAward != null)
        {
            foreach (Reward reward in checkpoint.firstFinishAward)
            {
                if (reward != null && reward.texIcon != null)
                {
                    Resource.FreeIcon(reward.strIcon);
                }
            }
        }

        if (checkpoint.finishAward != null)
        {
            foreach (Reward reward in checkpoint.finishAward)
            {
                if (reward != null && reward.texIcon != null)
                {
                    Resource.FreeIcon(reward.strIcon);
                }
            }
        }
    }

    /// <summary>
    /// Builds the view from cached data: prefers the elite list, falling back to the hard list with
    /// tab 1 selected, then loads icons, sets the scroll range, selects row 0 and sizes the tabs.
    /// </summary>
    public void InitInfo()
    {
        if (eliteFubens != null)
        {
            currShowFubens = eliteFubens;
            LoadCrossingsIcons();
            // Scroll range is rows times row height; e.g. 4 checkpoints with a 120-pixel row give
            // 480.
            teamSlide.MaxLength = currShowFubens.Count * guiRes.rects[35].height;
        }
        else if (difficultyFubens != null)
        {
            currShowFubens = difficultyFubens;
            LoadCrossingsIcons();
            teamSlide.MaxLength = currShowFubens.Count * guiRes.rects[35].height;
            iSelectTab = 1;
        }

        if (currShowFubens.Count > 0)
        {
            iSelectCrossing = 0;
            currCrossing = currShowFubens[0];
            // Detail data for the first row is requested only once, like a manual row click in
            // event 8.
            if (!currCrossing.hadGetIndetailInfo)
            {
                FubenManager.HandleGetCheckpointData(true, currCrossing.iCheckPointId, null);
            }
        }

        tabRect = guiRes.rects[68];
        // The tab rect grows by one template height per label; e.g. a height of 100 with two tabs
        // gives 200.
        tabRect.height = tabRect.height * ShowNames.Length;
        InitEnterTime();
    }

    /*
     * 获取总次数和可用次数
     */
    private static void InitEnterTime() {
        //总次数;
        int total = 0;

         // Total purchases allowed comes from the VIP buy-count permission, and is 0 when the
         // permission is missing.
         VIPPermission buyPermission=   Control.vipManager.GetPermissonBuyEnum (EnumPermission.TeamFuBenBuyToTalCount);
        if (buyPermission!=null){
        total=buyPermission.iTotalCount;
            
         }
            
        total = Mathf.Max(0, total);
        //免费总次数;
        int ForFreeNum = 0;
        // Free entries come from the VIP free-count permission, also 0 when missing and clamped at
        // zero.
        VIPPermission freePermission = Control.vipManager.GetPermissonBuyEnum(EnumPermission.TeamFuBenFreeCount);
        if (freePermission != null)
        {
            ForFreeNum = freePermission.iTotalCount;
        }
        ForFreeNum = Mathf.Max(0, ForFreeNum);

        //剩余可进入次数=免费总次数+已购买次数-已进入次数;
        iSurplusTime = ForFreeNum + iHadBuyTime - iHadEnterTime;
        // The notify badge receives the remaining count computed just above, before the clamp to
        // zero below it.
        Control.fightGUI.SetNotifyNum(BtnFunc.zuduifuben, 0, iSurplusTime);
        // E.g. 3 free entries, 1 bought and 2 used gives 2 entries left, and a VIP total of 5
        // gives 4 purchases left.
        iSurplusBuyTime = total - iHadBuyTime;
        iSurplusTime = Mathf.Max(0, iSurplusTime);
        iSurplusBuyTime = Mathf.Max(0, iSurplusBuyTime);
    }
}
