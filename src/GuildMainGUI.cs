/*
 * Drives a tabbed guild window in Unity's immediate-mode GUI. Init loads five layout resources and
 * builds one scroll slide per list tab, and Open asks GuildManager for guild info and for the
 * starting tab's data. Each frame, Action advances the active tab's slide, and Draw renders the
 * shared header, the active page and then the tab strip. Pages read guild state straight from the
 * GuildManager and PlayerManager statics on every frame, so the screen shows whatever those hold
 * at draw time. Buttons open confirmation dialogs whose nested IGUIEvent classes send the
 * GuildManager request on OK and close the question dialog on either choice.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class GuildMainGUI : IGUI
{
    /// <summary>
    /// Tabs in the same order as tag_names. DrawEnd casts the SelectionGrid index straight to this
    /// enum, so the two orders must stay aligned.
    /// </summary>
    public enum GuildGUITag
    {
        Facility,
        Benefit,
        Activity,
        Member,
        MainInfo,
    }

    /// <summary>
    /// Active page. Action, WindowFunc and RefreshData read it; SelectTag and the tab strip in
    /// DrawEnd change it.
    /// </summary>
    private GuildGUITag gui_tag = GuildGUITag.MainInfo;
    /// <summary>
    /// Tab captions, one per enum value in declaration order. The newline stacks the two characters
    /// of each caption vertically in the single-column grid drawn by DrawEnd.
    /// </summary>
    private readonly string[] tag_names = { "建\n设", "福\n利", "活\n动", "成\n员", "总\n览", };

    /// <summary>
    /// When true, DrawEnd hides the tab strip and its markers, so the user stays on the page the
    /// caller chose.
    /// </summary>
    private bool lock_tags = false;

    /// <summary>
    /// Window rectangle, id and show/focus flags, handed out through GetGUIData.
    /// </summary>
    private GuiData guiData;
    /// <summary>
    /// Layout resources. Each draw method reads its rects and images by fixed index from one of
    /// these.
    /// </summary>
    private GUIResource guildMainGUI;
    private GUIResource guildMemberGUI;
    private GUIResource guildBenefitsGUI;
    private GUIResource guildActivityGUI;
    private GUIResource guildFacilityGUI;

    /// <summary>
    /// Vertical scroll state for the four list pages. Each slide's area is rects[47] of the
    /// matching resource.
    /// </summary>
    private Slide member_slide;
    private Slide benefit_slide;
    private Slide activity_slide;
    private Slide facilities_slide;

    /// <summary>
    /// The attributes give gui_tag a default of MainInfo for callers that omit it. lock_tags is
    /// stored for DrawEnd.
    /// </summary>
    public GuildMainGUI([Optional, DefaultParameterValue(GuildGUITag.MainInfo)]GuildGUITag gui_tag, bool lock_tags = false)
    {
        this.gui_tag = gui_tag;
        this.lock_tags = lock_tags;
    }

    /// <summary>
    /// Registers the five layouts with the GUI manager. The fields are assigned only in Init, so
    /// this must run after Init or null entries are added.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guildMainGUI);
        Control.guiManager.guiResources.Add(guildMemberGUI);
        Control.guiManager.guiResources.Add(guildBenefitsGUI);
        Control.guiManager.guiResources.Add(guildActivityGUI);
        Control.guiManager.guiResources.Add(guildFacilityGUI);
    }

    /// <summary>
    /// Loads the layouts and sizes the window from the main one. The window stays hidden until Open
    /// sets isShow.
    /// </summary>
    public void Init()
    {
        guildMainGUI = new GUIResource("GuildMainGUI", true, -1, -1);
        guildMemberGUI = new GUIResource("GuildMemberGUI", true, -1, -1);
        guildBenefitsGUI = new GUIResource("GuildBenefitsGUI", true, -1, -1);
        guildActivityGUI = new GUIResource("GuildActivityGUI", true, -1, -1);
        guildFacilityGUI = new GUIResource("GuildFacilityGUI", true, -1, -1);

        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_GuildMainGUI;
        // Window origin and size come from guildMainGUI, so every rect drawn later is relative to
        // this origin.
        guiData.x = guildMainGUI.ox;
        guiData.y = guildMainGUI.oy;
        guiData.width = guildMainGUI.width;
        guiData.height = guildMainGUI.height;

        // Each slide's area is its page's rects[47] shifted by the window origin. This puts the
        // list viewport in absolute coordinates, while drawing uses the unshifted rect inside the
        // group opened by Draw.
        member_slide = new Slide(OffsetRect(guildMemberGUI.rects[47], guiData.x, guiData.y), Control.inputManager,
            -1f, SlideType.UpDown, 1000f);
        benefit_slide = new Slide(OffsetRect(guildBenefitsGUI.rects[47], guiData.x, guiData.y), Control.inputManager,
            -1f, SlideType.UpDown, 1000f);
        activity_slide = new Slide(OffsetRect(guildActivityGUI.rects[47], guiData.x, guiData.y), Control.inputManager,
            -1f, SlideType.UpDown, 1000f);
        facilities_slide = new Slide(OffsetRect(guildFacilityGUI.rects[47], guiData.x, guiData.y), Control.inputManager,
            -1f, SlideType.UpDown, 1000f);
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's layout rect is not modified. Example: a
    /// rect at (20, 30) with x = -100 and y = 50 comes back at (-80, 80).
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    /// <summary>
    /// Fetches guild info and the starting tab's data before the window becomes visible.
    /// CheckModifyNameCost runs here, before the rename prompt in DrawInfo reads
    /// PlayerManager.modifyGuildNameCost.
    /// </summary>
    public void Open()
    {
        GuildManager.InitGuildInfo(true, null);
        RefreshData(gui_tag);
        Control.playerManager.CheckModifyNameCost();
        guiData.isShow = true;
    }

    /// <summary>
    /// Switches page from outside the window. Asking for the tag that is already active returns
    /// early, so lock_tags is then left unchanged.
    /// </summary>
    public void SelectTag(GuildGUITag tag, bool lock_tags = false)
    {
        if (gui_tag == tag)
        {
            return;
        }

        // Data is requested for the new tag before gui_tag changes. MainInfo requests nothing
        // here.
        RefreshData(tag);
        gui_tag = tag;
        this.lock_tags = lock_tags;
    }

    public GuildGUITag CurrentTag
    {
        get
        {
            return gui_tag;
        }
    }

    /// <summary>
    /// Frees the five layouts, then the icons held by the player's guild and by every benefit,
    /// activity and facility, and finally refreshes the fight GUI's dot state.
    /// </summary>
    public void Close()
    {
        guiData.isShow = true;
        guildBenefitsGUI.Free();
        guildActivityGUI.Free();
        guildFacilityGUI.Free();
        guildMemberGUI.Free();
        guildMainGUI.Free();

        if (GuildManager.PlayerGuild != null)
        {
            GuildManager.PlayerGuild.FreeIcon();
        }

        // Each list is walked by index over GuildManager's current contents. An empty list frees
        // nothing.
        for (int i = 0; i < GuildManager.GuildBenefits.Count; i++)
        {
            GuildManager.GuildBenefits[i].FreeIcon();
        }

        for (int i = 0; i < GuildManager.GuildActivities.Count; i++)
        {
            GuildManager.GuildActivities[i].FreeIcon();
        }

        for (int i = 0; i < GuildManager.GuildFacilities.Count; i++)
        {
            GuildManager.GuildFacilities[i].FreeIcon();
        }

        GuildManager.RefreshRedDotOnFightGUI();
    }

    /// <summary>
    /// Per-frame input step. When the player has no guild, the window asks the GUI manager to close
    /// it.
    /// </summary>
    public void Action()
    {
        if (GuildManager.PlayerGuild == null)
        {
            Control.guiManager.CloseGUI(this);
        }

        // Scrolling runs only while the window is both focused and shown, and only for the active
        // tab's slide. MainInfo has no list and updates nothing.
        if (!guiData.isFocus || !guiData.isShow)
        {
            return;
        }

        switch (gui_tag)
        {
            case GuildGUITag.Facility:
                facilities_slide.Update();
                break;
            case GuildGUITag.Benefit:
                benefit_slide.Update();
                break;
            case GuildGUITag.Activity:
                activity_slide.Update();
                break;
            case GuildGUITag.Member:
                member_slide.Update();
                break;
            case GuildGUITag.MainInfo:
                break;
        }
    }

    /// <summary>
    /// The group translates all later drawing, so layout rects are relative to the window origin
    /// set in Init.
    /// </summary>
    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draw order is the shared header, then the active page, then the tab strip, so the tabs and
    /// their markers paint over page content.
    /// </summary>
    private void WindowFunc(int id)
    {
        DrawCommon();

        switch (gui_tag)
        {
            case GuildGUITag.Facility:
                DrawFacilities();
                break;
            case GuildGUITag.Benefit:
                DrawBenefits();
                break;
            case GuildGUITag.Activity:
                DrawActivities();
                break;
            case GuildGUITag.Member:
                DrawMember();
                break;
            case GuildGUITag.MainInfo:
                DrawInfo();
                break;
        }

        DrawEnd();
    }

    /// <summary>
    /// Asks GuildManager to refresh the data behind a tab. The member list is requested for the
    /// player's guild id and skipped when there is no guild. MainInfo relies on the InitGuildInfo
    /// call made in Open.
    /// </summary>
    private void RefreshData(GuildGUITag tag_temp)
    {
        switch (tag_temp)
        {
            case GuildGUITag.Facility:
                GuildManager.GetGuildFacilityData(true, null);
                break;
            case GuildGUITag.Benefit:
                GuildManager.GetGuildBenefitData(true, null);
                break;
            case GuildGUITag.Activity:
                GuildManager.GetGuildActivitiesData(true, null);
                break;
            case GuildGUITag.Member:
                if (GuildManager.PlayerGuild != null)
                {
                    GuildManager.GetGuildMembers(true, GuildManager.PlayerGuild.id, null);
                }
                break;
            case GuildGUITag.MainInfo:
                break;
        }
    }

    /// <summary>
    /// Return button and window title, drawn on every tab.
    /// </summary>
    private void DrawCommon()
    {
        GUIResource gui = guildMainGUI;
        
        if (GUI.Button(gui.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            Control.guiManager.CloseGUI(this);
        }

        MyGUI.Label(gui.rects[30], "公会", CommonText.str30leftStyles[4]);
    }

    /// <summary>
    /// Tab strip: a one-column SelectionGrid at rects[16] whose returned index is cast back to
    /// GuildGUITag. The whole strip and both markers are skipped while lock_tags is set.
    /// </summary>
    private void DrawEnd()
    {
        GUIResource gui = guildMainGUI;

        if (!lock_tags)
        {
            GuildGUITag selected_tag = (GuildGUITag)GUI.SelectionGrid(gui.rects[16],
                (int)gui_tag, tag_names, 1, CommonStyle.buttonStyle3);
            // The grid returns the current index when nothing is clicked, so this branch runs only
            // on a real tab change. Example: clicking the fourth caption returns 3, which casts to
            // Member, refreshes member data and plays the tab sound.
            if (selected_tag != gui_tag)
            {
                RefreshData(selected_tag);
                gui_tag = selected_tag;
                Control.audioManager.PlaySound("yx_ui_tabqiehuan");
            }

            // Draws images[9] at rects[11] when Find yields a benefit with can_get set, and at
            // rects[12] when it yields an activity with need_tip set. The Find result itself
            // serves as the condition.
            if (GuildManager.GuildBenefits.Find(item => { bool can_get = true; return item.can_get == can_get; }))
            {
                GUI.DrawTexture(gui.rects[11], gui.images[9]);
            }

            if (GuildManager.GuildActivities.Find(item => { bool need_tip = true; return item.need_tip == need_tip; }))
            {
                GUI.DrawTexture(gui.rects[12], gui.images[9]);
            }
        }
    }

    /// <summary>
    /// Overview page. It draws the frame graphics first, then the action buttons, the camp-change
    /// block and the captions, and finally the guild's values.
    /// </summary>
    private void DrawInfo()
    {
        GUIResource gui = guildMainGUI;

        GUI.DrawTexture(gui.rects[5], gui.images[5]);

        Graphics.DrawTextureWithPixBorder(gui.rects[3], gui.images[3], 10);
        Graphics.DrawTextureWithPixBorder(gui.rects[28], gui.images[3], 10);

        GUI.DrawTexture(gui.rects[34], gui.images[34]);
        GUI.DrawTexture(gui.rects[35], gui.images[35]);

        GUI.DrawTexture(gui.rects[24], gui.images[24]);
        GUI.DrawTexture(gui.rects[29], gui.images[24]);
        GUI.DrawTexture(gui.rects[26], gui.images[24]);

        GUI.DrawTexture(gui.rects[42], gui.images[42]);
        GUI.DrawTexture(gui.rects[43], gui.images[42]);
        GUI.DrawTexture(gui.rects[53], gui.images[42]);
        GUI.DrawTexture(gui.rects[54], gui.images[42]);
        GUI.DrawTexture(gui.rects[55], gui.images[42]);
        GUI.DrawTexture(gui.rects[56], gui.images[56]);
        GUI.DrawTexture(gui.rects[57], gui.images[42]);
        GUI.DrawTexture(gui.rects[58], gui.images[42]);
        GUI.DrawTexture(gui.rects[61], gui.images[42]);
        GUI.DrawTexture(gui.rects[59], gui.images[42]);

        // Opens the guild ranking window without a selection callback, unlike the raid target
        // picker opened from DrawActivities.
        if (MyGUI.Button(gui.rects[73], "查看", CommonStyle.buttonStyle36))
        {
            Control.guiManager.OpenGUI(new GuildRankGUI(null, null, true, null));
        }

        GUI.DrawTexture(gui.rects[63], gui.images[42]);

        // One main button at rects[13] is picked by priority. HomeLoot in state 2 or 3 sends
        // LoginGuildHome mode 1; otherwise HomeBoss in state 1 sends mode 3; otherwise HomeRobber
        // in state 1 sends mode 4; otherwise the plain entry button sends mode 0. The activity
        // page uses the same state tests and modes.
        GuildActivity activity = GuildManager.GuildActivities.Find(item => item.type == GuildActivityType.HomeLoot);
        if (activity && (activity.state == 2 || activity.state == 3))
        {
            if (MyGUI.Button(gui.rects[13], "抵御掠夺", CommonStyle.buttonStyle))
            {
                GuildManager.LoginGuildHome(true, 1, null);
                // After the home login starts, the rest of this page is not drawn for this frame.
                return;
            }
        }
        else
        {
            activity = GuildManager.GuildActivities.Find(item => item.type == GuildActivityType.HomeBoss);
            if (activity && activity.state == 1)
            {
                if (MyGUI.Button(gui.rects[13], "讨伐BOSS", CommonStyle.buttonStyle))
                {
                    GuildManager.LoginGuildHome(true, 3, null);
                    return;
                }
            }
            else
            {
                activity = GuildManager.GuildActivities.Find(item => item.type == GuildActivityType.HomeRobber);
                if (activity && activity.state == 1)
                {
                    if (MyGUI.Button(gui.rects[13], "抵御强盗", CommonStyle.buttonStyle))
                    {
                        GuildManager.LoginGuildHome(true, 4, null);
                        return;
                    }
                }
                else if (MyGUI.Button(gui.rects[13], "进入家园", CommonStyle.buttonStyle))
                {
                    GuildManager.LoginGuildHome(true, 0, null);
                    return;
                }
            }
        }

        // An invisible button under the edit icon at rects[17] opens an input box prefilled with
        // the current notice. The entered text goes to OnChangeNotice.
        if (GUI.Button(gui.rects[17], string.Empty, GUIStyle.none))
        {
            Control.guiManager.OpenGUI(new InputBoxGUI(OnChangeNotice, 150, GuildManager.PlayerGuild.notice,
                ViewBlock.ColorText("请输入公会公告", CommonText.textColors[2]), true));
        }
        GUI.DrawTexture(gui.rects[17], gui.images[17]);

        // Opens the treasury through GuildManager, while the benefits page constructs
        // GuildTreasuryGUI directly.
        if (MyGUI.Button(gui.rects[18], "公会宝库", CommonStyle.buttonStyle36))
        {
            GuildManager.OpenGuildTreasuryGUI();
        }

        // The help icon opens the guild description from GuildBaseData.
        GUI.DrawTexture(gui.rects[19], gui.images[19]);
        if (GUI.Button(gui.rects[19], string.Empty, GUIStyle.none))
        {
            Control.guiManager.OpenGUI(new ExplainGUI(GuildManager.GuildBaseData.desc, "公会说明", 1f));
        }

        if (MyGUI.Button(gui.rects[38], "夺旗", CommonStyle.buttonStyle))
        {
            Control.guiManager.OpenGUI(new GuildFlagsGUI());
        }

        // A positive change_camp_deadline means a camp-change vote is running, so the block shows
        // a countdown, the vote button and the tally. Otherwise only players whose duty holds the
        // ChangeCamp authority see the start button, and only after the cooldown ends.
        if (GuildManager.PlayerGuild.change_camp_deadline > 0)
        {
            GUI.DrawTexture(gui.rects[8], gui.images[3]);

            // Deadline and cooldown are counted from get_data_time, the Time.time second when the
            // guild data arrived. Example: deadline 3600, data at 100 s and now 400 s leave 3600 -
            // 300 = 3300 seconds.
            int countdown = GuildManager.PlayerGuild.change_camp_deadline -
                ((int)Time.time - GuildManager.PlayerGuild.get_data_time);

            // Once the player has agreed, the button becomes a gray label, so a second agreement
            // cannot be sent from here.
            if (GuildManager.PlayerGuild.is_agree_change_camp)
            {
                MyGUI.Label(gui.rects[39], "已同意", CommonStyle.buttonGrayStyle);
            }
            else if (MyGUI.Button(gui.rects[39], "同意", CommonStyle.buttonStyle))
            {
                GuildManager.ManageGuild(true, GuildManageType.ResponseChangeCamp, string.Empty, -1, null);
            }

            // The float cast keeps the fraction: 12 agreeing out of 30 members gives 0.4, which
            // the {3:P} percent format displays. With zero members the division yields infinity or
            // NaN rather than throwing.
            float agree_rate = (float)GuildManager.PlayerGuild.change_camp_agree_num / GuildManager.PlayerGuild.current_members_num;
            // Argument {0} is the countdown even though it appears last in the text. {1}/{2} are
            // the agreeing and total member counts.
            GUI.Label(gui.rects[74], string.Format("投票人数：<color=blue>{1}/{2}({3:P})</color>\n剩余时间：<color=red>{0}</color>",
                Utils.TimeFormateToSMHDSimple(countdown), GuildManager.PlayerGuild.change_camp_agree_num,
                GuildManager.PlayerGuild.current_members_num, agree_rate), CommonText.str16upperleftStyles[0]);
        }
        else if (GuildManager.PlayerDuty.authorities.Contains(GuildAuthority.ChangeCamp))
        {
            GUI.DrawTexture(gui.rects[8], gui.images[3]);

            // Uses the same elapsed-time subtraction as the countdown. The start button appears
            // once the remaining cooldown is zero or less; before that, a gray label and the
            // remaining time are shown.
            int cool_down = GuildManager.PlayerGuild.change_camp_cd - ((int)Time.time - GuildManager.PlayerGuild.get_data_time);
            if (cool_down <= 0)
            {
                if (MyGUI.Button(gui.rects[39], "转移", CommonStyle.buttonStyle))
                {
                    // Confirmation goes through ChangeCampEvent, which sends the ChangeCamp
                    // request on OK.
                    Control.guiManager.OpenGUI(new QuestionGUI("您确定转移公会阵营?", new ChangeCampEvent(), false));
                }
            }
            else
            {
                MyGUI.Label(gui.rects[74], string.Format("冷却时间：<color=red>{0}</color>",
                    Utils.TimeFormateToSMHDSimple(cool_down)), CommonText.str16upperleftStyles[0]);
                MyGUI.Label(gui.rects[39], "转移", CommonStyle.buttonGrayStyle);
            }
        }
        

        // Captions go on the left. Their values are drawn further down at rects 64 to 72, 44, 45
        // and 27.
        GUI.Label(gui.rects[46], "公会名称：", CommonText.str20leftStyles[4]);
        GUI.Label(gui.rects[47], "荣誉会长：", CommonText.str20leftStyles[4]);
        GUI.Label(gui.rects[48], "公会等级：", CommonText.str20leftStyles[4]);
        GUI.Label(gui.rects[49], "公会经验：", CommonText.str20leftStyles[4]);
        GUI.Label(gui.rects[50], "公会战力：", CommonText.str20leftStyles[4]);
        GUI.Label(gui.rects[51], "阵营排名：", CommonText.str20leftStyles[4]);
        GUI.Label(gui.rects[52], "今日活跃", CommonText.str20leftStyles[4]);
        GUI.Label(gui.rects[60], "公会人数：", CommonText.str20leftStyles[4]);
        GUI.Label(gui.rects[62], "萧条日", CommonText.str20leftStyles[4]);
        GUI.Label(gui.rects[36], "领地数量：", CommonText.str20leftStyles[4]);
        GUI.Label(gui.rects[37], "掠夺次数：", CommonText.str20leftStyles[4]);
        
        MyGUI.Label(gui.rects[25], "公告", CommonText.str22middleStyles[0]);

        GUI.DrawTexture(gui.rects[4], gui.images[4]);
        GUI.DrawTexture(gui.rects[6], gui.images[6]);
      
        // Every value below comes from PlayerGuild, so with no guild the page stops here.
        if (GuildManager.PlayerGuild == null)
        {
            return;
        }

        GUI.Label(gui.rects[64], GuildManager.PlayerGuild.name, CommonText.str22middleStyles[12]);
        GUI.Label(gui.rects[65], GuildManager.PlayerGuild.leader_name, CommonText.str22middleStyles[12]);
        GUI.Label(gui.rects[66], GuildManager.PlayerGuild.level.ToString(), CommonText.str22middleStyles[12]);
        GUI.Label(gui.rects[67], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_members_num, GuildManager.PlayerGuild.totle_members_num), CommonText.str22middleStyles[12]);
        // Copy of the full experience bar rect; only its width is scaled.
        Rect rect_temp = new Rect(gui.rects[78]);

        // Bar width is the experience fraction of the full width: 250 of 1000 on a 200-pixel bar
        // gives 50. A non-positive upgrade_need_exp counts as max level and draws a full bar with
        // the max-level label, which also avoids dividing by zero.
        if (GuildManager.PlayerGuild.upgrade_need_exp > 0)
        {
            rect_temp.width = (float)GuildManager.PlayerGuild.current_exp / GuildManager.PlayerGuild.upgrade_need_exp * gui.rects[78].width;
            GUI.DrawTexture(rect_temp, gui.images[78]);

            MyGUI.Label(gui.rects[68], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_exp,
                GuildManager.PlayerGuild.upgrade_need_exp), CommonText.str14middleStyles[0]);
        }
        else
        {
            GUI.DrawTexture(gui.rects[78], gui.images[78]);
            MyGUI.Label(gui.rects[68], "已达满级", CommonText.str14middleStyles[7]);
        }

        GUI.Label(gui.rects[69], GuildManager.PlayerGuild.force_value.ToString(), CommonText.str20middleStyles[12]);
        GUI.Label(gui.rects[70], GuildManager.PlayerGuild.rank.ToString(), CommonText.str20middleStyles[12]);

        // The active value shows in style 7 while below the daily requirement and in the normal
        // style 12 once the requirement is met.
        if (GuildManager.PlayerGuild.current_active_value < GuildManager.PlayerGuild.need_active_value)
        {
            GUI.Label(gui.rects[71], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_active_value,
                GuildManager.PlayerGuild.need_active_value), CommonText.str20middleStyles[7]);
        }
        else
        {
            GUI.Label(gui.rects[71], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_active_value,
                GuildManager.PlayerGuild.need_active_value), CommonText.str20middleStyles[12]);
        }

        // Depression days switch to style 7 once past half the limit, using integer division.
        // Example: need 6 gives a threshold of 3, so 4 is highlighted and 3 is not; with need 5
        // the threshold is 2.
        if (GuildManager.PlayerGuild.current_depression_days > (GuildManager.PlayerGuild.need_depression_days / 2))
        {
            GUI.Label(gui.rects[72], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_depression_days,
                GuildManager.PlayerGuild.need_depression_days), CommonText.str20middleStyles[7]);
        }
        else
        {
            GUI.Label(gui.rects[72], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_depression_days,
                GuildManager.PlayerGuild.need_depression_days), CommonText.str20middleStyles[12]);
        }

        GUI.Label(gui.rects[44], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_land_num,
            GuildManager.PlayerGuild.total_land_num), CommonText.str20middleStyles[12]);

        GUI.Label(gui.rects[45], GuildManager.PlayerGuild.plunder_num.ToString(), CommonText.str20middleStyles[12]);
        GUI.Label(gui.rects[27], GuildManager.PlayerGuild.notice, CommonText.str20upperleftStyles[11]);

        // Invisible rename button under the edit icon at rects[77]. The prompt quotes the cost
        // from PlayerManager.modifyGuildNameCost, and the entered name goes to OnChangeName.
        if (GUI.Button(gui.rects[77], string.Empty, GUIStyle.none))
        {
            Control.guiManager.OpenGUI(
                new InputBoxGUI(
                    OnChangeName,
                    12,
                    "请输入公会名称",
                    string.Format(
                        "公会改名需要消耗[{0}]x{1}",
                        PlayerManager.modifyGuildNameCost.strName,
                        PlayerManager.modifyGuildNameCost.iCurStack),
                    false));
        }
        GUI.DrawTexture(gui.rects[77], gui.images[17]);


        // Camp 1 uses images 80 and 10; any other camp value uses images 75 and 1.
        if (GuildManager.PlayerGuild.camp == 1)
        {
            GUI.DrawTexture(gui.rects[80], gui.images[80]);
            GUI.DrawTexture(gui.rects[10], gui.images[10]);
        }
        else
        {
            GUI.DrawTexture(gui.rects[80], gui.images[75]);
            GUI.DrawTexture(gui.rects[10], gui.images[1]);
        }

        // A flag_id of -1 shows the no-flag label. Any other id draws FlagIcon, but only once that
        // texture is present.
        if (GuildManager.PlayerGuild.flag_id != -1)
        {
            if (GuildManager.PlayerGuild.FlagIcon)
            {
                GUI.DrawTexture(gui.rects[79], GuildManager.PlayerGuild.FlagIcon);
            }
        }
        else
        {
            GUI.Label(gui.rects[81], "无战旗", CommonText.str22middleStyles[9]);
        }
    }

    /// <summary>
    /// Members page: a scrolling list of the cached members of the player's guild, with per-row
    /// colors and a context menu. Below the list come the online count, the player's contribution,
    /// the leave or disband button, applications and the impeach button.
    /// </summary>
    private void DrawMember()
    {
        GUIResource gui = guildMemberGUI;

        GUI.DrawTexture(gui.rects[5], gui.images[5]);

        Graphics.DrawTextureWithPixBorder(gui.rects[3], gui.images[3], 10);

        GUI.DrawTexture(gui.rects[29], gui.images[29]);
        GUI.Label(gui.rects[32], "成员列表", CommonText.str22middleStyles[4]);
        GUI.Label(gui.rects[33], "等级", CommonText.str22middleStyles[4]);
        GUI.Label(gui.rects[24], "职务", CommonText.str22middleStyles[4]);
        GUI.Label(gui.rects[25], "战力", CommonText.str22middleStyles[4]);
        GUI.Label(gui.rects[26], "阵营排名", CommonText.str22middleStyles[4]);
        GUI.Label(gui.rects[27], "公会总贡献", CommonText.str22middleStyles[4]);
        GUI.Label(gui.rects[28], "入会时长", CommonText.str22middleStyles[4]);
        GUI.Label(gui.rects[34], "最后登录", CommonText.str22middleStyles[4]);

        int online_num = 0;

        List<GuildMember> member_list = null;
        // Members come from GuildsMemberCache keyed by the guild id, which the GetGuildMembers
        // request in RefreshData fills. Until that data arrives, no rows are drawn and both
        // impeach flags stay false.
        if (GuildManager.PlayerGuild != null &&GuildManager.GuildsMemberCache.ContainsKey(GuildManager.PlayerGuild.id))
        {
            member_list = GuildManager.GuildsMemberCache[GuildManager.PlayerGuild.id];
        }

        // Impeach eligibility is computed while the rows are drawn. need_impeach stays true only
        // if no HuiZhang or FuHuiZhang member logged in within impeach_days_req days.
        // fuhuizhang_impeach stays true only if the HuiZhang member did not.
        bool need_impeach = false;
        bool fuhuizhang_impeach = false;

        if (member_list != null)
        {
            need_impeach = true;
            fuhuizhang_impeach = true;

            // Row text style index: 0 for online, 9 for offline, then overridden by 11 for the
            // player and by 5 for the guild leader, in that order. A leader viewing their own row
            // therefore gets 5.
            int index = 9;
            // Inside the group, coordinates are relative to the viewport rects[47]. x and y shift
            // the window-relative row template into that space and add the scroll position.
            // Example: viewport y 100, template row y 110 and CurrSlidePos -30 put the first row
            // at -20, partly scrolled above the top.
            GUI.BeginGroup(gui.rects[47]);
            float x = -gui.rects[47].x;
            float y = member_slide.CurrSlidePos - gui.rects[47].y;
            for (int i = 0; i < member_list.Count; i++)
            {
                if (member_list[i].is_online)
                {
                    index = 0;
                    ++online_num;
                }
                else
                {
                    index = 9;
                }

                if (member_list[i].id == PlayerManager.player.id)
                {
                    index = 11;
                }

                if (member_list[i].id == GuildManager.PlayerGuild.leader_id)
                {
                    index = 5;
                }

                // Every row reuses the same template rects, shifted by the running x and y.
                Graphics.DrawTextureWithPixBorder(OffsetRect(gui.rects[35], x, y), gui.images[35], 10);
                GUI.DrawTexture(OffsetRect(gui.rects[36], x, y), gui.images[36]);

                // profession and vip_lv index the icon arrays directly. VIP level 0 draws no icon.
                GUI.DrawTexture(OffsetRect(gui.rects[37], x, y), CommonIcon.ProfessorIcon[member_list[i].profession]);

                if (member_list[i].vip_lv > 0)
                {
                    GUI.DrawTexture(OffsetRect(gui.rects[52], x, y), CommonTexture2.VipIcon[member_list[i].vip_lv]);
                }

                GUI.Label(OffsetRect(gui.rects[39], x, y), member_list[i].name, CommonText.str20middleStyles[index]);
                GUI.Label(OffsetRect(gui.rects[40], x, y), member_list[i].level.ToString(), CommonText.str20middleStyles[index]);
                // duty_type is the key into GuildBaseData.duty_infos for the duty name.
                GUI.Label(OffsetRect(gui.rects[41], x, y), GuildManager.GuildBaseData.duty_infos[member_list[i].duty_type].name, CommonText.str20middleStyles[index]);
                GUI.Label(OffsetRect(gui.rects[42], x, y), member_list[i].force_value.ToString(), CommonText.str20middleStyles[index]);
                // A rank of 0 or less shows the not-ranked text. Further down, last_login_days of
                // 0 shows "today".
                GUI.Label(OffsetRect(gui.rects[43], x, y), member_list[i].rank > 0 ? member_list[i].rank.ToString() : "未上榜", CommonText.str20middleStyles[index]);
                GUI.Label(OffsetRect(gui.rects[44], x, y), member_list[i].contribution_value.ToString(), CommonText.str20middleStyles[index]);
                GUI.Label(OffsetRect(gui.rects[45], x, y), string.Format("{0}天", member_list[i].join_days), CommonText.str20middleStyles[index]);
                GUI.Label(OffsetRect(gui.rects[46], x, y), member_list[i].last_login_days == 0 ? "今天" : string.Format("{0}天前",
                    member_list[i].last_login_days), CommonText.str20middleStyles[index]);


                // Row button. The menu opens only for other members and only when
                // member_slide.IsClick is set; every list page uses this same gate for its row
                // buttons.
                if (GUI.Button(OffsetRect(gui.rects[48], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    if (member_list[i].id != PlayerManager.player.id && member_slide.IsClick)
                    {
                        // OnManagerMember matches these menu texts literally, so any text change
                        // must be made in both places. Chat is offered for online members, mail
                        // for offline ones, and friend adding only when the member is not already
                        // in SocialManager.Friends.
                        List<string> item_names = new List<string>();
                        item_names.Add("查看成员");
                        item_names.Add("复制名称");

                        if (member_list[i].is_online)
                        {
                            item_names.Add("发送聊天");
                        }
                        else
                        {
                            item_names.Add("发送邮件");
                        }

                        if (SocialManager.Friends.Find(item => item.id == member_list[i].id) == null)
                        {
                            item_names.Add("添加好友");
                        }

                        // Management items need a duty level strictly higher than the member's.
                        // Firing also needs the FireMember authority, and transferring needs the
                        // player to hold the HuiZhang duty.
                        if (GuildManager.PlayerDuty.level > member_list[i].duty.level)
                        {
                            item_names.Add("调整职位");

                            if (GuildManager.PlayerDuty.authorities.Contains(GuildAuthority.FireMember))
                            {
                                item_names.Add("开除成员");
                            }

                            if (GuildManager.PlayerDuty.type == GuildDutyType.HuiZhang)
                            {
                                item_names.Add("转移会长");
                            }
                        }

                        // The member object is passed to the menu and comes back as obj in
                        // OnManagerMember.
                        Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, member_list[i],
                            OnManagerMember, item_names.ToArray()));
                    }
                }

                // A member who logged in within impeach_days_req days clears the flags according
                // to their duty. Members past that limit leave the flags unchanged.
                if (member_list[i].last_login_days <= GuildManager.GuildBaseData.impeach_days_req)
                {
                    if (member_list[i].duty_type == GuildDutyType.HuiZhang)
                    {
                        need_impeach = false;
                        fuhuizhang_impeach = false;
                    }

                    if (member_list[i].duty_type == GuildDutyType.FuHuiZhang)
                    {
                        need_impeach = false;
                    }
                }

                // Rows are spaced by rects[48].height. MaxLength below is the row count times that
                // height; for example, 25 members at 80 pixels give 2000.
                y += gui.rects[48].height;
            }

            member_slide.MaxLength = gui.rects[48].height * member_list.Count;
            member_slide.DrawSlideBar(gui.rects[47], 10f);
            GUI.EndGroup();
        }

        GUI.DrawTexture(gui.rects[38], gui.images[38]);
        // The online count is tallied in the row loop, so it is 0 when no member list is cached.
        GUI.Label(gui.rects[7], string.Format("在线成员：{0}/{1}", online_num, member_list != null ? member_list.Count : 0),
            CommonText.str22leftStyles[0]);

        GUI.DrawTexture(gui.rects[49], gui.images[49]);
        GUI.Label(gui.rects[50], "我的可用贡献：", CommonText.str22leftStyles[0]);
        GUI.Label(gui.rects[51], PlayerManager.player.iGongHuiGX.ToString(), CommonText.str22leftStyles[4]);

        // The guild leader gets the disband button and everyone else the leave button. Both
        // confirm through QuitGuildEvent, which calls GuildManager.QuitGuild.
        if (GuildManager.PlayerGuild.leader_id == PlayerManager.player.id)
        {
            if (MyGUI.Button(gui.rects[13], "解散公会", CommonStyle.buttonStyle))
            {
                Control.guiManager.OpenGUI(new QuestionGUI("您确定要解散当前公会?", new QuitGuildEvent(), false));
            }
        }
        else
        {
            if (MyGUI.Button(gui.rects[13], "退出公会", CommonStyle.buttonStyle))
            {
                Control.guiManager.OpenGUI(
                    new QuestionGUI("您确定要退出当前公会?\n<color=#ff0000ff>退出公会后贡献值将清零</color>",
                        new QuitGuildEvent(), false));
            }
        }


        if (MyGUI.Button(gui.rects[17], "查看申请", CommonStyle.buttonStyle))
        {
            Control.guiManager.OpenGUI(new GuildApplysGUI());
        }

        if (MyGUI.Button(gui.rects[18], "弹劾", CommonStyle.buttonStyle36))
        {
            // The confirmation is offered when no HuiZhang or FuHuiZhang member is active, or when
            // only the HuiZhang member is inactive and the player holds the FuHuiZhang duty.
            // Example with impeach_days_req 7: HuiZhang last seen 10 days ago and a FuHuiZhang
            // member 2 days ago means only FuHuiZhang players can confirm, and everyone else sees
            // the rules text.
            if (need_impeach || (fuhuizhang_impeach && GuildManager.PlayerDuty.type == GuildDutyType.FuHuiZhang))
            {
                Control.guiManager.OpenGUI(
                    new QuestionGUI(
                        string.Format("您确定要弹劾当前会长?\n<color=#ffff00ff>弹劾需要消耗{0}{1}</color>",
                                GuildManager.GuildBaseData.impeach_value_count_req,
                                EnumManager.strEnumEconomicValue[(int)GuildManager.GuildBaseData.impeach_value_type_req]), 
                        new ImpeachLeaderEvent(), 
                        false));
            }
            else
            {
                Control.guiManager.OpenGUI(
                    new ExplainGUI(
                        string.Format(
                            "当会长超过{0}天未登陆游戏时，副会长可以进行弹劾操作。\n\n当会长和副会长均超过{0}天未登陆游戏时，所有成员可以进行弹劾操作。\n\n弹劾成功后，原会长将降为成员，发起弹劾者成为会长。",
                            GuildManager.GuildBaseData.impeach_days_req),
                        "弹劾说明",
                        1f));
            }
        }
    }

    /// <summary>
    /// Benefits page: one scrolling row per GuildBenefits entry with icon, name and description,
    /// then a per-type action at rects[18]. Tapping the info area at rects[32] opens the benefit's
    /// context text.
    /// </summary>
    private void DrawBenefits()
    {
        GUIResource gui = guildBenefitsGUI;

        GUI.DrawTexture(gui.rects[5], gui.images[5]);

        Graphics.DrawTextureWithPixBorder(gui.rects[3], gui.images[3], 10);

        GUI.BeginGroup(gui.rects[47]);
        float x = -gui.rects[47].x;
        float y = benefit_slide.CurrSlidePos - gui.rects[47].y;
        for (int i = 0; i < GuildManager.GuildBenefits.Count; i++)
        {
            Graphics.DrawTextureWithPixBorder(OffsetRect(gui.rects[35], x, y), gui.images[35], 10);

            if (GuildManager.GuildBenefits[i].Icon)
            {
                GUI.DrawTexture(OffsetRect(gui.rects[20], x, y), GuildManager.GuildBenefits[i].Icon);
            }

            GUI.DrawTexture(OffsetRect(gui.rects[23], x, y), gui.images[23]);
            GUI.Label(OffsetRect(gui.rects[46], x, y), GuildManager.GuildBenefits[i].name, CommonText.str22middleStyles[17]);
            GUI.Label(OffsetRect(gui.rects[13], x, y), GuildManager.GuildBenefits[i].desc, CommonText.str22leftStyles[0]);

            switch (GuildManager.GuildBenefits[i].type)
            {
                // Treasury and Store open their windows. SPA tracks the spa NPC and logs into the
                // guild home with mode 0.
                case GuildBenefitType.Treasury:
                    if (MyGUI.Button(OffsetRect(gui.rects[18], x, y), "打开", CommonStyle.buttonStyle))
                    {
                        if (benefit_slide.IsClick)
                        {
                            Control.guiManager.OpenGUI(new GuildTreasuryGUI());
                        }
                    }
                    break;
                case GuildBenefitType.Store:
                    if (MyGUI.Button(OffsetRect(gui.rects[18], x, y), "打开", CommonStyle.buttonStyle))
                    {
                        if (benefit_slide.IsClick)
                        {
                            int npc_id = GuildManager.PlayerGuild.store_npc_id;
                            Control.guiManager.OpenGUI(new NPCBusinessGUI(npc_id, "公会商店"));
                        }
                    }
                    break;
                case GuildBenefitType.SPA:
                    if (MyGUI.Button(OffsetRect(gui.rects[18], x, y), "前往", CommonStyle.buttonStyle))
                    {
                        if (benefit_slide.IsClick)
                        {
                            Control.npcManager.TrackNPC(GuildManager.PlayerGuild.spa_npc_id, false);
                            GuildManager.LoginGuildHome(true, 0, null);
                        }
                    }
                    break;
                // Dividends and LandYields share the claim rule. get_flag 1 with some gold or
                // silver gives an active button, get_flag 2 gives a gray claimed label, and any
                // other case gives a gray claim label. Dividends claims with 1 and LandYields with
                // 2.
                case GuildBenefitType.Dividends:
                    GUI.DrawTexture(OffsetRect(gui.rects[31], x, y), gui.images[31]);
                    GUI.DrawTexture(OffsetRect(gui.rects[27], x, y), gui.images[27]);
                    GUI.Label(OffsetRect(gui.rects[26], x, y), GuildManager.GuildBenefits[i].gold_coin_num.ToString(),
                            CommonText.str20middleStyles[0]);

                    GUI.DrawTexture(OffsetRect(gui.rects[1], x, y), gui.images[31]);
                    GUI.DrawTexture(OffsetRect(gui.rects[2], x, y), gui.images[2]);
                    GUI.Label(OffsetRect(gui.rects[6], x, y), GuildManager.GuildBenefits[i].silver_coin_num.ToString(),
                            CommonText.str20middleStyles[0]);

                    if ((GuildManager.GuildBenefits[i].get_flag == 1) && (GuildManager.GuildBenefits[i].silver_coin_num > 0 || GuildManager.GuildBenefits[i].gold_coin_num > 0))
                    {
                        if (MyGUI.Button(OffsetRect(gui.rects[18], x, y), "领取", CommonStyle.buttonStyle))
                        {
                            if (benefit_slide.IsClick)
                            {
                                GuildManager.PickGuildBenefit(true, 1, null);
                            }
                        }
                    }
                    else if (GuildManager.GuildBenefits[i].get_flag == 2)
                    {
                        MyGUI.Label(OffsetRect(gui.rects[18], x, y), "已领取", CommonStyle.buttonGrayStyle);
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(gui.rects[18], x, y), "领取", CommonStyle.buttonGrayStyle);
                    }
                    break;
                case GuildBenefitType.LandYields:
                    if ((GuildManager.GuildBenefits[i].get_flag == 1) && (GuildManager.GuildBenefits[i].silver_coin_num > 0 || GuildManager.GuildBenefits[i].gold_coin_num > 0))
                    {
                        if (MyGUI.Button(OffsetRect(gui.rects[18], x, y), "领取", CommonStyle.buttonStyle))
                        {
                            if (benefit_slide.IsClick)
                            {
                                GuildManager.PickGuildBenefit(true, 2, null);
                            }
                        }
                    }
                    else if (GuildManager.GuildBenefits[i].get_flag == 2)
                    {
                        MyGUI.Label(OffsetRect(gui.rects[18], x, y), "已领取", CommonStyle.buttonGrayStyle);
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(gui.rects[18], x, y), "领取", CommonStyle.buttonGrayStyle);
                    }
                    break;
            }

            // can_get draws the row marker; the same flag drives the tab marker in DrawEnd.
            if (GuildManager.GuildBenefits[i].can_get)
            {
                GUI.DrawTexture(OffsetRect(gui.rects[8], x, y), gui.images[8]);
            }

            if (GUI.Button(OffsetRect(gui.rects[32], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                Control.guiManager.OpenGUI(new ExplainGUI(GuildManager.GuildBenefits[i].context,
                    GuildManager.GuildBenefits[i].name, 1f));
            }

            y += gui.rects[48].height;
        }

        // The scroll length is the full list height; for example, 5 benefits at 120 pixels give
        // 600.
        benefit_slide.MaxLength = GuildManager.GuildBenefits.Count * gui.rects[48].height;
        benefit_slide.DrawSlideBar(gui.rects[47], 10f);
        GUI.EndGroup();
    }

    /// <summary>
    /// Activities page: one scrolling row per GuildActivities entry with its open time and
    /// description, per-type buttons at rects[21] and rects[18], and a row of rewards.
    /// </summary>
    private void DrawActivities()
    {
        GUIResource gui = guildActivityGUI;

        GUI.DrawTexture(gui.rects[5], gui.images[5]);

        Graphics.DrawTextureWithPixBorder(gui.rects[3], gui.images[3], 10);

        GUI.BeginGroup(gui.rects[47]);
        // Only y carries across rows. x is reset for each row because the reward loop below
        // advances it.
        float y = activity_slide.CurrSlidePos - gui.rects[47].y;
        for (int i = 0; i < GuildManager.GuildActivities.Count; i++)
        {
            float x = -gui.rects[47].x;
            Graphics.DrawTextureWithPixBorder(OffsetRect(gui.rects[35], x, y), gui.images[35], 10);

            if (GuildManager.GuildActivities[i].Icon)
            {
                GUI.DrawTexture(OffsetRect(gui.rects[20], x, y), GuildManager.GuildActivities[i].Icon);
            }

            // Clicking the icon area opens the activity's content text. Unlike the row's other
            // buttons, this one is not gated by IsClick.
            if (MyGUI.Button(OffsetRect(gui.rects[20], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                Control.guiManager.OpenGUI(
                    new ExplainGUI(
                        GuildManager.GuildActivities[i].content,
                        GuildManager.GuildActivities[i].name,
                        1f));
            }

            GUI.DrawTexture(OffsetRect(gui.rects[27], x, y), gui.images[27]);
            GUI.Label(OffsetRect(gui.rects[17], x, y), GuildManager.GuildActivities[i].open_time_desc, CommonText.str20middleStyles[4]);
            GUI.Label(OffsetRect(gui.rects[13], x, y), GuildManager.GuildActivities[i].desc, CommonText.str22upperleftStyles[0]);

            switch (GuildManager.GuildActivities[i].type)
            {
                case GuildActivityType.Unknow:
                    break;
                case GuildActivityType.Mission:
                    if (MyGUI.Button(OffsetRect(gui.rects[18], x, y), "参与", CommonStyle.buttonStyle))
                    {
                        if (activity_slide.IsClick)
                        {
                            Control.guiManager.OpenGUI(new TaskGUI(1));
                        }
                    }
                    break;
                case GuildActivityType.HomeLoot:
                    // HomeLoot outside states 1 and 3: a player with StartPlunder can start a raid
                    // by picking a target guild through OnSelectRobTarget, and others see a gray
                    // join label. In states 1 and 3, the join button sends mode 2 and a marker is
                    // drawn. States 2 and 3 also enable the defend button with mode 1.
                    if (GuildManager.GuildActivities[i].state != 1 && GuildManager.GuildActivities[i].state != 3)
                    {
                        if (GuildManager.PlayerDuty.authorities.Contains(GuildAuthority.StartPlunder))
                        {
                            if (MyGUI.Button(OffsetRect(gui.rects[21], x, y), "发起", CommonStyle.buttonStyle))
                            {
                                if (activity_slide.IsClick)
                                {
                                    Control.guiManager.OpenGUI(new GuildRankGUI("选择掠夺公会", "掠夺", false, OnSelectRobTarget));
                                }
                            }
                        }
                        else
                        {
                            MyGUI.Label(OffsetRect(gui.rects[21], x, y), "参战", CommonStyle.buttonGrayStyle);
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(OffsetRect(gui.rects[21], x, y), "参战", CommonStyle.buttonStyle))
                        {
                            if (activity_slide.IsClick)
                            {
                                GuildManager.LoginGuildHome(true, 2, null);
                            }
                        }
                        GUI.DrawTexture(OffsetRect(gui.rects[11], x, y), gui.images[8]);
                    }

                    if (GuildManager.GuildActivities[i].state == 2 || GuildManager.GuildActivities[i].state == 3)
                    {
                        if (MyGUI.Button(OffsetRect(gui.rects[18], x, y), "防守", CommonStyle.buttonStyle))
                        {
                            if (activity_slide.IsClick)
                            {
                                GuildManager.LoginGuildHome(true, 1, null);
                            }
                        }
                        GUI.DrawTexture(OffsetRect(gui.rects[8], x, y), gui.images[8]);
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(gui.rects[18], x, y), "防守", CommonStyle.buttonGrayStyle);
                    }
                    break;
                // HomeBoss and HomeRobber always have an active view button. State 1 enables
                // joining with modes 3 and 4 respectively and draws a marker.
                case GuildActivityType.HomeBoss:
                    if (MyGUI.Button(OffsetRect(gui.rects[21], x, y), "查看", CommonStyle.buttonStyle))
                    {
                        if (activity_slide.IsClick)
                        {
                            Control.guiManager.OpenGUI(new GuildHomeBossGUI());
                        }
                    }

                    if (GuildManager.GuildActivities[i].state == 1)
                    {
                        if (MyGUI.Button(OffsetRect(gui.rects[18], x, y), "参战", CommonStyle.buttonStyle))
                        {
                            if (activity_slide.IsClick)
                            {
                                GuildManager.LoginGuildHome(true, 3, null);
                            }
                        }
                        GUI.DrawTexture(OffsetRect(gui.rects[8], x, y), gui.images[8]);
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(gui.rects[18], x, y), "参战", CommonStyle.buttonGrayStyle);
                    }

                    break;
                case GuildActivityType.HomeRobber:
                    if (MyGUI.Button(OffsetRect(gui.rects[21], x, y), "查看", CommonStyle.buttonStyle))
                    {
                        if (activity_slide.IsClick)
                        {
                            Control.guiManager.OpenGUI(new GuildHomeRoberGUI());
                        }
                    }

                    if (GuildManager.GuildActivities[i].state == 1)
                    {
                        if (MyGUI.Button(OffsetRect(gui.rects[18], x, y), "参战", CommonStyle.buttonStyle))
                        {
                            if (activity_slide.IsClick)
                            {
                                GuildManager.LoginGuildHome(true, 4, null);
                            }
                        }
                        GUI.DrawTexture(OffsetRect(gui.rects[8], x, y), gui.images[8]);
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(gui.rects[18], x, y), "参战", CommonStyle.buttonGrayStyle);
                    }
                    break;
                // These three types share one match tree and one rule. Any positive state enables
                // viewing GuildManager.DragonTigerMatch, and state 1 opens the battle setup for
                // this activity.
                case GuildActivityType.LandWar:
                case GuildActivityType.Arena:
                case GuildActivityType.ArenaCS:
                    if (GuildManager.GuildActivities[i].state > 0)
                    {
                        if (MyGUI.Button(OffsetRect(gui.rects[21], x, y), "查看", CommonStyle.buttonStyle))
                        {
                            if (activity_slide.IsClick)
                            {
                                Control.guiManager.OpenGUI(new MatchTreeGUI(GuildManager.DragonTigerMatch));
                            }
                        }
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(gui.rects[21], x, y), "查看", CommonStyle.buttonGrayStyle);
                    }

                    if (GuildManager.GuildActivities[i].state == 1)
                    {
                        if (MyGUI.Button(OffsetRect(gui.rects[18], x, y), "参战", CommonStyle.buttonStyle))
                        {
                            if (activity_slide.IsClick)
                            {
                                Control.guiManager.OpenGUI(new BattleConfigGUI(new GuildBattleConfigEvent(GuildManager.GuildActivities[i])));
                            }
                        }
                        GUI.DrawTexture(OffsetRect(gui.rects[8], x, y), gui.images[8]);
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(gui.rects[18], x, y), "参战", CommonStyle.buttonGrayStyle);
                    }
                    break;
            }

            GUI.Label(OffsetRect(gui.rects[46], x, y), "可获得奖励:", CommonText.str24leftStyles[4]);
            // Rewards sit side by side at rects[9], each shifted right by rects[7].width; a width
            // of 70 puts three rewards at offsets 0, 70 and 140. A click views the reward only
            // when the slide reports a click.
            for (int j = 0; j < GuildManager.GuildActivities[i].rewards.Count; j++)
            {
                Graphics.DrawRewardInfo(OffsetRect(gui.rects[9], x, y), GuildManager.GuildActivities[i].rewards[j], false);
                if (GUI.Button(OffsetRect(gui.rects[9], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle) && activity_slide.IsClick)
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    Control.packageManager.ViewReward(GuildManager.GuildActivities[i].rewards[j]);
                }

                x += gui.rects[7].width;
            }

            y += gui.rects[48].height;
        }

        activity_slide.MaxLength = GuildManager.GuildActivities.Count * gui.rects[48].height;
        activity_slide.DrawSlideBar(gui.rects[47], 10f);
        GUI.EndGroup();
    }

    /// <summary>
    /// Facilities page: each row shows the level, the upgrade requirement and cost, and current
    /// versus next stats. The upgrade button is active only when every requirement holds. The
    /// guild's silver and gold funds appear below the list.
    /// </summary>
    private void DrawFacilities()
    {
        GUIResource gui = guildFacilityGUI;

        GUI.DrawTexture(gui.rects[5], gui.images[5]);

        Graphics.DrawTextureWithPixBorder(gui.rects[3], gui.images[3], 10);

        GUI.BeginGroup(gui.rects[47]);
        float x = -gui.rects[47].x;
        float y = facilities_slide.CurrSlidePos - gui.rects[47].y;
        for (int i = 0; i < GuildManager.GuildFacilities.Count; i++)
        {
            GuildFacility facility = GuildManager.GuildFacilities[i];

            // Starts true and is cleared by any unmet condition: guild level too low, not enough
            // of the cost currency, or no further level.
            bool can_upgrade = true;

            GUI.DrawTexture(OffsetRect(gui.rects[35], x, y), gui.images[35]);

            if (facility.Icon)
            {
                GUI.DrawTexture(OffsetRect(gui.rects[20], x, y), facility.Icon);
            }

            GUI.DrawTexture(OffsetRect(gui.rects[34], x, y), gui.images[34]);
            if (GUI.Button(OffsetRect(gui.rects[32], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                Control.guiManager.OpenGUI(new ExplainGUI(facility.desc, facility.name, 1f));
            }

            GUI.Label(OffsetRect(gui.rects[13], x, y), string.Format("{0}[Lv.{1}]", facility.name, facility.level), CommonText.str22leftStyles[17]);

            GUI.Label(OffsetRect(gui.rects[24], x, y), "升级需求：", CommonText.str20leftStyles[10]);

            // A positive upgrade_guild_lv_req means another level exists. Zero or less counts as
            // maxed and disables upgrading.
            if (facility.upgrade_guild_lv_req > 0)
            {
                GUI.Label(OffsetRect(gui.rects[23], x, y), string.Format("公会达到{0}级", facility.upgrade_guild_lv_req), CommonText.str20leftStyles[10]);

                if (facility.upgrade_guild_lv_req > GuildManager.PlayerGuild.level)
                {
                    can_upgrade = false;
                }

                GUI.DrawTexture(OffsetRect(gui.rects[31], x, y), gui.images[31]);

                // Cost type 1 is paid from gold_coin_num and any other type from silver_coin_num.
                // A shortfall shows the cost in style 7 and disables the button; for example, a
                // cost of 500 against 300 silver.
                if (facility.upgrade_cost_type == 1)
                {
                    GUI.DrawTexture(OffsetRect(gui.rects[27], x, y), gui.images[27]);

                    if (facility.upgrade_cost_count > GuildManager.PlayerGuild.gold_coin_num)
                    {
                        GUI.Label(OffsetRect(gui.rects[26], x, y), facility.upgrade_cost_count.ToString(), CommonText.str22middleStyles[7]);
                        can_upgrade = false;
                    }
                    else
                    {
                        GUI.Label(OffsetRect(gui.rects[26], x, y), facility.upgrade_cost_count.ToString(), CommonText.str22middleStyles[0]);
                    }
                }
                else
                {
                    GUI.DrawTexture(OffsetRect(gui.rects[27], x, y), gui.images[29]);
                    if (facility.upgrade_cost_count > GuildManager.PlayerGuild.silver_coin_num)
                    {
                        GUI.Label(OffsetRect(gui.rects[26], x, y), facility.upgrade_cost_count.ToString(), CommonText.str22middleStyles[7]);
                        can_upgrade = false;
                    }
                    else
                    {
                        GUI.Label(OffsetRect(gui.rects[26], x, y), facility.upgrade_cost_count.ToString(), CommonText.str22middleStyles[0]);
                    }
                }
            }
            else
            {
                can_upgrade = false;
                GUI.Label(OffsetRect(gui.rects[23], x, y), string.Format("已满级", facility.upgrade_guild_lv_req), CommonText.str20leftStyles[1]);
            }

            // A stat is shown only when its value is 0 or more. A positive next value shows
            // current—>next; otherwise the value is marked as maxed.
            if (facility.max_hp >= 0)
            {
                GUI.DrawTexture(OffsetRect(gui.rects[36], x, y), gui.images[36]);
                if (facility.next_max_hp > 0)
                {
                    GUI.Label(OffsetRect(gui.rects[17], x, y), string.Format("{0}—>{1}", facility.max_hp, facility.next_max_hp),
                        CommonText.str18leftStyles[17]);
                }
                else
                {
                    GUI.Label(OffsetRect(gui.rects[17], x, y), string.Format("{0}(满)", facility.max_hp), CommonText.str18leftStyles[17]);
                }
            }

            if (facility.attack_value >= 0)
            {
                GUI.DrawTexture(OffsetRect(gui.rects[37], x, y), gui.images[37]);
                if (facility.next_attack_value > 0)
                {
                    GUI.Label(OffsetRect(gui.rects[40], x, y), string.Format("{0}—>{1}", facility.attack_value, facility.next_attack_value),
                        CommonText.str18leftStyles[17]);
                }
                else
                {
                    GUI.Label(OffsetRect(gui.rects[40], x, y), string.Format("{0}(满)", facility.attack_value),
                        CommonText.str18leftStyles[17]);
                }
            }

            if (facility.defend_value >= 0)
            {
                GUI.DrawTexture(OffsetRect(gui.rects[39], x, y), gui.images[39]);
                if (facility.next_defend_value > 0)
                {
                    GUI.Label(OffsetRect(gui.rects[41], x, y), string.Format("{0}—>{1}", facility.defend_value, facility.next_defend_value),
                       CommonText.str18leftStyles[17]);
                }
                else
                {
                    GUI.Label(OffsetRect(gui.rects[41], x, y), string.Format("{0}(满)", facility.defend_value),
                       CommonText.str18leftStyles[17]);
                }
            }

            // The confirmation names the currency using the same cost-type test. On OK it sends
            // UpgradeFacility with the facility's type.
            if (can_upgrade)
            {
                if (MyGUI.Button(OffsetRect(gui.rects[18], x, y), "升级", CommonStyle.buttonStyle))
                {
                    if (facilities_slide.IsClick)
                    {
                        Control.guiManager.OpenGUI(new QuestionGUI(
                            string.Format("您确定花费<color=yellow>{0}{1}</color>的公会资金用于升级\n<color=green>[{2}]</color>?",
                            facility.upgrade_cost_count, facility.upgrade_cost_type == 1 ? "金币" : "银币", facility.name), new UpgradeFacility(facility.type), false));
                    }
                }
            }
            else
            {
                MyGUI.Label(OffsetRect(gui.rects[18], x, y), "升级", CommonStyle.buttonGrayStyle);
            }

            y += gui.rects[48].height;
        }

        facilities_slide.MaxLength = GuildManager.GuildFacilities.Count * gui.rects[48].height;
        facilities_slide.DrawSlideBar(gui.rects[47], 10f);
        GUI.EndGroup();

        GUI.Label(gui.rects[25], "公会剩余资金：", CommonText.str26leftStyles[0]);
        GUI.DrawTexture(gui.rects[10], gui.images[31]);
        GUI.DrawTexture(gui.rects[29], gui.images[29]);
        GUI.Label(gui.rects[28], GuildManager.PlayerGuild.silver_coin_num.ToString(), CommonText.str20middleStyles[0]);

        GUI.DrawTexture(gui.rects[38], gui.images[31]);
        GUI.DrawTexture(gui.rects[22], gui.images[27]);
        GUI.Label(gui.rects[21], GuildManager.PlayerGuild.gold_coin_num.ToString(), CommonText.str20middleStyles[0]);
    }
 
    /// <summary>
    /// Handles the member context menu from DrawMember. Matching is by the exact menu text, and obj
    /// is the GuildMember given to GameMenuGUI.
    /// </summary>
    private void OnManagerMember(string menu_item, int item_index, object obj)
    {
        GuildMember member = obj as GuildMember;

        switch (menu_item)
        {
            case "查看成员":
                Control.playerManager.RequestOtherPlayerData(true, member.id, null);
                break;
            case "发送聊天":
                ChatSystemGUI.SetToPrivateChat(member.id, member.name, member.profession);
                break;
            case "发送邮件":
                SocialGUI.WriteMailToPlayer(member.id, member.name, null);
                break;;
            case "添加好友":
                SocialManager.Add(true, member.name, member.id, 1, null);
                break;
            // Builds a second menu of assignable duties, sorted by type. Each listed duty has a
            // level below the player's and is not XinChengYuan, ChengYuan or the member's current
            // duty. A remove entry is added when the member holds any other duty, and the choice
            // goes to OnAdjustDuty.
            case "调整职位":
                List<string> item_names = new List<string>();
                List<GuildDuty> duty_list = new List<GuildDuty>(GuildManager.GuildBaseData.duty_infos.Values);
                duty_list.Sort((d1, d2) => d1.type.CompareTo(d2.type));
                for (int i = 0; i < duty_list.Count; i++)
                {
                    if (duty_list[i].level < GuildManager.PlayerDuty.level && duty_list[i].type != GuildDutyType.XinChengYuan &&
                        duty_list[i].type != GuildDutyType.ChengYuan && duty_list[i].type != member.duty_type)
                    {
                        item_names.Add(duty_list[i].name);
                    }
                }

                if (member.duty_type != GuildDutyType.XinChengYuan && member.duty_type != GuildDutyType.ChengYuan)
                {
                    item_names.Add("撤销职位");
                }

                Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, member, OnAdjustDuty, item_names.ToArray()));
                break;
            case "开除成员":
                Control.guiManager.OpenGUI(new QuestionGUI(
                    string.Format("您确定要开除[{0}]?", member.name),
                    new FireMemberEvent(member.id),
                    false));
                break;
            case "转移会长":
                Control.guiManager.OpenGUI(new QuestionGUI(
                    string.Format("您确定要将会长职位转让给[{0}]?", member.name),
                    new DemiseEvent(member.id),
                    false));
                break;
            // Appends the member's name to the chat input and opens the chat window.
            case "复制名称":
                ChatMainGUI.Instance.InputContent += member.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
        }
    }

    /// <summary>
    /// Confirmation actions. Each stores what it needs at construction, sends one request on OK,
    /// and closes the question dialog on either OK or Cancel.
    /// </summary>
    private class DemiseEvent : IGUIEvent
    {
        private int member_id = -1;

        public DemiseEvent(int member_id)
        {
            this.member_id = member_id;
        }

        public void ProcessOK()
        {
            // Sends an AdjustDuty request with duty value 1 for the stored member.
            GuildManager.ManageGuild(true, GuildManageType.AdjustDuty, 1.ToString(), member_id, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    private class FireMemberEvent : IGUIEvent
    {
        private int player_id = -1;

        public FireMemberEvent(int player_id)
        {
            this.player_id = player_id;
        }

        public void ProcessOK()
        {
            GuildManager.ManageGuild(true, GuildManageType.FireMember, string.Empty, player_id, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    private class ChangeNameEvent : IGUIEvent
    {
        private string name = string.Empty;

        public ChangeNameEvent(string name)
        {
            this.name = name;
        }

        public void ProcessOK()
        {
            Control.playerManager.ModifyGuildName(true, name, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    private class ChangeCampEvent : IGUIEvent
    {
        public ChangeCampEvent()
        {
        }

        public void ProcessOK()
        {
            GuildManager.ManageGuild(true, GuildManageType.ChangeCamp, string.Empty, -1, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    private class QuitGuildEvent : IGUIEvent
    {
        public QuitGuildEvent()
        {
        }

        public void ProcessOK()
        {
            GuildManager.QuitGuild(true, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    private class ImpeachLeaderEvent : IGUIEvent
    {
        public ImpeachLeaderEvent()
        {
        }

        public void ProcessOK()
        {
            GuildManager.ImpeachGuildLeader(true, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    private class UpgradeFacility : IGUIEvent
    {
        private GuildFacilityType type;
        public UpgradeFacility(GuildFacilityType type)
        {
            this.type = type;
        }

        public void ProcessOK()
        {
            GuildManager.UpgradeGuildFacility(true, type, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    /// <summary>
    /// Created by OnSelectRobTarget with the guild picked in the rank window. OK opens the home
    /// loot against that guild.
    /// </summary>
    private class RobOtherAsk : IGUIEvent
    {
        private long guild_id = -1;

        public RobOtherAsk(long guild_id)
        {
            this.guild_id = guild_id;
        }
        public void ProcessOK()
        {
            GuildManager.OpenGuildHomeLoot(true, guild_id, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    /// <summary>
    /// Maps the chosen menu text back to a duty by name and sends its type as a number string. The
    /// remove entry matches no duty name, so it sends -1.
    /// </summary>
    private void OnAdjustDuty(string menu_item, int item_index, object obj)
    {
        GuildMember member = obj as GuildMember;
        List<GuildDuty> duty_list = new List<GuildDuty>(GuildManager.GuildBaseData.duty_infos.Values);

        GuildDuty duty = duty_list.Find(item => item.name == menu_item);
        if (duty != null)
        {
            GuildManager.ManageGuild(true, GuildManageType.AdjustDuty, ((byte)duty.type).ToString(), member.id, null);
        }
        else
        {
            GuildManager.ManageGuild(true, GuildManageType.AdjustDuty, (-1).ToString(), member.id, null);
        }
    }

    /// <summary>
    /// Called by the input box opened from DrawInfo; sends the entered text as a ChangeNotice
    /// request.
    /// </summary>
    private void OnChangeNotice(string content)
    {
        GuildManager.ManageGuild(true, GuildManageType.ChangeNotice, content, -1, null);
    }

    /// <summary>
    /// Empty names are refused with a two-second tip. Any other name goes through a confirmation
    /// that shows the rename cost, after which ChangeNameEvent sends the request.
    /// </summary>
    private void OnChangeName(string name)
    {
        if (name.Length == 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "公会名称不能为空", Color.red, false));
            return;
        }

        Control.guiManager.OpenGUI(new QuestionGUI(string.Format("确定将公会名改为[{0}]?\n\n消耗[{1}]x{2}",
            name, PlayerManager.modifyGuildNameCost.strName, PlayerManager.modifyGuildNameCost.iCurStack), new ChangeNameEvent(name), false));
    }

    /// <summary>
    /// Callback from the target-picking GuildRankGUI. It asks for confirmation before RobOtherAsk
    /// starts the raid.
    /// </summary>
    private void OnSelectRobTarget(long guild_id, string guild_name)
    {
        Control.guiManager.OpenGUI(new QuestionGUI(string.Format("是否对<color=green>[{0}]</color>公会发起掠夺？", guild_name), new  RobOtherAsk(guild_id), false));
    }

    /// <summary>
    /// Reports no clicked button; the result is always -1.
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
        return guiData;
    }

    public void GUIEvent(int eventType)
    {

    }

    /// <summary>
    /// The chained assignment passes focus to all four slides and to guiData.isFocus at once.
    /// Action checks isFocus before scrolling.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        member_slide.Enable = benefit_slide.Enable =
            activity_slide.Enable = facilities_slide.Enable = guiData.isFocus = ok;
    }
}
