/*
 * Draws a three-tab window with Unity's immediate-mode GUI: a player-skill list with reorder
 * editing, six hero-soul slots that skills are dragged into, and a swallow view that lists defence
 * and attack suits with their equips. Init must run after construction and before Draw, because it
 * builds the GUIResource layouts, the Slide scrollers and the rectangles that drawing and hit
 * tests index into. Close frees them and nulls gdata, which stops Draw and Action. Buttons stash
 * their arguments in temp fields and raise a numeric code through GUIEvent, which dispatches to
 * the player or hero-soul manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HeroSoulGUI : IGUI
{
    /// <summary>
    /// Window position, size, show and focus flags and event filter, copied from the HeroSoulGUI_1
    /// layout in Init. Close sets it to null, and Draw and Action test for that before doing
    /// anything.
    /// </summary>
    private GuiData gdata;
    /// <summary>
    /// Layouts loaded in Init. guiRes1 backs the slot tab and guiRes2 the swallow tab;
    /// playerSkillRes backs the skill tab plus the shared backdrop, close button and tab bar. Their
    /// rects and images are addressed by fixed index throughout.
    /// </summary>
    private GUIResource guiRes1;
    private GUIResource guiRes2;
    private GUIResource playerSkillRes;

    /// <summary>
    /// The tab the selection grid returned this frame, with preTabSelectIndex holding the tab
    /// actually shown. A change is kept only when focus and input allow it; otherwise
    /// tabSelectIndex is put back, so the two differ only inside one Window call.
    /// </summary>
    private int tabSelectIndex = 0;
    private int preTabSelectIndex = 0;

    /// <summary>
    /// The same pairing for the sub-tab on the swallow tab: 0 shows suitList_fangyu and 1 shows
    /// suitList_gongji.
    /// </summary>
    private int tabSelectIndex1 = 0;
    private int preTabSelectIndex1 = 0;

    /// <summary>
    /// Labels for main tabs 0 to 2, drawn as one column; the newline stacks each two-character
    /// label vertically.
    /// </summary>
    private string[] tabString = new string[3] { "技\n能", "武\n魂", "吞\n噬" };
    private string[] tabString2 = new string[2] { "防御", "攻击" };

    /// <summary>
    /// Textures loaded from Resources in Init and unloaded in Close. During a drag, twinkleTex is
    /// laid over the dragged row and over open slots, and lockTex marks locked slots.
    /// </summary>
    private Texture2D slotBg;
    private Texture2D lockTex;
    private Texture2D twinkleTex;
    /// <summary>
    /// Hit and draw squares for the six slots. Entry k pairs with slotIds[k], the k-th slot in
    /// slotDic enumeration order, which is also the order the slot draw loop walks.
    /// </summary>
    private Rect[] slotRect = new Rect[6];
    private int[] slotIds = new int[6];

    /// <summary>
    /// Snapshot of the skillDic keys taken in the constructor. The slot tab draws one row per key
    /// in this order, so a key added to the dictionary later gets no row in this instance.
    /// </summary>
    private List<int> keyList;
    /// <summary>
    /// skillPos[0] is the icon square of the first skill row, and 1 to 3 are its name, level and
    /// effect labels; each later row is shifted down by rects[100].height. skillIds holds
    /// iRealSkill of the first four skills, the keys CheckStartMove uses to fetch the grabbed
    /// skill.
    /// </summary>
    private Rect[] skillPos = new Rect[4];
    private int[] skillIds = new int[4];

    /// <summary>
    /// True shows the defence suits and false the attack suits. The sub-tab switches it, and
    /// entering the swallow tab resets it to true.
    /// </summary>
    private bool swallowShowType = true;

    /// <summary>
    /// Scrolling for the suit list. sliderY is the offset SliderUpDown returns, applied to the
    /// inner group; sideHeight is the full content height, row count times row height.
    /// </summary>
    private SliderControl sliderControl;
    private float sliderY = 0;
    private float sideHeight;
    /// <summary>
    /// Text shown in both swallow-tab description panels; SetHeight2 and SetHeight3 size their
    /// scroll content to it.
    /// </summary>
    private string tempString = "敬请期待";
    /// <summary>
    /// Scrolling text panels: slide1/rect1 for the slot tab's skill description, and slide2/rect2
    /// and slide3/rect3 for the swallow tab. Each rect is its panel rect moved to 0,0 so it can be
    /// drawn inside a group placed at the panel. Its y follows the slide position and its height is
    /// the measured text height.
    /// </summary>
    private Slide slide1;
    private Slide slide2;
    private Slide slide3;
    private Rect rect1;
    private Rect rect2;
    private Rect rect3;

    /// <summary>
    /// Id of the highlighted slot, -1 before anything is picked. showType chooses the detail panel:
    /// 1 is blank, 2 is a slot holding a skill (selectedPS is that skill), 3 is an open empty slot
    /// and 4 is a locked slot.
    /// </summary>
    private int selectedSlotId = -1;

    private int showType = 1;
    private PlayerSkill selectedPS;

    /// <summary>
    /// Row-template rects from guiRes2 made relative to the list area rects[30], so they can be
    /// drawn inside its group; row i adds i * step to y. Indices 4 to 6 are left unset.
    /// </summary>
    private Rect[] suitInfoRects;

    /// <summary>
    /// Spacing between equip icons within a defence row and within an attack row, and the row
    /// pitch. All are measured from layout rects in Init.
    /// </summary>
    private float itemStep_1;
    private float itemStep_2;
    private float step;

    //button
    private byte tempSlotId;
    /// <summary>
    /// Arguments captured when a button is pressed and read later by GUIEvent. Event 5 uses the
    /// slot id and tempType (0 add, 1 reduce), and event 9 uses the target slot. Events 6 and 7 use
    /// the suit, and event 6 also takes its wording from tempStr.
    /// </summary>
    private byte tempType;
    private MySuits tempSuits;
    private string tempStr;

    /// <summary>
    /// Hold-to-drag state for DragCheck. moveDelay counts the seconds the button has been held;
    /// after moveStep seconds, a press that began on a draggable icon sets startMove and then
    /// moving. mouseposition is the last scaled pointer position, and dragSkill is the slot-tab
    /// skill being dragged.
    /// </summary>
    private float moveStep = 0.15f;
    private bool startMove = false;
    private bool moving = false;
    private Vector2 mouseposition;
    private float moveDelay = 0f;
    private PlayerSkill dragSkill;

    /// <summary>
    /// Rich-text, word-wrapped centred style built in Init and dropped in Close.
    /// </summary>
    private GUIStyle questionStyle;

    /// <summary>
    /// Rects for the four skill icons, names and levels, picked from playerSkillRes in Init. Icon i
    /// shows entry i + 1 of the skill array or list, so entry 0 has no icon in either list view.
    /// </summary>
    private Rect[] skillIconRect = null;
    private Rect[] skillNameRect = null;
    private Rect[] skillLevelRect = null;


    /// <summary>
    /// Loads the suit equip icons and snapshots the skill keys. Layouts are not loaded until Init,
    /// so the instance cannot be drawn before Init runs.
    /// </summary>
    public HeroSoulGUI()
    {
        LoadSuitEquipRes();
        keyList = new List<int>(Control.heroSoulManager.skillDic.Keys);
    }

    /// <summary>
    /// Registers the three layouts with the GUI manager, reading the fields at call time; called
    /// before Init, it would add null entries.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes1);
        Control.guiManager.guiResources.Add(guiRes2);
        Control.guiManager.guiResources.Add(playerSkillRes);
    }

    /// <summary>
    /// Gives every equip in both suit lists a 60 by 60 icon via Resource.GetIcon. FreeSuitEquipRes
    /// releases the same icons by id and clears iconTex, so both methods must walk the same two
    /// lists.
    /// </summary>
    void LoadSuitEquipRes()
    {
        foreach (MySuits suits in Control.heroSoulManager.suitList_fangyu)
        {
            foreach (MyEquip equip in suits.equip)
            {
                equip.iconTex = Resource.GetIcon(equip.icon, 60, 60);
            }
        }

        foreach (MySuits suits in Control.heroSoulManager.suitList_gongji)
        {
            foreach (MyEquip equip in suits.equip)
            {
                equip.iconTex = Resource.GetIcon(equip.icon, 60, 60);
            }
        }
    }

    void FreeSuitEquipRes()
    {
        foreach (MySuits suits in Control.heroSoulManager.suitList_fangyu)
        {
            foreach (MyEquip equip in suits.equip)
            {
                Resource.FreeIcon(equip.icon);
                equip.iconTex = null;
            }
        }

        foreach (MySuits suits in Control.heroSoulManager.suitList_gongji)
        {
            foreach (MyEquip equip in suits.equip)
            {
                Resource.FreeIcon(equip.icon);
                equip.iconTex = null;
            }
        }
    }

    /// <summary>
    /// Builds all layout state. Order matters: guiRes1 must exist before gdata takes its origin and
    /// size, and playerSkillRes must exist before the icon, name and level tables and the
    /// description slides read its rects.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_HeroSoulGUI;

        guiRes1 = new GUIResource("HeroSoulGUI_1");

        gdata.x = (int)guiRes1.ox;
        gdata.y = (int)guiRes1.oy;
        gdata.width = guiRes1.width;
        gdata.height = guiRes1.height;

        guiRes2 = new GUIResource("HeroSoulGUI_2");

        playerSkillRes = new GUIResource("PlayerSkillGUI");

        skillIconRect = new Rect[4];
        skillIconRect[0] = playerSkillRes.rects[22];
        skillIconRect[1] = playerSkillRes.rects[21];
        skillIconRect[2] = playerSkillRes.rects[24];
        skillIconRect[3] = playerSkillRes.rects[25];

        skillNameRect = new Rect[4];
        skillNameRect[0] = playerSkillRes.rects[66];
        skillNameRect[1] = playerSkillRes.rects[33];
        skillNameRect[2] = playerSkillRes.rects[34];
        skillNameRect[3] = playerSkillRes.rects[35];

        skillLevelRect = new Rect[4];
        skillLevelRect[0] = playerSkillRes.rects[20];
        skillLevelRect[1] = playerSkillRes.rects[26];
        skillLevelRect[2] = playerSkillRes.rects[27];
        skillLevelRect[3] = playerSkillRes.rects[28];

        currDesSlide = new Slide(playerSkillRes.rects[7], Control.inputManager, -1f, SlideType.UpDown, 1000);
        nextDesSlide = new Slide(playerSkillRes.rects[43], Control.inputManager, -1f, SlideType.UpDown, 1000);
        // The description rect keeps its layout width, which CalcHeight uses for wrapping. It
        // moves to 0,0 because it is drawn inside a group placed at rects[7], and its y later
        // tracks the slide.
        currDesRect = playerSkillRes.rects[7];
        currDesRect.y = 0;
        currDesRect.x = 0;
        nextDesRect = playerSkillRes.rects[43];
        nextDesRect.y = 0;
        nextDesRect.x = 0;

        // Without a skill list, the selection is set to -1 so no icon matches, and the list is
        // requested from the player manager. selectSkill stays null until InitPlayerSkillData
        // runs, so the panels show placeholder text meanwhile.
        if (PlayerManager.playerSkills != null)
        {
            InitPlayerSkillData();
        }
        else
        {
            iSelectedSkillIndex = -1;
            Control.playerManager.HandleGetSkillList(true, null);
        }

        slide1 = new Slide(guiRes1.rects[111], Control.inputManager, -1f, SlideType.UpDown, 1000);
        rect1 = guiRes1.rects[111];
        rect1.y = 0;
        rect1.x = 0;

        slide2 = new Slide(guiRes2.rects[7], Control.inputManager, -1f, SlideType.UpDown, 1000);
        rect2 = guiRes2.rects[7];
        rect2.y = 0;
        rect2.x = 0;

        slide3 = new Slide(guiRes2.rects[13], Control.inputManager, -1f, SlideType.UpDown, 1000);
        rect3 = guiRes2.rects[13];
        rect3.y = 0;
        rect3.x = 0;

        // Each slot square is centred on a layout point: the side is rects[25].width and the
        // origin is the point minus half the side. A point at (200,150) with width 80 gives
        // (160,110,80,80). Slots 3 and 4 take points 108 and 107, in that order.
        slotRect[0] = new Rect(guiRes1.rects[104].x - guiRes1.rects[25].width / 2, guiRes1.rects[104].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);
        slotRect[1] = new Rect(guiRes1.rects[105].x - guiRes1.rects[25].width / 2, guiRes1.rects[105].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);
        slotRect[2] = new Rect(guiRes1.rects[106].x - guiRes1.rects[25].width / 2, guiRes1.rects[106].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);
        slotRect[3] = new Rect(guiRes1.rects[108].x - guiRes1.rects[25].width / 2, guiRes1.rects[108].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);
        slotRect[4] = new Rect(guiRes1.rects[107].x - guiRes1.rects[25].width / 2, guiRes1.rects[107].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);
        slotRect[5] = new Rect(guiRes1.rects[102].x - guiRes1.rects[25].width / 2, guiRes1.rects[102].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);

        // Slot ids are recorded in dictionary enumeration order, so slotRect[k] and slotIds[k]
        // refer to the same slot when a drop is resolved.
        int i = 0;
        foreach (MySlot slot in Control.heroSoulManager.slotDic.Values)
        {
            slotIds[i] = slot.id;
            ++i;
        }

        twinkleTex = Resources.Load("UI/ui_guangxiao11") as Texture2D;
        slotBg = Resources.Load("UI/ui_jineng_up") as Texture2D;
        lockTex = Resources.Load("UI/ui_suo") as Texture2D;

        // Only the icon square is recentred like the slots; the three label rects are used as laid
        // out.
        skillPos[0] = new Rect(guiRes1.rects[44].x - guiRes1.rects[30].width / 2, guiRes1.rects[44].y - guiRes1.rects[30].width / 2, guiRes1.rects[30].width, guiRes1.rects[30].width);
        skillPos[1] = guiRes1.rects[77];
        skillPos[2] = guiRes1.rects[78];
        skillPos[3] = guiRes1.rects[79];

        // At most four skills are taken, matching the four rows CheckStartMove tests.
        int j = 0;
        foreach (PlayerSkill ps in Control.heroSoulManager.skillDic.Values)
        {
            skillIds[j] = ps.iRealSkill;
            ++j;
            if (j == 4)
            {
                break;
            }
        }

        // The slider rect adds the window origin to the list area, while the drawing code uses the
        // group-relative rects[30].
        sliderControl = new SliderControl(new Rect(guiRes2.rects[30].x + gdata.x, guiRes2.rects[30].y + gdata.y, guiRes2.rects[30].width, guiRes2.rects[30].height), Control.inputManager, gdata);
        // The starting height is for the defence list, which is shown first; five suits with a
        // 120-pixel row give a sideHeight of 600.
        sideHeight = Control.heroSoulManager.suitList_fangyu.Count * guiRes2.rects[79].height;

        suitInfoRects = new Rect[17];
        suitInfoRects[0] = new Rect(guiRes2.rects[50].x - guiRes2.rects[30].x, guiRes2.rects[50].y - guiRes2.rects[30].y, guiRes2.rects[50].width, guiRes2.rects[50].height);
        suitInfoRects[1] = new Rect(guiRes2.rects[47].x - guiRes2.rects[30].x, guiRes2.rects[47].y - guiRes2.rects[30].y, guiRes2.rects[47].width, guiRes2.rects[47].height);
        suitInfoRects[2] = new Rect(guiRes2.rects[52].x - guiRes2.rects[30].x, guiRes2.rects[52].y - guiRes2.rects[30].y, guiRes2.rects[52].width, guiRes2.rects[52].height);
        suitInfoRects[3] = new Rect(guiRes2.rects[51].x - guiRes2.rects[30].x, guiRes2.rects[51].y - guiRes2.rects[30].y, guiRes2.rects[51].width, guiRes2.rects[51].height);
        suitInfoRects[7] = new Rect(guiRes2.rects[45].x - guiRes2.rects[30].x, guiRes2.rects[45].y - guiRes2.rects[30].y, guiRes2.rects[45].width, guiRes2.rects[45].height);
        suitInfoRects[8] = new Rect(guiRes2.rects[33].x - guiRes2.rects[30].x, guiRes2.rects[33].y - guiRes2.rects[30].y, guiRes2.rects[33].width, guiRes2.rects[33].height);
        suitInfoRects[9] = new Rect(guiRes2.rects[59].x - guiRes2.rects[30].x, guiRes2.rects[59].y - guiRes2.rects[30].y, guiRes2.rects[59].width, guiRes2.rects[59].height);
        suitInfoRects[10] = new Rect(guiRes2.rects[53].x - guiRes2.rects[30].x, guiRes2.rects[53].y - guiRes2.rects[30].y, guiRes2.rects[53].width, guiRes2.rects[53].height);
        suitInfoRects[11] = new Rect(guiRes2.rects[90].x - guiRes2.rects[30].x, guiRes2.rects[90].y - guiRes2.rects[30].y, guiRes2.rects[90].width, guiRes2.rects[90].height);
        suitInfoRects[12] = new Rect(guiRes2.rects[39].x - guiRes2.rects[30].x, guiRes2.rects[39].y - guiRes2.rects[30].y, guiRes2.rects[39].width, guiRes2.rects[39].height);
        suitInfoRects[13] = new Rect(guiRes2.rects[46].x - guiRes2.rects[30].x, guiRes2.rects[46].y - guiRes2.rects[30].y, guiRes2.rects[46].width, guiRes2.rects[46].height);
        suitInfoRects[14] = new Rect(guiRes2.rects[67].x - guiRes2.rects[30].x, guiRes2.rects[67].y - guiRes2.rects[30].y, guiRes2.rects[67].width, guiRes2.rects[67].height);
        suitInfoRects[15] = new Rect(guiRes2.rects[71].x - guiRes2.rects[30].x, guiRes2.rects[71].y - guiRes2.rects[30].y, guiRes2.rects[71].width, guiRes2.rects[71].height);
        suitInfoRects[16] = new Rect(guiRes2.rects[70].x - guiRes2.rects[30].x, guiRes2.rects[70].y - guiRes2.rects[30].y, guiRes2.rects[70].width, guiRes2.rects[70].height);

        itemStep_1 = guiRes2.rects[35].x - guiRes2.rects[33].x;
        itemStep_2 = guiRes2.rects[54].x - guiRes2.rects[53].x;
        step = guiRes2.rects[79].height;

        questionStyle = new GUIStyle();
        questionStyle.font = CommonFont.commonFont;
        questionStyle.fontSize = CommonFont.Size26;
        questionStyle.alignment = TextAnchor.MiddleCenter;
        questionStyle.wordWrap = true;
        questionStyle.normal.textColor = Color.white;
        questionStyle.richText = true;
    }

    /// <summary>
    /// Refreshes skill conditions and picks the first selection, never index 0. With Length 5, a
    /// default id found at index 3 selects 3, one found at index 0 is raised to 1, and no match
    /// leaves 1. The default id is cleared after one use. With one entry or none, the selection is
    /// left as it was.
    /// </summary>
    public void InitPlayerSkillData()
    {
        Control.playerManager.CheckSkillCondition();

        if (PlayerManager.playerSkills.Length > 1)
        {
            iSelectedSkillIndex = 1;
            if (HeroSoulManager.iDefaultSelectSkillID != 0)
            {
                for (int i = 0; i < PlayerManager.playerSkills.Length; i++)
                {
                    if (PlayerManager.playerSkills[i].iBaseSkill == HeroSoulManager.iDefaultSelectSkillID)
                    {
                        iSelectedSkillIndex = i;
                        break;
                    }
                }
                HeroSoulManager.iDefaultSelectSkillID = 0;
            }

            if (iSelectedSkillIndex < 1)
            {
                iSelectedSkillIndex = 1;
            }

            SetSelectSkill(iSelectedSkillIndex);
        }
    }

    /// <summary>
    /// Copies the skill array into the list that drag swaps change. With finishEdit true, it also
    /// leaves edit mode and selects index 1, or index 0 when the array holds a single entry.
    /// </summary>
    public void InitEditorSkillList(bool finishEdit = false)
    {
        playerSkills = new List<PlayerSkill>();

        for (int i = 0; i < PlayerManager.playerSkills.Length; i++)
        {
            playerSkills.Add(PlayerManager.playerSkills[i]);
        }

        if (finishEdit)
        {
            isEditorSkillPos = false;
            iSelectedSkillIndex = 0;
            if (PlayerManager.playerSkills.Length > 1)
            {
                iSelectedSkillIndex = 1; 
            }
            SetSelectSkill(iSelectedSkillIndex);
        }
    }

    /// <summary>
    /// Selects an array entry and sizes both description scrollers to the wrapped height of its
    /// current-level and next-level text, so each slide can scroll through its whole text.
    /// </summary>
    private void SetSelectSkill(int index)
    {
        selectSkill = PlayerManager.playerSkills[index];
        if (selectSkill == null) return;

        currDesRect.height = CommonText.str24uppercenterStyles[10].CalcHeight(new GUIContent(selectSkill.strDes), currDesRect.width);
        nextDesRect.height = CommonText.str24uppercenterStyles[10].CalcHeight(new GUIContent(selectSkill.strNextDes), nextDesRect.width);
        currDesSlide.MaxLength = currDesRect.height;
        nextDesSlide.MaxLength = nextDesRect.height;
    }

    /// <summary>
    /// Sizes slide1 to the description of the slot's skill; selectedPS must be set before the call.
    /// </summary>
    void SetHeight1()
    {
        rect1.height = CommonText.str24uppercenterStyles[10].CalcHeight(new GUIContent(selectedPS.strDes), rect1.width);

        slide1.MaxLength = rect1.height;
    }

    void SetHeight2()
    {
        rect2.height = CommonText.str24uppercenterStyles[10].CalcHeight(new GUIContent(tempString), rect2.width);

        slide2.MaxLength = rect2.height;
    }

    void SetHeight3()
    {
        rect3.height = CommonText.str24uppercenterStyles[10].CalcHeight(new GUIContent(tempString), rect3.width);

        slide3.MaxLength = rect3.height;
    }

    /// <summary>
    /// Only sets the show flag; gdata must already exist from Init.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// Re-runs the skill and swallow checks, then frees the layouts, loaded textures and equip
    /// icons. gdata is nulled first, so Draw and Action do nothing from the next frame on.
    /// </summary>
    public void Close()
    {
        Control.playerManager.CheckSkillCondition();
        Control.heroSoulManager.CheckSwallowNumber();
        gdata = null;
        if (guiRes1 != null)
        {
            guiRes1.Free();
            guiRes1 = null;
        }

        if (guiRes2 != null)
        {
            guiRes2.Free();
            guiRes2 = null;
        }

        if (playerSkillRes != null)
        {
            playerSkillRes.Free();
            playerSkillRes = null;
        }

        tabString = null;

        Resources.UnloadAsset(twinkleTex);
        twinkleTex = null;

        Resources.UnloadAsset(slotBg);
        slotBg = null;

        Resources.UnloadAsset(lockTex);
        lockTex = null;

        FreeSuitEquipRes();

        sliderControl = null;

        questionStyle = null;
    }

    /// <summary>
    /// Per-frame input step, skipped when closed or unfocused. The skill and slot tabs both run
    /// DragCheck because reordering and slot filling share one drag state, and the slot tab also
    /// scrolls its skill text. The swallow tab drives the list slider and its two text panels. The
    /// skill description slides update on every tab.
    /// </summary>
    public void Action()
    {
        if (gdata != null && gdata.isFocus)
        {
            if (preTabSelectIndex == 0 || preTabSelectIndex == 1)
            {
                DragCheck();
                if (preTabSelectIndex == 1)
                {
                    slide1.Update();
                }
            }
            else if (preTabSelectIndex == 2)
            {
                sliderY = sliderControl.SliderUpDown(sideHeight, 0);

                slide2.Update();
                slide3.Update();
            }

            currDesSlide.Update();
            nextDesSlide.Update();
        }
    }

    /// <summary>
    /// Linear search of the skill array by base skill id. It returns null when no entry matches,
    /// and the slot panel then shows the slot's own description.
    /// </summary>
    PlayerSkill SelectPlayerSkill(int psid)
    {
        PlayerSkill selectedPS = null;

        foreach (PlayerSkill ps in PlayerManager.playerSkills)
        {
            if (ps.iBaseSkill == psid)
            {
                selectedPS = ps;
                break;
            }
        }
        return selectedPS;
    }

    public void Draw()
    {
        if (gdata == null || !gdata.isShow)
        {
            return;
        }

        // Everything is drawn inside a group at the window origin, so the layout rects below are
        // window-relative.
        GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
        Window(gdata.id);

        GUI.EndGroup();
    }

    void Window(int windowID)
    {
        // The shared backdrop is drawn first, then the tab content, and last the close button, tab
        // bar and badges so they sit on top.
        GUI.DrawTexture(playerSkillRes.rects[4], playerSkillRes.images[4]);
        if (preTabSelectIndex == 0)
        {
            DrawPlayerSkill();
        }
        else if (preTabSelectIndex == 1)
        {
            GUI.DrawTexture(guiRes1.rects[17], guiRes1.images[17]);
            GUI.DrawTexture(guiRes1.rects[48], guiRes1.images[17]);
            GUI.DrawTexture(guiRes1.rects[49], guiRes1.images[17]);

            GUI.DrawTexture(guiRes1.rects[1], guiRes1.images[1]);
            GUI.DrawTexture(guiRes1.rects[6], guiRes1.images[1]);

            MyGUI.Label(guiRes1.rects[19], "武魂", CommonText.str30leftStyles[4]);

            GUI.DrawTexture(guiRes1.rects[7], guiRes1.images[7]);

            GUI.DrawTexture(guiRes1.rects[5], guiRes1.images[5]);
            GUI.DrawTexture(guiRes1.rects[25], guiRes1.images[25]);
            GUI.DrawTexture(guiRes1.rects[13], guiRes1.images[25]);
            GUI.DrawTexture(guiRes1.rects[20], guiRes1.images[25]);
            GUI.DrawTexture(guiRes1.rects[21], guiRes1.images[25]);
            GUI.DrawTexture(guiRes1.rects[22], guiRes1.images[25]);
            GUI.DrawTexture(guiRes1.rects[24], guiRes1.images[25]);

            GUI.DrawTexture(guiRes1.rects[26], guiRes1.images[26]);

            GUI.DrawTexture(guiRes1.rects[27], guiRes1.images[1]);

            GUI.Label(guiRes1.rects[39], "武魂点:" + Control.heroSoulManager.soul_value.ToString(), CommonText.str22leftStyles[4]);

            GUI.Label(guiRes1.rects[31], "职业技能", CommonText.str22middleStyles[4]);
            GUI.Label(guiRes1.rects[38], "技能效果", CommonText.str22middleStyles[4]);
            GUI.Label(guiRes1.rects[36], "加成效果", CommonText.str22middleStyles[4]);

            // One pass per slot in dictionary order, matching the slotRect indices. An unlocked
            // slot holding a skill shows its picture and picks showType 2. An unlocked empty slot
            // picks showType 3, and a locked slot shows the lock and picks showType 4.
            int slotIndex = 0;
            foreach (MySlot slot in Control.heroSoulManager.slotDic.Values)
            {
                if (selectedSlotId == slot.id)
                {
                    GUI.DrawTexture(slotRect[slotIndex], CommonTexture2.SelectFrameCircle);
                }
                if (slot.slotLock == 1)
                {
                    if (slot.skill_id != -1)
                    {
                        GUI.DrawTexture(slotRect[slotIndex], Control.heroSoulManager.skillDic[slot.skill_id].texPicture);
                        if (GUI.Button(slotRect[slotIndex], string.Empty, CommonStyle.circleEmptyButtonStyle))
                        {
                            selectedSlotId = slot.id;
                            showType = 2;
                            selectedPS = SelectPlayerSkill(slot.skill_id);
                            SetHeight1();
                        }
                    }
                    else
                    {
                        if (GUI.Button(slotRect[slotIndex], string.Empty, CommonStyle.circleEmptyButtonStyle))
                        {
                            selectedSlotId = slot.id;
                            showType = 3;
                        }
                    }
                }
                else
                {
                    GUI.DrawTexture(slotRect[slotIndex], lockTex);
                    if (GUI.Button(slotRect[slotIndex], string.Empty, CommonStyle.circleEmptyButtonStyle))
                    {
                        selectedSlotId = slot.id;
                        showType = 4;
                    }
                }

                ++slotIndex;
            }

            // One row per snapshotted key; row i is skillPos[k] shifted down by i *
            // rects[100].height. The row whose iRealSkill matches the dragged skill gets the
            // twinkle overlay, and its effect text is looked up by iRealSkill.
            for (int i = 0; i < keyList.Count; i++)
            {

                PlayerSkill ps = Control.heroSoulManager.skillDic[keyList[i]];
                GUI.DrawTexture(new Rect(skillPos[0].x, skillPos[0].y + guiRes1.rects[100].height * i, skillPos[0].width, skillPos[0].height), guiRes1.images[25]);
                GUI.DrawTexture(new Rect(skillPos[0].x, skillPos[0].y + guiRes1.rects[100].height * i, skillPos[0].width, skillPos[0].height), ps.texPicture);
                if (moving && dragSkill != null)
                {
                    if (dragSkill.iRealSkill == ps.iRealSkill)
                    GUI.DrawTexture(new Rect(skillPos[0].x, skillPos[0].y + guiRes1.rects[100].height * i, skillPos[0].width, skillPos[0].height), twinkleTex);
                }

                GUI.Label(new Rect(skillPos[1].x, skillPos[1].y + guiRes1.rects[100].height * i, skillPos[1].width, skillPos[1].height), ps.strName, CommonText.str16leftStyles[0]);
                GUI.Label(new Rect(skillPos[2].x, skillPos[2].y + guiRes1.rects[100].height * i, skillPos[2].width, skillPos[2].height), "Lv." + ps.iBaseLevel, CommonText.str16leftStyles[0]);
                GUI.Label(new Rect(skillPos[3].x, skillPos[3].y + guiRes1.rects[100].height * i, skillPos[3].width, skillPos[3].height), Control.heroSoulManager.skillEffectDesc[ps.iRealSkill], CommonText.str16leftStyles[4]);
            }

            GUI.Label(guiRes1.rects[46], "提示：不同武魂槽对技能的加成效果不同，将职业技能拖放到合适的武魂槽让它变得更强吧！", CommonText.str16leftStyles[10]);

            if (showType == 1)
            {
            }
            else if (showType == 2)
            {
                // When the slot's skill was not found in the array, the slot's own description
                // replaces the scrolling skill text.
                if (selectedPS != null)
                {
                    GUI.BeginGroup(guiRes1.rects[111]);
                    rect1.y = slide1.CurrSlidePos;
                    GUI.Label(rect1, selectedPS.strDes, CommonText.str18upperleftStyles[10]);
                    GUI.EndGroup();
                }
                else
                {
                    GUI.Label(guiRes1.rects[111], Control.heroSoulManager.slotDic[selectedSlotId].desc, CommonText.str20middleStyles[0]);
                }

                GUI.Label(guiRes1.rects[34], Control.heroSoulManager.slotDic[selectedSlotId].effect_desc, CommonText.str20middleStyles[0]);

                GUI.DrawTexture(guiRes1.rects[33], guiRes1.images[33]);
                // The level bar clips a full-width fill to a group whose width is the level
                // fraction; level 3 of max 10 gives 30% of rects[32].width. The float cast stops
                // the division from truncating to 0.
                GUI.BeginGroup(new Rect(guiRes1.rects[32].x, guiRes1.rects[32].y, guiRes1.rects[32].width * (Control.heroSoulManager.slotDic[selectedSlotId].level / (float)Control.heroSoulManager.slotDic[selectedSlotId].max_level), guiRes1.rects[32].height));
                GUI.DrawTexture(new Rect(0, 0, guiRes1.rects[32].width, guiRes1.rects[32].height), guiRes1.images[32]);
                GUI.EndGroup();
                GUI.Label(guiRes1.rects[43], string.Format("{0}/{1}", Control.heroSoulManager.slotDic[selectedSlotId].level, Control.heroSoulManager.slotDic[selectedSlotId].max_level), CommonText.str16middleStyles[0]);

                GUI.Label(guiRes1.rects[63], string.Format("可用武魂点：{0}", Control.heroSoulManager.soul_value), CommonText.str16middleStyles[0]);

                // Reduce and add both raise event 5 for the same slot, with tempType 1 for reduce
                // and 0 for add. The byte cast keeps only the low 8 bits of the slot id.
                if (GUI.Button(guiRes1.rects[37], string.Empty, CommonStyle.reduceButtonRectStyle))
                {
                    tempSlotId = (byte)selectedSlotId;
                    tempType = 1;
                    GUIEvent(5);
                }

                // Unload is live only in showType 2. For an empty slot, the same button is drawn
                // gray and its result is ignored.
                if (MyGUI.Button(guiRes1.rects[42], "卸载", CommonStyle.buttonStyle))
                {
                    GUIEvent(8);
                }

                if (GUI.Button(guiRes1.rects[35], string.Empty, CommonStyle.addButtonRectStyle))
                {
                    tempSlotId = (byte)selectedSlotId;
                    tempType = 0;
                    GUIEvent(5);
                }
            }
            else if (showType == 3)
            {
                GUI.Label(guiRes1.rects[111], "该武魂槽还未放入技能", CommonText.str26middleStyles[10]);
                GUI.Label(guiRes1.rects[34], Control.heroSoulManager.slotDic[selectedSlotId].effect_desc, CommonText.str20middleStyles[0]);
                GUI.DrawTexture(guiRes1.rects[33], guiRes1.images[33]);
                GUI.BeginGroup(new Rect(guiRes1.rects[32].x, guiRes1.rects[32].y, guiRes1.rects[32].width * (Control.heroSoulManager.slotDic[selectedSlotId].level / (float)Control.heroSoulManager.slotDic[selectedSlotId].max_level), guiRes1.rects[32].height));
                GUI.DrawTexture(new Rect(0, 0, guiRes1.rects[32].width, guiRes1.rects[28].height), guiRes1.images[32]);
                GUI.EndGroup();
                GUI.Label(guiRes1.rects[43], string.Format("{0}/{1}", Control.heroSoulManager.slotDic[selectedSlotId].level, Control.heroSoulManager.slotDic[selectedSlotId].max_level), CommonText.str16middleStyles[0]);

                GUI.Label(guiRes1.rects[63], string.Format("可用武魂点：{0}", Control.heroSoulManager.soul_value), CommonText.str16middleStyles[0]);

                if (GUI.Button(guiRes1.rects[37], string.Empty, CommonStyle.reduceButtonRectStyle))
                {
                    tempSlotId = (byte)selectedSlotId;
                    tempType = 1;
                    GUIEvent(5);
                }

                MyGUI.Button(guiRes1.rects[42], "卸载", CommonStyle.buttonGrayStyle);

                if (GUI.Button(guiRes1.rects[35], string.Empty, CommonStyle.addButtonRectStyle))
                {
                    tempSlotId = (byte)selectedSlotId;
                    tempType = 0;
                    GUIEvent(5);
                }
            }
            else if (showType == 4)
            {
                GUI.Label(guiRes1.rects[111], "该武魂槽还未放入技能", CommonText.str26middleStyles[10]);
                GUI.Label(guiRes1.rects[34], Control.heroSoulManager.slotDic[selectedSlotId].effect_desc, CommonText.str20middleStyles[10]);
                GUI.Label(guiRes1.rects[114], string.Format("武魂等级达到{0}级解锁", Control.heroSoulManager.slotDic[selectedSlotId].unlock_level), CommonText.str26middleStyles[10]);
            }

            // During a drag, every unlocked slot twinkles as a drop target and the dragged skill's
            // icon follows the pointer, centred on it.
            if (moving)
            {
                for (int j = 0; j < 6; ++j)
                {
                    if (Control.heroSoulManager.slotDic[slotIds[j]].slotLock == 1)
                    {
                        GUI.DrawTexture(slotRect[j], twinkleTex);
                    }
                }

                GUI.DrawTexture(new Rect(mouseposition.x - skillPos[0].width / 2, mouseposition.y - skillPos[0].width / 2, skillPos[0].width, skillPos[0].width), dragSkill.texPicture);
            }
        }
        else
        {
            // Swallow tab: totals, then each type's level, current value and next value. A next
            // value of -1 shows the max-level label instead of a number.
            Graphics.DrawTextureWithPixBorder(guiRes2.rects[48], guiRes2.images[48], 30);
            Graphics.DrawTextureWithPixBorder(guiRes2.rects[49], guiRes2.images[48], 30);
            MyGUI.Label(guiRes2.rects[19], "武魂", CommonText.str30leftStyles[4]);

            GUI.DrawTexture(guiRes2.rects[1], guiRes2.images[1]);
            GUI.Label(guiRes2.rects[34], "武魂技能效果", CommonText.str26middleStyles[0]);

            Graphics.DrawTextureWithPixBorder(guiRes2.rects[5], guiRes2.images[48], 30);

            GUI.DrawTexture(guiRes2.rects[6], guiRes2.images[6]);
            GUI.DrawTexture(guiRes2.rects[17], guiRes2.images[6]);

            GUI.Label(guiRes2.rects[20], string.Format("武魂：{0}", Control.heroSoulManager.gongji_level + Control.heroSoulManager.fangyu_level), CommonText.str24leftStyles[0]);
            GUI.Label(guiRes2.rects[21], string.Format("武魂点：{0}", Control.heroSoulManager.soul_value), CommonText.str24leftStyles[0]);

            GUI.DrawTexture(guiRes2.rects[22], guiRes2.images[22]);
            GUI.Label(guiRes2.rects[24], string.Format("Lv.{0}", Control.heroSoulManager.gongji_level), CommonText.str20leftStyles[4]);
            GUI.Label(guiRes2.rects[25], string.Format("攻击：<color={0}>{1}</color>", CommonText.strTextColors[4], Control.heroSoulManager.gongji), CommonText.str20leftStyles[12]);

            GUI.DrawTexture(guiRes2.rects[26], guiRes2.images[6]);
            if (Control.heroSoulManager.next_gongji == -1)
            {
                GUI.Label(guiRes2.rects[27], string.Format("已升至满级"), CommonText.str20leftStyles[7]);
            }
            else
            {
                GUI.Label(guiRes2.rects[27], Control.heroSoulManager.next_gongji.ToString(), CommonText.str20leftStyles[4]);
            }

            GUI.DrawTexture(guiRes2.rects[23], guiRes2.images[23]);
            GUI.Label(guiRes2.rects[28], string.Format("Lv.{0}", Control.heroSoulManager.fangyu_level), CommonText.str20leftStyles[4]);
            GUI.Label(guiRes2.rects[29], string.Format("防御：<color={0}>{1}</color>", CommonText.strTextColors[4], Control.heroSoulManager.fangyu), CommonText.str20leftStyles[12]);

            GUI.DrawTexture(guiRes2.rects[31], guiRes2.images[6]);
            if (Control.heroSoulManager.next_fangyu == -1)
            {
                GUI.Label(guiRes2.rects[32], string.Format("已升至满级"), CommonText.str20leftStyles[7]);
            }
            else
            {
                GUI.Label(guiRes2.rects[32], Control.heroSoulManager.next_fangyu.ToString(), CommonText.str20leftStyles[4]);
            }


            GUI.BeginGroup(guiRes2.rects[7]);
            rect2.y = slide2.CurrSlidePos;
            GUI.Label(rect2, tempString, CommonText.str24upperleftStyles[10]);
            GUI.EndGroup();
            GUI.BeginGroup(guiRes2.rects[13]);
            rect3.y = slide3.CurrSlidePos;
            GUI.Label(rect3, tempString, CommonText.str24upperleftStyles[10]);
            GUI.EndGroup();

            Graphics.DrawTextureWithPixBorder(guiRes2.rects[69], guiRes2.images[48], 30);
            // Rows go inside the list area group and an inner group moved by sliderY with height
            // sideHeight, so rows outside the area are clipped.
            if (swallowShowType)
            {
                GUI.BeginGroup(guiRes2.rects[30]);
                GUI.BeginGroup(new Rect(0, sliderY, guiRes2.rects[30].width, sideHeight));
                for (int i = 0; i < Control.heroSoulManager.suitList_fangyu.Count; i++)
                {
                    Graphics.DrawTextureWithPixBorder(new Rect(suitInfoRects[12].x, suitInfoRects[12].y + i * step, suitInfoRects[12].width, suitInfoRects[12].height), guiRes2.images[48], 15);

                    GUI.Label(new Rect(suitInfoRects[0].x, suitInfoRects[0].y + i * step, suitInfoRects[0].width, suitInfoRects[0].height), Control.heroSoulManager.suitList_fangyu[i].name, CommonText.str20leftStyles[0]);
                    GUI.DrawTexture(new Rect(suitInfoRects[13].x, suitInfoRects[13].y + i * step, suitInfoRects[13].width, suitInfoRects[13].height), guiRes2.images[22]);
                    GUI.Label(new Rect(suitInfoRects[1].x, suitInfoRects[1].y + i * step, suitInfoRects[1].width, suitInfoRects[1].height), string.Format("+{0}级", Control.heroSoulManager.suitList_fangyu[i].raise_level), CommonText.str20leftStyles[0]);

                    // An inactive suit gets one action. It can activate once all_activated_count
                    // reaches the equip count, or swallow when hasEquipActive is set; otherwise it
                    // shows a gray swallow label. Both live buttons are outlined by an animated
                    // frame whose phase is Time.time * 80.
                    if (Control.heroSoulManager.suitList_fangyu[i].activated == 0)
                    {
                        GUI.Label(new Rect(suitInfoRects[2].x, suitInfoRects[2].y + i * step, suitInfoRects[2].width, suitInfoRects[2].height), "(未激活)", CommonText.str20leftStyles[7]);

                        Rect activebatRect = new Rect(suitInfoRects[7].x, suitInfoRects[7].y + i * step, suitInfoRects[7].width, suitInfoRects[7].height);

                        if (Control.heroSoulManager.suitList_fangyu[i].all_activated_count >= Control.heroSoulManager.suitList_fangyu[i].equip.Count)
                        {
                            if (GUI.Button(activebatRect, "激活", CommonStyle.buttonStyle34))
                            {
                                tempSuits = Control.heroSoulManager.suitList_fangyu[i];
                                tempStr = "防御";
                                GUIEvent(6);
                            }
                            Graphics.DrawFrameTexture(activebatRect, CommonTexture2.frameTex, 8, 8, (int)(Time.time * 80), Graphics.addtiveTextureMaterial);
                        }
                        else if (Control.heroSoulManager.suitList_fangyu[i].hasEquipActive)
                        {
                            if (GUI.Button(activebatRect, "吞噬", CommonStyle.buttonStyle34))
                            {
                                tempSuits = Control.heroSoulManager.suitList_fangyu[i];
                                GUIEvent(7);
                            }
                            Graphics.DrawFrameTexture(activebatRect, CommonTexture2.frameTex, 8, 8, (int)(Time.time * 80), Graphics.addtiveTextureMaterial);
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(activebatRect, guiRes2.images[45]);
                            GUI.Label(activebatRect, "吞噬", CommonText.str18middleStyles[10]);
                        }
                    }
                    else
                    {
                        GUI.Label(new Rect(suitInfoRects[2].x, suitInfoRects[2].y + i * step, suitInfoRects[2].width, suitInfoRects[2].height), "(已激活)", CommonText.str20leftStyles[1]);
                    }

                    GUI.Label(new Rect(suitInfoRects[3].x, suitInfoRects[3].y + i * step, suitInfoRects[3].width, suitInfoRects[3].height), "Lv." + Control.heroSoulManager.suitList_fangyu[i].role_level, CommonText.str20leftStyles[4]);

                    // For each equip, an inactive one with a count above zero shows its icon plus
                    // a marker and sets hasEquipActive; one with none is drawn gray, and an active
                    // equip shows the plain icon. The flag is set after the row's action button
                    // was chosen, so the swallow button appears from the next frame.
                    for (int j = 0; j < Control.heroSoulManager.suitList_fangyu[i].equip.Count; j++)
                    {
                        GUI.DrawTexture(new Rect(suitInfoRects[8].x + j * itemStep_1, suitInfoRects[8].y + i * step, suitInfoRects[8].width, suitInfoRects[8].height), guiRes2.images[66]);
                        if (Control.heroSoulManager.suitList_fangyu[i].equip[j].activated == 0)
                        {
                            if (Control.heroSoulManager.suitList_fangyu[i].equip_count[j] > 0)
                            {
                                GUI.DrawTexture(new Rect(suitInfoRects[8].x + j * itemStep_1, suitInfoRects[8].y + i * step, suitInfoRects[8].width, suitInfoRects[8].height), Control.heroSoulManager.suitList_fangyu[i].equip[j].iconTex);
                                GUI.DrawTexture(new Rect(suitInfoRects[9].x + j * itemStep_1, suitInfoRects[9].y + i * step, suitInfoRects[9].width, suitInfoRects[9].height), guiRes2.images[90]);

                                Control.heroSoulManager.suitList_fangyu[i].hasEquipActive = true;
                            }
                            else
                            {
                                Graphics.DrawGrayTexture(new Rect(suitInfoRects[8].x + j * itemStep_1, suitInfoRects[8].y + i * step, suitInfoRects[8].width, suitInfoRects[8].height), Control.heroSoulManager.suitList_fangyu[i].equip[j].iconTex);
                            }
                        }
                        else
                        {
                            GUI.DrawTexture(new Rect(suitInfoRects[8].x + j * itemStep_1, suitInfoRects[8].y + i * step, suitInfoRects[8].width, suitInfoRects[8].height), Control.heroSoulManager.suitList_fangyu[i].equip[j].iconTex);
                        }

                        if (GUI.Button(new Rect(suitInfoRects[8].x + j * itemStep_1, suitInfoRects[8].y + i * step, suitInfoRects[8].width, suitInfoRects[8].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
                        {
                            if (sliderControl.IsClick)
                            {
                                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, Control.heroSoulManager.suitList_fangyu[i].equip[j].id, -1, null);
                            }
                        }
                    }
                }
                GUI.EndGroup();
                GUI.EndGroup();
                if (sliderControl.IsNeedDrawBar)
                {
                    GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
                }
            }
            else
            {
                // Attack list: the same layout as the defence list, but with its own icon rects 10
                // and 11, spacing itemStep_2 and level icon rect 14.
                GUI.BeginGroup(guiRes2.rects[30]);
                GUI.BeginGroup(new Rect(0, sliderY, guiRes2.rects[30].width, sideHeight));
                for (int i = 0; i < Control.heroSoulManager.suitList_gongji.Count; i++)
                {
                    Graphics.DrawTextureWithPixBorder(new Rect(suitInfoRects[12].x, suitInfoRects[12].y + i * step, suitInfoRects[12].width, suitInfoRects[12].height), guiRes2.images[48], 15);

                    GUI.Label(new Rect(suitInfoRects[0].x, suitInfoRects[0].y + i * step, suitInfoRects[0].width, suitInfoRects[0].height), Control.heroSoulManager.suitList_gongji[i].name, CommonText.str20leftStyles[0]);
                    GUI.DrawTexture(new Rect(suitInfoRects[14].x, suitInfoRects[14].y + i * step, suitInfoRects[14].width, suitInfoRects[14].height), guiRes2.images[23]);
                    GUI.Label(new Rect(suitInfoRects[1].x, suitInfoRects[1].y + i * step, suitInfoRects[1].width, suitInfoRects[1].height), string.Format("+{0}级", Control.heroSoulManager.suitList_gongji[i].raise_level), CommonText.str20leftStyles[0]);

                    if (Control.heroSoulManager.suitList_gongji[i].activated == 0)
                    {
                        GUI.Label(new Rect(suitInfoRects[2].x, suitInfoRects[2].y + i * step, suitInfoRects[2].width, suitInfoRects[2].height), "(未激活)", CommonText.str20leftStyles[7]);

                        Rect activebatRect = new Rect(suitInfoRects[7].x, suitInfoRects[7].y + i * step, suitInfoRects[7].width, suitInfoRects[7].height);

                        if (Control.heroSoulManager.suitList_gongji[i].all_activated_count >= Control.heroSoulManager.suitList_gongji[i].equip.Count)
                        {
                            if (GUI.Button(activebatRect, "激活", CommonStyle.buttonStyle34))
                            {
                                tempSuits = Control.heroSoulManager.suitList_gongji[i];
                                tempStr = "攻击";
                                GUIEvent(6);
                            }
                            Graphics.DrawFrameTexture(activebatRect, CommonTexture2.frameTex, 8, 8, (int)(Time.time * 80), Graphics.addtiveTextureMaterial);
                        }
                        else if (Control.heroSoulManager.suitList_gongji[i].hasEquipActive)
                        {
                            if (GUI.Button(activebatRect, "吞噬", CommonStyle.buttonStyle34))
                            {
                                tempSuits = Control.heroSoulManager.suitList_gongji[i];
                                GUIEvent(7);
                            }
                            Graphics.DrawFrameTexture(activebatRect, CommonTexture2.frameTex, 8, 8, (int)(Time.time * 80), Graphics.addtiveTextureMaterial);
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(activebatRect, guiRes2.images[45]);
                            GUI.Label(activebatRect, "吞噬", CommonText.str18middleStyles[10]);
                        }
                    }
                    else
                    {
                        GUI.Label(new Rect(suitInfoRects[2].x, suitInfoRects[2].y + i * step, suitInfoRects[2].width, suitInfoRects[2].height), "(已激活)", CommonText.str20leftStyles[1]);
                    }

                    GUI.Label(new Rect(suitInfoRects[3].x, suitInfoRects[3].y + i * step, suitInfoRects[3].width, suitInfoRects[3].height), string.Format("Lv.{0}", Control.heroSoulManager.suitList_gongji[i].role_level), CommonText.str20leftStyles[4]);

                    for (int j = 0; j < Control.heroSoulManager.suitList_gongji[i].equip.Count; j++)
                    {
                        GUI.DrawTexture(new Rect(suitInfoRects[10].x + j * itemStep_2, suitInfoRects[10].y + i * step, suitInfoRects[10].width, suitInfoRects[10].height), guiRes2.images[66]);
                        if (Control.heroSoulManager.suitList_gongji[i].equip[j].activated == 0)
                        {
                            if (Control.heroSoulManager.suitList_gongji[i].equip_count[j] > 0)
                            {
                                GUI.DrawTexture(new Rect(suitInfoRects[10].x + j * itemStep_2, suitInfoRects[10].y + i * step, suitInfoRects[10].width, suitInfoRects[10].height), Control.heroSoulManager.suitList_gongji[i].equip[j].iconTex);
                                GUI.DrawTexture(new Rect(suitInfoRects[11].x + j * itemStep_2, suitInfoRects[11].y + i * step, suitInfoRects[11].width, suitInfoRects[11].height), guiRes2.images[90]);

                                Control.heroSoulManager.suitList_gongji[i].hasEquipActive = true;
                            }
                            else
                            {
                                Graphics.DrawGrayTexture(new Rect(suitInfoRects[10].x + j * itemStep_2, suitInfoRects[10].y + i * step, suitInfoRects[10].width, suitInfoRects[10].height), Control.heroSoulManager.suitList_gongji[i].equip[j].iconTex);
                            }
                        }
                        else
                        {
                            GUI.DrawTexture(new Rect(suitInfoRects[10].x + j * itemStep_2, suitInfoRects[10].y + i * step, suitInfoRects[10].width, suitInfoRects[10].height), Control.heroSoulManager.suitList_gongji[i].equip[j].iconTex);
                        }

                        if (GUI.Button(new Rect(suitInfoRects[10].x + j * itemStep_2, suitInfoRects[10].y + i * step, suitInfoRects[10].width, suitInfoRects[10].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
                        {
                            if (sliderControl.IsClick)
                            {
                                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, Control.heroSoulManager.suitList_gongji[i].equip[j].id, -1, null);
                            }
                        }
                    }
                }
                GUI.EndGroup();
                GUI.EndGroup();
                if (sliderControl.IsNeedDrawBar)
                {
                    GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
                }
            }

            // Sub-tab switch, undone when gdata is unfocused or inputManager.GetState() is false.
            // An accepted switch picks the list, recomputes the content height from that list's
            // count and scrolls back to the top.
            tabSelectIndex1 = MyGUI.SelectionGrid(guiRes2.rects[68], tabSelectIndex1, tabString2, tabString2.Length, CommonStyle.selectionGridUpStyle);
            if (tabSelectIndex1 != preTabSelectIndex1)
            {
                Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
                if (!gdata.isFocus || !Control.inputManager.GetState())
                {
                    tabSelectIndex1 = preTabSelectIndex1;
                }
                else
                {
                    preTabSelectIndex1 = tabSelectIndex1;

                    if (tabSelectIndex1 == 0)
                    {
                        sideHeight = Control.heroSoulManager.suitList_fangyu.Count * guiRes2.rects[79].height;
                        swallowShowType = true;
                    }
                    else if (tabSelectIndex1 == 1)
                    {
                        sideHeight = Control.heroSoulManager.suitList_gongji.Count * guiRes2.rects[79].height;
                        swallowShowType = false;
                    }
                    sliderY = 0;
                }
            }

            // One marker per sub-tab when that type's swallow count is above zero.
            if (Control.heroSoulManager.fangyu_swallow_num > 0)
            {
                GUI.DrawTexture(guiRes2.rects[72], guiRes2.images[72]);
            }
            if (Control.heroSoulManager.gongji_swallow_num > 0)
            {
                GUI.DrawTexture(guiRes2.rects[73], guiRes2.images[72]);
            }
        }

        // Returns at once, so nothing more is drawn or handled this frame after the close request.
        if (GUI.Button(playerSkillRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(1);
            return;
        }

        // Main tab switch. Tab 1 is refused with a tip and the frame ends there; other switches
        // are undone when unfocused or GetState() is false. Entering tab 2 sizes its text panels,
        // refreshes both equip counts and shows the defence list scrolled to the top.
        tabSelectIndex = GUI.SelectionGrid(playerSkillRes.rects[18], tabSelectIndex, tabString, 1, CommonStyle.buttonStyle3);
        if (tabSelectIndex != preTabSelectIndex)
        {
            Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
            if (tabSelectIndex == 1)
            {
                tabSelectIndex = preTabSelectIndex;
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "系统暂未开放，敬请期待！"));
                return;
            }

            if (!gdata.isFocus || !Control.inputManager.GetState())
            {
                tabSelectIndex = preTabSelectIndex;
            }
            else
            {
                preTabSelectIndex = tabSelectIndex;
                if (tabSelectIndex == 1)
                {
                    List<MySlot> slots = new List<MySlot>(Control.heroSoulManager.slotDic.Values);
                    SelectSkill(slots[0]);
                }
                else if (tabSelectIndex == 2)
                {
                    SetHeight2();
                    SetHeight3();
                    Control.heroSoulManager.UpdateFangyuEquipCount();
                    Control.heroSoulManager.UpdateGongjiEquipCount();
                    swallowShowType = true;
                    sliderY = 0;

                }
            }
        }

        // Tab-bar badges: one when either suit type has a swallow count above zero, and one when
        // iSkillCanLevelUpCount is positive.
        if (Control.heroSoulManager.gongji_swallow_num > 0 || Control.heroSoulManager.fangyu_swallow_num > 0)
        {
            // 技能吞噬
            GUI.DrawTexture(playerSkillRes.rects[11], playerSkillRes.images[3]);
        }
        if (Control.playerManager.iSkillCanLevelUpCount > 0)
        {
            // 技能升级
            GUI.DrawTexture(playerSkillRes.rects[42], playerSkillRes.images[3]);
        }
    }

    /// <summary>
    /// Applies the same slot selection rules as a click in the slot loop, for callers outside Draw.
    /// </summary>
    public void SelectSkill(MySlot ms)
    {
        selectedSlotId = ms.id;
        if (ms.slotLock == 1)
        {
            if (ms.skill_id != -1)
            {
                showType = 2;
                selectedPS = SelectPlayerSkill(ms.skill_id);
                SetHeight1();
            }
            else
            {
                showType = 3;
            }
        }
        else
        {
            showType = 4;
        }
    }

    /// <summary>
    /// In edit mode the skill tab draws the editable list copy with cancel and save; otherwise it
    /// draws the live array with selection, upgrade hints and the edit button. During a drag, the
    /// grabbed skill's icon follows the pointer.
    /// </summary>
    void DrawPlayerSkill()
    {
        MyGUI.Label(playerSkillRes.rects[19], "技能", CommonText.str30leftStyles[4]);

        Graphics.DrawTextureWithPixBorder(playerSkillRes.rects[17], playerSkillRes.images[17], 10);
        Graphics.DrawTextureWithPixBorder(playerSkillRes.rects[48], playerSkillRes.images[17], 10);
        Graphics.DrawTextureWithPixBorder(playerSkillRes.rects[49], playerSkillRes.images[17], 10);
        GUI.DrawTexture(playerSkillRes.rects[1], playerSkillRes.images[1]);
        GUI.DrawTexture(playerSkillRes.rects[6], playerSkillRes.images[1]);

        GUI.DrawTexture(playerSkillRes.rects[21], playerSkillRes.images[21]);
        GUI.DrawTexture(playerSkillRes.rects[22], playerSkillRes.images[21]);
        GUI.DrawTexture(playerSkillRes.rects[24], playerSkillRes.images[21]);
        GUI.DrawTexture(playerSkillRes.rects[25], playerSkillRes.images[21]);

        GUI.DrawTexture(playerSkillRes.rects[38], playerSkillRes.images[38]);
        GUI.Label(playerSkillRes.rects[64], "当前效果", CommonText.str30middleStyles[10]);
        GUI.Label(playerSkillRes.rects[36], "下一级效果", CommonText.str30middleStyles[0]);

        if (isEditorSkillPos)
        {
            GUI.DrawTexture(playerSkillRes.rects[50], playerSkillRes.images[50]);
            GUI.DrawTexture(playerSkillRes.rects[51], playerSkillRes.images[50]);
            GUI.DrawTexture(playerSkillRes.rects[52], playerSkillRes.images[50]);

            DrawEditorSkill(playerSkills);
        }
        else
        {
            DrawSkillData(PlayerManager.playerSkills);
        }

        DrawSelectSkill();

        if (moving)
        {
            if (dragPlayerSkill != null)
            {
                GUI.DrawTexture(new Rect(mouseposition.x - skillIconRect[0].width / 2, mouseposition.y - skillIconRect[0].width / 2, skillIconRect[0].width, skillIconRect[0].width), dragPlayerSkill.texPicture);
            }
        }
    }

    /// <summary>
    /// Shows list entries 1 to 4 in the four icon squares, and squares past the list end get the
    /// empty overlay. Cancel leaves edit mode without sending anything, and the next edit starts
    /// from a fresh copy; save sends the reordered list.
    /// </summary>
    void DrawEditorSkill(List<PlayerSkill> items)
    {
        int j = 1;
        for (int i = 0; i < skillIconRect.Length; i++)
        {
            if (j < items.Count)
            {
                GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[23]);
                if (items[j].texPicture) GUI.DrawTexture(skillIconRect[i], items[j].texPicture);

                GUI.Label(skillNameRect[i], items[j].strName, CommonText.str20rightStyles[10]);
                GUI.Label(skillLevelRect[i], string.Format("(Lv.{0})", items[j].iBaseLevel), CommonText.str16leftStyles[4]);
                if (items[j].iCurrState == 1)
                {
                    GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[29]);
                }
            }
            else
            {
                GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[29]);
            }

            j++;
        }
        if (MyGUI.Button(playerSkillRes.rects[31], "取消", CommonStyle.buttonStyle32))
        {
            GUIEvent(104);
        }

        if (MyGUI.Button(playerSkillRes.rects[30], "保存", CommonStyle.buttonStyle32))
        {
            GUIEvent(105);
        }
    }
    /// <summary>
    /// Same +1 offset as the editor. A click on an empty slot is ignored, so iClickSkillIndex
    /// always points at an entry of the array.
    /// </summary>
    void DrawSkillData(PlayerSkill[] items)
    {
        // Before the skill list arrives, each icon shows the empty overlay and the buttons are
        // gray placeholders.
        if (items == null)
        {
            for (int i = 0; i < skillIconRect.Length; i++)
            {
                GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[29]);
            }

            MyGUI.Button(playerSkillRes.rects[30], "编辑", CommonStyle.buttonGrayStyle);

            GUI.Label(playerSkillRes.rects[47], "需求角色：--", CommonText.str20middleStyles[10]);
            GUI.Label(playerSkillRes.rects[82], "0", CommonText.str20leftStyles[4]);

            MyGUI.Button(playerSkillRes.rects[31], "升级", CommonStyle.buttonGrayStyle);
            return;
        }
        int j = 1;
        for (int i = 0; i < skillIconRect.Length; i++)
        {
            if (j < items.Length)
            {
                if (items[j].texPicture) GUI.DrawTexture(skillIconRect[i], items[j].texPicture);
                if (j == iSelectedSkillIndex)
                {
                    GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[23]);
                    // Upgrade animation started by PlayUpdateSkillEfect. The scale grows 1.5 per
                    // second from 0.1 and stops once it reaches 1.3, which takes about 0.8
                    // seconds.
                    if (isScaling)
                    {
                        fIconScale += Time.deltaTime * 1.5f;
                        if (fIconScale >= 1.3f)
                        {
                            isScaling = false;
                        }
                        Graphics.DrawScaleTexture(skillIconRect[i], new Vector2(fIconScale, fIconScale), items[j].texPicture);
                    }
                }
                // Level-up hint: an arrow at the icon's top-right corner switches between two
                // heights every 0.3 seconds. With Time.time % 0.6 at 0.2 it uses the upper rect;
                // at 0.4 it uses the lower one, half its height further down.
                if (items[j].canLevelUp)
                {
                    Rect spriteUp = new Rect(skillIconRect[i].x+ skillIconRect[i].width-playerSkillRes.rects[3].width,  playerSkillRes.rects[3].y, playerSkillRes.rects[3].width, playerSkillRes.rects[3].height);
                    Rect spriteDown = new Rect(spriteUp.x,  spriteUp.y + spriteUp.height * 0.5f, spriteUp.width, spriteUp.height);

                    if (Time.time % 0.6f <= 0.3f)
                    {
                        GUI.DrawTexture(spriteUp, playerSkillRes.images[3]);
                    }
                    else
                    {
                        GUI.DrawTexture(spriteDown, playerSkillRes.images[3]);
                    }
                }

                GUI.Label(skillNameRect[i], items[j].strName, CommonText.str20rightStyles[10]);
                GUI.Label(skillLevelRect[i], string.Format("(Lv.{0})", items[j].iBaseLevel), CommonText.str16leftStyles[4]);
                // State 1 entries get the same overlay as empty squares; DrawSelectSkill offers
                // learning for them instead of upgrading.
                if (items[j].iCurrState == 1)
                {
                    GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[29]);
                }
            }
            else
            {
                GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[29]);
            }
            if (GUI.Button(skillIconRect[i], string.Empty, GUIStyle.none) && j < items.Length)
            {
                iClickSkillIndex = j;
                GUIEvent(100);
            }
            j++;
        }
        if (MyGUI.Button(playerSkillRes.rects[30], "编辑", CommonStyle.buttonStyle30))
        {
            GUIEvent(101);
        }
    }

    /// <summary>
    /// Shows the selected skill's current and next descriptions in scrolling groups, its level
    /// requirement and cost with colour indices the skill supplies, and the action button. The
    /// button is live only when canLevelUp: state 1 sends learn (103), otherwise upgrade (102).
    /// When it cannot level up, an iNextRealSkill of -1 shows the max-level label. In edit mode no
    /// button is drawn.
    /// </summary>
    void DrawSelectSkill()
    {
        if (selectSkill != null)
        {
            GUI.BeginGroup(playerSkillRes.rects[7]);
            currDesRect.y = currDesSlide.CurrSlidePos;
            GUI.Label(currDesRect, selectSkill.strDes, CommonText.str22upperleftStyles[10]);
            GUI.EndGroup();
            GUI.BeginGroup(playerSkillRes.rects[43]);
            nextDesRect.y = nextDesSlide.CurrSlidePos;
            GUI.Label(nextDesRect, selectSkill.strNextDes, CommonText.str22upperleftStyles[0]);
            GUI.EndGroup();

            GUI.Label(playerSkillRes.rects[47], string.Format("需求等级：{0}", selectSkill.iUpNeedLevel), CommonText.str20middleStyles[selectSkill.NeedLevelColor]);

            // Falls back to the layout's own cost icon when the skill supplies none.
            if (selectSkill.firUpNeedTex != null)
            {
                GUI.DrawTexture(playerSkillRes.rects[37], selectSkill.firUpNeedTex);
            }
            else
            {
                GUI.DrawTexture(playerSkillRes.rects[37], playerSkillRes.images[37]);
            }

            GUI.Label(playerSkillRes.rects[82], selectSkill.firUpNeedValue.ToString(), CommonText.str20leftStyles[selectSkill.firUpNeedColor]);

            if (!isEditorSkillPos)
            {
                if (!selectSkill.canLevelUp)
                {
                    if (selectSkill.iNextRealSkill==-1)
                    {
                        MyGUI.Button(playerSkillRes.rects[31], "已满级", CommonStyle.buttonGrayStyle);
                    }
                    else if (selectSkill.iCurrState == 1)
                    {
                        MyGUI.Button(playerSkillRes.rects[31], "开启", CommonStyle.buttonGrayStyle);
                    }
                    else
                    {
                        MyGUI.Button(playerSkillRes.rects[31], "升级", CommonStyle.buttonGrayStyle);
                    }
                }
                else
                {
                    if (selectSkill.iCurrState == 1)
                    {
                        if (MyGUI.Button(playerSkillRes.rects[31], "学习", CommonStyle.buttonStyle32))
                        {
                            GUIEvent(103);
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(playerSkillRes.rects[31], "升级", CommonStyle.buttonStyle32))
                        {
                            GUIEvent(102);
                        }
                    }
                }
            }
        }
        else
        {
            GUI.DrawTexture(playerSkillRes.rects[37], playerSkillRes.images[37]);
            GUI.Label(playerSkillRes.rects[47], "需求角色：--", CommonText.str20leftStyles[10]);
            GUI.Label(playerSkillRes.rects[82], "0", CommonText.str20leftStyles[4]);

            if (!isEditorSkillPos)
            {
                MyGUI.Button(playerSkillRes.rects[31], "升级", CommonStyle.buttonGrayStyle);
            }
        }
    }

    /// <summary>
    /// Hold-to-drag detection. At 60 fps, moveDelay grows about 0.0167 per frame while the button
    /// is held. The press point is tested for a draggable icon while the counter sits between 0.14
    /// and 0.15, a single frame at that rate. Once the counter passes 0.15, startMove becomes
    /// moving and the pointer is followed. A release always runs the drop check, then clears the
    /// timer and flags.
    /// </summary>
    private void DragCheck()
    {
        if (moveDelay < moveStep)
        {
            if (Control.inputManager.GetMouseButton(0) && !moving)
            {
                moveDelay += Time.deltaTime;

                if (moveDelay > (moveStep - 0.01f))
                {
                    mouseposition = Control.inputManager.ScaledUIMousePosition;
                    if (!startMove && CheckStartMove(mouseposition))
                    {
                        startMove = true;
                    }
                }
            }
        }

        if (moveDelay > moveStep)
        {
            if (Control.inputManager.GetMouseButton(0))
            {
                if (startMove)
                {
                    moving = true;
                }
                mouseposition = Control.inputManager.ScaledUIMousePosition;
            }
        }

        if (Control.inputManager.GetMouseButtonUp(0))
        {
            mouseposition = Control.inputManager.ScaledUIMousePosition;
            CheckEndMove(mouseposition);
            moveDelay = 0f;
            startMove = false;
            moving = false;
            if (dragSkill != null)
            {
                dragSkill = null;
            }
        }
    }

    /// <summary>
    /// Tests the pressed point against the four slot-tab skill rows and, in edit mode, the four
    /// skill icons, and remembers which skill was grabbed. An edit icon counts only when list entry
    /// i + 1 exists, and that list index is kept for the swap in event 106.
    /// </summary>
    private bool CheckStartMove(Vector2 position)
    {
        bool valid = false;

        for (int i = 0; i < 4; ++i)
        {
            Rect rect = new Rect(skillPos[0].x, skillPos[0].y + i * guiRes1.rects[100].height, skillPos[0].width, skillPos[0].height);
            if (rect.Contains(position))
            {
                valid = true;
                dragSkill = Control.heroSoulManager.skillDic[skillIds[i]];
                break;
            }
        }

        if (isEditorSkillPos)
        {
            for (int i = 0; i < skillIconRect.Length; i++)
            {
                if (skillIconRect[i].Contains(position) && i + 1 < playerSkills.Count)
                {
                    startDragPlayerSkillIndex = i + 1;
                    valid = true;
                    dragPlayerSkill = playerSkills[startDragPlayerSkillIndex];
                    break;
                }
            }
        }

        return valid;
    }

    /// <summary>
    /// On the slot tab, a release over an unlocked slot raises event 9 only when a drag was
    /// started, and a release over a locked slot shows its unlock level either way. On the skill
    /// tab in edit mode, a release over an icon records list index i + 1 and raises event 106.
    /// </summary>
    private void CheckEndMove(Vector2 position)
    {
        if (preTabSelectIndex == 1)
        {
            for (int i = 0; i < 6; ++i)
            {
                if (slotRect[i].Contains(position))
                {
                    int slotid = slotIds[i];
                    if (Control.heroSoulManager.slotDic[slotid].slotLock == 1)
                    {
                        if (startMove)
                        {
                            tempSlotId = (byte)slotid;
                            GUIEvent(9);
                        }
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("武魂等级达到{0}级解锁", Control.heroSoulManager.slotDic[slotid].unlock_level), Color.red));
                    }

                    break;
                }
            }
        }
        else if (preTabSelectIndex == 0)
        {
            if (isEditorSkillPos)
            {
                if (dragPlayerSkill!=null)
                {
                    for (int i = 0; i < skillIconRect.Length; i++)
                    {
                        if (skillIconRect[i].Contains(position))
                        {
                            endDragPlayerSkillIndex = i + 1;
                            GUIEvent(106);
                            break;
                        }
                    }
                }
            }
        }
    }

    //////////////////////player skill begin
    private int startDragPlayerSkillIndex;
    /// <summary>
    /// List indices of the grabbed and target icons for the swap in event 106; both are reset to -1
    /// after it runs.
    /// </summary>
    private int endDragPlayerSkillIndex;
    //////////////////////player skill end
    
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

    /// <summary>
    /// Central dispatcher for buttons and drops. A filterEvent other than -1 lets only that code
    /// through. currentGUIEventType is recorded before the focus and guide checks, so an event
    /// those checks stop is still recorded. Every code except close plays a click sound.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
        {
            return;
        }

        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus)
        {
            return;
        }

        // 引导模式下某些事件被屏蔽
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }

        if (eventType != 1)
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
        }

        switch (eventType)
        {
            case 1:    // 关闭界面
                Control.guiManager.CloseGUI();
                break;
            case 5:    // 升级武魂
                // CHANGE_VALUE receives the slot and the add or reduce flag the button captured.
                Control.heroSoulManager.CHANGE_VALUE(true, tempSlotId, tempType, null);
                break;
            case 6:    // 激活套装
                {
                    // tempStr only chooses the wording. Both branches ask for confirmation showing
                    // the suit's cost and pass the suit id to the activation question.
                    if (tempStr == "攻击")
                    {
                        string questionStirng = string.Format("消耗<color={0}>[{1}金币]</color>可提升攻击等级\n是否进行激活？", CommonText.strTextColors[4], tempSuits.cost);
                        QuestionGUI questionGUI = new QuestionGUI(questionStirng, new HeroSoulActivateQuestion(tempSuits.id), "激活");
                        Control.guiManager.OpenGUI(questionGUI);
                    }
                    else
                    {
                        string questionStirng = string.Format("消耗<color={0}>[{1}金币]</color>可提升防御等级\n是否进行激活？", CommonText.strTextColors[4], tempSuits.cost);
                        QuestionGUI questionGUI = new QuestionGUI(questionStirng, new HeroSoulActivateQuestion(tempSuits.id), "激活");
                        Control.guiManager.OpenGUI(questionGUI);
                    }
                }
                break;
            case 7:    // 吞噬
                Control.heroSoulManager.CheckSwallow(0, tempSuits);
                break;
            case 8:    // 镶嵌技能卸载
                Control.heroSoulManager.DRAG_SKILL(true, -1, (byte)selectedSlotId);
                break;
            case 9:    // 镶嵌技能
                // dragSkill is still set here, because DragCheck calls CheckEndMove, which raises
                // this event, before it clears dragSkill.
                Control.heroSoulManager.DRAG_SKILL(true, dragSkill.iRealSkill, tempSlotId);
                break;
            //////////////////////player skill begin
            case 100:    
                // Reselects and remeasures the descriptions only when a different icon was
                // clicked.
                if (iClickSkillIndex != iSelectedSkillIndex)
                {
                    iSelectedSkillIndex = iClickSkillIndex;
                    SetSelectSkill(iSelectedSkillIndex);
                }
                break;
            case 101:
                // Editing starts from a fresh copy of the array, so a cancelled edit leaves
                // nothing behind.
                isEditorSkillPos = true;
                InitEditorSkillList();
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "拖动技能图标，可以调整技能顺序", CommonText.textColors[11]));
                break;
            case 102:
                if (selectSkill != null)
                {
                    Control.playerManager.HandleUpgradeSkill(true, selectSkill.iBaseSkill);
                }
                break;
            case 103:
                if (selectSkill != null)
                {
                    Control.playerManager.HandleLearnSkill(true, selectSkill.iBaseSkill);
                }
                break;
            case 104: // 取消编辑技能
                isEditorSkillPos = false;
                break;
            case 105: // 保存编辑技能位置
                Control.playerManager.HandleEquipSkill(true, playerSkills);
                break;
            case 106:
                // Swaps the grabbed and target entries in the edit list. Dragging icon 0 (index 1)
                // onto icon 2 (index 3) puts the dragged skill at 3 and the displaced one at 1. A
                // target past the list end, or the same index, changes nothing.
                if (startDragPlayerSkillIndex != -1 && dragPlayerSkill != null)
                {
                    if (startDragPlayerSkillIndex != endDragPlayerSkillIndex)
                    {
                        if (playerSkills.Count > endDragPlayerSkillIndex)
                        {
                            PlayerSkill displacedSkill = playerSkills[endDragPlayerSkillIndex];
                            playerSkills[endDragPlayerSkillIndex] = dragPlayerSkill;
                            playerSkills[startDragPlayerSkillIndex] = displacedSkill;
                        }
                    }
                }
                startDragPlayerSkillIndex = -1;
                endDragPlayerSkillIndex = -1;
                break;
                //////////////////////player skill end
        }
    }

    public void SetFoucs(bool ok)
    {
        // The slider receives focus changes only while the swallow tab is shown.
        gdata.isFocus = ok;
        if (preTabSelectIndex == 2)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    //////////////////////player skill begin

    public void PlayUpdateSkillEfect()
    {
        // Starts the grow animation that DrawSkillData plays on the selected icon.
        fIconScale = 0.1f;
        isScaling = true;
    }

    /// <summary>
    /// Whether the grow animation is running, and its current scale, from 0.1 up to about 1.3.
    /// </summary>
    bool isScaling = false;
    float fIconScale = 0.1f;

    /// <summary>
    /// selectSkill is the array entry shown in the details panel; dragPlayerSkill is the list entry
    /// grabbed in edit mode.
    /// </summary>
    PlayerSkill selectSkill;
    PlayerSkill dragPlayerSkill;

    /// <summary>
    /// Array indices of the selected and last clicked icons. Both carry the +1 offset, so icon 0 is
    /// index 1.
    /// </summary>
    int iSelectedSkillIndex;
    int iClickSkillIndex;

    Slide currDesSlide;
    Slide nextDesSlide;

    Rect currDesRect;
    Rect nextDesRect;

    /// <summary>
    /// Edit mode flag and the list copy it edits; save (105) sends this list.
    /// </summary>
    bool isEditorSkillPos = false;
    List<PlayerSkill> playerSkills;

    //////////////////////player skill end
}
