/*
 * Runs a magic-weapon window with tabs chosen through selected_tag. The Baptize tab shows the
 * equip slots, the selected weapon's model, and its attributes with lock toggles. The Feed tab
 * lists every weapon with its pieces, feed controls and equip controls, and the Skill value draws
 * nothing. Init must run first, because it builds the two GUIResource layouts, the GuiData window
 * rectangle, the main ModelView and both Slides. Open refreshes package and MagicWeaponManager
 * data, Action scrolls the active list and keeps the main model matched to selected_slot, and Draw
 * renders the current tab. Player actions go to MagicWeaponManager, sometimes through dialogs
 * built from the nested event classes, and Close frees what was loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Debug = Debuger;

public class MagicWeaponGUI : IGUI
{
    #region 属性
    /// <summary>
    /// Layout for the window frame and the Baptize tab. Its rects are in window coordinates, and
    /// its ox/oy origin decides where the window is placed on screen.
    /// </summary>
    private GUIResource guiRes;
    private GuiData guiData;

    /// <summary>
    /// Renders the weapon held in selected_slot. showing_weapon records whose model the view
    /// currently holds, so Action can tell when to unload it or swap it.
    /// </summary>
    private ModelView main_model_view;
    private MagicWeapon showing_weapon = null;

    private MagicWeaponGUITag selected_tag=MagicWeaponGUITag.Baptize;
    /// <summary>
    /// GUI.SelectionGrid returns an index that is cast straight back to MagicWeaponGUITag, so these
    /// labels must stay in the order of the enum's integer values.
    /// </summary>
    private readonly string[] tag_names = new string[] { "技\n能", "培\n养", "血\n炼" };

    private Slide slide;

    /// <summary>
    /// Slot picked in the Baptize tab. When it is null, DrawBaptize fills it with the first
    /// occupied unlocked slot, and Action watches it to decide which model to load.
    /// </summary>
    private MagicWeaponSlot selected_slot=null;

    private GUIStyle lock_toggle_style;

    /// <summary>
    /// Slot ids of the attributes whose lock toggle is on. It is cleared and refilled on every
    /// DrawBaptize pass, and its count selects the baptize requirement.
    /// </summary>
    private List<byte> locked_attis = new List<byte>();
    #endregion
    #region 培养属性
    private GUIResource feedGuiRes;
    /// <summary>
    /// Holds one ModelView per weapon in the Feed list. DrawFeed creates each entry the first time
    /// it draws that weapon, and Close tears all of them down.
    /// </summary>
    private Dictionary<MagicWeapon, ModelView> model_views = new Dictionary<MagicWeapon, ModelView>();
    private Slide feed_slide;
    /// <summary>
    /// Piece labels, indexed by a piece's position j in weapon.pieces.
    /// </summary>
    private string[] eight_pieces_slot = new string[] { "乾", "巽", "坎", "艮", "坤", "震", "离", "兑" };
    #endregion
    
    #region 构造函数
    /// <summary>
    /// Only stores the starting tab. Layouts, views and slides are created later in Init.
    /// </summary>
    public MagicWeaponGUI(MagicWeaponGUITag selected_tag=MagicWeaponGUITag.Baptize)
    {
        this.selected_tag = selected_tag;
    }
    #endregion
    
    #region 方法
    public void SetGUIResourceList()
    {
        // Registers both layouts with the manager, not just the layout of the tab that is showing.
        Control.guiManager.guiResources.Add(guiRes);
        Control.guiManager.guiResources.Add(feedGuiRes);
    }

    public void Init()
    {
        // The Feed layout is loaded here, but below it is placed using the main window's x and y,
        // so both tabs share one window origin.
        guiRes = new GUIResource("MagicWeaponBaptizeGUI", true, -1, -1);
        feedGuiRes = new GUIResource("MagicWeaponFeedGUI",true,-1,-1);
      
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_MagicWeaponGUI;
        // The window rectangle is taken from the main layout's origin and size.
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // The layout rect is local to the window group, so it is shifted by the window origin to
        // get the model view's screen rectangle.
        main_model_view = new ModelView(OffsetRect(guiRes.rects[20], guiData.x, guiData.y), null, -1f, ViewMode.RenderBufferMode, 2f,512, 512);

        // GUIStyle's copy constructor is used so that changing the font size does not alter the
        // shared buttonStyle7.
        lock_toggle_style = new GUIStyle(CommonStyle.buttonStyle7);
        lock_toggle_style.fontSize = 16;
        slide = new Slide(OffsetRect(guiRes.rects[87], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);

        // The Feed list's slide uses the Feed layout rect, offset by the main window origin rather
        // than the Feed layout's own.
        feed_slide = new Slide(OffsetRect(feedGuiRes.rects[1], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
    }
    
    public void Open()
    {
        // Package data is rebuilt only when it is missing or flagged stale. Both tabs read prop
        // counts from packageManager on every draw.
        if (PackageManager.PackageProps == null || PackageManager.isNeedUpdatePackage)
        {
            Control.packageManager.InitPackageData(true, 1);
        }
        // Manager data is refreshed before isShow is set, so the first drawn frame already sees
        // current weapons and piece states.
        MagicWeaponManager.Init(true);
        MagicWeaponManager.CheckPieceCanFeed();

        guiData.isShow = true;
    }

    public void Close()
    {
        // Frees every weapon and each of its pieces, then every baptize requirement, before
        // releasing the two layouts.
        for (int i = 0; i < MagicWeaponManager.magic_weapons.Count; i++)
        {
            for (int j = 0; j < MagicWeaponManager.magic_weapons[i].pieces.Count; j++)
            {
                MagicWeaponManager.magic_weapons[i].pieces[j].Free();
            }
            MagicWeaponManager.magic_weapons[i].Free();
        }
        for (int i = 0; i < MagicWeaponManager.baptize_requires.Count; i++)
        {
            MagicWeaponManager.baptize_requires[i].Free();
        }

        guiData.isShow = false;
        feedGuiRes.Free();
        guiRes.Free();

        // The main model is destroyed and its file unloaded only if one is showing. Resetting
        // showing_weapon makes a later Action load the model again from scratch.
        if (showing_weapon != null)
        {
            UnityEngine.Object.DestroyImmediate(main_model_view.SetModel(null));
            AssetManager.Instance.UnLoadAsset(showing_weapon.model_file,false);
            showing_weapon = null;
        }
        main_model_view.Free();

        // Each cached Feed view gets the same teardown: its instantiated model is destroyed, the
        // view is freed, and the weapon's model file is unloaded.
        foreach (var key in model_views.Keys)
        {
            UnityEngine.Object.DestroyImmediate(model_views[key].SetModel(null));
            model_views[key].Free();
            AssetManager.Instance.UnLoadAsset(key.model_file,false);
        }

    }
    
    public void Action()
    {
        // Nothing updates unless the window is both shown and focused.
        if (guiData.isFocus == false || guiData.isShow == false)
        {
            return;
        }

        // Only the visible tab's slide is advanced, so scroll input affects just that list.
        switch (selected_tag)
        {
            case MagicWeaponGUITag.Skill:break;
            case MagicWeaponGUITag.Feed:
                {
                    feed_slide.Update();
                    break;
                }
            case MagicWeaponGUITag.Baptize:
                {
                    slide.Update();
                    break;
                }
        }

        // Keeps showing_weapon in step with selected_slot. If nothing is shown and a filled slot
        // is selected, the model is loaded. If the slot is cleared or emptied, the model is
        // unloaded. If a different weapon is selected, the old model is swapped for the new one.
        if (showing_weapon == null)
        {
            if (selected_slot != null && selected_slot.magic_weapon_id != -1)
            {
                // If the id is not in magic_weapons, the method returns before
                // main_model_view.Update. The same lookup is then tried again next frame.
                showing_weapon = MagicWeaponManager.magic_weapons.Find((item) => { return item.id == selected_slot.magic_weapon_id; });
                if (showing_weapon == null)
                {
                    return;
                }
                AssetManager.Instance.LoadAsset(new ModelLoadReq(showing_weapon, main_model_view), Resource.S_DIR + "a/");
            }
        }
        else
        {
            // Handles a slot that became null or empty by destroying the instantiated model and
            // unloading its file.
            if (selected_slot == null||selected_slot.magic_weapon_id==-1)
            {
				UnityEngine.Object.DestroyImmediate(main_model_view.SetModel(null));
                AssetManager.Instance.UnLoadAsset(showing_weapon.model_file,false);
                showing_weapon = null;
            }
            // The branch above leaves this condition false whenever it fires, so showing_weapon.id
            // is read here only while a weapon is still shown.
            if (selected_slot != null && selected_slot.magic_weapon_id != -1 && selected_slot.magic_weapon_id != showing_weapon.id)
            {
				UnityEngine.Object.DestroyImmediate(main_model_view.SetModel(null));
                AssetManager.Instance.UnLoadAsset(showing_weapon.model_file,false);
                showing_weapon = null;
                showing_weapon = MagicWeaponManager.magic_weapons.Find((item) => { return item.id == selected_slot.magic_weapon_id; });
                if (showing_weapon == null)
                {
                    return;
                }
                AssetManager.Instance.LoadAsset(new ModelLoadReq(showing_weapon, main_model_view), Resource.S_DIR + "a/");
            }
        }
        main_model_view.Update();
    }
    
    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            // The group makes every layout rect window-local, which is why drawing code uses
            // guiRes.rects directly.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    void WindowFunc(int id)
    {
        GUI.DrawTexture(guiRes.rects[32], guiRes.images[32]);
        // The return button goes through GUIEvent(0), which closes the window only while it has
        // focus.
        if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(0);
        }

        GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);
        GUI.Label(guiRes.rects[65], "法宝", CommonText.str22middleStyles[10]);

        // The tab is re-read on every pass, so a click switches the drawn content in the same
        // frame.
        selected_tag = (MagicWeaponGUITag)GUI.SelectionGrid(guiRes.rects[39], (int)selected_tag, tag_names, 1, CommonStyle.buttonStyle3);
        switch (selected_tag)
        {
            case MagicWeaponGUITag.Skill:break;
            case MagicWeaponGUITag.Feed:
                {
                    DrawFeed();break;
                }
            case MagicWeaponGUITag.Baptize:
                {
                    DrawBaptize();break;
                }
        }
    }
    #region 血炼
    /// <summary>
    /// Draws the slot row, the selected weapon's details, the scrollable attribute list with lock
    /// toggles, the requirement and baptize controls, and the help button.
    /// </summary>
    private void DrawBaptize()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[14],guiRes.images[14],10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15],guiRes.images[15],10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[12],guiRes.images[12],10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[13],guiRes.images[12],10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[2],guiRes.images[2],10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[17], guiRes.images[2], 10);
        GUI.Label(guiRes.rects[85],"法宝血炼",CommonText.str26middleStyles[10]);
        GUI.DrawTexture(guiRes.rects[43], guiRes.images[43]);
        GUI.DrawTexture(guiRes.rects[44], guiRes.images[43]);

        // count tallies occupied unlocked slots and controls the empty-state hint and the
        // total-attributes button. gap_x moves each slot one slot-width to the right.
        int count = 0;
        float gap_x = 0;
        //处理技能槽
        for (int i = 0; i < MagicWeaponManager.magic_weapon_slots.Count; i++)
        {
            var slot = MagicWeaponManager.magic_weapon_slots[i];

            GUI.DrawTexture(OffsetRect(guiRes.rects[6], gap_x, 0), guiRes.images[6]);

            // The lock state is recomputed on every draw from the player's level. For example,
            // unlock_lv_req 30 at level 29 gives Lock, and at level 30 it gives Unlock.
            slot.lock_flag = slot.unlock_lv_req <= PlayerManager.player.iLevel ? (byte)EnumMagicWeaponSlotLock.Unlock : (byte)EnumMagicWeaponSlotLock.Lock;

            if (slot.lock_flag == (byte)EnumMagicWeaponSlotLock.Unlock)
            {
                if (slot.magic_weapon_id != -1)
                {
                    var weapon = MagicWeaponManager.magic_weapons.Find((item) => { return item.id == slot.magic_weapon_id; });
                    GUI.DrawTexture(OffsetRect(guiRes.rects[6], gap_x, 0), weapon.icon);

                    // Auto-selects the first occupied unlocked slot when nothing is selected yet.
                    if (selected_slot == null)
                    {
                        selected_slot = slot;
                    }

                    GUI.Label(OffsetRect(guiRes.rects[91],gap_x,0), weapon.name, CommonText.str20middleStyles[10]);
                    count++;
                }
                else
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[9], gap_x, 0), guiRes.images[9]);
                    GUI.Label(OffsetRect(guiRes.rects[91],gap_x,0), "点击驾驭", CommonText.str20middleStyles[10]);
                }

                // Clicking an empty unlocked slot switches to the Feed tab so a weapon can be
                // equipped. The slot becomes selected either way.
                if (GUI.Button(OffsetRect(guiRes.rects[6],gap_x,0),string.Empty,CommonStyle.rectEmptyButtonStyle) && slot.lock_flag == (byte)EnumMagicWeaponSlotLock.Unlock)
                {
                    if (slot.magic_weapon_id == -1)
                    {
                        selected_tag = MagicWeaponGUITag.Feed;
                    }
                    selected_slot = slot;
                }
            }
            else
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[11],gap_x,0), guiRes.images[11]);
                GUI.Label(OffsetRect(guiRes.rects[91],gap_x,0), string.Format("{0}级解锁",slot.unlock_lv_req), CommonText.str20middleStyles[9]);
            }
            // The selected slot gets the button style's on-state texture drawn over it as a
            // highlight.
            if (selected_slot == slot)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[6],gap_x,0),CommonStyle.rectEmptyButtonStyle.onNormal.background);
            }
            gap_x += guiRes.rects[10].width;
        }
        // Shows the three-weapon hint only when no unlocked slot holds a weapon.
        if (count == 0)
        {
            GUI.Label(guiRes.rects[56], "可同时驾驭3个法宝", CommonText.str20middleStyles[2]);
        }

        GUI.Label(guiRes.rects[69], "法宝品阶:", CommonText.str20middleStyles[2]);
        GUI.Label(guiRes.rects[50], "技能冷却：", CommonText.str20middleStyles[2]);

        GUI.Label(guiRes.rects[79], "需求道具：", CommonText.str22leftStyles[10]);
        GUI.DrawTexture(guiRes.rects[45], guiRes.images[6]);
        //进行安全性检测，当法宝ID落到表外时，不初始化
        if (selected_slot == null || selected_slot.magic_weapon_id == -1)
        {
            // With no weapon selected, the buttons appear as gray labels. Six placeholder rows are
            // drawn at a fixed position, ignoring the slide.
            GUI.Label(guiRes.rects[4], "召唤", CommonStyle.buttonGrayStyle);
            GUI.Label(guiRes.rects[47], "卸下", CommonStyle.buttonGrayStyle);
            GUI.Label(guiRes.rects[48], "血炼", CommonStyle.buttonGrayStyle);
            GUI.Label(guiRes.rects[98], "无", CommonText.str20middleStyles[9]);
            GUI.Label(guiRes.rects[51], "无", CommonText.str20middleStyles[9]);
            GUI.Label(guiRes.rects[63], "提示：驾驭法宝后才能进行血炼", CommonText.str20leftStyles[9]);
            GUI.BeginGroup(guiRes.rects[87]);
            // Subtracting the group origin turns window-space rects into group-local ones. For
            // example, a row at y 300 inside a group starting at y 200 draws at 100.
            float gap_y = -guiRes.rects[87].y;
            gap_x = -guiRes.rects[86].x;
            for (int i = 0; i < 6; i++)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[19], gap_x, gap_y), guiRes.images[19]);
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[25],gap_x,gap_y), guiRes.images[12],10);
                GUI.Label(OffsetRect(guiRes.rects[19],gap_x,gap_y), string.Format("{0}阶激活",i+1), CommonText.str20middleStyles[10]);
                GUI.Label(OffsetRect(guiRes.rects[66],gap_x,gap_y), "未激活", CommonText.str20middleStyles[9]);
				GUI.Label(OffsetRect(guiRes.rects[31], gap_x, gap_y), string.Empty, lock_toggle_style);
                gap_y += guiRes.rects[86].height;
            }
            GUI.EndGroup();
        }
        else
        {
            // The weapon is found from the selected slot's id on every pass. It supplies the
            // level, cooldown, attributes and description shown in the rest of this branch.
            var weapon = MagicWeaponManager.magic_weapons.Find((item) => { return item.id == selected_slot.magic_weapon_id; });
            GUI.Label(guiRes.rects[98], weapon.level.ToString(), CommonText.str20middleStyles[9]);
            GUI.Label(guiRes.rects[51], weapon.skill_cd.ToString(), CommonText.str20middleStyles[9]);
            // The rendered model is drawn only once the view has a render target.
            if (main_model_view.RenderTarget) GUI.DrawTexture(guiRes.rects[20], main_model_view.RenderTarget);
            // One button toggles summoning. It sends 1 when this weapon is not the current
            // summoned one and 0 when it is, with the label changed to match.
            if (MagicWeaponManager.current_summoned_weapon != weapon.id)
            {
                if (GUI.Button(guiRes.rects[4], "召唤", CommonStyle.buttonStyle)&&guiData.isFocus)
                {
                    MagicWeaponManager.Summon(true,weapon.id, 1);
                }
            }
            else
            {
                if (GUI.Button(guiRes.rects[4], "卸下", CommonStyle.buttonStyle)&&guiData.isFocus)
                {
                    MagicWeaponManager.Summon(true,weapon.id, 0);
                }
            }
            GUI.BeginGroup(guiRes.rects[87]);
            // The slide position shifts every row, and the group clips rows that scroll outside
            // it.
            float gap_y = slide.CurrSlidePos - guiRes.rects[87].y;
            gap_x = -guiRes.rects[86].x;
            // Cleared before the loop so that only toggles that are on this frame end up in the
            // list.
            locked_attis.Clear();
            int active_atti_count = 0;
            int full_atti_count = 0;
            for (int i = 0; i < weapon.attis.Count; i++)
            {
                var atti = weapon.attis[i];
                GUI.DrawTexture(OffsetRect(guiRes.rects[19], gap_x, gap_y), guiRes.images[19]);
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[25],gap_x,gap_y), guiRes.images[12],10);
                // An attribute is active once the weapon's level reaches activate_lv_req. For
                // example, a requirement of 3 at level 2 draws the inactive row without a toggle.
                if (atti.activate_lv_req > weapon.level)
                {
                    GUI.Label(OffsetRect(guiRes.rects[19],gap_x,gap_y), string.Format("{0}阶激活",atti.activate_lv_req), CommonText.str20middleStyles[10]);
                    GUI.Label(OffsetRect(guiRes.rects[66],gap_x,gap_y), "未激活", CommonText.str20middleStyles[9]);
                }
                else
                {
                    GUI.Label(OffsetRect(guiRes.rects[19], gap_x, gap_y), string.Format("已激活", atti.activate_lv_req), CommonText.str20middleStyles[0]);
                    string str = EnumManager.GetAttrString((EnumManager.EnumAttrType)atti.type, atti.value);
                    if (atti.quality == atti.max_quality)
                    {
                        str += "(满)";
                    }
                    // The label style is indexed by the attribute's quality.
                    GUI.Label(OffsetRect(guiRes.rects[66],gap_x,gap_y), str, CommonText.str20middleStyles[atti.quality]);
                    active_atti_count++;
                    // The toggle result is written back to atti.locked, so the lock persists on
                    // the attribute object between frames.
                    atti.locked = GUI.Toggle(OffsetRect(guiRes.rects[31],gap_x,gap_y), atti.locked, "锁", lock_toggle_style);
                    if (atti.locked)
                    {
                        locked_attis.Add(atti.slot_id);
                    }
                    else
                    {
                        // Counts maxed attributes left unlocked. Only these trigger the
                        // confirmation before baptizing.
                        if (atti.quality == atti.max_quality) full_atti_count++;
                    }
                }
                gap_y += guiRes.rects[86].height;
            }
            // The scroll length equals row height times attribute count; for example, 8 rows of 60
            // gives 480.
            slide.MaxLength = guiRes.rects[86].height * weapon.attis.Count;
            slide.DrawSlideBar(guiRes.rects[87], 10, null);
            GUI.EndGroup();

            // Picks the requirement whose lock_num equals the number of locked attributes. For
            // example, 2 locks selects the entry with lock_num 2.
            var req = MagicWeaponManager.baptize_requires.Find((item) => { return item.lock_num == locked_attis.Count; });
            // Baptize is offered only when a requirement matches and at least one active attribute
            // is unlocked. For example, 3 active attributes with all 3 locked shows the
            // invalid-count message.
            if (req != null && locked_attis.Count<active_atti_count)
            {
                GUI.DrawTexture(guiRes.rects[45],CommonTexture2.PropsColorBGSquare[req.prop_quality]);
                GUI.DrawTexture(guiRes.rects[45],req.icon);
                // Clicking the requirement icon opens a props view for that prop id with the drop
                // menu.
                if (GUI.Button(guiRes.rects[45],string.Empty,CommonStyle.rectEmptyButtonStyle) && guiData.isFocus)
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, req.prop_id, -1, null, new EnumMenu[]{ EnumMenu.PropsDrop });
                }
                int prop_count = Control.packageManager.GetPropsNumByID(req.prop_id);
                GUI.Label(guiRes.rects[80],string.Format("{0}/{1}", prop_count,req.prop_count), CommonText.str20leftStyles[10]);

                if (prop_count >= req.prop_count)
                {
                    if (GUI.Button(guiRes.rects[48], "血炼", CommonStyle.buttonStyle)&&guiData.isFocus)
                    {
                        // With maxed unlocked attributes, the player must confirm first.
                        // AskBaptizeEvent gets a ToArray copy, so clearing locked_attis on later
                        // frames does not change what it sends.
                        if (full_atti_count > 0)
                        {
                            Control.guiManager.OpenGUI(new QuestionGUI(String.Format("有{0}条已满属性将被血炼，是否继续？",full_atti_count),new AskBaptizeEvent(weapon.id,locked_attis.ToArray(),req.prop_count)));
                        }
                        else
                        {
                            // Without maxed unlocked attributes, baptize is sent immediately and
                            // the prop use is recorded at once. The dialog path records it only
                            // when confirmed.
                            MagicWeaponManager.Baptize(true, weapon.id, locked_attis.ToArray());

                            Statistics.UseItem("法宝-血炼石", req.prop_count);
                        }
                    }
                }
                else
                {
                    GUI.Label(guiRes.rects[80], "血炼石不足", CommonText.str20leftStyles[10]);
                    GUI.Label(guiRes.rects[48], "血炼", CommonStyle.buttonGrayStyle);
                }
            }
            else
            {
                GUI.Label(guiRes.rects[80], "无效的锁定数量", CommonText.str20leftStyles[10]);
                GUI.Label(guiRes.rects[48], "血炼", CommonStyle.buttonGrayStyle);
            }

            // Unequips the selected weapon from its slot by passing 0 to Equip.
            if (GUI.Button(guiRes.rects[47], "卸下", CommonStyle.buttonStyle5)&&guiData.isFocus)
            {
                MagicWeaponManager.Equip(true, 0, selected_slot.slot_id, weapon.id);
            }
          
            GUI.Label(guiRes.rects[63], weapon.desc, CommonText.str20leftStyles[10]);

        }

            // The total-attributes button works only if the slot loop above counted at least one
            // equipped weapon.
            if (count > 0)
            {
                if (GUI.Button(guiRes.rects[5], "总属性", CommonStyle.buttonStyle)&&guiData.isFocus)
                {
                    Control.guiManager.OpenGUI(new MagicWeaponAttisGUI());
                }
            }
            else
            {
                GUI.Label(guiRes.rects[5], "总属性", CommonStyle.buttonGrayStyle);
            }

        // The help button opens ExplainGUI regardless of focus.
        if (GUI.Button(guiRes.rects[3],string.Empty,CommonStyle.doubtButtonStyle))
        {
            Control.guiManager.OpenGUI(new ExplainGUI("1）当前所有驾驭法宝的血炼属性会全部累加到角色身上；\n\n2）您可以从当前驾驭的法宝中召唤一个出现在主角身边；\n\n3）法宝技能的冷却时间取决于当前召唤法宝的品阶；\n\n4）您必须召唤出一个法宝，才能使用法宝技能；\n\n5）您可在法宝收集界面，提升法宝的品阶。", "说明", 1f));
        }
    }
    #endregion
    #region 进化
    /// <summary>
    /// Lists every weapon in a scrolling group. Each row shows the cached model view, a four-column
    /// grid of pieces with feed or source buttons, the rank text, the equip controls, and a
    /// feed-all or fetch-pieces button.
    /// </summary>
    private void DrawFeed()
    {
        GUIResource gui = feedGuiRes;
        Graphics.DrawTextureWithPixBorder(gui.rects[15], gui.images[15], 10);
        GUI.BeginGroup(gui.rects[1]);
        // Rows are offset by the slide position and laid out relative to the group origin,
        // following the same local-coordinate scheme as the Baptize list.
        float skid = feed_slide.CurrSlidePos;
        float gap_y = skid - gui.rects[15].y;
        float gap_x = -gui.rects[1].x;
        // The scroll length is one row height per weapon; for example, 5 weapons with rows of 300
        // give 1500.
        feed_slide.MaxLength = MagicWeaponManager.magic_weapons.Count * gui.rects[2].height;
        for (int i = 0; i < MagicWeaponManager.magic_weapons.Count; i++)
        {
            var weapon = MagicWeaponManager.magic_weapons[i];

            GUI.DrawTexture(OffsetRect(gui.rects[3],gap_x,gap_y), gui.images[3]);
            GUI.DrawTexture(OffsetRect(gui.rects[26],gap_x,gap_y), gui.images[26]);
            GUI.DrawTexture(OffsetRect(gui.rects[50],gap_x,gap_y), gui.images[26]);

            ModelView view = null;
            // A weapon's view is created once and its model load is started here. Later frames
            // reuse the view from model_views.
            if (!model_views.ContainsKey(weapon))
            {
                view = new ModelView(gui.rects[5], null, -1f, ViewMode.RenderBufferMode, 2f, 512, 512);
                AssetManager.Instance.LoadAsset(new ModelLoadReq(weapon, view),Resource.S_DIR+"a/");

                model_views.Add(weapon, view);
            }
            else
            {
                view = model_views[weapon];
            }
            GUI.DrawTexture(OffsetRect(gui.rects[5],gap_x,gap_y),view.RenderTarget);
            bool can_feed = false;
            bool all_pieces_updated = true;
            // can_feed becomes true if any owned, feedable piece is at or below the weapon's
            // level. all_pieces_updated stays true only if every piece reports max_need == -1.
            for (int j = 0; j < weapon.pieces.Count; j++)
            {
                var piece = weapon.pieces[j];
                int prop_count = Control.packageManager.GetPropsNumByID(piece.prop_id);
                // Pieces fill four columns. For example, j = 5 lands in column 1 of row 1.
                float cx = gap_x + (j % 4) * gui.rects[4].width;
                float cy = gap_y + (j / 4) * gui.rects[4].height;
                if (prop_count > 0)
                {
                    // The background color index is piece.level + 1, or piece.level once the
                    // weapon reports no further upgrade, and it is clamped to the last color. For
                    // example, level 2 gives index 3.
                    GUI.DrawTexture(OffsetRect(gui.rects[36], cx, cy), CommonTexture2.PropsColorBGSquare[Mathf.Min((byte)(weapon.upgrade_lv_req < 0 ? piece.level : piece.level + 1),CommonTexture2.PropsColorBGSquare.Length-1)]);
                    GUI.DrawTexture(OffsetRect(gui.rects[36], cx, cy), piece.icon);
                    // Only pieces with a positive max_need show a count and accept feeding.
                    if (piece.max_need > 0)
                    {
                        GUI.DrawTexture(OffsetRect(gui.rects[163], cx, cy), gui.images[163]);
                        GUI.Label(OffsetRect(gui.rects[163], cx, cy), prop_count.ToString(), CommonText.str16middleStyles[0]);
                        if (piece.level <= weapon.level)
                        {
                            can_feed = true;
                        }
                        // feed_slide.IsClick must also be true, so that scrolling the list does
                        // not also trigger the row's buttons. The number pad allows 1 up to the
                        // owned count, and the prompt shows the remainder; for example, max_need
                        // 10 with fed_count 4 shows 6.
                        if (GUI.Button(OffsetRect(gui.rects[36],cx,cy),string.Empty,CommonStyle.rectEmptyButtonStyle)&&guiData.isFocus&&feed_slide.IsClick)
                        {
                            Control.guiManager.OpenGUI(new NumberPadGUI(new FeedAskEvent(weapon.id,piece.slot,1,prop_count),String.Format("输入吞噬数量(升阶需要{0}个)",piece.max_need-piece.fed_count)));
                        }
                    }
                }
                else
                {
                    // With no copies owned, the icon is drawn grayed, and a click opens the prop's
                    // drop view instead of feeding.
                    GUI.DrawTexture(OffsetRect(gui.rects[36], cx, cy), CommonTexture2.PropsColorBGSquare[Mathf.Min((byte)(weapon.upgrade_lv_req<0?piece.level:piece.level+1),CommonTexture2.PropsColorBGSquare.Length-1)]);
                    Graphics.DrawGrayTexture(OffsetRect(gui.rects[36], cx, cy), piece.icon);
                    if (GUI.Button(OffsetRect(gui.rects[36],cx,cy),string.Empty,CommonStyle.rectEmptyButtonStyle)&&guiData.isFocus&&feed_slide.IsClick)
                    {
                        Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, piece.prop_id, -1, null, new EnumMenu[]{EnumMenu.PropsDrop});
                    }
                }
                Graphics.DrawTextureWithPixBorder(OffsetRect(gui.rects[56],cx,cy),gui.images[56],10);
                // max_need == -1 means the piece is full, so it gets a complete bar and the full
                // label. Any other value draws partial progress and clears all_pieces_updated.
                if (weapon.pieces[j].max_need == -1)
                {
                    GUI.DrawTexture(OffsetRect(gui.rects[78], cx, cy), gui.images[78]);
                    GUI.Label(OffsetRect(gui.rects[151], cx, cy), string.Format("{0}[已达阶满]", eight_pieces_slot[j]), CommonText.str16middleStyles[10]);
                }
                else
                {
                    var rect = new Rect(gui.rects[78]);
                    // The bar width scales with updata_percent. For example, 0.25 draws a
                    // quarter-width bar, and "P0" shows it as a whole percentage.
                    rect.width *= weapon.pieces[j].updata_percent;
                    GUI.DrawTexture(OffsetRect(rect, cx, cy), gui.images[78]);
                    all_pieces_updated = false;
                    GUI.Label(OffsetRect(gui.rects[151], cx, cy), string.Format("{0}[{1}阶{2}]", eight_pieces_slot[j], piece.level, piece.updata_percent.ToString("P0")), CommonText.str16middleStyles[10]);
                }
            }
            //属性描述
            GUI.Label(OffsetRect(gui.rects[145],gap_x,gap_y), weapon.name, CommonText.str24middleStyles[1]);
            GUI.Label(OffsetRect(gui.rects[146],gap_x,gap_y), weapon.desc, CommonText.str22upperleftStyles[9]);
            // A negative upgrade_lv_req shows the top-rank text. Otherwise the required level is
            // shown, wrapped in a strTextColors[7] color tag when the player's level is below it.
            if (weapon.activated)
            {
                if(weapon.upgrade_lv_req<0){
                    GUI.Label(OffsetRect(gui.rects[159],gap_x,gap_y), string.Format("法宝品阶:{0}\n\n已达最高阶", weapon.level), CommonText.str20leftStyles[10]);
                }else if(weapon.upgrade_lv_req<=PlayerManager.player.iLevel){
                    GUI.Label(OffsetRect(gui.rects[159],gap_x,gap_y),string.Format("法宝品阶:{0}\n\n升阶需求:{1}级",weapon.level,weapon.upgrade_lv_req),CommonText.str20leftStyles[10]);
                }else{
                    GUI.Label(OffsetRect(gui.rects[159],gap_x,gap_y),string.Format("法宝品阶:{0}\n\n升阶需求:<color={1}>{2}级</color>",weapon.level,CommonText.strTextColors[7],weapon.upgrade_lv_req),CommonText.str20leftStyles[10]);
                }

                //按钮
                var slot = MagicWeaponManager.magic_weapon_slots.Find((item) => {return item.magic_weapon_id == weapon.id; });

                // A weapon in no slot gets an equip button. It fills the first unlocked empty
                // slot, or opens MagicWeaponSwitchGUI when there is none.
                if (slot == null)
                {
                    if (GUI.Button(OffsetRect(gui.rects[27],gap_x,gap_y), "驾驭", CommonStyle.buttonStyle)&&guiData.isFocus&&feed_slide.IsClick)
                    {
                        // In this class lock_flag is written only by DrawBaptize, so this search
                        // uses the flags from the last time the Baptize tab was drawn.
                        var empty_slot = MagicWeaponManager.magic_weapon_slots.Find((item) => { return item.lock_flag == (byte)EnumMagicWeaponSlotLock.Unlock && item.magic_weapon_id == -1; });
                        if (empty_slot != null)
                        {
                            MagicWeaponManager.Equip(true, 1, empty_slot.slot_id, weapon.id);
                        }
                        else
                        {
                            Control.guiManager.OpenGUI(new MagicWeaponSwitchGUI(weapon));
                        }
                    }
                }
                else
                {
                    if (GUI.Button(OffsetRect(gui.rects[27],gap_x,gap_y), "卸下", CommonStyle.buttonStyle5)&&guiData.isFocus&&feed_slide.IsClick)
                    {
                        // A weapon that is already equipped gets an unequip button for the slot
                        // holding it.
                        MagicWeaponManager.Equip(true, 0, slot.slot_id, slot.magic_weapon_id);
                    }
                }
            }
            else
            {
                // Weapons that are not activated show the activation condition and a gray
                // placeholder in place of the equip button.
                if(weapon.upgrade_lv_req<=PlayerManager.player.iLevel){
                    GUI.Label(OffsetRect(gui.rects[159],gap_x,gap_y),string.Format("全部残片达到1阶方可激活法宝\n\n升阶需求:{0}级",weapon.upgrade_lv_req),CommonText.str20leftStyles[2]);
                }else{
                    GUI.Label(OffsetRect(gui.rects[159],gap_x,gap_y),string.Format("全部残片达到1阶方可激活法宝\n\n升阶需求:<color={0}>{1}级</color>",CommonText.strTextColors[7],weapon.upgrade_lv_req),CommonText.str20leftStyles[2]);
                }
                GUI.Label(OffsetRect(gui.rects[27],gap_x,gap_y), "未激活", CommonStyle.buttonGrayStyle);
            }

            //进化按钮
            if (all_pieces_updated)
            {
                // A row with every piece full shows the full-rank label. Otherwise, if a piece can
                // be fed, feed-all is offered; if not, the button opens the piece source window.
                GUI.Label(OffsetRect(gui.rects[51], gap_x, gap_y), "已达满阶", CommonStyle.buttonGrayStyle);
            }
            else if (can_feed)
            {
                if (GUI.Button(OffsetRect(gui.rects[51],gap_x,gap_y), "全部吞噬", CommonStyle.buttonStyle)&&feed_slide.IsClick)
                {
                    // Feeding all pieces goes through a confirmation dialog, and only
                    // AskFeedAllEvent sends the request.
                    Control.guiManager.OpenGUI(new QuestionGUI("您确定吞噬掉全部残片?\n(达到最高阶时将不会继续吞噬)",new AskFeedAllEvent(weapon.id)));
                }
            }
            else
            {
                if (GUI.Button(OffsetRect(gui.rects[51], gap_x, gap_y), "获取碎片", CommonStyle.buttonStyle5)&&feed_slide.IsClick)
                {
                    Control.guiManager.OpenGUI(new BaGuaFuBenGUI());
                }
            }
            // Moves the next weapon one row height down.
            gap_y += gui.rects[2].height;
        }
        feed_slide.DrawSlideBar(gui.rects[1],10,null);
        GUI.EndGroup();
        GUI.DrawTexture(gui.rects[164], gui.images[164]);
        GUI.DrawTexture(gui.rects[165], gui.images[165]);

        GUI.Label(gui.rects[166], "说明：吞噬碎片可提升碎片的品阶，品阶越高消耗碎片越多，8块碎片的最低品阶视为法宝当前品阶。法宝品阶达到1、3、5阶时，可分别激活法宝的3种形态。", CommonText.str20leftStyles[9]);
    }
    #endregion
    /// <summary>
    /// Rect is a struct, so src is a copy, and the caller's layout rect is left unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }
    
    /// <summary>
    /// Always returns -1.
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
    
    /// <summary>
    /// The event type is recorded before the focus check, so it is stored even when the event is
    /// then ignored. Only type 0, which closes the window, is handled.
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
                {
                    Control.guiManager.CloseGUI(this); break;
                }
        }
    }
    
    /// <summary>
    /// Focus is copied to guiData and to both slides together, so an unfocused window stops scroll
    /// input on either tab.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        slide.Enable = guiData.isFocus = ok;
        feed_slide.Enable= ok;
    }

    private void SetWeaponModel(int weapon_id, GameObject gameobject)
    {
    }
    #region (EventClasses)

    /// <summary>
    /// Number-pad callback for feeding a single piece. It carries the weapon id, piece slot and the
    /// allowed input range.
    /// </summary>
    class FeedAskEvent:INumPadEvent
    {
        private int weapon_id=-1;
        private byte slot_id;
        private int min=1;
        private int max;

        public FeedAskEvent(int weapon_id,byte slot_id,int min,int max)
        {
            this.weapon_id=weapon_id;
            this.slot_id = slot_id;
            this.min = min;
            this.max = max;
        }
        #region INumPadEvent implementation

        /// <summary>
        /// Upper bound for the number pad, taken from the owned prop count when the dialog opened.
        /// </summary>
        public int CalculationMax()
        {
            return max;
        }

        /// <summary>
        /// Lower bound for the number pad, which DrawFeed always sets to 1.
        /// </summary>
        public int CalculationMin()
        {
            return min;
        }
        /// <summary>
        /// Sends the entered amount for this weapon and piece slot.
        /// </summary>
        public void ProcessOK (int inputNum)
        {
            MagicWeaponManager.Feed(true, weapon_id, slot_id, inputNum);
        }
        
        public void ProcessCancel ()
        {
        }
        
        #endregion
    }

    /// <summary>
    /// Confirmation callback for baptizing while maxed attributes are unlocked. It holds the
    /// weapon, the locked slot ids and the prop count to record.
    /// </summary>
    class AskBaptizeEvent:IGUIEvent
    {
        private int weapon_id = -1;
        private byte[] locked_attis=null;
        private int use_prop_count;
        public AskBaptizeEvent(int weapon_id,byte[] locked_attis,int use_prop_count)
        {
            this.weapon_id = weapon_id;
            this.locked_attis = locked_attis;
            this.use_prop_count = use_prop_count;
        }
        #region IGUIEvent implementation

        /// <summary>
        /// Sends baptize, records the prop use, then closes the dialog.
        /// </summary>
        public void ProcessOK ()
        {
            MagicWeaponManager.Baptize(true, weapon_id, locked_attis);
            Statistics.UseItem("法宝-血炼石",use_prop_count);
            Control.guiManager.CloseGUI();
        }
        public void ProcessCancel ()
        {
            Control.guiManager.CloseGUI();
        }
        #endregion
    }

    /// <summary>
    /// Confirmation callback for feeding every piece of one weapon.
    /// </summary>
    class AskFeedAllEvent:IGUIEvent
    {
        private int weapon_id=-1;
        public AskFeedAllEvent(int weapon_id)
        {
            this.weapon_id=weapon_id;
        }
        #region IGUIEvent implementation

        public void ProcessOK ()
        {
            // Sends a feed request with the fixed slot argument 255 and amount 0, not a specific
            // piece.
            MagicWeaponManager.Feed(true, weapon_id, 255, 0);
            Control.guiManager.CloseGUI();
        }

        public void ProcessCancel ()
        {
            Control.guiManager.CloseGUI();
        }
        
        #endregion
    }

    /// <summary>
    /// Asset callback that turns a loaded weapon model into a scene object and hands it to a
    /// ModelView.
    /// </summary>
    class ModelLoadReq : IAssetEvent
    {
        private MagicWeapon weapon;
        private ModelView view;

        public ModelLoadReq(MagicWeapon weapon, ModelView view)
            : base(weapon.model_file)
        {
            this.view = view;
            this.weapon = weapon;
        }

        public override bool OnAssetLoad(Asset asset)
        {
            // Instantiates the model and hides all of its direct children before choosing which
            // ones to show.
            var go = UnityEngine.Object.Instantiate(asset.main_asset) as GameObject;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                go.transform.GetChild(i).gameObject.SetActive(false);
            }
            // A weapon level below 1 is treated as 10 when choosing parts.
            short level = weapon.level;
            if (weapon.level < 1)
            {
                level = 10;
            }
            // Activates each numbered part from the level down to 0 that FindGameObjectInChilds
            // returns. For example, level 3 enables parts "3", "2", "1" and "0" where they exist.
            for (int i = level; i > -1; i--)
            {
                var model = Utils.FindGameObjectInChilds(go, i.ToString());
                if (model)
                {
                    model.SetActive(true);
                }
            }
            // Only the highest-numbered "_n" object found at or below the level is enabled. For
            // example, at level 3 with no "_3", "_2" wins and the loop stops.
            for (int i = level; i > -1; i--)
            {
                var pAnim = Utils.FindGameObjectInChilds(go, "_" + i.ToString());
                if (pAnim)
                {
                    pAnim.SetActive(true);
                    break;
                }
            }

            // The finished object is handed to the view, which the GUI later draws through
            // RenderTarget.
            view.SetModel(go);
            return true;
        }

        public override void OnAssetLoadFailed(string error)
        {
        }
    }
    #endregion
    #endregion
}
