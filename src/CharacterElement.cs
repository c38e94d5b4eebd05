using System.Collections.Generic;

/// <summary>
/// 角色部件: one costume part by category (tb hat, yf clothes, wq weapon, xy lucky cloud, cb
/// wing). Skin parts are merged into the body mesh; the others hang on the bone strBlindName.
/// </summary>
public class CharacterElement
{
	//挂在骨骼上的部件
	public static List<string> notSkinElement = new List<string> { "xy", "cb" };
	//时装部位(FashionManager.FashionPositionEnum)对应的分类
	private static string[] positionCategory = { string.Empty, "tb", "yf", "xy", "wq", "cb" };

	public string strCategory;
	public string strMaterialName;
	public string strAssetBundleName;
	public string strBlindName;
	//被替换部件的资源名
	public string strOldAsset;
	public bool isSkinElement;
	public bool NotFoundAsset;

	public CharacterElement(string category, string materialName, string assetBundleName)
	{
		strCategory = category;
		strMaterialName = materialName;
		strAssetBundleName = assetBundleName;
		isSkinElement = !notSkinElement.Contains(category);
	}

	public static CharacterElement Clone(CharacterElement element)
	{
		return (CharacterElement)element.MemberwiseClone();
	}

	public static string GetElementCategory(int position)
	{
		return position > 0 && position < positionCategory.Length ? positionCategory[position] : string.Empty;
	}
}
