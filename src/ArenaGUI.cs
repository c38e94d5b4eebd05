/*
 * Runs the arena window. Init builds the layout, the log scroll slide and the rules text, and asks
 * the arena manager for arena info. Open clones the player model for a preview. Each frame, Action
 * updates the slide and the model, while Draw renders the player's stats, the sign-up button, the
 * substitute toggle and the selected battle-log tab. Server data arrives through two readers:
 * InitArenaData reads the arena state, personal stats and both log lists, and AddBattleLog appends
 * one fight, updates the stats and notifies the player. fightFlag, sighUp, fightData and the two
 * log lists are shared between these readers and the draw path, and Free clears them. Button
 * presses go through GUIEvent, which acts only when the window has focus and input is available,
 * and two small IGUIEvent handlers at the end answer the sign-up and join question dialogs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaGUI : IGUI
{
    private GuiData gdata;
    private GUIResource guiRes;

    #region 主城界面
    /// <summary>
    /// Static, so the choice outlives this window instance, and Free does not reset it. It only
    /// flips through OPEN_QUESTION while spec_remain is above zero, and Draw shows the check image
    /// in rects[7] when it is true.
    /// </summary>
    public static bool isAIReplace = false; //是否让替身参战
    /// <summary>
    /// Colour hex string without its first character, put into the Attr tags that AddBattleLog
    /// builds. It is set in Init and nulled in Free.
    /// </summary>
    private static string colorGrey;
    /// <summary>
    /// Personal stats shown by ShowSelfData, which shows dashes while this is null. InitArenaData
    /// replaces the object and AddBattleLog changes its counts in place.
    /// </summary>
    private FightData fightData;  //战斗数据
    /// <summary>
    /// Each stored entry needs a textView, because DrawBattleLog and GetBattleLogSlideLength read
    /// its RealRect.
    /// </summary>
    public List<BattleLog> allLogs = new List<BattleLog>();  //全服战报
    public List<BattleLog> selfLogs = new List<BattleLog>();  //个人战报
    /// <summary>
    /// Static. Init sets it to true, and ShowBattleLog then keeps it in step with the shown tab.
    /// </summary>
    public static bool isShowSelfLogs; //是否显示个人战报

    /// <summary>
    /// Static scroll slide over the log area rects[8]. MaxLength is the summed height of the shown
    /// list's text views, and CurrSlidePos shifts where the first entry is drawn.
    /// </summary>
    public static Slide logSlide;  //滑动栏

    /// <summary>
    /// Role id returned by the most recently drawn log text view. The SHOW_MENU branch of GUIEvent
    /// reads it to build the menu target.
    /// </summary>
    private int iSelectedPlayer; //点击的玩家ID
    /// <summary>
    /// Width handed to every MyTextView created in AddBattleLog.
    /// </summary>
    private static float fWidth = 800;
    private static float fHeight = 22;
    private int iClickX;
    private int iClickY;

    /// <summary>
    /// Read as a byte by InitArenaData and chosen on by the SIGHUP and SIGHUP_GRAY branches of
    /// GUIEvent. Free resets it to 0.
    /// </summary>
    public int fightFlag;  //擂台战斗标识：0非擂台时间   1报名  2已报名未比赛   3比赛中   4已结束未领取奖励
    /// <summary>
    /// Draw also checks arenaManager.isSighUp, and either source marks the player as signed up.
    /// </summary>
    public int sighUp; //报名标识：  0未报名   1已报名

    private string strSelectedPlayer;

    public float spec_remain;

    #endregion


    #region 规则界面
    /// <summary>
    /// Rules text built in Init. Only the OPEN_BUTTON event shows it, in an ExplainGUI.
    /// </summary>
    private string strDes;
    /// <summary>
    /// Index 0 is the personal log and index 1 the all-server log, the same order ShowBattleLog
    /// uses.
    /// </summary>
    private string[] strTitles = new string[] { "个人战报", "全服战报" };
    /// <summary>
    /// Live selection returned by the grid each frame.
    /// </summary>
    private int iSelectTitle;
    /// <summary>
    /// Tab actually shown. It takes the value of iSelectTitle only when GUIEvent accepts
    /// SWITCH_TAB, so a click while the window lacks focus leaves the shown tab unchanged.
    /// </summary>
    private int iStoreSelectTitle;

    /// <summary>
    /// Renders the cloned player model into a texture that Window draws in rects[9]. It is created
    /// by Open and released by Free.
    /// </summary>
    private ModelView modelView;
    private GameObject player;
    #endregion

    public ArenaGUI()
    {
        iSelectTitle = 0;
        iStoreSelectTitle = 0;
    }

    /// <summary>
    /// guiRes is only assigned in Init, so this expects Init to have run first.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Copies the origin and size of the "ArenaGUI" resource into gdata, then prepares the grey
    /// colour, the substitute days, the slide and the rules text. The window stays hidden until
    /// Open sets isShow.
    /// </summary>
    public void Init()
    {

        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ArenaGUI;
        guiRes = new GUIResource("ArenaGUI", true, -1, -1);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        colorGrey = Utils.ColorToHex(CommonText.textColors[(int)CommonColor.COLOR_GREY]);
        // Substring(1, Length - 1) drops only the first character, so a seven-character colour
        // string becomes six characters. This is the form embedded after C in the Attr tags.
        colorGrey = colorGrey.Substring(1, colorGrey.Length - 1);

        // Remaining substitute days, read once here. A later change to the player's value only
        // reaches this field when Init runs again.
        spec_remain = PlayerManager.player.iTiShenLeftDay;
        Debuger.LogError("替身娃娃剩余时间： " + spec_remain);

        logSlide = new Slide(new Rect(guiRes.rects[8].x, guiRes.rects[8].y, guiRes.rects[8].width, guiRes.rects[8].height), Control.inputManager, -1, SlideType.UpDown, 1000.0f);

        //获取擂台数据
        Control.arenaManager.HandleGetLeiTaiInfo(true, null);

        // The flag is set to true right before the check, so the first branch is the one taken.
        // The lists hold entries here only if InitArenaData has already filled them; otherwise the
        // length is 0.
        isShowSelfLogs = true;

        if (isShowSelfLogs)
        {
            logSlide.MaxLength = GetBattleLogSlideLength(selfLogs);
        }
        else
        {
            logSlide.MaxLength = GetBattleLogSlideLength(allLogs);
        }
        // Starts the view at the newest end of the list.
        logSlide.MoveToBottom();

        // The time line is coloured with the full hex string, first character included, unlike
        // colorGrey.
        strDes = string.Format("\u3000\u3000星辰界密云暗涌，两府相争，为发掘战力，设下擂台大赛，引星辰界勇士热血武战！要在界内崛起，勇士们在擂台中竭力表现，战绩越好，奖励越高！\n擂战时间:<color={0}>每周2，周4晚21点</color>\n擂战规则:1.擂台大战需先报名参战\n\t 2.擂台中单人匹配对手，可带宠物进行战斗\n\t 3.在擂台战中，每位勇士落败超过一定次数则被淘汰\n\t 4.擂台战斗直到擂台时间结束或决出最后冠军\n奖励:勇士们在擂台中可获得较大量的声望与银币\n声望-说明\n银币-说明\n（擂台奖励会在当天擂台战斗结束后统一发放）",
            Utils.ColorToHex(CommonText.textColors[(int)CommonColor.COLOR_GREY]));
    }

    /// <summary>
    /// Releases this window's state before telling the arena manager that the player left the
    /// arena.
    /// </summary>
    public void Close()
    {
        Free();
        Control.arenaManager.HandleExitLeiTai(true, null);
    }

    /// <summary>
    /// Once this has run, gdata is null and Draw skips everything, so Init must run again before
    /// the window is reused.
    /// </summary>
    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        colorGrey = null;
        logSlide = null;

        // Resets the state to "outside arena time, not signed up" until InitArenaData reads fresh
        // values.
        fightFlag = 0;
        sighUp = 0;

        if (fightData != null)
        {
            fightData = null;
        }

        // The lists are cleared rather than replaced, since InitArenaData and AddBattleLog only
        // append to them.
        if (allLogs != null)
        {
            allLogs.Clear();
        }

        if (selfLogs != null)
        {
            selfLogs.Clear();
        }

        FreeModelView();
    }
    /// <summary>
    /// The slide updates every frame, but the model preview only updates while the window is shown
    /// and focused.
    /// </summary>
    public void Action()
    {
        logSlide.Update();
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            if (modelView != null)
            {
                modelView.Update();
            }
        }

    }

    /// <summary>
    /// OnStatus runs before drawing. Window then draws inside a group placed at gdata's position,
    /// so every guiRes rect is relative to the window origin.
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            gdata.OnStatus();
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    private void Window(int windowID)
    {
        // Return button. It returns right after raising the close event, so nothing else is drawn
        // this frame.
        if (GUI.Button(guiRes.rects[17], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)GUIEventType.BUTTON_CLOSE);
            return;
        }

        GUI.DrawTexture(guiRes.rects[82], guiRes.images[82]);
        GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);
        GUI.DrawTexture(guiRes.rects[20], guiRes.images[20]);
        // The preview texture is drawn only if RenderTarget is set once Show has run.
        if (modelView != null)
        {
            modelView.Show();
            if (modelView.RenderTarget)
            {
                GUI.DrawTexture(guiRes.rects[9], modelView.RenderTarget);
            }
        }
        MyGUI.Label(guiRes.rects[30], "擂台", CommonText.str30middleStyles[(int)FontColor.FONT_RE], 1);
        GUI.Label(guiRes.rects[24], PlayerManager.player.strName, CommonText.str30middleStyles[(int)FontColor.FONT_BLACK]);
        GUI.DrawTexture(guiRes.rects[65], guiRes.images[65]);
        GUI.Label(guiRes.rects[71], "LV." + PlayerManager.player.iLevel, CommonText.str28middleStyles[(int)FontColor.FONT_YELLOW]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[33], guiRes.images[33], 10);
        ShowSelfData();
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        // Invisible button over the rules icon in rects[5]. It raises OPEN_QUESTION, which toggles
        // the substitute or offers the store.
        if (GUI.Button(guiRes.rects[5], string.Empty, GUIStyle.none))
        {
            GUIEvent((int)GUIEventType.OPEN_QUESTION);
        }

        if (isAIReplace)
        {
            GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
        }
        GUI.Label(guiRes.rects[22], "默认替身参战", CommonText.str20leftStyles[(int)FontColor.FONT_RE]);

        // With days left, the count is shown in grey and the icon in colour. With none, a dash is
        // shown and the icon is drawn grey.
        if (spec_remain > 0)
        {
            GUI.Label(guiRes.rects[15], string.Format("替身代战剩余时间：<color={0}>{1}</color>天", Utils.ColorToHex(CommonText.textColors[(int)CommonColor.COLOR_GREY]),
                spec_remain), CommonText.str16leftStyles[(int)FontColor.FONT_RE]);
            GUI.DrawTexture(guiRes.rects[26], guiRes.images[26]);
        }
        else
        {
            GUI.Label(guiRes.rects[15], "替身代战剩余时间：--", CommonText.str16leftStyles[(int)FontColor.FONT_RE]);
            Graphics.DrawGrayTexture(guiRes.rects[26], guiRes.images[26]);
        }

        // Unsigned players get a sign-up button that raises SIGHUP. Signed-up players get a grey
        // button that raises SIGHUP_GRAY, which only shows a status tip.
        if (sighUp == 0 && !Control.arenaManager.isSighUp)
        {
            if (MyGUI.Button(guiRes.rects[6], "报名", CommonStyle.buttonStyle))
            {
                GUIEvent((int)GUIEventType.SIGHUP);
            }
        }
        else if (sighUp == 1 || Control.arenaManager.isSighUp)
        {
            if (MyGUI.Button(guiRes.rects[6], "已报名", CommonStyle.buttonGrayStyle))
            {
                GUIEvent((int)GUIEventType.SIGHUP_GRAY);
            }
        }

        #region 规则界面
        // The grid returns the clicked index at once. The change is only committed through
        // GUIEvent, so the focus and input checks apply to it.
        iSelectTitle = MyGUI.SelectionGrid(guiRes.rects[53], iSelectTitle, strTitles, 2, CommonStyle.selectionGridDownStyle);
        if (iSelectTitle != iStoreSelectTitle)
        {
            GUIEvent((int)GUIEventType.SWITCH_TAB);
        }

        // Draws the committed tab, not the live grid selection.
        ShowBattleLog(iStoreSelectTitle);
        #endregion
    }

    /// <summary>
    /// Draws the personal stats panel. The fight count is totalWin + totalLose, so 5 wins and 3
    /// losses show 8. Null fightData shows dashes in all four fields.
    /// </summary>
    private void ShowSelfData()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[28], guiRes.images[28], 10);
        GUI.DrawTexture(guiRes.rects[43], guiRes.images[43]);
        // rects 2, 3 and 4 reuse image 43 as their background.
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[43]);
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[43]);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[43]);
        MyGUI.Label(guiRes.rects[1], "个人信息：", CommonText.str20leftStyles[(int)FontColor.FONT_WHITE], 1);


        if (fightData != null)
        {
            GUI.Label(guiRes.rects[11], string.Format("获胜场数：{0}", fightData.totalWin), CommonText.str20middleStyles[(int)FontColor.FONT_WHITE]);
            GUI.Label(guiRes.rects[13], string.Format("连胜场数：{0}", fightData.currentWin), CommonText.str20middleStyles[(int)FontColor.FONT_WHITE]);
            GUI.Label(guiRes.rects[12], string.Format("战斗场数：{0}", fightData.totalWin + fightData.totalLose), CommonText.str20middleStyles[(int)FontColor.FONT_WHITE]);
            GUI.Label(guiRes.rects[14], string.Format("最高连胜：{0}", fightData.maxWin), CommonText.str20middleStyles[(int)FontColor.FONT_WHITE]);
        }
        else
        {
            GUI.Label(guiRes.rects[12], "战斗场数：--", CommonText.str20middleStyles[(int)FontColor.FONT_WHITE]);
            GUI.Label(guiRes.rects[11], "获胜场数：--", CommonText.str20middleStyles[(int)FontColor.FONT_WHITE]);
            GUI.Label(guiRes.rects[13], "连胜场数：--", CommonText.str20middleStyles[(int)FontColor.FONT_WHITE]);
            GUI.Label(guiRes.rects[14], "最高连胜：--", CommonText.str20middleStyles[(int)FontColor.FONT_WHITE]);
        }
    }

    /// <summary>
    /// Index 0 shows the personal logs and 1 shows all logs; any other value draws nothing.
    /// MaxLength is recomputed every frame from the shown list, so it always matches the tab after
    /// a switch.
    /// </summary>
    private void ShowBattleLog(int index)
    {
        if (index == 0)
        {
            if (!isShowSelfLogs)
            {
                isShowSelfLogs = true;
            }
            DrawBattleLog(selfLogs);
            logSlide.MaxLength = GetBattleLogSlideLength(selfLogs);
        }
        else if (index == 1)
        {
            if (isShowSelfLogs)
            {
                isShowSelfLogs = false;
            }
            DrawBattleLog(allLogs);
            logSlide.MaxLength = GetBattleLogSlideLength(allLogs);
        }
    }

    /// <summary>
    /// Stacks the log entries inside the clipped group rects[8]. A null or empty list shows the
    /// intro text in rects[72] instead.
    /// </summary>
    private void DrawBattleLog(List<BattleLog> logs)
    {
        if (logs != null && logs.Count > 0)
        {
            // The offset cancels the group origin and adds the scroll position, so the first entry
            // starts at (0, CurrSlidePos) in group coordinates. For example, rects[8] at (20,100)
            // with CurrSlidePos -40 places it at (0,-40).
            Vector2 scrollOffset = new Vector2(-guiRes.rects[8].x, logSlide.CurrSlidePos - guiRes.rects[8].y);
            GUI.BeginGroup(guiRes.rects[8]);
            for (int i = 0; i < logs.Count; i++)
            {
                if (logs[i] == null)
                {
                    continue;
                }

                Rect realRect = new Rect();
                if (i == 0)
                {
                    realRect = OffsetRect(guiRes.rects[8], scrollOffset);
                }
                // Each later entry starts directly under the previous entry's RealRect from this
                // frame's Draw, so drawing order decides the stacking.
                if (i > 0)
                {
                    realRect = logs[i - 1].textView.RealRect;
                    realRect.y += realRect.height;
                }
                logs[i].textView.SetStartPos(realRect.x, realRect.y);
                // Draw's return value is taken as a clicked role id. A value above zero together
                // with a slide click opens the player menu.
                iSelectedPlayer = logs[i].textView.Draw();
                if (iSelectedPlayer > 0 && logSlide.IsClick)
                {
                    // The id is compared with the loser's id; any other id takes the winner's
                    // name.
                    if (logs[i].loseRoleID == iSelectedPlayer)
                    {
                        strSelectedPlayer = logs[i].loseRoleName;
                    }
                    else
                    {
                        strSelectedPlayer = logs[i].winRoleName;
                    }

                    GUIEvent((int)GUIEventType.SHOW_MENU);
                }

            }
            GUI.EndGroup();
        }
        else
        {
            GUI.Label(guiRes.rects[72], "\u3000\u3000星辰界密云暗涌，府院相争，为发掘战力，设下擂台大赛，引星辰界勇士热血武战！要在界内崛起，勇士们需竭力而战，战绩越好，奖励越高！",
                 CommonText.str20leftStyles[(int)FontColor.FONT_RE]);
        }

    }

    /// <summary>
    /// Sums the text view heights of the non-null entries, so heights 22 and 44 give 66. A null or
    /// empty list gives 0.
    /// </summary>
    private float GetBattleLogSlideLength(List<BattleLog> logs)
    {
        if (logs == null || logs.Count < 1)
        {
            return 0;
        }
        float length = 0;
        foreach (BattleLog log in logs)
        {
            if (log == null)
            {
                continue;
            }
            length += log.textView.RealRect.height;
        }
        return length;
    }

    /// <summary>
    /// Clones the player's current GameObject and loops an idle clip on the clone: "cbdj" when the
    /// player has wings, "daiji1" otherwise.
    /// </summary>
    private void InitModelView()
    {
        player = Object.Instantiate(PlayerManager.playerState.GameObject) as GameObject;

        if (PlayerManager.playerState.HasWing)
        {
            Utils.PlayAniamtion(player, "cbdj", WrapMode.Loop);
        }
        else
        {
            Utils.PlayAniamtion(player, "daiji1", WrapMode.Loop);
        }

        float x = guiRes.rects[9].x;
        float y = guiRes.rects[9].y;
        modelView = new ModelView(new Rect(x, y, guiRes.rects[9].width, guiRes.rects[9].height), player, 1.3f, ViewMode.RenderBufferMode, 0.7f, 1024, 1024);
    }

    /// <summary>
    /// Frees the view and destroys the clone made by InitModelView. Nothing is done when no view
    /// was built.
    /// </summary>
    private void FreeModelView()
    {
        if (modelView != null)
        {
            modelView.Free();
            Object.Destroy(player);
        }
    }

    /// <summary>
    /// Stores the event type in the GUI manager before the checks. It then acts only while focused
    /// and while the input manager's state is true, and plays a click sound first. The separate if
    /// blocks each test one event type, so at most one of them runs.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (gdata.isFocus && Control.inputManager.GetState())
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
            if (eventType == (int)GUIEventType.SIGHUP)
            {
                // Only flag 1 sends the sign-up request. Flags 0, 2, 3 and 4 show a tip, and any
                // other value does nothing.
                switch (fightFlag)
                {
                    case 0:
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "非报名时间!"));
                        break;
                    case 1:
                        Control.arenaManager.HandleSignupLeiTai(true, null);
                        break;
                    case 2:
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "报名已结束，战斗未开始!", CommonText.textColors[(int)CommonColor.COLOR_YELLOW]));
                        break;
                    case 3:
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "战斗进行中!", CommonText.textColors[(int)CommonColor.COLOR_YELLOW]));
                        break;
                    case 4:
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "战斗已结束!", CommonText.textColors[(int)CommonColor.COLOR_YELLOW]));
                        break;
                    default:
                        break;
                }
            }
            if (eventType == (int)GUIEventType.OPEN_BUTTON)
            {
                Control.guiManager.OpenGUI(new ExplainGUI(strDes, "擂台说明", 1));
            }
            if (eventType == (int)GUIEventType.BUTTON_CLOSE)
            {
                // Closing is requested from the GUI manager by this window's id rather than by
                // calling Close directly.
                Control.guiManager.CloseGUI(GUIDef.GUI_ArenaGUI);
            }
            if (eventType == (int)GUIEventType.SWITCH_TAB)
            {
                iStoreSelectTitle = iSelectTitle;
            }
            if (eventType == (int)GUIEventType.SHOW_MENU) //显示菜单
            {
                // The id and the name come from DrawBattleLog in the same frame. An id of 0 or
                // less opens nothing.
                if (iSelectedPlayer > 0)
                {
                    Debuger.Log("点击玩家，显示菜单");
                    SocialBody body = new SocialBody();
                    body.id = iSelectedPlayer;
                    body.name = strSelectedPlayer;
                    // OnMenuCallBack dispatches on these exact label strings, so the labels and
                    // its cases must match.
                    Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, body, OnMenuCallBack, new string[] { "查看玩家", "聊天", "发送邮件", "添加好友", "加黑名单" }));
                }
            }
            if (eventType == (int)GUIEventType.SIGHUP_GRAY)
            {
                // Flags other than 1 to 4 show no tip.
                if (fightFlag == 1)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "已报名！", CommonText.textColors[(int)CommonColor.COLOR_YELLOW]));
                }
                else if (fightFlag == 2)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "报名已结束,战斗未开始！", CommonText.textColors[(int)CommonColor.COLOR_YELLOW]));
                }
                else if (fightFlag == 3)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "战斗进行中！", CommonText.textColors[(int)CommonColor.COLOR_YELLOW]));
                }
                else if (fightFlag == 4)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "战斗已结束！", CommonText.textColors[(int)CommonColor.COLOR_YELLOW]));
                }
            }
            if (eventType == (int)GUIEventType.OPEN_QUESTION)
            {
                // With substitute days left, this toggles the substitute option. Otherwise it
                // opens a question that leads to the item store.
                if (spec_remain > 0)
                {
                    isAIReplace = !isAIReplace;
                }
                else
                {
                    string strq = "拥有替身娃娃效果后，替身可以帮您进行擂台报名，并随时可以选择让替身代战！是否前往获取？";
                    JumpToStoreQuestion storeQuestion = new JumpToStoreQuestion();
                    storeQuestion.SetJumpType(BusinessManager.EnumStoreType.DaoJu);
                    Control.guiManager.OpenGUI(new QuestionGUI(strq, storeQuestion));
                }

            }

        }
    }
    #region 菜单回调
    /// <summary>
    /// Dispatches on the label of the chosen item. obj is the SocialBody passed when GUIEvent
    /// opened the menu, carrying the clicked id and name.
    /// </summary>
    private void OnMenuCallBack(string item, int item_index, object obj)
    {
        SocialBody body = (SocialBody)obj;
        switch (item)
        {
            case "查看玩家":
                Control.playerManager.RequestOtherPlayerData(true, body.id, null);
                break;
            case "聊天":
                ChatSystemGUI.SetToPrivateChat(body.id, body.name, body.profession);
                break;
            case "添加好友":
                // The same Add call is used with 1 for the add-friend item and 2 for the blacklist
                // item.
                SocialManager.Add(true, body.name, body.id, 1, null);
                break;
            case "加黑名单":
                SocialManager.Add(true, body.name, body.id, 2, null);
                break;
            case "发送邮件":
                SocialGUI.WriteMailToPlayer(body.id, body.name);
                break;
            case "复制名称":
                ChatMainGUI.Instance.InputContent += body.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
        }
    }
    #endregion
    /// <summary>
    /// Moves rect by pos and keeps its size.
    /// </summary>
    private Rect OffsetRect(Rect rect, Vector2 pos)
    {
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    /// <summary>
    /// gdata is created in Init, so Init must run before Open.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
        InitModelView();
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
    /// Focus also enables or disables the log slide, so an unfocused window does not scroll.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        logSlide.Enable = ok;
    }

    /// <summary>
    /// Reads the arena state message: a byte fightFlag and a byte sighUp come first. Only when
    /// fightFlag is 3 or 4 do the stats block, the all-server log list and the personal log list
    /// follow. Entries are appended to the existing lists, and only Free clears them.
    /// </summary>
    public void InitArenaData(Message reMsg)
    {
        fightFlag = reMsg.GetByte();
        Debuger.Log("fightFlag = " + fightFlag);

        sighUp = reMsg.GetByte();
        Debuger.Log("sighUp = " + sighUp);

        // In any state other than 3 or 4, the stats reset to zeros, so the panel shows 0 instead
        // of dashes. For example, fightFlag 1 gives all zeros.
        if (fightFlag != 3 && fightFlag != 4)
        {
            fightData = new FightData();
            fightData.totalWin = 0;
            fightData.totalLose = 0;
            fightData.currentWin = 0;
            fightData.maxWin = 0;
            fightData.shuZhiAwards = null;
        }

        if (fightFlag == 3 || fightFlag == 4)
        {
            Debuger.Log("战斗进行中或战斗结束，获取战斗数据");
            //获取战斗数据
            int result = reMsg.GetShort();
            // A short result of 0 gives zero stats, and 1 reads four shorts: wins, losses, current
            // streak and best streak. Any other result leaves fightData as it was before, which
            // may be null.
            if (result == 0)
            {
                Debuger.Log("无战斗数据！");
                fightData = new FightData();
                fightData.totalWin = 0;
                fightData.totalLose = 0;
                fightData.currentWin = 0;
                fightData.maxWin = 0;
                fightData.shuZhiAwards = null;
            }
            else if (result == 1)
            {
                Debuger.Log("获取战斗数据！");
                fightData = new FightData();
                fightData.totalWin = reMsg.GetShort();
                fightData.totalLose = reMsg.GetShort();
                fightData.currentWin = reMsg.GetShort();
                fightData.maxWin = reMsg.GetShort();
                // A short count follows, then that many pairs of a byte type and an int count. A
                // count of zero or less leaves shuZhiAwards unset.
                int shuZhiLength = reMsg.GetShort();
                if (shuZhiLength > 0)
                {
                    Awards[] shuzhi = new Awards[shuZhiLength];
                    for (int j = 0; j < shuZhiLength; j++)
                    {
                        Awards sz = new Awards();
                        sz.type = reMsg.GetByte();
                        sz.count = reMsg.GetInt();
                        shuzhi[j] = sz;
                    }
                    fightData.shuZhiAwards = shuzhi;
                }
            }

            //全服战报
            int logAllLength = reMsg.GetShort();
            // Each entry holds an int id, a string name and a short streak for the winner, then
            // the same for the loser. Entries with an id of zero or less are still read, so the
            // message stays aligned, but they are not stored.
            if (logAllLength > 0)
            {
                for (int i = 0; i < logAllLength; i++)
                {
                    BattleLog log = new BattleLog();
                    log.winRoleID = reMsg.GetInt();
                    log.winRoleName = reMsg.GetString();
                    log.winWinCount = reMsg.GetShort();

                    log.loseRoleID = reMsg.GetInt();
                    log.loseRoleName = reMsg.GetString();
                    log.loseWinCount = reMsg.GetShort();

                    if (log.winRoleID > 0 && log.loseRoleID > 0)
                    {
                        // The arena manager builds the entry's description before it is stored.
                        Control.arenaManager.MakeInitLogDes(log);
                        allLogs.Add(log);
                    }
                }  //end for
            }

            //获取自己战报
            int logSelfLenght = reMsg.GetShort();
            // Same entry layout and filter as the all-server list.
            if (logSelfLenght > 0)
            {
                for (int j = 0; j < logSelfLenght; j++)
                {
                    BattleLog logSelf = new BattleLog();
                    logSelf.winRoleID = reMsg.GetInt();
                    logSelf.winRoleName = reMsg.GetString();
                    logSelf.winWinCount = reMsg.GetShort();

                    logSelf.loseRoleID = reMsg.GetInt();
                    logSelf.loseRoleName = reMsg.GetString();
                    logSelf.loseWinCount = reMsg.GetShort();

                    if (logSelf.winRoleID > 0 && logSelf.loseRoleID > 0)
                    {
                        Control.arenaManager.MakeInitLogDes(logSelf);
                        selfLogs.Add(logSelf);
                    }
                }
            }

            Debuger.LogError("--->selfLogs: " + selfLogs.Count);
            Debuger.LogError("--->allLogs: " + allLogs.Count);

        }
    }

    /// <summary>
    /// Reads one fight result and adds it to the logs. The winner side holds an int id, a string
    /// name, a byte flag, a short streak and an award list. The loser side holds an int id, a
    /// string name, a byte flag, a short streak, an elimination byte and an award list. It then
    /// updates the stats and slide and notifies the player, by result window or by tip depending on
    /// the scene.
    /// </summary>
    public void AddBattleLog(Message reMsg)
    {
        if (reMsg == null)
        {
            return;
        }

        BattleLog log = new BattleLog();

        // The flag is read for both sides into log.flag, and the second read replaces the first.
        // This copy keeps the flag read right after the player's own side, and stays 0 if the
        // player did not fight.
        byte reflag_self = 0;
        byte isEliminated = 0;

        log.winRoleID = reMsg.GetInt();
        log.winRoleName = reMsg.GetString();
        log.flag = reMsg.GetByte();
        if (log.winRoleID == PlayerManager.player.id)
        {
            reflag_self = log.flag;
        }
        log.winWinCount = reMsg.GetShort();

        // Award list layout: a short count, then pairs of a byte type and an int count. A count of
        // zero or less leaves the array unset.
        int winAwardCount = reMsg.GetShort();
        if (winAwardCount > 0)
        {
            Awards[] winAwards = new Awards[winAwardCount];
            for (int i = 0; i < winAwardCount; i++)
            {
                Awards award = new Awards();
                award.type = reMsg.GetByte();
                award.count = reMsg.GetInt();
                winAwards[i] = award;
            }
            log.winAwards = winAwards;
        }


        log.loseRoleID = reMsg.GetInt();
        log.loseRoleName = reMsg.GetString();
        log.flag = reMsg.GetByte();
        if (log.loseRoleID == PlayerManager.player.id)
        {
            reflag_self = log.flag;
        }
        log.loseWinCount = reMsg.GetShort();

        // The elimination byte sits between the loser's streak and the loser's award list.
        isEliminated = reMsg.GetByte();

        int loseAwardCount = reMsg.GetShort();
        if (loseAwardCount > 0)
        {

            Awards[] loseAwards = new Awards[loseAwardCount];
            for (int i = 0; i < loseAwardCount; i++)
            {
                Awards award = new Awards();
                award.type = reMsg.GetByte();
                award.count = reMsg.GetInt();
                loseAwards[i] = award;
            }
            log.loseAwards = loseAwards;

        }
        // Every field has been read before this check, so the message is fully consumed even when
        // the entry is dropped. Dropped entries skip the stats and the lists, but the notice code
        // below still compares their ids.
        if (log.winRoleID > 0 && log.loseRoleID > 0)
        {
            bool isSelfFough = false;
            // The other players' tags carry their role id after e, which is what Draw returns when
            // the tag is clicked. The player's own tag below leaves the id out.
            string strWiner = string.Format("<Attr e{0}C{1}>[{2}]</Attr>", log.winRoleID, colorGrey, log.winRoleName);
            string strLoser = string.Format("<Attr e{0}CW>[{1}]</Attr>", log.loseRoleID, log.loseRoleName);

            // A win adds 1 to totalWin and sets currentWin to winWinCount. A loss adds 1 to
            // totalLose and sets currentWin to loseWinCount.
            if (log.winRoleID == PlayerManager.player.id) //赢
            {
                if (fightData != null)
                {
                    fightData.totalWin++;
                    fightData.currentWin = log.winWinCount;
                }

                // The name is replaced only after the default tags are built, so the player's own
                // tag is then rebuilt from the new name.
                log.winRoleName = "你";
                isSelfFough = true;
                strWiner = string.Format("<Attr C{0}>[{1}]</Attr>", colorGrey, log.winRoleName);

            }
            else if (log.loseRoleID == PlayerManager.player.id)//输
            {
                if (fightData != null)
                {
                    fightData.totalLose++;
                    fightData.currentWin = log.loseWinCount;
                }

                log.loseRoleName = "你";
                isSelfFough = true;
                strLoser = string.Format("<Attr CW>[{0}]</Attr>", log.loseRoleName);
            }

            log.strDes = strWiner;

            // The wording depends on the streaks. Winner 1 and loser 1 give a plain win. Winner 1
            // and loser 3 say the loser's 3-win streak was ended. Winner 4 reports the winner's
            // 4-win streak whatever the loser's count.
            if (log.winWinCount < 2)
            {
                if (log.loseWinCount < 2)
                {
                    log.strDes += "技高一筹,在擂台对战中战胜了";
                    log.strDes += strLoser;
                }
                else if (log.loseWinCount >= 2)
                {
                    log.strDes += "神威大发,在擂台战中终结了";
                    log.strDes += strLoser;
                    log.strDes += "的";
                    log.strDes += log.loseWinCount;
                    log.strDes += "连胜！";
                }
            }
            else if (log.winWinCount >= 2)
            {
                log.strDes += "勇不可挡,在擂台中战胜了";
                log.strDes += strLoser;
                log.strDes += ",获得";
                log.strDes += log.winWinCount;
                log.strDes += "连胜！";
            }


            log.textView = new MyTextView(log.strDes, CommonText.textColors[(int)CommonColor.COLOR_GREEN_4], fWidth, 2, CommonFont.Size20);

            // Every valid entry goes to allLogs, and only entries that include the player also go
            // to selfLogs. Both lists then hold the same object.
            allLogs.Add(log);

            // Best streak follows the new current streak. For example, maxWin 3 and a win that
            // sets currentWin to 4 give maxWin 4.
            if (fightData != null && fightData.currentWin > fightData.maxWin)
            {
                fightData.maxWin = fightData.currentWin;
            }
            if (isSelfFough)
            {
                selfLogs.Add(log);
            }

            // The slide grows by the new entry's height and jumps to the bottom so the newest
            // entry is in view.
            if (logSlide != null)
            {
                logSlide.MaxLength += log.textView.RealRect.height;
                logSlide.MoveToBottom();
                Debuger.LogError("--->总高度： " + logSlide.MaxLength);
            }
        }
        // In the arena scene, the result window opens with isWiner set. In any other scene, a tip
        // is chosen from reflag_self: 1 uses the player's own wording, 2 the substitute wording,
        // and other values show nothing.
        if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EArena)
        {
            if (log.winRoleID == PlayerManager.player.id)
            {
                ArenaCalcGUI.isWiner = true;
                Control.guiManager.OpenGUI(new ArenaCalcGUI());
                ChatSystemManager.HandleLoaclMessage("你在擂台比赛中取得一场胜利！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
            }
            else if (log.loseRoleID == PlayerManager.player.id)
            {
                ArenaCalcGUI.isWiner = false;
                Control.guiManager.OpenGUI(new ArenaCalcGUI());
                if (isEliminated == 1)
                {
                    ChatSystemManager.HandleLoaclMessage("你在擂台比赛中落败！你已被淘汰！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                }
                else
                {
                    ChatSystemManager.HandleLoaclMessage("你在擂台比赛中落败！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                }
            }
        }
        else
        {
            if (log.winRoleID == PlayerManager.player.id)
            {
                if (reflag_self == 1)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你在擂台比赛中取得一场胜利！"));
                    ChatSystemManager.HandleLoaclMessage("你在擂台比赛中取得一场胜利！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                }
                else if (reflag_self == 2)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你的替身在擂台比赛中为你取得一场胜利！"));
                    ChatSystemManager.HandleLoaclMessage("你的替身在擂台比赛中为你取得一场胜利！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                }
            }
            else if (log.loseRoleID == PlayerManager.player.id)
            {
                if (reflag_self == 1)
                {
                    if (isEliminated == 1)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你在擂台比赛中落败！你已被淘汰！"));
                        ChatSystemManager.HandleLoaclMessage("你在擂台比赛中落败！你已被淘汰！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你在擂台比赛中落败！"));
                        ChatSystemManager.HandleLoaclMessage("你在擂台比赛中落败！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                    }
                }
                else if (reflag_self == 2)
                {
                    if (isEliminated == 1)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你的替身在擂台比赛中落败！你已被淘汰！"));
                        ChatSystemManager.HandleLoaclMessage("你的替身在擂台比赛中落败！你已被淘汰！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你的替身在擂台比赛中落败！"));
                        ChatSystemManager.HandleLoaclMessage("你的替身在擂台比赛中落败！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                    }
                }
            }
        }

        // Sent for every message whose elimination byte is 0, whichever roles fought.
        if (isEliminated == 0)
        {
            ChatSystemManager.HandleLoaclMessage("请等待下轮匹配！", ChatMessageChannel.EMSGTYPE_SYSTEM, false);
        }

    }
}

/// <summary>
/// Answers the sign-up question. OK sends the sign-up request and closes the question, and Cancel
/// only closes it.
/// </summary>
public class SignUpLeiTaiQuestion : IGUIEvent
{

    public SignUpLeiTaiQuestion()
    {
    }

    public void ProcessOK()
    {
        //发送报名包
        Control.arenaManager.HandleSignupLeiTai(true, null);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

}

/// <summary>
/// Answers the join question. OK joins with mode 1. Cancel closes the question, then joins with
/// mode 2 while substitute days remain, or with mode 0 plus a refusal tip otherwise.
/// </summary>
public class NotifyJoinLeitai : IGUIEvent
{
    public NotifyJoinLeitai()
    {
    }

    public void ProcessOK()
    {
        Control.arenaManager.HandleJoinLeiTai(true, 1, null);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        if (PlayerManager.player.iTiShenLeftDay > 0)
        {
            Control.arenaManager.HandleJoinLeiTai(true, 2, null);
        }
        else
        {
            Control.arenaManager.HandleJoinLeiTai(true, 0, null);
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你已拒绝进入擂台！"));
        }
    }
}
