/*
 * Fills the growth tab of the helper main window with two scrolling lists: categories from
 * Control.fightGUI.zhuShouTypes on the left, and the entries of the selected category on the
 * right. Its position comes from guiRes offsets, because it is drawn inside the parent's child
 * group. Its sliders get screen rectangles built by adding the parent origin and SonGUIRect. Init
 * loads an icon for every entry, and Free releases them. Picking a category below its minLevel
 * shows a tip. Otherwise the right list is swapped and scrolled to the top.
 */
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// 玩法中心GUI
/// </summary>
public class HelperGrowGUI : IGUI
{
    private GUIResource guiRes;

    private GuiData gdata;

    /// <summary>
    /// Parent window; its origin and SonGUIRect turn this panel's rectangles into screen
    /// coordinates.
    /// </summary>
    private HelperMainGUI helperMainGUI;

    /// <summary>
    /// Scrolls the entry list in rects[14]; sliderControl2 scrolls the category list in rects[5].
    /// </summary>
    private SliderControl sliderControl1;

    private SliderControl sliderControl2;

    private float sliderY1;

    private float sliderY2;

    /// <summary>
    /// Entry count times rects[11].height; sideHeight2 is category count times rects[3].height.
    /// </summary>
    private float sideHeight1;

    private float sideHeight2;

    /// <summary>
    /// Screen position of the parent's child area, added to each slider rectangle.
    /// </summary>
    private int TEMP_X;
    private int TEMP_Y;

    /// <summary>
    /// Index of the highlighted category. It starts at 0 even when the first category is locked.
    /// </summary>
    private int selectType;

    List<FightGUI.ZhuShou> zhuShous;

    public HelperGrowGUI(HelperMainGUI mainGUI)
    {
        helperMainGUI = mainGUI;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_HelperGrowGUI;
        guiRes = new GUIResource("HelperGrowGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        //主界面从屏幕中心开始，这个界面从主界面开始
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        // Needs the parent's gdata and guiRes, which HelperMainGUI.Init creates before it builds
        // its children.
        TEMP_X = (int)helperMainGUI.GetGUIData().x + (int)helperMainGUI.SonGUIRect.x;
        TEMP_Y = (int)helperMainGUI.GetGUIData().y + (int)helperMainGUI.SonGUIRect.y;

        // E.g. rects[14].x = 200 with TEMP_X = 300 puts the slider at screen x 500. No GuiData is
        // passed to either slider.
        sliderControl1 = new SliderControl(new Rect(guiRes.rects[14].x + TEMP_X, guiRes.rects[14].y + TEMP_Y, guiRes.rects[14].width, guiRes.rects[14].height), Control.inputManager, null);
        sliderControl2 = new SliderControl(new Rect(guiRes.rects[5].x + TEMP_X, guiRes.rects[5].y + TEMP_Y, guiRes.rects[5].width, guiRes.rects[5].height), Control.inputManager, null);

        // E.g. 4 categories with 60-high rows give a 240 scroll height.
        sideHeight2 = Control.fightGUI.zhuShouTypes.Count * guiRes.rects[3].height;

        Debuger.Log("Control.fightGUI.zhuShouTypes[0].minLevel" + Control.fightGUI.zhuShouTypes[0].minLevel);

        // zhuShouTypes must be non-empty here. If the player is below the first category's
        // minLevel, zhuShous stays null and the right list draws nothing.
        if (PlayerManager.player.iLevel >= Control.fightGUI.zhuShouTypes[0].minLevel)
        {

            zhuShous = Control.fightGUI.zhuShouTypes[0].zhushou;

            sideHeight1 = zhuShous.Count * guiRes.rects[11].height;
            sliderY1 = 0;
        }

        LoadIcon();

        Debuger.Log("打开小助手成长界面");


    }

    /// <summary>
    /// Loads a texture for every entry of every category, not just the shown one; entries with a
    /// null iconname keep whatever iconTex they had.
    /// </summary>
    private void LoadIcon()
    {
        for (int i = 0; i < Control.fightGUI.zhuShouTypes.Count; ++i)
        {

            if (Control.fightGUI.zhuShouTypes[i].zhushou == null) continue;

            for (int j = 0; j < Control.fightGUI.zhuShouTypes[i].zhushou.Count; ++j)
            {
                if (Control.fightGUI.zhuShouTypes[i].zhushou[j].iconname != null)
                {
                    Control.fightGUI.zhuShouTypes[i].zhushou[j].iconTex = Resource.GetIcon(Control.fightGUI.zhuShouTypes[i].zhushou[j].iconname, 1, 1, false, false);
                }
            }
        }


    }

    /// <summary>
    /// Frees by the same names LoadIcon loaded, reading Control.fightGUI rather than this panel's
    /// fields.
    /// </summary>
    private void FreeIcon()
    {
        for (int i = 0; i < Control.fightGUI.zhuShouTypes.Count; ++i)
        {

            if (Control.fightGUI.zhuShouTypes[i].zhushou == null) continue;

            for (int j = 0; j < Control.fightGUI.zhuShouTypes[i].zhushou.Count; ++j)
            {
                if (Control.fightGUI.zhuShouTypes[i].zhushou[j].iconname != null)
                {
                    Resource.FreeIcon(Control.fightGUI.zhuShouTypes[i].zhushou[j].iconname);
                }

            }
        }
    }

    /// <summary>
    /// FreeIcon runs last; it does not depend on the fields cleared before it.
    /// </summary>
    void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        gdata = null;

        zhuShous = null;

        if (sliderControl1 != null)
        {
            sliderControl1 = null;
        }

        if (sliderControl2 != null)
        {
            sliderControl2 = null;
        }

        FreeIcon();
    }

    public void Open()
    {
        gdata.isShow = true;
        GuiData ndata = new GuiData();

    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {

        // Sliders move only while focused; the gdata check covers calls made after Close.
        if (sliderControl1 != null && gdata != null && gdata.isFocus)
        {
            sliderY1 = sliderControl1.SliderUpDown(sideHeight1, 0, false);
        }
        if (sliderControl2 != null && gdata != null && gdata.isFocus)
        {
            sliderY2 = sliderControl2.SliderUpDown(sideHeight2, 0, false);
        }


    }

    public void Draw()
    {
        // Draws nothing before Open or after Close.
        if (gdata != null && gdata.isShow)
        {

            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));

            Window(gdata.id);

            GUI.EndGroup();
        }
    }

    void Window(int id)
    {

        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        GUI.DrawTexture(guiRes.rects[15], guiRes.images[4]);

        GUI.BeginGroup(guiRes.rects[5]);
        // Inner group is viewport height plus content height, shifted up by sliderY2.
        GUI.BeginGroup(new Rect(0, sliderY2, guiRes.rects[5].width, guiRes.rects[5].height + sideHeight2));
        // Button positions subtract the rects[5] origin so menu-local rectangles land inside the
        // viewport group; category i drops by i * rects[3].height.
        for (int i = 0; i < Control.fightGUI.zhuShouTypes.Count; i++)
        {
            //1左侧按钮
            if (MyGUI.Button(new Rect(guiRes.rects[12].x - guiRes.rects[5].x, guiRes.rects[12].y - guiRes.rects[5].y + i * guiRes.rects[3].height, guiRes.rects[12].width, guiRes.rects[12].height), Control.fightGUI.zhuShouTypes[i].name, CommonStyle.buttonStyle) && sliderControl2.IsClick)
            {
                // A locked category only shows a one-second tip and leaves the selection
                // unchanged.
                if (PlayerManager.player.iLevel < Control.fightGUI.zhuShouTypes[i].minLevel)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "最低开放等级【" + Control.fightGUI.zhuShouTypes[i].minLevel + "】", Color.red, false));
                }
                else
                {
                    // The new list gets its own height, and the right slider goes back to the top
                    // so the old offset does not carry over.
                    zhuShous = Control.fightGUI.zhuShouTypes[i].zhushou;
                    selectType = i;
                    sideHeight1 = zhuShous.Count * guiRes.rects[11].height;
                    sliderControl1.SlideToTop();
                }
            }

            // The highlight uses the row position of rects[3] with the size of rects[16].
            if(selectType==i){
              GUI.DrawTexture(new Rect(guiRes.rects[3].x - guiRes.rects[5].x, guiRes.rects[3].y - guiRes.rects[5].y + i * guiRes.rects[3].height, guiRes.rects[16].width,guiRes.rects[16].height), guiRes.images[16]);
            }

        }
        GUI.EndGroup();
        GUI.EndGroup();

        GUI.BeginGroup(guiRes.rects[14]);
        GUI.BeginGroup(new Rect(0, sliderY1, guiRes.rects[14].width, guiRes.rects[14].height + sideHeight1));
        // Null when the first category was locked at Init and none has been chosen yet.
        if (zhuShous != null)
        {
            for (int j = 0; j < zhuShous.Count; j++)
            {

                float fx = -guiRes.rects[14].x;
                float fy = -guiRes.rects[14].y + j * guiRes.rects[11].height;

                //底
                GUI.DrawTexture(new Rect(guiRes.rects[7].x + fx, guiRes.rects[7].y + fy, guiRes.rects[7].width, guiRes.rects[7].height), guiRes.images[4]);

                //icon
                GUI.DrawTexture(new Rect(guiRes.rects[8].x + fx, guiRes.rects[8].y + fy, guiRes.rects[8].width, guiRes.rects[8].height), zhuShous[j].iconTex);

                //名字
                GUI.Label(new Rect(guiRes.rects[9].x + fx, guiRes.rects[9].y + fy, guiRes.rects[9].width, guiRes.rects[9].height), zhuShous[j].name, CommonText.str22middleStyles[4]);

                //描述
                GUI.Label(new Rect(guiRes.rects[6].x + fx, guiRes.rects[6].y + fy, guiRes.rects[6].width, guiRes.rects[6].height), zhuShous[j].des, CommonText.str20leftStyles[10]);

                //前往
                if (zhuShous[j].kaifangMol != null)
                {
                    // Switches the fight GUI to the entry's module id and closes the whole helper
                    // main window, then stops drawing.
                    if (MyGUI.Button(new Rect(guiRes.rects[40].x + fx, guiRes.rects[40].y + fy, guiRes.rects[40].width, guiRes.rects[40].height), "前往", CommonStyle.buttonStyle) && sliderControl1.IsClick)
                    {
                        Control.fightGUI.SwitchModule(zhuShous[j].kaifangMol.id);
                        Control.guiManager.CloseGUI(GUIDef.GUI_HelperMainGUI);
                        return;
                    }

                    // Level 1 or below shows the daily label. A level above the player's uses
                    // style 7, otherwise style 1; e.g. level 30 with a level-25 player shows "LV
                    // 30" in style 7.
                    if (zhuShous[j].kaifangMol.kaifang_dengji <= 1)
                    {
                        //等级限制
                        GUI.Label(new Rect(guiRes.rects[10].x + fx, guiRes.rects[10].y + fy, guiRes.rects[10].width, guiRes.rects[10].height), "日常玩法", CommonText.str20leftStyles[4]);
                    }
                    else if (zhuShous[j].kaifangMol.kaifang_dengji > PlayerManager.player.iLevel)
                    {
                        //等级限制
                        GUI.Label(new Rect(guiRes.rects[10].x + fx, guiRes.rects[10].y + fy, guiRes.rects[10].width, guiRes.rects[10].height), "LV " + zhuShous[j].kaifangMol.kaifang_dengji, CommonText.str20leftStyles[7]);
                    }
                    else
                    {
                        //等级限制
                        GUI.Label(new Rect(guiRes.rects[10].x + fx, guiRes.rects[10].y + fy, guiRes.rects[10].width, guiRes.rects[10].height), "LV " + zhuShous[j].kaifangMol.kaifang_dengji, CommonText.str20leftStyles[1]);
                    }
                }
                else
                {
                    // Entries without a module always show the daily label.
                    GUI.Label(new Rect(guiRes.rects[10].x + fx, guiRes.rects[10].y + fy, guiRes.rects[10].width, guiRes.rects[10].height), "日常玩法", CommonText.str20leftStyles[4]);
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded even when it is ignored.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        if (eventType != 0)
        {
            //音效
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
        }
        // 0 closes this tab; 1 only plays the click sound.
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_HelperGrowGUI);
            return;
        }
        else if (eventType == 1)
        {
            return;
        }
    }

    public void SetFoucs(bool ok)
    {
        // Only the flag is set; the sliders are gated through gdata.isFocus in Action.
        gdata.isFocus = ok;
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
}
