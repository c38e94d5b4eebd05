/// <summary>
/// Rect ids of the StoreBusinessGUI layout (Resources/Layout/StoreBusinessGUI); each member's
/// number is its id in the file.
/// </summary>
public enum RectName
{
    rect1 = 1, rect2 = 2, rect3 = 3, rect5 = 5, rect6 = 6, rect13 = 13, rect17 = 17, rect18 = 18,
    rect19 = 19, rect20 = 20, rect21 = 21, rect22 = 22, rect23 = 23, rect24 = 24, rect25 = 25,
    rect26 = 26, rect27 = 27, rect28 = 28, rect29 = 29, rect30 = 30, rect31 = 31, rect32 = 32,
    rect33 = 33, rect34 = 34, rect35 = 35, rect36 = 36, rect37 = 37, rect38 = 38, rect39 = 39,
    rect40 = 40, rect41 = 41, rect42 = 42, rect43 = 43, rect44 = 44, rect46 = 46, rect47 = 47,
    rect48 = 48, rect49 = 49, rect50 = 50, rect51 = 51, rect53 = 53, rect55 = 55, rect56 = 56,
    rect57 = 57, rect58 = 58, rect59 = 59, rect60 = 60, rect61 = 61, rect62 = 62, rect63 = 63,
    rect70 = 70, rect71 = 71, rect72 = 72, rect73 = 73, rect78 = 78, rect79 = 79, rect80 = 80,
    rect81 = 81, rect82 = 82, rect83 = 83, rect84 = 84, rect85 = 85, rect86 = 86, rect87 = 87,
    rect88 = 88, rect89 = 89, rect90 = 90, rect91 = 91,
}

/// <summary>
/// Image ids of the StoreBusinessGUI layout.
/// </summary>
public enum ImageName
{
    image1 = 1, image4 = 4, image13 = 13, image17 = 17, image18 = 18, image19 = 19, image29 = 29,
    image39 = 39, image62 = 62, image63 = 63, image70 = 70, image79 = 79, image82 = 82,
    image83 = 83, image84 = 84, image85 = 85, image86 = 86, image91 = 91,
}

/// <summary>
/// Sound names StoreBusinessGUI plays through AudioManager.PlaySound.
/// </summary>
public static class Audio
{
    public static class Sound
    {
        public const string ui_dianji = "yx_ui_dianji";
        public const string ui_tabqiehuan = "yx_ui_tabqiehuan";
    }
}

/// <summary>
/// Role id StoreBusinessGUI sends when it asks for an item's details (PackageManager.InitSelectProps
/// juese): -1, an item of no role.
/// </summary>
public enum UpdateStatus
{
    UPDATESTATUS_UPDATE = -1,
}

public partial class StoreBusinessGUI
{
    /// <summary>
    /// The iFlag BusinessManager passes to RemoveAndFlyString after a store purchase reply.
    /// </summary>
    public static class RemoveOrFlyType
    {
        public const int BuyFromStore = 0;  //购买成功
        public const int Sold = 1;          //已售完
        public const int OutShe = 2;        //已下架：重新请求列表
        public const int NoBuyCount = 3;    //限购次数已用完
    }
}
