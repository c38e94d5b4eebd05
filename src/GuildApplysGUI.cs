/*
 * Shows the guild's pending join applications in a scrollable list and lets the player accept,
 * refuse or view one, or ignore them all. Open plays a sound and asks GuildManager for the
 * applications. Draw then reads GuildManager.GuildApplys every frame, so the list shows whatever
 * that collection holds at draw time. Action moves the Slide scroll and closes the window on a
 * click outside it, and SetFoucs turns the Slide on and off together with focus. The row the
 * player picks is kept in selected_apply, and that is the row the accept, refuse and view buttons
 * act on.
 */
using UnityEngine;

public class GuildApplysGUI : IGUI 
{
    private GuiData guiData = null;
    private GUIResource guiRes = null;
    private Slide slide = null;
    /// <summary>
    /// Application picked in the list; while it is null, the accept, refuse and view buttons are
    /// drawn as grey labels instead of buttons.
    /// </summary>
    private GuildMember selected_apply = null;

    public GuildApplysGUI() { }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Returns a copy of src moved by (x, y); Rect is a struct, so the stored layout rect is left
    /// unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src,float x,float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    public void Init() 
    {
        guiRes = new GUIResource("GuildApplysGUI", true, -1, -1);

        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_GuildApplysGUI;

        guiData.x = guiRes.ox;
        guiData.y = guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // The Slide gets the list area in window-absolute coordinates (rects[10] plus the window
        // origin), while drawing uses the same rect relative to the window group.
        slide = new Slide(OffsetRect(guiRes.rects[10],guiData.x,guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
    }
    public void Open() 
    {
        Control.audioManager.PlaySound("yx_ui_chuangkou3",0,0);

        GuildManager.GetGuildApplys(true, null);

        guiData.isShow = true;
    }
    public void Close() 
    {
        guiData.isShow = false;
        guiRes.Free();
    }
    public void Action() 
    {
        if (guiData.isShow && guiData.isFocus) 
        {

            slide.Update();

            if (Control.inputManager.GetMouseButtonDown(0)) 
            {
                // A left click outside the window rectangle closes the window, after setting
                // SceneManager.isTouchGUIButton.
                if (!new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition)) 
                {

                    SceneManager.isTouchGUIButton = true;

                    Control.guiManager.CloseGUI(this);
                }
            }

        }
    }
    public void Draw() 
    {
        if (guiData != null && guiData.isShow) 
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }
    private void WindowFunc(int id) 
    {
        //背景框
        GUI.DrawTexture(guiRes.rects[44], guiRes.images[44]);
        //背景
        GUI.DrawTexture(guiRes.rects[45], guiRes.images[45]);

        //标题
        MyGUI.Label(guiRes.rects[103], "申请列表", CommonText.str30middleStyles[0]);
        //底
        GUI.DrawTexture(guiRes.rects[46], guiRes.images[46]);
        //表头
        GUI.DrawTexture(guiRes.rects[11], guiRes.images[11]);
        GUI.Label(guiRes.rects[19], "申请人", CommonText.str22middleStyles[9]);
        GUI.Label(guiRes.rects[20], "等级", CommonText.str22middleStyles[9]);
        GUI.Label(guiRes.rects[21], "战力", CommonText.str22middleStyles[9]);
        GUI.Label(guiRes.rects[14], "阵营排名", CommonText.str22middleStyles[9]);
        GUI.Label(guiRes.rects[23], "申请时间", CommonText.str22middleStyles[9]);

        if (GuildManager.GuildApplys.Count > 0)
        {
            GUI.BeginGroup(guiRes.rects[10]);

            // Inside the group begun at rects[10], coordinates start at that rect's corner, so the
            // row rects, laid out in window space, are shifted back by its x and y; the Slide
            // position then adds the scroll offset to y.
            float x = -guiRes.rects[10].x;
            float y = slide.CurrSlidePos - guiRes.rects[10].y;
            for (int i = 0; i < GuildManager.GuildApplys.Count; ++i)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[8], x, y), guiRes.images[8]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[32], x, y), guiRes.images[32]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[17], x, y), guiRes.images[17]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[29], x, y), CommonIcon.ProfessorIcon[GuildManager.GuildApplys[i].profession]);  //  职业标志

                // vip
                GUI.DrawTexture(OffsetRect(guiRes.rects[2], x, y), CommonTexture2.VipIcon[GuildManager.GuildApplys[i].vip_lv]);
                // Rows for online applicants use text style 10, the others style 9.
                int style = 9;
                if (GuildManager.GuildApplys[i].is_online)
                {
                    style = 10;
                }
                GUI.Label(OffsetRect(guiRes.rects[3], x, y), GuildManager.GuildApplys[i].name, CommonText.str20middleStyles[style]);
                GUI.Label(OffsetRect(guiRes.rects[4], x, y), GuildManager.GuildApplys[i].level.ToString(), CommonText.str20middleStyles[style]);//等级
                GUI.Label(OffsetRect(guiRes.rects[5], x, y), GuildManager.GuildApplys[i].force_value.ToString(), CommonText.str20middleStyles[style]);//战力
                // A rank of 0 or below shows the placeholder text instead of a number.
                GUI.Label(OffsetRect(guiRes.rects[15], x, y), GuildManager.GuildApplys[i].rank > 0 ? GuildManager.GuildApplys[i].rank.ToString() : "未上榜", CommonText.str20middleStyles[style]);//阵营排名
                GUI.Label(OffsetRect(guiRes.rects[18], x, y), GuildManager.GuildApplys[i].apply_time, CommonText.str20middleStyles[style]);//时间

                // GUI.Toggle returns true for the already selected row and for a row just clicked,
                // so a click moves the selection; clicking the selected row again returns false
                // and leaves the selection as it is.
                if (GUI.Toggle(OffsetRect(guiRes.rects[9], x, y), selected_apply == GuildManager.GuildApplys[i], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    selected_apply = GuildManager.GuildApplys[i];
                }

                // Each row sits one rects[9] height below the one before; the scroll length is
                // that height times the count, e.g. 5 applications at 40 pixels give 200.
                y += guiRes.rects[9].height;
            }
            slide.MaxLength = guiRes.rects[9].height * GuildManager.GuildApplys.Count;

            slide.DrawSlideBar(guiRes.rects[10], 10);

            GUI.EndGroup();
        }
        else
        {
            GUI.Label(guiRes.rects[10], "当前没有玩家申请加入!", CommonText.str24middleStyles[10]);
        }
        //忽略
        if (MyGUI.Button(guiRes.rects[22], "忽略所有", CommonStyle.buttonStyle36))
        {
                // The ignore-all request passes -1 as the target id, so it works with or without a
                // selection.
                GuildManager.ManageGuild(true, GuildManageType.IgnoreApplys, string.Empty, -1, null);
        }


        if (selected_apply != null) 
        {
            //处理
            if (MyGUI.Button(guiRes.rects[25], "同意", CommonStyle.buttonStyle)) 
            {
                GuildManager.ManageGuild(true, GuildManageType.AgreeApply, string.Empty, selected_apply.id, null);
            }
            //拒绝
            if (MyGUI.Button(guiRes.rects[26], "拒绝", CommonStyle.buttonStyle)) 
            {
                GuildManager.ManageGuild(true, GuildManageType.RefuseApply, string.Empty, selected_apply.id, null);
            }
            //查看
            if (MyGUI.Button(guiRes.rects[27], "查看", CommonStyle.buttonStyle36)) 
            {
                Control.playerManager.RequestOtherPlayerData(true, selected_apply.id, null);
            }
        } 
        else 
        {
            MyGUI.Label(guiRes.rects[25], "同意", CommonStyle.buttonGrayStyle);
            MyGUI.Label(guiRes.rects[26], "拒绝", CommonStyle.buttonGrayStyle);
            MyGUI.Label(guiRes.rects[27], "查看", CommonStyle.buttonGrayStyle);
        }
    }
    public int CurrentClickButton() 
    {
        return -1;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type) { }
    public GuiData GetGUIData() 
    {
        return this.guiData;
    }
    public void GUIEvent(int eventType) { }
    public void SetFoucs(bool ok) 
    {
        // Action also skips slide.Update without focus, so this one call governs both scrolling
        // flags.
        slide.Enable = guiData.isFocus = ok;
    }

}
