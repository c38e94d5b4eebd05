/// <summary>
/// Rect and image ids of Resources/Layout/FashionStrengthenGUI, and the window's event codes
/// (the ...EventType/EvtType members, close and tagSwitch). 4, 85 and 91 to 94 are image ids the
/// window reads by number (panel background and the gray slot placeholders), so they stay free.
/// </summary>
public enum FashionStrengthen
{
	close = 0,
	tagSwitch = 1,
	bottomButtonEvtType1 = 2,
	bottomButtonEvtType2 = 3,
	bottomButtonEvtType3 = 5,
	bottomButtonEvtType4 = 6,
	qianghuaEventType = 7,
	selectIconEvtType = 8,
	wearTestButtonEventType = 9,
	resetButtonEventType = 10,
	rightNameErrorEventType = 11,
	rightFashionRecastEventType = 12,
	rightsLevelEventType = 13,
	rightPasswordErrorEventType = 14,
	leftPasswordErrorEventType = 15,
	leftInformErrorEventType = 16,
	maxLevelEventType = 17,
	titleBgRect = 18,
	titleBg = 19,
	titleTag = 20,
	item1BgRect = 21,
	item2BgRect = 22,
	item2Bg = 23,
	tagCoiceAreaRect = 24,
	rightRedPointTipRect = 25,
	bottomRedPointTipRect = 26,
	redPointTip = 27,
	fashionsListRect = 28,
	itemSpace = 29,
	itemFrame = 30,
	itemFrameSelect = 31,
	itemIconFrame = 32,
	itemIcon = 33,
	itemHeCheng = 34,
	itemNameRect = 35,
	itemLevelTag = 36,
	itemHeChengTag = 37,
	itemConditionTag = 38,
	itemShardIcon = 39,
	itemShardCountTag = 40,
	sliderBarRect = 41,
	switchListTopRect = 42,
	switchListTopShade = 43,
	switchListBottomRect = 44,
	switchListBottomShade = 45,
	listBottomShade = 46,
	resetButton = 47,
	wearTestButton = 48,
	bottomButtonFore = 49,
	middle1BgRect = 50,
	middle1Bg = 51,
	middleTag = 52,
	activeLevelTagRect = 53,
	qianghuaLeveltTag = 54,
	middle2BgRect = 55,
	middle2Bg = 56,
	middleAreaRect = 57,
	middleArea = 58,
	attrSpace = 59,
	attrName = 60,
	growthLeftTag = 61,
	growthRightTag = 62,
	growthRightValue = 63,
	consumeTipsTag = 64,
	consumeIcon = 65,
	consumeValue = 66,
	qianghuaButton = 67,
}

public enum GuiEnum
{
	FullScreenGUI = GUIDef.GUI_FullScreenGUI,
	FashionStrengthenGUI = GUIDef.GUI_FashionStrengthenGUI,
}

public static class UIAdapter
{
	public const int n60Width = 60;
}
