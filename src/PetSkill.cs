/*
 * Holds one pet skill's id, icon name, name, description and passive flag. The constructor fills
 * those five fields and leaves icon at null.
 */
using UnityEngine;

/// <summary>
/// 宠物技能
/// </summary>
public class PetSkill
{
	public int iSkillId;
	public string strIcon;
	public Texture2D icon;
	public string strName;
	public string strDes;
	public bool isPassSkill;	//被动技能

	public PetSkill(int iSkillId, string strIcon, string strName, string strDes, bool isPassSkill)
	{
		this.iSkillId = iSkillId;
		this.strIcon = strIcon;
		this.strName = strName;
		this.strDes = strDes;
		this.isPassSkill = isPassSkill;
	}
}
