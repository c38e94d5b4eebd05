/*
 * Shows a scrollable list of fastest-clear records taken from a Crossing, one row per BestPassData
 * entry. Init places a Slide over the list area in screen coordinates and sets its range from the
 * row count. While focused, Action updates the Slide, and Window reads its current position to
 * offset every row. Releasing the mouse outside the panel closes the window.
 */
using UnityEngine;

public class AllServeFastestPassGUI : IGUI
{
    GuiData gData;
    GUIResource guiRes;
    /// <summary>
    /// Left null by the parameterless constructor. In that case only the background and title are
    /// drawn.
    /// </summary>
    BestPassData[] allData;
    Rect outRect;
    Slide slide;

    static AllServeFastestPassGUI fastestPassGUI;

    public AllServeFastestPassGUI() { }

    public AllServeFastestPassGUI(Crossing cro)
    {
        allData = cro.bpData;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gData = new GuiData();
        gData.isShow = false;
        gData.id = GUIDef.GUI_AllServeFastestPassGUI;
        gData.isSingleUI = true;

        guiRes = new GUIResource("AllServeFastestPassGUI",true,-1,-1);
        gData.x = (int)guiRes.ox;
        gData.y = (int)guiRes.oy;
        gData.width = guiRes.width;
        gData.height = guiRes.height;

        // Rect is a struct, so shifting this copy into screen space leaves guiRes.rects[25]
        // unchanged.
        Rect rect = guiRes.rects[25];
        rect.x += gData.x;
        rect.y += gData.y;
        slide = new Slide(rect, Control.inputManager, -1, SlideType.UpDown, 1000f);

        outRect = guiRes.rects[1];
        outRect.x += gData.x;
        outRect.y += gData.y;

        if (allData != null)
        {
            // Scroll range equals rows × row height, for example 5 × 90 = 450.
            slide.MaxLength = allData.Length * guiRes.rects[24].height;
        }
    }

    public void Open()
    {
        gData.isShow = true;
    }

    public void Close()
    {
        gData.isShow = false;
        fastestPassGUI = null;
        gData.isFocus = false;
        gData = null;
        guiRes.Free();
    }

    public void Action()
    {
        if (gData != null && gData.isFocus)
        {
            // The window closes when that input check passes and the pointer is outside the
            // panel's bounds.
            if (Control.inputManager.GetMouseButtonUpToMove() && !outRect.Contains(Control.inputManager.ScaledUIMousePosition))
            {
                Control.guiManager.CloseGUI();
            }

            if (slide != null) { slide.Update(); }
        }
    }

    public void Draw()
    {
        if (gData != null && gData.isShow)
        {
            GUI.BeginGroup(new Rect(gData.x, gData.y, gData.width, gData.height));

            Window(gData.id);

            GUI.EndGroup();
        }
    }

    void Window(int window)
    {
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
        GUI.Label(guiRes.rects[20],"最速通关",CommonText.str28middleStyles[4]);

        if (allData == null || allData.Length < 1) { return; }

        // Row rects are laid out in panel coordinates. Subtracting the row template origin
        // rects[24] maps the first row to the group's origin, and CurrSlidePos adds the scroll:
        // with rects[24].y = 120 and CurrSlidePos = -30, rows shift by -150.
        Vector2 pos = new Vector2(-guiRes.rects[24].x, slide.CurrSlidePos - guiRes.rects[24].y);
        GUI.BeginGroup(guiRes.rects[25]);
        for (int i = 0; i < allData.Length; i++)
        {
            Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[2], pos), guiRes.images[2], 10);
            GUI.DrawTexture(OffsetRect(guiRes.rects[8],pos), guiRes.images[5]);
            // The profession icon is drawn over the frame image at the same rect.
            GUI.DrawTexture(OffsetRect(guiRes.rects[8], pos), CommonIcon.ProfessorIcon[allData[i].iProfession]);
            GUI.Label(OffsetRect(guiRes.rects[22], pos), string.Format("通关等级：Lv<color={0}>{1}</color>", CommonText.strTextColors[0], allData[i].role_level), CommonText.str22leftStyles[10]);
            GUI.Label(OffsetRect(guiRes.rects[21], pos), allData[i].role_name, CommonText.str22leftStyles[10]);
            GUI.Label(OffsetRect(guiRes.rects[23],pos), string.Format("通关战力：<color={0}>{1}</color>", CommonText.strTextColors[0], allData[i].role_zhanli),CommonText.str22leftStyles[10]);
            GUI.Label(OffsetRect(guiRes.rects[11],pos),string.Format("通关时间：<color={0}>{1}</color>", CommonText.strTextColors[0],allData[i].role_shijian),CommonText.str22leftStyles[10]);

            // Each following row moves down by one row height.
            pos.y += guiRes.rects[24].height;
        }
        GUI.EndGroup();
    }

    Rect OffsetRect(Rect rect, Vector2 pos)
    {
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type) { }

    public GuiData GetGUIData()
    {
        return gData;
    }

    public void GUIEvent(int eventType)
    {
        // Event 1 closes the window. Any other value does nothing.
        if (eventType == 1) { Control.guiManager.CloseGUI(); }
    }

    public void SetFoucs(bool ok)
    {
        gData.isFocus = ok;
    }
}
