using System;
using System.Collections.Generic;
using UnityEngine;

public class BusinessManager
{
	public enum EnumStoreSellState
	{
		Normal,
		NewState,
		HotState
	}

	public enum EnumStoreType : byte
	{
		Limit,
		DaoJu,
		BaoShi,
		ChongWu,
		ZuoJi,
		ShiZhuang
	}

	public enum EnumStoreTab
	{
		Normal,
		Limit,
		LuckyStore
	}

	/// <summary>
	/// businessAttr.iNeedLevelType: 1 needs a player level, 2 a VIP level (CheckBuyLevelEnable).
	/// </summary>
	public enum EnumNeedLevelType
	{
		NotNeedLevel = 0
	}

	public class LuckyStoreData
	{
		public int iCurYuanNeng;

		public int iMaxYuanNeng;

		public int iLuckyStoreMaxStep;

		public int iCurStopLuckyPos;

		public int iCurLuckyPiCi;

		public int iLeftTime;

		public int iNextRoundTime;

		public int iCostDiamond;

		public Props costProps;

		public List<LuckyLogs> listLogs;

		public LuckyStoreTimeEvent leftTimeEvent;

		public LuckyStoreTimeEvent nextRoundTimeEvent;
	}

	public class LuckyLogs
	{
		public int iLogType;

		public string strTime;

		public int iCostDiamod;

		public string strCostPropsName;

		public int iCostPropsNum;

		public string strGetName;

		public int iGetQuality;

		public int iGetNum;
	}

	public class AuctionSerch
	{
		public int iBigType = 1;

		public int iSecondType = 1;

		public int iThirdType;

		public int iQuality = -1;

		public int iLevel = -1;

		public string strSerchName = string.Empty;

		public int iPerGetCount = 10;

		public int iMinPrice = 10;

		public int iMaxPrice = 1000000;

		public int iMaxPutOnCount = 10;

		public int iTotalCount;
	}

	public static List<Props> NPCSellList;

	public static List<Props> NPCGetBackList;

	public static int CurShopID = -1;

	public static bool isNeedUpdateNPCSell = false;

	public static Dictionary<EnumStoreType, List<Props>> StoreSellList = new Dictionary<EnumStoreType, List<Props>>();

	public static Dictionary<int, Props> AuctionSellList = new Dictionary<int, Props>();

	public static Dictionary<int, Props> MyAuctionList = new Dictionary<int, Props>();

	public static AuctionSerch AuctionSerchInfo = new AuctionSerch();

	public static List<Props> LuckyStoreProps;

	public static Reward[] aLuckyBoxRewards;

	public static LuckyStoreData luckyStoreBaseData;

	/// <summary>
	/// Each method here both sends its request (isReq true) and handles its reply (isReq false,
	/// with reMsg). The waiting status is set under the request code plus 10000, which is the reply
	/// code.
	/// </summary>
	public void RequestNPCSellList(bool isReq, int npcID, Message reMsg = null)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3300);
			message.PutInt(npcID);
			message.Send();
			MessageHandler.EnableSendingStatus(13300);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string text = null;
		// The first short of every reply is the status: 0 succeeds, negative values are errors.
		short @short = reMsg.GetShort();
		switch (@short)
		{
		case 0:
		{
			isNeedUpdateNPCSell = false;
			CurShopID = reMsg.GetInt();
			short short2 = reMsg.GetShort();
			if (short2 > 0)
			{
				NPCSellList = new List<Props>();
				for (int i = 0; i < short2; i++)
				{
					Props props = new Props();
					props.businessAttr = new Props.BusinessAttr();
					props.iFromWhere = EnumManager.EnumFromWhere.NPCSellList;
					props.businessAttr.iBianHao = reMsg.GetInt();
					props.iPropsId = reMsg.GetInt();
					props.strPictureName = reMsg.GetString();
					props.strName = reMsg.GetString();
					props.iQuality = reMsg.GetByte();
					props.iPlayerLevel = reMsg.GetShort();
					short short3 = reMsg.GetShort();
					if (short3 > 0)
					{
						props.aProfessionTypes = new int[short3];
						for (int j = 0; j < short3; j++)
						{
							int @int = reMsg.GetInt();
							props.aProfessionTypes[j] = @int;
						}
					}
					props.strDes = reMsg.GetString();
					props.businessAttr.iPerNum = reMsg.GetShort();
					props.iMaxStack = reMsg.GetShort();
					props.businessAttr.iMoneyType = reMsg.GetByte();
					props.businessAttr.iBuyPrice = reMsg.GetInt();
					props.businessAttr.iTicketID = reMsg.GetInt();
					props.businessAttr.iTicketPrice = reMsg.GetInt();
					props.businessAttr.strTicketName = reMsg.GetString();
					props.businessAttr.strTicketIcon = reMsg.GetString();
					props.businessAttr.iTicketQuality = reMsg.GetByte();
					props.businessAttr.iNeedLevelType = reMsg.GetByte();
					props.businessAttr.iMinLevel = reMsg.GetShort();
					props.businessAttr.iMaxLevel = reMsg.GetShort();
					props.businessAttr.iLeftBuyCount = reMsg.GetInt();
					props.businessAttr.iLeftRefreshTime = reMsg.GetInt();
					if (props.businessAttr.iLeftRefreshTime > 0)
					{
						props.businessAttr.limitRefreshTimeEvent = new BusinessPropsLeftTimeEvent(props.businessAttr.iLeftRefreshTime, true);
						Control.eventTimerManager.Add(props.businessAttr.limitRefreshTimeEvent);
					}
					props.isCanBeUse = Control.packageManager.CheckPropsCanBeUse(props);
					NPCSellList.Add(props);
					Debuger.Log(this + ":【NPC出售列表】：编号：" + props.businessAttr.iBianHao + ",isCanBeUse:" + props.isCanBeUse + ",name = " + props.strName + " id = ");
					Debuger.Log(props.iPropsId + " 品质 = " + props.iQuality + "，等级：" + props.iPlayerLevel + ",数量：" + props.businessAttr.iPerNum);
					Debuger.Log(", 金钱类型 ：" + props.businessAttr.iMoneyType + ",价格：" + props.businessAttr.iBuyPrice + ",素材：" + props.strPictureName + ",等级类型 =" + props.businessAttr.iNeedLevelType);
					Debuger.Log(", minLevel = " + props.businessAttr.iMinLevel + ", maxLevel = " + props.businessAttr.iMaxLevel + ",代币：" + props.businessAttr.strTicketIcon + "|" + props.businessAttr.strTicketName);
					Debuger.Log(", 剩余购买次数 = " + props.businessAttr.iLeftBuyCount + ", 限购刷新时间 = " + props.businessAttr.iLeftRefreshTime);
				}
			}
			else
			{
				Debuger.Log("【NPC】出售列表为空......");
			}
			// The buy-back block always follows the sell block in the reply, so it is read even
			// when the sell list is empty.
			int num = 0;
			NPCGetBackList = null;
			num = reMsg.GetShort();
			if (num > 0)
			{
				NPCGetBackList = new List<Props>();
				for (int k = 0; k < num; k++)
				{
					Props props2 = new Props();
					props2.iFromWhere = EnumManager.EnumFromWhere.NPCGetBack;
					props2.businessAttr = new Props.BusinessAttr();
					props2.id = reMsg.GetLong();
					props2.iPropsId = reMsg.GetInt();
					props2.strPictureName = reMsg.GetString();
					props2.strName = reMsg.GetString();
					props2.iQuality = reMsg.GetByte();
					props2.iPlayerLevel = reMsg.GetShort();
					props2.businessAttr.iPerNum = reMsg.GetShort();
					props2.businessAttr.iMoneyType = EnumManager.iEnumEconomicValue[13];
					int int2 = reMsg.GetInt();
					// The total buy-back price is the per-unit price times the count, e.g. 5 units
					// at 20 each give 100. The currency comes from a fixed entry, not from the
					// message.
					props2.businessAttr.iBuyPrice = props2.businessAttr.iPerNum * int2;
					short short4 = reMsg.GetShort();
					if (short4 > 0)
					{
						props2.aProfessionTypes = new int[short4];
						for (int l = 0; l < short4; l++)
						{
							int int3 = reMsg.GetInt();
							props2.aProfessionTypes[l] = int3;
						}
					}
					props2.strDes = reMsg.GetString();
					props2.isCanBeUse = Control.packageManager.CheckPropsCanBeUse(props2);
					NPCGetBackList.Add(props2);
				}
			}
			else
			{
				// An empty buy-back reply still leaves an empty list, never null, so the interface
				// can iterate it directly.
				NPCGetBackList = new List<Props>();
				Debuger.Log("【回购】回购列表为空......");
			}
			NPCBusinessGUI nPCBusinessGUI = (NPCBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_NPCBusinessGUI);
			if (nPCBusinessGUI != null)
			{
				nPCBusinessGUI.StartToShow();
			}
			break;
		}
		case -1:
			text = "获取NPC出售列表，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "获取NPC出售列表，服务器出错！（错误码：-2）";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void BuyFromNPC(bool isReq, int iBianHao, int iFenShu, long guid, Message reMsg)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3301);
			message.PutInt(iBianHao);
			message.PutShort((short)iFenShu);
			message.PutLong(guid);
			message.Send();
			MessageHandler.EnableSendingStatus(13301);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string text = null;
		short num = reMsg.GetShort();
		// The whole reply layout is read before the switch, so the reader stays in step with the
		// message whatever the status.
		int num2 = reMsg.GetInt();
		short num3 = reMsg.GetShort();
		long num4 = reMsg.GetLong();
		int num5 = reMsg.GetByte();
		int num6 = reMsg.GetInt();
		NPCBusinessGUI nPCBusinessGUI = (NPCBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_NPCBusinessGUI);
		switch (num)
		{
		case 0:
			PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)num5, -num6, 1);
			if (nPCBusinessGUI != null)
			{
				// A number of -1 marks a buy-back, matching the -1 that HandleBuyFromNPCAndStore
				// passes for buy-backs; those always remove one row.
				if (num2 == -1)
				{
					nPCBusinessGUI.RemoveAndFlyString(NPCBusinessGUI.RemoveOrFlyType.BuyBack, 1);
				}
				else
				{
					nPCBusinessGUI.RemoveAndFlyString(NPCBusinessGUI.RemoveOrFlyType.BuyFromNPC, num3);
				}
			}
			break;
		case -1:
			text = "购买物品，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "购买物品，服务器出错！（错误码：-2）";
			break;
		case -5:
			text = string.Format("{0}数量不足，无法购买！", EnumManager.strEnumEconomicValue[num5]);
			break;
		case -6:
			text = "包裹已满！";
			break;
		case -7:
			text = "您的代币数量不足，无法购买！";
			break;
		case -8:
		{
			if (Control.packageManager.CurSelectProps != null && Control.packageManager.CurSelectProps.businessAttr != null)
			{
				int iNeedLevelType = Control.packageManager.CurSelectProps.businessAttr.iNeedLevelType;
				switch (iNeedLevelType)
				{
				case 1:
					text = "您的角色等级未达到需求，无法购买该物品！";
					break;
				case 2:
					text = "您的VIP等级未达到需求，无法购买该物品！";
					break;
				case 3:
					text = "您的官职等级未达到需求，无法购买该物品！";
					break;
				case 4:
					text = "您的竞技段位未达到需求，无法购买该物品！";
					break;
				case 5:
					text = "您的阵营忠诚等级未达到需求，无法购买该物品！";
					break;
				}
			}
			break;
		}
		case -9:
			text = "超出物品购买限制！";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void SoldToNPC(bool isReq, long guid, List<long> listRemove, Message reMsg = null)
	{
		Message message;
		if (isReq)
		{
			if (guid > 0)
			{
				message = new Message(3302);
				message.PutShort(1);
				message.PutLong(guid);
				message.Send();
				MessageHandler.EnableSendingStatus(13302);
				Debuger.Log($"请求单件出售：guid={guid}");
			}
			else if (PackageManager.listExtOrSellGuid != null && PackageManager.listExtOrSellGuid.Count > 0)
			{
				List<long> list = new List<long>();
				for (int i = 0; i < PackageManager.listExtOrSellGuid.Count; i++)
				{
					long item = PackageManager.listExtOrSellGuid[i];
					if (listRemove != null && listRemove.Contains(item))
					{
						continue;
					}
					list.Add(item);
				}
				if (list.Count > 0)
				{
					message = new Message(3302);
					message.PutShort((short)list.Count);
					for (int j = 0; j < list.Count; j++)
					{
						message.PutLong(list[j]);
					}
					message.Send();
					MessageHandler.EnableSendingStatus(13302);
				}
			}
		}
		else
		{
			if (reMsg == null)
			{
				return;
			}
			string text = null;
			short num = reMsg.GetShort();
			Debuger.Log($"物品出售====result={num}；");
			switch (num)
			{
			case 0:
			{
				Control.audioManager.PlaySound("yx_ui_wupincl", 0f, 0f);
				int num2 = reMsg.GetInt();
				PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.YinBi, num2, 1);
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, $"出售成功，获得{num2}银币！", false));
				isNeedUpdateNPCSell = true;
				NPCBusinessGUI nPCBusinessGUI = (NPCBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_NPCBusinessGUI);
				if (nPCBusinessGUI != null)
				{
					nPCBusinessGUI.RemoveAndFlyString(NPCBusinessGUI.RemoveOrFlyType.SoldToNPC, 1);
				}
				Statistics.OnReward(num2, "出售物品获得银币");
				break;
			}
			case -1:
				text = "出售物品，操作失败！（错误码：-1）";
				break;
			case -2:
				text = "出售物品，服务器出错！（错误码：-2）";
				break;
			case -3:
				text = "未出售任何物品！";
				break;
			case -4:
				text = "银币携带数量已达上限！";
				break;
			}
			if (text != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
			}
		}
	}

	public void RequestStoreSellList(bool isReq, EnumStoreType iSellType, Message reMsg = null)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3400);
			message.PutByte((byte)iSellType);
			message.Send();
			Debuger.Log($"请求商城出售列表，出售类型：{iSellType}");
			MessageHandler.EnableSendingStatus(13400);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string text = null;
		short num = reMsg.GetShort();
		EnumStoreType enumStoreType = (EnumStoreType)reMsg.GetByte();
		// The status and the store type are read before the switch, so every reply carries both;
		// the type picks which cached list gets refreshed.
		if (StoreSellList == null)
		{
			StoreSellList = new Dictionary<EnumStoreType, List<Props>>();
		}
		// A status of -3 also empties the cached list for this type, but it reads no items and
		// shows no prompt, so the tab is left empty.
		if (num == 0 || num == -3)
		{
			if (StoreSellList.ContainsKey(enumStoreType))
			{
				if (StoreSellList[enumStoreType] != null && StoreSellList[enumStoreType].Count > 0)
				{
					// Each listed item's countdown timer is removed from the timer manager before
					// the list is cleared; otherwise the timers keep running for items no longer
					// shown.
					foreach (Props item in StoreSellList[enumStoreType])
					{
						if (item == null || item.businessAttr == null || item.businessAttr.businessLeftTimeEvent == null)
						{
							continue;
						}
						Control.eventTimerManager.Del(item.businessAttr.businessLeftTimeEvent);
						item.businessAttr.businessLeftTimeEvent = null;
					}
					StoreSellList[enumStoreType].Clear();
				}
				else
				{
					StoreSellList[enumStoreType] = new List<Props>();
				}
			}
			else
			{
				List<Props> list = new List<Props>();
				StoreSellList.Add(enumStoreType, list);
			}
		}
		switch (num)
		{
		case 0:
		{
			short num2 = reMsg.GetShort();
			Debuger.Log($"出售类型：{enumStoreType}，商品列表长度：{num2}...");
			if (num2 <= 0)
			{
				break;
			}
			for (int i = 0; i < num2; i++)
			{
				Props props = new Props();
				props.iFromWhere = EnumManager.EnumFromWhere.StoreSellList;
				props.businessAttr.iSellType = enumStoreType;
				props.businessAttr.iSellState = reMsg.GetByte();
				props.businessAttr.iBianHao = reMsg.GetInt();
				props.iPropsId = reMsg.GetInt();
				props.strPictureName = reMsg.GetString();
				props.strName = reMsg.GetString();
				props.iQuality = reMsg.GetByte();
				props.iMaxStack = reMsg.GetShort();
				props.iPlayerLevel = reMsg.GetShort();
				props.strDes = reMsg.GetString();
				props.businessAttr.iPerNum = reMsg.GetShort();
				props.businessAttr.iMoneyType = reMsg.GetByte();
				props.businessAttr.iOldPrice = reMsg.GetInt();
				props.businessAttr.iBuyPrice = reMsg.GetInt();
				props.businessAttr.iTicketID = reMsg.GetInt();
				props.businessAttr.iTicketPrice = reMsg.GetInt();
				props.businessAttr.strTicketName = reMsg.GetString();
				props.businessAttr.strTicketIcon = reMsg.GetString();
				props.businessAttr.iTicketQuality = reMsg.GetByte();
				props.businessAttr.iNeedLevelType = reMsg.GetByte();
				props.businessAttr.iMinLevel = reMsg.GetShort();
				props.businessAttr.iMaxLevel = reMsg.GetShort();
				props.businessAttr.iLeftNum = reMsg.GetShort();
				props.businessAttr.iLeftTime = reMsg.GetInt();
				props.businessAttr.iLeftBuyCount = reMsg.GetInt();
				props.businessAttr.iLeftRefreshTime = reMsg.GetInt();
				if (props.businessAttr.iLeftTime > 0)
				{
					props.businessAttr.businessLeftTimeEvent = new BusinessPropsLeftTimeEvent(props.businessAttr.iLeftTime, true);
					Control.eventTimerManager.Add(props.businessAttr.businessLeftTimeEvent);
				}
				if (props.businessAttr.iLeftRefreshTime > 0)
				{
					props.businessAttr.limitRefreshTimeEvent = new BusinessPropsLeftTimeEvent(props.businessAttr.iLeftRefreshTime, true);
					Control.eventTimerManager.Add(props.businessAttr.limitRefreshTimeEvent);
				}
				Debuger.Log("请求类型：【" + props.businessAttr.iSellType + "】 编号：" + props.businessAttr.iBianHao + " ,id:" + props.iPropsId + " 名称：" + props.strName);
				Debuger.Log(" ,代币素材：" + props.businessAttr.strTicketIcon + " ,品质：" + props.iQuality + ",堆叠上限：" + props.iMaxStack + " ,角等级：" + props.iPlayerLevel + " ,每份数：" + props.businessAttr.iPerNum);
				Debuger.Log("等级类型：" + props.businessAttr.iNeedLevelType + ", minLevel = " + props.businessAttr.iMinLevel + ", maxLevel = " + props.businessAttr.iMaxLevel + ", 金钱类型 ：" + props.businessAttr.iMoneyType + " ,原价：" + props.businessAttr.iOldPrice);
				Debuger.Log(" ,当前价：" + props.businessAttr.iBuyPrice + " ,代币id：" + props.businessAttr.iTicketID + " ,代币价：" + props.businessAttr.iTicketPrice + " ,代币名：" + props.businessAttr.strTicketName);
				Debuger.Log(" ,剩余：" + props.businessAttr.iLeftNum + " ,时间剩：" + props.businessAttr.iLeftTime + " ,可购买次数：" + props.businessAttr.iLeftBuyCount);
				Debuger.Log(" ,剩余购买次数：" + props.businessAttr.iLeftBuyCount + " ,限购刷新时间：" + props.businessAttr.iLeftRefreshTime);
				StoreSellList[enumStoreType].Add(props);
			}
			if (Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI) != null)
			{
				((StoreBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI)).SetSellList(StoreSellList[enumStoreType]);
			}
			break;
		}
		case -1:
			text = "请求商城出售列表，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "请求商城出售列表，服务器出错！（错误码：-2）";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void BuyFromStore(bool isReq, int iBianHao, int iFenShu, Message reMsg)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3401);
			message.PutInt(iBianHao);
			message.PutShort((short)iFenShu);
			message.Send();
			MessageHandler.EnableSendingStatus(13401);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		StoreBusinessGUI storeBusinessGUI = (StoreBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI);
		string text = null;
		short num = reMsg.GetShort();
		int num2 = reMsg.GetInt();
		int num3 = reMsg.GetShort();
		byte b = reMsg.GetByte();
		int num4 = reMsg.GetByte();
		int num5 = reMsg.GetInt();
		int num6 = reMsg.GetShort();
		int num7 = reMsg.GetInt();
		Debuger.Log("BuyFromStore:result【" + num + "】：编号：" + num2 + ",份数：" + num3 + "，bEmailFlag：" + b + "花费金钱类型：" + num4);
		switch (num)
		{
		case 0:
			PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)num4, -num5, 1);
			if (b == 1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "因背包已满，您所购买的物品已通过邮件发送，请注意查收！", CommonText.textColors[7], false));
			}
			if (Control.packageManager.CurSelectProps != null && Control.packageManager.CurSelectProps.businessAttr != null)
			{
				Control.packageManager.CurSelectProps.businessAttr.iLeftNum = num6;
				Control.packageManager.CurSelectProps.businessAttr.iLeftBuyCount = num7;
			}
			if (storeBusinessGUI != null)
			{
				storeBusinessGUI.RemoveAndFlyString(StoreBusinessGUI.RemoveOrFlyType.BuyFromStore, num2, num6, num7, num3);
			}
			break;
		case -1:
			text = "购买商城物品，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "购买商城物品，服务器出错！（错误码：-2）";
			break;
		case -3:
			text = "抱歉，该物品已售完！";
			if (storeBusinessGUI != null)
			{
				storeBusinessGUI.RemoveAndFlyString(StoreBusinessGUI.RemoveOrFlyType.Sold, num2, num6, num7, num3);
			}
			break;
		case -4:
			text = "抱歉，该物品已下架！";
			if (storeBusinessGUI != null)
			{
				storeBusinessGUI.RemoveAndFlyString(StoreBusinessGUI.RemoveOrFlyType.OutShe, num2, num6, num7, num3);
			}
			break;
		case -5:
			text = "限购商品，购买次数已用完！";
			if (storeBusinessGUI != null)
			{
				storeBusinessGUI.RemoveAndFlyString(StoreBusinessGUI.RemoveOrFlyType.NoBuyCount, num2, num6, num7, num3);
			}
			break;
		case -6:
			text = $"{EnumManager.strEnumEconomicValue[num4]}数量不足，无法购买！";
			break;
		case -7:
			text = "您的代币数量不足，无法购买！";
			break;
		case -8:
		{
			if (Control.packageManager.CurSelectProps != null && Control.packageManager.CurSelectProps.businessAttr != null)
			{
				int iNeedLevelType = Control.packageManager.CurSelectProps.businessAttr.iNeedLevelType;
				switch (iNeedLevelType)
				{
				case 1:
					text = "您的角色等级未达到需求，无法购买该物品！";
					break;
				case 2:
					text = "您的VIP等级未达到需求，无法购买该物品！";
					break;
				case 3:
					text = "您的官职等级未达到需求，无法购买该物品！";
					break;
				case 4:
					text = "您的竞技段位未达到需求，无法购买该物品！";
					break;
				case 5:
					text = "您的阵营忠诚等级未达到需求，无法购买该物品！";
					break;
				}
			}
			else
			{
				text = "未达到购买条件，无法购买该物品！";
			}
			break;
		}
		case -9:
			text = "超出物品购买限制！";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void RequestAuctionList(bool isReq, int bigType, int secondType, int thirdType, int pinzhi, int level, string name, int minCount, int maxCount, Message reMsg = null)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3600);
			message.PutByte((byte)bigType);
			message.PutByte((byte)secondType);
			message.PutByte((byte)thirdType);
			message.PutShort((short)pinzhi);
			message.PutShort((short)level);
			message.PutString(name);
			message.PutInt(minCount);
			message.PutInt(maxCount);
			message.Send();
			Debuger.LogError($"【检索参数】大类：{bigType}，子类一：{secondType}，子类二：{thirdType}，品质：{pinzhi}，等级：{level}，关键字：{name}, 起始条数：{minCount}，结束条数：{maxCount}");
			MessageHandler.EnableSendingStatus(13600);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string text = null;
		short num = reMsg.GetShort();
		Debuger.LogError("请求寄售列表:result=" + num);
		AuctionMainGUI auctionMainGUI = (AuctionMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
		switch (num)
		{
		case 0:
		{
			if (AuctionSellList == null)
			{
				AuctionSellList = new Dictionary<int, Props>();
			}
			int num2 = reMsg.GetByte();
			int num3 = reMsg.GetByte();
			int num4 = reMsg.GetByte();
			int num5 = reMsg.GetShort();
			int num6 = reMsg.GetShort();
			string text2 = reMsg.GetString();
			Debuger.LogError($"【返回参数】大类：{num2}，子类一：{num3}，子类二：{num4}，品质：{num5}，等级：{num6}，关键字：{text2}");
			if (AuctionSerchInfo == null)
			{
				AuctionSerchInfo = new AuctionSerch();
			}
			if (AuctionSellList == null)
			{
				AuctionSellList = new Dictionary<int, Props>();
			}
			Debuger.LogError(AuctionSerchInfo.iBigType + "=" + num2);
			Debuger.LogError(AuctionSerchInfo.iSecondType + "=" + num3);
			Debuger.LogError(AuctionSerchInfo.iThirdType + "=" + num4);
			Debuger.LogError(AuctionSerchInfo.iQuality + "=" + num5);
			Debuger.LogError(AuctionSerchInfo.iLevel + "=" + num6);
			Debuger.LogError(AuctionSerchInfo.strSerchName + "=" + text2);
			// When any filter in the reply differs from the saved search, the cached pages belong
			// to another query. The new filters are saved and the cache is dropped before this
			// page is merged in.
			if (AuctionSerchInfo.iBigType != num2 || AuctionSerchInfo.iSecondType != num3 || AuctionSerchInfo.iThirdType != num4 || AuctionSerchInfo.iQuality != num5 || AuctionSerchInfo.iLevel != num6 || AuctionSerchInfo.strSerchName != text2)
			{
				Debuger.LogError("保存新的检索条件，清除缓存数据");
				AuctionSerchInfo.iBigType = num2;
				AuctionSerchInfo.iSecondType = num3;
				AuctionSerchInfo.iThirdType = num4;
				AuctionSerchInfo.iQuality = num5;
				AuctionSerchInfo.iLevel = num6;
				AuctionSerchInfo.strSerchName = text2;
				// FreeAllAuctionList leaves AuctionSellList null, so a fresh dictionary is created
				// right after it.
				FreeAllAuctionList();
				AuctionSellList = new Dictionary<int, Props>();
			}
			AuctionSerchInfo.iTotalCount = reMsg.GetInt();
			int num7 = reMsg.GetShort();
			Debuger.LogError(this + ":总条数:" + AuctionSerchInfo.iTotalCount + "本次请求数组长度" + num7);
			for (int i = 0; i < num7; i++)
			{
				Props props = new Props();
				props.iFromWhere = EnumManager.EnumFromWhere.AuctionList;
				props.businessAttr.iBianHao = reMsg.GetInt();
				props.iPropsId = reMsg.GetInt();
				props.strPictureName = reMsg.GetString();
				props.texPicture = Resource.GetIcon(props.strPictureName, 1, 1, false, false);
				props.strName = reMsg.GetString();
				props.iPlayerLevel = reMsg.GetShort();
				props.iCurStack = reMsg.GetShort();
				props.iQuality = reMsg.GetByte();
				props.businessAttr.iBuyPrice = reMsg.GetInt();
				props.businessAttr.iLeftTime = reMsg.GetInt();
				props.businessAttr.strSeller = reMsg.GetString();
				props.businessAttr.strBuyer = reMsg.GetString();
				props.businessAttr.iBuyer = reMsg.GetInt();
				// Duplicate listing numbers across pages are skipped, and no timer is started for
				// them. The fields are still read, which keeps the reader aligned.
				if (!AuctionSellList.ContainsKey(props.businessAttr.iBianHao))
				{
					if (props.businessAttr.iLeftTime > 0)
					{
						props.businessAttr.auctionLeftTimeEvent = new BusinessPropsLeftTimeEvent(props.businessAttr.iLeftTime, true);
						Control.eventTimerManager.Add(props.businessAttr.auctionLeftTimeEvent);
					}
					AuctionSellList.Add(props.businessAttr.iBianHao, props);
				}
				Debuger.Log(this + ":RequestAuctionList:寄售列表：寄售ID ：" + props.businessAttr.iBianHao + "物品id：" + props.iPropsId + "图标素材：" + props.strPictureName);
				Debuger.Log("名称：" + props.strName + " 角色使用等级：" + props.iPlayerLevel + "物品数量: " + props.iCurStack + "品质: " + props.iQuality);
				Debuger.Log(" 当前价格:" + props.businessAttr.iBuyPrice + " 剩余时间：" + props.businessAttr.iLeftTime);
				Debuger.Log("卖家名称：" + props.businessAttr.strSeller + ",买家名称：" + props.businessAttr.strBuyer + ",买家ID =" + props.businessAttr.iBuyer);
			}
			if (auctionMainGUI != null)
			{
				auctionMainGUI.CalculateTotalHeight(AuctionSellList);
			}
			break;
		}
		case -1:
			text = "请求寄售列表，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "请求寄售列表，服务器出错！（错误码：-2）";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void PutOnTheShelf(bool isReq, long guid, int iPrice, string strPlayerName, int iPlayerID, Message reMsg = null)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3601);
			message.PutLong(guid);
			message.PutInt(iPrice);
			message.PutString(strPlayerName);
			message.PutInt(iPlayerID);
			message.Send();
			Debuger.LogError($"请求上架物品：{guid}，价格：{iPrice}，指定买家：{strPlayerName}，买家id：{iPlayerID}");
			MessageHandler.EnableSendingStatus(13601);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string text = null;
		short num = reMsg.GetShort();
		int num2 = reMsg.GetInt();
		long guid2 = reMsg.GetLong();
		string text2 = reMsg.GetString();
		int num3 = reMsg.GetInt();
		int num4 = reMsg.GetInt();
		// The log prints the requested price and buyer from the parameters, while the listing
		// below uses the values the server returned.
		Debuger.LogError($"上架返回Result：{num}，旧guid：{guid2}，寄售ID：{num4}，价格：{iPrice}，指定买家：{strPlayerName}，买家id：{iPlayerID}");
		switch (num)
		{
		case 0:
		{
			Control.audioManager.PlaySound("yx_ui_jscaozuo", 0f, 0f);
			// The new listing is built from the item currently selected in the package, so that
			// selection must still be the item that was put on the shelf.
			Props props = Control.packageManager.CurSelectProps.CloneSelf();
			if (props != null)
			{
				// The copy is detached from the package by clearing its id, and it gets a full
				// 86400-second (24-hour) countdown locally, since the reply carries no remaining
				// time.
				props.id = -1L;
				props.businessAttr.iBianHao = num4;
				props.iFromWhere = EnumManager.EnumFromWhere.AuctionList;
				props.businessAttr.iBuyPrice = num2;
				props.businessAttr.iLeftTime = 86400;
				props.businessAttr.strSeller = PlayerManager.player.strName;
				props.businessAttr.strBuyer = text2;
				props.businessAttr.iBuyer = num3;
				props.businessAttr.auctionLeftTimeEvent = new BusinessPropsLeftTimeEvent(props.businessAttr.iLeftTime, true);
				Control.eventTimerManager.Add(props.businessAttr.auctionLeftTimeEvent);
				if (MyAuctionList != null)
				{
					MyAuctionList.Add(props.businessAttr.iBianHao, props);
				}
			}
			// The package item is removed by the guid the server echoed back, not by the guid in
			// the request.
			Control.packageManager.DeleteOnePropsByGuid(guid2, 0, 1);
			AuctionMainGUI auctionMainGUI = (AuctionMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
			if (auctionMainGUI != null)
			{
				auctionMainGUI.ResetPutOnInfo();
			}
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "上架成功！", false));
			break;
		}
		case -1:
			text = "请求寄售，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "请求寄售，服务器出错！（错误码：-2）";
			break;
		case -3:
			text = "寄售失败，您输入的价格不符！";
			break;
		case -4:
			text = "该物品不可寄售！";
			break;
		case -5:
			text = "寄售物品不存在！";
			break;
		case -6:
			text = "您目前的寄售物品数量已达最大值，无法继续寄售！";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void RemovedFromTheShelf(bool isReq, int iBianHao, Message reMsg = null)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3602);
			message.PutInt(iBianHao);
			message.Send();
			Debuger.Log(this + "：RemovedFromTheShelf：发送请求，卸下物品寄售ID: " + iBianHao + "...");
			MessageHandler.EnableSendingStatus(13602);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string text = null;
		short num = reMsg.GetShort();
		int num2 = reMsg.GetInt();
		Debuger.Log(this + "：RemovedFromTheShelf:返回下架品结果：" + num + ", reqBianHao = " + num2);
		AuctionMainGUI auctionMainGUI = (AuctionMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
		switch (num)
		{
		case 0:
			Control.audioManager.PlaySound("yx_ui_jscaozuo", 0f, 0f);
			if (MyAuctionList != null)
			{
				MyAuctionList.Remove(num2);
			}
			if (AuctionSellList != null)
			{
				AuctionSellList.Remove(num2);
			}
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "下架成功！", false));
			break;
		case -1:
			text = "请求下架商品，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "请求下架商品，服务器错误！（错误码：-2）";
			break;
		// "Not found" drops the entry only from the player's own list; the public list keeps it
		// until the next refresh.
		case -3:
			text = "物品不存在！";
			if (MyAuctionList != null)
			{
				MyAuctionList.Remove(num2);
			}
			break;
		case -4:
			text = "背包已满！";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void BuyFromAuction(bool isReq, int iBianHao, Message reMsg)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3603);
			message.PutInt(iBianHao);
			message.Send();
			Debuger.Log(this + "：BuyWithOnePrice：请求购买寄售物品，寄售编号：" + iBianHao);
			MessageHandler.EnableSendingStatus(13603);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string text = null;
		short num = reMsg.GetShort();
		int num2 = reMsg.GetInt();
		int num3 = reMsg.GetInt();
		Debuger.Log(this + "：BuyWithOnePrice：请求购买寄售物品Result：" + num + "req_BianHao：" + num2 + ",花费：" + num3);
		AuctionMainGUI auctionMainGUI = (AuctionMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
		switch (num)
		{
		case 0:
			Control.audioManager.PlaySound("yx_ui_jsgoumai", 0f, 0f);
			PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -num3, 1);
			if (AuctionSellList != null)
			{
				AuctionSellList.Remove(num2);
			}
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "购买成功！", false));
			Statistics.UseCoins("[寄售行购买]", 1, "钻石", num3);
			break;
		case -1:
			text = "购买寄售商品，执行失败！（错误码：-1）";
			break;
		case -2:
			text = "购买寄售商品，服务器出错！（错误码：-2）";
			break;
		case -3:
			text = "物品不存在！";
			if (AuctionSellList != null)
			{
				AuctionSellList.Remove(num2);
			}
			break;
		case -4:
			Control.playerManager.HandleDiamondNotEnough();
			break;
		case -5:
			text = "背包已满！";
			break;
		case -6:
			text = "不可以购买自己寄售的物品！";
			break;
		case -7:
			text = "您不是指定的购买者，不可购买该物品!";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void RequestMyAuctionList(bool isReq, Message reMsg = null)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3604);
			message.Send();
			Debuger.Log(this + ":RequestMyAuctionList:请求获取自己寄售物品列表*****");
			MessageHandler.EnableSendingStatus(13604);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string text = null;
		short num = reMsg.GetShort();
		Debuger.Log(this + "：RequestMyAuctionList：" + num);
		AuctionMainGUI auctionMainGUI = (AuctionMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
		switch (num)
		{
		case 0:
		{
			int num2 = reMsg.GetShort();
			Debuger.Log(this + "：RequestMyAuctionList：我的寄售列表: " + num2);
			if (num2 > 0)
			{
				MyAuctionList = new Dictionary<int, Props>();
				for (int i = 0; i < num2; i++)
				{
					Props props = new Props();
					props.iFromWhere = EnumManager.EnumFromWhere.AuctionList;
					props.businessAttr.iBianHao = reMsg.GetInt();
					props.iPropsId = reMsg.GetInt();
					props.strPictureName = reMsg.GetString();
					props.texPicture = Resource.GetIcon(props.strPictureName, 1, 1, false, false);
					props.strName = reMsg.GetString();
					props.iPlayerLevel = reMsg.GetShort();
					props.iCurStack = reMsg.GetShort();
					props.iQuality = reMsg.GetByte();
					props.businessAttr.iBuyPrice = reMsg.GetInt();
					props.businessAttr.iLeftTime = reMsg.GetInt();
					props.businessAttr.strBuyer = reMsg.GetString();
					props.businessAttr.iBuyer = reMsg.GetInt();
					props.businessAttr.strSeller = PlayerManager.player.strName;
					if (props.businessAttr.iLeftTime > 0)
					{
						props.businessAttr.auctionLeftTimeEvent = new BusinessPropsLeftTimeEvent(props.businessAttr.iLeftTime, true);
						Control.eventTimerManager.Add(props.businessAttr.auctionLeftTimeEvent);
					}
					if (!MyAuctionList.ContainsKey(props.businessAttr.iBianHao))
					{
						MyAuctionList.Add(props.businessAttr.iBianHao, props);
					}
				}
			}
			else
			{
				// An empty reply sets the player's list to null rather than to an empty
				// dictionary, so readers must check for null.
				MyAuctionList = null;
			}
			if (auctionMainGUI != null)
			{
				auctionMainGUI.CalculateTotalHeight(MyAuctionList);
			}
			break;
		}
		case -1:
			text = "获取我的寄售列表，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "获取我的寄售列表，服务器出错！（错误码：-2）";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void ViewAuctionProps(bool isReq, int iID, Message reMsg = null)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3605);
			message.PutInt(iID);
			message.Send();
			Debuger.Log("查看寄售行物品——（NOTE：返回协议为，查看物品协议）");
			// The reply to this request comes through the item-view protocol, so the waiting
			// status is set for that code and not for a 13605 reply.
			MessageHandler.EnableSendingStatus(11200);
			// The package manager is switched to view mode first, so the incoming item data is
			// shown as a preview and not added to the package.
			Control.packageManager.SetInitPropsType(PackageManager.EnumInitPropsType.ViewProps, null);
		}
		else if (reMsg != null)
		{
			switch (reMsg.GetShort())
			{
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Timers and icons are released before the lists are dropped; the player's own list is freed
	/// only when asked.
	/// </summary>
	public void FreeAllAuctionList(bool isFreeMyAuction = false)
	{
		if (AuctionSellList != null && AuctionSellList.Count > 0)
		{
			foreach (KeyValuePair<int, Props> item in AuctionSellList)
			{
				if (item.Value == null || item.Value.businessAttr == null)
				{
					continue;
				}
				if (item.Value.businessAttr.auctionLeftTimeEvent != null)
				{
					Control.eventTimerManager.Del(item.Value.businessAttr.auctionLeftTimeEvent);
					item.Value.businessAttr.auctionLeftTimeEvent = null;
				}
				if (item.Value.texPicture != null)
				{
					Resource.FreeIcon(item.Value.strPictureName);
					item.Value.texPicture = null;
				}
			}
			AuctionSellList.Clear();
			AuctionSellList = null;
		}
		if (!isFreeMyAuction || MyAuctionList == null)
		{
			return;
		}
		foreach (KeyValuePair<int, Props> myAuction in MyAuctionList)
		{
			if (myAuction.Value == null || myAuction.Value.businessAttr == null)
			{
				continue;
			}
			if (myAuction.Value.businessAttr.auctionLeftTimeEvent != null)
			{
				Control.eventTimerManager.Del(myAuction.Value.businessAttr.auctionLeftTimeEvent);
				myAuction.Value.businessAttr.auctionLeftTimeEvent = null;
			}
			if (myAuction.Value.texPicture != null)
			{
				Resource.FreeIcon(myAuction.Value.strPictureName);
				myAuction.Value.texPicture = null;
			}
		}
		MyAuctionList.Clear();
		MyAuctionList = null;
	}

	public void InitLuckyLotteryData(bool isReq, Message reMsg)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3500);
			message.Send();
			MessageHandler.EnableSendingStatus(13500);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string text = null;
		short num = reMsg.GetShort();
		Debuger.Log(this + ":InitLuckyLotteryData---result:" + num);
		StoreBusinessGUI storeBusinessGUI = (StoreBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI);
		LuckyStoreGUI luckyStoreGUI = null;
		if (storeBusinessGUI != null)
		{
			luckyStoreGUI = storeBusinessGUI.luckyStoreGUI;
		}
		// The lucky-store data is replaced and the next-round timer is started before the status
		// is checked. The next-round time comes first in every reply, so even a failed or closed
		// store has a countdown.
		luckyStoreBaseData = new LuckyStoreData();
		luckyStoreBaseData.iNextRoundTime = reMsg.GetInt();
		luckyStoreBaseData.nextRoundTimeEvent = new LuckyStoreTimeEvent(luckyStoreBaseData.iNextRoundTime, true);
		luckyStoreBaseData.nextRoundTimeEvent.SetType(1);
		Control.eventTimerManager.Add(luckyStoreBaseData.nextRoundTimeEvent);
		switch (num)
		{
		case 0:
		{
			luckyStoreBaseData.iCurLuckyPiCi = reMsg.GetInt();
			luckyStoreBaseData.iLeftTime = reMsg.GetInt();
			luckyStoreBaseData.leftTimeEvent = new LuckyStoreTimeEvent(luckyStoreBaseData.iLeftTime, true);
			luckyStoreBaseData.leftTimeEvent.SetType(0);
			Control.eventTimerManager.Add(luckyStoreBaseData.leftTimeEvent);
			luckyStoreBaseData.iLuckyStoreMaxStep = reMsg.GetByte();
			luckyStoreBaseData.iCurStopLuckyPos = reMsg.GetByte();
			luckyStoreBaseData.iCostDiamond = reMsg.GetInt();
			Props props = new Props();
			props.iPropsId = reMsg.GetInt();
			props.strName = reMsg.GetString();
			props.strPictureName = reMsg.GetString();
			props.texPicture = Resource.GetIcon(props.strPictureName, 1, 1, false, false);
			props.iCurStack = reMsg.GetShort();
			// iMaxStack holds the number of cost items the player owns here, not a stack limit.
			props.iMaxStack = Control.packageManager.GetPropsNumByID(props.iPropsId, 1);
			luckyStoreBaseData.costProps = props;
			luckyStoreBaseData.iCurYuanNeng = reMsg.GetInt();
			luckyStoreBaseData.iMaxYuanNeng = reMsg.GetInt();
			int num2 = reMsg.GetShort();
			if (num2 > 0)
			{
				LuckyStoreProps = new List<Props>();
				for (int j = 0; j < num2; j++)
				{
					Props props2 = new Props();
					props2.iPropsId = reMsg.GetInt();
					props2.strName = reMsg.GetString();
					props2.strPictureName = reMsg.GetString();
					props2.iQuality = reMsg.GetByte();
					props2.iCurStack = reMsg.GetShort();
					LuckyStoreProps.Add(props2);
				}
			}
			short @short = reMsg.GetShort();
			if (@short > 0)
			{
				aLuckyBoxRewards = new Reward[@short];
				for (int k = 0; k < @short; k++)
				{
					aLuckyBoxRewards[k] = new Reward();
					aLuckyBoxRewards[k].iType = reMsg.GetByte();
					aLuckyBoxRewards[k].id = reMsg.GetInt();
					aLuckyBoxRewards[k].iNum = reMsg.GetInt();
					aLuckyBoxRewards[k].strName = reMsg.GetString();
					aLuckyBoxRewards[k].strIcon = reMsg.GetString();
					aLuckyBoxRewards[k].iQuality = reMsg.GetByte();
					aLuckyBoxRewards[k].iPlayerLevel = reMsg.GetShort();
					aLuckyBoxRewards[k].strDes = reMsg.GetString();
				}
			}
			if (luckyStoreGUI != null)
			{
				luckyStoreGUI.InitLuckyData();
			}
			break;
		}
		case -1:
			text = "初始化幸运商城数据，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "初始化幸运商城数据，服务器出错！（错误码：-2）";
			break;
		case -3:
			text = "幸运商城暂未开放，请留意系统公告！";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[9], false));
		}
	}

	public void StartLuckyLottery(bool isReq, int iPiCi, byte bType, Message reMsg)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3501);
			message.PutInt(iPiCi);
			message.PutByte(bType);
			message.Send();
			// This request sets no waiting status. Instead the next package change is kept from
			// posting, so the rolling animation can finish first; every failure path clears the
			// flag again.
			PackageManager.isNextPackChangeNotPost = true;
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		StoreBusinessGUI storeBusinessGUI = (StoreBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI);
		LuckyStoreGUI luckyStoreGUI = null;
		if (storeBusinessGUI != null)
		{
			luckyStoreGUI = storeBusinessGUI.luckyStoreGUI;
		}
		string text = null;
		short num = reMsg.GetShort();
		// This byte is read for every status to keep the reader aligned, and nothing uses it.
		int num2 = reMsg.GetByte();
		switch (num)
		{
		case 0:
		{
			int num3 = reMsg.GetByte();
			int num4 = reMsg.GetByte();
			int num5 = reMsg.GetInt();
			int num6 = reMsg.GetByte();
			int num7 = reMsg.GetInt();
			float f = reMsg.GetFloat();
			// Luck points are added to the stored value here, while GetLuckyBox overwrites it with
			// the server total.
			luckyStoreBaseData.iCurYuanNeng += num7;
			luckyStoreBaseData.iCurStopLuckyPos = num6;
			if (num3 == 1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "因背包已满，奖品已通过邮件发送，请注意查收！O(∩_∩)O~", false));
			}
			if (num5 > 0)
			{
				// Diamonds are taken off only when the draw cost more than zero; draws paid with
				// items cost nothing here.
				PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -num5, 0);
				Statistics.UseCoins("[幸运商城抽奖]", 1, "钻石", num5);
			}
			Debuger.Log("物品发送类型：" + num3 + "，获得点数：" + num4 + ", 花费钻石：" + num5 + ",新的位置：" + num6 + ",获得幸运值：" + num7);
			if (luckyStoreGUI != null)
			{
				luckyStoreGUI.UpdateLuckyLottery(true, f);
			}
			break;
		}
		case -1:
			text = "圣兽夺宝，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "圣兽夺宝，服务器出错！（错误码：-2）";
			break;
		case -3:
			Control.playerManager.HandleDiamondNotEnough();
			break;
		case -4:
			text = "需求物品数量不足！";
			break;
		case -5:
			text = "本轮幸运夺宝活动已结束！";
			break;
		case -6:
			text = "幸运值已满，请先领取幸运宝箱！";
			break;
		}
		// Status -3 shows no text because HandleDiamondNotEnough handles it, yet it still has to
		// reset the flag and stop the draw animation.
		if (text != null || num == -3)
		{
			PackageManager.isNextPackChangeNotPost = false;
			if (luckyStoreGUI != null)
			{
				luckyStoreGUI.UpdateLuckyLottery(false, 1f);
			}
			if (text != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
			}
		}
	}

	public void GetLuckyBox(bool isReq, int iPiCi, Message reMsg)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3502);
			message.PutInt(iPiCi);
			message.Send();
			MessageHandler.EnableSendingStatus(13502);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		StoreBusinessGUI storeBusinessGUI = (StoreBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI);
		LuckyStoreGUI luckyStoreGUI = null;
		if (storeBusinessGUI != null)
		{
			luckyStoreGUI = storeBusinessGUI.luckyStoreGUI;
		}
		string text = null;
		short num = reMsg.GetShort();
		switch (num)
		{
		case 0:
		{
			luckyStoreBaseData.iCurYuanNeng = reMsg.GetInt();
			int num2 = reMsg.GetByte();
			if (num2 == 1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "因背包已满，奖品已通过邮件发送，请注意查收！O(∩_∩)O~", false));
			}
			if (luckyStoreGUI != null)
			{
				luckyStoreGUI.GetLuckyBox();
			}
			break;
		}
		case -1:
			text = "打开幸运宝箱，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "打开幸运宝箱，服务器出错！（错误码：-2）";
			break;
		case -3:
			text = "幸运值不足，不能打开宝箱！";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void GetLuckyLogs(bool isReq, Message reMsg = null)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3503);
			message.Send();
			MessageHandler.EnableSendingStatus(13503);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string text = null;
		short num = reMsg.GetShort();
		LuckyLogGUI luckyLogGUI = (LuckyLogGUI)Control.guiManager.FindGUI(GUIDef.GUI_LuckyLogGUI);
		switch (num)
		{
		case 0:
		{
			short num2 = reMsg.GetShort();
			if (num2 > 0)
			{
				// The log list is replaced only when entries arrive; an empty reply keeps the old
				// list.
				luckyStoreBaseData.listLogs = new List<LuckyLogs>();
				for (int i = 0; i < num2; i++)
				{
					LuckyLogs luckyLogs = new LuckyLogs();
					luckyLogs.iLogType = reMsg.GetByte();
					luckyLogs.strTime = reMsg.GetString();
					luckyLogs.iCostDiamod = reMsg.GetInt();
					luckyLogs.strCostPropsName = reMsg.GetString();
					luckyLogs.iCostPropsNum = reMsg.GetInt();
					luckyLogs.strGetName = reMsg.GetString();
					luckyLogs.iGetQuality = reMsg.GetByte();
					luckyLogs.iGetNum = reMsg.GetInt();
					luckyStoreBaseData.listLogs.Add(luckyLogs);
				}
			}
			if (luckyLogGUI != null)
			{
				luckyLogGUI.CalculateSliderHeight();
			}
			break;
		}
		case -1:
			text = "获取幸运商城日志，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "获取幸运商城日志，服务器出错！（错误码：-2）";
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void HandleBuyFromNPCAndStore(int iFrome, int iNum, bool isBuyBack = false)
	{
		string text = null;
		string text2 = null;
		// All values are read from CurSelectProps, so it and its businessAttr must be set before
		// this is called.
		int iBianHao = Control.packageManager.CurSelectProps.businessAttr.iBianHao;
		int iQuality = Control.packageManager.CurSelectProps.iQuality;
		int num = Control.packageManager.CurSelectProps.businessAttr.iBuyPrice * iNum;
		int iMoneyType = Control.packageManager.CurSelectProps.businessAttr.iMoneyType;
		string text3 = "<color=" + Utils.ColorToHex(CommonText.textColors[iQuality]) + "> 【" + Control.packageManager.CurSelectProps.strName + "】</color> x " + Control.packageManager.CurSelectProps.businessAttr.iPerNum * iNum;
		string empty = string.Empty;
		int iTicketID = Control.packageManager.CurSelectProps.businessAttr.iTicketID;
		int num2 = Control.packageManager.CurSelectProps.businessAttr.iTicketPrice * iNum;
		string strTicketName = Control.packageManager.CurSelectProps.businessAttr.strTicketName;
		// Token checks come first. Money checks after them can overwrite the question text or the
		// error, so a money shortfall takes priority over a token shortfall.
		if (iTicketID > 0)
		{
			int propsNumByID = Control.packageManager.GetPropsNumByID(iTicketID, 1);
			if (propsNumByID >= num2)
			{
				if (iMoneyType > 0)
				{
					// When the price uses both money and tokens, the token cost is added to the
					// money question. For a token-only price, the question is built here.
					empty = $"\n（消耗代币[{Control.packageManager.CurSelectProps.businessAttr.strTicketName}]x {num2}）";
				}
				else
				{
					text2 = $"是否花费[{Control.packageManager.CurSelectProps.businessAttr.strTicketName}]x{num2}购买物品？\n{text3}";
				}
			}
			else
			{
				text = $"您的代币[{strTicketName}]数量不足，无法购买！";
			}
		}
		if (iMoneyType > 0)
		{
			if (num > PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iMoneyType))
			{
				// A diamond shortfall opens the top-up flow and returns without a prompt.
				if (iMoneyType == EnumManager.iEnumEconomicValue[11])
				{
					Control.playerManager.HandleDiamondNotEnough();
					return;
				}
				text = $"[{EnumManager.strEnumEconomicValue[iMoneyType]}]数量不足，无法购买！";
			}
			else
			{
				text2 = $"是否花费 <color=green>{num}</color> {EnumManager.strEnumEconomicValue[iMoneyType]}，购买物品？\n{text3}{empty}";
			}
		}
		// Level requirements are skipped for buy-backs, since buy-back items carry no such limit.
		if (!isBuyBack)
		{
			int iNeedLevelType = Control.packageManager.CurSelectProps.businessAttr.iNeedLevelType;
			int iMinLevel = Control.packageManager.CurSelectProps.businessAttr.iMinLevel;
			if (iMinLevel > 0 && iNeedLevelType != 0)
			{
				string[] array = CheckBuyLevelEnable(iNeedLevelType, iMinLevel);
				if (array != null)
				{
					text = array[0] + "（" + array[1] + "）";
				}
			}
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
			return;
		}
		// iFrome 0 opens the NPC purchase and 1 the store purchase; any other value shows nothing.
		switch (iFrome)
		{
		case 0:
		{
			BuyFromNPCQuestion buyFromNPCQuestion = new BuyFromNPCQuestion();
			if (isBuyBack)
			{
				// For a buy-back the shop number is -1 and the item guid is sent; for a normal buy
				// the guid is -1.
				buyFromNPCQuestion.SetData(-1, Control.packageManager.CurSelectProps.id, iNum);
			}
			else
			{
				buyFromNPCQuestion.SetData(Control.packageManager.CurSelectProps.businessAttr.iBianHao, -1L, iNum);
			}
			QuestionGUI gui = new QuestionGUI(text2, buyFromNPCQuestion, true, -1f, true);
			Control.guiManager.OpenGUI(gui);
			break;
		}
		case 1:
		{
			BuyFromStoreQuestion buyFromStoreQuestion = new BuyFromStoreQuestion();
			buyFromStoreQuestion.SetData(iBianHao, iNum);
			QuestionGUI gui2 = new QuestionGUI(text2, buyFromStoreQuestion, true, -1f, true);
			Control.guiManager.OpenGUI(gui2);
			break;
		}
		}
	}

	public void HandleBuyMultiple(int iFrom, Props curProps)
	{
		if (curProps == null || curProps.businessAttr == null)
		{
			return;
		}
		int num = 0;
		string text = string.Empty;
		string text2 = string.Empty;
		// iLeftNum 0 means sold out, and a negative value means no stock limit, so only positive
		// values cap the count. iLeftBuyCount follows the same rule below.
		if (curProps.businessAttr.iLeftNum == 0)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该商品已售完", CommonText.textColors[7], false));
			return;
		}
		int num2 = 0;
		if (curProps.businessAttr.iLeftNum > 0)
		{
			num2 = curProps.businessAttr.iLeftNum;
		}
		if (curProps.businessAttr.iLeftBuyCount == 0)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该商品无法再次购买", CommonText.textColors[7], false));
			return;
		}
		int num3 = 0;
		if (curProps.businessAttr.iLeftBuyCount > 0)
		{
			num3 = curProps.businessAttr.iLeftBuyCount;
		}
		int iMaxStack = curProps.iMaxStack;
		int iPerNum = curProps.businessAttr.iPerNum;
		// The largest count starts at how many portions fit into one stack, e.g. a stack of 99
		// with 10 per portion gives 9. It is then reduced to the stock, the purchase limit and
		// what the player can afford.
		int num4 = iMaxStack / iPerNum;
		num = num4;
		if (num == 1)
		{
			text2 = "单次购买不能超过物品堆叠上限";
		}
		if (num2 != 0 && num2 < num)
		{
			num = num2;
		}
		if (num3 != 0 && num3 < num)
		{
			num = num3;
		}
		if (curProps.businessAttr.iBuyPrice > 0 && curProps.businessAttr.iMoneyType > 0)
		{
			int num5 = 0;
			int iMoneyType = curProps.businessAttr.iMoneyType;
			int iBuyPrice = curProps.businessAttr.iBuyPrice;
			int economicValue = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iMoneyType);
			// Affordable portions are the balance divided by the price, e.g. 250 silver at 60
			// gives 4.
			num5 = economicValue / iBuyPrice;
			if (num5 == 0)
			{
				if (iMoneyType == EnumManager.iEnumEconomicValue[11])
				{
					Control.playerManager.HandleDiamondNotEnough();
					return;
				}
				text = $"[{EnumManager.strEnumEconomicValue[iMoneyType]}]数量不足，无法购买！";
			}
			if (num5 < num)
			{
				num = num5;
				if (num == 1)
				{
					text2 = $"少侠，您的[{EnumManager.strEnumEconomicValue[iMoneyType]}]数量不足";
				}
			}
		}
		if (curProps.businessAttr.iTicketID > 0 && curProps.businessAttr.iTicketPrice > 0)
		{
			int propsNumByID = Control.packageManager.GetPropsNumByID(curProps.businessAttr.iTicketID, 1);
			int num6 = propsNumByID / curProps.businessAttr.iTicketPrice;
			if (num6 == 0)
			{
				text = $"您的代币[{curProps.businessAttr.strTicketName}]数量不足，无法购买！";
			}
			if (num6 < num)
			{
				num = num6;
				if (num == 1)
				{
					text2 = $"少侠，您的代币[{curProps.businessAttr.strTicketName}]数量不足";
				}
			}
		}
		// Zero portions opens the error prompt only when a shortfall message was set; otherwise
		// the number pad still opens with a maximum of 0.
		if (num == 0 && text != string.Empty)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
			return;
		}
		// Exactly one portion never opens the number pad, so a single purchase must go through the
		// normal buy path.
		if (num == 1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "只能购买1份！", CommonText.textColors[7], false));
			return;
		}
		InputBuyNum inputBuyNum = new InputBuyNum();
		inputBuyNum.SetBuyWhere(iFrom);
		inputBuyNum.SetMaxInput(num);
		NumberPadGUI gui2 = new NumberPadGUI(inputBuyNum, "请输入购买份数");
		Control.guiManager.OpenGUI(gui2);
	}

	public string[] CheckBuyLevelEnable(int iLevelType, int iMinLevel)
	{
		string[] array = null;
		if (iLevelType == 1)
		{
			if (PlayerManager.player.iLevel < iMinLevel)
			{
				array = new string[2];
				array[0] = $"购买需求等级：<color=red>{iMinLevel}</color>级";
				array[1] = $"当前角色等级：{PlayerManager.player.iLevel}级";
			}
		}
		else if (iLevelType == 2)
		{
			if (VIPManager.iPlayerVIPLevel < iMinLevel)
			{
				array = new string[2];
				array[0] = $"购买需求VIP等级：<color=red>{iMinLevel}</color>";
				array[1] = $"当前VIP等级：{VIPManager.iPlayerVIPLevel}";
			}
		}
		else if (iLevelType == 3)
		{
			if (PlayerManager.player.iShengWangLevel < iMinLevel)
			{
				array = new string[2];
				array[0] = $"购买需求威望：<color=red>{iMinLevel}</color>级";
				array[1] = $"当前威望等级：{PlayerManager.player.iShengWangLevel}级";
			}
		}
		else if (iLevelType == 4)
		{
			if (PlayerManager.player.iJingJiDuanWei < iMinLevel)
			{
				array = new string[2];
				array[0] = $"购买需求段位：<color=red>{iMinLevel}</color>阶";
				array[1] = $"当前竞技段位：{PlayerManager.player.iJingJiDuanWei}阶";
			}
		}
		else if (iLevelType == 5 && Control.hordeManager.zhongchengLevel >= 1 && Control.hordeManager.zhongchengLevel < iMinLevel)
		{
			array = new string[2];
			array[0] = $"需求忠诚等级：<color=red>{iMinLevel}</color>级";
			array[1] = $"当前忠诚等级：{Control.hordeManager.zhongchengLevel}阶";
		}
		return array;
	}

	public void HandleBuyFromAuction()
	{
		// The self-purchase check compares names, not ids; the server repeats it with status -6.
		if (Control.packageManager.CurSelectProps.businessAttr.strSeller == PlayerManager.player.strName)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "不可购买自己寄售的物品！", CommonText.textColors[7], false));
			return;
		}
		// A buyer id of zero or less means anyone may buy the listing.
		if (Control.packageManager.CurSelectProps.businessAttr.iBuyer > 0 && Control.packageManager.CurSelectProps.businessAttr.iBuyer != PlayerManager.player.id)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您不是指定的买家，无法购买该商品！", CommonText.textColors[7], false));
			return;
		}
		if (Control.packageManager.CurSelectProps.businessAttr.iBuyPrice > PlayerManager.player.iDiamond)
		{
			Control.playerManager.HandleDiamondNotEnough();
			return;
		}
		string text = Utils.ColorToHex(CommonText.textColors[1]);
		string text2 = Utils.ColorToHex(CommonText.textColors[7]);
		int iQuality = Control.packageManager.CurSelectProps.iQuality;
		string text3 = Utils.ColorToHex(CommonText.textColors[iQuality]);
		string context = $"确定以<color={text}>{Control.packageManager.CurSelectProps.businessAttr.iBuyPrice}</color>钻石的价格，购买商品？\n\n[<color={text3}>{Control.packageManager.CurSelectProps.strName}</color>]X{Control.packageManager.CurSelectProps.iCurStack}";
		string context2 = $"<color={text}>温馨提示：</color>\n\n<color={text2}>您即将购买价格高于1000钻石的高价商品！\n是否继续下一步操作？</color>";
		// Prices of 1000 diamonds or more show an extra warning first, and the normal confirmation
		// is passed on to open after it.
		if (Control.packageManager.CurSelectProps.businessAttr.iBuyPrice >= 1000)
		{
			BuyAuctionHighPriceQuestion buyAuctionHighPriceQuestion = new BuyAuctionHighPriceQuestion();
			buyAuctionHighPriceQuestion.SetData(Control.packageManager.CurSelectProps.businessAttr.iBianHao, context);
			ShowInfoGUI showInfoGUI = new ShowInfoGUI(context2, null);
			showInfoGUI.SetGUIEvent(buyAuctionHighPriceQuestion);
			Control.guiManager.OpenGUI(showInfoGUI);
		}
		else
		{
			BuyFromAuctionQuestion buyFromAuctionQuestion = new BuyFromAuctionQuestion();
			buyFromAuctionQuestion.SetData(Control.packageManager.CurSelectProps.businessAttr.iBianHao);
			QuestionGUI gui = new QuestionGUI(context, buyFromAuctionQuestion, false, -1f, true);
			Control.guiManager.OpenGUI(gui);
		}
	}

	public List<TwoLevelBtn> GetAuctionSerchType()
	{
		List<TwoLevelBtn> list = new List<TwoLevelBtn>();
		// The first-level ids 1 to 5 are the major types sent as bigType in the auction search.
		TwoLevelBtn twoLevelBtn = new TwoLevelBtn();
		twoLevelBtn.iFirstLevelID = 1;
		twoLevelBtn.strFirstLevelName = "装备";
		twoLevelBtn.dicSecondLevelBtn = EnumManager.strEnumEquipPosition;
		list.Add(twoLevelBtn);
		TwoLevelBtn twoLevelBtn2 = new TwoLevelBtn();
		twoLevelBtn2.iFirstLevelID = 2;
		twoLevelBtn2.strFirstLevelName = "宝石";
		twoLevelBtn2.dicSecondLevelBtn = EnumManager.strEnumBaoShiSecondType;
		list.Add(twoLevelBtn2);
		TwoLevelBtn twoLevelBtn3 = new TwoLevelBtn();
		twoLevelBtn3.iFirstLevelID = 3;
		twoLevelBtn3.strFirstLevelName = "道具";
		twoLevelBtn3.dicSecondLevelBtn = EnumManager.strEnumDaoJuSecondType;
		list.Add(twoLevelBtn3);
		TwoLevelBtn twoLevelBtn4 = new TwoLevelBtn();
		twoLevelBtn4.iFirstLevelID = 4;
		twoLevelBtn4.strFirstLevelName = "时装";
		twoLevelBtn4.dicSecondLevelBtn = EnumManager.strEnumFashionDress;
		list.Add(twoLevelBtn4);
		TwoLevelBtn twoLevelBtn5 = new TwoLevelBtn();
		twoLevelBtn5.iFirstLevelID = 5;
		twoLevelBtn5.strFirstLevelName = "消耗";
		twoLevelBtn5.dicSecondLevelBtn = EnumManager.strEnumXiaoHaoSecondType;
		list.Add(twoLevelBtn5);
		return list;
	}

	public List<int> GetAuctionSerchLevels(int iBigType, int iSecondType, int iThirdType)
	{
		// The level steps are fixed and ignore the type arguments.
		List<int> list = new List<int>();
		list.Add(1);
		list.Add(15);
		list.Add(30);
		list.Add(40);
		list.Add(50);
		list.Add(60);
		list.Add(70);
		list.Add(80);
		list.Add(90);
		list.Add(100);
		return list;
	}

	public void Reset()
	{
		FreeNPCSellData();
		FreeStoreSellData();
		FreeLuckyStoreDarta();
		FreeAllAuctionList(true);
	}

	/// <summary>
	/// Icons are freed before the lists are dropped; the NPC lists are set to null, not emptied.
	/// </summary>
	public void FreeNPCSellData()
	{
		if (NPCSellList != null)
		{
			for (int i = 0; i < NPCSellList.Count; i++)
			{
				if (NPCSellList[i].texPicture != null)
				{
					Resource.FreeIcon(NPCSellList[i].strPictureName);
					NPCSellList[i].texPicture = null;
				}
			}
			NPCSellList.Clear();
			NPCSellList = null;
		}
		if (NPCGetBackList != null)
		{
			for (int j = 0; j < NPCGetBackList.Count; j++)
			{
				if (NPCGetBackList[j].texPicture != null)
				{
					Resource.FreeIcon(NPCGetBackList[j].strPictureName);
					NPCGetBackList[j].texPicture = null;
				}
			}
			NPCGetBackList = null;
		}
	}

	public void FreeStoreSellData()
	{
		if (StoreSellList != null)
		{
			for (int i = 0; i < StoreSellList.Count; i++)
			{
				// The dictionary count is used as the range of store-type values, so only keys
				// from 0 up to that count are freed.
				EnumStoreType key = (EnumStoreType)(byte)i;
				if (StoreSellList.ContainsKey(key) && StoreSellList[key] != null)
				{
					for (int j = 0; j < StoreSellList[key].Count; j++)
					{
						if (StoreSellList[key][j] != null && StoreSellList[key][j].texPicture != null)
						{
							Resource.FreeIcon(StoreSellList[key][j].strPictureName);
							StoreSellList[key][j].texPicture = null;
						}
					}
					StoreSellList[key].Clear();
					StoreSellList[key] = null;
				}
			}
		}
	}

	public void FreeLuckyStoreDarta()
	{
		aLuckyBoxRewards = null;
		luckyStoreBaseData = null;
		LuckyStoreProps = null;
	}
}
