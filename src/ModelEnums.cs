/// <summary>
/// Attribute keys of the strengthen and star tables; their bonuses are shown through
/// EnumManager.GetAttrString, so the shared keys carry EnumManager.EnumAttrType's values.
/// </summary>
public enum EnumBaseAttr
{
	BASE_ATTR_HPMAXPER = 4,			//EnumAttrType.iMaxHp
	BASE_ATTR_ATTACK = 5,			//EnumAttrType.iAttack
	BASE_ATTR_MAGIC = 32,
	BASE_ATTR_HPMAXSTAREXP = 33,
}

/// <summary>
/// Class filter of the one-key extract and sell settings (see EnumProfessionType).
/// </summary>
public enum CampIndex
{
	Ace = 0,		//全部
	Phantom = 1,	//非本职业
	Peixiang = 2,	//本职业
}

public class GoodsInfo
{
	//物品品质, the index of the text colours
	public enum ItemQuality
	{
		ITEM_QUALITY_Good = 1,		//绿
		ITEM_QUALITY_Purple = 3,	//紫
		ITEM_QUALITY_Orange = 4,	//橙
	}
}

/// <summary>
/// Size arguments of Resource.GetIcon.
/// </summary>
public static class IconType
{
	public const int commonIcon = 1;
}
