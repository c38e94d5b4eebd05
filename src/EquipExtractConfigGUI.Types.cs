public static class GuiNameID
{
	public const int EquipExtractConfigGUI = GUIDef.GUI_EquipExtractConfigGUI;
}

/// <summary>
/// SellBuyOneKeyQuestion operation: 0 sells, 1 extracts.
/// </summary>
public static class EnumOneKeyType
{
	public const int Extract = 1;
}

/// <summary>
/// Class filter stored in the extract/sell config, as PackageManager.InitExtOrSellData reads it.
/// </summary>
public enum EnumProfessionType
{
	All = 0,
	Other = 1,
	Self = 2,
}

/// <summary>
/// Keys of EnumManager.iEnumQuality.
/// </summary>
public enum EnumQualityType
{
	green = 1,
	blue = 2,
	purple = 3,
	orange = 4,
}
