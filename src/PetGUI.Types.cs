/// <summary>
/// Rect and image ids of the five PetGUI layouts (Resources/Layout/PetAttributeGUI, PetLearnSkillGUI,
/// PetComposeGUI, PetUsepropGUI, PetEquipmentGUI); a member used as an image is that image's id too.
/// </summary>
// PetAttributeGUI: 宠物属性界面
public enum AttrRect
{
    /// <summary>
    /// Each value is a rect number of the PetAttributeGUI layout, so renumbering a member points it
    /// at another rect. Names repeat across these enums with other values: ExpProgress is 70 here
    /// and 31 in ComposeRect.
    /// </summary>
    PetModel = 1, ShowTips = 2, TabOutFrame = 3, Pet2 = 4, Pet1 = 5, BattlePetFlag = 6,
    Maneuvers = 7, PetText = 8, CloseButton = 9, TeamPetsOutFrame = 10, RideFrame = 11,
    TeamPetText = 12, PetNormalIcon = 13, TeamPetAddIcon = 14, PetLevel = 15, IconRightCorner = 16,
    PetName = 17, ModifyPetName = 18, Release = 19, QuitBattle = 20, ShowPet = 21, AttrFrame = 22,
    AttrFrameText = 23, LifeText = 24, EnergyText = 25, AttackText = 26, PoFangText = 27,
    TenacityText = 28, DodgeText = 29, DefenseText = 30, CritText = 31, HitText = 32, WalkText = 33,
    /// <summary>
    /// The rects for one aptitude are spread over the enum: power has its text at 35, its
    /// background at 42, its value at 61 and its progress at 76, while savvy's progress is 73.
    /// </summary>
    SavvyAptitudeText = 34, PowerAptitudeText = 35, DefenceAptitudeText = 36, PetAgeText = 37,
    PhysiqueAptitudeText = 38, AgilityAptitudeText = 39, SavvyAptitudeBg = 40, AptitudeBg = 41,
    PowerAptitudeBg = 42, DefenceAptitudeBg = 43, PhysiqueAptitudeBg = 44, AgilityAptitudeBg = 45,
    PethpProgressBg = 46, HpProgressBg = 47, Acst1 = 48, Acst2 = 49, ResetAptitudeGoodsIcon = 50,
    AttackValue = 51, PoFangValue = 52, LifeValue = 53, MaxLifeValue = 54, TenacityValue = 55,
    DodgeValue = 56, DefenseValue = 57, CritValue = 58, HitValue = 59, SpeedValue = 60,
    PowerAptitudeValue = 61, PhysiqueAptitudeValue = 62, DefenceAptitudeValue = 63,
    AgilityAptitudeValue = 64, SavvyAptitudeValue = 65, LifeAptitudeValue = 66,
    SkillStudyCount = 67, ResetAptitude = 68, PetExpProgress = 69, ExpProgress = 70,
    ResetAptitudeGoodsCountText = 71, ResetAptitudeGoodsNameText = 72, SavvyAptitudeProgress = 73,
    HpProgressPI = 74, PethpProgress = 75, PowerAptitudeProgress = 76,
    PhysiqueAptitudeProgress = 77, DefenceAptitudeProgress = 78, AgilityAptitudeProgress = 79,
    ChangeName = 80, SkillStart = 81, Skill2 = 82, SkillFram = 83,
}

// PetLearnSkillGUI: 技能学习
public enum LearnSkillRect
{
    /// <summary>
    /// Frame is 2 here, 3 in ComposeRect, 2 in PropsRect and 26 in PetEquipmentRect, so a value is
    /// read only against its own enum's layout.
    /// </summary>
    Slide = 1, Frame = 2, ExplainFrame = 3, ItemButton = 4, Explain = 5, ExplainText = 6, Start = 7,
    Duration = 8, ItemFrame = 9, ItemText = 10, Study = 11,
}

// PetComposeGUI: 合宠
public enum ComposeRect
{
    LeftSkills = 1, RightSkills = 2, Frame = 3, SelectPetFrame = 4, SelectPetExplain = 5,
    ResultPetExplain = 6, ResultPetIcon = 7, RightIconFrame = 8, ComSavvyApt = 9, ComPowerApt = 10,
    ComLifeApt = 11, ComLifeText = 12, ComPhysqApt = 13, ComAgilityApt = 14, PreviewSavvyApt = 15,
    PreviewPowerApt = 16, PreviewLifeApt = 17, PreviewLifeValue = 18, PreviewPhysqApt = 19,
    PreviewAgilityApt = 20, ComAgilityValueBg = 21, ComskillValueBg = 22, ComPowerValueBg = 23,
    ComSavvyValueBg = 24, ComLifeValueBg = 25, ComPhyValueBg = 26, ResultSkillFram = 27,
    ResultSkillValueBg = 28, LeftPetName = 29, ComResultSkillFramBg = 30, ExpProgress = 31,
    ComResultPowerBg = 32, ComResultDefendBg = 33, ComResultAgilityBg = 34, LeftPowerApiValue = 35,
    PreviewPowerValue = 36, ComSavvyValue = 37, ComLifeValue = 38, ComPhyValue = 39,
    ComAgilityValue = 40, LeftPetIcon = 41, LeftSkillStart = 42, LeftSkillDuration = 43,
    NoPetIcon = 44, NoPetIcon1 = 45, RightPetName = 46, ComResultPowerBg2 = 47,
    ComResultDefendBg2 = 48, ComResultAgilityBg2 = 49, ComResultSkillFramBg2 = 50,
    PreviewPowerApiValue = 51, PreviewAgilityAptValue = 52, PreviewAgilityValue = 53,
    /// <summary>
    /// RightPetIcon, RightSkillStart and RightSkillDuration each sit 16 above their left twins (41,
    /// 42, 43). The pet names are 29 and 46, so one fixed offset does not find every right-side
    /// rect.
    /// </summary>
    PreviewPhyValue = 54, PreviewAgilityValue1 = 55, PreviewDefendValue = 56, RightPetIcon = 57,
    RightSkillStart = 58, RightSkillDuration = 59, Preview = 60, Compose = 61,
}

// PetUsepropGUI: 培养（使用道具）
public enum PropsRect
{
    Slide = 1, Frame = 2, Item = 3, Explain = 4, ItemIcon = 5, PetName = 6, AddSkillCount = 7,
    CurrLife = 8, AddLifeText = 9, AddSkillValue = 10, CurrLifeValue = 11, AddLifeValue = 12,
    Use = 13, UseMultiTim = 14, LifeProgressBg = 15, ProgressBg = 16, Progress = 17,
    /// <summary>
    /// The numbering skips 23: StartCount is 22 and StartCountFrame is 24, so a value cannot be
    /// counted from its neighbour.
    /// </summary>
    UseAptitude = 18, Canuse = 19, SlideFrame = 20, Start = 21, StartCount = 22,
    StartCountFrame = 24, Duration = 25, CountFrame = 26,
}

// PetEquipmentGUI: 宠物装备
public enum PetEquipmentRect
{
    /// <summary>
    /// EquipmentHelmet to EquipmentNeckGuard (3 to 8) follow the order of
    /// PetEquipment.PETEQUIP_TYPE, each 3 above its type: helmet 0 gives 3 and neck guard 5 gives
    /// 8.
    /// </summary>
    Equipment2 = 1, Equipment1 = 2, EquipmentHelmet = 3, EquipmentClothes = 4, EquipmentShoes = 5,
    EquipmentBelt = 6, EquipmentWards = 7, EquipmentNeckGuard = 8, NeepProp3 = 9, NeepProp1 = 10,
    NeepPropCount1 = 11, EquipmentTab = 12, EquipmentFrame = 13, NeepPropr = 14,
    EquipmentExplain = 15, AddLifeText = 16, AddComskillFram = 17, AddComskillFramText = 18,
    LifeCurr = 19, NextLevel = 20, Badget = 21, EquipmentItem = 22, LevelName = 23,
    EquipmentAttribute = 24, EquipmentNextAttribute = 25, Frame = 26, Level = 27,
    EquipmentLevelUp = 28,
}
/// <summary>
/// PetGUI events. PetGUI.GUIEvent refuses ids above 100 while the player is not in a scene, so
/// the actions that change a pet are numbered above 100 and viewing, switching and closing below.
/// </summary>
public static class GuiMainEvent
{
    /// <summary>
    /// These seventeen ids, 0 to 16, are not caught by the above-100 check.
    /// </summary>
    public const int GuiMainEvent_OnCancel = 0;
    public const int PetGui_OnClickMainTabEvent = 1;
    public const int PetGui_OnSwitchPetState = 2;
    public const int PetGui_OnSearchPet = 3;
    public const int PetGui_OnQuitBattle = 4;
    public const int PetGui_OnSwitchToAttr = 5;
    public const int PetGui_OnOpenExplainGui = 6;
    public const int PetGui_OnShowSkillDes = 7;
    public const int PetGui_SelectedProp = 8;
    public const int PetGui_OnSelectProp = 9;
    public const int PetGui_OnSwitchEquipment = 10;
    public const int PetGui_ShowEquipmentUpProp = 11;
    public const int PetGui_OnBackToDungeonMain = 12;
    public const int PetGui_OnOpenSelectSkillGui = 13;
    public const int PetGui_OnOpenSelectComposePet = 14;
    public const int PetGui_OnShowPreview = 15;
    public const int PetGui_OnShowPet = 16;
    /// <summary>
    /// The nine ids from 101 to 109 are the ones the above-100 check stops. A new action that
    /// changes a pet needs 110 or more, because a number under 101 would slip past that check.
    /// </summary>
    public const int PetGui_OnOpenModifyNameGui = 101;
    public const int PetGui_OnRelease = 102;
    public const int PetGui_OnAddBattle = 103;
    public const int PetGui_ResetAptitude = 104;
    public const int PetGui_OnLearnSkill = 105;
    public const int PetGui_OnCompose = 106;
    public const int PetGui_OnUseProp = 107;
    public const int PetGui_OnUseMulipleProp = 108;
    public const int PetGui_OnEquipmentLevelUp = 109;
}
