using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 物品: one item of the bag, warehouse, worn equipment, shops and auction. Filled from server
/// replies field by field (PackageManager.ReadPropsFromMsg); the develop data (强化/星痕/封灵/宝石)
/// belongs to the worn slot and is joined in by CalCulateTotalAttr.
/// </summary>
public class Props
{
	//封灵属性; hole 0 holds a newly rolled attribute that is not applied yet
	public class FengLingAttr
	{
		public int iHole;
		public int iOpenHoleNeedLevel;  //开孔需求角色等级
		public int iType;
		public int iValue;
		public int iQuality;
		public int iLevel;
		public int iMaxLevel;
		public bool isCanLevelUp;
	}

	//镶嵌孔上的宝石
	public class StonesAttr
	{
		public int iHole;               //1起
		public int iPropsId;            //0以下为空孔
		public int iPropsLevel;
		public string strName;
		public string strIcon;
		public Texture2D texIcon;
		public string strDes;
		public Dictionary<int, int> dicAttr;
	}

	//套装属性
	public class SuitAttr
	{
		public int iType;
		public int fValue;              //与其它属性一样以整数下发
		public int iNeedCount;          //激活需求件数
		public bool isEnable;
	}

	//交易属性(NPC商店、商城、寄售)
	public class BusinessAttr
	{
		public int iBianHao;            //编号
		public BusinessManager.EnumStoreType iSellType;
		public int iSellState;
		public int iPerNum;             //每份数量
		public int iMoneyType;
		public int iBuyPrice;
		public int iOldPrice;
		public int iTicketID;           //代币
		public int iTicketPrice;
		public string strTicketName;
		public string strTicketIcon;
		public Texture2D texTicketIcon;
		public int iTicketQuality;
		public int iNeedLevelType;      //1角色等级 2VIP等级
		public int iMinLevel;
		public int iMaxLevel;
		public int iLeftNum = -1;       //-1不限量: NPC goods and bag items carry no stock
		public int iLeftBuyCount = -1;  //-1不限购
		public int iLeftRefreshTime;
		public int iLeftTime;
		public string strSeller;
		public string strBuyer;
		public int iBuyer;
		public BusinessPropsLeftTimeEvent limitRefreshTimeEvent;
		public BusinessPropsLeftTimeEvent businessLeftTimeEvent;
		public BusinessPropsLeftTimeEvent auctionLeftTimeEvent;

		internal BusinessAttr Clone()
		{
			return (BusinessAttr)MemberwiseClone();
		}
	}

	public long id = -1;                //GUID, 0以下为空格子; a blank slot has id and iPropsId -1
	public int iPropsId = -1;
	public string strName;
	public int iQuality;
	public string strPictureName;
	public Texture2D texPicture;
	public string strModel;
	public string strDes;
	public string strTypeName;
	public int iBigType;
	public int iSecondType;
	public int iThirdType;
	public int iPosition;               //穿戴位置
	public int iWeiZhi;                 //格子位置, 1起; 身上为-1
	public int iPropsLevel;
	public int iCurExp;
	public int iUpdateExp;
	public int iPlayerLevel;
	public int[] aProfessionTypes;      //null为不限职业
	public string strProfessionNames;
	public int iSuitID;
	public EnumManager.EnumBinDing iBinDing;
	public int iCurStack;
	public int iMaxStack;
	public int iYinBi;                  //出售银币
	public int iJinBi;                  //提炼金币
	public int iLimitTime;              //0不限时
	public PropsLimitTimeEvent limitTimeEvent;
	public bool isCanBeUse;
	public bool isFitProfessor;
	public EnumManager.EnumFromWhere iFromWhere;
	public bool isHaveDevelopData;
	public BusinessAttr businessAttr = new BusinessAttr();

	public Dictionary<int, int> baseAttr;
	public int iCurStrengLevel;
	public int iMaxStrengLevel;
	public Dictionary<int, int> strengAttr;
	public Dictionary<int, int> strengAttr_NextLevel;
	public int iCurStarsLevel;
	public int iMaxStarsLevel;
	public Dictionary<int, int> starsAttr;
	public Dictionary<int, int> starsAttr_NextLevel;
	public FengLingAttr[] aFengLingAttr;
	public StonesAttr[] aStonesAttr;
	public Dictionary<int, List<SuitAttr>> suitAttr;    //按激活件数
	public Dictionary<int, int> totalAttr;
	public int iEquipScore;
	public int iEquipSuitScore;

	public void SetBaseAttr(int iType, int iValue)
	{
		if (baseAttr == null)
		{
			baseAttr = new Dictionary<int, int>();
		}
		baseAttr[iType] = iValue;
	}

	/// <summary>
	/// A copy for another slot or list; the trade attributes are copied too, so changing the copy's
	/// price or seller leaves this item as it was.
	/// </summary>
	public Props CloneSelf()
	{
		Props p = (Props)MemberwiseClone();
		if (businessAttr != null)
		{
			p.businessAttr = businessAttr.Clone();
		}
		return p;
	}

	//清空非模板(养成)数据
	public void ResetDevelopData()
	{
		iCurStrengLevel = 0;
		iMaxStrengLevel = 0;
		strengAttr = null;
		strengAttr_NextLevel = null;
		iCurStarsLevel = 0;
		iMaxStarsLevel = 0;
		starsAttr = null;
		starsAttr_NextLevel = null;
		aFengLingAttr = null;
		aStonesAttr = null;
		totalAttr = null;
		CalCulateEquipScore();
	}

	/// <summary>
	/// Suit rows from the suit table, grouped by the piece count that activates them. A row is
	/// active only for a worn (or tried-on) item whose suit has enough pieces worn.
	/// </summary>
	public void InitSuitAttr(bool isDressing)
	{
		suitAttr = null;
		iEquipSuitScore = 0;
		if (iSuitID <= 0)
		{
			return;
		}
		if (EquipmentManager.tableEquipSuit == null)
		{
			EquipmentManager.tableEquipSuit = new TableEquipSuit();
		}
		List<SuitAttr> rows;
		if (!EquipmentManager.tableEquipSuit.dicSuitAttr.TryGetValue(iSuitID, out rows))
		{
			return;
		}
		suitAttr = new Dictionary<int, List<SuitAttr>>();
		foreach (SuitAttr row in rows)
		{
			SuitAttr attr = new SuitAttr();
			attr.iType = row.iType;
			attr.fValue = row.fValue;
			attr.iNeedCount = row.iNeedCount;
			attr.isEnable = isDressing && Control.equipmentManager.CheckSuitAttrEnable(iSuitID, attr.iNeedCount, iPosition);
			if (!suitAttr.ContainsKey(attr.iNeedCount))
			{
				suitAttr.Add(attr.iNeedCount, new List<SuitAttr>());
			}
			suitAttr[attr.iNeedCount].Add(attr);
			if (attr.isEnable)
			{
				iEquipSuitScore += Control.equipmentManager.CalCulateAttrScore(attr.iType, attr.fValue);
			}
		}
	}

	/// <summary>
	/// Sums base, strengthen, star, sealed spirit, gem and active suit attributes into totalAttr
	/// and scores the item. Worn items (and try-ons, isDressing) take the develop data of their
	/// body slot; other items the develop data of the last selected item, if it is this one.
	/// </summary>
	public void CalCulateTotalAttr(bool isDressing = false)
	{
		EquipmentManager.EquipDevelop develop = null;
		if (isDressing)
		{
			if (EquipmentManager.DressEquipDevelop != null && iPosition > 0 && iPosition <= EquipmentManager.DressEquipDevelop.Length)
			{
				develop = EquipmentManager.DressEquipDevelop[iPosition - 1];
			}
		}
		else if (PackageManager.SelectEquipDevelop != null && PackageManager.SelectEquipDevelop.guid == id)
		{
			develop = PackageManager.SelectEquipDevelop;
		}

		ResetDevelopData();
		if (develop != null)
		{
			iCurStrengLevel = develop.iCurStreng;
			iMaxStrengLevel = develop.iMaxStreng;
			iCurStarsLevel = develop.iCurStarLevel;
			iMaxStarsLevel = develop.iMaxStarLevel;
			aFengLingAttr = develop.aFengLingAttr;
			aStonesAttr = develop.aStones;

			EquipmentManager.LoadDevelopTables();
			if (iCurStrengLevel > 0)
			{
				strengAttr = EquipmentManager.tableStrengthen.CalulateStrengAttr(iPropsLevel, iPosition, iQuality, iCurStrengLevel);
			}
			strengAttr_NextLevel = EquipmentManager.tableStrengthen.CalulateStrengAttr(iPropsLevel, iPosition, iQuality, iCurStrengLevel + 1);
			if (iCurStarsLevel > 0)
			{
				starsAttr = EquipmentManager.tableHitStars.CalulateHitStarsAttr(iPosition, iQuality, iCurStarsLevel);
			}
			starsAttr_NextLevel = EquipmentManager.tableHitStars.CalulateHitStarsAttr(iPosition, iQuality, iCurStarsLevel + 1);
		}
		InitSuitAttr(isDressing);

		totalAttr = new Dictionary<int, int>();
		AddAttr(baseAttr);
		AddAttr(strengAttr);
		AddAttr(starsAttr);
		if (aFengLingAttr != null)
		{
			foreach (FengLingAttr attr in aFengLingAttr)
			{
				if (attr != null && attr.iHole != 0 && attr.iType > 0)
				{
					AddAttr(attr.iType, attr.iValue);
				}
			}
		}
		if (aStonesAttr != null)
		{
			foreach (StonesAttr stones in aStonesAttr)
			{
				if (stones != null && stones.iPropsId > 0)
				{
					AddAttr(stones.dicAttr);
				}
			}
		}
		if (suitAttr != null)
		{
			foreach (List<SuitAttr> list in suitAttr.Values)
			{
				foreach (SuitAttr attr in list)
				{
					if (attr.isEnable)
					{
						AddAttr(attr.iType, attr.fValue);
					}
				}
			}
		}
		CalCulateEquipScore();
	}

	//装备评分: 总属性(未计算时为基础属性)按评分系数累加
	public void CalCulateEquipScore()
	{
		iEquipScore = 0;
		Dictionary<int, int> attr = totalAttr != null ? totalAttr : baseAttr;
		if (attr == null)
		{
			return;
		}
		foreach (KeyValuePair<int, int> pair in attr)
		{
			iEquipScore += Control.equipmentManager.CalCulateAttrScore(pair.Key, pair.Value);
		}
	}

	private void AddAttr(Dictionary<int, int> attr)
	{
		if (attr == null)
		{
			return;
		}
		foreach (KeyValuePair<int, int> pair in attr)
		{
			AddAttr(pair.Key, pair.Value);
		}
	}

	private void AddAttr(int iType, int iValue)
	{
		int iOld;
		totalAttr.TryGetValue(iType, out iOld);
		totalAttr[iType] = iOld + iValue;
	}
}
