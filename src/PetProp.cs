using UnityEngine;

/// <summary>
/// 宠物道具: a prop used on pets (exp, aptitude, life) or the refining material.
/// </summary>
public class PetProp
{
	public EPetAttribute AffectType;
	public byte AffectAptitude;			//资质丹提升的资质 (Pet.APTITUDE_...)
	public int iGoods;					//道具ID
	public string strName;
	public string strIcon;
	public Texture2D icon;
	public int iUseCount;				//最多使用次数
	public int iAffectValue;			//每次提升
	public int iNeedCount;

	//资质丹: the selected pet's aptitude it raises
	public string strAffectAptitude;
	public int iCurrAptitudeValue;
	public float fAptitudeRatio;
	public int iSurUseTime;

	/// <summary>
	/// Owned count; also picks the count colour, 1 when it covers iNeedCount, else 7, as
	/// MountProp does.
	/// </summary>
	public int HaveCount
	{
		get { return iHaveCount; }
		set
		{
			iHaveCount = value;
			iCountColor = iHaveCount >= iNeedCount ? 1 : 7;
		}
	}

	private int iHaveCount;
	public int iCountColor;

	/// <summary>
	/// Reads the aptitude this prop raises from the pet: its value, share of the maximum and how
	/// many more uses it takes to reach the maximum (no more than iUseCount).
	/// </summary>
	public void ModifyUseTime(Pet pet)
	{
		if (pet == null || AffectType != EPetAttribute.EAptitude)
		{
			return;
		}
		int iMax = 0;
		switch (AffectAptitude)
		{
			case Pet.APTITUDE_POWER:
				strAffectAptitude = "攻击资质";
				iCurrAptitudeValue = pet.iPowerAptitude;
				iMax = pet.iMaxPowerAptitude;
				break;
			case Pet.APTITUDE_DEFENSE:
				strAffectAptitude = "防御资质";
				iCurrAptitudeValue = pet.iDefenseAptitude;
				iMax = pet.iMaxDefenseAptitude;
				break;
			case Pet.APTITUDE_PHYSIQUE:
				strAffectAptitude = "体力资质";
				iCurrAptitudeValue = pet.iPhysiqueAptitude;
				iMax = pet.iMaxPhysiqueAptitude;
				break;
			case Pet.APTITUDE_SAVVY:
				strAffectAptitude = "成长值";
				iCurrAptitudeValue = pet.iSavvyAptitude;
				iMax = pet.iMaxSavvyAptitude;
				break;
			case Pet.APTITUDE_AGILITY:
				strAffectAptitude = "敏捷资质";
				iCurrAptitudeValue = pet.iAgilityAptitude;
				iMax = pet.iMaxAgilityAptitude;
				break;
		}
		fAptitudeRatio = iMax > 0 ? Mathf.Clamp01((float)iCurrAptitudeValue / iMax) : 0f;
		iSurUseTime = 0;
		if (iAffectValue > 0 && iMax > iCurrAptitudeValue)
		{
			iSurUseTime = Mathf.Min((iMax - iCurrAptitudeValue + iAffectValue - 1) / iAffectValue, iUseCount);
		}
	}
}
