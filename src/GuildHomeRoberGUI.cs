/*
 * Shows the home robber list as a scrollable three-column grid, with the total wave count above
 * it. Open requests robber data. Action updates the Slide and closes the window on a press outside
 * it. Draw reads GuildManager.GuildHomeRobers and RoberWaveCount. Init must run first to build
 * guiRes, guiData and the Slide.
 */
using UnityEngine;

public class GuildHomeRoberGUI : IGUI
{

    GuiData guiData;
    GUIResource guiRes;
    Slide slide;

    public GuildHomeRoberGUI()
    {
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init()
    {
        guiRes = new GUIResource("GuildHomeRoberGUI");
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_GuildHomeRoberGUI;
        guiData.x = guiRes.ox;
        guiData.y = guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        // The scroll area is passed in screen space (shifted by the window origin), while drawing
        // inside the group uses local rects.
        slide = new Slide(OffsetRect(guiRes.rects[(int)GUIStatusCode.ROLES_RECT], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
    }
    Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;

    }
    public void Open()
    {
        GuildManager.GetGuildHomeRobberData(true);
        guiData.isShow = true;
    }
    public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
        // Close releases the layout resources and each robber's icon.
        for (int i = 0; i < GuildManager.GuildHomeRobers.Count; ++i)
        {
            GuildManager.GuildHomeRobers[i].FreeIcon();
        }
    }
    public void Action()
	{
        if (guiData.isShow && guiData.isFocus)
        {
            slide.Update();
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
        GUI.DrawTexture(guiRes.rects[(int)GUIStatusCode.TITLE_ICON_RECT], guiRes.images[(int)GUIStatusCode.TITLE_ICON_TEX]);

        MyGUI.Label(guiRes.rects[(int)GUIStatusCode.TITLE_RECT], "家园强盗", CommonText.str28middleStyles[0], 1);
        GUI.Label(guiRes.rects[(int)GUIStatusCode.WAVE_NUM_RECT], string.Format("强盗总波数：{0}", GuildManager.RoberWaveCount), CommonText.str22middleStyles[7]);
        
        GUI.BeginGroup(guiRes.rects[(int)GUIStatusCode.ROLES_RECT]);
        float offx = -guiRes.rects[(int)GUIStatusCode.ROLES_RECT].x;
        float currOffY = slide.CurrSlidePos - guiRes.rects[(int)GUIStatusCode.ROLES_RECT].y;
        for (int i = 0; i < GuildManager.GuildHomeRobers.Count; ++i)
        {
            // The column is i % 3 and the row is i / 3, and both are moved into group space by
            // subtracting the ROLES_RECT origin. Example: i = 4 gives column 1 and row 1, one cell
            // width right and one cell height down.
            offx = (i % 3) * guiRes.rects[(int)GUIStatusCode.ROLE_DESC_RECT].width - guiRes.rects[(int)GUIStatusCode.ROLES_RECT].x;
            currOffY = slide.CurrSlidePos - guiRes.rects[(int)GUIStatusCode.ROLES_RECT].y + (i / 3) * guiRes.rects[(int)GUIStatusCode.ROLE_DESC_RECT].height;
            // The background square is picked by using the robber's type as the index into
            // MonsterColorBGSquare.
            GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.ROLE_BG_RECT], offx, currOffY)
                , CommonTexture2.MonsterColorBGSquare[GuildManager.GuildHomeRobers[i].type]);

            if (GuildManager.GuildHomeRobers[i].Icon)
                GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.ROLE_ICON_RECT], offx, currOffY), GuildManager.GuildHomeRobers[i].Icon);

            GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GUIStatusCode.LEVEL_BG_RECT], offx, currOffY), guiRes.images[(int)GUIStatusCode.LEVEL_BG_TEX]);
            GUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.LEVEL_VAL_RECT], offx, currOffY), string.Format("{0}级", GuildManager.GuildHomeRobers[i].level), CommonText.str16middleStyles[0]);

            MyGUI.Label(OffsetRect(guiRes.rects[(int)GUIStatusCode.NAME_RECT], offx, currOffY), GuildManager.GuildHomeRobers[i].name, CommonText.str18middleStyles[0], 1);
        }
        // The row count is the count divided by 3, rounded up. Example: 7 robbers give 2 + 1 = 3
        // rows and 6 give 2; that number is multiplied by the cell height.
        slide.MaxLength = (GuildManager.GuildHomeRobers.Count / 3 + ((GuildManager.GuildHomeRobers.Count % 3) > 0 ? 1 : 0)) * guiRes.rects[(int)GUIStatusCode.ROLE_DESC_RECT].height;
        slide.DrawSlideBar(guiRes.rects[(int)GUIStatusCode.ROLES_RECT], 10, null);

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
