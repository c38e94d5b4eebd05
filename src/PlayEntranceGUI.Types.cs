/// <summary>
/// Rect ids of the PlayEntranceGUI layout (Resources/Layout/PlayEntranceGUI).
/// </summary>
public enum GuiGrids
{
    TittleRect = 1,
    TittleTextRect = 2,
    CloseBtnRect = 3,
    ListRect = 4,
    ListBGRect = 5,
    ListBtnRect = 6,        // first tile; its size is the tile step
    ListIconRect = 7,
    ListBtnLevelRect = 8,
    NumNotityRect = 9,
    DetailRect = 10,
    NameColorBarRect = 11,
    NameRect = 12,
    DesRect = 13,
    RewardBGRect = 14,
    RewardTextRect = 15,
    RewardListRect = 16,
    RewardListBtnRect = 17, // its width is the reward step
    JumpBtnRect = 18,
}

/// <summary>
/// Image ids of the PlayEntranceGUI layout.
/// </summary>
public enum GuiImages
{
    TittleBG = 1,
    ListBG = 2,
    CloseBtnBG = 3,
    BtnSelectedBG = 4,
    BarNameBG = 5,
    BarRewardBG = 6,
}

/// <summary>
/// PlayEntranceGUI events: close; close + 4 selects or enters a mode; close + 5 shows a reward.
/// </summary>
public enum GuiEventEnum
{
    close = 0,
}

/// <summary>
/// CommonText.textColors indexes PlayEntranceGUI uses.
/// </summary>
public enum ColorsEnum
{
    yellow = CommonText.NormalColor.YELLOW,
}
