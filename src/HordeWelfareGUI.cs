/*
 * Shows the horde welfare list as a scrolling panel inside the parent horde window, and sends row
 * clicks to the treasure tip, the store or the explanation dialog. Init builds the resource and a
 * screen-space slider, then sends the welfare request. InitData later reads the reply into
 * hordeWelfare, sets the scroll height and loads the icons. Action turns slider drags into the
 * vertical offset y, which Window applies to the inner group each frame. Close frees the resource
 * and icons and nulls gdata, so Action and Draw do nothing until Init runs again.
 */
using UnityEngine;

public class HordeWelfareGUI : IGUI
{
    GUIResource guiRes;
    GuiData gdata;
    HordeMainGUI hordeMainGUI;
    /// <summary>
    /// InitData fills this from the server message. Window and GUIEvent read its entries by index.
    /// </summary>
    public HordeManager.HordeWelfare[] hordeWelfare;//阵营福利

    /// <summary>
    /// Row last clicked. GUIEvent reads its id, npcID, name and context, so it must be set before
    /// the event is raised.
    /// </summary>
    HordeManager.HordeWelfare currentSelectWelfare;
    #region 滑动列表信息
    SliderControl slider;
    //滑动距离
    float totalHeight;
    /// <summary>
    /// Current scroll offset returned by the slider, used as the inner group's y.
    /// </summary>
    float y;
    #endregion

    /// <summary>
    /// Screen position of the parent's child area. Adding it to rect R47 lines the slider's hit
    /// area up with where the list is drawn on screen.
    /// </summary>
    int TEMP_X;//临时控件组坐标偏移量
    int TEMP_Y;

    //阵营福利类型
    enum HordeWelfareType
    {
        hordeTreasure = 1,//阵营宝库
        hordeStore = 2,//阵营商店
    }

    public HordeWelfareGUI(HordeMainGUI horde)
    {
        this.hordeMainGUI = horde;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_HordeWelfareGUI;
        guiRes = new GUIResource("HordeWelfareGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        // Reads the parent's GuiData, so the parent window must be initialised before this one.
        TEMP_X = (int)hordeMainGUI.GetGUIData().x + (int)hordeMainGUI.SonGUIRect.x;
        TEMP_Y = (int)hordeMainGUI.GetGUIData().y + (int)hordeMainGUI.SonGUIRect.y;

        // Requests the welfare data. The reply reaches InitData, which fills hordeWelfare and
        // loads the icons.
        Control.hordeManager.HandleHordeWelfareInit(true, null);

        #region 滑动列表信息
        // Usually still null at this point, because the data arrives later through InitData, which
        // recomputes totalHeight.
        if (hordeWelfare != null)
        {
            // Each row is as tall as R48. For example, 4 entries with an R48 height of 80 give a
            // scroll range of 320.
            totalHeight = hordeWelfare.Length * guiRes.rects[(int)Rects.R48].height;
        }
        slider = new SliderControl(new Rect(guiRes.rects[(int)Rects.R47].x + TEMP_X,
            guiRes.rects[(int)Rects.R47].y + TEMP_Y,
            guiRes.rects[(int)Rects.R47].width, guiRes.rects[(int)Rects.R47].height), Control.inputManager, null);

        #endregion

        Debuger.Log("打开阵营福利界面");
    }

    private void LoadIcon()
    {
        if (hordeWelfare == null)
        {
            return;
        }
        for (int i = 0; i < hordeWelfare.Length; i++)
        {
            if (hordeWelfare[i] == null)
            {
                continue;
            }
            hordeWelfare[i].icon = Resource.GetIcon(hordeWelfare[i].icon_file, 1, 1);
        }
    }

    private void FreeIcon()
    {
        if (hordeWelfare == null)
        {
            return;
        }
        for (int i = 0; i < hordeWelfare.Length; i++)
        {
            if (hordeWelfare[i] == null)
            {
                continue;
            }
            Resource.FreeIcon(hordeWelfare[i].icon_file);
        }
    }

    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        // Icons are freed before hordeWelfare is nulled, because FreeIcon walks the array to find
        // each icon_file.
        FreeIcon();
        gdata = null;
        hordeWelfare = null;
        currentSelectWelfare = null;

        //SilderComponent销毁
        slider = null;
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        // The scroll offset only updates while the panel is shown and focused.
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            //Slider控件上下滑动
            if (slider != null)
            {
                y = slider.SliderUpDown(totalHeight, 0, false);
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    void Window(int id)
    {
        GUI.DrawTexture(guiRes.rects[(int)Rects.R3], guiRes.images[(int)Rects.R3]);

        //绘制滑动列表控件
        if (hordeWelfare != null && hordeWelfare.Length > 0)
        {
            //滑动列表控件组
            GUI.BeginGroup(guiRes.rects[(int)Rects.R47]);
            //拖动的组
            GUI.BeginGroup(new Rect(0, y, guiRes.rects[(int)Rects.R47].width, guiRes.rects[(int)Rects.R47].height + totalHeight));
            // Every rect in the resource shares one coordinate space. Subtracting R47's origin
            // makes the rects relative to the list group, and each row moves down by one R48
            // height. With R47.y 100 and R48 height 80, row 2 gets tempY -100 + 160 = 60.
            for (int i = 0; i < hordeWelfare.Length; i++)
            {
                float tempX = -guiRes.rects[(int)Rects.R47].x;
                float tempY = -guiRes.rects[(int)Rects.R47].y + i * guiRes.rects[(int)Rects.R48].height;

                GUI.DrawTexture(new Rect(guiRes.rects[(int)Rects.R35].x + tempX, guiRes.rects[(int)Rects.R35].y + tempY, guiRes.rects[(int)Rects.R35].width, guiRes.rects[(int)Rects.R35].height), guiRes.images[(int)Rects.R35]);
                if (hordeWelfare[i].icon != null)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)Rects.R20].x + tempX, guiRes.rects[(int)Rects.R20].y + tempY, guiRes.rects[(int)Rects.R20].width, guiRes.rects[(int)Rects.R20].height), hordeWelfare[i].icon);
                }
                GUI.DrawTexture(Utils.OffsetRect(guiRes.rects[(int)Rects.R34], tempX, tempY), guiRes.images[(int)Rects.R34]);
                GUI.Label(new Rect(guiRes.rects[(int)Rects.R13].x + tempX, guiRes.rects[(int)Rects.R13].y + tempY, guiRes.rects[(int)Rects.R13].width, guiRes.rects[(int)Rects.R13].height), hordeWelfare[i].desc, CommonText.str22leftStyles[0]);//描述
                // The button acts only when slider.IsClick is also true.
                if (MyGUI.Button(new Rect(guiRes.rects[(int)Rects.R18].x + tempX, guiRes.rects[(int)Rects.R18].y + tempY, guiRes.rects[(int)Rects.R18].width, guiRes.rects[(int)Rects.R18].height), "打开", CommonStyle.buttonStyle) && slider.IsClick)//按钮
                {
                    currentSelectWelfare = hordeWelfare[i];
                    GUIEvent((int)GUIEventType.GUIHordeWelfare);
                }

                // An invisible button over R32 opens the explanation for this row, under the same
                // IsClick condition.
                if (GUI.Button(Utils.OffsetRect(guiRes.rects[(int)Rects.R32], tempX, tempY), string.Empty, CommonStyle.rectEmptyButtonStyle) && slider.IsClick)
                {
                    currentSelectWelfare = hordeWelfare[i];
                    GUIEvent((int)GUIEventType.GUIExplain);
                }
            }

            GUI.EndGroup();
            GUI.EndGroup();
        }
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded before the focus and input checks, so it is stored even when
        // the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus)
        {
            return;
        }
        if (!Control.inputManager.GetState())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
        if (eventType == (int)GUIEventType.GUIHordeWelfare)
        {
            // Treasure entries only show a not-yet-open tip, and store entries open the NPC shop
            // for the entry's npcID. Any other id does nothing.
            if (currentSelectWelfare.id == (int)HordeWelfareType.hordeTreasure)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "暂未开放，敬请期待！", false));
            }
            else if (currentSelectWelfare.id == (int)HordeWelfareType.hordeStore)
            {
                Control.guiManager.OpenGUI(new NPCBusinessGUI(currentSelectWelfare.npcID, "阵营商店"));
            }
        }
        else if (eventType == (int)GUIEventType.GUIExplain)
        {
            Control.guiManager.OpenGUI(new ExplainGUI(currentSelectWelfare.context, currentSelectWelfare.name, 1));

        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;

        if (slider != null)
        {
            slider.SetFoucs(ok);
        }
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

    public void InitData(Message reMsg)
    {
        // Message layout: a short count, then for each entry an int id, four strings (name, icon
        // file, description, explanation text), two shorts and an int npcID, read in that order.
        int count = reMsg.GetShort();
        // If the count is zero or less, the previous array and totalHeight stay as they were, and
        // LoadIcon still runs on whatever is present.
        if (count > 0)
        {
            hordeWelfare = new HordeManager.HordeWelfare[count];
            for (int i = 0; i < count; i++)
            {
                HordeManager.HordeWelfare welfare = new HordeManager.HordeWelfare();
                welfare.id = reMsg.GetInt();
                welfare.name = reMsg.GetString();
                welfare.icon_file = reMsg.GetString();
                welfare.desc = reMsg.GetString();
                welfare.context = reMsg.GetString();
                welfare.xuqiu_dengji = reMsg.GetShort();
                welfare.xuqiu_zhongcheng = reMsg.GetShort();
                welfare.npcID = reMsg.GetInt();//npcID
                hordeWelfare[i] = welfare;
            }
            // Uses guiRes, so Init must have run before the reply is handled.
            totalHeight = hordeWelfare.Length * guiRes.rects[(int)Rects.R48].height;
        }
        LoadIcon();
    }

}
