/// <summary>
/// Rect and image ids of the OtherPlayerEquipGUI layout (Resources/Layout/OtherPlayerEquipGUI),
/// beside the ids the window reads by number (rects 5, 11, 29, 30, 32, 33, 41, 47; images 5-10,
/// 13, 22, 40-45). ModelBG is rect 11, where the model view is built.
/// </summary>
public enum EnumOtherPlayerEquipGUIRect
{
    MainWindowBG = 1,
    WindowBG = 2,
    Text_ZuoqiOrFashion = 3,
    ModelBG = 11,
    CampBG = 14,
    CampText = 15,
    GongHuiBG = 16,
    GongHuiText = 17,
    PlayerNameBG = 18,
    PlayerName = 19,
    LevelBG = 20,
    VipIcon = 21,
    ZhanliTextBG = 23,
    ZhanliBG = 24,
    ZhanliText = 25,
    ZhuangbeiOrShizhuangButton = 26,
    ShuxingJumpButton = 27,
    EquipBorder = 28,
    EquipStonesBorder = 31,
}

/// <summary>
/// OtherPlayerEquipGUI events.
/// </summary>
public enum EnumMyHeroGUIEvent
{
    SelectEquip = 0,
    JumpToFashion = 1,
    SelectFashion = 2,
    JumpToEquip = 3,
}

/// <summary>
/// Fashion positions, keys of EnumManager.iEnumFashionDress (1 头饰, 2 衣服, 3 祥云, 4 武器, 5 翅膀).
/// </summary>
public enum EnumFashionPosition
{
    TouShi = 1,
    YiFu = 2,
    HuoBan = 3,
    WuQi = 4,
    ChiBang = 5,
}

/// <summary>
/// CommonText style indexes OtherPlayerEquipGUI uses.
/// </summary>
public enum EnumFontRes
{
    Yellow = CommonText.NormalColor.YELLOW,
}
