using UnityEngine;

/// <summary>
/// 宠物装备: one of the six slots shared by all pets, its effect now and at the next level, and
/// what the next level costs.
/// </summary>
public class PetEquipment
{
	public enum PETEQUIP_TYPE
	{
		PETEQUIP_HELMET = 0,		//头盔
		PETEQUIP_CLOTHES = 1,		//衣服
		PETEQUIP_SHOES = 2,			//鞋子
		PETEQUIP_BELT = 3,			//腰带
		PETEQUIP_WARDS = 4,			//护符
		PETEQUIP_NECK_GUARD = 5,	//护颈
	}

	//升级材料
	public class LevelUpProp : MountProp
	{
		// The name PetManager reads the owned count by; MountProp keeps it as HadCount.
		public int HaveCount
		{
			get { return HadCount; }
			set { HadCount = value; }
		}
	}

	public int iType;
	public string strName;
	public string strIcon;
	public Texture2D icon;
	public int iLevel;
	public int iNextLevel;			//0以下为已满级
	public int needPlayerLevel;
	public string needPlayerLevelColor;
	public bool canLevelUp;
	public byte[] currAffectAttr;	//EnumManager.EnumAttrType
	public int[] currAffectValue;
	public byte[] nextAffectAttr;
	public int[] nextAffectValue;
	public string strCurrAffect;
	public string strNextAffect;
	public LevelUpProp[] upProps;
}
