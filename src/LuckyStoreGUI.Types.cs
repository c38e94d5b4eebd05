/// <summary>
/// Rect ids of Resources/Layout/LuckyStoreGUI (drawn inside StoreBusinessGUI's group);
/// REWARD1..24 run clockwise from the top left.
/// </summary>
public enum LuckyStoreGUIRectPos
{
	BACKGROUND1 = 0,
	RANG_BIANSHU = 1,
	REWARD1 = 2,
	REWARD2 = 3,
	REWARD3 = 4,
	REWARD4 = 5,
	REWARD5 = 6,
	REWARD6 = 7,
	REWARD7 = 8,
	REWARD8 = 9,
	REWARD9 = 10,
	REWARD10 = 11,
	REWARD11 = 12,
	REWARD12 = 13,
	REWARD13 = 14,
	REWARD14 = 15,
	REWARD15 = 16,
	REWARD16 = 17,
	REWARD17 = 18,
	REWARD18 = 19,
	REWARD19 = 20,
	REWARD20 = 21,
	REWARD21 = 22,
	REWARD22 = 23,
	REWARD23 = 24,
	REWARD24 = 25,
	MODEL_BG = 26,
	WEIHU = 27,
	LUCKY_BG = 28,
	LUCKY_CRIT = 29,
	LUCKY_CRIT_TEXT = 30,
	YUANENG_BG = 31,
	YUANENGBT = 32,
	YUANENGBT_LITTLE = 33,
	YUANENG_TR_BG = 34,
	YUANENG_TR = 35,
	YUANENG_TEXT = 36,
	DESBG = 37,
	DES = 38,
	PACKAGE = 39,
	LUCKYLOGBT = 40,
	DIAMOND_BG = 41,
	DIAMOND_CHECKBOX = 42,
	DIAMOND_ICON = 43,
	DIAMOND_NUM = 44,
	LUCKYDIAMOND_BG = 45,
	LUCKYDIAMOND_CHECKBOX = 46,
	LUCKYDIAMOND_ICON = 47,
	LUCKYDIAMOND_NUM = 48,
	ALONE_BG = 49,
	ALONE_CHECKBOX = 50,
	ALONE_ICON = 51,
	ALONE_NUM = 52,
	PICKSINGLEBT = 53,
	PICKATEN = 54,
	COUNTDOWN_PASSED = 55,
}

/// <summary>
/// Image ids of Resources/Layout/LuckyStoreGUI.
/// </summary>
public enum LuckyStoreGUIImagePos
{
	BACKGROUND1 = 0,
	RANG_BIANSHU = 1,
	DESBG = 2,
	MODEL_BG = 3,
	WEIHU = 4,
	REWARD_BG_TRANS = 5,
	LUCKY_CRIT = 6,
	YUANENG_BG = 7,
	YUANENGBT_TRIGGER = 8,
	YUANENGBT_LITTLE = 9,
	YUANENG_TR_BG = 10,
	YUANENG_TR = 11,
	SELECT_BG = 12,
	SELECT = 13,
	UNSELECT_BG = 14,
}

/// <summary>
/// GUIEvent codes of LuckyStoreGUI.
/// </summary>
public enum LuckyStoreGUIButtonEvent
{
	HUOBAO = 1,
	DIAMOND = 2,
	LUCKYDIAMOND = 3,
	DRAW = 4,
	REPEAT = 5,
	PICKREWARD = 6,
	VIEW = 7,
	LUCKYLOG = 8,
	LUCKYREWARD = 9,
}

/// <summary>
/// Generic button events (NONE: nothing clicked).
/// </summary>
public enum UIButtonEvent
{
	UBTEVENT_NONE = -1,
	UBTEVENT_FINISH = 0,
}

/// <summary>
/// FlashTheBtnName mode: FIRST starts the package button flash, CONTINUOUS steps it.
/// </summary>
public enum LuckyStoreGUIFlashTime
{
	FIRST = 0,
	CONTINUOUS = 1,
}

/// <summary>
/// Indices into CommonText.textColors, strTextColors and the style arrays.
/// </summary>
public enum TEXT_COLOR
{
	TC_WHITE = 0,
	TC_BLUE = 2,
	TC_ORANGE = 4,
	TC_YELLOW = 5,
	TC_LIGHTRED = 6,
	TC_RED = 7,
	TC_BLACK = 8,
	TC_GRAY = 9,
	TC_LIGHTWHITE = 15,
}

/// <summary>
/// Index into CommonTexture2.EconomicIcon (EnumManager.EnumEconomicValue).
/// </summary>
public enum ECONOMIC_POS
{
	DIAMOND = 11,
}
