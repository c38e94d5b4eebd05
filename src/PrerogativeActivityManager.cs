/*
 * Runs the client side of several activity features over a request and reply message exchange:
 * PrerogativeFuBen entries, WuLinParty state with seats and invites, WuLinPartyRecharge awards,
 * kill-monster tasks, collection tasks and award claims. Each Handle method is called twice. With
 * isReq true it writes and sends a request, then returns. With isReq false it parses the server
 * reply in reMsg. A reply starts with a short result code: 0 means a payload follows and is read
 * field by field in a fixed order, while known negative codes open a TipsInfoGUI. Parsed data goes
 * into the public fields and is pushed to PayActivityMainGUI panels when that GUI is open.
 */
using System.Text;
using UnityEngine;
public class PrerogativeActivityManager
{
	/// <summary>
	/// Result of HandleInitPrerogativeFuben; it is null unless the latest reply had result 0.
	/// </summary>
	public PrerogativeFuBen prerogativeFuBen;
	/// <summary>
	/// Result of HandleWuLinPartyInit; it is null unless the latest reply had result 0.
	/// </summary>
	public WuLinParty wulinParyt;
	/// <summary>
	/// Result of HandleWuLinPartyRecharge; it is null unless the latest reply had result 0.
	/// </summary>
	public WuLinPartyRecharge wulinPartyRecharge;

	/// <summary>
	/// Result of HandleKillMonstersInit; it is null unless the latest reply had result 0.
	/// </summary>
	public KillMonster killMonster;

	/// <summary>
	/// Result of HandleCollectionInit; it is null unless the latest reply had result 0.
	/// </summary>
	public CollectionActivity collectionActivi;


	/// <summary>
	/// Requests or parses the PrerogativeFuBen list. The request has no payload. A reply with
	/// result 0 is read as activityTime, leftTime, activityDes, then a short count of entries. Each
	/// entry is read as id, fubenID, fubenName, des, minVip, maxVip, totalCount and LeftCount.
	/// </summary>
	public void HandleInitPrerogativeFuben(bool isReq, Message reMsg = null)
	{
		if (isReq)
		{
			// The request path only sends the message and sets the sending status, then returns
			// without touching stored state. The reply comes later as a separate call with isReq
			// false.
			Message message = new Message(4500);
			message.Send();
			message = null;
			Debuger.Log("获取特权副本初始化信息");
			MessageHandler.EnableSendingStatus(14500);
			return;
		}
		// Clearing happens before the null check, so even a call with no message drops the old
		// data. prerogativeFuBen stays null until a reply with result 0 is parsed.
		this.PrerogativeFubenReset();
		if (reMsg == null)
		{
			return;
		}
		// Every reply in this class begins with a short result code, widened to int here. All
		// later reads depend on this field being consumed first.
		int result = reMsg.GetShort();
		Debuger.Log("获取特权副本初始化信息回复 result = " + result);
		if (result == 0)
		{
			this.prerogativeFuBen = new PrerogativeFuBen();
			this.prerogativeFuBen.activityTime = reMsg.GetString();
			// leftTime arrives as an int and is stored in a float field.
			this.prerogativeFuBen.leftTime = reMsg.GetInt();
			this.prerogativeFuBen.activityDes = reMsg.GetString();
			short fubenCount = reMsg.GetShort();
			Debuger.Log("副本数组: " + fubenCount);
			// With a count of zero or less the array stays null rather than empty, so readers of
			// vipFuBens must check for null.
			if (fubenCount > 0)
			{
				this.prerogativeFuBen.vipFuBens = new PrerogativeFuBen.VIPFuBen[fubenCount];
				for (int i = 0; i < fubenCount; i++)
				{
					PrerogativeFuBen.VIPFuBen vIPFuBen = new PrerogativeFuBen.VIPFuBen();
					vIPFuBen.id = reMsg.GetInt();
					vIPFuBen.fubenID = reMsg.GetInt();
					vIPFuBen.fubenName = reMsg.GetString();
					Debuger.Log("副本名称: " + vIPFuBen.fubenName);
					vIPFuBen.des = reMsg.GetString();
					vIPFuBen.minVip = reMsg.GetInt();
					vIPFuBen.maxVip = reMsg.GetInt();
					vIPFuBen.totalCount = reMsg.GetInt();
					Debuger.Log("总次数: " + vIPFuBen.totalCount);
					// Assigning through LeftCount also sets leftColor from the count, so each
					// entry carries its display color.
					vIPFuBen.LeftCount = reMsg.GetInt();
					Debuger.Log("剩余次数: " + vIPFuBen.LeftCount);
					this.prerogativeFuBen.vipFuBens[i] = vIPFuBen;
				}
			}
			// The panel is refreshed only when PayActivityMainGUI is found. Otherwise the data is
			// only stored in prerogativeFuBen.
			PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
			if (payActivityMainGUI != null)
			{
				payActivityMainGUI.prerogativeFuBenGUI.UpdateData();
			}
		}
		else if (result == -1)
		{
			// Only these known codes open a tip. Any other non-zero code shows nothing and leaves
			// prerogativeFuBen null.
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "失败!(错误码：-1)", CommonText.textColors[7], false));
		}
		else if (result == -2)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "服务器错误!(错误码：-2)", CommonText.textColors[7], false));
		}
		else if (result == -3)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "活动已过期", CommonText.textColors[7], false));
		}
	}


	/// <summary>
	/// Asks to enter the PrerogativeFuBen entry identified by fubenID, which is sent as an int. The
	/// reply side reacts only to failures: result 0 leads to no action in this method, and fubenID
	/// is unused when isReq is false.
	/// </summary>
	public void HandleLoginPrerogativeFuben(bool isReq, int fubenID, Message reMsg = null)
	{
		if (isReq)
		{
			Message message = new Message(4501);
			message.PutInt(fubenID);
			message.Send();
			message = null;
			Debuger.Log("获取进入特权副本信息");
			MessageHandler.EnableSendingStatus(14501);
			return;
		}
		// Unlike the init handlers, this handler clears no stored state, so prerogativeFuBen keeps
		// its counts after an entry attempt.
		if (reMsg == null)
		{
			return;
		}
		int result = reMsg.GetShort();
		Debuger.Log("获取进入特权副本回复 result = " + result);
		// Codes below -4, and positive codes, match no branch and show nothing.
		if (result != 0)
		{
			if (result == -1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "失败!(错误码：-1)", CommonText.textColors[7], false));
			}
			else if (result == -2)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "服务器错误!(错误码：-2)", CommonText.textColors[7], false));
			}
			else if (result == -3)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "VIP权限不足", CommonText.textColors[7], false));
			}
			else if (result == -4)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "次数已用完", CommonText.textColors[7], false));
			}
		}
	}

	/// <summary>
	/// Requests or parses the WuLinParty state. The success payload is read in this order:
	/// minVIPLevel byte, activityTime, activityLeftTime int, activityDes, partyLeftTime int,
	/// leftCount byte, seatCount byte, daojuID int, daojuName, daojuCount byte, then a short count
	/// of seats.
	/// </summary>
	public void HandleWuLinPartyInit(bool isReq, Message reMsg = null)
	{
		if (isReq)
		{
			Message message = new Message(4502);
			message.Send();
			message = null;
			Debuger.Log("获取武林酒会初始化信息");
			MessageHandler.EnableSendingStatus(14502);
			return;
		}
		// The reset runs before the null check, so the previous state is discarded even when no
		// reply is given.
		this.WuLinPartyReset();
		if (reMsg == null)
		{
			return;
		}
		int result = reMsg.GetShort();
		if (result == 0)
		{
			// A fresh object is built on each success, so fields not sent in the reply, such as
			// wulinPartyTimeEvent, start empty.
			this.wulinParyt = new WuLinParty();
			this.wulinParyt.minVIPLevel = reMsg.GetByte();
			Debuger.LogError("需求vip最小等级: " + this.wulinParyt.minVIPLevel);
			this.wulinParyt.activityTime = reMsg.GetString();
			this.wulinParyt.activityLeftTime = reMsg.GetInt();
			this.wulinParyt.activityDes = reMsg.GetString();
			this.wulinParyt.partyLeftTime = reMsg.GetInt();
			this.wulinParyt.leftCount = reMsg.GetByte();
			this.wulinParyt.seatCount = reMsg.GetByte();
			this.wulinParyt.daojuID = reMsg.GetInt();
			this.wulinParyt.daojuName = reMsg.GetString();
			this.wulinParyt.daojuCount = reMsg.GetByte();
			// This short decides how many seat records follow. The seatCount byte read above is
			// stored separately and is not compared with it.
			short seatCount = reMsg.GetShort();
			if (seatCount > 0)
			{
				this.wulinParyt.partySeats = new WuLinParty.PartySeat[seatCount];
				for (int i = 0; i < seatCount; i++)
				{
					WuLinParty.PartySeat partySeat = new WuLinParty.PartySeat();
					// Each seat record is read as seatPosition byte, seatName, roleID int and
					// roleName. HandleWuLinPartyInvite later finds seats by seatPosition.
					partySeat.seatPosition = reMsg.GetByte();
					partySeat.seatName = reMsg.GetString();
					partySeat.roleID = reMsg.GetInt();
					partySeat.roleName = reMsg.GetString();
					this.wulinParyt.partySeats[i] = partySeat;
				}
			}
			PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
			if (payActivityMainGUI != null)
			{
				payActivityMainGUI.wulinPartyGUI.UpdateData();
			}
			// A timer event is registered only when partyLeftTime is positive. The float is
			// truncated to int, so a stored 90 is passed as 90, while 0 or a negative value
			// registers nothing. The event is kept on wulinParyt as well as added to
			// eventTimerManager.
			if (this.wulinParyt.partyLeftTime > 0f)
			{
				this.wulinParyt.wulinPartyTimeEvent = new WulinPartyLeftTimeEvent((int)this.wulinParyt.partyLeftTime, true);
				Control.eventTimerManager.Add(this.wulinParyt.wulinPartyTimeEvent);
			}
		}
		else if (result == -1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "失败!(错误码：-1)", CommonText.textColors[7], false));
		}
		else if (result == -2)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "服务器错误!(错误码：-2)", CommonText.textColors[7], false));
		}
		else if (result == -3)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "活动已过期", CommonText.textColors[7], false));
		}
		else if (result == -4)
		{
		}
	}

	/// <summary>
	/// Requests or parses the toast texts, which are stored in the static
	/// WulinPartyStatusGUI.toastTexts rather than in this manager. reMsg has no default value here,
	/// so callers must pass it even for a request, where it is ignored.
	/// </summary>
	public void HandleUpateToastText(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			Message message = new Message(4503);
			message.Send();
			message = null;
			Debuger.Log("获取更新祝酒语信息");
			MessageHandler.EnableSendingStatus(14503);
			return;
		}
		// The static list is cleared before the null check. As a result, every reply call leaves
		// toastTexts null unless result 0 brings at least one text.
		WulinPartyStatusGUI.toastTexts = null;
		if (reMsg == null)
		{
			return;
		}
		int result = reMsg.GetShort();
		Debuger.Log("获取更新祝酒语回复 result = " + result);
		if (result == 0)
		{
			// The count is a short and each text follows as one string. A count of 0 leaves
			// toastTexts null.
			int textCount = reMsg.GetShort();
			if (textCount > 0)
			{
				WulinPartyStatusGUI.toastTexts = new string[textCount];
				for (int i = 0; i < textCount; i++)
				{
					WulinPartyStatusGUI.toastTexts[i] = reMsg.GetString();
				}
			}
		}
		else if (result == -1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "失败!(错误码：-1)", CommonText.textColors[7], false));
		}
		else if (result == -2)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "服务器错误!(错误码：-2)", CommonText.textColors[7], false));
		}
		else if (result == -3)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "酒会已经结束", CommonText.textColors[7], false));
		}
	}

	/// <summary>
	/// Requests or parses the WuLinPartyRecharge awards and, on success, opens
	/// WulinPartyCelebrateGUI. The payload is des, then a short count of awards. Each award is id
	/// int, title, getFlag short, a short-counted selfRewards list and a short-counted
	/// juntuanRewards list.
	/// </summary>
	public void HandleWuLinPartyRecharge(bool isReq, Message reMsg = null)
	{
		if (isReq)
		{
			Message message = new Message(4504);
			message.Send();
			message = null;
			Debuger.Log("获取酒会充值信息");
			MessageHandler.EnableSendingStatus(14504);
			return;
		}
		// Cleared before parsing, so a failure reply leaves wulinPartyRecharge null.
		this.wulinPartyRecharge = null;
		if (reMsg == null)
		{
			return;
		}
		int result = reMsg.GetShort();
		Debuger.Log("获取酒会充值回复 result = " + result);
		if (result == 0)
		{
			this.wulinPartyRecharge = new WuLinPartyRecharge();
			this.wulinPartyRecharge.des = reMsg.GetString();
			short awardCount = reMsg.GetShort();
			Debuger.Log("助兴礼包长度: " + awardCount);
			if (awardCount > 0)
			{
				this.wulinPartyRecharge.awards = new WuLinPartyRecharge.Awards[awardCount];
				for (int i = 0; i < awardCount; i++)
				{
					WuLinPartyRecharge.Awards awards = new WuLinPartyRecharge.Awards();
					awards.id = reMsg.GetInt();
					awards.title = reMsg.GetString();
					// HandleGetAwards later sets getFlag to 1 on the award whose id matches a
					// successful claim.
					awards.getFlag = reMsg.GetShort();
					Debuger.Log("酒会助兴礼包flag： " + awards.getFlag);
					short selfCount = reMsg.GetShort();
					Debuger.Log("助兴showCount: " + selfCount);
					if (selfCount > 0)
					{
						awards.selfRewards = new Reward[selfCount];
						for (int j = 0; j < selfCount; j++)
						{
							// Every Reward record uses the same field order: iType byte, id int,
							// iNum int, strName, strIcon, iQuality byte, iPlayerLevel short,
							// strDes. The kill-monster and collection parsers read the same
							// layout.
							Reward reward = new Reward();
							reward.iType = reMsg.GetByte();
							reward.id = reMsg.GetInt();
							reward.iNum = reMsg.GetInt();
							reward.strName = reMsg.GetString();
							Debuger.LogError("r.strName: " + reward.strName);
							reward.strIcon = reMsg.GetString();
							Debuger.LogError("r.strIcon: " + reward.strIcon);
							reward.iQuality = reMsg.GetByte();
							reward.iPlayerLevel = reMsg.GetShort();
							reward.strDes = reMsg.GetString();
							Debuger.LogError("r.strDes: " + reward.strDes);
							awards.selfRewards[j] = reward;
						}
					}
					// The juntuanRewards count is read only after all selfRewards records. Both
					// lists must be consumed in this order, even when the first one is empty.
					short juntuanCount = reMsg.GetShort();
					Debuger.Log("助兴showCountJuntuan: " + juntuanCount);
					if (juntuanCount > 0)
					{
						awards.juntuanRewards = new Reward[juntuanCount];
						for (int k = 0; k < juntuanCount; k++)
						{
							Reward juntuanReward = new Reward();
							juntuanReward.iType = reMsg.GetByte();
							juntuanReward.id = reMsg.GetInt();
							juntuanReward.iNum = reMsg.GetInt();
							juntuanReward.strName = reMsg.GetString();
							juntuanReward.strIcon = reMsg.GetString();
							juntuanReward.iQuality = reMsg.GetByte();
							juntuanReward.iPlayerLevel = reMsg.GetShort();
							juntuanReward.strDes = reMsg.GetString();
							awards.juntuanRewards[k] = juntuanReward;
						}
					}
					this.wulinPartyRecharge.awards[i] = awards;
				}
			}
			// HandleGetAwards later reaches the award data through this GUI's own
			// wulinPartyRecharge field.
			Control.guiManager.OpenGUI(new WulinPartyCelebrateGUI());
		}
		else if (result == -1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "失败!(错误码：-1)", CommonText.textColors[7], false));
		}
		else if (result == -2)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "服务器错误!(错误码：-2)", CommonText.textColors[7], false));
		}
		else if (result == -3)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "酒会已经结束", CommonText.textColors[7], false));
		}
	}

	/// <summary>
	/// Claims an award. The request sends type as a byte and id as an int. The reply echoes a type
	/// and an id that decide which open panel is updated, and it carries value grants that are
	/// applied to the player. Result codes map to tip text in a switch, and a single tip opens
	/// after it.
	/// </summary>
	public void HandleGetAwards(bool isReq, byte type, int id, Message reMsg = null)
	{
		if (isReq)
		{
			Message message = new Message(4510);
			message.PutByte(type);
			message.PutInt(id);
			message.Send();
			message = null;
			Debuger.Log("获取领取奖励信息");
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		// tipText stays null on success and on unknown codes, so no tip opens in those cases.
		string tipText = null;
		int result = reMsg.GetShort();
		Debuger.Log("获取领取月卡奖励回复 result = " + result);
		switch (result)
		{
		case -10:
			tipText = "已领取";
			break;
		case -9:
			tipText = "活动已过期";
			break;
		case -8:
			tipText = "失收集物品未完成";
			break;
		case -7:
			tipText = "杀怪任务未完成";
			break;
		case -6:
			tipText = "酒会间充值不足";
			break;
		case -5:
			tipText = "本服次数已用完";
			break;
		case -4:
			tipText = "当日次数已用完";
			break;
		case -3:
			tipText = "背包空间不足";
			break;
		case -2:
			tipText = "服务器错误!(错误码：-2)";
			break;
		case -1:
			tipText = "失败!(错误码：-1)";
			break;
		case 0:
		{
			// The success payload is typeReturn byte, idReturn int, then a short-counted list of
			// pairs, each a shuzhiType byte and a shuzhiCount int.
			int typeReturn = reMsg.GetByte();
			Debuger.Log("typeReturn: " + typeReturn);
			int idReturn = reMsg.GetInt();
			Debuger.Log("idReturn: " + idReturn);
			short shuzhiCount = reMsg.GetShort();
			if (shuzhiCount > 0)
			{
				WuLinPartyRecharge.ShuZhiAward[] shuzhiAwards = new WuLinPartyRecharge.ShuZhiAward[shuzhiCount];
				for (int i = 0; i < shuzhiCount; i++)
				{
					shuzhiAwards[i] = new WuLinPartyRecharge.ShuZhiAward();
					shuzhiAwards[i].shuzhiType = reMsg.GetByte();
					shuzhiAwards[i].shuzhiCount = reMsg.GetInt();
					// Each pair is applied to the player at once, with shuzhiType cast to
					// EnumManager.EnumEconomicValue. The local array is not kept after the method
					// ends.
					PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)shuzhiAwards[i].shuzhiType, shuzhiAwards[i].shuzhiCount, 1);
				}
			}
			// typeReturn selects the local update: 0 for the celebrate GUI's awards, 1 for
			// kill-monster tasks, 2 for collections. Any other value only applies the grants
			// above.
			if (typeReturn == 0)
			{
				WulinPartyCelebrateGUI wulinPartyCelebrateGUI = (WulinPartyCelebrateGUI)Control.guiManager.FindGUI(GUIDef.GUI_PartyCelebrate);
				if (wulinPartyCelebrateGUI != null && wulinPartyCelebrateGUI.wulinPartyRecharge != null && wulinPartyCelebrateGUI.wulinPartyRecharge.awards != null && wulinPartyCelebrateGUI.wulinPartyRecharge.awards.Length > 0)
				{
					for (int j = 0; j < wulinPartyCelebrateGUI.wulinPartyRecharge.awards.Length; j++)
					{
						// No break follows a match, so every award with this id is marked as
						// claimed.
						if (wulinPartyCelebrateGUI.wulinPartyRecharge.awards[j].id == idReturn)
						{
							wulinPartyCelebrateGUI.wulinPartyRecharge.awards[j].getFlag = 1;
						}
					}
				}
			}
			else if (typeReturn == 1)
			{
				PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
				if (payActivityMainGUI != null && payActivityMainGUI.killMonstersGUI != null && payActivityMainGUI.killMonstersGUI.killMonster != null && payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks != null && payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks.Length > 0)
				{
					for (int k = 0; k < payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks.Length; k++)
					{
						if (payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k] != null)
						{
							if (payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].id == idReturn)
							{
								// A serverLeftCount of -1 means the claim uses the task's own
								// leftCount; any other value means the claim uses serverLeftCount.
								// For example, serverLeftCount 5 becomes 4 while leftCount stays
								// the same. With -1, serverLeftCount stays -1 and a leftCount of 2
								// becomes 1.
								if (payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].serverLeftCount == -1)
								{
									payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].leftCount--;
									// The upper bound is int.MaxValue, so the clamp only stops the
									// count at 0. A leftCount of 0 that was decremented to -1 goes
									// back to 0.
									payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].leftCount = Mathf.Clamp(payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].leftCount, 0, 2147483647);
								}
								else
								{
									payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].serverLeftCount--;
									payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].serverLeftCount = Mathf.Clamp(payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].serverLeftCount, 0, 2147483647);
								}
								if (payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].monsters != null && payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].monsters.Length > 0)
								{
									for (int l = 0; l < payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].monsters.Length; l++)
									{
										if (payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].monsters[l] != null)
										{
											// Each monster's progress drops by one task's worth,
											// totalCount. For example, currentCount 7 with
											// totalCount 5 becomes 2, and currentCount 3 with
											// totalCount 5 is clamped to 0.
											payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].monsters[l].currentCount -= payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].monsters[l].totalCount;
											payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].monsters[l].currentCount = Mathf.Clamp(payActivityMainGUI.killMonstersGUI.killMonster.killMonsterTasks[k].monsters[l].currentCount, 0, 2147483647);
										}
									}
								}
							}
						}
					}
				}
			}
			else if (typeReturn == 2)
			{
				PayActivityMainGUI payActivityMainGUI2 = (PayActivityMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
				if (payActivityMainGUI2 != null && payActivityMainGUI2.collectionActivityGUI != null && payActivityMainGUI2.collectionActivityGUI.collectionActivity != null && payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections != null && payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections.Length > 0)
				{
					for (int m = 0; m < payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections.Length; m++)
					{
						if (payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections[m] != null)
						{
							if (payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections[m].id == idReturn)
							{
								// Collections follow the same two-counter rule as kill-monster
								// tasks, but they have no per-item progress to reduce.
								if (payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections[m].serverLeftCount == -1)
								{
									payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections[m].leftCount--;
									payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections[m].leftCount = Mathf.Clamp(payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections[m].leftCount, 0, 2147483647);
								}
								else
								{
									payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections[m].serverLeftCount--;
									payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections[m].serverLeftCount = Mathf.Clamp(payActivityMainGUI2.collectionActivityGUI.collectionActivity.collections[m].serverLeftCount, 0, 2147483647);
								}
							}
						}
					}
				}
			}
			break;
		}
		}
		// Only a failure code matched above sets tipText, so at most one tip opens per reply.
		if (tipText != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipText, CommonText.textColors[7], false));
		}
	}

	/// <summary>
	/// Starts a party. The request has no payload. A success reply carries only the new
	/// partyLeftTime as an int, which is written into the wulinParty reached through the open
	/// WulinPartyGUI.
	/// </summary>
	public void HandleWuLinPartyStart(bool isReq, Message reMsg = null)
	{
		if (isReq)
		{
			Message message = new Message(4506);
			message.Send();
			message = null;
			Debuger.Log("获取开始酒会信息");
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		string tipText = null;
		int result = reMsg.GetShort();
		Debuger.Log("获取开始酒会回复 result = " + result);
		switch (result)
		{
		case -7:
			tipText = "次数不足！";
			break;
		case -6:
			tipText = "当前酒会还未结束！";
			break;
		case -5:
			tipText = "权限不足";
			break;
		case -4:
			tipText = "道具不足";
			break;
		case -3:
			tipText = "活动已过期";
			break;
		case -2:
			tipText = "服务器错误!(错误码：-2)";
			break;
		case -1:
			tipText = "失败!(错误码：-1)";
			break;
		case 0:
		{
			int partyLeftTime = reMsg.GetInt();
			PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
			if (payActivityMainGUI != null)
			{
				WulinPartyGUI wulinPartyGUI = payActivityMainGUI.wulinPartyGUI;
				if (wulinPartyGUI != null)
				{
					wulinPartyGUI.wulinParty.partyLeftTime = partyLeftTime;
					// The event is built from the truncated time and added to eventTimerManager.
					// The field is overwritten with the new event.
					wulinPartyGUI.wulinParty.wulinPartyTimeEvent = new WulinPartyLeftTimeEvent((int)wulinPartyGUI.wulinParty.partyLeftTime, true);
					Control.eventTimerManager.Add(wulinPartyGUI.wulinParty.wulinPartyTimeEvent);
					// leftCount is decremented only when positive, so 1 becomes 0 and 0 stays 0.
					if (wulinPartyGUI.wulinParty.leftCount > 0)
					{
						wulinPartyGUI.wulinParty.leftCount--;
						wulinPartyGUI.wulinParty.leftCount = Mathf.Clamp(wulinPartyGUI.wulinParty.leftCount, 0, 2147483647);
					}
				}
			}
			break;
		}
		}
		if (tipText != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipText, CommonText.textColors[7], false));
		}
	}

	/// <summary>
	/// Invites a role to a seat. The request sends position as a byte and roleID as an int. A
	/// success reply returns seatPosition byte, seatRoleID int and roleName, which fill the
	/// matching seat in the open WulinPartyGUI. Every case returns directly, so no shared step runs
	/// after the switch.
	/// </summary>
	public void HandleWuLinPartyInvite(bool isReq, byte position, int roleID, Message reMsg = null)
	{
		if (isReq)
		{
			Message message = new Message(4505);
			message.PutByte(position);
			Debuger.LogError("发送的position： " + position);
			message.PutInt(roleID);
			message.Send();
			message = null;
			Debuger.Log("获取邀请好友信息");
			return;
		}
		if (reMsg == null)
		{
			return;
		}
		int result = reMsg.GetShort();
		Debuger.Log("获取邀请好友回复 result = " + result);
		switch (result)
		{
		case -6:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "好友已在酒会中！", CommonText.textColors[7], false));
			return;
		case -5:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "权限不足", CommonText.textColors[7], false));
			return;
		case -4:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "好友不在线", CommonText.textColors[7], false));
			return;
		case -3:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "酒会已开始", CommonText.textColors[7], false));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "服务器错误!(错误码：-2)", CommonText.textColors[7], false));
			return;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "失败!(错误码：-1)", CommonText.textColors[7], false));
			return;
		case 0:
		{
			byte seatPosition = reMsg.GetByte();
			int seatRoleID = reMsg.GetInt();
			string roleName = reMsg.GetString();
			PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
			if (payActivityMainGUI != null)
			{
				WulinPartyGUI wulinPartyGUI = payActivityMainGUI.wulinPartyGUI;
				if (wulinPartyGUI != null && wulinPartyGUI.wulinParty.partySeats != null && wulinPartyGUI.wulinParty.partySeats.Length > 0)
				{
					for (int i = 0; i < wulinPartyGUI.wulinParty.partySeats.Length; i++)
					{
						// Only the first seat whose seatPosition matches is updated. If none
						// matches, the reply changes nothing.
						if (wulinPartyGUI.wulinParty.partySeats[i].seatPosition == seatPosition)
						{
							wulinPartyGUI.wulinParty.partySeats[i].roleID = seatRoleID;
							wulinPartyGUI.wulinParty.partySeats[i].roleName = roleName;
							break;
						}
					}
				}
			}
			return;
		}
		default:
			return;
		}
	}

	/// <summary>
	/// Requests or parses the KillMonster activity. The success payload is activityTime, leftTime
	/// int, activityDesc, then a short count of tasks. Each task is id short, type byte, title,
	/// iconName, a short-counted Reward list, totalCount short, leftCount byte, serverLeftCount int
	/// and a short-counted monster list.
	/// </summary>
	public void HandleKillMonstersInit(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			Message message = new Message(4508);
			message.Send();
			message = null;
			MessageHandler.EnableSendingStatus(14508);
			return;
		}
		// Cleared before the null check, so failure codes and unknown codes leave killMonster
		// null.
		this.killMonster = null;
		if (reMsg == null)
		{
			return;
		}
		int result = reMsg.GetShort();
		Debuger.Log("获取杀怪初始化回复 result = " + result);
		switch (result)
		{
		case -3:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "活动已过期", CommonText.textColors[7], false));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "服务器错误!(错误码：-2)", CommonText.textColors[7], false));
			return;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "失败!(错误码：-1)", CommonText.textColors[7], false));
			return;
		case 0:
		{
			this.killMonster = new KillMonster();
			this.killMonster.activityTime = reMsg.GetString();
			this.killMonster.leftTime = reMsg.GetInt();
			this.killMonster.activityDesc = reMsg.GetString();
			short taskCount = reMsg.GetShort();
			if (taskCount > 0)
			{
				this.killMonster.killMonsterTasks = new KillMonster.KillMonsterTask[taskCount];
				for (int i = 0; i < taskCount; i++)
				{
					KillMonster.KillMonsterTask killMonsterTask = new KillMonster.KillMonsterTask();
					killMonsterTask.id = reMsg.GetShort();
					killMonsterTask.type = reMsg.GetByte();
					killMonsterTask.title = reMsg.GetString();
					killMonsterTask.iconName = reMsg.GetString();
					short awardCount = reMsg.GetShort();
					if (awardCount > 0)
					{
						killMonsterTask.award = new Reward[awardCount];
						for (int j = 0; j < awardCount; j++)
						{
							Reward reward = new Reward();
							reward.iType = reMsg.GetByte();
							reward.id = reMsg.GetInt();
							reward.iNum = reMsg.GetInt();
							reward.strName = reMsg.GetString();
							reward.strIcon = reMsg.GetString();
							reward.iQuality = reMsg.GetByte();
							reward.iPlayerLevel = reMsg.GetShort();
							reward.strDes = reMsg.GetString();
							// Reward names of three or more characters are cut to their first two
							// characters plus "...". For example, "ABCD" becomes "AB..." while
							// "AB" is kept as it is.
							if (reward.strName.Length >= 3)
							{
								reward.strName = reward.strName.Substring(0, 2);
								reward.strName += "...";
							}
							killMonsterTask.award[j] = reward;
						}
					}
					killMonsterTask.totalCount = reMsg.GetShort();
					Debuger.LogError("每天总量： " + killMonsterTask.totalCount);
					killMonsterTask.leftCount = reMsg.GetByte();
					Debuger.LogError("自己剩余次数： " + killMonsterTask.totalCount);
					// HandleGetAwards treats a serverLeftCount of -1 as a task counted by
					// leftCount alone.
					killMonsterTask.serverLeftCount = reMsg.GetInt();
					Debuger.LogError("服务器总量： " + killMonsterTask.totalCount);
					short monsterCount = reMsg.GetShort();
					if (monsterCount > 0)
					{
						killMonsterTask.monsters = new KillMonster.Monster[monsterCount];
						for (int k = 0; k < monsterCount; k++)
						{
							KillMonster.Monster monster = new KillMonster.Monster();
							// Each monster is read as fubenID int, id int, totalCount int,
							// currentCount int and des.
							monster.fubenID = reMsg.GetInt();
							monster.id = reMsg.GetInt();
							monster.totalCount = reMsg.GetInt();
							monster.currentCount = reMsg.GetInt();
							monster.des = reMsg.GetString();
							// textLength is the character count of des multiplied by
							// CommonFont.Size20, so a 6-character des gives six times that size.
							monster.textLength = monster.des.ToCharArray().Length * CommonFont.Size20;
							killMonsterTask.monsters[k] = monster;
						}
					}
					this.killMonster.killMonsterTasks[i] = killMonsterTask;
				}
			}
			// The panel is refreshed only while PayActivityMainGUI is open.
			PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
			if (payActivityMainGUI != null)
			{
				payActivityMainGUI.killMonstersGUI.UpdateData();
			}
			break;
		}
		}
	}

	/// <summary>
	/// Requests or parses the CollectionActivity. The layout matches the kill-monster reply up to
	/// serverLeftCount, except that id is read as an int and the icon string goes to icon. After
	/// serverLeftCount comes a short-counted list of collectNeeds, read as Reward records.
	/// </summary>
	public void HandleCollectionInit(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			Message message = new Message(4509);
			message.Send();
			message = null;
			Debuger.Log("获取收集初始化信息");
			MessageHandler.EnableSendingStatus(14509);
			return;
		}
		// Cleared before the null check, so failure codes and unknown codes leave collectionActivi
		// null.
		this.collectionActivi = null;
		if (reMsg == null)
		{
			return;
		}
		int result = reMsg.GetShort();
		Debuger.Log("获取收集初始化回复 result = " + result);
		switch (result)
		{
		case -3:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "活动已过期", CommonText.textColors[7], false));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "服务器错误!(错误码：-2)", CommonText.textColors[7], false));
			return;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "失败!(错误码：-1)", CommonText.textColors[7], false));
			return;
		case 0:
		{
			this.collectionActivi = new CollectionActivity();
			this.collectionActivi.activityTime = reMsg.GetString();
			this.collectionActivi.leftTime = reMsg.GetInt();
			this.collectionActivi.activityDesc = reMsg.GetString();
			short collectionCount = reMsg.GetShort();
			if (collectionCount > 0)
			{
				this.collectionActivi.collections = new CollectionActivity.Collection[collectionCount];
				for (int i = 0; i < collectionCount; i++)
				{
					CollectionActivity.Collection collection = new CollectionActivity.Collection();
					collection.id = reMsg.GetInt();
					collection.type = reMsg.GetByte();
					collection.title = reMsg.GetString();
					collection.icon = reMsg.GetString();
					short awardCount = reMsg.GetShort();
					if (awardCount > 0)
					{
						collection.award = new Reward[awardCount];
						for (int j = 0; j < awardCount; j++)
						{
							Reward reward = new Reward();
							reward.iType = reMsg.GetByte();
							reward.id = reMsg.GetInt();
							reward.iNum = reMsg.GetInt();
							reward.strName = reMsg.GetString();
							reward.strIcon = reMsg.GetString();
							reward.iQuality = reMsg.GetByte();
							reward.iPlayerLevel = reMsg.GetShort();
							reward.strDes = reMsg.GetString();
							if (reward.strName.Length >= 3)
							{
								reward.strName = reward.strName.Substring(0, 2);
								reward.strName += "...";
							}
							collection.award[j] = reward;
						}
					}
					collection.totalCount = reMsg.GetShort();
					Debuger.Log("<color=blue>totalCount: </color>" + collection.totalCount);
					collection.leftCount = reMsg.GetByte();
					collection.serverLeftCount = reMsg.GetInt();
					Debuger.Log("<color=blue>serverLeftCount: </color>" + collection.serverLeftCount);
					short needCount = reMsg.GetShort();
					if (needCount > 0)
					{
						collection.collectNeeds = new Reward[needCount];
						for (int k = 0; k < needCount; k++)
						{
							Reward needReward = new Reward();
							needReward.iType = reMsg.GetByte();
							needReward.id = reMsg.GetInt();
							needReward.iNum = reMsg.GetInt();
							needReward.strName = reMsg.GetString();
							needReward.strIcon = reMsg.GetString();
							needReward.iQuality = reMsg.GetByte();
							needReward.iPlayerLevel = reMsg.GetShort();
							needReward.strDes = reMsg.GetString();
							// Needed items get the same name cut as the awards, so their strName
							// may end in "...".
							if (needReward.strName.Length >= 3)
							{
								needReward.strName = needReward.strName.Substring(0, 2);
								needReward.strName += "...";
							}
							collection.collectNeeds[k] = needReward;
						}
					}
					this.collectionActivi.collections[i] = collection;
				}
			}
			// The panel is refreshed only while PayActivityMainGUI is open.
			PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
			if (payActivityMainGUI != null)
			{
				payActivityMainGUI.collectionActivityGUI.UpdateData();
			}
			break;
		}
		}
	}

	/// <summary>
	/// Called by HandleInitPrerogativeFuben on every reply call, before the null check.
	/// </summary>
	private void PrerogativeFubenReset()
	{
		this.prerogativeFuBen = null;
	}

	/// <summary>
	/// Called by HandleWuLinPartyInit on every reply call, before the null check.
	/// </summary>
	private void WuLinPartyReset()
	{
		this.wulinParyt = null;
	}
}
