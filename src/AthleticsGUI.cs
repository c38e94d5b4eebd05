/*
 * Runs the arena team window: it shows the player's arena points and rank tier, the team's record
 * or member list on two tabs, the match, invite and leave buttons, a scrollable popup of rank
 * tiers, and a rendered copy of the player model. Server replies reach InitData, which parses
 * static and dynamic sections into static fields (staticInfo, athleticsTeam, isInAClan, teamState
 * and the leader fields), so they outlive any one window instance. Action polls every frame: it
 * re-requests arena info when the server-given remainTime has elapsed, and it drives both scroll
 * sliders. Draw goes through Window into the panel helpers. Every button routes through GUIEvent,
 * which records the event type and then acts only while the window has focus and input is
 * accepted. Init must run before Open, because Open reads gdata and guiRes, and Close releases
 * everything Init and Open built.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Arena window implementing IGUI; its static fields hold the last parsed server data and are
/// shared by all instances.
/// </summary>
public class AthleticsGUI : IGUI
{
    private GuiData gdata;
    private GUIResource guiRes;
    public static AthleticsTeam athleticsTeam;//玩家的竞技战队
    /// <summary>
    /// True while the rank-tier popup is open; it disables the main controls, hands mouse scrolling
    /// to infoSlide, and a click outside the popup clears it.
    /// </summary>
    private bool isShowDuanWei = false;
    public static bool isInTeams;
    /// <summary>
    /// Tier names filled by InitDuanweiTexture; slot i holds the tier stored under dictionary key i
    /// + 1.
    /// </summary>
    private string[] duanweiName;

    public SliderControl teamMemberSlide;
    /// <summary>
    /// Vertical scroll offset of the member list, returned each frame by teamMemberSlide and used
    /// as the inner group's y in DrawAthleticsMembers.
    /// </summary>
    private float sliderY1 = 0;
    /// <summary>
    /// Full content height of the member list, set by RefreshHeight to one row per member slot.
    /// </summary>
    private float sideHeight1 = 0;
    private Rect rectTeam;

    /// <summary>
    /// Scroll slider for the tier popup; its offset and content height are infosliderY1 and
    /// infosideHeight1.
    /// </summary>
    public SliderControl infoSlide;
    private float infosliderY1 = 0;
    private float infosideHeight1 = 0;


    private int iSelectedFriend;
    private bool isInviting;

    private int iSelectedMember;

    public static byte teamState;

    /// <summary>
    /// timeCount, storeTime and reRequest form the polling timer: StarCheck arms it with the
    /// server's remainTime and the current Time.time, and Action fires one new request once
    /// timeCount seconds have passed.
    /// </summary>
    private float timeCount;    //调用协议时间段
    private float storeTime;    //开始计时的时间区间起点
    /// <summary>
    /// Starts true so that Action sends nothing until the first reply has armed the timer through
    /// StarCheck.
    /// </summary>
    private bool reRequest = true;//如果remainTime为0，重新请求协议

    public static bool isInAClan;
    /// <summary>
    /// Arena phase read from the reply and compared with AthleticsStatus values; it decides which
    /// match button is drawn and what a gray match click reports.
    /// </summary>
    public int fightFlag;
    /// <summary>
    /// Seconds until the next info request, as sent by the server; -1 means no reply has been read
    /// yet, and StarCheck ignores negative values.
    /// </summary>
    public int remainTime = -1;

    public static Info staticInfo;
    public static int iCount;
    public static int iLeaderLevel;
    public static string strLeader;
    public static int iLeader = -1;

    string[] strTitles = { "等级战绩", "战队成员" };
    string strDes = "";
    /// <summary>
    /// iSelectTitle is what the tab grid returns this frame, while iStoreSelectTitle is the tab
    /// actually drawn; the two are synced only through GUIEvent(19), so a tab change that fails
    /// GUIEvent's focus and input check is not shown.
    /// </summary>
    int iSelectTitle;
    int iStoreSelectTitle;

    private ModelView modelView;
    private GameObject player;

    /// <summary>
    /// Builds the window's data and resources, places both sliders in screen coordinates, and sends
    /// the first arena info request.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_AthleticsGUI;
        guiRes = new GUIResource("AthleticsGUI", true, -1, -1);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Rect 74 is one member row; its height is the row pitch for both the list height and each
        // row's y offset.
        rectTeam = guiRes.rects[74];
        iSelectTitle = 0;
        iStoreSelectTitle = 0;
        //说明
        strDes = "星辰界密云暗涌，两府相争，为发掘战力，设下擂台大赛，引星辰界勇士热血武战！要在界内崛起，勇士们在擂台中竭力表现，战绩越好，奖励越高！擂战时间:每周123，20点擂战规则:1.擂台大战需先报名参战2.擂台中单人匹配对手，可带宠物进行战斗3.在擂台战中，每位勇士落败超过一定次数则被淘汰4.擂台战斗直到擂台时间结束或决出最后冠军";
        //设置战队列表中斜拉条的起始位置
        teamMemberSlide = new SliderControl(new Rect(
            (guiRes.rects[11].x + gdata.x), (guiRes.rects[11].y + gdata.y),
            guiRes.rects[11].width, guiRes.rects[11].height
            ), Control.inputManager, null);
        //设置段位列表中斜拉条的起始位置
        infoSlide = new SliderControl(new Rect(
            (guiRes.rects[59].x + gdata.x), (guiRes.rects[59].y + gdata.y),
            guiRes.rects[59].width, guiRes.rects[59].height), Control.inputManager,gdata, guiRes.rects[62].width);

        // Asks for arena info with argument 1 once AthleticsTeamManager.isHadGetInfo is set, or 0
        // otherwise; the same choice is repeated by the polling branch in Action.
        if (AthleticsTeamManager.isHadGetInfo)
        {
            Control.athleticsTeamManager.HandleGetArenaInfo(true, 1);
        }
        else
        {
            Control.athleticsTeamManager.HandleGetArenaInfo(true, 0);
        }

        if (staticInfo != null && staticInfo.duanweiInfos != null)
        {
            // Uses tier data left over from an earlier reply so that the popup can scroll before a
            // new reply arrives, e.g. 12 tiers at a row height of 60 give 720.
            infosideHeight1 = staticInfo.duanweiInfos.Count * guiRes.rects[60].height;//最大高度
        }
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Sets the member list's scroll height from the array length, which ReadDynamicInfo sizes to
    /// maxMembersNum, so empty slots count too; e.g. 5 slots at 70 each give 350. It assumes
    /// athleticsTeam is not null.
    /// </summary>
    public void RefreshHeight()
    {
        if (athleticsTeam.teamMembers != null)
        {
            sideHeight1 = athleticsTeam.teamMembers.Length * rectTeam.height;//最大高度
        }
    }
    /// <summary>
    /// Arms the polling timer; a negative leftTime leaves it as it is, so with reRequest still true
    /// no further request is sent until a later reply brings a value of zero or more.
    /// </summary>
    public void StarCheck(float leftTime)
    {
        if (leftTime < 0)
            return;       
        timeCount  = leftTime;
        storeTime = Time.time;
        reRequest = false;
    }

    /// <summary>
    /// Copies the tier names into duanweiName; it assumes the dictionary keys run from 1 to Count,
    /// because key i + 1 goes into slot i.
    /// </summary>
    public void InitDuanweiTexture()
    {
        duanweiName = new string[staticInfo.duanweiInfos.Count];
        Debuger.Log("--->duanweiName.Length: " + duanweiName.Length);
        for (int i = 0; i < staticInfo.duanweiInfos.Count; i++)
        {
            duanweiName[i] = staticInfo.duanweiInfos[i + 1].duanwei_name;
        }
    }
    public void Close()
    {
        Free();
    }

    /// <summary>
    /// Releases the resources and each tier icon (keys 1 to Count) and resets fightFlag, isInAClan,
    /// remainTime and iCount, then destroys the model preview.
    /// </summary>
    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        if (staticInfo != null && staticInfo.duanweiInfos != null)
        {
            for (int i = 0; i < staticInfo.duanweiInfos.Count; i++)
            {
                if (staticInfo.duanweiInfos[i + 1].duanwei_icon != null)
                    Resource.FreeIcon(staticInfo.duanweiInfos[i + 1].duanwei_icon);
            }
        }
        teamMemberSlide = null;
        infoSlide = null;
        fightFlag = 0;
        isInAClan = false;
        remainTime = 0;//这里先不切，退出后重新进入，再次加载界面会查看此东东！
        iCount = 0;
        FreeModelView();
    }

    /// <summary>
    /// Runs every frame: it first does the poll check, then handles input only while the window is
    /// shown and focused.
    /// </summary>
    public void Action()
    {
        // With remainTime 30 read while Time.time was 100, this becomes true at 130; a request is
        // sent only in the NONATHLETIC, READY or OVER phases, and only once per armed timer.
        if (Time.time - storeTime >= timeCount)
        {
            if (fightFlag == (int)AthleticsStatus.NONATHLETIC || fightFlag == (int)AthleticsStatus.READY || fightFlag == (int)AthleticsStatus.OVER)
            {
                if (!reRequest)
                {
                    Debuger.Log("remainTime=0重新请求协议！");
                    // Set before sending so that later frames do not resend; only the next reply's
                    // StarCheck clears it again.
                    reRequest = true;
                    if (AthleticsTeamManager.isHadGetInfo)
                    {
                        Control.athleticsTeamManager.HandleGetArenaInfo(true, 1);
                    }
                    else
                    {
                        Control.athleticsTeamManager.HandleGetArenaInfo(true, 0);
                    }
                }
            }
        }

        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
            // Any left click outside popup rect 93 closes the tier popup; clicks inside leave it
            // open.
            if (Control.inputManager.GetMouseButtonDown(0) && isShowDuanWei)
            {
                Rect rect = new Rect(guiRes.rects[93].x + gdata.x, guiRes.rects[93].y + gdata.y,
                                     guiRes.rects[93].width, guiRes.rects[93].height);
                if (!rect.Contains(mousePos))
                {
                    isShowDuanWei = false;
                }
            }

            if (teamMemberSlide != null)
            {
                // Only one list scrolls at a time: the member list while the popup is hidden, and
                // the tier list while it is shown.
                if (!isShowDuanWei)
                {
                    sliderY1 = teamMemberSlide.SliderUpDown(sideHeight1, 0, false);
                }
            }

            if (isShowDuanWei)
            {
                infosliderY1 = infoSlide.SliderUpDown(infosideHeight1, 0, false);
            }

            // Advances the preview model every frame so its looping idle animation plays.
            if (modelView != null)
            {
                modelView.Update();
            }
        }
    }


    /// <summary>
    /// Wraps Window in a group at the window's position, so every rect drawn inside is relative to
    /// gdata.x and gdata.y.
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws the whole window; the popup is drawn last so that it sits above the rest.
    /// </summary>
    private void Window(int windowID)
    {
        // While the popup is open, every control drawn before the popup is inert; otherwise the
        // current GUI.enabled state is kept.
        GUI.enabled = isShowDuanWei ? false : GUI.enabled;

        //左上角返回按钮
        if (GUI.Button(guiRes.rects[66], "", CommonStyle.returnButtonStyle))
        {
            // Return after closing so that nothing more is drawn from a window that GUIEvent(5)
            // has just asked to close.
            GUIEvent(5);
            return;
        }

        GUI.DrawTexture(guiRes.rects[82], guiRes.images[82]);//窗口背景大图

        // 背景
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        // 背景
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);

        // ModelView.Show renders the preview into a texture, which is then drawn into rect 6 when
        // one exists.
        if (modelView != null)
        {
            modelView.Show();
            if (modelView.RenderTarget)
            {
                GUI.DrawTexture(guiRes.rects[6], modelView.RenderTarget);
            }
        }

        GUI.Label(guiRes.rects[39], "竞技", CommonText.str30middleStyles[14]);//竞技
        Graphics.DrawTextureWithPixBorder(guiRes.rects[20], guiRes.images[20], 10);
        // 个人信息
        ShowSelfInfo();

        // The match button has several states: in the READY phase teamState 0 gives "match" (gray
        // while the manager awaits a result), 1 gives "cancel" and 2 gives "fighting". In any
        // other phase a gray button sends event 18 to explain why matching is closed.
        if (isInTeams)
        {
            if (MyGUI.Button(guiRes.rects[3], "退出战队", CommonStyle.buttonStyle36))
            {
                GUIEvent(3);
            }

            // Only the team leader sees the invite button.
            if (Control.athleticsTeamManager.IsLocalPlayerLeader())
            {
                if (MyGUI.Button(guiRes.rects[4], "邀请加入", CommonStyle.buttonStyle))
                {
                    GUIEvent(2);
                }
            }
            if (fightFlag == (int)AthleticsStatus.READY)
            {
                if (teamState == 0)
                {
                    if (!Control.athleticsTeamManager.isWaitForCalc)
                    {
                        if (MyGUI.Button(guiRes.rects[2], "匹配", CommonStyle.buttonStyle))
                        {
                            GUIEvent(4);
                        }
                    }
                    else
                    {
                        MyGUI.Button(guiRes.rects[2], "匹配", CommonStyle.buttonGrayStyle);
                    }
                }
                else if (teamState == 1)
                {
                    if (MyGUI.Button(guiRes.rects[2], "取消", CommonStyle.buttonStyle))
                    {
                        GUIEvent(8);
                    }
                }
                else if (teamState == 2)
                {
                    if (MyGUI.Button(guiRes.rects[2], "战斗中", CommonStyle.buttonStyle))
                    {
                        GUIEvent(11);
                    }
                }
            }
            else
            {
                // 匹配!
                if (MyGUI.Button(guiRes.rects[2], "匹配", CommonStyle.buttonGrayStyle))
                {
                    GUIEvent(18);
                }
            }

        }
        else
        {
            // 匹配!
            if (MyGUI.Button(guiRes.rects[2], "匹配", CommonStyle.buttonGrayStyle))
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请先创建竞技战队以参加竞技战斗！",
                    CommonText.textColors[7], false));
            }
        }
        //tabMenu
        iSelectTitle = MyGUI.SelectionGrid(guiRes.rects[23], iSelectTitle, strTitles, 2, CommonStyle.selectionGridDownStyle);
        // A different tab was clicked; event 19 makes it the drawn tab.
        if (iSelectTitle != iStoreSelectTitle)
        {
            GUIEvent(19);
        }
        ShowWindow(iStoreSelectTitle);

        //角色名字
        GUI.Label(guiRes.rects[16], PlayerManager.player.strName, CommonText.str30middleStyles[10]);

        GUI.DrawTexture(guiRes.rects[65], guiRes.images[65]);

        // 角色等级
        GUI.Label(guiRes.rects[71], "LV." + PlayerManager.player.iLevel, CommonText.str28middleStyles[12]);

        // Turns controls back on while the popup is open, so the popup's own controls respond.
        GUI.enabled = isShowDuanWei;

        // 段位信息
        if (isShowDuanWei)
        {
            DrawDuanWeiInfo();
        }

    }

    /// <summary>
    /// Draws the personal points panel; the weekly remaining figure is the weekly cap minus the
    /// team's week_jifen, e.g. 500 − 320 = 180, and shows "--" when there is no team or no team
    /// data.
    /// </summary>
    private void ShowSelfInfo()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[28], guiRes.images[28], 10);
        MyGUI.Label(guiRes.rects[17], "个人信息：", CommonText.str22leftStyles[0]);
        // 团队信息背景
        GUI.DrawTexture(guiRes.rects[43], guiRes.images[43]);
        // 团队信息背景线
        GUI.DrawTexture(guiRes.rects[24], guiRes.images[43]);
        GUI.DrawTexture(guiRes.rects[25], guiRes.images[43]);
        GUI.DrawTexture(guiRes.rects[27], guiRes.images[43]);

        //历史积分
        GUI.Label(guiRes.rects[69], "历史积分：" + PlayerManager.player.iJingJiJF, CommonText.str20leftStyles[0]);
        //本周上限
        GUI.Label(guiRes.rects[33], string.Format("本周上限：{0}", PlayerManager.player.iMaxJingJiJF_Week), CommonText.str20leftStyles[0]);
        if (isInTeams)
        {
            if (athleticsTeam != null)
            {
                GUI.Label(guiRes.rects[31], string.Format("本周获得：{0}", athleticsTeam.week_jifen), CommonText.str20leftStyles[0]);
                GUI.Label(guiRes.rects[32], string.Format("本周可获：{0}", PlayerManager.player.iMaxJingJiJF_Week - athleticsTeam.week_jifen), CommonText.str20leftStyles[0]);
            }
            else
            {
                GUI.Label(guiRes.rects[31], "本周获得：--", CommonText.str20leftStyles[0]);
                GUI.Label(guiRes.rects[32], "本周可获：--", CommonText.str20leftStyles[0]);
            }
        }
        else
        {
            GUI.Label(guiRes.rects[31], "本周获得：--", CommonText.str20leftStyles[0]);
            GUI.Label(guiRes.rects[32], "本周可获：--", CommonText.str20leftStyles[0]);
        }
    }

    /// <summary>
    /// Tab 0 shows the rank, tier progress and team record, or the create-team prompt; tab 1 shows
    /// the member list, or the same prompt.
    /// </summary>
    private void ShowWindow(int index)
    {
        if (index == 0)
        {
            GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);
            GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
            // 竞技段位
            GUI.Label(guiRes.rects[19], string.Format("段位等级：{0}级", PlayerManager.player.iJingJiDuanWei), CommonText.str18middleStyles[14]);

            // The view button toggles the tier popup through event 17.
            if (MyGUI.Button(guiRes.rects[8], "查看", CommonStyle.buttonStyle11))
            {
                GUIEvent(17);
            }
            //竞技段位描述
            if (staticInfo != null)
            {
                // Uses the player's rank tier as a dictionary key, so that tier must exist in
                // staticInfo.duanweiInfos.
                GUI.Label(guiRes.rects[40], staticInfo.duanweiInfos[PlayerManager.player.iJingJiDuanWei].duanwei_name, CommonText.str28middleStyles[3]);

                // 段位背景
                GUI.BeginGroup(new Rect(guiRes.rects[14].x, guiRes.rects[14].y, guiRes.rects[14].width * (PlayerManager.player.iCurJingJiExp / (float)staticInfo.duanweiInfos[PlayerManager.player.iJingJiDuanWei].jingyan), guiRes.rects[14].height));
                GUI.DrawTexture(new Rect(0f, 0f, guiRes.rects[14].width, guiRes.rects[14].height), guiRes.images[14]);
                GUI.EndGroup();

                GUI.Label(guiRes.rects[68], "(" + PlayerManager.player.iCurJingJiExp + "/" + staticInfo.duanweiInfos[PlayerManager.player.iJingJiDuanWei].jingyan + ")", CommonText.str20middleStyles[14]);
            }

            if (isInTeams && athleticsTeam != null)
            {
                // 团队名称
                GUI.Label(guiRes.rects[46], "队伍名称:", CommonText.str22rightStyles[14]);
                // 团队胜负
                GUI.Label(guiRes.rects[21], "总战绩:", CommonText.str22rightStyles[14]);
                // 团队当天胜负
                GUI.Label(guiRes.rects[36], "当天战绩:", CommonText.str22rightStyles[14]);

                GUI.DrawTexture(guiRes.rects[30], guiRes.images[83]);
                GUI.DrawTexture(guiRes.rects[44], guiRes.images[83]);
                GUI.DrawTexture(guiRes.rects[49], guiRes.images[83]);

                GUI.Label(guiRes.rects[47], athleticsTeam.teamName, CommonText.str22middleStyles[14]);

                // Today's losses are derived as total minus wins, e.g. 5 played with 3 won shows 3
                // wins and 2 losses.
                GUI.Label(guiRes.rects[52], string.Format("{0}胜-{1}负", athleticsTeam.team_currentWinCount, athleticsTeam.team_currentTotalCount - athleticsTeam.team_currentWinCount), CommonText.str22leftStyles[14]);
                GUI.Label(guiRes.rects[48], athleticsTeam.team_currentTotalCount + "场", CommonText.str22rightStyles[14]);

                GUI.Label(guiRes.rects[56], string.Format("{0}胜-{1}负", athleticsTeam.team_winCount, athleticsTeam.team_loseCount), CommonText.str22leftStyles[14]);
                GUI.Label(guiRes.rects[18], (athleticsTeam.team_winCount + athleticsTeam.team_loseCount) + "场", CommonText.str22rightStyles[14]);
            }
            else
            {
                GUI.Label(guiRes.rects[72], "　　星辰界武风甚盛，星武联盟的竞技赛正是星辰界武道争锋的一个传统所在。此处有风云勇士封侯拜相，有传奇斗者问鼎巅峰，武道向往，但看你问战之心如何定夺！", CommonText.str20leftStyles[14]);
                if (MyGUI.Button(guiRes.rects[63], "创建战队", CommonStyle.buttonStyle36))
                {
                    // The level check against the static required level is done here before event
                    // 6 opens the name box.
                    if (PlayerManager.player.iLevel < staticInfo.xuQiuDengJi)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("需角色等级达到{0}才可创建竞技队伍!", staticInfo.xuQiuDengJi),
                            CommonText.textColors[7], false));
                    }
                    else
                    {
                        GUIEvent(6);
                    }
                }
            }
        }
        else if (index == 1)
        {
            if (isInTeams)
            {
                if (athleticsTeam != null)
                {
                    DrawAthleticsMembers(athleticsTeam.teamMembers);
                }
            }
            else
            {
                GUI.Label(guiRes.rects[72], "　　星辰界武风甚盛，星武联盟的竞技赛正是星辰界武道争锋的一个传统所在。此处有风云勇士封侯拜相，有传奇斗者问鼎巅峰，武道向往，但看你问战之心如何定夺！", CommonText.str20leftStyles[14]);
                if (MyGUI.Button(guiRes.rects[63], "创建战队", CommonStyle.buttonStyle36))
                {
                    if (PlayerManager.player.iLevel < staticInfo.xuQiuDengJi)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("需角色等级达到{0}才可创建竞技队伍!", staticInfo.xuQiuDengJi),
                            CommonText.textColors[7], false));
                    }
                    else
                    {
                        GUIEvent(6);
                    }
                }
            }

        }

    }

    /// <summary>
    /// Draws one row per non-null member inside a clipping group at rect 11, with an inner group
    /// shifted by the scroll offset; a click on a row opens a context menu for that member.
    /// </summary>
    private void DrawAthleticsMembers(Member[] members)
    {
        // Nothing is drawn for a null or empty array; slots left null in the array are skipped row
        // by row.
        if (members == null || members.Length < 1) return;//队员成员和储备成员

        GUI.BeginGroup(guiRes.rects[11]);// 滚动层背景
        GUI.BeginGroup(new Rect(0, sliderY1, guiRes.rects[11].width, sideHeight1));

        for (int i = 0; i < members.Length; i++)
        {
            if (members[i] == null)
                continue;
            // Row rects are in window coordinates, so rect 11's origin is subtracted to draw them
            // inside the group; row i is moved down by i row heights, e.g. 2 × 70 = 140 for the
            // third slot.
            float fboxLeft = -guiRes.rects[11].x;
            float fboxTop = -guiRes.rects[11].y + i * guiRes.rects[74].height;
            GUI.DrawTexture(new Rect(guiRes.rects[10].x + fboxLeft, guiRes.rects[10].y + fboxTop, guiRes.rects[10].width, guiRes.rects[10].height), guiRes.images[10]);
            // Reads athleticsTeam.teamMembers by the same index as members; the caller passes that
            // same array, so the two line up.
            GUI.DrawTexture(new Rect(guiRes.rects[10].x + fboxLeft, guiRes.rects[10].y + fboxTop, guiRes.rects[10].width, guiRes.rects[10].height), CommonIcon.ProfessorIcon[athleticsTeam.teamMembers[i].zhiye]);
            GUI.DrawTexture(new Rect(guiRes.rects[50].x + fboxLeft, guiRes.rects[50].y + fboxTop, guiRes.rects[50].width, guiRes.rects[50].height), guiRes.images[83]);
            // The leader badge is drawn when the row's id matches the team's leader_id.
            if (athleticsTeam.teamMembers[i].id == athleticsTeam.leader_id)//团队队长
            {
                GUI.DrawTexture(new Rect(guiRes.rects[35].x + fboxLeft, guiRes.rects[35].y + fboxTop, guiRes.rects[35].width, guiRes.rects[35].height), guiRes.images[35]);
            }

            // The local player's row uses text style 1, other rows use style 0; the fields shown
            // are the same.
            if (athleticsTeam.teamMembers[i].id == PlayerManager.player.id)//玩家自己
            {
                GUI.Label(new Rect(guiRes.rects[51].x + fboxLeft, guiRes.rects[51].y + fboxTop, guiRes.rects[51].width, guiRes.rects[51].height), 
                    string.Format("{0}", athleticsTeam.teamMembers[i].name), CommonText.str20leftStyles[1]);//队伍成员名字				

                GUI.Label(new Rect(guiRes.rects[34].x + fboxLeft, guiRes.rects[34].y + fboxTop, guiRes.rects[34].width, guiRes.rects[34].height),
                    string.Format("LV{0}", athleticsTeam.teamMembers[i].dengji), CommonText.str20leftStyles[1]);//队伍成员等级				

                GUI.Label(new Rect(guiRes.rects[53].x + fboxLeft, guiRes.rects[53].y + fboxTop, guiRes.rects[53].width, guiRes.rects[53].height),
                    string.Format("{0}场", athleticsTeam.teamMembers[i].winCount + athleticsTeam.teamMembers[i].loseCount), CommonText.str20leftStyles[1]);//队伍成员胜负场数				

                GUI.Label(new Rect(guiRes.rects[54].x + fboxLeft, guiRes.rects[54].y + fboxTop, guiRes.rects[54].width, guiRes.rects[54].height),
                    string.Format("{0}胜—{1}负", athleticsTeam.teamMembers[i].winCount, athleticsTeam.teamMembers[i].loseCount), CommonText.str20leftStyles[1]);//队伍成员胜负				

                GUI.Label(new Rect(guiRes.rects[55].x + fboxLeft, guiRes.rects[55].y + fboxTop, guiRes.rects[55].width, guiRes.rects[55].height),
                    string.Format("({0}阶)", athleticsTeam.teamMembers[i].duanwei), CommonText.str20leftStyles[1]);//队伍成员段位				
            }
            else
            {
                GUI.Label(new Rect(guiRes.rects[51].x + fboxLeft, guiRes.rects[51].y + fboxTop, guiRes.rects[51].width, guiRes.rects[51].height),
                    string.Format("{0}", athleticsTeam.teamMembers[i].name), CommonText.str20leftStyles[0]);//队伍成员名字				

                GUI.Label(new Rect(guiRes.rects[34].x + fboxLeft, guiRes.rects[34].y + fboxTop, guiRes.rects[34].width, guiRes.rects[34].height),
                    string.Format("LV{0}", athleticsTeam.teamMembers[i].dengji), CommonText.str20leftStyles[0]);//队伍成员等级				

                GUI.Label(new Rect(guiRes.rects[53].x + fboxLeft, guiRes.rects[53].y + fboxTop, guiRes.rects[53].width, guiRes.rects[53].height),
                    string.Format("{0}场", athleticsTeam.teamMembers[i].winCount + athleticsTeam.teamMembers[i].loseCount), CommonText.str20leftStyles[0]);//队伍成员胜负场数				

                GUI.Label(new Rect(guiRes.rects[54].x + fboxLeft, guiRes.rects[54].y + fboxTop, guiRes.rects[54].width, guiRes.rects[54].height),
                    string.Format("{0}胜—{1}负", athleticsTeam.teamMembers[i].winCount, athleticsTeam.teamMembers[i].loseCount), CommonText.str20leftStyles[0]);//队伍成员胜负				

                GUI.Label(new Rect(guiRes.rects[55].x + fboxLeft, guiRes.rects[55].y + fboxTop, guiRes.rects[55].width, guiRes.rects[55].height),
                    string.Format("({0}阶)", athleticsTeam.teamMembers[i].duanwei), CommonText.str20leftStyles[0]);//队伍成员段位				
            }

            // An invisible button covers the whole row to catch clicks.
            if (GUI.Button(new Rect(guiRes.rects[74].x + fboxLeft, guiRes.rects[74].y + fboxTop, guiRes.rects[74].width, guiRes.rects[74].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                // 不能自己操作自己
                if (members[i].id != PlayerManager.player.id && teamMemberSlide.IsClick)
                {
                    if (Control.athleticsTeamManager.IsLocalPlayerLeader())
                    {
                        // 查看，聊天，发送邮件，添加好友, 加黑名单, 转交团队队长, 踢出战队, 复制名称
                        Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, members[i],
                                                                   OnMenuCallBack, "查看玩家", "聊天", "发送邮件", "添加好友","加黑名单", "转移队长", "踢出战队", "复制名称"));
                    }
                    else
                    {
                        // 查看，聊天，发送邮件，添加好友, 加黑名单, 复制名称
                        Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, members[i],
                                                                   OnMenuCallBack, "查看玩家", "聊天", "发送邮件", "添加好友", "加黑名单", "复制名称"));
                    }

                }
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();
    }

    /// <summary>
    /// Draws the tier popup: a title, then a scrolled list of tiers keyed 1 to Count, each showing
    /// its name and the points it needs, and a scroll bar when the slider asks for one.
    /// </summary>
    private void DrawDuanWeiInfo()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[93], guiRes.images[93], 80);
        //标题栏
        GUI.DrawTexture(guiRes.rects[41], guiRes.images[43]);
        MyGUI.Label(guiRes.rects[57], "竞技段位", CommonText.str26middleStyles[0]);

        GUI.BeginGroup(guiRes.rects[59]);
        GUI.BeginGroup(new Rect(0, infosliderY1, guiRes.rects[59].width, infosideHeight1));

        for (int i = 0; i < staticInfo.duanweiInfos.Count; i++)
        {
            // Tiers needing zero or fewer points are not drawn, but they keep their slot index, so
            // their row position stays empty.
            if (staticInfo.duanweiInfos[i + 1].jingyan > 0)
            {
                float fboxLeft = -guiRes.rects[59].x;
                float fboxTop = -guiRes.rects[59].y + i * guiRes.rects[60].height;

                // 段位名字
                if (duanweiName[i] != null)
                    GUI.Label(new Rect(guiRes.rects[103].x + fboxLeft, guiRes.rects[103].y + fboxTop, guiRes.rects[103].width, guiRes.rects[103].height), duanweiName[i], CommonText.str24middleStyles[2]);
                // 段位要求
                GUI.Label(new Rect(guiRes.rects[113].x + fboxLeft, guiRes.rects[113].y + fboxTop, guiRes.rects[113].width, guiRes.rects[113].height),
                    string.Format("需要战点达到{0}", staticInfo.duanweiInfos[i + 1].jingyan), CommonText.str18middleStyles[16]);

                GUI.DrawTexture(new Rect(guiRes.rects[1].x + fboxLeft, guiRes.rects[1].y + fboxTop, guiRes.rects[1].width, guiRes.rects[1].height), guiRes.images[83]);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        // 滚动层背景
        GUI.DrawTexture(guiRes.rects[61], guiRes.images[61]);

        if (infoSlide.IsNeedDrawBar)
        {
            MyGUI.Label(infoSlide.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }
    }


    /// <summary>
    /// Central dispatcher for all button actions, keyed by an event number; the number is stored on
    /// the GUI manager before the focus and input check, so it is recorded even when no action
    /// follows.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        
        // Nothing happens, and no sound plays, unless this window has focus and the input manager
        // allows input.
        if (!gdata.isFocus || !Control.inputManager.GetState())
            return;

        Control.audioManager.PlaySound("yx_ui_dianji");

        if (eventType == 1)
        {
            Control.guiManager.OpenGUI(new ExplainGUI(strDes, "说明", 1f));
        }
        else if (eventType == 2)//邀请加入
        {
            Debuger.Log("邀请加入");

            // isInviting marks that the next OnSelectPlayer callback should send an invite.
            isInviting = true;
            // 如果不是自己打开的，就在打开前把前一个关掉
            if (Control.guiManager.GetCurrentGUI().GetGUIData().id != gdata.id)
            {
                Control.guiManager.CloseGUI();
            }
            // 邀请加入
            Control.guiManager.OpenGUI(new SocialMiniGUI(new Vector2(guiRes.rects[4].x, guiRes.rects[4].y), OnSelectPlayer, SocialType.Friend, SocialType.Nearby, SocialType.Contact));
        }
        else if (eventType == 3)//退出战队
        {
            Debuger.Log("退出战队");

            // A leader may leave only when no other member remains: non-null slots are counted,
            // and any count above 1 requires a leader transfer first. Otherwise the confirmation
            // warns that the team will be dissolved.
            if (Control.athleticsTeamManager.IsLocalPlayerLeader())
            {
                int k = 0;
                for (int i = 0; i < athleticsTeam.teamMembers.Length; i++)//帐号储备成员
                {
                    if (athleticsTeam.teamMembers[i] == null)
                        continue;
                    k++;
                    Debuger.LogError("战队人数：" + k);
                }

                if (k > 1)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请先移交队长！",
                        CommonText.textColors[7], false));
                    return;
                }
                else
                {
                    QuestionGUI gui = new QuestionGUI("队伍里无其它成员，您的退出将使竞技队伍被解散，确定退出吗？",
                                                  new LeaveTeamQuestion());
                    Control.guiManager.OpenGUI(gui);
                }
            }
            else
            {
                QuestionGUI gui = new QuestionGUI(string.Format("确定退出竞技队伍{0}吗？", athleticsTeam.teamName),
                                                  new LeaveTeamQuestion());
                Control.guiManager.OpenGUI(gui);
            }
        }
        else if (eventType == 4)//匹配
        {
            // Only the leader may start matching; argument 0 starts it and argument 1, in event 8,
            // cancels it.
            if (Control.athleticsTeamManager.IsLocalPlayerLeader())
            {
                Debuger.Log("匹配");
                Control.athleticsTeamManager.HandleMatchArena(true, 0);
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "队长才可以进行排位匹配!",
                    CommonText.textColors[7], false));
            }
        }
        else if (eventType == 5)//关闭
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_AthleticsGUI);
        }
        else if (eventType == 6)//创建战队
        {
            Debuger.Log("创建战队");
            Control.guiManager.OpenGUI(new InputBoxGUI(CreateAthleticsTeam, 12, "请输入战队名字",
                                                       string.Format("创建战队需要消耗{0}<color={2}>[{1}]</color>",
                                                                     staticInfo.xuQiuVCount,
                                                                     EnumManager.strEnumEconomicValue[staticInfo.xuQiuVType],
                                                                     Utils.ColorToHex(CommonText.textColors[2])),
                                                                     false));
        }
        else if (eventType == 8)//取消匹配
        {
            if (Control.athleticsTeamManager.IsLocalPlayerLeader())
            {
                Debuger.Log("取消匹配");
                Control.athleticsTeamManager.HandleMatchArena(true, 1);
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "队长才可以取消排位匹配!",
                    CommonText.textColors[7], false));
            }
        }
        else if (eventType == 11)//战斗中
        {
            if (Control.athleticsTeamManager.IsLocalPlayerLeader())
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "战队在战斗中!",
                    CommonText.textColors[7], false));
            }
        }
        else if (eventType == 15)//踢出战队
        {
            // Kick and transfer ask for confirmation with the name found by MemberName; the
            // question objects carry the member id.
            QuestionGUI gui = new QuestionGUI(string.Format("确定将{0}移出竞技队伍吗？", MemberName(iSelectedMember)),
                                              new MoveOutTeamQuestion(iSelectedMember));
            Control.guiManager.OpenGUI(gui);
        }
        else if (eventType == 16)//转移队长
        {
            QuestionGUI gui = new QuestionGUI(string.Format("确定将竞技队伍队长移交{0}吗？", MemberName(iSelectedMember)),
                                              new TransTeamLeaderQuestion(iSelectedMember));
            Control.guiManager.OpenGUI(gui);
        }
        else if (eventType == 17)//段位描述
        {
            // Toggles the tier popup; Action closes it on outside clicks.
            isShowDuanWei = !isShowDuanWei;
        }
        else if (eventType == 18)//匹配
        {
            // Explains why matching is not open for each non-READY phase; any other phase shows
            // nothing.
            if (fightFlag == (int)AthleticsStatus.NONATHLETIC)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "非战斗时间！",
                    CommonText.textColors[7], false));
            }
            else if (fightFlag == (int)AthleticsStatus.OVER)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "排位赛已结束！",
                    CommonText.textColors[7], false));
            }
            else if (fightFlag == (int)AthleticsStatus.PROMOTIONCOMBAT)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "晋级赛不能匹配！",
                    CommonText.textColors[7], false));
            }
            else if (fightFlag == (int)AthleticsStatus.PROMOTIONCOMPLETE)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "晋级赛已结束！",
                    CommonText.textColors[7], false));
            }
        }
        else if (eventType == 19)//切换标签
        {
            iStoreSelectTitle = iSelectTitle;
        }
    }

    #region 创建战队

    /// <summary>
    /// Callback from the name input box: placeholder or empty text gives a tip, a name passing
    /// Utils.CheckAthleticsName is sent to the server, and anything else is rejected with a tip.
    /// </summary>
    private void CreateAthleticsTeam(string name)
    {
        if (name == "请输入战队名字" || name == string.Empty || name.Length == 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请输入战队名字!", 
                CommonText.textColors[7], false));
        }
        else if (Utils.CheckAthleticsName(name))
        {
            Control.athleticsTeamManager.HandleCreateArena(true, name);
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, "战队名称不合法,请重新输入!",
                CommonText.textColors[7], false));
        }
    }
    #endregion 创建战队

    #region 玩家在此面板上的操作
    // 右键菜单
    private void OnMenuCallBack(string item, int item_index, object obj)
    {
        Member member = (Member)obj;
        switch (item)
        {
            case "查看玩家":
                Control.playerManager.RequestOtherPlayerData(true, member.id);
                break;
            case "聊天":
                // The job value is narrowed to a byte for the private chat call.
                ChatSystemGUI.SetToPrivateChat(member.id, member.name, (byte)member.zhiye);
                break;
            case "添加好友":
                // The last argument to SocialManager.Add is 1 for the friend list and 2 for the
                // block list.
                SocialManager.Add(true, member.name, member.id, 1);
                break;
            case "加黑名单":
                SocialManager.Add(true, member.name, member.id, 2);
                break;
            case "发送邮件":
                SocialGUI.WriteMailToPlayer(member.id, member.name);
                break;
            case "转移队长":
                {
                    TransTeamLeaderQuestion function = new TransTeamLeaderQuestion(member.id);
                    string questionText = string.Format("确定将竞技队伍队长移交{0}吗？",
                             member.name);
                    Control.guiManager.OpenGUI(new QuestionGUI(questionText, function));
                }
                break;
            case "踢出战队":
                {
                    MoveOutTeamQuestion function = new MoveOutTeamQuestion(member.id);
                    string questionText = string.Format("确定将{0}移出竞技队伍吗？", member.name);
                    Control.guiManager.OpenGUI(new QuestionGUI(questionText, function));
                }
                break;
            case "复制名称":
                // The name is appended to any text already in the chat input before the chat
                // window opens.
                ChatMainGUI.Instance.InputContent += member.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
        }
    }

    // 选择玩家
    private void OnSelectPlayer(SocialBody role, SocialType type, string social_tag_name)
    {
        iSelectedFriend = role.id;
        if (Control.athleticsTeamManager.IsInClan(iSelectedFriend))
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, "邀请对象已经在队伍中了", 
                CommonText.textColors[7], false));
            return;
        }
        if (isInviting)
        {
            if (iSelectedFriend != 0)
            {
                Control.athleticsTeamManager.HandleInviteArena(true, iSelectedFriend);
            }
        }
        isInviting = false;
    }

    // 返回ID对应的名字
    private string MemberName(int id)
    {
        for (int i = 0; i < athleticsTeam.teamMembers.Length; i++)
        {//储备
            if (athleticsTeam.teamMembers[i].id == id)
            {
                return athleticsTeam.teamMembers[i].name;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Clones the player's GameObject for the preview and loops one of two idle clips, chosen by
    /// whether the player has wings. The clone is rendered off-screen at scale 1.3 into rect 6,
    /// which Window then draws.
    /// </summary>
    private void InitModelView()
    {
        player = GameObject.Instantiate(PlayerManager.playerState.GameObject) as GameObject;
        if (PlayerManager.playerState.HasWing)
        {
            Utils.PlayAniamtion(player, "cbdj", WrapMode.Loop);
        }
        else
        {
            Utils.PlayAniamtion(player, "daiji1", WrapMode.Loop);
        }
        float modelviewX = guiRes.rects[6].x;
        float modelviewY = guiRes.rects[6].y;
        modelView = new ModelView(new Rect(modelviewX, modelviewY, guiRes.rects[6].width, guiRes.rects[6].height),
                                  player, 1.3f, ViewMode.RenderBufferMode, 0.7f);
    }

    /// <summary>
    /// Frees the preview renderer and destroys the cloned player object; nothing is done if Open
    /// was never called.
    /// </summary>
    private void FreeModelView()
    {
        if (modelView != null)
        {
            modelView.Free();
            GameObject.Destroy(player);
        }
    }

    #endregion


    #region 接口
    // -------------------------------------------------
    // 打开
    public void Open()
    {
        gdata.isShow = true;
        InitModelView();
    }
    // 当前点击了哪个按钮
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
    /// Passes focus to both sliders so that they take input only while this window has focus.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (teamMemberSlide != null)
            teamMemberSlide.SetFoucs(ok);
        if (infoSlide != null)
            infoSlide.SetFoucs(ok);
    }


    #endregion



    /// <summary>
    /// Parses an arena info reply: the type byte 0 means a static plus dynamic reply and 1 a
    /// dynamic-only one, and each starts with a short flag. The team object is rebuilt each time;
    /// then the team flag, the poll timer and the tier names are refreshed.
    /// </summary>
    public void InitData(Message reMsg)
    {
        byte type = reMsg.GetByte();//0静态查看动态
        Debuger.Log("数据请求标志： " + type);

        if (athleticsTeam != null)
            athleticsTeam = null;
        athleticsTeam = new AthleticsTeam();

        if (type == 0)
        {
            // staticInfo is replaced before the flag is checked, so a type 0 reply with a flag
            // other than 1 leaves it empty.
            staticInfo = new Info();//竞技场静态信息

            int flag = reMsg.GetShort();
            if (flag == 1)
            {
                ReadStaticInfo(staticInfo, reMsg);
                ReadDynamicInfo(reMsg);
            }
        }
        else if (type == 1)
        {
            // The flag must be read even though it is not used, so that the dynamic fields are
            // read from the right place in the message.
            int flag = reMsg.GetShort();
            ReadDynamicInfo(reMsg);
        }

        // isInTeams follows isInAClan as just set by ReadDynamicInfo, or as it was before if no
        // dynamic section was read.
        isInTeams = isInAClan;
        StarCheck(remainTime);//请求时间间隔
        InitDuanweiTexture();
    }

    /// <summary>
    /// Reads the static section field by field in the order the message carries it; the tiers go
    /// into a dictionary keyed by tier level.
    /// </summary>
    private void ReadStaticInfo(Info myInfo, Message msg)
    {
        Debuger.Log("获取静态信息");

        myInfo.xuQiuDengJi = msg.GetShort();//等级
        myInfo.xuQiuVType = msg.GetByte();//战点
        myInfo.xuQiuVCount = msg.GetInt();//消耗战点数
        myInfo.maxMembersNum = msg.GetByte();//竞技队伍成员数
        myInfo.openWeek = msg.GetString();
        Debuger.Log("开放日期: " + myInfo.openWeek);
        myInfo.openTime = msg.GetString();
        Debuger.Log("开放时间: " + myInfo.openTime);

        int duanweiNum = msg.GetShort();
        Debuger.Log("段位信息长度: " + duanweiNum);
        if (duanweiNum > 0)
        {
            Dictionary<int, DuanWei> duanweiInfos = new Dictionary<int, DuanWei>();
            for (int i = 0; i < duanweiNum; i++)
            {
                DuanWei duanwei = new DuanWei();
                duanwei.duanwei_dengJi = msg.GetByte();
                duanwei.duanwei_name = msg.GetString();
                duanwei.duanwei_icon = msg.GetString();
                duanwei.level = msg.GetShort();
                duanwei.jingyan = msg.GetInt();
                duanwei.max_jifen = msg.GetInt();

                // Dictionary.Add throws if two tiers share a level, so each level must be unique
                // in the message.
                duanweiInfos.Add(duanwei.duanwei_dengJi, duanwei);
            }
            myInfo.duanweiInfos = duanweiInfos;
        }
        // The popup's scroll height is one row per tier, computed from staticInfo, which is the
        // same object InitData passes in.
        infosideHeight1 = staticInfo.duanweiInfos.Count * guiRes.rects[60].height;//最大高度
    }

    /// <summary>
    /// Reads the phase, the seconds until the next poll and the team count; a count of exactly 1
    /// means the player has a team, whose fields and members follow, and any other count resets the
    /// team flags.
    /// </summary>
    private void ReadDynamicInfo(Message reMsg)
    {
        Debuger.Log("获取动态信息");
       
        fightFlag = reMsg.GetByte();//竞技场状态
        Debuger.Log("fightFlag: " + fightFlag);
        remainTime = reMsg.GetInt();//请求下一次时间间隔
        Debuger.Log("remainTime: " + remainTime);

        int teamNum = reMsg.GetShort();//团队数
        Debuger.Log("teamCount: " + teamNum);

        if (teamNum == 1)
        {
            isInAClan = true;

            athleticsTeam.teamID = reMsg.GetLong();//团队id
            Debuger.Log("athleticsTeam.teamID: " + athleticsTeam.teamID);
            athleticsTeam.teamName = reMsg.GetString();//团队名称
            Debuger.Log("athleticsTeam.teamName: " + athleticsTeam.teamName);
            athleticsTeam.create_roleID = reMsg.GetInt();//团队创建者角色id
            athleticsTeam.leader_id = reMsg.GetInt();//团队队长id
            athleticsTeam.team_winCount = reMsg.GetInt();//总胜场
            athleticsTeam.team_loseCount = reMsg.GetInt();//总负场
            byte state = reMsg.GetByte();//团队状态 0-不在匹配 1-匹配中 2-战斗中
            // The team's match state is kept only in the READY phase; in other phases it is forced
            // to 0, so the match button shows its idle form.
            if (fightFlag == (int)AthleticsStatus.READY)
            {
                athleticsTeam.matchFlag = state;//团队状态
            }
            else
            {
                athleticsTeam.matchFlag = 0;
            }
            int todayWinCount = reMsg.GetInt();//当天胜场
            int todayTotalCount = reMsg.GetInt();//当天场数
            athleticsTeam.team_currentWinCount = todayWinCount;//当天胜场
            athleticsTeam.team_currentTotalCount = todayTotalCount;//当天场数
            athleticsTeam.week_jifen = reMsg.GetInt();//本周已获得积分

            int memberNum = reMsg.GetShort();
            Debuger.Log("成员数量: " + memberNum);
            if (memberNum > 0)
            {
                // The array is sized to the team's maximum from the static info, so slots beyond
                // the member count stay null; the member count must not exceed that maximum, or
                // the store below throws.
                Member[] members = new Member[staticInfo.maxMembersNum];
                for (int i = 0; i < memberNum; i++)
                {
                    int id = reMsg.GetInt();//队员id(用于判断和服务器通讯及查看细节信息)
                    Member member = new Member(id);

                    member.id = id;
                    member.name = reMsg.GetString();//队员名称
                    Debuger.Log("角色名称: " + member.name);
                    member.zhiye = reMsg.GetInt();//队员职业

                    member.dengji = reMsg.GetShort();//队员竞技等级
                    member.winCount = reMsg.GetInt();//队员胜场数
                    member.loseCount = reMsg.GetInt();//队员负场净
                    member.duanwei = reMsg.GetByte();//队员段位

                    members[i] = member;
                    // iCount only grows here; Free resets it to zero.
                    iCount++;//成员个数
                    // When the leader's entry is found, the leader id, level and name are cached
                    // in static fields.
                    if (member.id == athleticsTeam.leader_id)
                    {
                        iLeader = member.id;
                        iLeaderLevel = member.dengji;
                        strLeader = member.name;
                    }
                }
                athleticsTeam.teamMembers = members;

                RefreshHeight();
            }

            // teamState mirrors matchFlag so that Window can pick the match button state without
            // touching the team object.
            teamState = athleticsTeam.matchFlag;

        }
        else
        {
            isInAClan = false;
            athleticsTeam.matchFlag = 0;
            athleticsTeam.week_jifen = 0;
        }
    }


    /// <summary>
    /// Draws a number as digit images side by side, each the size of rect; texs must hold exactly
    /// 10 textures indexed by digit, or nothing is drawn. The sign is dropped, so −305 draws
    /// texs[3], texs[0] and texs[5] at x, x + w and x + 2w.
    /// </summary>
    public static void DrawPicNumber(Rect rect, int number, Texture2D[] texs)
    {
        if (texs == null || texs.Length != 10)
        {
            return;
        }

        number = Mathf.Abs(number);
        string digits = number.ToString();
        float width = rect.width;
        float height = rect.height;
        float curX = rect.x;
        foreach (var item in digits)
        {
            GUI.DrawTexture(new Rect(curX, rect.y, width, height), texs[int.Parse(item.ToString())]);
            curX += width;
        }
    }
}
