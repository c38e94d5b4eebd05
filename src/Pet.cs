using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 宠物: one pet of the player (or of another player, in the viewer): its stats, the stats with
/// the pet equipment (iReal...), its five aptitudes and its skills.
/// </summary>
public class Pet
{
	//资质类型, as the server numbers them
	public const byte APTITUDE_POWER = 1;		//攻击资质
	public const byte APTITUDE_DEFENSE = 2;		//防御资质
	public const byte APTITUDE_PHYSIQUE = 3;	//体力资质
	public const byte APTITUDE_SAVVY = 4;		//成长值
	public const byte APTITUDE_AGILITY = 5;		//敏捷资质

	public int iRealId;
	public bool isNormalPet;		//false为特殊宠物
	public string strName;
	public string strModel;
	public string strIcon;
	public Texture2D icon;
	public GameObject modelShow;
	public float fScale;
	public Color skinColor;
	public int iLevel;
	public bool isBattleState;		//出战
	public bool isInBattle;
	public int iLife;				//寿命
	public int iMaxLife;
	public float fLifeRatio;
	public int iCurExpe;
	public int iUpdateExpe;
	public float fMoveSpeed;

	public int iMaxHP;
	public int iRecoveryHP;
	public int iMaxEnergy;
	public int iRecoveryEnergy;
	public int iAttack;
	public int iDefense;
	public int iPoFang;
	public int iHit;
	public int iDodge;
	public int iCrit;
	public int iTenacity;

	//加上宠物装备后的属性
	public int iRealMaxHP;
	public int iRealMaxEnergy;
	public int iRealAttack;
	public int iRealDefense;
	public int iRealPoFang;
	public int iRealHit;
	public int iRealDodge;
	public int iRealCrit;
	public int iRealTenacity;

	public int iPowerAptitude;
	public int iMinPowerAptitude;
	public int iMaxPowerAptitude;
	public float fPowerAptitudeRatio;
	public int iDefenseAptitude;
	public int iMinDefenseAptitude;
	public int iMaxDefenseAptitude;
	public float fDefenseAptitudeRatio;
	public int iPhysiqueAptitude;
	public int iMinPhysiqueAptitude;
	public int iMaxPhysiqueAptitude;
	public float fPhysiqueAptitudeRatio;
	public int iSavvyAptitude;
	public int iMinSavvyAptitude;
	public int iMaxSavvyAptitude;
	public float fSavvyAptitudeRatio;
	public int iAgilityAptitude;
	public int iMinAgilityAptitude;
	public int iMaxAgilityAptitude;
	public float fAgilityAptitudeRatio;

	public List<PetSkill> skills;
	public PetProp resetAptitudeGoods;	//洗炼材料

	/// <summary>
	/// One aptitude entry of a pet reply: its value, the birth range and, for the bars, the share of
	/// the maximum reached. The last byte (the aptitude's grade) is not shown by the pet windows.
	/// </summary>
	public void SetAptitude(byte type, int value, int minValue, int maxValue, byte grade)
	{
		float ratio = maxValue > 0 ? Mathf.Clamp01((float)value / maxValue) : 0f;
		switch (type)
		{
			case APTITUDE_POWER:
				iPowerAptitude = value;
				iMinPowerAptitude = minValue;
				iMaxPowerAptitude = maxValue;
				fPowerAptitudeRatio = ratio;
				break;
			case APTITUDE_DEFENSE:
				iDefenseAptitude = value;
				iMinDefenseAptitude = minValue;
				iMaxDefenseAptitude = maxValue;
				fDefenseAptitudeRatio = ratio;
				break;
			case APTITUDE_PHYSIQUE:
				iPhysiqueAptitude = value;
				iMinPhysiqueAptitude = minValue;
				iMaxPhysiqueAptitude = maxValue;
				fPhysiqueAptitudeRatio = ratio;
				break;
			case APTITUDE_SAVVY:
				iSavvyAptitude = value;
				iMinSavvyAptitude = minValue;
				iMaxSavvyAptitude = maxValue;
				fSavvyAptitudeRatio = ratio;
				break;
			case APTITUDE_AGILITY:
				iAgilityAptitude = value;
				iMinAgilityAptitude = minValue;
				iMaxAgilityAptitude = maxValue;
				fAgilityAptitudeRatio = ratio;
				break;
		}
	}
}
