/*
 * Draws and runs the honor window. A row of tabs picks either the full honor list or one group's
 * list, and a scrolling list shows those honors, with locked or expired ones grayed. A detail
 * panel shows the selected honor's attributes, effects, source and remaining time, plus an
 * activate or remove button. Init must run first, because it builds guiRes and both Slide
 * scrollers. Draw renders inside a group at the window origin, and Action updates the scrollers
 * only while the window is focused. State is held in selected_list, which points at a list owned
 * by HonorManager, and in selected_honor, which the list rows, the activated box and SetSelect all
 * write.
 */
using UnityEngine;
using System.Collections.Generic;

/** 称号系统界面 */
public class HonorGUI : IGUI
{
    private GuiData guiData;
    private GUIResource guiRes;

    /// <summary>
    /// Holds a reference to HonorManager.honors or to one of the HonorManager.group_honors lists,
    /// not a copy. Tab highlighting compares references, and sorting it reorders HonorManager's own
    /// list.
    /// </summary>
    private List<Honor> selected_list;
    /// <summary>
    /// The honor shown in the detail panel; it stays null until a click or the fallback at the end
    /// of WindwoFunc picks one.
    /// </summary>
    Honor selected_honor;
    /// <summary>
    /// Scroller for the honor list area rects[23]; its CurrSlidePos shifts the rows, and its
    /// MaxLength is reset on every draw from the row count.
    /// </summary>
    Slide honors_slide;
    /// <summary>
    /// Scroller for the detail area rects[34]; its MaxLength is set to the summed height of the
    /// content drawn there.
    /// </summary>
    Slide selected_attris_slide;

    public static List<HonorSlot> honor_slots = new List<HonorSlot>();//最新数据

    #region IGUI
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiRes = new GUIResource("HonorGUI", true);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_HonorGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // guiRes rects are window-relative, since WindwoFunc draws them inside a group at the
        // window origin, so the scrollers get those rects moved by guiData.x and guiData.y into
        // screen coordinates.
        honors_slide = new Slide(OffsetRect(guiRes.rects[23], guiData.x, guiData.y), Control.inputManager, -1f ,SlideType.UpDown, 1000);
        selected_attris_slide = new Slide(OffsetRect(guiRes.rects[34],guiData.x,guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000);
    }

    public void Open()
    {
        this.guiData.isShow = true;

        // Calls HonorManager.Init on every open; WindwoFunc reads honors, groups, group_honors and
        // activated_honor from HonorManager.
        HonorManager.Init(true, null);
    }

    public void Close()
    {
        guiData.isShow = false;
        // Besides guiRes, every honor in HonorManager.honors is freed, including those outside the
        // current tab.
        guiRes.Free();

        for (int k_i = 0; k_i < HonorManager.honors.Count; k_i++)
        {
            HonorManager.honors[k_i].Free();
        }
    }

    public void Action()
    {
        // Runs only while focused. A left click outside the window rectangle, tested in scaled
        // screen coordinates, closes the window through GUIEvent(0) and skips the scroller updates
        // for that frame.
        if (this.guiData != null && this.guiData.isFocus)
        {
            //窗口失去焦点,关闭窗口
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Vector2 screenpos = Control.inputManager.ScaledScreenMousePosition;
                Rect windowsize = new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height);
                if (windowsize.Contains(screenpos) == false)
                {
                    GUIEvent(0);
                    return;
                }
            }

            honors_slide.Update();
            selected_attris_slide.Update();
        }
    }

    public void Draw()
    {
        if (this.guiData != null && this.guiData.isShow)
        {
            GUI.BeginGroup(new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height));

            WindwoFunc(this.guiData.id);

            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Builds the whole window in immediate mode on each call, so clicks are handled in the same
    /// pass that draws. Tabs set selected_list, and list rows and the activated box set
    /// selected_honor. When nothing is selected, the end of this method chooses a default, which is
    /// shown on the next call.
    /// </summary>
    void WindwoFunc(int id)
    {
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);

        GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);

        MyGUI.Label(guiRes.rects[65], "称号激活", CommonText.str30middleStyles[0]);

        GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);

        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);

        //空栏
        GUI.DrawTexture(guiRes.rects[28], guiRes.images[12]);

        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);//图片说明背景

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);//图片下方底框

        GUI.DrawTexture(guiRes.rects[11], guiRes.images[11]);//称号显示背景框

        // The activated box shows the highlighted icon, or the name when there is no icon;
        // clicking it selects that honor for the detail panel.
        if (HonorManager.activated_honor != null)
        {
                if (HonorManager.activated_honor.icon != null)
                {
                    Graphics.DrawHighLightTexture(guiRes.rects[14], HonorManager.activated_honor.icon);
                }
                else
                {
                    MyGUI.Label(guiRes.rects[14], HonorManager.activated_honor.name, CommonText.str24middleStyles[4]);
                }

                if (GUI.Button(guiRes.rects[14], "", GUIStyle.none))
                {
                    selected_honor = HonorManager.activated_honor;
                }
        }
        else
        {
            MyGUI.Label(guiRes.rects[14], "未激活", CommonText.str24middleStyles[9]);
        }

        //称号分类

        //左侧选项标签
        float offset_x = 0;
        // offset_x grows by rects[33].width per tab, so tab n (0 being All) sits n tab widths to
        // the right of rects[2].
        float offset_y = 0;

        //全部
        if (selected_list == HonorManager.honors)
        {
            // A tab counts as selected only when selected_list is the very same list object, so
            // only unselected tabs get a button.
            GUI.DrawTexture(OffsetRect(guiRes.rects[2], offset_x, offset_y), guiRes.images[2]);
        }
        else
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[16], offset_x, offset_y), guiRes.images[16]);

            if (GUI.Button(OffsetRect(guiRes.rects[2], offset_x, offset_y), "", GUIStyle.none))
            {
                selected_list = HonorManager.honors;
                // The manager's list is sorted in place with SortTestObj2Compare, once per tab
                // click.
                selected_list.Sort(SortTestObj2Compare);
            }
        }
        MyGUI.Label(OffsetRect(guiRes.rects[16], offset_x, offset_y), "全部称号", CommonText.str24middleStyles[10]);
        offset_x += guiRes.rects[33].width;

        for (int k_i = 0; k_i < HonorManager.groups.Count; k_i++)
        {
            // group_honors is keyed by each group's id, not by its position in groups.
            if (selected_list == HonorManager.group_honors[HonorManager.groups[k_i].id])
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[2], offset_x, offset_y), guiRes.images[2]);
            }
            else
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[16], offset_x, offset_y), guiRes.images[16]);

                if (GUI.Button(OffsetRect(guiRes.rects[2], offset_x, offset_y), "", GUIStyle.none))
                {
                    selected_list = HonorManager.group_honors[HonorManager.groups[k_i].id];
                    selected_list.Sort(SortTestObj2Compare);
                }
            }
            MyGUI.Label(OffsetRect(guiRes.rects[16], offset_x, offset_y), HonorManager.groups[k_i].name, CommonText.str24middleStyles[10]);
            offset_x += guiRes.rects[33].width;
        }

        //右侧ScrollView
        if (selected_list == null)
        {
            //默认首次加载为全部
            selected_list = HonorManager.honors;
            // On the first draw the list is only assigned and sorted; rows appear from the next
            // call onward.
            selected_list.Sort(SortTestObj2Compare);
        }
        else
        {
            // Row rects are window-relative, so the area's origin is subtracted and CurrSlidePos
            // is added as the scroll shift. For example, with rects[23].y = 100, rects[17].y = 110
            // and CurrSlidePos 0, the first row lands at y = 10 inside the group.
            offset_x = -guiRes.rects[23].x;
            offset_y = honors_slide.CurrSlidePos - guiRes.rects[23].y;
            
            GUI.BeginGroup(guiRes.rects[23]);

            for (int k_i = 0; k_i < selected_list.Count; k_i++)
            {
                // A press on a row selects it only when honors_slide.IsClick is also true.
                if (GUI.Button(OffsetRect(guiRes.rects[17], offset_x, offset_y), "", GUIStyle.none) &&
                    honors_slide.IsClick)
                {
                    selected_honor = selected_list[k_i];
                }

                GUI.DrawTexture(OffsetRect(guiRes.rects[17], offset_x, offset_y), guiRes.images[17]);

                //活动性称号，过期的显示icon 灰色
                if ((selected_list[k_i].locked == true) ||
                    (selected_list[k_i].left_time != -1 && selected_list[k_i].ValidTime < 0))
                {
                        // A UnityEngine.Object converts to false when null or destroyed. Without
                        // an icon the name is drawn instead, in style 9 here and style 4 for
                        // usable honors.
                        if (selected_list[k_i].icon)
                        {
                            Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[9], offset_x, offset_y), selected_list[k_i].icon);
                        }
                        else
                        {
                            MyGUI.Label(OffsetRect(guiRes.rects[68], offset_x, offset_y), selected_list[k_i].name, CommonText.str24middleStyles[9]);
                        }
                }
                else
                {
                        if (selected_list[k_i].icon)
                        {
                            GUI.DrawTexture(OffsetRect(guiRes.rects[9], offset_x, offset_y), selected_list[k_i].icon);
                        }
                        else
                        {
                            MyGUI.Label(OffsetRect(guiRes.rects[68], offset_x, offset_y), selected_list[k_i].name, CommonText.str24middleStyles[4]);
                        }
                }

                // The selection frame compares references with selected_honor.
                if (selected_honor == selected_list[k_i])
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[29], offset_x, offset_y), guiRes.images[29]);
                }

                // Rows are spaced by rects[35].height, and MaxLength below uses the same height;
                // for example, 12 honors with 60 px rows give 720 of scrollable length.
                offset_y += guiRes.rects[35].height;
            }

            honors_slide.MaxLength = guiRes.rects[35].height * selected_list.Count;
            
            GUI.EndGroup();
        }

        //右下方详细信息
        if (selected_honor != null)
        {
            //称号名字
            offset_x = 0f;
            offset_y = 0f;
            MyGUI.Label(OffsetRect(guiRes.rects[42], offset_x, offset_y), selected_honor.name, CommonText.str26middleStyles[4]);

            //测序属性
            offset_x = -guiRes.rects[34].x;
            // offset_y starts at 0, is shifted by the detail scroller's position, and then grows
            // with each block drawn. offset_height grows by the same amounts without the shift, so
            // it ends as the content height.
            offset_y += selected_attris_slide.CurrSlidePos - guiRes.rects[34].y;

            GUI.BeginGroup(guiRes.rects[34]);

            float offset_height = 0;
            for (int k_i = 0; k_i < selected_honor.attris.Count; k_i++)
            {
                string text = EnumManager.GetAttrString((EnumManager.EnumAttrType)selected_honor.attris[k_i].type, selected_honor.attris[k_i].value);

                GUI.Label(OffsetRect(guiRes.rects[21], offset_x, offset_y), text, CommonText.str20leftStyles[4]);
                offset_height += guiRes.rects[21].height;
                offset_y += guiRes.rects[21].height;
            }

            // A 20 px gap separates the attributes from the effects, and another separates the
            // effects from the reward text.
            offset_height += 20;
            offset_y += 20;

            //显示的文字
            for (int k_i = 0; k_i < selected_honor.effects.Count; k_i++)
            {
                // Each effect is measured with CalcHeight at the width of rects[41], so wrapped
                // text pushes later lines down; for example, effects of 22, 44 and 22 px add 88.
                float height = CommonText.str22upperleftStyles[10].CalcHeight(new GUIContent(selected_honor.effects[k_i]), guiRes.rects[41].width);
                GUI.Label(new Rect(guiRes.rects[41].x + offset_x, guiRes.rects[41].y + offset_y, guiRes.rects[41].width, height),selected_honor.effects[k_i], CommonText.str22upperleftStyles[10]);
                offset_height += height;
                offset_y += height;
            }
            offset_height += 20;
            offset_y += 20;

            //激活奖励
            offset_height += CommonText.str22upperleftStyles[9].CalcHeight(new GUIContent(selected_honor.adron), guiRes.rects[30].width);
            // The height of the adron text is added to offset_height, but offset_y is not
            // advanced, since nothing follows it in the group.
            GUI.Label(OffsetRect(guiRes.rects[30], offset_x, offset_y), selected_honor.adron, CommonText.str22upperleftStyles[9]);
            
            //设置ScrollView里容器大小
            selected_attris_slide.MaxLength = offset_height;

            GUI.EndGroup();

            //右下方下方信息
            GUI.Label(guiRes.rects[77], "获得途径:", CommonText.str22leftStyles[10]);
            GUI.Label(guiRes.rects[4], selected_honor.desc, CommonText.str20upperleftStyles[9]);

            GUI.Label(guiRes.rects[25], "时  效:", CommonText.str22leftStyles[10]);
            // left_time of -1 marks a permanent honor; otherwise a positive ValidTime is formatted
            // with Utils.TimeFormateToSMHDSimple, and zero or below is shown as expired.
            if (selected_honor.left_time == -1)//永久
            {
                GUI.Label(guiRes.rects[27], "永久", CommonText.str20leftStyles[2]);
            }
            else if (selected_honor.ValidTime > 0)
            {
                GUI.Label(guiRes.rects[27], Utils.TimeFormateToSMHDSimple((int)selected_honor.ValidTime), CommonText.str20leftStyles[4]);
            }
            else
            {
                GUI.Label(guiRes.rects[27], "已过期", CommonText.str20leftStyles[7]);
            }

            //是否解锁
            if (selected_honor.locked == true)
            {
                GUI.Label(guiRes.rects[7], "尚未获取", CommonText.str20leftStyles[7]);
            }

            //激活
            if (selected_honor == HonorManager.activated_honor)
            {
                //卸下
                if (MyGUI.Button(guiRes.rects[8], "卸下", CommonStyle.buttonStyle))
                {
                    // The third argument of ActiveHonor is 0 for the 卸下 (remove) button and 1 for
                    // 激活 (activate); locked honors get a gray label instead of a button.
                    HonorManager.ActiveHonor(true, selected_honor.id, 0);
                }
            }
            else if (selected_honor.locked == true)//该称号未解锁
            {
                MyGUI.Label(guiRes.rects[8], "激活", CommonStyle.buttonGrayStyle);
            }
            else
            {
                //激活
                if (MyGUI.Button(guiRes.rects[8], "激活", CommonStyle.buttonStyle))
                {
                    HonorManager.ActiveHonor(true, selected_honor.id, 1);
                }
            }

        }
        else if (HonorManager.activated_honor != null)
        {
            // With nothing selected, the activated honor is preferred, then the list's first
            // honor. selected_list is non-null here, because it was assigned above when it was
            // null.
            selected_honor = HonorManager.activated_honor;
        }
        else if (selected_list.Count > 0)
        {
            selected_honor = selected_list[0];
        }
    }

    /// <summary>
    /// Puts unlocked honors before locked ones, since false compares below true, then sorts by
    /// ascending id; for example, (id 3, unlocked), (id 1, locked), (id 2, unlocked) sorts to 2, 3,
    /// 1.
    /// </summary>
    static int SortTestObj2Compare(Honor m1, Honor m2)
    {
        int ret = m1.locked.CompareTo(m2.locked);
        if (ret != 0)
        {
            return ret;
        }
        else
        {
            return m1.id.CompareTo(m2.id);
        }
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's rect stays unchanged.
    /// </summary>
    Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    public int CurrentClickButton()
    {
        return -1;
    }


    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return this.guiData;
    }

    /// <summary>
    /// Records the event type on guiManager even when unfocused, but closes for event 0 only while
    /// focused.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        if (guiData.isFocus == false)
        {
            return;
        }

        switch (eventType)
        {
            case 0:
                Control.guiManager.CloseGUI(this);
                break;
            default:
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        // The chained assignment sets guiData.isFocus and the list scroller's Enable together, and
        // the detail scroller follows the same flag.
        honors_slide.Enable = this.guiData.isFocus = ok;
        selected_attris_slide.Enable = ok;
    }

    /** 设置选中称号 */
    public void SetSelect(Honor honor)
    {
        // Scrolls by the honor's index in HonorManager.honors, whichever tab is open; for example,
        // index 4 with a rects[9] height of 50 slides to -200. If the honor is not in that list,
        // the scroll position stays as it is.
        this.selected_honor = honor;

        //让称号列表滚动到到当前称号
        int index = HonorManager.honors.FindIndex(
            delegate(Honor item){
                return item == honor;
            });

        if (index != -1)
        {
            honors_slide.SlideTo(-index * guiRes.rects[9].height);
        }
    }
    #endregion
}
