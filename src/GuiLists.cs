// Lists of the windows' own ids under names that appear nowhere else: rect/image ids of their
// layouts, their GUIEvent codes, mouse buttons and indices into CommonText.textColors.

/// <summary>
/// Rect ids of the InputBox, Invitation, InvestAtivity and HordeWelfare layouts: Rn is id n.
/// </summary>
public enum Rects
{
	R1 = 1,
	R3 = 3,
	R4 = 4,
	R5 = 5,
	R6 = 6,
	R8 = 8,
	R13 = 13,
	R18 = 18,
	R19 = 19,
	R20 = 20,
	R32 = 32,
	R34 = 34,
	R35 = 35,
	R36 = 36,
	R40 = 40,
	R47 = 47,
	R48 = 48,
	R56 = 56,
	R156 = 156,
}

/// <summary>
/// Rect and image ids of the GuildFlags, GuildHomeBoss and GuildHomeRober layouts; an X_RECT and
/// its X_TEX share the id, so the image is the one laid out at that rect.
/// </summary>
public enum GUIStatusCode
{
	SCROLLVIEW_RECT = 1,
	CAPTION_BG_RECT = 2,
	CAPTION_BG_TEX = 2,
	CLOSE_RECT = 3,
	CLOSE_TEX = 3,
	CONTENTS_BG_RECT = 4,
	CONTENTS_BG_TEX = 4,
	TITLE_RECT = 5,
	COMMENTS_RECT = 6,
	FLAG_ICON_RECT = 7,
	FLAG_NAME_RECT = 8,
	BELONG_DESC_RECT = 9,
	PLUNDER_DESC_RECT = 10,
	BELONG_NAME_RECT = 11,
	PLUNDER_NUM_RECT = 12,
	COMBATPOWR_BG_RECT = 13,
	COMBATPOWR_BG_TEX = 13,
	RESOURCE_ICON_RECT = 14,
	NEEDED_GOLD_TEX = 15,
	RESOURCE_NUM_RECT = 16,
	NEEDED_SILVER_TEX = 17,
	BATTLE_BTN_RECT = 18,
	BUFF_ICON_RECT = 19,
	BUFF_BTN_RECT = 20,
	NONE_BUFF_DESC_RECT = 21,
	SPLIT_LINE_RECT = 22,
	SPLIT_LINE_TEX = 22,
	FLAG_DESC_RECT = 23,
	HOME_SPA_RECT = 24,
	HOME_SPA_TEX = 24,
	HOME_SPA_LIGHT_RECT = 25,
	HOME_SPA_MASK_TEX = 26,
	BOSS_BG_RECT = 27,
	BOSS_BG_TEX = 27,
	BOSS_ICON_RECT = 28,
	BOSS_LEVEL_BG_RECT = 29,
	BOSS_LEVEL_BG_TEX = 29,
	BOSS_LEVEL_RECT = 30,
	BOSS_NAME_RECT = 31,
	RECEIVE_REBORN_ICON_RECT = 32,
	RECEIVE_REBORN_ICON_TEX = 32,
	BOSS_STATUS_RECT = 33,
	BOSS_DESC_RECT = 34,
	SPA_NUM_RECT = 35,
	START_BTN_RECT = 36,
	ROLES_RECT = 37,
	TITLE_ICON_RECT = 38,
	TITLE_ICON_TEX = 38,
	WAVE_NUM_RECT = 39,
	ROLE_DESC_RECT = 40,
	ROLE_BG_RECT = 41,
	ROLE_ICON_RECT = 42,
	LEVEL_BG_RECT = 43,
	LEVEL_BG_TEX = 43,
	LEVEL_VAL_RECT = 44,
	NAME_RECT = 45,
}

/// <summary>
/// GUIEvent codes of the Arena, BaGuaFuBen, BusinessReward, HordeWelfare, InputBox, InvestAtivity,
/// Invitation and StoreBusiness windows (byte-sized, as BaGuaFuBenGUI passes them).
/// </summary>
public enum GUIEventType
{
	None = 0,
	BUTTON_CLOSE = 1,
	OPEN_QUESTION = 2,
	SIGHUP = 3,
	SIGHUP_GRAY = 4,
	SWITCH_TAB = 5,
	SHOW_MENU = 6,
	OPEN_BUTTON = 7,
	Close = 8,
	ConformToAnimal = 9,
	RefreshWanMeiShenBingButNoTime = 10,
	RefreshWanMeiShenBing = 11,
	RefreshQianKunShenBingButNoTime = 12,
	RefreshQianKunShenBing = 13,
	RefreshChiXiaoShenBingButNoTime = 14,
	RefreshChiXiaoShenBing = 15,
	RefreshZiYanShenBingButNoTime = 16,
	RefreshZiYanShenBing = 17,
	RefreshMianFeiButNoTime = 18,
	RefreshMianFei = 19,
	RefreshFeiDangJueSeDengJiJinBiButNoTime = 20,
	RefreshFeiDangJueSeDengJiJinBi = 21,
	EnterBaGuaFuBen = 22,
	BUTTON1 = 23,
	BUTTON4 = 24,
	BUTTON2 = 25,
	BUTTON3 = 26,
	GUIHordeWelfare = 27,
	GUIExplain = 28,
	GUIInputBoxYes = 29,
	GUIInputBoxCloseTip = 30,
	GUIMonthInvestyes = 31,
	GUIMonthInvestLQ = 32,
	GUIMonthInvestyck = 33,
	GUIClose = 34,
	GUICancel = 35,
	GUIOk = 36,
	Package = 37,
	Change = 38,
	WillToSelect = 39,
	NewFreshBtn = 40,
	StoneBtn = 41,
	PetBtn = 42,
	RideBtn = 43,
	DressBtn = 44,
	ChangeFenshu = 45,
	ReduceFenShu = 46,
	AddFenShu = 47,
	BuyFromStore = 48,
	HandleBuyMoney = 49,
	ViewTicket = 50,
}

/// <summary>
/// GUIEvent codes of DailyFirstPayGUI, DeleteRoleGUI and EquipExtractConfigGUI; constants, as
/// EquipExtractConfigGUI passes them and switches on them as ints.
/// </summary>
public static class GuiEventType
{
	public const int View = 1;
	public const int GetDaily = 2;
	public const int Change = 3;
	public const int Close = 4;
	public const int DeleteSure = 5;
	public const int RemoveExtOrSell = 6;
	public const int AddExtOrSell = 7;
	public const int SelectSelfProfessor = 8;
	public const int SelectOtherProfessor = 9;
	public const int SelectQuality = 10;
	public const int OneKeyExtract = 11;
	public const int OneKeySell = 12;
	public const int SelectOrange = 13;
	public const int SelectPurple = 14;
	public const int SelectBlue = 15;
	public const int SelectGreen = 16;
}

/// <summary>
/// GUIEvent codes of FirstChargeGUI and FirstPayGUI.
/// </summary>
public enum GUIEventCode
{
	CLOSE = 1,
	VIEW = 2,
	RECHARGE = 3,
	GETAWARD = 4,
	OTHER_SUIT = 5,
}

// Mouse buttons as Input numbers them.
public enum EnumMouseButton
{
	MOUSE_BUTTON_LEFT = 0,
}

public static class MouseButton
{
	public const int Left = 0;
}

// Colour indices into CommonText.textColors / strTextColors / the style arrays.
public enum ColorType
{
	Gray = 9,
	C10 = 10,
}

public enum EnumContentColor
{
	ColorName = 4,
	Yellow = 5,
	Red = 7,
}

public enum TEXTCOLOR_LEVEL
{
	WHITE = 0,
	GREEN = 1,
	BLUE = 2,
	ORANGE = 4,
	YELLOW = 5,
	RED = 7,
	GRAY = 9,
	LIGHT_GRAY = 15,
}

public enum CommonTextColor
{
	failColor = 7,
	bronzeYColor = 10,
}

public enum GUICommonText
{
	color1_1 = 0,
	red = 7,
	xiangjingluse = 13,
}

public enum FontColor
{
	FONT_WHITE = 0,
	FC_WHITE = 0,
	Green = 1,
	FONT_YELLOW = 5,
	FC_GOLDEN = 5,
	FONT_RE = 7,
	Red = 7,
	FONT_BLACK = 8,
}

public enum CommonColor
{
	COLOR_YELLOW = 5,
	COLOR_GREY = 9,
	COLOR_GREEN_4 = 13,
}
