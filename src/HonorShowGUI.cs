/*
 * Lets the player choose which owned honors are displayed. Tabs fill selected_list with unlocked
 * honors, either all of them or one group's. A scrolling list toggles each honor in or out of the
 * static honor_slots layout, and a preview draws every slot. Each slot has two halves: exclusive
 * honors go only into a fully empty slot, while joinable honors share a slot and their names are
 * concatenated. Draw compares honor_slots with HonorManager.honor_slots to enable the save button,
 * which sends the layout through HonorManager.SaveToShow. Init must run first to build guiRes and
 * the scroller.
 */
using System.Collections.Generic;
using UnityEngine;

/** 称号展示系统界面 */
public class HonorShowGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData guiData;
    private Slide honors_slide;

    /// <summary>
    /// Built with FindAll, so it is a new list holding only unlocked honors; it is rebuilt only
    /// when a tab is clicked or while it is null.
    /// </summary>
    private List<Honor> selected_list;
    /// <summary>
    /// 0 means the all-honors tab and k + 1 means groups[k]; it starts at 0, matching the initial
    /// all-honors list.
    /// </summary>
    private int selected_group;

    /// <summary>
    /// The slot layout being edited, with each slot's two halves in honors[0] and honors[1]. Draw
    /// compares it index by index with HonorManager.honor_slots, which therefore needs at least as
    /// many entries.
    /// </summary>
    public static List<HonorSlot> honor_slots = new List<HonorSlot>();//最新数据

    #region IGUI
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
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

    public void Init()
    {
        guiRes = new GUIResource("HonorShowGUI", true);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_HonorShowGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // The scroller's area is rects[10] moved by the window origin into screen coordinates; it
        // is the same area the list group uses.
        honors_slide = new Slide(OffsetRect(guiRes.rects[10], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000);
    }

    public void Open()
    {
        // Unlike HonorGUI.Open, this does not call HonorManager.Init; it only shows the window.
        this.guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;
        // Releases guiRes and every honor in HonorManager.honors, not only those in the current
        // tab.
        guiRes.Free();

        for (int k_i = 0; k_i < HonorManager.honors.Count; k_i++)
        {
            HonorManager.honors[k_i].Free();
        }
    }

    public void Action()
    {
        // While focused, a left click outside the window closes it directly through guiManager;
        // otherwise the scroller gets its update.
        if (this.guiData != null && this.guiData.isFocus)
        {
            //窗口失去焦点,关闭窗口
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Vector2 screenpos = Control.inputManager.ScaledScreenMousePosition;
                Rect windowsize = new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height);
                if (windowsize.Contains(screenpos) == false)
                {
                    Control.guiManager.CloseGUI(this);
                    return;
                }
            }

            honors_slide.Update();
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
    /// Draws the window in immediate mode and handles tab, row and save clicks in the same pass.
    /// The tab row comes first, so a tab click updates selected_list before the list below reads
    /// it.
    /// </summary>
    void WindwoFunc(int id)
    {
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[49], guiRes.images[49]);

        MyGUI.Label(guiRes.rects[65], "称号显示", CommonText.str30middleStyles[0]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15]);

        //空栏
        Graphics.DrawTextureWithPixBorder(guiRes.rects[28], guiRes.images[28]);

        //过滤器
        Graphics.DrawTextureWithPixBorder(guiRes.rects[6], guiRes.images[6]);
        MyGUI.Label(guiRes.rects[19], "拥有称号", CommonText.str26middleStyles[0]);

        //显示预览
        Graphics.DrawTextureWithPixBorder(guiRes.rects[14], guiRes.images[6]);
        MyGUI.Label(guiRes.rects[16], "显示预览", CommonText.str26middleStyles[12]);
        
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);//图片说明背景

        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);//中间背景

        //称号分类

        //左侧选项标签
        float offset_x = 0;
        float offset_y = 0;

        //全部
        if (selected_group == 0)
        {
            // Tabs are marked selected by selected_group rather than by list identity, because
            // selected_list is a new filtered list.
            GUI.DrawTexture(OffsetRect(guiRes.rects[5], offset_x, offset_y), guiRes.images[5]);
        }
        else
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[7], offset_x, offset_y), guiRes.images[7]);

            if (GUI.Button(OffsetRect(guiRes.rects[5], offset_x, offset_y), "", GUIStyle.none))
            {
				Control.audioManager.PlaySound("yx_ui_dianji");
                //筛选出解锁的称号
                selected_list = HonorManager.honors.FindAll(
                    delegate(Honor item)
                    {
                        return !item.locked;
                    });

                selected_group = 0;
            }
        }
        MyGUI.Label(OffsetRect(guiRes.rects[7], offset_x, offset_y), "所有分类", CommonText.str24middleStyles[10]);
        // Each following tab is placed one rects[33] width further right.
        offset_x += guiRes.rects[33].width;

        for (int k_i = 0; k_i < HonorManager.groups.Count; k_i++)
        {
            if (selected_group == k_i + 1)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[5], offset_x, offset_y), guiRes.images[5]);
            }
            else
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[7], offset_x, offset_y), guiRes.images[7]);

                if (GUI.Button(OffsetRect(guiRes.rects[5], offset_x, offset_y), "", GUIStyle.none))
                {
					Control.audioManager.PlaySound("yx_ui_dianji");
                    //筛选出解锁的称号
                    selected_list = HonorManager.group_honors[HonorManager.groups[k_i].id].FindAll(
                        delegate(Honor item)
                        {
                            return !item.locked;
                        });

                    // The group's list is looked up in group_honors by group id, while
                    // selected_group stores the tab position.
                    selected_group = k_i + 1;
                }
            }
            MyGUI.Label(OffsetRect(guiRes.rects[7], offset_x, offset_y), HonorManager.groups[k_i].name, CommonText.str24middleStyles[10]);
            offset_x += guiRes.rects[33].width;
        }

        //右侧ScrollView
        if (selected_list == null)
        {
            //默认首次加载为全部并筛选出解锁的称号
            selected_list = HonorManager.honors.FindAll(
                    delegate(Honor item)
                    {
                        return !item.locked;
                    });
        }
        else if (selected_list.Count > 0)
        {
            // Only this branch draws rows, so the first call just builds the list, and an empty
            // list shows a message instead. Row rects are window-relative, so the area origin is
            // subtracted and CurrSlidePos is added as the scroll shift.
            offset_x = -guiRes.rects[10].x;
            offset_y = honors_slide.CurrSlidePos - guiRes.rects[10].y;

            GUI.BeginGroup(guiRes.rects[10]);

            for (int k_i = 0; k_i < selected_list.Count; k_i++)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[11], offset_x, offset_y), guiRes.images[11]);

                //称号解锁
                HonorSlot honor_slot = honor_slots.Find(
                    delegate(HonorSlot item){
                        // The slot holding this honor in either half, or null. It is looked up
                        // before the click is handled, so the frame drawn below reflects the state
                        // before this click.
                        return item.honors[0] == selected_list[k_i] || item.honors[1] == selected_list[k_i];
                    });

                if (GUI.Button(OffsetRect(guiRes.rects[11], offset_x, offset_y), "", GUIStyle.none) &&
                    honors_slide.IsClick)
                {
					Control.audioManager.PlaySound("yx_ui_dianji");
                    //未选中
                    if (honor_slot == null)
                    {
                        //点击方式
                        //放到第一个空的槽里
                        if (selected_list[k_i].type == EHonorType.Exclusive)
                        {
                            // An exclusive honor goes into honors[0] of the first slot with both
                            // halves empty; if there is none, a two-second red tip says there are
                            // not enough empty slots.
                            HonorSlot empty_slot = honor_slots.Find(
                                delegate(HonorSlot item)
                                {
                                    return item.honors[0] == null && item.honors[1] == null;
                                });

                            if (empty_slot == null)
                            {
                                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "空槽不足,无法放置", Color.red, false));
                            }
                            else
                            {
                                empty_slot.honors[0] = selected_list[k_i];
                            }
                        }
                        else//可拼接的称号
                        {
                            // A joinable honor is refused with a tip whenever any slot already has
                            // both halves filled.
                            HonorSlot full_slot = honor_slots.Find(
                                delegate(HonorSlot item)
                                {
                                    return item.honors[0] != null && item.honors[1] != null;
                                });

                            HonorSlot target_slot = null;
                            if (full_slot == null)
                            {
                                // The first choice is the first slot that already holds a joinable
                                // honor in either half, so a new joinable honor goes next to an
                                // existing one.
                                target_slot = honor_slots.Find(
                                    delegate(HonorSlot item)
                                    {
                                        return (item.honors[0] != null && item.honors[0].type != EHonorType.Exclusive) ||
                                            (item.honors[1] != null && item.honors[1].type != EHonorType.Exclusive);
                                    });

                                //查找有可以存放可拼接的称号的slot
                                //分别优先查找空槽和具有Exclusive类型的称号的slot
                                for (int k_j = 0; target_slot == null && k_j < honor_slots.Count; k_j++)
                                {
                                    // Otherwise the loop takes the earliest slot, by index, that
                                    // is fully empty or has one empty half beside an exclusive
                                    // honor; slot order decides, not the order of the three tests.
                                    // For example, slots [exclusive, empty] then [empty, empty]
                                    // give the first slot, and the honor goes into its honors[1].
                                    if (honor_slots[k_j].honors[0] == null && honor_slots[k_j].honors[1] == null)
                                    {
                                        target_slot = honor_slots[k_j];
                                        break;
                                    }
                                    else if (honor_slots[k_j].honors[0] == null && 
                                        honor_slots[k_j].honors[1] != null &&
                                        honor_slots[k_j].honors[1].type == EHonorType.Exclusive)
                                    {
                                        target_slot = honor_slots[k_j];
                                        break;
                                    }
                                    else if (honor_slots[k_j].honors[1] == null &&
                                        honor_slots[k_j].honors[0] != null &&
                                        honor_slots[k_j].honors[0].type == EHonorType.Exclusive)
                                    {
                                        target_slot = honor_slots[k_j];
                                        break;
                                    }
                                }

                                // The honor fills honors[0] if it is free, else honors[1]; if no
                                // slot was found, the same not-enough-slots tip is shown.
                                if (target_slot == null)
                                {
                                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "空槽不足,无法放置", Color.red, false));
                                }
                                else if (target_slot.honors[0] == null)
                                {
                                    target_slot.honors[0] = selected_list[k_i];
                                }
                                else if (target_slot.honors[1] == null)
                                {
                                    target_slot.honors[1] = selected_list[k_i];
                                }
                            }
                            else
                            {
                                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "可拼接的称号只能放置在一个空槽内", Color.red, false));
                            }
                        }
                    }
                    else//选中
                    {
                        // Clicking an honor that is already placed removes it from the half that
                        // holds it and leaves the other half as it is.
                        if (honor_slot.honors[0] == selected_list[k_i])
                        {
                            honor_slot.honors[0] = null;
                        }
                        else if (honor_slot.honors[1] == selected_list[k_i])
                        {
                            honor_slot.honors[1] = null;
                        }
                    }
                }

                // The placed marker uses honor_slot as it was looked up before this frame's click.
                if (honor_slot != null)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[36], offset_x, offset_y), guiRes.images[36]);
                }

                //称号图标
                if (selected_list[k_i].icon)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[29], offset_x, offset_y), selected_list[k_i].icon);
                }
                else
                {
                    MyGUI.Label(OffsetRect(guiRes.rects[69], offset_x, offset_y), selected_list[k_i].name, CommonText.str24middleStyles[4]);
                }


                // Rows are spaced by rects[9].height, and MaxLength uses the same height; for
                // example, 8 honors at 70 px give 560 of content.
                offset_y += guiRes.rects[9].height;
            }

            honors_slide.MaxLength = guiRes.rects[9].height * selected_list.Count;

            GUI.EndGroup();
        }
        else
        {
            GUI.Label(guiRes.rects[10], "尚未拥有此类型称号", CommonText.str24middleStyles[10]);
        }

        //右下方显示预览

        //检查是否保存修改
        bool can_save = false;
        // Preview rows restart at the top of rects[4], one row per slot, stepping by
        // rects[13].height.
        offset_y = 0f;

        for (int k_i = 0; k_i < honor_slots.Count; k_i++)
        {
            // Any half that differs by reference from the saved layout at the same index enables
            // saving.
            if (honor_slots[k_i].honors[0] != HonorManager.honor_slots[k_i].honors[0]
                ||honor_slots[k_i].honors[1] != HonorManager.honor_slots[k_i].honors[1])
            {
                can_save = true;
            }

            // Exclusive honors draw their icon or name directly at rects[4]. Joinable names are
            // concatenated in half order, so honors[0] named A and honors[1] named B show as AB,
            // and that text is drawn afterwards in the same rect.
            string name = "";
            if (honor_slots[k_i].honors[0] != null)
            {
                if (honor_slots[k_i].honors[0].type == EHonorType.Exclusive)
                {
                    if (honor_slots[k_i].honors[0].icon)
                    {
                        GUI.DrawTexture(OffsetRect(guiRes.rects[4], 0, offset_y), honor_slots[k_i].honors[0].icon);
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(guiRes.rects[4], 0, offset_y), honor_slots[k_i].honors[0].name, CommonText.str26middleStyles[4]);
                    }
                }
                else
                {
                    name = honor_slots[k_i].honors[0].name;
                }
            }

            if (honor_slots[k_i].honors[1] != null)
            {
                if (honor_slots[k_i].honors[1].type == EHonorType.Exclusive)
                {
                    if (honor_slots[k_i].honors[1].icon)
                    {
                        GUI.DrawTexture(OffsetRect(guiRes.rects[4], 0, offset_y), honor_slots[k_i].honors[1].icon);
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(guiRes.rects[4], 0, offset_y), honor_slots[k_i].honors[1].name, CommonText.str26middleStyles[4]);
                    }
                }
                else
                {
                    name += honor_slots[k_i].honors[1].name;
                }
            }

            // This label is drawn for every slot, even when name is empty.
            MyGUI.Label(OffsetRect(guiRes.rects[4], 0, offset_y), name, CommonText.str26middleStyles[4]);

            offset_y += guiRes.rects[13].height;
        }

        // The save button works only when a change exists; otherwise a gray label with the same
        // text takes its place.
        if (can_save)
        {
            if (MyGUI.Button(guiRes.rects[8], "保存", CommonStyle.buttonStyle))
            {
				Control.audioManager.PlaySound("yx_ui_dianji");
                // Sends the whole edited layout as an array. honor_slots is not changed here, so
                // the button stays enabled until HonorManager.honor_slots matches it.
                HonorManager.SaveToShow(true, honor_slots.ToArray());
            }
        }
        else
        {
            MyGUI.Label(guiRes.rects[8], "保存", CommonStyle.buttonGrayStyle);
        }

        //显示说明
        if (GUI.Button(guiRes.rects[3], "", GUIStyle.none))
        {
			// Clicking the area over rects[3], the picture-caption background, opens an ExplainGUI
			// with the display rules and a title.
			Control.audioManager.PlaySound("yx_ui_dianji");
            Control.guiManager.OpenGUI(new ExplainGUI(
                            "1.最多只有5个空槽供您设置显示的称号\n                                                        " +
                            "2.绝大部分文字型称号可以拼接显示，但只有其中一个空槽可放置此类称号\n                                                        " +
                            "3.您可以通过点击顺序来调节称号显示的上下位置\n                                                        " +
                            "4.拼接型称号也可以通过点击顺序来调节前后位置", "称号说明"));
        }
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
    /// Handles no events; closing is done directly in Action instead.
    /// </summary>
    public void GUIEvent(int eventType)
    {
    }

    public void SetFoucs(bool ok)
    {
        // Sets guiData.isFocus and the scroller's Enable to the same value in one chained
        // assignment.
        honors_slide.Enable = this.guiData.isFocus = ok;
    }
    #endregion
}
