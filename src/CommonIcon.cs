using UnityEngine;

/// <summary>
/// 公共图标: profession icons, indexed by profession id (EnumManager.strEnumProfessor, 0 = none).
/// </summary>
public class CommonIcon
{
	public static Texture2D[] ProfessorIcon = LoadProfessorIcon();

	static Texture2D[] LoadProfessorIcon()
	{
		Texture2D[] icons = new Texture2D[7];
		for (int i = 1; i < icons.Length; i++)
		{
			icons[i] = (Texture2D)Resources.Load("UI/ui_zhiye_" + i, typeof(Texture2D));
		}
		return icons;
	}
}
