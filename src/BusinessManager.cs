/*
 * Client-side trading with the game server: buying, selling and buyback at NPCs, the item store,
 * the auction house and the lucky store lottery. Each network method has two halves chosen by
 * isReq. True builds a Message with a request code, sends it and usually marks the matching reply
 * code as pending. False parses the server reply in the exact field order it was written. Parsed
 * items become Props held in static caches that the GUIs read, timed items register countdown
 * events with Control.eventTimerManager for the Free and Reset methods to remove, and the Handle
 * methods check the selected Props before opening the confirmation dialogs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BusinessManager
{
	/// <summary>
	/// Names the sell states, but the store reply stores the state as a raw byte in
	/// businessAttr.iSellState rather than as this enum.
	/// </summary>
	public enum EnumStoreSellState
	{
		Normal,
		NewState,
		HotState
	}

	/// <summary>
	/// Byte-backed because RequestStoreSellList sends it as one byte and reads the reply's type
	/// back the same way. It is also the key of StoreSellList, and FreeStoreSellData gets its keys
	/// by casting the indexes 0, 1, 2 and so on to this type.
	/// </summary>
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
		/// <summary>
		/// This is the only named value. The purchase replies and CheckBuyLevelEnable use the raw
		/// numbers 1 to 5 for the other requirement kinds.
		/// </summary>
		NotNeedLevel = 0
	}

	/// <summary>
	/// Lucky store state. It is rebuilt on every InitLuckyLotteryData reply and then patched by the
	/// lottery, box and log replies. Those later handlers dereference luckyStoreBaseData without a
	/// null check, so an init reply must have arrived first.
	/// </summary>
	public class LuckyStoreData
	{
		/// <summary>
		/// Each successful draw adds the reply's gained amount to this value, and a successful box
		/// reply overwrites it with the server's value.
		/// </summary>
		public int iCurYuanNeng;

		public int iMaxYuanNeng;

		public int iLuckyStoreMaxStep;

		public int iCurStopLuckyPos;

		public int iCurLuckyPiCi;

		public int iLeftTime;

		public int iNextRoundTime;

		public int iCostDiamond;

		/// <summary>
		/// The cost item shown for the lottery. Its iMaxStack does not hold a stack limit: it holds
		/// how many of that item the player currently has in the package.
		/// </summary>
		public Props costProps;

		public List<LuckyLogs> listLogs;

		/// <summary>
		/// InitLuckyLotteryData tags leftTimeEvent with SetType(0) and nextRoundTimeEvent with
		/// SetType(1) before registering both with the event timer.
		/// </summary>
		public LuckyStoreTimeEvent leftTimeEvent;

		public LuckyStoreTimeEvent nextRoundTimeEvent;
	}

	/// <summary>
	/// One lottery log row, filled field by field by GetLuckyLogs in the order the server sends
	/// them.
	/// </summary>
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

	/// <summary>
	/// The auction filter last confirmed by the server. RequestAuctionList compares the filter
	/// echoed in each reply with the six fields iBigType to strSerchName. On any difference it
	/// saves the new filter and drops the cached results. With an unchanged filter, a later page is
	/// appended to the results instead of replacing them.
	/// </summary>
	public class AuctionSerch
	{
		/// <summary>
		/// The default first-level type of 1 matches the first category that GetAuctionSerchType
		/// builds.
		/// </summary>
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

		/// <summary>
		/// The total number of matches the latest search reply reports. This differs from the
		/// number of rows received so far in AuctionSellList.
		/// </summary>
		public int iTotalCount;
	}

	/// <summary>
	/// Items the current NPC offers. A successful RequestNPCSellList reply with at least one item
	/// rebuilds it, and FreeNPCSellData frees its icons and sets it to null.
	/// </summary>
	public static List<Props> NPCSellList;

	/// <summary>
	/// Items the player can buy back. A successful list reply always leaves it non-null, and it is
	/// empty when the server sends no rows.
	/// </summary>
	public static List<Props> NPCGetBackList;

	/// <summary>
	/// Shop ID from the last successful NPC list reply. It stays -1 until such a reply arrives.
	/// </summary>
	public static int CurShopID = -1;

	/// <summary>
	/// Set to true after a successful sale to an NPC. It is cleared when a new NPC list reply
	/// succeeds.
	/// </summary>
	public static bool isNeedUpdateNPCSell = false;

	/// <summary>
	/// Store items per store type. After FreeStoreSellData a value may be null, and
	/// RequestStoreSellList replaces a null value with a new list.
	/// </summary>
	public static Dictionary<EnumStoreType, List<Props>> StoreSellList = new Dictionary<EnumStoreType, List<Props>>();

	/// <summary>
	/// Auction search results keyed by listing number (iBianHao). It grows page by page while the
	/// search filter stays the same.
	/// </summary>
	public static Dictionary<int, Props> AuctionSellList = new Dictionary<int, Props>();

	/// <summary>
	/// The player's own auction listings keyed by listing number. RequestMyAuctionList sets it to
	/// null when the server reports no listings.
	/// </summary>
	public static Dictionary<int, Props> MyAuctionList = new Dictionary<int, Props>();

	public static AuctionSerch AuctionSerchInfo = new AuctionSerch();

	/// <summary>
	/// The lucky store prize pool from the init reply. It is replaced only when the reply holds at
	/// least one prize.
	/// </summary>
	public static List<Props> LuckyStoreProps;

	/// <summary>
	/// Box rewards from the init reply. Like the prize pool, it is replaced only when the reply
	/// holds at least one reward.
	/// </summary>
	public static Reward[] aLuckyBoxRewards;

	public static LuckyStoreData luckyStoreBaseData;

	/// <summary>
	/// Loads the shop of NPC npcID. On reply code 0 it reads the shop ID, the sell list and the
	/// buyback list, then tells NPCBusinessGUI to show them if that GUI is open. Codes -1 and -2
	/// show a tip, and any other code is ignored.
	/// </summary>
	public void RequestNPCSellList(bool isReq, int npcID, Message reMsg = null)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3300);
			message.PutInt(npcID);
			message.Send();
			// The pending status is given the reply code, which is the request code plus 10000;
			// the other request halves follow the same pattern.
			MessageHandler.EnableSendingStatus(13300);
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string text = null;
		// Every reply starts with a short result code. The fields after it exist only for the
		// branches that read them.
		short result = reMsg.GetShort();
		switch (result)
		{
		case 0:
		{
			isNeedUpdateNPCSell = false;
			CurShopID = reMsg.GetInt();
			short sellCount = reMsg.GetShort();
			if (sellCount > 0)
			{
				NPCSellList = new List<Props>();
				for (int i = 0; i < sellCount; i++)
				{
					Props props = new Props();
					props.businessAttr = new Props.BusinessAttr();
					props.iFromWhere = EnumManager.EnumFromWhere.NPCSellList;
					// Fields are read strictly in wire order. Adding, dropping or reordering one
					// read shifts every field after it, including all later items in the list.
					props.businessAttr.iBianHao = reMsg.GetInt();
					props.iPropsId = reMsg.GetInt();
					props.strPictureName = reMsg.GetString();
					props.strName = reMsg.GetString();
					props.iQuality = reMsg.GetByte();
					props.iPlayerLevel = reMsg.GetShort();
					// The profession list is length-prefixed. With a count of 0, aProfessionTypes
					// is left unset rather than set to an empty array.
					short professionCount = reMsg.GetShort();
					if (professionCount > 0)
					{
						props.aProfessionTypes = new int[professionCount];
						for (int j = 0; j < professionCount; j++)
						{
							int professionType = reMsg.GetInt();
							props.aProfessionTypes[j] = professionType;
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
					// A countdown event is registered only for items whose purchase limit still
					// has time left before it resets.
					if (props.businessAttr.iLeftRefreshTime > 0)
					{
						props.businessAttr.limitRefreshTimeEvent = new BusinessPropsLeftTimeEvent(props.businessAttr.iLeftRefreshTime, true);
						Control.eventTimerManager.Add(props.businessAttr.limitRefreshTimeEvent);
					}
					// isCanBeUse is worked out on the client by the package manager; the server
					// does not send it.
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
			int getBackCount = 0;
			// The list is cleared first, so parsing the buyback section always ends with a fresh
			// list, which is empty when the count is 0.
			NPCGetBackList = null;
			getBackCount = reMsg.GetShort();
			if (getBackCount > 0)
			{
				NPCGetBackList = new List<Props>();
				for (int k = 0; k < getBackCount; k++)
				{
					Props getBackProps = new Props();
					getBackProps.iFromWhere = EnumManager.EnumFromWhere.NPCGetBack;
					getBackProps.businessAttr = new Props.BusinessAttr();
					getBackProps.id = reMsg.GetLong();
					getBackProps.iPropsId = reMsg.GetInt();
					getBackProps.strPictureName = reMsg.GetString();
					getBackProps.strName = reMsg.GetString();
					getBackProps.iQuality = reMsg.GetByte();
					getBackProps.iPlayerLevel = reMsg.GetShort();
					getBackProps.businessAttr.iPerNum = reMsg.GetShort();
					// Buyback rows carry no money type, so every buyback item is priced in one
					// fixed currency taken from EnumManager.iEnumEconomicValue.
					getBackProps.businessAttr.iMoneyType = EnumManager.iEnumEconomicValue[13];
					int unitPrice = reMsg.GetInt();
					// The reply sends a unit price, and the stored price covers the whole stack.
					// For example, 3 items at 20 each give an iBuyPrice of 60.
					getBackProps.businessAttr.iBuyPrice = getBackProps.businessAttr.iPerNum * unitPrice;
					short professionCount = reMsg.GetShort();
					if (professionCount > 0)
					{
						getBackProps.aProfessionTypes = new int[professionCount];
						for (int l = 0; l < professionCount; l++)
						{
							int professionType = reMsg.GetInt();
							getBackProps.aProfessionTypes[l] = professionType;
						}
					}
					getBackProps.strDes = reMsg.GetString();
					getBackProps.isCanBeUse = Control.packageManager.CheckPropsCanBeUse(getBackProps);
					NPCGetBackList.Add(getBackProps);
				}
			}
			else
			{
				NPCGetBackList = new List<Props>();
				Debuger.Log("【回购】回购列表为空......");
			}
			// The GUI is refreshed only if it is already open. The lists stay cached for it either
			// way.
			NPCBusinessGUI nPCBusinessGUI = (NPCBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_NPCBusinessGUI);
			if (nPCBusinessGUI != null)
			{
				nPCBusinessGUI.StartToShow();
			}
			break;
		}
		// Known failure codes map to a tip. Any other code leaves text null, so nothing is shown.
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

	/// <summary>
	/// Buys iFenShu portions of listing iBianHao, or buys back the item with the given guid.
	/// HandleBuyFromNPCAndStore sets up the question with -1 and the item's guid for a buyback, or
	/// with the listing number and -1 for a normal purchase.
	/// </summary>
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
		short result = reMsg.GetShort();
		// All reply fields are read before the switch, so the server sends them on failure too.
		// Code -5 relies on this to name the missing currency from moneyType.
		int replyBianHao = reMsg.GetInt();
		short replyFenShu = reMsg.GetShort();
		long replyGuid = reMsg.GetLong();
		int moneyType = reMsg.GetByte();
		int cost = reMsg.GetInt();
		NPCBusinessGUI nPCBusinessGUI = (NPCBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_NPCBusinessGUI);
		switch (result)
		{
		case 0:
			// On success the client takes the charged cost off the player's money itself, in the
			// currency the server names.
			PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)moneyType, -cost, 1);
			if (nPCBusinessGUI != null)
			{
				// A listing number of -1 in the reply marks a buyback, which always removes one
				// entry. A normal purchase passes the portion count the server returned.
				if (replyBianHao == -1)
				{
					nPCBusinessGUI.RemoveAndFlyString(NPCBusinessGUI.RemoveOrFlyType.BuyBack, 1);
				}
				else
				{
					nPCBusinessGUI.RemoveAndFlyString(NPCBusinessGUI.RemoveOrFlyType.BuyFromNPC, replyFenShu);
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
			text = string.Format("{0}数量不足，无法购买！", EnumManager.strEnumEconomicValue[moneyType]);
			break;
		case -6:
			text = "包裹已满！";
			break;
		case -7:
			text = "您的代币数量不足，无法购买！";
			break;
		// The wording of a level failure depends on the selected item's iNeedLevelType, 1 to 5,
		// the same codes CheckBuyLevelEnable tests. Any other type, or no selected item, leaves
		// text null, so no tip appears.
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

	/// <summary>
	/// Sells a single item when guid is positive. Otherwise it sells the batch in
	/// PackageManager.listExtOrSellGuid, leaving out any guid that is also in listRemove. The
	/// request is a short count followed by that many long guids.
	/// </summary>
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
				List<long> guidsToSell = new List<long>();
				for (int i = 0; i < PackageManager.listExtOrSellGuid.Count; i++)
				{
					long item = PackageManager.listExtOrSellGuid[i];
					if (listRemove != null && listRemove.Contains(item))
					{
						continue;
					}
					guidsToSell.Add(item);
				}
				// If every guid in the batch was left out, nothing is sent and no reply will
				// follow.
				if (guidsToSell.Count > 0)
				{
					message = new Message(3302);
					message.PutShort((short)guidsToSell.Count);
					for (int j = 0; j < guidsToSell.Count; j++)
					{
						message.PutLong(guidsToSell[j]);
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
			short result = reMsg.GetShort();
			Debuger.Log($"物品出售====result={result}；");
			switch (result)
			{
			case 0:
			{
				Control.audioManager.PlaySound("yx_ui_wupincl", 0f, 0f);
				// A successful reply carries the silver earned for the whole sale. The amount is
				// added locally, shown in a tip and reported to Statistics.
				int silverGained = reMsg.GetInt();
				PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.YinBi, silverGained, 1);
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, $"出售成功，获得{silverGained}银币！", false));
				isNeedUpdateNPCSell = true;
				NPCBusinessGUI nPCBusinessGUI = (NPCBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_NPCBusinessGUI);
				if (nPCBusinessGUI != null)
				{
					nPCBusinessGUI.RemoveAndFlyString(NPCBusinessGUI.RemoveOrFlyType.SoldToNPC, 1);
				}
				Statistics.OnReward(silverGained, "出售物品获得银币");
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

	/// <summary>
	/// Loads one store tab. The reply echoes the type byte and uses it as the cache key, so the
	/// reply fills the tab it names even if a different tab is on screen.
	/// </summary>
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
		short result = reMsg.GetShort();
		EnumStoreType enumStoreType = (EnumStoreType)reMsg.GetByte();
		if (StoreSellList == null)
		{
			StoreSellList = new Dictionary<EnumStoreType, List<Props>>();
		}
		// Both success and code -3 empty the cached tab first. Each item's sale countdown is
		// deleted from the event timer and its reference cleared. After -3 the tab is left empty
		// and no tip is shown.
		if (result == 0 || result == -3)
		{
			if (StoreSellList.ContainsKey(enumStoreType))
			{
				if (StoreSellList[enumStoreType] != null && StoreSellList[enumStoreType].Count > 0)
				{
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
					// An entry that is present but null or empty is replaced with a new list. A
					// null entry is what FreeStoreSellData leaves behind.
					StoreSellList[enumStoreType] = new List<Props>();
				}
			}
			else
			{
				List<Props> list = new List<Props>();
				StoreSellList.Add(enumStoreType, list);
			}
		}
		switch (result)
		{
		case 0:
		{
			short itemCount = reMsg.GetShort();
			Debuger.Log($"出售类型：{enumStoreType}，商品列表长度：{itemCount}...");
			// A count of zero keeps the list that was just emptied and skips the GUI update.
			if (itemCount <= 0)
			{
				break;
			}
			for (int i = 0; i < itemCount; i++)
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
				// Each item has two independent countdowns: businessLeftTimeEvent for the sale
				// itself and limitRefreshTimeEvent for the purchase-limit reset. Each is
				// registered only when its time is positive.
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

	/// <summary>
	/// Buys iFenShu portions of store listing iBianHao, sending request code 3401 and waiting for
	/// reply 13401.
	/// </summary>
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
		short result = reMsg.GetShort();
		// The reply always carries the listing number, portion count, mail flag, money type, cost,
		// remaining stock and remaining buy count, whatever the result.
		int replyBianHao = reMsg.GetInt();
		int replyFenShu = reMsg.GetShort();
		byte emailFlag = reMsg.GetByte();
		int moneyType = reMsg.GetByte();
		int cost = reMsg.GetInt();
		int leftNum = reMsg.GetShort();
		int leftBuyCount = reMsg.GetInt();
		Debuger.Log("BuyFromStore:result【" + result + "】：编号：" + replyBianHao + ",份数：" + replyFenShu + "，bEmailFlag：" + emailFlag + "花费金钱类型：" + moneyType);
		switch (result)
		{
		case 0:
			PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)moneyType, -cost, 1);
			// A flag of 1 means the bag was full and the item was sent by mail. The purchase still
			// succeeded and was paid for.
			if (emailFlag == 1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "因背包已满，您所购买的物品已通过邮件发送，请注意查收！", CommonText.textColors[7], false));
			}
			// The server's remaining stock and buy count are written back into the selected item,
			// so the next HandleBuyMultiple caps the amount against current limits.
			if (Control.packageManager.CurSelectProps != null && Control.packageManager.CurSelectProps.businessAttr != null)
			{
				Control.packageManager.CurSelectProps.businessAttr.iLeftNum = leftNum;
				Control.packageManager.CurSelectProps.businessAttr.iLeftBuyCount = leftBuyCount;
			}
			if (storeBusinessGUI != null)
			{
				storeBusinessGUI.RemoveAndFlyString(StoreBusinessGUI.RemoveOrFlyType.BuyFromStore, replyBianHao, leftNum, leftBuyCount, replyFenShu);
			}
			break;
		case -1:
			text = "购买商城物品，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "购买商城物品，服务器出错！（错误码：-2）";
			break;
		// Sold out (-3), taken off sale (-4) and no buys left (-5) each also pass the GUI the
		// removal type that matches the code, along with the reply values.
		case -3:
			text = "抱歉，该物品已售完！";
			if (storeBusinessGUI != null)
			{
				storeBusinessGUI.RemoveAndFlyString(StoreBusinessGUI.RemoveOrFlyType.Sold, replyBianHao, leftNum, leftBuyCount, replyFenShu);
			}
			break;
		case -4:
			text = "抱歉，该物品已下架！";
			if (storeBusinessGUI != null)
			{
				storeBusinessGUI.RemoveAndFlyString(StoreBusinessGUI.RemoveOrFlyType.OutShe, replyBianHao, leftNum, leftBuyCount, replyFenShu);
			}
			break;
		case -5:
			text = "限购商品，购买次数已用完！";
			if (storeBusinessGUI != null)
			{
				storeBusinessGUI.RemoveAndFlyString(StoreBusinessGUI.RemoveOrFlyType.NoBuyCount, replyBianHao, leftNum, leftBuyCount, replyFenShu);
			}
			break;
		case -6:
			text = $"{EnumManager.strEnumEconomicValue[moneyType]}数量不足，无法购买！";
			break;
		case -7:
			text = "您的代币数量不足，无法购买！";
			break;
		// Unlike BuyFromNPC, a missing selected item still produces a general tip saying the
		// purchase condition is not met.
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

	/// <summary>
	/// Searches the auction house. The request sends the filter plus the start and end row numbers
	/// (minCount to maxCount). The reply echoes the filter and gives the total match count and one
	/// page of listings.
	/// </summary>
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
		short result = reMsg.GetShort();
		Debuger.LogError("请求寄售列表:result=" + result);
		AuctionMainGUI auctionMainGUI = (AuctionMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
		switch (result)
		{
		case 0:
		{
			if (AuctionSellList == null)
			{
				AuctionSellList = new Dictionary<int, Props>();
			}
			int replyBigType = reMsg.GetByte();
			int replySecondType = reMsg.GetByte();
			int replyThirdType = reMsg.GetByte();
			int replyQuality = reMsg.GetShort();
			int replyLevel = reMsg.GetShort();
			string replyName = reMsg.GetString();
			Debuger.LogError($"【返回参数】大类：{replyBigType}，子类一：{replySecondType}，子类二：{replyThirdType}，品质：{replyQuality}，等级：{replyLevel}，关键字：{replyName}");
			if (AuctionSerchInfo == null)
			{
				AuctionSerchInfo = new AuctionSerch();
			}
			if (AuctionSellList == null)
			{
				AuctionSellList = new Dictionary<int, Props>();
			}
			Debuger.LogError(AuctionSerchInfo.iBigType + "=" + replyBigType);
			Debuger.LogError(AuctionSerchInfo.iSecondType + "=" + replySecondType);
			Debuger.LogError(AuctionSerchInfo.iThirdType + "=" + replyThirdType);
			Debuger.LogError(AuctionSerchInfo.iQuality + "=" + replyQuality);
			Debuger.LogError(AuctionSerchInfo.iLevel + "=" + replyLevel);
			Debuger.LogError(AuctionSerchInfo.strSerchName + "=" + replyName);
			// A changed filter means a new search. The filter is saved, and every cached result,
			// its timer and its icon are freed. FreeAllAuctionList sets AuctionSellList to null,
			// which is why a new dictionary is made right after. With the same filter the cache is
			// kept and this page is appended.
			if (AuctionSerchInfo.iBigType != replyBigType || AuctionSerchInfo.iSecondType != replySecondType || AuctionSerchInfo.iThirdType != replyThirdType || AuctionSerchInfo.iQuality != replyQuality || AuctionSerchInfo.iLevel != replyLevel || AuctionSerchInfo.strSerchName != replyName)
			{
				Debuger.LogError("保存新的检索条件，清除缓存数据");
				AuctionSerchInfo.iBigType = replyBigType;
				AuctionSerchInfo.iSecondType = replySecondType;
				AuctionSerchInfo.iThirdType = replyThirdType;
				AuctionSerchInfo.iQuality = replyQuality;
				AuctionSerchInfo.iLevel = replyLevel;
				AuctionSerchInfo.strSerchName = replyName;
				FreeAllAuctionList();
				AuctionSellList = new Dictionary<int, Props>();
			}
			AuctionSerchInfo.iTotalCount = reMsg.GetInt();
			int pageCount = reMsg.GetShort();
			Debuger.LogError(this + ":总条数:" + AuctionSerchInfo.iTotalCount + "本次请求数组长度" + pageCount);
			for (int i = 0; i < pageCount; i++)
			{
				Props props = new Props();
				props.iFromWhere = EnumManager.EnumFromWhere.AuctionList;
				props.businessAttr.iBianHao = reMsg.GetInt();
				props.iPropsId = reMsg.GetInt();
				props.strPictureName = reMsg.GetString();
				// An icon is loaded for every row. FreeAllAuctionList frees it later by
				// strPictureName.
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
				// Rows already cached under the same listing number are skipped, so overlapping
				// pages add neither duplicates nor a second countdown.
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
			// The GUI sizes its scroll area from the whole cache, not just from this page.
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

	/// <summary>
	/// Puts a bag item (guid) up for sale at iPrice, optionally for one named buyer. On success the
	/// client builds the listing itself from a copy of the selected item instead of requesting the
	/// list again.
	/// </summary>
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
		short result = reMsg.GetShort();
		// The reply echoes the price, the old bag guid, the buyer's name and ID, and the new
		// listing number. All of them are read before the switch.
		int replyPrice = reMsg.GetInt();
		long oldGuid = reMsg.GetLong();
		string replyBuyerName = reMsg.GetString();
		int replyBuyerId = reMsg.GetInt();
		int bianHao = reMsg.GetInt();
		Debuger.LogError($"上架返回Result：{result}，旧guid：{oldGuid}，寄售ID：{bianHao}，价格：{iPrice}，指定买家：{strPlayerName}，买家id：{iPlayerID}");
		switch (result)
		{
		case 0:
		{
			Control.audioManager.PlaySound("yx_ui_jscaozuo", 0f, 0f);
			// This relies on CurSelectProps still being the listed item. The copy gets id -1
			// because the item leaves the bag, and it takes the listing number, price and buyer
			// from the reply.
			Props props = Control.packageManager.CurSelectProps.CloneSelf();
			if (props != null)
			{
				props.id = -1L;
				props.businessAttr.iBianHao = bianHao;
				props.iFromWhere = EnumManager.EnumFromWhere.AuctionList;
				props.businessAttr.iBuyPrice = replyPrice;
				// The countdown starts from a fixed 86400 rather than from a value in the reply.
				props.businessAttr.iLeftTime = 86400;
				props.businessAttr.strSeller = PlayerManager.player.strName;
				props.businessAttr.strBuyer = replyBuyerName;
				props.businessAttr.iBuyer = replyBuyerId;
				props.businessAttr.auctionLeftTimeEvent = new BusinessPropsLeftTimeEvent(props.businessAttr.iLeftTime, true);
				Control.eventTimerManager.Add(props.businessAttr.auctionLeftTimeEvent);
				if (MyAuctionList != null)
				{
					MyAuctionList.Add(props.businessAttr.iBianHao, props);
				}
			}
			// The original item is removed from the bag by the guid the server echoed.
			Control.packageManager.DeleteOnePropsByGuid(oldGuid, 0, 1);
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

	/// <summary>
	/// Takes listing iBianHao off sale and returns it to the player.
	/// </summary>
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
		short result = reMsg.GetShort();
		int replyBianHao = reMsg.GetInt();
		Debuger.Log(this + "：RemovedFromTheShelf:返回下架品结果：" + result + ", reqBianHao = " + replyBianHao);
		AuctionMainGUI auctionMainGUI = (AuctionMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
		switch (result)
		{
		// Success removes the listing from both caches. Code -3 (the listing no longer exists)
		// removes it only from the player's own list.
		case 0:
			Control.audioManager.PlaySound("yx_ui_jscaozuo", 0f, 0f);
			if (MyAuctionList != null)
			{
				MyAuctionList.Remove(replyBianHao);
			}
			if (AuctionSellList != null)
			{
				AuctionSellList.Remove(replyBianHao);
			}
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "下架成功！", false));
			break;
		case -1:
			text = "请求下架商品，操作失败！（错误码：-1）";
			break;
		case -2:
			text = "请求下架商品，服务器错误！（错误码：-2）";
			break;
		case -3:
			text = "物品不存在！";
			if (MyAuctionList != null)
			{
				MyAuctionList.Remove(replyBianHao);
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

	/// <summary>
	/// Buys auction listing iBianHao outright. The reply states the cost, which is taken off in
	/// diamonds.
	/// </summary>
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
		short result = reMsg.GetShort();
		int replyBianHao = reMsg.GetInt();
		int cost = reMsg.GetInt();
		Debuger.Log(this + "：BuyWithOnePrice：请求购买寄售物品Result：" + result + "req_BianHao：" + replyBianHao + ",花费：" + cost);
		AuctionMainGUI auctionMainGUI = (AuctionMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
		switch (result)
		{
		case 0:
			Control.audioManager.PlaySound("yx_ui_jsgoumai", 0f, 0f);
			// The deduction is in diamonds, the same currency HandleBuyFromAuction checks before
			// it asks for confirmation.
			PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -cost, 1);
			if (AuctionSellList != null)
			{
				AuctionSellList.Remove(replyBianHao);
			}
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "购买成功！", false));
			Statistics.UseCoins("[寄售行购买]", 1, "钻石", cost);
			break;
		case -1:
			text = "购买寄售商品，执行失败！（错误码：-1）";
			break;
		case -2:
			text = "购买寄售商品，服务器出错！（错误码：-2）";
			break;
		// A listing that no longer exists is removed from the search cache.
		case -3:
			text = "物品不存在！";
			if (AuctionSellList != null)
			{
				AuctionSellList.Remove(replyBianHao);
			}
			break;
		// A diamond shortage goes to the shared diamond handler instead of a tip.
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

	/// <summary>
	/// Loads the player's own listings. Each successful reply rebuilds MyAuctionList from scratch
	/// and passes the result to AuctionMainGUI to size its list.
	/// </summary>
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
		short result = reMsg.GetShort();
		Debuger.Log(this + "：RequestMyAuctionList：" + result);
		AuctionMainGUI auctionMainGUI = (AuctionMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
		switch (result)
		{
		case 0:
		{
			int itemCount = reMsg.GetShort();
			Debuger.Log(this + "：RequestMyAuctionList：我的寄售列表: " + itemCount);
			// With no listings the cache becomes null. PutOnTheShelf and RemovedFromTheShelf both
			// check for null before they touch it.
			if (itemCount > 0)
			{
				MyAuctionList = new Dictionary<int, Props>();
				for (int i = 0; i < itemCount; i++)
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
					// The reply has no seller field, so the player's own name is filled in.
					// HandleBuyFromAuction compares strSeller with that same name.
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

	/// <summary>
	/// Asks for the details of auction listing iID. Per the request's log text, the answer arrives
	/// as the general view-item message, so 11200 is marked pending instead of 13605. The package
	/// manager is switched to ViewProps mode before the answer arrives.
	/// </summary>
	public void ViewAuctionProps(bool isReq, int iID, Message reMsg = null)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3605);
			message.PutInt(iID);
			message.Send();
			Debuger.Log("查看寄售行物品——（NOTE：返回协议为，查看物品协议）");
			MessageHandler.EnableSendingStatus(11200);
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
	/// For each listing, deletes the countdown event and frees the loaded icon, then clears the
	/// dictionary and sets it to null. Only with isFreeMyAuction set does it do the same to
	/// MyAuctionList. A change of search filter calls it without the flag, and Reset calls it with
	/// the flag.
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
		short result = reMsg.GetShort();
		Debuger.Log(this + ":InitLuckyLotteryData---result:" + result);
		StoreBusinessGUI storeBusinessGUI = (StoreBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI);
		LuckyStoreGUI luckyStoreGUI = null;
		if (storeBusinessGUI != null)
		{
			luckyStoreGUI = storeBusinessGUI.luckyStoreGUI;
		}
		// A new data object and the next-round countdown are created for every reply, success or
		// not. So every reply carries that int right after the result code.
		luckyStoreBaseData = new LuckyStoreData();
		luckyStoreBaseData.iNextRoundTime = reMsg.GetInt();
		luckyStoreBaseData.nextRoundTimeEvent = new LuckyStoreTimeEvent(luckyStoreBaseData.iNextRoundTime, true);
		luckyStoreBaseData.nextRoundTimeEvent.SetType(1);
		Control.eventTimerManager.Add(luckyStoreBaseData.nextRoundTimeEvent);
		switch (result)
		{
		case 0:
		{
			// Success fills the current round in reply order: round number, time left, step count,
			// stop position, diamond price, cost item, luck values, prize list and box rewards.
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
			// iMaxStack is filled with how many of the cost item the player owns, so the GUI can
			// compare that with the count required.
			props.iMaxStack = Control.packageManager.GetPropsNumByID(props.iPropsId, 1);
			luckyStoreBaseData.costProps = props;
			luckyStoreBaseData.iCurYuanNeng = reMsg.GetInt();
			luckyStoreBaseData.iMaxYuanNeng = reMsg.GetInt();
			int luckyPropsCount = reMsg.GetShort();
			// The prize list is replaced only when at least one prize arrives. With a count of 0
			// the previous list stays.
			if (luckyPropsCount > 0)
			{
				LuckyStoreProps = new List<Props>();
				for (int j = 0; j < luckyPropsCount; j++)
				{
					Props luckyProps = new Props();
					luckyProps.iPropsId = reMsg.GetInt();
					luckyProps.strName = reMsg.GetString();
					luckyProps.strPictureName = reMsg.GetString();
					luckyProps.iQuality = reMsg.GetByte();
					luckyProps.iCurStack = reMsg.GetShort();
					LuckyStoreProps.Add(luckyProps);
				}
			}
			// Box rewards are a separate length-prefixed array, read after the prize list. A count
			// of 0 leaves aLuckyBoxRewards as it was.
			short boxRewardCount = reMsg.GetShort();
			if (boxRewardCount > 0)
			{
				aLuckyBoxRewards = new Reward[boxRewardCount];
				for (int k = 0; k < boxRewardCount; k++)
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

	/// <summary>
	/// Draws in round iPiCi with draw type bType. No pending status is set. Instead,
	/// PackageManager.isNextPackChangeNotPost is raised before sending, lowered again in the reply
	/// on any failure, and left raised on success.
	/// </summary>
	public void StartLuckyLottery(bool isReq, int iPiCi, byte bType, Message reMsg)
	{
		Message message;
		if (isReq)
		{
			message = new Message(3501);
			message.PutInt(iPiCi);
			message.PutByte(bType);
			message.Send();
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
		short result = reMsg.GetShort();
		int num2 = reMsg.GetByte();
		switch (result)
		{
		case 0:
		{
			int sendType = reMsg.GetByte();
			// Success fields in order: delivery type, points gained, diamond cost, new stop
			// position, luck gained and a float that is passed to the GUI.
			int gainedPoints = reMsg.GetByte();
			int diamondCost = reMsg.GetInt();
			int newStopPos = reMsg.GetByte();
			int gainedLuck = reMsg.GetInt();
			float f = reMsg.GetFloat();
			// Luck adds up on the client by the amount in the reply, while the stop position is
			// replaced outright.
			luckyStoreBaseData.iCurYuanNeng += gainedLuck;
			luckyStoreBaseData.iCurStopLuckyPos = newStopPos;
			if (sendType == 1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "因背包已满，奖品已通过邮件发送，请注意查收！O(∩_∩)O~", false));
			}
			// Diamonds are taken off and reported only when the reply's cost is greater than zero.
			if (diamondCost > 0)
			{
				PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -diamondCost, 0);
				Statistics.UseCoins("[幸运商城抽奖]", 1, "钻石", diamondCost);
			}
			Debuger.Log("物品发送类型：" + sendType + "，获得点数：" + gainedPoints + ", 花费钻石：" + diamondCost + ",新的位置：" + newStopPos + ",获得幸运值：" + gainedLuck);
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
		// Code -3 sets no text but still counts as a failure, so the flag and the GUI's draw state
		// are reset for it as well. Codes not listed change nothing.
		if (text != null || result == -3)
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

	/// <summary>
	/// Opens the luck box for round iPiCi. On success, luck is set to the value the server sends
	/// rather than lowered locally.
	/// </summary>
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
		short result = reMsg.GetShort();
		switch (result)
		{
		case 0:
		{
			luckyStoreBaseData.iCurYuanNeng = reMsg.GetInt();
			int sendType = reMsg.GetByte();
			// A delivery type of 1 means the bag was full and the prize was sent by mail.
			if (sendType == 1)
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

	/// <summary>
	/// Loads the lottery log. luckyStoreBaseData.listLogs is replaced only when at least one row
	/// arrives; with zero rows the previous list stays.
	/// </summary>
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
		short result = reMsg.GetShort();
		LuckyLogGUI luckyLogGUI = (LuckyLogGUI)Control.guiManager.FindGUI(GUIDef.GUI_LuckyLogGUI);
		switch (result)
		{
		case 0:
		{
			short logCount = reMsg.GetShort();
			if (logCount > 0)
			{
				luckyStoreBaseData.listLogs = new List<LuckyLogs>();
				for (int i = 0; i < logCount; i++)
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
			// The log GUI, if open, recalculates its scroll height from the current list.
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

	/// <summary>
	/// Checks a purchase of iNum portions of the selected item and opens a confirmation. iFrome 0
	/// builds an NPC purchase or buyback question, 1 builds a store question, and any other value
	/// opens nothing. The checks run in order (token, currency, level) and each can overwrite
	/// errorText or questionText. Any error ends with a tip.
	/// </summary>
	public void HandleBuyFromNPCAndStore(int iFrome, int iNum, bool isBuyBack = false)
	{
		string errorText = null;
		string questionText = null;
		int iBianHao = Control.packageManager.CurSelectProps.businessAttr.iBianHao;
		int iQuality = Control.packageManager.CurSelectProps.iQuality;
		// Totals scale with the number of portions. A price of 50 with iNum 3 costs 150, and with
		// iPerNum 5 the question shows x 15.
		int totalPrice = Control.packageManager.CurSelectProps.businessAttr.iBuyPrice * iNum;
		int iMoneyType = Control.packageManager.CurSelectProps.businessAttr.iMoneyType;
		string itemText = "<color=" + Utils.ColorToHex(CommonText.textColors[iQuality]) + "> 【" + Control.packageManager.CurSelectProps.strName + "】</color> x " + Control.packageManager.CurSelectProps.businessAttr.iPerNum * iNum;
		string ticketCostText = string.Empty;
		int iTicketID = Control.packageManager.CurSelectProps.businessAttr.iTicketID;
		int totalTicketPrice = Control.packageManager.CurSelectProps.businessAttr.iTicketPrice * iNum;
		string strTicketName = Control.packageManager.CurSelectProps.businessAttr.strTicketName;
		// Token check. With enough tokens and a currency price as well, only an extra cost line is
		// prepared. With no currency price, the question itself asks about spending the tokens.
		if (iTicketID > 0)
		{
			int propsNumByID = Control.packageManager.GetPropsNumByID(iTicketID, 1);
			if (propsNumByID >= totalTicketPrice)
			{
				if (iMoneyType > 0)
				{
					ticketCostText = $"\n（消耗代币[{Control.packageManager.CurSelectProps.businessAttr.strTicketName}]x {totalTicketPrice}）";
				}
				else
				{
					questionText = $"是否花费[{Control.packageManager.CurSelectProps.businessAttr.strTicketName}]x{totalTicketPrice}购买物品？\n{itemText}";
				}
			}
			else
			{
				errorText = $"您的代币[{strTicketName}]数量不足，无法购买！";
			}
		}
		// A shortfall in the currency at iEnumEconomicValue[11] goes straight to the diamond
		// handler and returns. Any other shortfall replaces an earlier token error. Having enough
		// currency replaces the question text and adds the token line.
		if (iMoneyType > 0)
		{
			if (totalPrice > PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iMoneyType))
			{
				if (iMoneyType == EnumManager.iEnumEconomicValue[11])
				{
					Control.playerManager.HandleDiamondNotEnough();
					return;
				}
				errorText = $"[{EnumManager.strEnumEconomicValue[iMoneyType]}]数量不足，无法购买！";
			}
			else
			{
				questionText = $"是否花费 <color=green>{totalPrice}</color> {EnumManager.strEnumEconomicValue[iMoneyType]}，购买物品？\n{itemText}{ticketCostText}";
			}
		}
		// Buyback skips the level requirement. A requirement type of 0 or a minimum of 0 also
		// means there is no requirement.
		if (!isBuyBack)
		{
			int iNeedLevelType = Control.packageManager.CurSelectProps.businessAttr.iNeedLevelType;
			int iMinLevel = Control.packageManager.CurSelectProps.businessAttr.iMinLevel;
			if (iMinLevel > 0 && iNeedLevelType != 0)
			{
				string[] levelTips = CheckBuyLevelEnable(iNeedLevelType, iMinLevel);
				if (levelTips != null)
				{
					errorText = levelTips[0] + "（" + levelTips[1] + "）";
				}
			}
		}
		if (errorText != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, errorText, CommonText.textColors[7], false));
			return;
		}
		switch (iFrome)
		{
		case 0:
		{
			BuyFromNPCQuestion buyFromNPCQuestion = new BuyFromNPCQuestion();
			if (isBuyBack)
			{
				// A buyback is identified by listing -1 and the bag item's id, which matches the
				// -1 check in BuyFromNPC's reply.
				buyFromNPCQuestion.SetData(-1, Control.packageManager.CurSelectProps.id, iNum);
			}
			else
			{
				buyFromNPCQuestion.SetData(Control.packageManager.CurSelectProps.businessAttr.iBianHao, -1L, iNum);
			}
			QuestionGUI gui = new QuestionGUI(questionText, buyFromNPCQuestion, true, -1f, true);
			Control.guiManager.OpenGUI(gui);
			break;
		}
		case 1:
		{
			BuyFromStoreQuestion buyFromStoreQuestion = new BuyFromStoreQuestion();
			buyFromStoreQuestion.SetData(iBianHao, iNum);
			QuestionGUI gui2 = new QuestionGUI(questionText, buyFromStoreQuestion, true, -1f, true);
			Control.guiManager.OpenGUI(gui2);
			break;
		}
		}
	}

	/// <summary>
	/// Works out the most portions the player may buy and opens a number pad capped at that amount.
	/// The cap starts at the portions that fit in one stack, then is lowered by stock, remaining
	/// buy count, affordable currency and affordable tokens. For example, a stack of 99 at 10 per
	/// portion gives 9, stock 5 lowers it to 5, and 250 coins at a price of 100 lower it to 2.
	/// </summary>
	public void HandleBuyMultiple(int iFrom, Props curProps)
	{
		if (curProps == null || curProps.businessAttr == null)
		{
			return;
		}
		int maxCount = 0;
		string errorText = string.Empty;
		string limitHint = string.Empty;
		// A value of 0 means sold out and stops here. A negative value leaves stockLimit at 0,
		// which the cap step below treats as no stock limit.
		if (curProps.businessAttr.iLeftNum == 0)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该商品已售完", CommonText.textColors[7], false));
			return;
		}
		int stockLimit = 0;
		if (curProps.businessAttr.iLeftNum > 0)
		{
			stockLimit = curProps.businessAttr.iLeftNum;
		}
		// The buy count works the same way: 0 stops here, and a negative value means no limit.
		if (curProps.businessAttr.iLeftBuyCount == 0)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该商品无法再次购买", CommonText.textColors[7], false));
			return;
		}
		int buyCountLimit = 0;
		if (curProps.businessAttr.iLeftBuyCount > 0)
		{
			buyCountLimit = curProps.businessAttr.iLeftBuyCount;
		}
		int iMaxStack = curProps.iMaxStack;
		int iPerNum = curProps.businessAttr.iPerNum;
		// Integer division, so a stack of 20 at 6 per portion gives 3 portions.
		int stackPortions = iMaxStack / iPerNum;
		maxCount = stackPortions;
		if (maxCount == 1)
		{
			limitHint = "单次购买不能超过物品堆叠上限";
		}
		if (stockLimit != 0 && stockLimit < maxCount)
		{
			maxCount = stockLimit;
		}
		if (buyCountLimit != 0 && buyCountLimit < maxCount)
		{
			maxCount = buyCountLimit;
		}
		// The currency cap applies only when the price is positive and the money type is above 0.
		if (curProps.businessAttr.iBuyPrice > 0 && curProps.businessAttr.iMoneyType > 0)
		{
			int affordableCount = 0;
			int iMoneyType = curProps.businessAttr.iMoneyType;
			int iBuyPrice = curProps.businessAttr.iBuyPrice;
			int economicValue = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iMoneyType);
			// 250 coins at a price of 100 give 2. 80 coins give 0, which sets the error text, or
			// for the currency at iEnumEconomicValue[11] opens the diamond handler and returns.
			affordableCount = economicValue / iBuyPrice;
			if (affordableCount == 0)
			{
				if (iMoneyType == EnumManager.iEnumEconomicValue[11])
				{
					Control.playerManager.HandleDiamondNotEnough();
					return;
				}
				errorText = $"[{EnumManager.strEnumEconomicValue[iMoneyType]}]数量不足，无法购买！";
			}
			if (affordableCount < maxCount)
			{
				maxCount = affordableCount;
				if (maxCount == 1)
				{
					limitHint = $"少侠，您的[{EnumManager.strEnumEconomicValue[iMoneyType]}]数量不足";
				}
			}
		}
		if (curProps.businessAttr.iTicketID > 0 && curProps.businessAttr.iTicketPrice > 0)
		{
			int propsNumByID = Control.packageManager.GetPropsNumByID(curProps.businessAttr.iTicketID, 1);
			// Tokens work the same way: 7 held at 3 per portion give 2.
			int ticketAffordableCount = propsNumByID / curProps.businessAttr.iTicketPrice;
			if (ticketAffordableCount == 0)
			{
				errorText = $"您的代币[{curProps.businessAttr.strTicketName}]数量不足，无法购买！";
			}
			if (ticketAffordableCount < maxCount)
			{
				maxCount = ticketAffordableCount;
				if (maxCount == 1)
				{
					limitHint = $"少侠，您的代币[{curProps.businessAttr.strTicketName}]数量不足";
				}
			}
		}
		// The error is shown only if the cap reached 0. errorText starts as string.Empty, so this
		// comparison tests whether an error was set.
		if (maxCount == 0 && errorText != string.Empty)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, errorText, CommonText.textColors[7], false));
			return;
		}
		// A cap of 1 ends with a tip saying only one portion can be bought, instead of a number
		// pad.
		if (maxCount == 1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "只能购买1份！", CommonText.textColors[7], false));
			return;
		}
		InputBuyNum inputBuyNum = new InputBuyNum();
		inputBuyNum.SetBuyWhere(iFrom);
		inputBuyNum.SetMaxInput(maxCount);
		NumberPadGUI numberPadGUI = new NumberPadGUI(inputBuyNum, "请输入购买份数");
		Control.guiManager.OpenGUI(numberPadGUI);
	}

	/// <summary>
	/// Returns null when the requirement is met or the type is unknown. Otherwise it returns two
	/// strings, the requirement and the player's current value, which the caller joins. Types 1 to
	/// 5 compare the player's level, VIP level, iShengWangLevel, iJingJiDuanWei and the horde
	/// manager's zhongchengLevel.
	/// </summary>
	public string[] CheckBuyLevelEnable(int iLevelType, int iMinLevel)
	{
		string[] levelTips = null;
		if (iLevelType == 1)
		{
			if (PlayerManager.player.iLevel < iMinLevel)
			{
				levelTips = new string[2];
				levelTips[0] = $"购买需求等级：<color=red>{iMinLevel}</color>级";
				levelTips[1] = $"当前角色等级：{PlayerManager.player.iLevel}级";
			}
		}
		else if (iLevelType == 2)
		{
			if (VIPManager.iPlayerVIPLevel < iMinLevel)
			{
				levelTips = new string[2];
				levelTips[0] = $"购买需求VIP等级：<color=red>{iMinLevel}</color>";
				levelTips[1] = $"当前VIP等级：{VIPManager.iPlayerVIPLevel}";
			}
		}
		else if (iLevelType == 3)
		{
			if (PlayerManager.player.iShengWangLevel < iMinLevel)
			{
				levelTips = new string[2];
				levelTips[0] = $"购买需求威望：<color=red>{iMinLevel}</color>级";
				levelTips[1] = $"当前威望等级：{PlayerManager.player.iShengWangLevel}级";
			}
		}
		else if (iLevelType == 4)
		{
			if (PlayerManager.player.iJingJiDuanWei < iMinLevel)
			{
				levelTips = new string[2];
				levelTips[0] = $"购买需求段位：<color=red>{iMinLevel}</color>阶";
				levelTips[1] = $"当前竞技段位：{PlayerManager.player.iJingJiDuanWei}阶";
			}
		}
		else if (iLevelType == 5 && Control.hordeManager.zhongchengLevel >= 1 && Control.hordeManager.zhongchengLevel < iMinLevel)
		{
			levelTips = new string[2];
			levelTips[0] = $"需求忠诚等级：<color=red>{iMinLevel}</color>级";
			levelTips[1] = $"当前忠诚等级：{Control.hordeManager.zhongchengLevel}阶";
		}
		return levelTips;
	}

	/// <summary>
	/// Client-side checks before buying the selected listing: the seller's name must not be the
	/// player's own, the player must be the named buyer when iBuyer is positive, and the player
	/// needs enough diamonds. BuyFromAuction's reply has matching codes -6, -7 and -4.
	/// </summary>
	public void HandleBuyFromAuction()
	{
		if (Control.packageManager.CurSelectProps.businessAttr.strSeller == PlayerManager.player.strName)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "不可购买自己寄售的物品！", CommonText.textColors[7], false));
			return;
		}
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
		string accentColor = Utils.ColorToHex(CommonText.textColors[1]);
		string warningColor = Utils.ColorToHex(CommonText.textColors[7]);
		int iQuality = Control.packageManager.CurSelectProps.iQuality;
		string qualityColor = Utils.ColorToHex(CommonText.textColors[iQuality]);
		string confirmText = $"确定以<color={accentColor}>{Control.packageManager.CurSelectProps.businessAttr.iBuyPrice}</color>钻石的价格，购买商品？\n\n[<color={qualityColor}>{Control.packageManager.CurSelectProps.strName}</color>]X{Control.packageManager.CurSelectProps.iCurStack}";
		string highPriceWarning = $"<color={accentColor}>温馨提示：</color>\n\n<color={warningColor}>您即将购买价格高于1000钻石的高价商品！\n是否继续下一步操作？</color>";
		// Prices of 1000 or more show a warning first. The confirmation text and listing number
		// are handed to BuyAuctionHighPriceQuestion for the step after the warning.
		if (Control.packageManager.CurSelectProps.businessAttr.iBuyPrice >= 1000)
		{
			BuyAuctionHighPriceQuestion buyAuctionHighPriceQuestion = new BuyAuctionHighPriceQuestion();
			buyAuctionHighPriceQuestion.SetData(Control.packageManager.CurSelectProps.businessAttr.iBianHao, confirmText);
			ShowInfoGUI showInfoGUI = new ShowInfoGUI(highPriceWarning, null);
			showInfoGUI.SetGUIEvent(buyAuctionHighPriceQuestion);
			Control.guiManager.OpenGUI(showInfoGUI);
		}
		else
		{
			BuyFromAuctionQuestion buyFromAuctionQuestion = new BuyFromAuctionQuestion();
			buyFromAuctionQuestion.SetData(Control.packageManager.CurSelectProps.businessAttr.iBianHao);
			QuestionGUI gui = new QuestionGUI(confirmText, buyFromAuctionQuestion, false, -1f, true);
			Control.guiManager.OpenGUI(gui);
		}
	}

	/// <summary>
	/// Builds the five top-level auction categories with IDs 1 to 5. Each category's second level
	/// is an EnumManager name table, so those tables decide which sub-buttons appear.
	/// </summary>
	public List<TwoLevelBtn> GetAuctionSerchType()
	{
		List<TwoLevelBtn> searchTypes = new List<TwoLevelBtn>();
		TwoLevelBtn equipBtn = new TwoLevelBtn();
		equipBtn.iFirstLevelID = 1;
		equipBtn.strFirstLevelName = "装备";
		equipBtn.dicSecondLevelBtn = EnumManager.strEnumEquipPosition;
		searchTypes.Add(equipBtn);
		TwoLevelBtn baoShiBtn = new TwoLevelBtn();
		baoShiBtn.iFirstLevelID = 2;
		baoShiBtn.strFirstLevelName = "宝石";
		baoShiBtn.dicSecondLevelBtn = EnumManager.strEnumBaoShiSecondType;
		searchTypes.Add(baoShiBtn);
		TwoLevelBtn daoJuBtn = new TwoLevelBtn();
		daoJuBtn.iFirstLevelID = 3;
		daoJuBtn.strFirstLevelName = "道具";
		daoJuBtn.dicSecondLevelBtn = EnumManager.strEnumDaoJuSecondType;
		searchTypes.Add(daoJuBtn);
		TwoLevelBtn fashionBtn = new TwoLevelBtn();
		fashionBtn.iFirstLevelID = 4;
		fashionBtn.strFirstLevelName = "时装";
		fashionBtn.dicSecondLevelBtn = EnumManager.strEnumFashionDress;
		searchTypes.Add(fashionBtn);
		TwoLevelBtn xiaoHaoBtn = new TwoLevelBtn();
		xiaoHaoBtn.iFirstLevelID = 5;
		xiaoHaoBtn.strFirstLevelName = "消耗";
		xiaoHaoBtn.dicSecondLevelBtn = EnumManager.strEnumXiaoHaoSecondType;
		searchTypes.Add(xiaoHaoBtn);
		return searchTypes;
	}

	/// <summary>
	/// Returns the same ten level steps, from 1 to 100, whatever category arguments are passed.
	/// </summary>
	public List<int> GetAuctionSerchLevels(int iBigType, int iSecondType, int iThirdType)
	{
		List<int> levels = new List<int>();
		levels.Add(1);
		levels.Add(15);
		levels.Add(30);
		levels.Add(40);
		levels.Add(50);
		levels.Add(60);
		levels.Add(70);
		levels.Add(80);
		levels.Add(90);
		levels.Add(100);
		return levels;
	}

	/// <summary>
	/// Drops every cache this class holds, including the player's own listings, which
	/// FreeAllAuctionList frees only when passed true.
	/// </summary>
	public void Reset()
	{
		FreeNPCSellData();
		FreeStoreSellData();
		FreeLuckyStoreDarta();
		FreeAllAuctionList(true);
	}

	/// <summary>
	/// For both NPC lists, frees the icons of rows that have a loaded texPicture before setting the
	/// list to null.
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

	/// <summary>
	/// Visits the keys by casting the indexes 0 to Count-1 to EnumStoreType. Each visited list has
	/// its icons freed, is cleared and is set to null, while its key stays. RequestStoreSellList
	/// later fills such a key with a new list.
	/// </summary>
	public void FreeStoreSellData()
	{
		if (StoreSellList != null)
		{
			for (int i = 0; i < StoreSellList.Count; i++)
			{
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

	/// <summary>
	/// Sets the three lucky store caches to null. The next InitLuckyLotteryData reply rebuilds the
	/// round data.
	/// </summary>
	public void FreeLuckyStoreDarta()
	{
		aLuckyBoxRewards = null;
		luckyStoreBaseData = null;
		LuckyStoreProps = null;
	}
}
