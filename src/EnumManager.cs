/*
 * Holds the game's lookup tables from type codes to display labels, plus the enums and constants
 * other managers use for attributes, bindings, qualities, currencies and windows. Constructing an
 * EnumManager calls InitData, which builds every static dictionary anew. The tables are therefore
 * null until the first instance exists and are replaced each time another one is made. Most tables
 * come in pairs: a str table of labels and an i table that maps each key to the same number.
 * GetAttrString formats one attribute value for display using the scale each attribute is stored
 * in, and prefixes the label from strEnumAttrName.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class EnumManager {
	/// <summary>
	/// Keys 0 to 6; key 0 is the all entry.
	/// </summary>
	public static Dictionary<int, string> strEnumProfessor;
	/// <summary>
	/// Keyed by the EnumAttrType values; GetAttrString reads its labels from here.
	/// </summary>
	public static Dictionary<int, string> strEnumAttrName;
	public static Dictionary<int, string> strEnumPropsBigType;
	public static Dictionary<int, int> iEnumPropsBigType;
	public static Dictionary<int, string> strEnumDaoJuSecondType;
	public static Dictionary<int, int> iEnumDaoJuSecondType;
	public static Dictionary<int, string> strEnumPetThirdType;
	public static Dictionary<int, int> iEnumPetThirdType;
	public static Dictionary<int, string> strEnumBaoShiSecondType;
	public static Dictionary<int, int> iEnumBaoShiSecondType;
	public static Dictionary<int, string> strEnumXiaoHaoSecondType;
	public static Dictionary<int, int> iEnumXiaoHaoSecondType;
	public static Dictionary<int, string> strEnumMedicineThirdType;
	public static Dictionary<int, int> iEnumMedicineThirdType;
	public static Dictionary<EnumBinDing, string> strEnumBinDing;
	public static Dictionary<EnumBinDing, int> iEnumBinDing;
	/// <summary>
	/// Indexed by camp number 0 to 2, with index 0 as the none entry. Any other index throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static string[] strEnumCamp = new string[]{"无", "应天学宫", "极天斗府"};
	public static Dictionary<int, string> strEnumQuality;
	public static Dictionary<int, int> iEnumQuality;
	public static Dictionary<int, string> strEnumEquipPosition;
	public static Dictionary<int, int> iEnumEquipPosition;
	public static Dictionary<int, string> strEnumFashionDress;
	public static Dictionary<int, int> iEnumFashionDress;
	public static int[] iEnumPackage = new int[]{0, 1, 2};
	/// <summary>
	/// Keys 0 to 13 are all present, including 0, 8 and 9, for which EnumEconomicValue has no
	/// members.
	/// </summary>
	public static Dictionary<int, string> strEnumEconomicValue;
	public static Dictionary<int, int> iEnumEconomicValue;

	/// <summary>
	/// Numbering skips 8 and 9; the values are keys of strEnumEconomicValue.
	/// </summary>
	public enum EnumEconomicValue
	{
		JingYan=1,//经验
		ShengWang=2,//声望
		JingJiJF=3,//竞技积分
		JunTuanGX=4,//军团贡献
		RongYu=5,//荣誉
		LingQi=6,//灵气
		JingJiExp=7,//竞技场段位积分
		TiLi=10,//体力
		Diamond=11,//元宝
		JinBi=12,//金币
		YinBi=13,//银币
	}

	/// <summary>
	/// The values 1 to 31 are the keys of strEnumAttrName. Members prefixed f, except
	/// fZhanLiCanShu, hold scaled integers that GetAttrString turns into decimals or percentages.
	/// </summary>
	public enum EnumAttrType
	{
		iCurrHp=1,//生命值
		iCurEnergy=2,//当前能量
		iMaxEnergy=3,//能量上限
		iMaxHp=4,//生命上限
		iAttack=5,//攻击
		iDefense=6,//防御
		iPoFang=7,//破防
		iCrit=8,//暴击
		iTenacity=9,//韧性
		iHit=10,//命中
		iDodge=11,//闪避
		fMoveSpeed=12,//移动速度
		iRecoveryHp=13,//生命恢复
		iRecEnergy=14,//能量恢复
		fAttackRecHp=15,//攻击吸血
		iAttackRecEnergy=16,//攻击聚能
		fCritHurtRate=17,//暴击伤害
		fHarmAddRate=18,//伤害加成
		fHarmRedRate=19,//伤害减免
		fReduceSkillCold=20,//技能冷却
		fAttackInterval=21,//攻击频率
		fAttackRange=22,//攻击距离
		iDefenseNeed=23,//防御需求
		iCritNeed=24,//暴击需求
		iDodgeNeed=25,//闪避需求
		fBaseSpeed=26,//初始移动速度
		fBaseAttackInterval=27,//初始攻击频率
		fBaseAttackRange=28,//初始攻击距离
		fSpeedAdd=29,//移动速度增加
		fSpeedReduce=30,//移动速度减少
		fZhanLiCanShu=31//战力补偿参数
	}
	
	/// <summary>
	/// Every member has an explicit value, so reordering members keeps their numbers.
	/// </summary>
	public enum EnumFromWhere
	{
		UnKnown=0,
		Package=1,
		WareHouse=2,
		Dressing=3,
		NPCSellList=4,
		StoreSellList=5,		
		OtherPlayer=6,
		AuctionList=7,
		NPCGetBack=8
	}

	/// <summary>
	/// Values are implicit, 0 to 4 in order. Inserting a member before BuKeJiaoYi would shift the
	/// later values away from the numbers written in iEnumBinDing.
	/// </summary>
	public enum EnumBinDing
	{
		UnKnow=0,
		YiBangDing,
		ZhuangBeiBangDing,
		BuBangDing,
		BuKeJiaoYi
	}

	/// <summary>
	/// Window ids (GUIDef) the managers look windows up by.
	/// </summary>
	public enum EnumGUIType
	{
		XingDong = GUIDef.GUI_FullScreenGUI,
		XingDong_ZhuangBeiDaZao = GUIDef.GUI_EquipStrengthenGUI,
		XingDong_StonesCompose = GUIDef.GUI_StonesComposeGUI
	}

	public enum GUIName
	{
		FullScreenGUI = GUIDef.GUI_FullScreenGUI
	}

	/// <summary>
	/// Index into iEnumPackage: 0 all, 1 bag, 2 warehouse.
	/// </summary>
	public enum EnumPackType
	{
		MainPackage = 1
	}

	/// <summary>
	/// The type argument of PackageManager.GetPropsNumByID: 1 bag, 2 warehouse, 3 both.
	/// </summary>
	public enum PackageType
	{
		Normal = 1
	}

	public enum PropType
	{
		Ignore = 1
	}

	/// <summary>
	/// Keys of iEnumQuality: 4 orange, 5 gold.
	/// </summary>
	public enum EnumQuality
	{
		Silver = 4,
		Gold = 5
	}

	/// <summary>
	/// Equipment slots run 1 to 8; iEmpty follows the last one.
	/// </summary>
	public enum EnumDress
	{
		iEmpty = 9
	}

	/// <summary>
	/// The tab TiLiMainGUI opens on.
	/// </summary>
	public enum EnumFastBuyType
	{
		JinBi = 0,
		YinBi = 1,
		Tili = 2
	}

	/// <summary>
	/// Indices into CommonText.textColors / strTextColors.
	/// </summary>
	public enum TextColor
	{
		TextColorRed = 7
	}

	public enum EnumTextBgColor
	{
		White = 0,
		Orange = 4,
		Red = 7
	}

	public enum EnumTextColor
	{
		White1 = 1,
		Text5 = 5,
		White9 = 9
	}

	/// <summary>
	/// Fashions.hecheng_falg as the server sends it.
	/// </summary>
	public enum FashionHeChengFlag
	{
		noHeCheng = -1,
		isHeCheng = 1,
		isEquiped = 2
	}

	/// <summary>
	/// Why an economic value changes, given as the tipsType of Player.AddOrReduceEconomicValue
	/// (0 none, 1 soft tip, 2 floating text, 3 both).
	/// </summary>
	public enum EnumEconomicValueChange
	{
		FINISH_DAILY = 1,
		TASK = 3
	}

	public enum EconomicValueFlowPath
	{
		Strengthen = 1
	}

	/// <summary>
	/// Kept as int constants rather than enum members, so they compare with plain ints without a
	/// cast.
	/// </summary>
	public static class EconomicValueFrom
	{
		public const int eEVF_Award_Checkpoint = 1;
	}

	public static class AddOrReduceEconomicReasonEnum
	{
		public const int EAOREO_GM = 3;
	}

	/// <summary>
	/// Entries one finished run uses up (the time argument of ReduceEnterTime).
	/// </summary>
	public static class ConsumeFrom
	{
		public const int eCF_Fuben_Complete = 1;
		public const int eCF_Trial_Complete = 1;
	}

	/// <summary>
	/// Each construction reruns InitData and assigns new dictionaries to the static fields; a
	/// reference held to an earlier dictionary keeps pointing at the old instance.
	/// </summary>
	public EnumManager()
	{
		InitData();
	}
	
	/// <summary>
	/// No table reads another, so the order of these calls does not matter. InitEnumBinDing does
	/// read CommonText.strTextColors, so that array must already hold at least seven entries.
	/// </summary>
	public void InitData()
	{
		InitEnumProfessor();
		InitEnumAttrName();
		InitEnumPropsBigType();
		InitEnumBaoShiSecondType();
		InitEnumDaoJuSecondType();
		InitEnumPetThirdType();
		InitEnumXiaoHaoSecondType();
		InitEnumMedicineThirdType();
		InitEnumBinDing();
		InitEnumQuality();
		InitEnumEquipPosition();
        InitEnumEconomicValue();
        InitEnumFashionDress();
	}

	void InitEnumProfessor()
	{
		// Each Init method creates a new dictionary before adding, so rerunning it does not hit
		// the exception Dictionary.Add throws on a duplicate key.
		strEnumProfessor = new Dictionary<int, string>();
		strEnumProfessor.Add(0, "全部");
		strEnumProfessor.Add(1, "龙枪卫");
		strEnumProfessor.Add(2, "剑斗士");
		strEnumProfessor.Add(3, "秘术师");
		strEnumProfessor.Add(4, "光暗灵师");
		strEnumProfessor.Add(5, "阻魂猎手");
		strEnumProfessor.Add(6, "暗影杀手");
	}
   
	void InitEnumAttrName()
	{
		strEnumAttrName = new Dictionary<int, string>();
		strEnumAttrName.Add((int)(EnumAttrType.iCurrHp), "当前生命");
		strEnumAttrName.Add((int)(EnumAttrType.iCurEnergy), "当前能量");
		strEnumAttrName.Add((int)(EnumAttrType.iMaxEnergy), "能量上限");
		strEnumAttrName.Add((int)(EnumAttrType.iMaxHp), "生命上限");
		// Two-character names are padded with two full-width spaces to the width of the
		// four-character names.
		strEnumAttrName.Add((int)(EnumAttrType.iAttack), "攻　　击");
		strEnumAttrName.Add((int)(EnumAttrType.iDefense), "防　　御");
		strEnumAttrName.Add((int)(EnumAttrType.iPoFang), "破　　防");
		strEnumAttrName.Add((int)(EnumAttrType.iCrit), "暴　　击");
		strEnumAttrName.Add((int)(EnumAttrType.iTenacity), "韧　　性");
		strEnumAttrName.Add((int)(EnumAttrType.iHit), "命　　中");
		strEnumAttrName.Add((int)(EnumAttrType.iDodge), "闪　　避");
		strEnumAttrName.Add((int)(EnumAttrType.fMoveSpeed), "移动速度");
		strEnumAttrName.Add((int)(EnumAttrType.iRecoveryHp), "生命恢复");
		strEnumAttrName.Add((int)(EnumAttrType.iRecEnergy), "能量恢复");
		strEnumAttrName.Add((int)(EnumAttrType.fAttackRecHp), "攻击吸血");
		strEnumAttrName.Add((int)(EnumAttrType.iAttackRecEnergy), "攻击聚能");
		strEnumAttrName.Add((int)(EnumAttrType.fCritHurtRate), "暴击伤害");
		strEnumAttrName.Add((int)(EnumAttrType.fHarmAddRate), "伤害加成");
		strEnumAttrName.Add((int)(EnumAttrType.fHarmRedRate), "伤害减免");
		strEnumAttrName.Add((int)(EnumAttrType.fReduceSkillCold), "技能冷却");
		strEnumAttrName.Add((int)(EnumAttrType.fAttackInterval), "攻击频率");
		strEnumAttrName.Add((int)(EnumAttrType.fAttackRange), "攻击距离");
		strEnumAttrName.Add((int)(EnumAttrType.iDefenseNeed), "防御需求");
		strEnumAttrName.Add((int)(EnumAttrType.iCritNeed), "暴击需求");
		strEnumAttrName.Add((int)(EnumAttrType.iDodgeNeed), "闪避需求");
		strEnumAttrName.Add((int)(EnumAttrType.fBaseSpeed), "初始移动速度");
		strEnumAttrName.Add((int)(EnumAttrType.fBaseAttackInterval), "初始攻击频率");
		strEnumAttrName.Add((int)(EnumAttrType.fBaseAttackRange), "初始攻击距离");
		strEnumAttrName.Add((int)(EnumAttrType.fSpeedAdd), "移动速度增加");
		strEnumAttrName.Add((int)(EnumAttrType.fSpeedReduce), "移动速度减少");
		strEnumAttrName.Add((int)(EnumAttrType.fZhanLiCanShu), "战力补偿参数");
	}

	/// <summary>
	/// Returns null when value is zero or negative and isZeroReturn is false. Otherwise it formats
	/// value by type and, unless isOnlyValueString is true, prefixes the label and a full-width
	/// colon. The name and value can each be wrapped in a color tag.
	/// </summary>
	public static String GetAttrString(EnumAttrType type, int value, bool isZeroReturn = true, bool isOnlyValueString = false, string strNameColor = null, string strValueColor = null,bool isShowAddSpeed=false)
	{
		string strValue=null;
		if (value <= 0 && !isZeroReturn)
		{
			return strValue;
		}

		switch (type)
		{
			case EnumAttrType.iCurrHp:
			case EnumAttrType.iCurEnergy:
			case EnumAttrType.iMaxEnergy:
			case EnumAttrType.iMaxHp:
			case EnumAttrType.iAttack:
			case EnumAttrType.iDefense:
			case EnumAttrType.iPoFang:
			case EnumAttrType.iCrit:
			case EnumAttrType.iTenacity:
			case EnumAttrType.iHit:
			case EnumAttrType.iDodge:
			case EnumAttrType.iRecoveryHp:
			case EnumAttrType.iRecEnergy:
			case EnumAttrType.iAttackRecEnergy:
			case EnumAttrType.iDefenseNeed:
			case EnumAttrType.iCritNeed:
			case EnumAttrType.iDodgeNeed:
				// Integer attributes are shown unscaled; for example, 350 gives "350".
				strValue = value.ToString() + (string.Empty);
				break;
			case EnumAttrType.fMoveSpeed:
                if (isShowAddSpeed)
                {
                    // Shows the gain over a base of 5000 thousandths: 5500 gives (5500 - 5000) /
                    // 1000 = "+0.500".
                    strValue = "+"+((value - 5000) / 1000f).ToString("F3");                    
                }
                else
                {
                    // Thousandths to three decimals: 5500 gives "5.500".
                    strValue = (value / 1000f).ToString("F3");
                }				
				break;
			case EnumAttrType.fAttackInterval:
			case EnumAttrType.fAttackRange:
			case EnumAttrType.fBaseSpeed:
			case EnumAttrType.fBaseAttackInterval:
			case EnumAttrType.fBaseAttackRange:
			case EnumAttrType.fSpeedAdd:
			case EnumAttrType.fSpeedReduce:
				// Same thousandths scale: 1200 gives "1.200".
				strValue = (value / 1000f).ToString("F3");
				break;
			case EnumAttrType.fAttackRecHp:
			case EnumAttrType.fCritHurtRate:
			case EnumAttrType.fHarmAddRate:
			case EnumAttrType.fHarmRedRate:
			case EnumAttrType.fReduceSkillCold:
				// Tenths of a percent: 125 gives 12.5, shown as "12.5%".
				strValue = (value / 10f).ToString("F1") + "%";
				break;
			case EnumAttrType.fZhanLiCanShu:
				strValue = value.ToString() + (string.Empty);
				break;
			default:
				// Reached only for an int cast to EnumAttrType outside its 31 members, since every
				// member has a case above.
				strValue = "error";
				break;
		}

		// When the label is wanted, strEnumAttrName must already be built by an EnumManager
		// instance; if it is not, ContainsKey throws NullReferenceException. strValueColor is
		// applied only on this branch, so it is ignored when isOnlyValueString is true.
		if (!isOnlyValueString && strEnumAttrName.ContainsKey((int)type))
		{
			if (strValueColor!=null)
			{
				// For example, strValueColor "#ff0000" and value 120 give
				// "<color=#ff0000>120</color>".
				strValue='<'+"color="+strValueColor+'>'+strValue+"</color>";
			}

			// The label and its full-width colon are coloured together as one piece when
			// strNameColor is given.
			string key= strEnumAttrName[(int)type] + "：" ;
			if (strNameColor!=null)
			{
				key='<'+"color="+strNameColor+'>'+key+"</color>";
			}
			return key + strValue;
		}
		else
		{
			return strValue;
		}
		
	}

	/// <summary>
	/// Keys 0 to 5, with 0 as the all entry.
	/// </summary>
	void InitEnumPropsBigType()
	{

		strEnumPropsBigType = new Dictionary<int,string>();
		strEnumPropsBigType.Add(0, "全部");
		strEnumPropsBigType.Add(1, "装备");
		strEnumPropsBigType.Add(2, "宝石");
		strEnumPropsBigType.Add(3, "道具");
		//新添加时装这个选项。
		strEnumPropsBigType.Add(4, "时装");
		strEnumPropsBigType.Add(5, "消耗");
		
		iEnumPropsBigType = new Dictionary<int,int>();
		iEnumPropsBigType.Add(0, 0);
		iEnumPropsBigType.Add(1, 1);
		iEnumPropsBigType.Add(2, 2);
		iEnumPropsBigType.Add(3, 3);
		//新添加时装这个选项。
		iEnumPropsBigType.Add(4, 4);
		iEnumPropsBigType.Add(5, 5);
		
	}

	/// <summary>
	/// Keys 0 to 7, with 0 as the all entry.
	/// </summary>
	void InitEnumDaoJuSecondType()
	{
		
		strEnumDaoJuSecondType = new Dictionary<int,string>();
		strEnumDaoJuSecondType.Add(0, "全部");
		strEnumDaoJuSecondType.Add(1, "道具");
		strEnumDaoJuSecondType.Add(2, "代币");
		strEnumDaoJuSecondType.Add(3, "时装碎片");
		strEnumDaoJuSecondType.Add(4, "法宝碎片");
		strEnumDaoJuSecondType.Add(5, "橙装碎片");
		strEnumDaoJuSecondType.Add(6, "任务道具");
		strEnumDaoJuSecondType.Add(7, "宠物道具");
		
		iEnumDaoJuSecondType = new Dictionary<int,int>();
		iEnumDaoJuSecondType.Add(0, 0);
		iEnumDaoJuSecondType.Add(1, 1);
		iEnumDaoJuSecondType.Add(2, 2);
		iEnumDaoJuSecondType.Add(3, 3);
		iEnumDaoJuSecondType.Add(4, 4);
		iEnumDaoJuSecondType.Add(5, 5);
		iEnumDaoJuSecondType.Add(6, 6);
		iEnumDaoJuSecondType.Add(7, 7);
		
	}

	/// <summary>
	/// Keys 0 to 7, with 0 as the all entry.
	/// </summary>
	void InitEnumPetThirdType()
	{
		
		strEnumPetThirdType = new Dictionary<int,string>();
		strEnumPetThirdType.Add(0, "全部");
		strEnumPetThirdType.Add(1, "宠物经验丹");
		strEnumPetThirdType.Add(2, "宠物资质丹");
		strEnumPetThirdType.Add(3, "宠物技能书");
		strEnumPetThirdType.Add(4, "宠物寿命丹");
		strEnumPetThirdType.Add(5, "宠物装备材料");
		strEnumPetThirdType.Add(6, "宠物洗炼道具");
		strEnumPetThirdType.Add(7, "未知");
		
		iEnumPetThirdType = new Dictionary<int,int>();
		iEnumPetThirdType.Add(0, 0);
		iEnumPetThirdType.Add(1, 1);
		iEnumPetThirdType.Add(2, 2);
		iEnumPetThirdType.Add(3, 3);
		iEnumPetThirdType.Add(4, 4);
		iEnumPetThirdType.Add(5, 5);
		iEnumPetThirdType.Add(6, 6);
		iEnumPetThirdType.Add(7, 7);
		
	}

	/// <summary>
	/// Keys 0 to 3, with 0 as the all entry.
	/// </summary>
	void InitEnumBaoShiSecondType()
	{
		
		strEnumBaoShiSecondType = new Dictionary<int,string>();
		strEnumBaoShiSecondType.Add(0, "全部");
		strEnumBaoShiSecondType.Add(1, "宝石");
		strEnumBaoShiSecondType.Add(2, "符文");
		strEnumBaoShiSecondType.Add(3, "水晶");
		
		iEnumBaoShiSecondType = new Dictionary<int,int>();
		iEnumBaoShiSecondType.Add(0, 0);
		iEnumBaoShiSecondType.Add(1, 1);
		iEnumBaoShiSecondType.Add(2, 2);
		iEnumBaoShiSecondType.Add(3, 3);
		
	}
	
	/// <summary>
	/// Keys 0 to 10, with 0 as the all entry.
	/// </summary>
	void InitEnumXiaoHaoSecondType()
	{

		strEnumXiaoHaoSecondType = new Dictionary<int, string>();
		strEnumXiaoHaoSecondType.Add(0, "全部");
		strEnumXiaoHaoSecondType.Add(1, "宝箱");
		strEnumXiaoHaoSecondType.Add(2, "药品");
		strEnumXiaoHaoSecondType.Add(3, "礼包");
		strEnumXiaoHaoSecondType.Add(4, "坐骑召唤牌");
		strEnumXiaoHaoSecondType.Add(5, "宠物蛋");
		strEnumXiaoHaoSecondType.Add(6, "称号卡");
		strEnumXiaoHaoSecondType.Add(7, "替身卷轴");
		strEnumXiaoHaoSecondType.Add(8, "积分卷轴");
		strEnumXiaoHaoSecondType.Add(9, "藏宝图");
		strEnumXiaoHaoSecondType.Add(10, "公会建设卷");

		iEnumXiaoHaoSecondType = new Dictionary<int,int>();
		iEnumXiaoHaoSecondType.Add(0, 0);
		iEnumXiaoHaoSecondType.Add(1, 1);
		iEnumXiaoHaoSecondType.Add(2, 2);
		iEnumXiaoHaoSecondType.Add(3, 3);
		iEnumXiaoHaoSecondType.Add(4, 4);
		iEnumXiaoHaoSecondType.Add(5, 5);
		iEnumXiaoHaoSecondType.Add(6, 6);
		iEnumXiaoHaoSecondType.Add(7, 7);
		iEnumXiaoHaoSecondType.Add(8, 8);
		iEnumXiaoHaoSecondType.Add(9, 9);
		iEnumXiaoHaoSecondType.Add(10, 10);

	}

	/// <summary>
	/// Keys 0 to 2, with 0 as the all entry.
	/// </summary>
	void InitEnumMedicineThirdType()
	{
		
		strEnumMedicineThirdType = new Dictionary<int,string>();
		strEnumMedicineThirdType.Add(0, "全部");
		strEnumMedicineThirdType.Add(1, "生命药水");
		strEnumMedicineThirdType.Add(2, "BUFF药水");
		
		iEnumMedicineThirdType = new Dictionary<int,int>();
		iEnumMedicineThirdType.Add(0, 0);
		iEnumMedicineThirdType.Add(1, 1);
		iEnumMedicineThirdType.Add(2, 2);
		
	}

	void InitEnumBinDing()
	{

		// The colour markup is built once here from CommonText.strTextColors, so later changes to
		// that array show only after InitData runs again. UnKnow maps to an empty string, so
		// appending its entry adds no text.
		strEnumBinDing = new Dictionary<EnumBinDing,string>();
		strEnumBinDing.Add(EnumBinDing.UnKnow, string.Empty);
		strEnumBinDing.Add(EnumBinDing.YiBangDing, string.Format("<color={0}>已绑定</color>",CommonText.strTextColors[4]));
		strEnumBinDing.Add(EnumBinDing.ZhuangBeiBangDing, string.Format("<color={0}>装备绑定</color>", CommonText.strTextColors[1]));
		strEnumBinDing.Add(EnumBinDing.BuBangDing, string.Format("<color={0}>未绑定</color>", CommonText.strTextColors[4]));
		strEnumBinDing.Add(EnumBinDing.BuKeJiaoYi, string.Format("<color={0}>不可交易</color>", CommonText.strTextColors[6]));
		
		// Each enum member maps to its own underlying value, 0 to 4.
		iEnumBinDing = new Dictionary<EnumBinDing,int>();
		iEnumBinDing.Add(EnumBinDing.UnKnow, 0);
		iEnumBinDing.Add(EnumBinDing.YiBangDing, 1);
		iEnumBinDing.Add(EnumBinDing.ZhuangBeiBangDing, 2);
		iEnumBinDing.Add(EnumBinDing.BuBangDing, 3);
		iEnumBinDing.Add(EnumBinDing.BuKeJiaoYi, 4);
		
	}

	void InitEnumQuality()
	{
		
		// Keys 0 to 8; CommonText.textColors is indexed by the same quality numbers elsewhere in
		// this document, as in DigNotice.
		strEnumQuality = new Dictionary<int,string>();
		strEnumQuality.Add(0, "白色");
		strEnumQuality.Add(1, "绿色");
		strEnumQuality.Add(2, "蓝色");
		strEnumQuality.Add(3, "紫色");
		strEnumQuality.Add(4, "橙色");
		strEnumQuality.Add(5, "金色");
		strEnumQuality.Add(6, "红色");
		strEnumQuality.Add(7, "黑色");
        strEnumQuality.Add(8, "彩色");
		
		iEnumQuality = new Dictionary<int,int>();
		iEnumQuality.Add(0, 0);
		iEnumQuality.Add(1, 1);
		iEnumQuality.Add(2, 2);
		iEnumQuality.Add(3, 3);
		iEnumQuality.Add(4, 4);
		iEnumQuality.Add(5, 5);
		iEnumQuality.Add(6, 6);
		iEnumQuality.Add(7, 7);
        iEnumQuality.Add(8, 8);
	}

	void InitEnumEquipPosition()
	{
		
		// Key 0 is the all entry, and keys 1 to 8 name the eight equipment slots.
		strEnumEquipPosition = new Dictionary<int,string>();
		strEnumEquipPosition.Add(0, "全部");
		strEnumEquipPosition.Add(1, "头盔");
		strEnumEquipPosition.Add(2, "项链");
		strEnumEquipPosition.Add(3, "衣服");
		strEnumEquipPosition.Add(4, "手套");
		strEnumEquipPosition.Add(5, "裤子");
		strEnumEquipPosition.Add(6, "武器");
		strEnumEquipPosition.Add(7, "戒指");
		strEnumEquipPosition.Add(8, "鞋子");

		iEnumEquipPosition = new Dictionary<int, int>();
		iEnumEquipPosition.Add(0, 0);
		iEnumEquipPosition.Add(1, 1);
		iEnumEquipPosition.Add(2, 2);
		iEnumEquipPosition.Add(3, 3);
		iEnumEquipPosition.Add(4, 4);
		iEnumEquipPosition.Add(5, 5);
		iEnumEquipPosition.Add(6, 6);
		iEnumEquipPosition.Add(7, 7);
		iEnumEquipPosition.Add(8, 8);
		
	}
    
    //时装列表。
    void InitEnumFashionDress() {
        
        // Keys 0 to 5, with 0 as the all entry.
        strEnumFashionDress = new Dictionary<int, string>();
        strEnumFashionDress.Add(0, "全部");
        strEnumFashionDress.Add(1, "头饰");
        strEnumFashionDress.Add(2, "衣服");
        strEnumFashionDress.Add(3, "祥云");
        strEnumFashionDress.Add(4, "武器");
        strEnumFashionDress.Add(5, "翅膀");

        iEnumFashionDress = new Dictionary<int, int>();
        iEnumFashionDress.Add(0, 0);
        iEnumFashionDress.Add(1, 1);
        iEnumFashionDress.Add(2, 2);
        iEnumFashionDress.Add(3, 3);
        iEnumFashionDress.Add(4, 4);
        iEnumFashionDress.Add(5, 5);
    }
    
    void InitEnumEconomicValue(){
        // Keys 8 and 9 get "--" labels, so every key from 0 to 13 resolves without a missing-key
        // exception.
        strEnumEconomicValue = new Dictionary<int, string>();
        strEnumEconomicValue.Add(0, "未知");
        strEnumEconomicValue.Add(1, "经验");
        strEnumEconomicValue.Add(2, "威望");
        strEnumEconomicValue.Add(3, "竞技积分");
        strEnumEconomicValue.Add(4, "公会贡献");
        strEnumEconomicValue.Add(5, "荣誉");
        strEnumEconomicValue.Add(6, "灵气");
        strEnumEconomicValue.Add(7, "段位经验");
        strEnumEconomicValue.Add(8, "--");
        strEnumEconomicValue.Add(9, "--");
        strEnumEconomicValue.Add(10, "体力");
        strEnumEconomicValue.Add(11, "钻石");
        strEnumEconomicValue.Add(12, "金币");
        strEnumEconomicValue.Add(13, "银币");

        iEnumEconomicValue = new Dictionary<int, int>();
        iEnumEconomicValue.Add(0, 0);
        iEnumEconomicValue.Add(1, 1);
        iEnumEconomicValue.Add(2, 2);
        iEnumEconomicValue.Add(3, 3);
        iEnumEconomicValue.Add(4, 4);
        iEnumEconomicValue.Add(5, 5);
        iEnumEconomicValue.Add(6, 6);
        iEnumEconomicValue.Add(7, 7);
        iEnumEconomicValue.Add(8, 8);
        iEnumEconomicValue.Add(9, 9);
        iEnumEconomicValue.Add(10, 10);
        iEnumEconomicValue.Add(11, 11);
        iEnumEconomicValue.Add(12, 12);
        iEnumEconomicValue.Add(13, 13);
    }
}
