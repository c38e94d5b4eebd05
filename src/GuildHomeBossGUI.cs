/*
 * Shows the guild home boss popup: a spa usage bar with a marker for each boss at its required spa
 * count, one card per boss laid left to right, and a start button. Open requests boss data, and
 * Draw reads GuildManager.GuildHomeBosses and CurrentSpaCount. Action closes the window on a press
 * outside it. The start button is enabled once any boss requirement is met, and it opens a
 * QuestionGUI with OpenHomeBossAsk.
 */
using UnityEngine;

public class GuildHomeBossGUI : IGUI
{
    GuiData guiData;
    GUIResource guiRes;

    /// <summary>
    /// The divisor for the bar fill and marker positions. It starts at 1 and only grows through
    /// Mathf.Max, so it is never zero. Because it is raised inside the loop after each boss is
    /// placed, bosses drawn earlier in a frame use the value reached so far.
    /// </summary>
    int max_spa_level = 1;

    public GuildHomeBossGUI()
    {
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init()
    {
        guiRes = new GUIResource("GuildHomeBossGUI");
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_GuildHomeBossGUI;
        guiData.x = guiRes.ox;
        guiData.y = guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
    }
    Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;

    }
    public void Open()
    {
        GuildManager.GetGuildHomeBossData(true);
        guiData.isShow = true;
    }
    public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
        for (int i = 0; i < GuildManager.GuildHomeBosses.Count; ++i)
        {
            GuildManager.GuildHomeBosses[i].FreeIcon();
        }
    }
    public void Action()
	{
        if (guiData.isShow && guiData.isFocus)
        {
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
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }
    void WindowFunc(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)GUIStatusCode.CAPTION_BG_RECT], guiRes.images[(int)GUIStatusCode.CAPTION_BG_TEX], 20);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)GUIStatusCode.CONTENTS_BG_RECT], guiRes.images[(int)GUIStatusCode.CONTENTS_BG_TEX], 10);
        GUI.DrawTexture(guiRes.rects[(int)GUIStatusCode.CLOSE_RECT], guiRes.images[(int)GUIStatusCode.CLOSE_TEX]);

        GUI.DrawTexture(guiRes.rects[(int)GUIStatusCode.HOME_SPA_RECT], guiRes.images[(int)GUIStatusCode.HOME_SPA_TEX]);
        Rect r = new Rect(guiRes.rects[(int)GUIStatusCode.HOME_SPA_LIGHT_RECT]);
        // The fill width is scaled by the spa count over the divisor. Example: CurrentSpaCount 3
        // with max 6 fills half the bar.
        r.width *= GuildManager.CurrentSpaCount / (float)max_spa_level;
        GUI.DrawTexture(r, guiRes.images[(int)GUIStatusCode.HOME_SPA_MASK_TEX]);

        // Becomes true when any boss's requirement is met, and it decides whether the start button
        // is live.
        bool active_spa = false;
        // Each boss card is shifted right by the width of BOSS_DESC_RECT.
        float offx = 0;
        for (int i = 0; i < GuildManager.GuildHomeBosses.Count; ++i)
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.BOSS_BG_RECT], offx, 0), guiRes.images[(int)GUIStatusCode.BOSS_BG_TEX]);
            if (GuildManager.GuildHomeBosses[i].Icon)
                GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.BOSS_ICON_RECT], offx, 0), GuildManager.GuildHomeBosses[i].Icon);

            GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.BOSS_LEVEL_BG_RECT], offx, 0), guiRes.images[(int)GUIStatusCode.BOSS_LEVEL_BG_TEX]);
            GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.BOSS_LEVEL_RECT], offx, 0), string.Format("{0}级", GuildManager.GuildHomeBosses[i].level), CommonText.str16middleStyles[0]);

            // The first two bosses get their own name styles; the third and later bosses share
            // one.
            if (i == 0)
                MyGUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.BOSS_NAME_RECT], offx, 0), GuildManager.GuildHomeBosses[i].name, CommonText.str18middleStyles[3], 1);
            else if (i == 1)
                MyGUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.BOSS_NAME_RECT], offx, 0), GuildManager.GuildHomeBosses[i].name, CommonText.str18middleStyles[4], 1);
            else
                MyGUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.BOSS_NAME_RECT], offx, 0), GuildManager.GuildHomeBosses[i].name, CommonText.str18middleStyles[5], 1);

            // Centres the marker on the bar at the boss's requirement. Example: a bar at x 100 and
            // 300 wide, requirement 2, max 6 and a marker 40 wide give x = 100 - 20 + 100 = 180.
            Rect receive_reborn_icon = new Rect(guiRes.rects[(int)GUIStatusCode.RECEIVE_REBORN_ICON_RECT]);
            receive_reborn_icon.x = guiRes.rects[(int)GUIStatusCode.HOME_SPA_RECT].x - receive_reborn_icon.width * 0.5f
                + guiRes.rects[(int)GUIStatusCode.HOME_SPA_RECT].width * GuildManager.GuildHomeBosses[i].spa_count_req / max_spa_level;
            // A boss counts as activated when CurrentSpaCount reaches its requirement; it then
            // gets a coloured marker, and otherwise a grey one.
            if (GuildManager.CurrentSpaCount >= GuildManager.GuildHomeBosses[i].spa_count_req)
            {
                active_spa = true;
                GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.BOSS_STATUS_RECT], offx, 0), "(已激活)", CommonText.str18middleStyles[1]);
                GUI.DrawTexture(receive_reborn_icon, guiRes.images[(int)GUIStatusCode.RECEIVE_REBORN_ICON_TEX]);
                GUI.Label(receive_reborn_icon, GuildManager.GuildHomeBosses[i].spa_count_req.ToString(), CommonText.str20middleStyles[0]);
            }
            else
            {
                GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.BOSS_STATUS_RECT], offx, 0), "(未激活)", CommonText.str18middleStyles[10]);
                Graphics.DrawGrayTexture(receive_reborn_icon, guiRes.images[(int)GUIStatusCode.RECEIVE_REBORN_ICON_TEX]);
                GUI.Label(receive_reborn_icon, GuildManager.GuildHomeBosses[i].spa_count_req.ToString(), CommonText.str20middleStyles[0]);
            }
            // Raised after this boss has been used, so the next frame scales by the largest
            // requirement seen.
            max_spa_level = Mathf.Max(GuildManager.GuildHomeBosses[i].spa_count_req, max_spa_level);
            offx += guiRes.rects[(int)GUIStatusCode.BOSS_DESC_RECT].width;
        }
        MyGUI.Label(guiRes.rects[(int)GUIStatusCode.TITLE_RECT], "家园BOSS", CommonText.str28middleStyles[0], 1);
        GUI.Label(guiRes.rects[(int)GUIStatusCode.SPA_NUM_RECT], string.Format("今日公会温泉使用次数：{0}", GuildManager.CurrentSpaCount), CommonText.str20middleStyles[0]);

        if (active_spa)
        {
            // Only shown while active_spa is true; otherwise a grey label takes the same spot.
            if (MyGUI.Button(guiRes.rects[(int)GUIStatusCode.START_BTN_RECT], "发起战斗", CommonStyle.buttonStyle))
            {
                Control.guiManager.OpenGUI(new QuestionGUI("注意:每天只有一次讨伐BOSS的机会!是否现在就开启家园BOSS战?", new OpenHomeBossAsk()));
            }
        }
        else
        {
            MyGUI.Label(guiRes.rects[(int)GUIStatusCode.START_BTN_RECT], "发起战斗", CommonStyle.buttonGrayStyle, 1);
        }

    }
    public int CurrentClickButton()
    { return -1; }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    { }
    public GuiData GetGUIData()
    { return guiData; }
    public void GUIEvent(int eventType)
    { }
    public void SetFoucs(bool ok)
    { guiData.isFocus = ok; }
}
