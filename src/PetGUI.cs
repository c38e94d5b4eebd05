/*
 * Draws the pet window with Unity IMGUI and turns its clicks into pet-management actions. One
 * shared instance is obtained through Instance and set up by Init, which lays out rectangles from
 * five GUIResource layouts and then either asks the pet manager for the pet list or calls
 * LoadPetResource to pick the starting pet, prop and equipment. Each frame Draw calls ShowWindow,
 * which draws the tab strip, the committed tab and the pet row; every button press goes through
 * GUIEvent, which screens it by filter, focus and scene state before changing the selection fields
 * or passing a request to PetManager or opening another window. Action advances the five slides
 * and the model view, and Close frees all resources and drops the shared instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetGUI : IGUI
{
    #region 常量定义
    /// <summary>
    /// Slot codes for the two compose pets, stored in iClickComposPos and passed to
    /// SelectPetGUI.Instance and SetComposePet; SetComposePet treats every value other than
    /// LEFT_COMPOS_PET as the right slot.
    /// </summary>
    public const int LEFT_COMPOS_PET = 1;
    public const int RIGHT_COMPOS_PET = 2;

    /// <summary>
    /// Tab indices are positions in ShowNames, because the tab strip is a one-column SelectionGrid
    /// over that array and returns the index of the clicked label; that is why the values are not
    /// in declaration order (MAIN_TAB_PROP is 1, the second label). Reordering ShowNames requires
    /// renumbering these constants.
    /// </summary>
    public const int MAIN_TAB_ATTRIBUTE = 0;
    public const int MAIN_TAB_DEMON = 4;
    public const int MAIN_TAB_PROP = 1;
    public const int MAIN_TAB_EQUIPMENT = 3;
    public const int MAIN_TAB_LEARN_SKILL = 2;
    /// <summary>
    /// Skill icons per row in the attribute tab's skill grid; DrawSkills uses its own literal 4 for
    /// the learn and compose grids.
    /// </summary>
    public const int SKILL_COUNT_PET_LINE = 4;
    #endregion

    #region 成员定义
    /// <summary>
    /// Holds what the SelectionGrid returned this frame, while iSelectedMainTab is the committed
    /// tab that DrawTab draws; the two differ only in the frame a new label is clicked, until
    /// GUIEvent commits the change.
    /// </summary>
    private int iClickMainTab;
    /// <summary>
    /// Static, so Instance can set the opening tab through clicktag; the value outlives Free
    /// clearing the instance until the next Instance call overwrites it.
    /// </summary>
    private static int iSelectedMainTab;
    /// <summary>
    /// Set by a pet-slot button just before PetGui_OnSwitchPetState, which compares it with
    /// iSelectedPetIndex; the latter is -1 when no pet is selected, and SetModel only accepts a
    /// model whose index equals it.
    /// </summary>
    private int iClickPetIndex;
    private int iSelectedPetIndex;
    /// <summary>
    /// Current pet for the attribute, skill-learning and prop tabs; null makes those tabs draw
    /// zeros and gray buttons and makes pet actions in GUIEvent do nothing.
    /// </summary>
    private Pet selectedPet;
    /// <summary>
    /// The two pets chosen on the compose tab, filled through SetComposePet and cleared when the
    /// player leaves that tab through GUIEvent.
    /// </summary>
    private Pet leftSelectedPet;
    private Pet rightSelectedPet;
    /// <summary>
    /// Which compose slot (LEFT_COMPOS_PET or RIGHT_COMPOS_PET) was clicked last, read when
    /// PetGui_OnOpenSelectComposePet opens the selection window.
    /// </summary>
    private int iClickComposPos;
    /// <summary>
    /// Skill whose icon was pressed in any skill grid, read by PetGui_OnShowSkillDes to fill the
    /// description window.
    /// </summary>
    private PetSkill clickSkill;
    /// <summary>
    /// One tip rectangle and one visibility flag per tab label, index-aligned with ShowNames;
    /// SetShowTips toggles the flags by label text.
    /// </summary>
    private Rect[] tipRects;
    private bool[] showTip;

    /// <summary>
    /// Each label has a newline between its two characters so the text stacks vertically inside the
    /// one-column tab strip.
    /// </summary>
    private string[] ShowNames = { "属\n性", "培\n养", "技\n能", "装\n备", "合\n宠" };

    /// <summary>
    /// Eight pet-slot rectangles and the battle-flag rectangles over them, spaced evenly in Init.
    /// </summary>
    private Rect[] petRects;
    private Rect[] petFlagRects;
    /// <summary>
    /// Width fraction of the experience bars, kept in 0..1 by SetCurrPetInfo and ModifyCurrPetInfo;
    /// it is not recomputed while drawing.
    /// </summary>
    private float fCurrExpRatio = 1.0f;
    private Rect[] propCountRects;
    private Rect[] equipmentRects;

    /// <summary>
    /// Rectangles for up to four upgrade materials in a 2-by-2 grid and the count labels beside
    /// them.
    /// </summary>
    private Rect[] equipmentNeedPropRects;
    private Rect[] equipmentNeedPropCountRects;
    /// <summary>
    /// Scroll areas for the attribute skill grid, the learn-skill grid, both compose skill grids
    /// and the prop grid; each is created in Init, advanced in Action and given its content length
    /// while drawing.
    /// </summary>
    private Slide aptitudeSkillSlide;
    private Slide learnSkillSlide;
    private Slide composeLeftSkillSlide;
    private Slide composeRightSkillSlide;
    private Slide propSlide;
    /// <summary>
    /// Cell background shared by the prop grid and DrawSkills, taken from the prop layout's image
    /// list.
    /// </summary>
    private Texture2D skillBgTex;
    private string[] petPropsAffectAttr;
    /// <summary>
    /// Index into PetManager.petProps of the shown prop; iClickPropIndex is the cell pressed this
    /// frame, compared with it in PetGui_OnSelectProp.
    /// </summary>
    private int iSelectedPropIndex;
    private int iClickPropIndex;
    private PetProp selectedProp;
    /// <summary>
    /// Skill book chosen for learning; its texPicture icon is loaded in SetSelectSkill and released
    /// when it is replaced, when the compose tab is left and in Free.
    /// </summary>
    private Props selectedSkill;
    /// <summary>
    /// Equipment shown in the detail panel, paired with its index in PetManager.petEquipment;
    /// iClickEquipmentIndex is the slot pressed this frame.
    /// </summary>
    private PetEquipment selectedEquipment;
    private int iSelectedEquipmentIndex;
    private int iClickEquipmentIndex;
    /// <summary>
    /// Upgrade material whose slot was pressed, read by PetGui_ShowEquipmentUpProp.
    /// </summary>
    private PetEquipment.LevelUpProp clickEquipmentUpProp;

    /// <summary>
    /// Renders the selected pet's model into a texture that ShowWindow draws over the PetModel
    /// rectangle.
    /// </summary>
    private ModelView modelView;
    private GuiData guiData;
    /// <summary>
    /// One layout per tab; the attribute layout also supplies the window's position and size and
    /// the pet row drawn on most tabs.
    /// </summary>
    private GUIResource attrGuiRes, skillLearnGuiRes, composeGuiRes, usePropGuiRes, equipmentGuiRes;
    /// <summary>
    /// Only read by PetGui_OnBackToDungeonMain, which closes the window when it is positive.
    /// </summary>
    private int iNpcID;
    /// <summary>
    /// Goods ID of the prop LoadPetResource should preselect on the prop tab; set by Instance,
    /// where it defaults to 0.
    /// </summary>
    private static int iWantoSelectPetPropsID;
    /// <summary>
    /// Makes the reset-aptitude confirmation appear once per instance: it turns true when the
    /// dialog is opened, after which presses send the request directly.
    /// </summary>
    private bool hadTipResetApti;
    /// <summary>
    /// Text for the aptitude explanation window, set in Init and shown by PetGui_OnOpenExplainGui.
    /// </summary>
    private string strTips;
    /// <summary>
    /// The shared instance; Instance creates it and Free clears it, so each reopening starts from a
    /// fresh object.
    /// </summary>
    private static PetGUI petGUI;
    #endregion

    #region 构造函数
    /// <summary>
    /// Private so that only Instance creates objects.
    /// </summary>
    private PetGUI() { }
    #endregion
    #region 初始化
    /// <summary>
    /// Registers the five layouts with the GUI manager; the fields are created by Init, so calling
    /// this before Init adds nulls.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.attrGuiRes);
        Control.guiManager.guiResources.Add(this.skillLearnGuiRes);
        Control.guiManager.guiResources.Add(this.composeGuiRes);
        Control.guiManager.guiResources.Add(this.usePropGuiRes);
        Control.guiManager.guiResources.Add(this.equipmentGuiRes);
    }

    /// <summary>
    /// Returns the shared instance, creating it without initialising it; Init still has to be
    /// called on a new object. Every call resets the opening tab and the prop to preselect and
    /// links the instance to the pet manager again.
    /// </summary>
    public static PetGUI Instance(int clicktag = 0, int iSelectPropsID = 0)
    {
        if (petGUI == null)
        {
            petGUI = new PetGUI();
        }
        iSelectedMainTab = clicktag;
        iWantoSelectPetPropsID = iSelectPropsID;
        PlayerManager.petManager.petGUI = petGUI;
        return petGUI;
    }

    public void Init()
    {
        // All five layouts share the attribute layout's origin, because Draw opens one group at
        // guiData.x, guiData.y and every tab draws its own rectangles relative to it.
        this.attrGuiRes = new GUIResource("PetAttributeGUI", true, -1, -1);
        this.skillLearnGuiRes = new GUIResource("PetLearnSkillGUI", true, -1, -1);
        this.composeGuiRes = new GUIResource("PetComposeGUI", true, -1, -1);
        this.usePropGuiRes = new GUIResource("PetUsepropGUI", true, -1, -1);
        this.equipmentGuiRes = new GUIResource("PetEquipmentGUI", true, -1, -1);
        this.guiData = new GuiData();
        this.guiData.isShow = false;
        this.guiData.id = GUIDef.GUI_PetGUI;
        this.guiData.x        = (int)this.attrGuiRes.ox;
        this.guiData.y        = (int)this.attrGuiRes.oy;
        this.guiData.width    = this.attrGuiRes.width;
        this.guiData.height   = this.attrGuiRes.height;
        guiData.isSingleUI = true;
        this.skillBgTex = this.usePropGuiRes.images[23];

        // Rect is a struct, so rrr is a copy; offsetting it by the window origin gives ModelView a
        // screen-space area while the layout rectangle stays relative for the in-group draw in
        // ShowWindow.
        Rect rrr = this.attrGuiRes.rects[(int)AttrRect.PetModel];
        rrr.x += guiData.x;
        rrr.y += guiData.y;
        this.modelView = new ModelView(rrr, null, 0.5f, ViewMode.RenderBufferMode, 0.7f, 512, 512);

        // Each tip sits at the ShowTips rectangle moved down by one label height: i times the tab
        // frame height divided by the five labels, so a 500-pixel frame puts the tips at offsets
        // 0, 100, 200, 300 and 400.
        this.tipRects = new Rect[ShowNames.Length];
        this.showTip = new bool[ShowNames.Length];
        for (int i = 0; i < ShowNames.Length; i++)
        {
            this.tipRects[i] = this.attrGuiRes.rects[(int)AttrRect.ShowTips];
            this.tipRects[i].y += i * this.attrGuiRes.rects[(int)AttrRect.TabOutFrame].height / ShowNames.Length;
            this.showTip[i] = false;
        }
        // Slot spacing is the distance between the first two pet slots; slot i is placed at Pet1.x
        // + i * delta, so Pet1.x 20 and Pet2.x 100 put slot 7 at 580. The battle flags use the
        // same spacing so each one stays above its slot.
        float delta = this.attrGuiRes.rects[(int)AttrRect.Pet2].x - this.attrGuiRes.rects[(int)AttrRect.Pet1].x;
        this.petRects = new Rect[8];
        this.petFlagRects = new Rect[8];
        for (int i = 0; i < 8; i++)
        {
            this.petRects[i] = this.attrGuiRes.rects[(int)AttrRect.Pet1];
            this.petRects[i].x = this.attrGuiRes.rects[(int)AttrRect.Pet1].x + i * delta;
            this.petFlagRects[i] = this.attrGuiRes.rects[(int)AttrRect.BattlePetFlag];
            this.petFlagRects[i].x = this.attrGuiRes.rects[(int)AttrRect.BattlePetFlag].x + i * delta;
        }

        // The same variable is reused for the spacing of the equipment slots, which the material
        // grid below needs; the slot rectangles are stored by PETEQUIP_TYPE value, so those six
        // values index an array of six.
        delta = this.equipmentGuiRes.rects[(int)PetEquipmentRect.Equipment2].x - this.equipmentGuiRes.rects[(int)PetEquipmentRect.Equipment1].x;
        this.equipmentRects = new Rect[6];
        this.equipmentRects[(int)PetEquipment.PETEQUIP_TYPE.PETEQUIP_HELMET] = this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentHelmet];    //头盔
        this.equipmentRects[(int)PetEquipment.PETEQUIP_TYPE.PETEQUIP_CLOTHES] = this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentClothes];    //衣服
        this.equipmentRects[(int)PetEquipment.PETEQUIP_TYPE.PETEQUIP_SHOES] = this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentShoes];        //鞋子
        this.equipmentRects[(int)PetEquipment.PETEQUIP_TYPE.PETEQUIP_BELT] = this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentBelt];        //腰带
        this.equipmentRects[(int)PetEquipment.PETEQUIP_TYPE.PETEQUIP_WARDS] = this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentWards];        //护符
        this.equipmentRects[(int)PetEquipment.PETEQUIP_TYPE.PETEQUIP_NECK_GUARD] = this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentNeckGuard];   //护颈

        this.equipmentNeedPropRects = new Rect[4];
        this.equipmentNeedPropCountRects = new Rect[4];
        // Material slots form two columns and two rows: column i % 2 moves right by the equipment
        // spacing and row i / 2 moves down by the NeepProp3 - NeepProp1 distance, so slot 3 ends
        // up one step right and one step down from slot 1.
        float deltay = this.equipmentGuiRes.rects[(int)PetEquipmentRect.NeepProp3].y - this.equipmentGuiRes.rects[(int)PetEquipmentRect.NeepProp1].y;
        for (int i = 0; i < 4; i++)
        {
            this.equipmentNeedPropRects[i] = this.equipmentGuiRes.rects[(int)PetEquipmentRect.NeepProp1];
            this.equipmentNeedPropRects[i].x += (i % 2) * delta;
            this.equipmentNeedPropRects[i].y += (i / 2) * deltay;
            this.equipmentNeedPropCountRects[i] = this.equipmentGuiRes.rects[(int)PetEquipmentRect.NeepPropCount1];
            this.equipmentNeedPropCountRects[i].x += (i % 2) * delta;
            this.equipmentNeedPropCountRects[i].y += (i / 2) * deltay;
        }

        // Slides are given screen-space areas (layout rectangle plus window origin) because they
        // read input from Control.inputManager, while the grids they scroll are drawn with
        // group-relative rectangles.
        this.aptitudeSkillSlide = new Slide(OffsetRect(this.attrGuiRes.rects[(int)AttrRect.Maneuvers], this.guiData.x, this.guiData.y),
                                            Control.inputManager, -1, SlideType.LeftRight, 1000f);

        this.learnSkillSlide = new Slide(OffsetRect(this.skillLearnGuiRes.rects[(int)LearnSkillRect.Slide], this.guiData.x, this.guiData.y),
                                                    Control.inputManager, -1, SlideType.UpDown, 1000f);

        this.composeLeftSkillSlide = new Slide(OffsetRect(this.composeGuiRes.rects[(int)ComposeRect.LeftSkills], this.guiData.x, this.guiData.y),
                                                Control.inputManager, -1, SlideType.UpDown, 1000f);

        this.composeRightSkillSlide = new Slide(OffsetRect(this.composeGuiRes.rects[(int)ComposeRect.RightSkills], this.guiData.x, this.guiData.y),
                                                    Control.inputManager, -1, SlideType.UpDown, 1000f);

        this.propSlide = new Slide(OffsetRect(this.usePropGuiRes.rects[(int)PropsRect.Slide], this.guiData.x, this.guiData.y),
                                        Control.inputManager, -1, SlideType.UpDown, 1000f);
        strTips="1.攻击资质决定攻击、暴击属性；防御资质决定防御、破防属性；\n2.体力资质决定生命、韧性属性；成长值决定生命、攻击属性；\n3.敏捷资质决定命中、闪避属性；\n";
        // Without pet data, Init only asks the pet manager for all pets and returns, so the
        // selected pet, prop and equipment stay unset until LoadPetResource runs.
        if (PetManager.isHadGetInfo == false)
        {
            PlayerManager.petManager.HandleGetAllPet(true);
            return;
        }
        else
        {
            LoadPetResource();
        }
    }

    /// <summary>
    /// Loads icons and models, refreshes prop counts and real attributes, then chooses the starting
    /// pet, prop and equipment. Every battle-state pet calls SetCurrPetInfo and overwrites the one
    /// before, so the last such pet wins; with none, slot 0 is selected.
    /// </summary>
    public void LoadPetResource()
    {
        PlayerManager.petManager.LoadIcons();
        PlayerManager.petManager.LoadPetModels();
        PlayerManager.petManager.ModifyAllPropCount();
        PlayerManager.petManager.ModifyPetRealAttr();
        if (PetManager.allPets != null && PetManager.allPets.Count > 0)
        {
            bool hadSelecteBattelPet = false;
            int index = 0;
            foreach(Pet p in PetManager.allPets)
            {
                if (p != null)
                {
                    // Guard against division by zero; 30 life out of 120 gives 0.25, which sizes
                    // the life bar on the attribute tab.
                    if (p.iMaxLife == 0)
                    {
                        p.fLifeRatio = 0f;
                    }
                    else
                    {
                        p.fLifeRatio = (float)p.iLife / p.iMaxLife;
                    }

                    //将宠物洗练道具的实时拥有数量存放到宠物中
                    p.resetAptitudeGoods.HaveCount=Control.packageManager.GetPropsNumByID(p.resetAptitudeGoods.iGoods);
                    // index only advances for non-null entries, so it equals the list position
                    // only while no earlier entry is null.
                    if (p.isBattleState)
                    {
                        this.SetCurrPetInfo(p, index);
                        hadSelecteBattelPet = true;
                    }
                    index++;
                }
            }
            if (hadSelecteBattelPet == false)
            {
                petGUI.SetCurrPetInfo(PetManager.allPets[0], 0);
            }
        }

        // The last prop whose goods ID matches iWantoSelectPetPropsID is chosen; with no match the
        // first prop is. ModifyUseTime then receives selectedPet, which is null when there are no
        // pets.
        if (PetManager.petProps != null && PetManager.petProps.Length > 0)
        {
            bool hadGoodsInBag = false;
            for (int i = 0; i < PetManager.petProps.Length; i++)
            {
                if (PetManager.petProps[i].iGoods == iWantoSelectPetPropsID)
                {
                    this.iSelectedPropIndex = i;
                    selectedProp = PetManager.petProps[i];
                    hadGoodsInBag = true;
                }
            }
            if (hadGoodsInBag == false)
            {
                this.iSelectedPropIndex = 0;
                selectedProp = PetManager.petProps[0];
            }
            selectedProp.ModifyUseTime(this.selectedPet);
        }

        // The first equipment entry is always the initial detail selection.
        if (PetManager.petEquipment != null && PetManager.petEquipment.Length > 0)
        {
            iSelectedEquipmentIndex = 0;
            selectedEquipment = PetManager.petEquipment[iSelectedEquipmentIndex];
        }
    }
    //形成可供操作的区域
    private Rect OffsetRect(Rect src, float x, float y)
    {
        // src arrives as a copy, so shifting it returns a moved rectangle and leaves the layout's
        // own rectangle untouched.
        src.x += x;
        src.y += y;
        return src;
    }
    #endregion
    #region 销毁
    /// <summary>
    /// Releases the model view, all five layouts, the skill-book icon and the pet icons and models,
    /// then unlinks from the pet manager and clears the shared instance, so a later Instance call
    /// builds a new object with fresh fields.
    /// </summary>
    public void Free()
    {
        modelView.Free();
        attrGuiRes.Free();
        skillLearnGuiRes.Free();
        usePropGuiRes.Free();
        composeGuiRes.Free();
        equipmentGuiRes.Free();
        attrGuiRes = skillLearnGuiRes = null;

        if (selectedSkill != null && selectedSkill.texPicture != null)
        {
            Resource.FreeIcon(selectedSkill.strPictureName);
        }

        PlayerManager.petManager.FreeIcons();
        PlayerManager.petManager.FreePetModels();
        PlayerManager.petManager.petGUI = null;
        petGUI = null;
    }
    #endregion
    #region 打开、关闭操作
    public void Open()
    {
        this.guiData.isShow = true;
    }

    public void Close()
    {
        // Prop counts are refreshed before the window is closed, and Free runs at once, so a
        // closed window cannot be shown again without Instance and Init.
        PlayerManager.petManager.ModifyAllPropCount();
        this.guiData.isShow = false;
        Free();
    }
    #endregion
    #region 绘制函数
    /// <summary>
    /// All tab drawing happens inside one group at the window origin, which is why layout
    /// rectangles are used without offsets while drawing.
    /// </summary>
    public void Draw()
    {
        if (this.guiData != null && this.guiData.isShow)
        {
            GUI.BeginGroup(new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height));
            ShowWindow(this.guiData.id);
            GUI.EndGroup();
        }
    }
    /// <summary>
    /// Draw order is title, tab strip, tip badges, tab-change event, current tab, pet row with
    /// model (not on the compose tab) and close button. DrawTab reads iSelectedMainTab after
    /// GUIEvent may have committed a click, so a new tab draws in the same frame.
    /// </summary>
    private void ShowWindow(int iWindowID)
    {
        //文本
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.PetText], "宠物", CommonText.str30leftStyles[(int)CommonText.NormalColor.LIGHT_GREEN]);

        //标签
        this.iClickMainTab = GUI.SelectionGrid(this.attrGuiRes.rects[(int)AttrRect.TabOutFrame], iSelectedMainTab, ShowNames, 1, CommonStyle.buttonStyle50);
        // Badges are drawn over the labels of tabs whose showTip flag SetShowTips has set.
        for (int i = 0; i < this.showTip.Length; i++)
            if (this.showTip[i])
                GUI.DrawTexture(this.tipRects[i], this.attrGuiRes.images[(int)AttrRect.ShowTips]);

        // If GUIEvent returns early (filter, focus or scene check), iSelectedMainTab is left as it
        // was and the grid shows the old tab again next frame.
        if (this.iClickMainTab != iSelectedMainTab)
        {
            GUIEvent(GuiMainEvent.PetGui_OnClickMainTabEvent);
        }

        DrawTab();

        // This test uses the clicked value, so the pet row and model disappear from the frame in
        // which the compose tab is clicked.
        if (this.iClickMainTab != MAIN_TAB_DEMON)
        {
            DrawAllPets(PetManager.allPets);
            this.modelView.Show();
            // Unity objects convert to bool, so the texture is drawn only once the model view has
            // produced a render target.
            if (modelView.RenderTarget)
            {
                GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.PetModel], modelView.RenderTarget);
            }
        }

        if (GUI.Button(this.attrGuiRes.rects[(int)AttrRect.CloseButton], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(GuiMainEvent.GuiMainEvent_OnCancel);
        }
    }

    /// <summary>
    /// Draws eight slots: empty backgrounds, then each pet's selection frame, icon, battle flag and
    /// invisible click button, then an add button in the first free slot. With three pets, slots
    /// 0–2 hold pets, slot 3 gets the add icon and 4–7 stay empty.
    /// </summary>
    private void DrawAllPets(List<Pet> pets)
    {
        Graphics.DrawTextureWithPixBorder(this.attrGuiRes.rects[(int)AttrRect.TeamPetsOutFrame],
                                            this.attrGuiRes.images[(int)AttrRect.TeamPetsOutFrame], 10);

        GUI.DrawTexture(  this.attrGuiRes.rects[(int)AttrRect.RideFrame],this.attrGuiRes.images[(int)AttrRect.RideFrame]);
        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.TeamPetText], this.attrGuiRes.images[(int)AttrRect.TeamPetText]);

        int activePetCount = 0;
        // With no pets activePetCount stays 0, so slot 0 receives the add button below.
        if (pets == null || pets.Count <= 0)
        {
            for (int i = 0; i < petRects.Length; i++)
            {
                GUI.DrawTexture(this.petRects[i], this.attrGuiRes.images[(int)AttrRect.PetNormalIcon]);
            }
        }
        else if (pets != null && pets.Count > 0)
        {
            activePetCount = pets.Count;
            for (int i = 0; i < this.petRects.Length; i++)
            {
                GUI.DrawTexture(this.petRects[i], this.attrGuiRes.images[(int)AttrRect.PetNormalIcon]);
                // Slots past the list keep only their background; pets past the eighth are not
                // shown.
                if (pets.Count <= i)
                {
                    continue;
                }

                // The frame is drawn before the icon so the pet icon appears on top of it.
                if (iSelectedPetIndex == i)
                {
                    GUI.DrawTexture(this.petRects[i], CommonTexture2.SelectFrameCircle);
                }
                if (pets[i].icon != null)
                {
                    GUI.DrawTexture(this.petRects[i], pets[i].icon);
                }
                //战斗状态绘画
                if (pets[i].isBattleState == true)
                {
                    GUI.DrawTexture(this.petFlagRects[i], this.attrGuiRes.images[(int)AttrRect.BattlePetFlag]);
                }

                // An invisible button over the whole slot; pressing it stores the slot index and
                // lets GUIEvent switch the selection.
                if (GUI.Button(this.petRects[i], string.Empty, GUIStyle.none))
                {
                    iClickPetIndex = i;
                    GUIEvent(GuiMainEvent.PetGui_OnSwitchPetState);
                }

            }
        }

        // The add button appears in slot activePetCount only while that slot exists, so with eight
        // or more pets there is none.
        if (activePetCount >= 0 && activePetCount < this.petRects.Length)
        {
            GUI.DrawTexture(petRects[activePetCount], this.attrGuiRes.images[(int)AttrRect.TeamPetAddIcon]);
            if (GUI.Button(this.petRects[activePetCount], string.Empty, GUIStyle.none))
            {
                GUIEvent(GuiMainEvent.PetGui_OnSearchPet);
            }
        }
        
        // With a selected pet, level, name, rename, release, battle toggle and show buttons are
        // live; otherwise the three action buttons are drawn gray and their results ignored.
        if (selectedPet != null)
        {
            MyGUI.Label(this.attrGuiRes.rects[(int)AttrRect.PetLevel], string.Format("Lv.{0}", selectedPet.iLevel),
                        CommonText.str30middleStyles[(int)CommonText.NormalColor.LIGHT_GREEN]);
            // The corner badge marks pets whose isNormalPet is false.
            if (!selectedPet.isNormalPet)
            {
                GUI.DrawTexture(attrGuiRes.rects[(int)AttrRect.IconRightCorner], attrGuiRes.images[(int)AttrRect.IconRightCorner]);
            }
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.PetName], selectedPet.strName, CommonText.str26middleStyles[(int)CommonText.NormalColor.YELLOW]);
            if (GUI.Button(this.attrGuiRes.rects[(int)AttrRect.ModifyPetName], string.Empty, CommonStyle.modifyNameStyle))
            {
                GUIEvent(GuiMainEvent.PetGui_OnOpenModifyNameGui);
            }

            if (MyGUI.Button(this.attrGuiRes.rects[(int)AttrRect.Release], "放生", CommonStyle.buttonStyle))
            {
                GUIEvent(GuiMainEvent.PetGui_OnRelease);
            }

            // The rest and join buttons share one rectangle: a battling pet offers rest, any other
            // pet offers join.
            if (selectedPet.isBattleState)
            {
                if (MyGUI.Button(this.attrGuiRes.rects[(int)AttrRect.QuitBattle], "休息", CommonStyle.buttonStyle))
                {
                    GUIEvent(GuiMainEvent.PetGui_OnQuitBattle);
                }
            }
            else if (MyGUI.Button(this.attrGuiRes.rects[(int)AttrRect.QuitBattle], "参战", CommonStyle.buttonStyle35))
            {
                GUIEvent(GuiMainEvent.PetGui_OnAddBattle);
            }

            if (MyGUI.Button(this.attrGuiRes.rects[(int)AttrRect.ShowPet], "展示", CommonStyle.buttonStyle))
            {
                GUIEvent(GuiMainEvent.PetGui_OnShowPet);
            }
        }
        else
        {
            MyGUI.Button(this.attrGuiRes.rects[(int)AttrRect.Release], "放生", CommonStyle.buttonGrayStyle);
            MyGUI.Button(this.attrGuiRes.rects[(int)AttrRect.QuitBattle], "休息", CommonStyle.buttonGrayStyle);
            MyGUI.Button(this.attrGuiRes.rects[(int)AttrRect.ShowPet], "展示", CommonStyle.buttonGrayStyle);
        }
    }
    /// <summary>
    /// Draws the committed tab; a value outside the five tab constants draws no tab content.
    /// </summary>
    private void DrawTab()
    {
        switch (iSelectedMainTab)
        {
            case MAIN_TAB_ATTRIBUTE:
                DrawAttributeTab();
                break;
            case MAIN_TAB_DEMON:
                DrawComposeTab();
                break;
            case MAIN_TAB_PROP:
                DrawUsePropTab(PetManager.petProps);
                break;
            case MAIN_TAB_EQUIPMENT:
                DrawEquipmentTab(PetManager.petEquipment);
                break;
            case MAIN_TAB_LEARN_SKILL:
                DrawLearnSkillTab();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Draws the fixed labels and bar backgrounds, then either zeros and a gray reset button (no
    /// pet) or the pet's values, aptitude bars, buttons and skill grid. The early return for a pet
    /// without skills comes before BeginGroup, so no group is left open.
    /// </summary>
    private void DrawAttributeTab()
    {
        //---宠物属性
        Graphics.DrawTextureWithPixBorder(this.attrGuiRes.rects[(int)AttrRect.AttrFrame],
                                            this.attrGuiRes.images[(int)AttrRect.AttrFrame], 60);
        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.AttrFrameText], this.attrGuiRes.images[(int)AttrRect.AttrFrameText]);

        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.LifeText],   "生\u3000\u3000命:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.EnergyText], "能\u3000\u3000量:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.AttackText], "攻\u3000\u3000击:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.PoFangText], "破\u3000\u3000防:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.TenacityText],"韧\u3000\u3000性:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);

        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.DodgeText],   "闪\u3000\u3000避:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.DefenseText], "防\u3000\u3000御:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.CritText],    "暴\u3000\u3000击:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.HitText],     "命\u3000\u3000中:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.WalkText],    "速\u3000\u3000度:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.SavvyAptitudeText],  "攻击资质:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.PowerAptitudeText],  "防御资质:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.DefenceAptitudeText],  "成  长  值:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.PetAgeText], "寿  命  值:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.PhysiqueAptitudeText],   "体力资质:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.attrGuiRes.rects[(int)AttrRect.AgilityAptitudeText],  "敏捷资质:", CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);

        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.SavvyAptitudeBg],  this.attrGuiRes.images[(int)AttrRect.AptitudeBg]);
        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.PowerAptitudeBg],  this.attrGuiRes.images[(int)AttrRect.AptitudeBg]);
        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.DefenceAptitudeBg],  this.attrGuiRes.images[(int)AttrRect.AptitudeBg]);

        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.PhysiqueAptitudeBg],  this.attrGuiRes.images[(int)AttrRect.AptitudeBg]);
        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.AgilityAptitudeBg],  this.attrGuiRes.images[(int)AttrRect.AptitudeBg]);
        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.PethpProgressBg],  this.attrGuiRes.images[(int)AttrRect.AptitudeBg]);
        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.HpProgressBg],  this.attrGuiRes.images[(int)AttrRect.HpProgressBg]);

        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.Acst1], this.attrGuiRes.images[(int)AttrRect.Acst1]);
        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.Acst2], this.attrGuiRes.images[(int)AttrRect.Acst2]);
        GUI.DrawTexture(this.attrGuiRes.rects[(int)AttrRect.ResetAptitudeGoodsIcon], this.attrGuiRes.images[(int)AttrRect.ResetAptitudeGoodsIcon]);

        // An invisible button over the reset-goods icon opens the explanation window filled with
        // strTips.
        if (GUI.Button(attrGuiRes.rects[(int)AttrRect.ResetAptitudeGoodsIcon], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(GuiMainEvent.PetGui_OnOpenExplainGui);
        }
        if (null == this.selectedPet)
        {
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.AttackValue], "0", CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.PoFangValue], "0", CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.LifeValue], "0", CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.MaxLifeValue ], "0", CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.TenacityValue], "0", CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.DodgeValue], "0", CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.DefenseValue], "0", CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.CritValue], "0", CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.HitValue], "0", CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.SpeedValue], "0", CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);

            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.PowerAptitudeValue], "0", CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.PhysiqueAptitudeValue], "0", CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.DefenceAptitudeValue], "0", CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.AgilityAptitudeValue], "0", CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.SavvyAptitudeValue], "0", CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.LifeAptitudeValue], "0", CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);

            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.SkillStudyCount], "0/0", CommonText.str16middleStyles[(int)CommonText.NormalColor.WHITE]);
            MyGUI.Button(this.attrGuiRes.rects[(int)AttrRect.ResetAptitude], "洗练", CommonStyle.buttonGrayStyle);
        }
        else
        {
            // Width comes from fCurrExpRatio, which is refreshed only when the pet is selected or
            // ModifyCurrPetInfo runs.
            GUI.DrawTexture(RatioWidthRect(this.attrGuiRes.rects[(int)AttrRect.PetExpProgress], this.fCurrExpRatio),
                                            this.attrGuiRes.images[(int)AttrRect.ExpProgress]);

            // The LifeValue rectangle carries iRealMaxHP and MaxLifeValue carries iRealMaxEnergy,
            // lining up with the life and energy captions drawn at LifeText and EnergyText.
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.LifeValue], selectedPet.iRealMaxHP.ToString(), CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);

            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.MaxLifeValue ], selectedPet.iRealMaxEnergy.ToString(), CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);

            // The SkillStudyCount rectangle shows current experience over experience needed, e.g.
            // "150/600".
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.SkillStudyCount], string.Format("{0}/{1}", selectedPet.iCurExpe, selectedPet.iUpdateExpe),
                      CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);

            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.AttackValue], selectedPet.iRealAttack.ToString(), CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.PoFangValue], selectedPet.iRealPoFang.ToString(), CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.TenacityValue], selectedPet.iRealTenacity.ToString(), CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.DodgeValue], selectedPet.iRealDodge.ToString(), CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.DefenseValue], selectedPet.iRealDefense.ToString(), CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.CritValue], selectedPet.iRealCrit.ToString(), CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.HitValue], selectedPet.iRealHit.ToString(), CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.attrGuiRes.rects[(int)AttrRect.SpeedValue], selectedPet.fMoveSpeed.ToString(), CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            //洗练道具个数，洗练道具名称的绘制
            if (selectedPet.resetAptitudeGoods != null)
            {
                // The count colour is chosen by indexing the size-24 style array with iCountColor;
                // the goods icon is then drawn over the Acst2 decoration.
                GUI.Label(this.attrGuiRes.rects[(int)AttrRect.ResetAptitudeGoodsCountText], string.Format("{0}/{1}", selectedPet.resetAptitudeGoods.HaveCount, selectedPet.resetAptitudeGoods.iNeedCount), CommonText.str24middleStyles[selectedPet.resetAptitudeGoods.iCountColor]);
                GUI.Label(this.attrGuiRes.rects[(int)AttrRect.ResetAptitudeGoodsNameText], selectedPet.resetAptitudeGoods.strName, CommonText.str24middleStyles[(int)CommonText.NormalColor.WHITE]);
                GUI.DrawTexture(attrGuiRes.rects[(int)AttrRect.Acst2], selectedPet.resetAptitudeGoods.icon);
            }

            // Each bar is its background rectangle scaled by one of the pet's precomputed ratios,
            // e.g. 0.5 fills half; the ratios are used as given.
            GUI.DrawTexture(RatioWidthRect(this.attrGuiRes.rects[(int)AttrRect.SavvyAptitudeProgress], selectedPet.fSavvyAptitudeRatio), this.attrGuiRes.images[(int)AttrRect.HpProgressPI]);  //攻击资质分割线
            GUI.DrawTexture(RatioWidthRect(this.attrGuiRes.rects[(int)AttrRect.PethpProgress], selectedPet.fLifeRatio), this.attrGuiRes.images[(int)AttrRect.HpProgressPI]);    //寿命分割线
            GUI.DrawTexture(RatioWidthRect(this.attrGuiRes.rects[(int)AttrRect.PowerAptitudeProgress], selectedPet.fPowerAptitudeRatio), this.attrGuiRes.images[(int)AttrRect.HpProgressPI]);       //防御资质分割线
            GUI.DrawTexture(RatioWidthRect(this.attrGuiRes.rects[(int)AttrRect.PhysiqueAptitudeProgress], selectedPet.fPhysiqueAptitudeRatio), this.attrGuiRes.images[(int)AttrRect.HpProgressPI]);   //体力资质分割线
            GUI.DrawTexture(RatioWidthRect(this.attrGuiRes.rects[(int)AttrRect.DefenceAptitudeProgress], selectedPet.fDefenseAptitudeRatio), this.attrGuiRes.images[(int)AttrRect.HpProgressPI]);       //成长值分割线
            GUI.DrawTexture(RatioWidthRect(this.attrGuiRes.rects[(int)AttrRect.AgilityAptitudeProgress], selectedPet.fAgilityAptitudeRatio), this.attrGuiRes.images[(int)AttrRect.HpProgressPI]); //敏捷资质分割线

            MyGUI.Label(attrGuiRes.rects[(int)AttrRect.LifeAptitudeValue], selectedPet.iLife + "/" + selectedPet.iMaxLife, CommonText.str14middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            MyGUI.Label(attrGuiRes.rects[(int)AttrRect.SavvyAptitudeValue], selectedPet.iSavvyAptitude + "/" + selectedPet.iMaxSavvyAptitude, CommonText.str14middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            MyGUI.Label(attrGuiRes.rects[(int)AttrRect.PowerAptitudeValue], selectedPet.iPowerAptitude + "/" + selectedPet.iMaxPowerAptitude, CommonText.str14middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            MyGUI.Label(attrGuiRes.rects[(int)AttrRect.DefenceAptitudeValue], selectedPet.iDefenseAptitude + "/" + selectedPet.iMaxDefenseAptitude, CommonText.str14middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            MyGUI.Label(attrGuiRes.rects[(int)AttrRect.PhysiqueAptitudeValue], selectedPet.iPhysiqueAptitude + "/" + selectedPet.iMaxPhysiqueAptitude, CommonText.str14middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            MyGUI.Label(attrGuiRes.rects[(int)AttrRect.AgilityAptitudeValue], selectedPet.iAgilityAptitude + "/" + selectedPet.iMaxAgilityAptitude, CommonText.str14middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);

            // This button switches to the prop tab through PetGui_OnSwitchToAttr.
            if (MyGUI.Button(attrGuiRes.rects[(int)AttrRect.ChangeName], string.Empty, CommonStyle.addButtonRectStyle))
            {
                GUIEvent(GuiMainEvent.PetGui_OnSwitchToAttr);
            }

            if (MyGUI.Button(attrGuiRes.rects[(int)AttrRect.ResetAptitude], "洗练", CommonStyle.buttonStyle))
            {
                GUIEvent(GuiMainEvent.PetGui_ResetAptitude);
            }

            if (selectedPet.skills == null || selectedPet.skills.Count <= 0)
            {
                return;
            }
            // Cell n sits in column n % 4 and row n / 4, sized by the Skill2 rectangle and shifted
            // by the slide position; SkillStart only supplies the cell size, since x and y are
            // overwritten. Skill 5 lands in column 1, row 1.
            GUI.BeginGroup(attrGuiRes.rects[(int)AttrRect.Maneuvers]);

            Rect skillRect = new Rect(attrGuiRes.rects[(int)AttrRect.SkillStart]);
            int iSkillCunt = 0;
            foreach (PetSkill skill in selectedPet.skills)
            {
                skillRect.x = (iSkillCunt % SKILL_COUNT_PET_LINE) * attrGuiRes.rects[(int)AttrRect.Skill2].width;
                skillRect.y = (iSkillCunt / SKILL_COUNT_PET_LINE) * attrGuiRes.rects[(int)AttrRect.Skill2].height + aptitudeSkillSlide.CurrSlidePos;
                GUI.DrawTexture(skillRect, attrGuiRes.images[(int)AttrRect.SkillFram]);
                if (skill.icon)
                {
                    GUI.DrawTexture(skillRect, skill.icon);
                }
                // The && chain means the invisible button is only created while the window has
                // focus, and a press counts only when the slide also reports IsClick.
                if (guiData.isFocus && GUI.Button(skillRect, string.Empty, GUIStyle.none) && aptitudeSkillSlide.IsClick)
                {
                    clickSkill = skill;
                    GUIEvent(GuiMainEvent.PetGui_OnShowSkillDes);
                }
                iSkillCunt++;
            }
            // Content length is the row count rounded up times the row height: six skills give 6 /
            // 4 + 1 = 2 rows.
            aptitudeSkillSlide.MaxLength = ((iSkillCunt / SKILL_COUNT_PET_LINE) + (iSkillCunt % SKILL_COUNT_PET_LINE > 0 ? 1 : 0)) * attrGuiRes.rects[(int)AttrRect.Skill2].height;

            GUI.EndGroup();
            //---结束
        }
    }
    /// <summary>
    /// Keeps the left edge and scales only the width: a 200-wide rectangle at ratio 0.3 becomes 60
    /// wide.
    /// </summary>
    private Rect RatioWidthRect(Rect rect, float ratio)
    {
        return new Rect(rect.x, rect.y, rect.width * ratio, rect.height);
    }
    /// <summary>
    /// Shows the learning rules, the current pet's skills and the skill-book slot; the slot always
    /// opens SelectPetSkillGUI, and the study button is live only once a book is chosen. GUIEvent
    /// additionally requires a selected pet.
    /// </summary>
    private void DrawLearnSkillTab()
    {
        Graphics.DrawTextureWithPixBorder(this.skillLearnGuiRes.rects[(int)LearnSkillRect.Frame],
                                            this.skillLearnGuiRes.images[(int)LearnSkillRect.Frame], 60);
        GUI.DrawTexture(this.skillLearnGuiRes.rects[(int)LearnSkillRect.ExplainFrame],
                        this.skillLearnGuiRes.images[(int)LearnSkillRect.ExplainFrame]);
        GUI.DrawTexture(this.skillLearnGuiRes.rects[(int)LearnSkillRect.ItemButton],
                        this.skillLearnGuiRes.images[(int)LearnSkillRect.ItemButton]);
        GUI.Label(this.skillLearnGuiRes.rects[(int)LearnSkillRect.Explain],"说明:", CommonText.str24leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.skillLearnGuiRes.rects[(int)LearnSkillRect.ExplainText], "\n1.当宠物技能不足2个时，学习技能必定增加技能\n"
                                                    + "2.当宠物技能达到2个后，学习技能较大概率顶替已有技能，较小概率额外增加技能\n"
                                                    +"3.当宠物技能达到4个后，学习技能只会顶替已有技能", CommonText.str16upperleftStyles[(int)CommonText.NormalColor.YELLOW]);
        if (this.selectedPet != null)
        {
            DrawSkills(this.selectedPet.skills,
                        this.skillLearnGuiRes.rects[(int)LearnSkillRect.Slide],
                        this.skillLearnGuiRes.rects[(int)LearnSkillRect.Start],
                        this.skillLearnGuiRes.rects[(int)LearnSkillRect.Duration],
                        this.learnSkillSlide);
        }

        // Without a book the slot shows an empty frame and hint text, and the study button is
        // gray.
        if (this.selectedSkill == null)
        {
            GUI.DrawTexture(this.skillLearnGuiRes.rects[(int)LearnSkillRect.ItemFrame],
                            this.skillLearnGuiRes.images[(int)LearnSkillRect.ItemFrame]);
            if (GUI.Button(this.skillLearnGuiRes.rects[(int)LearnSkillRect.ItemButton],
                            string.Empty,
                            CommonStyle.circleEmptyButtonStyle))
            {
                GUIEvent(GuiMainEvent.PetGui_OnOpenSelectSkillGui);
            }
            GUI.Label(this.skillLearnGuiRes.rects[(int)LearnSkillRect.ItemText],
                       "点击放入技能书",
                       CommonText.str20leftStyles[(int)CommonText.NormalColor.DEEP_YELLOW]);
            MyGUI.Button(skillLearnGuiRes.rects[(int)LearnSkillRect.Study], "学习", 
                                    CommonStyle.buttonGrayStyle);
        }
        else
        {
            // The invisible button is placed before the book icon is drawn, so the icon shows on
            // top while the whole slot still reacts to clicks.
            if (GUI.Button(this.skillLearnGuiRes.rects[(int)LearnSkillRect.ItemButton],
                            string.Empty,
                            GUIStyle.none))
            {
                GUIEvent(GuiMainEvent.PetGui_OnOpenSelectSkillGui);
            }
            GUI.DrawTexture(this.skillLearnGuiRes.rects[(int)LearnSkillRect.ItemButton],
                            this.selectedSkill.texPicture);
            GUI.Label(this.skillLearnGuiRes.rects[(int)LearnSkillRect.ItemText],
                       this.selectedSkill.strName,
                       CommonText.str22leftStyles[(int)CommonText.NormalColor.WHITE]);
            if (MyGUI.Button(skillLearnGuiRes.rects[(int)LearnSkillRect.Study],
                         "学习",
                         CommonStyle.buttonStyle))
            {
                GUIEvent(GuiMainEvent.PetGui_OnLearnSkill);
            }
        }
    }
    /// <summary>
    /// Each filled slot shows name, four aptitude bars, values, icon and skill grid; an empty slot
    /// shows a placeholder. Either slot opens the pet picker with its slot code. bPreviewDisable
    /// starts true and turns false when either slot is empty, and only true enables preview and
    /// compose.
    /// </summary>
    private void DrawComposeTab()
    {
        Graphics.DrawTextureWithPixBorder(this.composeGuiRes.rects[(int)ComposeRect.Frame],
                                            this.composeGuiRes.images[(int)ComposeRect.Frame], 60);
        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.SelectPetFrame],
                        this.composeGuiRes.images[(int)ComposeRect.SelectPetFrame]);
        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.SelectPetExplain],
                        this.composeGuiRes.images[(int)ComposeRect.SelectPetExplain]);

        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.ResultPetExplain],
                        this.composeGuiRes.images[(int)ComposeRect.SelectPetExplain]);

        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.ResultPetIcon],
                        this.composeGuiRes.images[(int)ComposeRect.ResultPetIcon]);

        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.RightIconFrame],
                        this.composeGuiRes.images[(int)ComposeRect.ResultPetIcon]);

        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.ComSavvyApt],"攻击资质:", 
                                                        CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.ComPowerApt],"防御资质:", 
                                                        CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.ComLifeApt],"成  长 值:", 
                                                        CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.ComLifeText], "寿  命 值:", 
                                                        CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.ComPhysqApt],"体力资质:", 
                                                        CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.ComAgilityApt],"敏捷资质:", 
                                                        CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);

        
        //预览区
        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewSavvyApt], "攻击资质:", 
                                                              CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewPowerApt], "防御资质:", 
                                                              CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewLifeApt],  "成  长 值:", 
                                                              CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewLifeValue], "寿  命 值:", 
                                                              CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewPhysqApt], "体力资质:", 
                                                              CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);
        GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewAgilityApt], "敏捷资质:", 
                                                              CommonText.str16leftStyles[(int)CommonText.NormalColor.YELLOW]);

        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.ComAgilityValueBg], this.composeGuiRes.images[(int)ComposeRect.ComskillValueBg]);
        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.ComPowerValueBg], this.composeGuiRes.images[(int)ComposeRect.ComskillValueBg]);
        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.ComSavvyValueBg], this.composeGuiRes.images[(int)ComposeRect.ComskillValueBg]);
        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.ComLifeValueBg], this.composeGuiRes.images[(int)ComposeRect.ComskillValueBg]);
        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.ComPhyValueBg], this.composeGuiRes.images[(int)ComposeRect.ComskillValueBg]);
        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.ResultSkillFram], this.composeGuiRes.images[(int)ComposeRect.ComskillValueBg]);
        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.ResultSkillValueBg], this.composeGuiRes.images[(int)ComposeRect.ComskillValueBg]);
        GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.ComskillValueBg], this.composeGuiRes.images[(int)ComposeRect.ComskillValueBg]);
        

        bool bPreviewDisable = true;
        if (leftSelectedPet != null)
        {
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.LeftPetName], leftSelectedPet.strName, CommonText.str24leftStyles[(int)CommonText.NormalColor.LIGHT_GREEN]);
            //防御资质
            GUI.DrawTexture(RatioWidthRect(this.composeGuiRes.rects[(int)ComposeRect.ComResultSkillFramBg], leftSelectedPet.fPowerAptitudeRatio), 
                this.composeGuiRes.images[(int)ComposeRect.ExpProgress]);
           
            //体力资质
            GUI.DrawTexture(RatioWidthRect(this.composeGuiRes.rects[(int)ComposeRect.ComResultPowerBg],leftSelectedPet.fPhysiqueAptitudeRatio),
                this.composeGuiRes.images[(int)ComposeRect.ExpProgress]);
            
            //成长值
            GUI.DrawTexture(RatioWidthRect(this.composeGuiRes.rects[(int)ComposeRect.ComResultDefendBg],leftSelectedPet.fDefenseAptitudeRatio),
                this.composeGuiRes.images[(int)ComposeRect.ExpProgress]);

            //敏捷资质
            GUI.DrawTexture(RatioWidthRect(this.composeGuiRes.rects[(int)ComposeRect.ComResultAgilityBg],leftSelectedPet.fAgilityAptitudeRatio),
                this.composeGuiRes.images[(int)ComposeRect.ExpProgress]);
           
            // Left-pet values go into the layout rectangles named here; each rectangle receives
            // exactly the field written beside it.
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.LeftPowerApiValue], leftSelectedPet.iPowerAptitude.ToString(),
                CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewPowerValue],  leftSelectedPet.iDefenseAptitude.ToString(),
                CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.ComSavvyValue], leftSelectedPet.iSavvyAptitude.ToString(),
                CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.ComLifeValue],  leftSelectedPet.iLife.ToString(),
                CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.ComPhyValue], leftSelectedPet.iPhysiqueAptitude.ToString(),
                CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.ComAgilityValue], leftSelectedPet.iAgilityAptitude.ToString(),
                CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            
            GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.LeftPetIcon], leftSelectedPet.icon);
            DrawSkills(leftSelectedPet.skills,
                        this.composeGuiRes.rects[(int)ComposeRect.LeftSkills],
                        this.composeGuiRes.rects[(int)ComposeRect.LeftSkillStart],
                        this.composeGuiRes.rects[(int)ComposeRect.LeftSkillDuration],
                        this.composeLeftSkillSlide);

            // The button goes after the icon so clicking a filled left slot reopens the picker for
            // that slot.
            if (GUI.Button(composeGuiRes.rects[(int)ComposeRect.LeftPetIcon], string.Empty, GUIStyle.none))
            {
                iClickComposPos = LEFT_COMPOS_PET;
                GUIEvent(GuiMainEvent.PetGui_OnOpenSelectComposePet);
            }
        }
        else
        {
            GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.NoPetIcon], this.composeGuiRes.images[(int)ComposeRect.NoPetIcon1]);
            if (GUI.Button(composeGuiRes.rects[(int)ComposeRect.LeftPetIcon], string.Empty, GUIStyle.none))
            {
                iClickComposPos = LEFT_COMPOS_PET;
                GUIEvent(GuiMainEvent.PetGui_OnOpenSelectComposePet);
            }
            bPreviewDisable = false;
        }

        // Mirrors the left slot with the right-side rectangles and composeRightSkillSlide.
        if (rightSelectedPet != null)
        {
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.RightPetName],
                      rightSelectedPet.strName, CommonText.str24leftStyles[(int)CommonText.NormalColor.LIGHT_GREEN]);

            //防御资质
            GUI.DrawTexture(RatioWidthRect(this.composeGuiRes.rects[(int)ComposeRect.ComResultPowerBg2],rightSelectedPet.fPowerAptitudeRatio),
                this.composeGuiRes.images[(int)ComposeRect.ExpProgress]);
            //体力资质
            GUI.DrawTexture(RatioWidthRect(this.composeGuiRes.rects[(int)ComposeRect.ComResultDefendBg2], rightSelectedPet.fPhysiqueAptitudeRatio), 
                this.composeGuiRes.images[(int)ComposeRect.ExpProgress]);
            //成长值
            GUI.DrawTexture(RatioWidthRect(this.composeGuiRes.rects[(int)ComposeRect.ComResultAgilityBg2], rightSelectedPet.fDefenseAptitudeRatio), 
                this.composeGuiRes.images[(int)ComposeRect.ExpProgress]);
            //敏捷资质
            GUI.DrawTexture(RatioWidthRect(this.composeGuiRes.rects[(int)ComposeRect.ComResultSkillFramBg2], rightSelectedPet.fAgilityAptitudeRatio), 
                this.composeGuiRes.images[(int)ComposeRect.ExpProgress]);

            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewPowerApiValue], rightSelectedPet.iPowerAptitude.ToString(),
                CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewAgilityAptValue],
                      rightSelectedPet.iSavvyAptitude.ToString(),
                      CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewAgilityValue],
                      rightSelectedPet.iLife.ToString(),
                      CommonText.str16leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewPhyValue],
                      rightSelectedPet.iPhysiqueAptitude.ToString(),
                      CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewAgilityValue1],
                      rightSelectedPet.iAgilityAptitude.ToString(),
                      CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            GUI.Label(this.composeGuiRes.rects[(int)ComposeRect.PreviewDefendValue],
                      rightSelectedPet.iDefenseAptitude.ToString(),
                      CommonText.str16middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);

            GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.RightPetIcon], rightSelectedPet.icon);
            DrawSkills(rightSelectedPet.skills,
                        this.composeGuiRes.rects[(int)ComposeRect.RightSkills],
                        this.composeGuiRes.rects[(int)ComposeRect.RightSkillStart],
                        this.composeGuiRes.rects[(int)ComposeRect.RightSkillDuration],
                        this.composeRightSkillSlide);
            if (GUI.Button(composeGuiRes.rects[(int)ComposeRect.RightPetIcon],
                            string.Empty,
                            GUIStyle.none))
            {
                iClickComposPos = RIGHT_COMPOS_PET;
                GUIEvent(GuiMainEvent.PetGui_OnOpenSelectComposePet);
            }
        }
        else
        {
            GUI.DrawTexture(this.composeGuiRes.rects[(int)ComposeRect.NoPetIcon1],
                            this.composeGuiRes.images[(int)ComposeRect.NoPetIcon1]);
            if (GUI.Button(composeGuiRes.rects[(int)ComposeRect.RightPetIcon],
                            string.Empty,
                            GUIStyle.none))
            {
                iClickComposPos = RIGHT_COMPOS_PET;
                GUIEvent(GuiMainEvent.PetGui_OnOpenSelectComposePet);
            }
            
            bPreviewDisable = false;
        }


        // With either slot empty both buttons are drawn gray and their results ignored; GUIEvent
        // also rechecks that both pets are set.
        if (!bPreviewDisable)
        {
            MyGUI.Button(this.composeGuiRes.rects[(int)ComposeRect.Preview],
                           "预览",CommonStyle.buttonGrayStyle);
            MyGUI.Button(this.composeGuiRes.rects[(int)ComposeRect.Compose],
                           "合成", CommonStyle.buttonGrayStyle);
        }
        else
        {
            if (MyGUI.Button(this.composeGuiRes.rects[(int)ComposeRect.Preview],
                       "预览",CommonStyle.buttonStyle))
            {
                GUIEvent(GuiMainEvent.PetGui_OnShowPreview);
            }
            if (MyGUI.Button(this.composeGuiRes.rects[(int)ComposeRect.Compose],
                         "合成",  CommonStyle.buttonStyle))
            {
                GUIEvent(GuiMainEvent.PetGui_OnCompose);
            }
        }
    }
    /// <summary>
    /// The upper panel depends on the selected prop's AffectType, and the lower part is a
    /// six-column grid of all pet props with counts. Without a selected prop only the two use
    /// buttons are drawn, gray.
    /// </summary>
    private void DrawUsePropTab(PetProp[] petProps)
    {
        Graphics.DrawTextureWithPixBorder(this.usePropGuiRes.rects[(int)PropsRect.Frame],
                                            this.usePropGuiRes.images[(int)PropsRect.Frame], 60);
        GUI.DrawTexture(this.usePropGuiRes.rects[(int)PropsRect.Item],
                        this.usePropGuiRes.images[(int)PropsRect.Item]);
        GUI.DrawTexture(this.usePropGuiRes.rects[(int)PropsRect.Explain],
                        this.usePropGuiRes.images[(int)PropsRect.Explain]);
        if (this.selectedProp != null)
        {
            GUI.DrawTexture(this.usePropGuiRes.rects[(int)PropsRect.ItemIcon],
                            this.selectedProp.icon);
            GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.PetName],
                        this.selectedProp.strName,
                        CommonText.str26leftStyles[(int)CommonText.NormalColor.LIGHT_GREEN]);

            // EExp shares the default label, so any type not listed also draws the experience
            // panel; EAptitude is still matched by its own case although it is written after
            // default.
            switch (this.selectedProp.AffectType)
            {
                case EPetAttribute.ELife:
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddSkillCount],
                                "宠物等级:",
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.YELLOW]);
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.CurrLife],
                                "当前寿命:",
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.YELLOW]);
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddLifeText],
                                "每次提升:",
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.YELLOW]);
                    if (this.selectedPet != null)
                    {
                        GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddSkillValue],
                                    this.selectedPet.iLevel.ToString(),
                                    CommonText.str20leftStyles[(int)CommonText.NormalColor.LIGHT_GREEN]);
                        GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.CurrLifeValue],
                                    this.selectedPet.iLife.ToString(),
                                    CommonText.str20leftStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
                    }
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddLifeValue],
                                this.selectedProp.iAffectValue.ToString(),
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.LIGHT_GREEN]);
                    // Single use needs at least one item and multiple use at least two, so with
                    // HaveCount 1 only the single-use button is live.
                    if (this.selectedProp.HaveCount > 0)
                    {
                        if (MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.Use],
                                      "使用1次", CommonStyle.buttonStyle))
                        {
                            GUIEvent(GuiMainEvent.PetGui_OnUseProp);
                        }
                    }
                    else
                    {
                        MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.Use],
                                      "使用1次", CommonStyle.buttonGrayStyle);
                    }
                    if (this.selectedProp.HaveCount > 1)
                    {
                        if (MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.UseMultiTim],
                                  "使用多次", CommonStyle.buttonStyle))
                        {
                            GUIEvent(GuiMainEvent.PetGui_OnUseMulipleProp);
                        }
                    }
                    else
                    {
                        MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.UseMultiTim],
                                  "使用多次", CommonStyle.buttonGrayStyle);
                    }
                    break;
                case EPetAttribute.EExp:
                default:
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddSkillCount],
                                "宠物等级:",
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.YELLOW]);
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.CurrLife],
                                "当前经验:",
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.YELLOW]);
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddLifeText],
                                "每次提升:",
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.YELLOW]);

                    GUI.DrawTexture(this.usePropGuiRes.rects[(int)PropsRect.LifeProgressBg], 
                                    this.usePropGuiRes.images[(int)PropsRect.ProgressBg]);
                    if (this.selectedPet != null)
                    {
                        GUI.DrawTexture(RatioWidthRect(this.usePropGuiRes.rects[(int)PropsRect.LifeProgressBg], this.fCurrExpRatio),
                                        this.usePropGuiRes.images[(int)PropsRect.Progress]);

                        GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddSkillValue],
                                    this.selectedPet.iLevel.ToString(),
                                    CommonText.str20leftStyles[(int)CommonText.NormalColor.LIGHT_GREEN]);
                        GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.CurrLifeValue],
                                    this.selectedPet.iCurExpe.ToString(),
                                    CommonText.str20middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
                    }
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddLifeValue],
                                this.selectedProp.iAffectValue.ToString(),
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.LIGHT_GREEN]);
                    
                    if (this.selectedProp.HaveCount > 0)
                    {
                        if (MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.Use],
                                       "使用1次", CommonStyle.buttonStyle))
                        {
                            GUIEvent(GuiMainEvent.PetGui_OnUseProp);
                        }
                    }
                    else
                    {
                        MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.Use],
                                       "使用1次", CommonStyle.buttonGrayStyle);
                    }

                    if (this.selectedProp.HaveCount > 1)
                    {
                        if (MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.UseMultiTim],
                                      "使用多次", CommonStyle.buttonStyle))
                        {
                            GUIEvent(GuiMainEvent.PetGui_OnUseMulipleProp);
                        }
                    }
                    else
                    {
                        MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.UseMultiTim],
                                      "使用多次", CommonStyle.buttonGrayStyle);
                    }
                    break;
                case EPetAttribute.EAptitude:
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddSkillCount],
                                "剩余次数:",
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.YELLOW]);
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.CurrLife],
                                string.Format("{0}:", this.selectedProp.strAffectAptitude),
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.YELLOW]);
                    GUI.DrawTexture(this.usePropGuiRes.rects[(int)PropsRect.LifeProgressBg], this.usePropGuiRes.images[(int)PropsRect.ProgressBg]);
                    GUI.DrawTexture(RatioWidthRect(this.usePropGuiRes.rects[(int)PropsRect.LifeProgressBg], this.selectedProp.fAptitudeRatio),
                                    this.usePropGuiRes.images[(int)PropsRect.Progress]);
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddLifeText],
                                "每次提升:",
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.YELLOW]);
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddLifeValue],
                                this.selectedProp.iAffectValue.ToString(),
                                CommonText.str20leftStyles[(int)CommonText.NormalColor.LIGHT_GREEN]);
                    GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.CurrLifeValue],
                                this.selectedProp.iCurrAptitudeValue.ToString(),
                                CommonText.str20middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
                    // Aptitude props show the remaining uses and have only one use button; it is
                    // live when iSurUseTime is positive and at least one item is owned, and a
                    // count of zero or less is shown in red.
                    if (this.selectedProp.iSurUseTime > 0)
                    {
                        GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddSkillValue],
                                    this.selectedProp.iSurUseTime.ToString(),
                                    CommonText.str20leftStyles[(int)CommonText.NormalColor.LIGHT_GREEN]);
                        if (this.selectedProp.HaveCount > 0)
                        {
                            if (MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.UseAptitude],
                                          "使用", CommonStyle.buttonStyle))
                            {
                                GUIEvent(GuiMainEvent.PetGui_OnUseProp);
                            }
                        }
                        else
                        {
                            MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.UseAptitude],
                                  "使用", CommonStyle.buttonGrayStyle);
                        }
                    }
                    else
                    {
                        GUI.Label(this.usePropGuiRes.rects[(int)PropsRect.AddSkillValue],
                                    this.selectedProp.iSurUseTime.ToString(),
                                    CommonText.str20leftStyles[(int)CommonText.NormalColor.RED]);
                        MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.UseAptitude],
                                      "使用", CommonStyle.buttonGrayStyle);
                    }
                    break;
            }
            if (this.selectedProp != null)
            {
                if (MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.Canuse],
                              "获取途径", CommonStyle.buttonStyle))
                {
                    GUIEvent(GuiMainEvent.PetGui_SelectedProp);
                }
            }
            else
            {
                MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.Canuse],
                              "获取途径", CommonStyle.buttonGrayStyle);
            }

        }
        else
        {
            MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.Use],
                   "使用1次", CommonStyle.buttonGrayStyle);
            MyGUI.Button(this.usePropGuiRes.rects[(int)PropsRect.UseMultiTim],
                          "使用多次", CommonStyle.buttonGrayStyle);
        }

        //道具区
        if (petProps != null && petProps.Length > 0)
        {
            // Cell x is column (index % 6) times the Duration width plus Start.x minus
            // SlideFrame.x, making it relative to the group; y is row (index / 6) times the
            // Duration height plus the slide position. Prop 7 lands in column 1, row 1.
            GUI.BeginGroup(this.usePropGuiRes.rects[(int)PropsRect.SlideFrame]);

            Rect skillRect = new Rect(this.usePropGuiRes.rects[(int)PropsRect.Start]);
            Rect countRect = new Rect(this.usePropGuiRes.rects[(int)PropsRect.StartCount]);
            Rect countFrameRect = new Rect(this.usePropGuiRes.rects[(int)PropsRect.StartCountFrame]);

            // Offsets of the count label and its frame from the first cell, taken once from the
            // layout so every cell carries them at the same relative spot.
            float countDetaX = this.usePropGuiRes.rects[(int)PropsRect.StartCount].x - this.usePropGuiRes.rects[(int)PropsRect.Start].x;
            float countDetaY = this.usePropGuiRes.rects[(int)PropsRect.StartCount].y - this.usePropGuiRes.rects[(int)PropsRect.Start].y;

            float countFrameDetaX = this.usePropGuiRes.rects[(int)PropsRect.StartCountFrame].x - this.usePropGuiRes.rects[(int)PropsRect.Start].x;
            float countFrameDetaY = this.usePropGuiRes.rects[(int)PropsRect.StartCountFrame].y - this.usePropGuiRes.rects[(int)PropsRect.Start].y;

            int iIndex = 0;
            foreach (PetProp prop in petProps)
            {
                skillRect.x = (iIndex % 6) * this.usePropGuiRes.rects[(int)PropsRect.Duration].width + this.usePropGuiRes.rects[(int)PropsRect.Start].x - usePropGuiRes.rects[(int)PropsRect.SlideFrame].x;
                skillRect.y = (iIndex / 6) * this.usePropGuiRes.rects[(int)PropsRect.Duration].height + propSlide.CurrSlidePos;

                countRect.x = skillRect.x + countDetaX;
                countRect.y = skillRect.y + countDetaY;

                countFrameRect.x = skillRect.x + countFrameDetaX;
                countFrameRect.y = skillRect.y + countFrameDetaY;

                GUI.DrawTexture(skillRect, this.skillBgTex);
                // Props not owned keep their icon but drawn in gray.
                if (prop.HaveCount > 0)
                {
                    GUI.DrawTexture(skillRect, prop.icon);
                }
                else
                {
                    Graphics.DrawGrayTexture(skillRect, prop.icon);
                }
                GUI.DrawTexture(countFrameRect, this.usePropGuiRes.images[(int)PropsRect.CountFrame]);
                // The count text style is picked from the size-16 array by the prop's iCountColor.
                MyGUI.Label(countRect, prop.HaveCount.ToString(), CommonText.str16middleStyles[prop.iCountColor], 1.0f);

                // Highlight drawn over the icon for the selected prop.
                if (iIndex == iSelectedPropIndex)
                {
                    GUI.DrawTexture(skillRect, CommonTexture2.SelectFrameSquare);
                }
                if (guiData.isFocus && GUI.Button(skillRect, string.Empty, GUIStyle.none) && propSlide.IsClick)
                {
                    iClickPropIndex = iIndex;
                    GUIEvent(GuiMainEvent.PetGui_OnSelectProp);
                }
                iIndex++;
            }
            // Content length is the row count rounded up: 13 props give 13 / 6 + 1 = 3 rows of
            // Duration height.
            propSlide.MaxLength = ((iIndex / 6) + (iIndex % 6 > 0 ? 1 : 0)) * this.usePropGuiRes.rects[(int)PropsRect.Duration].height;
            GUI.EndGroup();
        }
    }
    /// <summary>
    /// Draws frames, six equipment slots and a detail panel with level, current and next effect, up
    /// to four upgrade materials, level requirement and an upgrade button live only when canLevelUp
    /// is true.
    /// </summary>
    private void DrawEquipmentTab(PetEquipment[] equipments)
    {
        Graphics.DrawTextureWithPixBorder(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentTab],
                                            this.equipmentGuiRes.images[(int)PetEquipmentRect.EquipmentTab], 60);
        GUI.DrawTexture(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentFrame],
                        this.equipmentGuiRes.images[(int)PetEquipmentRect.EquipmentFrame]);

        for (int i = 0; i < this.equipmentNeedPropRects.Length; i++)
        {
            GUI.DrawTexture(this.equipmentNeedPropRects[i],
                            this.equipmentGuiRes.images[(int)PetEquipmentRect.NeepPropr]);
        }
        GUI.DrawTexture(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentExplain],
                        this.equipmentGuiRes.images[(int)PetEquipmentRect.EquipmentExplain]);

        GUI.DrawTexture(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentBelt],
                        this.equipmentGuiRes.images[(int)PetEquipmentRect.NeepPropr]);
        GUI.DrawTexture(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentHelmet],
                        this.equipmentGuiRes.images[(int)PetEquipmentRect.NeepPropr]);
        GUI.DrawTexture(this.equipmentGuiRes.rects[(int)PetEquipmentRect.AddLifeText],
                        this.equipmentGuiRes.images[(int)PetEquipmentRect.NeepPropr]);
        GUI.DrawTexture(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentClothes],
                        this.equipmentGuiRes.images[(int)PetEquipmentRect.NeepPropr]);
        GUI.DrawTexture(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentNeckGuard],
                        this.equipmentGuiRes.images[(int)PetEquipmentRect.NeepPropr]);
        GUI.DrawTexture(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentShoes],
                        this.equipmentGuiRes.images[(int)PetEquipmentRect.NeepPropr]);

        Graphics.DrawTextureWithPixBorder(this.equipmentGuiRes.rects[(int)PetEquipmentRect.AddComskillFram],
                                            this.equipmentGuiRes.images[(int)PetEquipmentRect.AddComskillFram], 50);
        GUI.DrawTexture(this.equipmentGuiRes.rects[(int)PetEquipmentRect.AddComskillFramText],
                       this.equipmentGuiRes.images[(int)PetEquipmentRect.AddComskillFramText]);

        GUI.Label(this.equipmentGuiRes.rects[(int)PetEquipmentRect.LifeCurr], "当前属性：", CommonText.str24middleStyles[(int)CommonText.NormalColor.GREEN]);
        GUI.Label(this.equipmentGuiRes.rects[(int)PetEquipmentRect.NextLevel], "下级属性：", CommonText.str24middleStyles[(int)CommonText.NormalColor.GREEN]);        
        //工具栏
        if (equipments != null)
        {
            // Slot i shows equipments[i]; equipmentRects was filled by PETEQUIP_TYPE value, so the
            // array position is also the slot's type. Slots past the array show the Badget image
            // and cannot be clicked.
            for (int i = 0; i < this.equipmentRects.Length; i++)
            {
                if (i < equipments.Length)
                {
                    if (i == iSelectedEquipmentIndex)
                    {
                        GUI.DrawTexture(this.equipmentRects[i], CommonTexture2.SelectFrameSquare);
                    }
                    if (equipments[i].icon)
                    {
                        GUI.DrawTexture(this.equipmentRects[i], equipments[i].icon);
                    }
                    if (GUI.Button(equipmentRects[i], string.Empty, GUIStyle.none))
                    {
                        iClickEquipmentIndex = i;
                        GUIEvent(GuiMainEvent.PetGui_OnSwitchEquipment);
                    }
                }
                else
                {
                    GUI.DrawTexture(this.equipmentRects[i], this.equipmentGuiRes.images[(int)PetEquipmentRect.Badget]);
                }
            }
        }

        if (this.selectedEquipment != null)
        {
            GUI.DrawTexture(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentItem],
                            this.equipmentGuiRes.images[(int)PetEquipmentRect.NeepPropr]);
            GUI.DrawTexture(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentItem],
                            this.selectedEquipment.icon);
            MyGUI.Label(this.equipmentGuiRes.rects[(int)PetEquipmentRect.LevelName],
                            string.Format("{0}级 {1}", selectedEquipment.iLevel, selectedEquipment.strName),
                            CommonText.str22middleStyles[(int)CommonText.NormalColor.YELLOW], 1.0f);
            GUI.Label(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentAttribute],
                            this.selectedEquipment.strCurrAffect,
                            CommonText.str22leftStyles[(int)CommonText.NormalColor.YELLOW]);
            GUI.Label(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentNextAttribute],
                            this.selectedEquipment.strNextAffect,
                            CommonText.str22leftStyles[(int)CommonText.NormalColor.BLUE]);
            
            // A material slot past the array or holding null shows the Badget image; otherwise
            // icon, frame and needed count, coloured by iCountColor, with a button that stores the
            // material for PetGui_ShowEquipmentUpProp.
            if (this.selectedEquipment.upProps != null)
            {
                for (int i = 0; i < this.equipmentNeedPropRects.Length; i++)
                {
                    if (i >= this.selectedEquipment.upProps.Length || this.selectedEquipment.upProps[i] == null)
                    {
                        GUI.DrawTexture(this.equipmentNeedPropRects[i], this.equipmentGuiRes.images[(int)PetEquipmentRect.Badget]);
                    }
                    else
                    {
                        GUI.DrawTexture(this.equipmentNeedPropRects[i], this.selectedEquipment.upProps[i].icon);
                        GUI.DrawTexture(this.equipmentNeedPropRects[i], this.equipmentGuiRes.images[(int)PetEquipmentRect.Frame]);
                        GUI.Label(this.equipmentNeedPropCountRects[i],
                                    this.selectedEquipment.upProps[i].iNeedCount.ToString(),
                                    CommonText.str16middleStyles[this.selectedEquipment.upProps[i].iCountColor]);
                        if (GUI.Button(equipmentNeedPropRects[i], string.Empty, GUIStyle.none))
                        {
                            clickEquipmentUpProp = this.selectedEquipment.upProps[i];
                            GUIEvent(GuiMainEvent.PetGui_ShowEquipmentUpProp);
                        }

                    }
                }
            }
            // Builds Unity rich-text colour tags: the caption in the yellow text colour and the
            // required level in needPlayerLevelColor.
            GUI.Label(this.equipmentGuiRes.rects[(int)PetEquipmentRect.Level],
                    string.Format("<color={0}>角色等级:</color><color={1}>{2}</color>", CommonText.strTextColors[(int)CommonText.NormalColor.YELLOW], 
                                                selectedEquipment.needPlayerLevelColor, selectedEquipment.needPlayerLevel),
                    CommonText.str18middleStyles[(int)CommonText.NormalColor.LIGHT_YELLOW]);
            
            if (this.selectedEquipment.canLevelUp)
            {
                if (MyGUI.Button(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentLevelUp],
                              "升级", CommonStyle.buttonStyle))
                {
                    GUIEvent(GuiMainEvent.PetGui_OnEquipmentLevelUp);
                }
            }
            else
            {
                MyGUI.Button(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentLevelUp],
                                  "升级", CommonStyle.buttonGrayStyle);
            }
        }
        else
        {
            // With no equipment selected the text fields are empty and the upgrade button is a
            // gray plain GUI.Button with no effect.
            GUI.Label(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentAttribute],
                        string.Empty, CommonText.str22leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Label(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentNextAttribute],
                            string.Empty, CommonText.str22leftStyles[(int)CommonText.NormalColor.WHITE]);
            GUI.Button(this.equipmentGuiRes.rects[(int)PetEquipmentRect.EquipmentLevelUp],
                        string.Empty, CommonStyle.buttonGrayStyle);
        }
    }
    /// <summary>
    /// Shared skill grid for the learn tab and both compose slots, four per row like the attribute
    /// grid. An empty or null list draws eight background cells and leaves slide.MaxLength
    /// unchanged; otherwise every skill gets a clickable cell and MaxLength becomes rounded-up rows
    /// times duration.height, e.g. 5 skills give 2 rows.
    /// </summary>
    private void DrawSkills(List<PetSkill> skills, Rect area, Rect start, Rect duration, Slide slide)
    {
        if (skills == null || skills.Count <= 0)
        {
            GUI.BeginGroup(area);

            Rect skillRect = new Rect(start);
            for (int i = 0; i < 8; i++)
            {
                skillRect.x = (i % 4) * duration.width;
                skillRect.y = (i / 4) * duration.height + slide.CurrSlidePos;

                GUI.DrawTexture(skillRect, this.skillBgTex);
            }
            GUI.EndGroup();
            return;
        }

        GUI.BeginGroup(area);

        Rect skillRect2 = new Rect(start);
        int iSkillCunt = 0;
        foreach (PetSkill skill in skills)
        {
            skillRect2.x = (iSkillCunt % 4) * duration.width;
            skillRect2.y = (iSkillCunt / 4) * duration.height + slide.CurrSlidePos;
            GUI.DrawTexture(skillRect2, this.skillBgTex);
            if (skill.icon)
            {
                GUI.DrawTexture(skillRect2, skill.icon);
            }
            if (guiData.isFocus && GUI.Button(skillRect2, string.Empty, GUIStyle.none) && slide.IsClick)
            {
                clickSkill = skill;
                GUIEvent(GuiMainEvent.PetGui_OnShowSkillDes);
            }
            iSkillCunt++;
        }
        slide.MaxLength = ((iSkillCunt / 4) + (iSkillCunt % 4 > 0 ? 1 : 0)) * duration.height;
        GUI.EndGroup();
    }
    #endregion
    #region 设置/获取操作
    /// <summary>
    /// Called back by the pet picker with the slot code it was opened with; a null pet empties that
    /// slot.
    /// </summary>
    public void SetComposePet(int pos, Pet pet)
    {
        if (pos == LEFT_COMPOS_PET)
        {
            leftSelectedPet = pet;
        }
        else
        {
            rightSelectedPet = pet;
        }
    }
    //选择了技能书中的哪个技能
    public void SetSelectSkill(Props prop)
    {
        // The previous book's icon is released only when a different object replaces it and its
        // icon is loaded, so choosing the same book again keeps its texture; the new book's icon
        // is then loaded at 60 by 60. Passing null clears the selection.
        if (selectedSkill != null && selectedSkill != prop && selectedSkill.texPicture != null)
        {
            Resource.FreeIcon(selectedSkill.strPictureName);
        }
        selectedSkill = prop;
        if (selectedSkill != null)
        {
            selectedSkill.texPicture = Resource.GetIcon(selectedSkill.strPictureName, 60, 60, false);
        }
    }
    /// <summary>
    /// Recomputes the experience fraction for the current pet after its values change: 150 of 600
    /// gives 0.25, a zero on either side gives 0, and experience above the threshold is clamped to
    /// 1. It also refreshes the remaining uses of the selected prop.
    /// </summary>
    public void ModifyCurrPetInfo()
    {
        if (selectedPet != null)
        {
            if (this.selectedPet.iCurExpe == 0 || this.selectedPet.iUpdateExpe == 0)
            {
                this.fCurrExpRatio = 0;
            }
            else
            {
                this.fCurrExpRatio = (float)selectedPet.iCurExpe / selectedPet.iUpdateExpe;
            }
            this.fCurrExpRatio = Mathf.Clamp(this.fCurrExpRatio, 0f, 1f);
            if (selectedProp != null)
            {
                selectedProp.ModifyUseTime(this.selectedPet);
            }
        }
    }

    /// <summary>
    /// Matching compares full label text, newline included, so name must equal an entry of
    /// ShowNames exactly; several equal labels would all be set.
    /// </summary>
    public void SetShowTips(string name, bool ok)
    {
        for (int i = 0; i < ShowNames.Length; i++)
            if (ShowNames[i] == name)
                this.showTip[i] = ok;
    }
    /// <summary>
    /// null clears the model, index and pet. Otherwise the model, index and experience fraction are
    /// set, using the same rules as ModifyCurrPetInfo, and selectedPet is assigned before
    /// ModifyUseTime so the prop is refreshed against the new pet.
    /// </summary>
    public void SetCurrPetInfo(Pet pet, int index)
    {
        if (pet == null)
        {
            iSelectedPetIndex = -1;
            this.modelView.SetModel(null);
            selectedPet = null;
            return;
        }
        this.modelView.SetModel(pet.modelShow);
        this.iSelectedPetIndex = index;

        if (pet.iCurExpe == 0 || pet.iUpdateExpe == 0)
        {
            this.fCurrExpRatio = 0;
        }
        else
        {
            this.fCurrExpRatio = (float)pet.iCurExpe / pet.iUpdateExpe;
        }
        this.fCurrExpRatio = Mathf.Clamp(this.fCurrExpRatio, 0f, 1f);
        this.selectedPet = pet;
        if (selectedProp != null)
        {
            selectedProp.ModifyUseTime(this.selectedPet);
        }
    }
    /// <summary>
    /// A model is shown only when its index matches the selected slot; models for other indices are
    /// ignored.
    /// </summary>
    public void SetModel(int index, GameObject model)
    {

        if (index == iSelectedPetIndex)
        {
            this.modelView.SetModel(model);
        }
    }
    /// <summary>
    /// Only acts when the released pet is the selected one, moving the selection to list entry 0 or
    /// clearing it when the list is empty or null.
    /// </summary>
    public void ReleasePet(int realid)
    {
        if (selectedPet != null && selectedPet.iRealId == realid)
        {
            if (PetManager.allPets != null && PetManager.allPets.Count > 0)
            {
                this.SetCurrPetInfo(PetManager.allPets[0], 0);
            }
            else
            {
                this.SetCurrPetInfo(null, 0);
                iSelectedPetIndex = -1;
                this.modelView.SetModel(null);
            }
        }
    }
    public GuiData GetGUIData()
    {
        return this.guiData;
    }
    #endregion
    #region 界面事件处理
    /// <summary>
    /// Callback of the rename input box; it rejects an unchanged name and any name for which
    /// Utils.CheckPetName returns a message, showing that message as a tip, and otherwise sends the
    /// rename request for the selected pet.
    /// </summary>
    public void OnChangePetName(string newName)
    {
        if (selectedPet == null)
        {
            return;
        }
        if (newName == this.selectedPet.strName)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "昵称与原来相同!!!", false));
            return;
        }
        //加入宠物名字检测机制

        string strInfo=Utils.CheckPetName(newName);
        if (strInfo!=string.Empty)
        {       
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strInfo, false));
            return;
        }
        PlayerManager.petManager.HandleChangeName(true, selectedPet.iRealId, newName);
    }

    /// <summary>
    /// Checks run in this order: an active filter (filterEvent other than -1) passes only that
    /// event; the event type is then recorded in the GUI manager; an unfocused window stops here;
    /// event codes above 100 are refused with a tip while PlayerManager.isInScene is false; the
    /// rest is dispatched below.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (this.guiData.filterEvent != -1)
        {
            if (this.guiData.filterEvent != eventType)
                return;
        }

        Control.guiManager.currentGUIEventType = eventType;
        if (!this.guiData.isFocus)
        {
            return;
        }
        if (PlayerManager.isInScene == false && eventType > 100)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "在副本中无法进行该操作!",
                                                                        false));
            return;
        }
        switch (eventType)
        {
            //关闭
            case GuiMainEvent.GuiMainEvent_OnCancel:
                Control.guiManager.CloseGUI(this.guiData.id);
                break;
            // Leaving the compose tab (MAIN_TAB_DEMON) releases the skill-book icon and clears the
            // book and both compose pets; leaving any other tab keeps its state.
            case GuiMainEvent.PetGui_OnClickMainTabEvent:
                if (iClickMainTab != iSelectedMainTab)
                {
                    switch (iSelectedMainTab)
                    {
                        case MAIN_TAB_DEMON:
                            if (selectedSkill != null && selectedSkill.texPicture != null)
                            {
                                Resource.FreeIcon(selectedSkill.strPictureName);
                            }
                            this.selectedSkill = null;
                            this.leftSelectedPet = null;
                            this.rightSelectedPet = null;
                            break;
                    }
                    iSelectedMainTab = this.iClickMainTab;
                }
                break;
            //追踪
            case GuiMainEvent.PetGui_OnSearchPet:
                // Offers to go catch pets only while isInScene is true; otherwise asks the player
                // to return to the main city first.
                if (PlayerManager.isInScene == true)
                {
                    QuestionGUI questionGui = new QuestionGUI("野外挂机杀怪时会引出宠物宝宝，是否立即前往野外捕捉?", new EnterWildQuestion(), "现在就去", "稍后再说", false, -1f, true);
                    Control.guiManager.OpenGUI(questionGui);
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "请先回到主城，再进行追踪",
                                                                               false));
                }
                break;
            //改名
            case GuiMainEvent.PetGui_OnOpenModifyNameGui:
                // Opens a 12-character input box whose callback is OnChangePetName.
                if (selectedPet != null)
                {
                    Control.guiManager.OpenGUI(new InputBoxGUI(new InputBoxGUI.InputGUICallBack(
                                                       this.OnChangePetName), 12, "请输入宠物名字名称", string.Empty, false));
                }
                break;
            //切换宠物状态
            case GuiMainEvent.PetGui_OnSwitchPetState:
                // The index comes from a pet-slot button, and those buttons exist only for slots
                // below allPets.Count when drawn.
                if (iClickPetIndex != this.iSelectedPetIndex)
                {
                    this.SetCurrPetInfo(PetManager.allPets[iClickPetIndex], iClickPetIndex);
                }
                break;
            //放生当前宠物
            case GuiMainEvent.PetGui_OnRelease:
                // Only opens a confirmation built around PetActionQuestion with ERelease;
                // ReleasePet moves the selection when a release comes through.
                if (selectedPet != null)
                {
                    PetActionQuestion petActionQue   = new PetActionQuestion(selectedPet.iRealId, PetAction.ERelease, true);
                    string question = string.Format("放生将永远失去<color=red>{0}</color> ,是否继续?", selectedPet.strName);
                    Control.guiManager.OpenGUI(new QuestionGUI(question, petActionQue, false));
                }
                break;
            //休息当前宠物
            case GuiMainEvent.PetGui_OnQuitBattle:
                // Resting (state 0) is requested only while isInScene is true; otherwise a red tip
                // is shown. Joining battle below passes state 1 with no scene check here.
                if (selectedPet != null)
                {

                    if (PlayerManager.isInScene == true)
                    {
                        PlayerManager.petManager.HandleSetState(true, selectedPet.iRealId, 0);
                    }
                    else
                    {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "宠物正在拼命战斗中，没时间休息！", 
                                                                                CommonText.textColors[(int)CommonText.NormalColor.RED], false));
                    }
                }
                break;
            case GuiMainEvent.PetGui_OnAddBattle:
                if (selectedPet != null)
                {
                    PlayerManager.petManager.HandleSetState(true, selectedPet.iRealId, 1);
                }
                break;
            //切换到培养页面
            case GuiMainEvent.PetGui_OnSwitchToAttr:
                iClickMainTab   = MAIN_TAB_PROP;
                if (iClickMainTab != iSelectedMainTab)
                {
                    switch (iSelectedMainTab)
                    {
                        case MAIN_TAB_DEMON:
                            if (selectedSkill != null && selectedSkill.texPicture != null)
                            {
                                Resource.FreeIcon(selectedSkill.strPictureName);
                            }
                            this.selectedSkill = null;
                            this.leftSelectedPet = null;
                            this.rightSelectedPet = null;
                            break;
                    }
                    iSelectedMainTab = this.iClickMainTab;
                }
                break;
            //洗练
            case GuiMainEvent.PetGui_ResetAptitude:
                // The bag is counted directly instead of using HaveCount. Too few items offers the
                // shop; with enough, the first press opens a confirmation and sets hadTipResetApti
                // as the dialog opens, and later presses send the reset request at once.
                if (selectedPet != null && selectedPet.resetAptitudeGoods!=null)
                {
                    int havenum = Control.packageManager.GetPropsNumByID(selectedPet.resetAptitudeGoods.iGoods);
                    if (havenum < selectedPet.resetAptitudeGoods.iNeedCount)
                    {
                        PetActionQuestion petAQue = new PetActionQuestion(0, PetAction.EGotoShop, true);
                        string strQue = string.Format("洗练所需<color=yellow>{0}x{1}</color>数量不足\n是否前往购买?", selectedPet.resetAptitudeGoods.strName, selectedPet.resetAptitudeGoods.iNeedCount);
                        Control.guiManager.OpenGUI(new QuestionGUI(strQue, petAQue, false));
                    }
                    else
                    {
                        if (!hadTipResetApti)
                        {
                            PetActionQuestion petAQue = new PetActionQuestion(selectedPet.iRealId, PetAction.EResetAttribute, true);
                            string strQue = string.Format("洗炼将重置[{0}]的资质与技能\n是否继续该操作？\n（该操作只询问一次!）", selectedPet.strName);
                            Control.guiManager.OpenGUI(new QuestionGUI(strQue, petAQue, false));
                            hadTipResetApti = true;
                        }
                        else
                        {
                            PlayerManager.petManager.HandleResetAptitude(true, selectedPet.iRealId);
                        }                       
                    }                   
                }
                break;
            //打开资质说明
            case GuiMainEvent.PetGui_OnOpenExplainGui:
                
                // Uses the strTips text prepared in Init.
                Control.guiManager.OpenGUI(new ExplainGUI(strTips, "说明", 1.0f));
                break;
            //展示
            case GuiMainEvent.PetGui_OnShowPet:
                if (selectedPet != null)
                {
                    // Switches chat to the world channel and fills its input with a pet link from
                    // ChatMessage.PetString, passing 0 for normal pets and 4 otherwise, then opens
                    // the chat window.
                    ChatMainGUI.Instance.SetChannel(ChatMessageChannel.EMSGTYPE_WORLD);
                        
                    ChatMainGUI.Instance.InputContent = string.Format("宠物展示:{0}", 
                        ChatMessage.PetString(selectedPet.iRealId, selectedPet.strName, (int)PlayerManager.player.id, selectedPet.isNormalPet	? 0:4));
                    Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                }
                break;
            //学习技能
            case GuiMainEvent.PetGui_OnLearnSkill:
                // Learning needs both a book and a pet; the request carries the book's iPropsId.
                if (selectedSkill != null && selectedPet != null)
                {
                    PlayerManager.petManager.HandleLearnSkill(true, selectedPet.iRealId, selectedSkill.iPropsId);
                }
                break;
            //打开选择技能书框
            case GuiMainEvent.PetGui_OnOpenSelectSkillGui:
                Control.guiManager.OpenGUI(SelectPetSkillGUI.Instance());
                break;
            //预览
            case GuiMainEvent.PetGui_OnShowPreview:
                // Preview and compose both require two chosen pets, repeating the check made when
                // the buttons are drawn.
                if (this.leftSelectedPet != null && this.rightSelectedPet != null)
                {
                    Control.guiManager.OpenGUI(PetSynthesisPreviewGUI.Instance(leftSelectedPet, rightSelectedPet));
                }
                break;
            //合成
            case GuiMainEvent.PetGui_OnCompose:
                if (this.leftSelectedPet != null && this.rightSelectedPet != null)
                {
                    PlayerManager.petManager.HandleComposePet(true, leftSelectedPet.iRealId, rightSelectedPet.iRealId);
                }
                break;
            //打开合成时的选择宠物框
            case GuiMainEvent.PetGui_OnOpenSelectComposePet:
                Control.guiManager.OpenGUI(SelectPetGUI.Instance(iClickComposPos, leftSelectedPet, rightSelectedPet));
                break;
            //显示技能说明
            case GuiMainEvent.PetGui_OnShowSkillDes:
                if (this.clickSkill != null)
                {
                    Control.guiManager.OpenGUI(new ShowSkillDesGUI(clickSkill.strName, clickSkill.strDes, 1, clickSkill.icon));
                }
                break;
            //获取途径
            case GuiMainEvent.PetGui_SelectedProp:
                if (this.selectedProp != null)
                {
                    Control.guiManager.OpenGUI(new PropsDropInfoGUI(selectedProp.iGoods));
                }
                break;
            //使用道具 1次
            case GuiMainEvent.PetGui_OnUseProp:
                // Uses one item on the selected pet; with no pet a tip is shown, and with no prop
                // nothing happens.
                if (this.selectedPet != null)
                {
                    if (this.selectedProp != null)
                    {
                        PlayerManager.petManager.HandleUseProp(true, selectedPet.iRealId, selectedProp.iGoods, 1);
                    }
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "当前没有选中宠物，无法使用道具", false));
                }
                break;
            //使用道具 多次
            case GuiMainEvent.PetGui_OnUseMulipleProp:
                if (this.selectedPet != null)
                {
                    if (this.selectedProp != null)
                    {
                        // Opens a number pad whose InputPetPropNum handler holds the pet ID, goods
                        // ID and the owned count at the moment of opening.
                        Control.guiManager.OpenGUI(new NumberPadGUI(
                            new InputPetPropNum(selectedPet.iRealId, selectedProp.iGoods, selectedProp.HaveCount), "请输入使用次数."));
                    }
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "当前没有选中宠物，无法使用道具", false));
                }
                break;
            //道具被选择
            case GuiMainEvent.PetGui_OnSelectProp:
                // Reads the pressed prop from PetManager.petProps by index and refreshes its
                // remaining uses against the current pet.
                if (iClickPropIndex != this.iSelectedPropIndex)
                {
                    this.selectedProp = PetManager.petProps[iClickPropIndex];
                    this.iSelectedPropIndex = iClickPropIndex;
                    if (this.selectedPet != null)
                    {
                        selectedProp.ModifyUseTime(this.selectedPet);
                    }
                }
                break;
            //切换选中的装备
            case GuiMainEvent.PetGui_OnSwitchEquipment:
                // Reads PetManager.petEquipment by the pressed slot index, which is drawn as
                // clickable only for indices below its length.
                if (iClickEquipmentIndex != this.iSelectedEquipmentIndex)
                {
                    this.selectedEquipment = PetManager.petEquipment[iClickEquipmentIndex];
                    this.iSelectedEquipmentIndex = iClickEquipmentIndex;
                }
                break;
            //装备升级
            case GuiMainEvent.PetGui_OnEquipmentLevelUp:
                if (this.selectedEquipment != null)
                {
                    // The equipment type is narrowed to a byte for the upgrade request.
                    PlayerManager.petManager.HandleLevelUpEquipment(true, (byte)this.selectedEquipment.iType);
                }
                break;
            // Opens the package view for the pressed material's iProp.
            case GuiMainEvent.PetGui_ShowEquipmentUpProp:
                if (this.clickEquipmentUpProp != null)
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, this.clickEquipmentUpProp.iProp, -1, null);
                }
                break;
            case GuiMainEvent.PetGui_OnBackToDungeonMain:
                if (iNpcID > 0)
                {
                    Control.guiManager.CloseGUI(this.guiData.id);
                }
                break;
            default:
                break;
        }//end of switch

    }
    #endregion
    /// <summary>
    /// Sets both the clicked and committed tab, so no tab event fires and leaving the compose tab
    /// this way does not clear its selections.
    /// </summary>
    public void ChangeCurrMainTab(int tab)
    {
        this.iClickMainTab   = tab;
        iSelectedMainTab  = tab;
    }
    /// <summary>
    /// Enables or disables all five slides together with focus; without focus GUIEvent drops events
    /// and the skill and prop cells create no buttons.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        this.aptitudeSkillSlide.Enable = ok;
        this.propSlide.Enable = ok;
        this.learnSkillSlide.Enable = ok;
        this.composeLeftSkillSlide.Enable = ok;
        this.composeRightSkillSlide.Enable = ok;
        this.guiData.isFocus = ok;
    }
    /// <summary>
    /// Per-frame update that runs only while the window is shown and focused: the slides first,
    /// then the model view.
    /// </summary>
    public void Action()
    {
        if (this.guiData == null || !this.guiData.isShow || !this.guiData.isFocus)
        {
            return;
        }
        this.aptitudeSkillSlide.Update();
        this.propSlide.Update();
        this.learnSkillSlide.Update();
        this.composeLeftSkillSlide.Update();
        this.composeRightSkillSlide.Update();

        if (modelView != null)
        {
            modelView.Update();
        }
    }
    /// <summary>
    /// Always reports -1, meaning no button.
    /// </summary>
    public int CurrentClickButton()
    {
        return -1;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }
}
