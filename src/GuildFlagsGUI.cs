/*
 * Shows the guild flag list in a scrollable popup and lets the player ask to grab a flag. Open
 * requests flag data from GuildManager and shows the window. Each frame, Action advances the Slide
 * scroller and closes the window on a press outside it. Draw renders one row per entry of
 * GuildManager.GuildFlags and colours each requirement by comparing it with PlayerGuild's plunder
 * count and coin funds. The grab button opens a QuestionGUI whose GrabFlagEvent sends the request
 * on OK. Init must run first, because it builds guiRes, guiData and the Slide.
 */
using UnityEngine;

public class GuildFlagsGUI : IGUI
{
    /// <summary>
    /// Confirmation handler given to QuestionGUI. It keeps the flag id as an int taken when it is
    /// created, so OK always grabs the flag that was chosen when the dialog opened.
    /// </summary>
    private class GrabFlagEvent : IGUIEvent
    {
        private int flag_id = -1;
        public GrabFlagEvent(int flag_id)
        { this.flag_id = flag_id; }
        public void ProcessOK()
        {
            // Sends the grab request with the stored id and then closes the question dialog;
            // cancel only closes it.
            GuildManager.GrabGuildFlag(true, flag_id);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
        public void ProcessCancel()
        { Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI); }
    }

    GuiData guiData;
    GUIResource guiRes;
    Slide slide;
    /// <summary>
    /// Built in Init, and set to null in Close once its two textures are unloaded.
    /// </summary>
    GUIStyle viewBuffBtnStyle;

    public GuildFlagsGUI()
    {
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init()
    {
        guiRes = new GUIResource("GuildFlagsGUI");
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_GuildFlagsGUI;
        guiData.x = guiRes.ox;
        guiData.y = guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // The normal and pressed states each get their own text colour and a texture loaded from
        // Resources.
        viewBuffBtnStyle = new GUIStyle();
        viewBuffBtnStyle.normal.textColor = CommonText.textColors[0];
        viewBuffBtnStyle.normal.background = Resources.Load("UI/ui_anniu11_up", typeof(Texture2D)) as Texture2D;
        viewBuffBtnStyle.active.textColor = CommonText.textColors[12];
        viewBuffBtnStyle.active.background = Resources.Load("UI/ui_anniu11_down", typeof(Texture2D)) as Texture2D;
        viewBuffBtnStyle.alignment = TextAnchor.MiddleCenter;
        viewBuffBtnStyle.font = CommonFont.commonFont;
        viewBuffBtnStyle.fontSize = CommonFont.Size18;
        
        // The Slide gets the scroll area in screen space (the layout rect shifted by the window
        // origin), while WindowFunc draws rows with group-local rects.
        slide = new Slide(OffsetRect(guiRes.rects[(int)GUIStatusCode.SCROLLVIEW_RECT], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
    }
    /// <summary>
    /// Returns a shifted copy and leaves the caller's Rect unchanged, because Rect is a struct.
    /// Example: (10,20,50,30) with x=100 and y=5 gives (110,25,50,30).
    /// </summary>
    Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;

    }
    public void Open()
    {
        // Rows are read from GuildManager.GuildFlags on every Draw, so the list shows whatever
        // that collection holds at that moment.
        GuildManager.GetGuildFlags(true);
        guiData.isShow = true;
    }
    public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
        for (int i = 0; i < GuildManager.GuildFlags.Count; ++i)
        {
            GuildManager.GuildFlags[i].FreeIcon();
        }
        // The null check stops a second Close from unloading the textures again; only Init
        // rebuilds the style.
        if(viewBuffBtnStyle != null)
        {
            Resources.UnloadAsset(viewBuffBtnStyle.normal.background);
            Resources.UnloadAsset(viewBuffBtnStyle.active.background);
            viewBuffBtnStyle = null;
        }
    }
    public void Action()
	{
        if (guiData.isShow && guiData.isFocus)
        {
            // The scroller moves only while the window is shown and focused; SetFoucs also
            // switches slide.Enable.
            slide.Update();
            // A press outside the window rect closes it, and the press is also recorded in
            // SceneManager.isTouchGUIButton.
            if (Control.inputManager.GetMouseButtonDown(0) &&
                !(new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition)))
            {
                SceneManager.isTouchGUIButton = true;
                Control.guiManager.CloseGUI(this);
            }
        }
    }
    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            // Everything WindowFunc draws is placed relative to the window origin.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }
    void WindowFunc(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)GUIStatusCode.CAPTION_BG_RECT], guiRes.images[(int)GUIStatusCode.CAPTION_BG_TEX], 40);
        GUI.DrawTexture(guiRes.rects[(int)GUIStatusCode.CLOSE_RECT], guiRes.images[(int)GUIStatusCode.CLOSE_TEX]);
        GUI.DrawTexture(guiRes.rects[(int)GUIStatusCode.CONTENTS_BG_RECT], guiRes.images[(int)GUIStatusCode.CONTENTS_BG_TEX]);

        MyGUI.Label(guiRes.rects[(int)GUIStatusCode.TITLE_RECT], "公会战旗", CommonText.str28middleStyles[0], 1);
        GUI.Label(guiRes.rects[(int)GUIStatusCode.COMMENTS_RECT], "说明：对其它公会家园掠夺成功，可增加掠夺次数，满足掠夺次数方可夺旗！", CommonText.str16middleStyles[16]);
		
        // The nested group clips rows to the scroll area. offX and currOffY move the window-space
        // row rects into this group's space, and currOffY also adds the scroll position. Example:
        // with the scroll rect at y 80 and CurrSlidePos 0, a row rect at y 80 draws at the top of
        // the group.
        GUI.BeginGroup(guiRes.rects[(int)GUIStatusCode.SCROLLVIEW_RECT]);
        float offX = -guiRes.rects[(int)GUIStatusCode.SCROLLVIEW_RECT].x;
        float currOffY = slide.CurrSlidePos - guiRes.rects[(int)GUIStatusCode.SCROLLVIEW_RECT].y;
        for (int i = 0; i < GuildManager.GuildFlags.Count; ++i)
        {
            // The icon is drawn only once it is loaded.
            if (GuildManager.GuildFlags[i].Icon)
                GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.FLAG_ICON_RECT], offX, currOffY), GuildManager.GuildFlags[i].Icon);

            MyGUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.FLAG_NAME_RECT], offX, currOffY), GuildManager.GuildFlags[i].name, CommonText.str20middleStyles[5], 1);
            GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.BELONG_DESC_RECT], offX, currOffY), "当前归属:", CommonText.str20leftStyles[16]);
            GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.PLUNDER_DESC_RECT], offX, currOffY), "掠夺次数:", CommonText.str20leftStyles[16]);

            // For an owned flag, the requirement shows with ">" and turns green only when
            // plunder_num is strictly greater. With need_plunder_num 5, a count of 5 is red and 6
            // is green. It is red when there is no PlayerGuild.
            if (GuildManager.GuildFlags[i].owner_guild_id > 0)
            {
                GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.BELONG_NAME_RECT], offX, currOffY), GuildManager.GuildFlags[i].owner_guild_name, CommonText.str20leftStyles[10]);
                if(GuildManager.PlayerGuild && GuildManager.PlayerGuild.plunder_num > GuildManager.GuildFlags[i].need_plunder_num)
                    GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.PLUNDER_NUM_RECT], offX, currOffY), ">" + GuildManager.GuildFlags[i].need_plunder_num
                        , CommonText.str20leftStyles[(int)FontColor.Green]);
                else
                    GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.PLUNDER_NUM_RECT], offX, currOffY), ">" + GuildManager.GuildFlags[i].need_plunder_num
                        , CommonText.str20leftStyles[(int)FontColor.Red]);
            }
            else
            {
                GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.BELONG_NAME_RECT], offX, currOffY), "无", CommonText.str20leftStyles[10]);
                // For an unowned flag, the requirement shows with "≥" and turns green when
                // plunder_num is at least the need. With a need of 5, a count of 5 is already
                // green.
                if ((GuildManager.PlayerGuild != null) && (GuildManager.PlayerGuild.plunder_num >= GuildManager.GuildFlags[i].need_plunder_num))
                    GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.PLUNDER_NUM_RECT], offX, currOffY), "≥" + GuildManager.GuildFlags[i].need_plunder_num
                        , CommonText.str20leftStyles[(int)FontColor.Green]);
                else
                    GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.PLUNDER_NUM_RECT], offX, currOffY), "≥" + GuildManager.GuildFlags[i].need_plunder_num
                        , CommonText.str20leftStyles[(int)FontColor.Red]);
            }
            GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.COMBATPOWR_BG_RECT], offX, currOffY), guiRes.images[(int)GUIStatusCode.COMBATPOWR_BG_TEX]);
            // A need_cost_type of 1 shows the gold icon and checks gold_coin_num; any other value
            // uses silver. The amount turns red when the guild has too few coins or PlayerGuild is
            // null.
            if (GuildManager.GuildFlags[i].need_cost_type == 1)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.RESOURCE_ICON_RECT], offX, currOffY), guiRes.images[(int)GUIStatusCode.NEEDED_GOLD_TEX]);

                if ((GuildManager.PlayerGuild != null) && (GuildManager.PlayerGuild.gold_coin_num >= GuildManager.GuildFlags[i].need_cost_num))
                    GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.RESOURCE_NUM_RECT], offX, currOffY), GuildManager.GuildFlags[i].need_cost_num.ToString(), CommonText.str16middleStyles[5]);
                else
                    GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.RESOURCE_NUM_RECT], offX, currOffY), GuildManager.GuildFlags[i].need_cost_num.ToString(), CommonText.str16middleStyles[(int)FontColor.Red]);
            }
            else
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.RESOURCE_ICON_RECT], offX, currOffY), guiRes.images[(int)GUIStatusCode.NEEDED_SILVER_TEX]);

                if ((GuildManager.PlayerGuild != null) && (GuildManager.PlayerGuild.silver_coin_num >= GuildManager.GuildFlags[i].need_cost_num))
                    GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.RESOURCE_NUM_RECT], offX, currOffY), GuildManager.GuildFlags[i].need_cost_num.ToString(), CommonText.str16middleStyles[5]);
                else
                    GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.RESOURCE_NUM_RECT], offX, currOffY), GuildManager.GuildFlags[i].need_cost_num.ToString(), CommonText.str16middleStyles[(int)FontColor.Red]);
            }
            // The grab button appears only for flags other than the one the player's guild already
            // holds. Otherwise, or with no PlayerGuild, a grey label stands in its place.
            if(GuildManager.PlayerGuild && GuildManager.PlayerGuild.flag_id != GuildManager.GuildFlags[i].id)
            {
                // Opens the prompt only when the button reports a press and slide.IsClick is also
                // true. The prompt shows the cost, the currency word matching need_cost_type, and
                // the flag name.
                if (MyGUI.Button(OffsetRect(guiRes.rects[(int)GUIStatusCode.BATTLE_BTN_RECT], offX, currOffY), "夺旗", CommonStyle.buttonStyle) && slide.IsClick)
                {
                    Control.guiManager.OpenGUI(new QuestionGUI(string.Format("您确定花费{0}{1}的公会资金\n夺取[{2}]?", 
                        GuildManager.GuildFlags[i].need_cost_num, GuildManager.GuildFlags[i].need_cost_type == 1 ? "金币":"银币", GuildManager.GuildFlags[i].name), new GrabFlagEvent(GuildManager.GuildFlags[i].id)));
                }
            }
            else
            {
                MyGUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.BATTLE_BTN_RECT], offX, currOffY), "夺旗", CommonStyle.buttonGrayStyle, 1);
            }
            // A buff_id above 0 shows the buff icon and the view button; otherwise a no-buff text
            // is shown.
            if(GuildManager.GuildFlags[i].buff_id > 0)
            {
                if (GuildManager.GuildFlags[i].BuffIcon)
                    GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.BUFF_ICON_RECT], offX, currOffY), GuildManager.GuildFlags[i].BuffIcon);
                if (GUI.Button(OffsetRect(guiRes.rects[(int)GUIStatusCode.BUFF_BTN_RECT], offX, currOffY),
                    "查看", viewBuffBtnStyle) && slide.IsClick)
                {
                }
            }
            else
                GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.NONE_BUFF_DESC_RECT], offX, currOffY), "无BUFF效果", CommonText.str18middleStyles[9]);

            // lines
            GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.SPLIT_LINE_RECT], offX, currOffY), guiRes.images[(int)GUIStatusCode.SPLIT_LINE_TEX]);
            // Rows are stacked by the height of FLAG_DESC_RECT.
            currOffY += guiRes.rects[(int)GUIStatusCode.FLAG_DESC_RECT].height;
        }
        // The total content height is recomputed every frame, so scrolling follows the list size.
        // Example: 4 flags at 110 high gives 440.
        slide.MaxLength = guiRes.rects[(int)GUIStatusCode.FLAG_DESC_RECT].height * GuildManager.GuildFlags.Count;
        slide.DrawSlideBar(guiRes.rects[(int)GUIStatusCode.SCROLLVIEW_RECT], 10, null);

        GUI.EndGroup();
    }
    public int CurrentClickButton()
    { return -1; }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    { }
    public GuiData GetGUIData()
    { return guiData; }
    public void GUIEvent(int eventType)
    { }
    /// <summary>
    /// The chained assignment keeps the scroller's Enable flag equal to the focus flag.
    /// </summary>
    public void SetFoucs(bool ok)
    { slide.Enable = guiData.isFocus = ok; }
}
