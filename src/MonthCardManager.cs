/*
 * Client-side handlers for the month card and investment plan activities, each driven by a
 * request/reply pair. Every Handle method is called once with isReq true to send its request code
 * and mark sending status, and again with isReq false to parse the server reply. The init handlers
 * clear the cached state first, read a status short, then read fields in a fixed order into
 * MonthCardActivity or InvestActivity, and refresh PayActivityMainGUI if it is open. The claim
 * handlers apply the returned values to the player and update the entries held by the open panel.
 */
using System.Text;
using UnityEngine;
public class MonthCardManager
{
    /// <summary>
    /// 月卡活动
    /// </summary>
    public MonthCardActivity monthCardActivity = null;

    /// <summary>
    /// 投资计划活动
    /// </summary>
    public InvestActivity investActivity = null;

    /// <summary>
    /// 是否拥有月卡
    /// </summary>
    public bool isHaveMonthCard = false;
    /// <summary>
    /// 月卡ID
    /// </summary>
    public int monthCardID = 0;
    /// <summary>
    /// 处理月卡信息
    /// </summary>
    /// <param name="isReq">是否请求服务端</param>
    public void HandleInitMonthCard(bool isReq, Message reMsg = null)
    {
        // On the request path only the outgoing message is built; reMsg is ignored.
        if (isReq)
        {
            Message message = new Message(2408);
            message.Send();
            message = null;
            // The status code is the request code 2408 plus 10000; every handler here follows the
            // same pattern.
            MessageHandler.EnableSendingStatus(12408);
        }
        else
        {
            // Reset runs before the null check, so a null reply or a non-zero status leaves
            // monthCardActivity null and isHaveMonthCard false.
            MonthCardReset();
            if (reMsg == null)
                return;
            // Status 0 parses the activity; -1 and -2 show a tip; any other value shows nothing
            // and keeps the cleared state.
            int status = reMsg.GetShort();
            if (status == 0)
            {
                monthCardActivity = new MonthCardActivity();
                monthCardActivity.des = reMsg.GetString();
                // A count of zero or less leaves monthCards null, so anything reading it must
                // check for null.
                int monthCardCount = reMsg.GetShort();
                if (monthCardCount > 0)
                {
                    monthCardActivity.monthCards = new MonthCard[monthCardCount];
                    for (int i = 0; i < monthCardCount; i++)
                    {
                        MonthCard newMonthCard = new MonthCard();
                        // The reads must follow the server's write order exactly; moving or
                        // dropping one misaligns every field after it.
                        newMonthCard.cardID = reMsg.GetInt();
                        newMonthCard.icon = reMsg.GetString();
                        newMonthCard.zuanshi = reMsg.GetInt();
                        newMonthCard.totalDays = reMsg.GetShort();
                        newMonthCard.isBuy = reMsg.GetByte();
                        newMonthCard.isGet = reMsg.GetByte();
                        newMonthCard.remainDays = reMsg.GetShort();
                        // If more than one card reports isBuy 1, the last one read sets
                        // monthCardID; for example, with cards 3 and 5 both bought it ends as 5.
                        if (newMonthCard.isBuy == 1)
                        {
                            isHaveMonthCard = true;
                            monthCardID = newMonthCard.cardID;
                            // Under the isGet coding on the field, 0 means today's diamonds were
                            // taken, so that day is removed from the count: a server value of 30
                            // becomes 29.
                            if (newMonthCard.isGet == 0)
                            {
                                newMonthCard.remainDays -= 1;
                            }
                        }
                        // The reward block is read for every card, bought or not, because it must
                        // be consumed to reach the next card's fields.
                        int rewardCount = reMsg.GetShort();
                        if (rewardCount > 0)
                        {                            
                            newMonthCard.rewards = new Reward[rewardCount];
                            for (int j = 0; j < rewardCount; j++)
                            {
                                Reward newReward = new Reward();
                                newReward.iType = reMsg.GetByte();
                                newReward.id = reMsg.GetInt();
                                newReward.iNum = reMsg.GetInt();
                                newReward.strName = reMsg.GetString();
                                newReward.strIcon = reMsg.GetString();
                                newReward.iQuality = reMsg.GetByte();
                                newReward.iPlayerLevel = reMsg.GetShort();
                                newReward.strDes = reMsg.GetString();
                                newMonthCard.rewards[j] = newReward;
                            }
                        }
                        monthCardActivity.monthCards[i] = newMonthCard;
                    }
                }
				// The panel is refreshed only when it is already open; otherwise the new state
				// just waits in this manager.
				PayActivityMainGUI mainGui =  Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI) as PayActivityMainGUI;
				if(mainGui != null){
					mainGui.monthCardGUI.UpdateData();
				}
            }
            else if (status == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "失败!(错误码：-1)", CommonText.textColors[7], false));
            }
            else if (status == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "服务器错误!(错误码：-2)", CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理领取月卡钻石
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleGetMonthCardReward(bool isReq, int cardID, Message reMsg = null)
    {
        // cardID is used only on the request path; the reply supplies its own card id.
        if (isReq)
        {
            Message message = new Message(2409);
            message.PutInt(cardID);
            message.Send();
            message = null;
            MessageHandler.EnableSendingStatus(12409);
        }
        else
        {
            if (reMsg == null)
                return;
            int status = reMsg.GetShort();
            if (status == 0)
            {
                // The reply's card id, not the requested one, selects which panel entry is
                // updated.
                int serverCardID = reMsg.GetInt();
                int shuzhiCount = reMsg.GetShort();
                if (shuzhiCount > 0)
                {
                    // Each value is applied to the player as soon as it is read, with the type
                    // byte cast to EnumEconomicValue and 3 passed as the third argument.
                    LevelInvestShuZhi[] investShuzhi = new LevelInvestShuZhi[shuzhiCount];
                    for (int j = 0; j < shuzhiCount; j++)
                    {
                        LevelInvestShuZhi shuzhi = new LevelInvestShuZhi();
                        shuzhi.shuzhiType = reMsg.GetByte();
                        shuzhi.shuzhiCount = reMsg.GetInt();
                        investShuzhi[j] = shuzhi;
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)investShuzhi[j].shuzhiType, investShuzhi[j].shuzhiCount, 3);
                    }
                }
                // This runs after the value loop on every successful reply, including when no
                // values were returned.
                Control.rechargeAwardsManager.Notify(true, null);

				PayActivityMainGUI mainGui =  Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI) as PayActivityMainGUI;
				if(mainGui != null){
					MonthCardGUI gui = mainGui.monthCardGUI;
					if(gui != null){
						// Updates go to the panel's own monthCardActivity; if the panel has none,
						// the handler stops and this manager's fields are left unchanged.
						if(gui.monthCardActivity == null)
							return;
						foreach(MonthCard m in gui.monthCardActivity.monthCards)
						{
							if(m == null)
								continue ;
							if(m.cardID == serverCardID)
							{
								// A remaining count of 1 means this claim used the last day, so
								// the card is marked unbought and isHaveMonthCard cleared;
								// monthCardID is not reset.
								if(m.remainDays == 1)
								{
									m.isBuy = 0;
									this.isHaveMonthCard = false;
								}
								// The count drops by one, matching the adjustment made when the
								// list was loaded; for example, 12 becomes 11, or 1 becomes 0 with
								// isBuy set to 0.
								m.isGet = 0;
								m.remainDays -= 1;
								// Only the first card with a matching id is updated.
								break;
							}
						}
					}
				}


            }
            else if (status == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取领取月卡奖励失败!(错误码：-1)", CommonText.textColors[7], false));
            }
            else if (status == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取领取月卡奖励服务器错误!(错误码：-2)", CommonText.textColors[7], false));
            }
            else if (status == -3)
            {
                // -3 reports an already claimed reward and -4 a full bag; any other non-zero
                // status shows nothing.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "已领取!", CommonText.textColors[7], false));
            }
            else if (status == -4)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "背包空间不足!", CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// Called at the start of investment reply handling, so a failed or empty reply leaves
    /// investActivity null.
    /// </summary>
    public void InvestReset()
    {
        investActivity = null;
    }
    /// <summary>
    /// Restores all three month card fields to their defaults before a fresh list is parsed.
    /// </summary>
    public void MonthCardReset()
    {
        monthCardActivity = null;
        isHaveMonthCard = false;
        monthCardID = 0;
    }

    /// <summary>
    /// 处理投资活动
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleInitInvestActivity(bool isReq, Message reMsg)
    {
        // reMsg has no default here, so request callers must still pass an argument, such as null.
        if (isReq)
        {
            Message message = new Message(3700);
            message.Send();
            message = null;
            MessageHandler.EnableSendingStatus(13700);
        }
        else
        {
            InvestReset();
            if (reMsg == null)
                return;
            int status = reMsg.GetShort();
            if (status == 0)
            {
                investActivity = new InvestActivity();
                investActivity.investDes = reMsg.GetString();
                // The times are kept as the server's strings and are not parsed here.
                investActivity.startTime = reMsg.GetString();
                investActivity.investEndTime = reMsg.GetString();
                investActivity.endTime = reMsg.GetString();
                investActivity.limitLevel = reMsg.GetInt();
                investActivity.flag = reMsg.GetByte();

                int investCount = reMsg.GetShort();
                if (investCount > 0)
                {
                    investActivity.investReturn = new InvestReturn[investCount];
                    for (int i = 0; i < investCount; i++)
                    {
                        InvestReturn newInvest = new InvestReturn();
                        // Each return tier is laid out as claimed flag, required level, then its
                        // reward list.
                        newInvest.isHaveGet = reMsg.GetByte();
                        newInvest.needLevel = reMsg.GetInt();
                        int rewardCount = reMsg.GetShort();
                        if (rewardCount > 0)
                        {
                            newInvest.rewards = new Reward[rewardCount];
                            for (int j = 0; j < rewardCount; j++)
                            {
                                Reward newReward = new Reward();
                                newReward.iType = reMsg.GetByte();
                                newReward.id = reMsg.GetInt();
                                newReward.iNum = reMsg.GetInt();
                                newReward.strName = reMsg.GetString();
                                newReward.strIcon = reMsg.GetString();
                                newReward.iQuality = reMsg.GetByte();
                                newReward.iPlayerLevel = reMsg.GetShort();
                                newReward.strDes = reMsg.GetString();
                                newInvest.rewards[j] = newReward;
                            }

                        }
                        investActivity.investReturn[i] = newInvest;
                    }
                }


				// As with month cards, the investment panel is refreshed only when the main panel
				// is open.
				PayActivityMainGUI mainGui =  Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI) as PayActivityMainGUI;
				if(mainGui != null){
					mainGui.investAtivityGUI.UpdateData();
				}
            }
            else if (status == -1)
            {
                // These tips use the TipsInfoGUI overload without a colour argument.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "失败!(错误码：-1)", false));
            }
            else if (status == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "服务器错误!(错误码：-2)", false));
            }
            else if (status == -3)
            {
                // With -3 there is no activity, and investActivity stays null from the reset
                // above.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "无投资活动！", false));
            }
        }
    }
    
    /// <summary>
    /// 处理投资活动领取投资返还
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleGetInvestBack(bool isReq, int level, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(3701);
            // The level sent identifies the tier by its needLevel.
            message.PutInt(level);
            message.Send();
            message = null;
            MessageHandler.EnableSendingStatus(13701);
        }
        else
        {
            if (reMsg == null)
                return;
            int status = reMsg.GetShort();
            if (status == 0)
            {
                // serverLevel is matched against each tier's needLevel below.
                int serverLevel = reMsg.GetInt();
                int shuzhiCount = reMsg.GetShort();
                if (shuzhiCount > 0)
                {
                    LevelInvestShuZhi[] investShuzhi = new LevelInvestShuZhi[shuzhiCount];
                    for (int j = 0; j < shuzhiCount; j++)
                    {
                        LevelInvestShuZhi shuzhi = new LevelInvestShuZhi();
                        shuzhi.shuzhiType = reMsg.GetByte();
                        shuzhi.shuzhiCount = reMsg.GetInt();
                        investShuzhi[j] = shuzhi;
                        // Type 11 takes a separate path: no player value is changed here; a
                        // statistics record is made and a tip shows the amount under its name from
                        // strEnumEconomicValue.
                        if (investShuzhi[j].shuzhiType != 11)
                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)investShuzhi[j].shuzhiType, investShuzhi[j].shuzhiCount, 3);
                        else
                        {
                            Statistics.UseCoins("投资计划回报", 1, "钻石", investShuzhi[j].shuzhiCount);
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获得[" + EnumManager.strEnumEconomicValue[investShuzhi[j].shuzhiType] + "]x" + investShuzhi[j].shuzhiCount, false));
                        }
                    }
                }

				PayActivityMainGUI mainGui =  Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI) as PayActivityMainGUI;
				if(mainGui != null){
					InvestAtivityGUI gui = mainGui.investAtivityGUI;
					if(gui != null && gui.investAtivity != null && gui.investAtivity.investReturn != null)
					{
						// The loop has no break, so every tier whose needLevel matches is marked
						// claimed; two tiers both at level 30 would both be set to 1.
						for(int i = 0; i < gui.investAtivity.investReturn.Length; i++)
						{
							if(gui.investAtivity.investReturn[i].needLevel == serverLevel)
							{
								gui.investAtivity.investReturn[i].isHaveGet = 1;
							}
						}
					}
				}
            }
            else if (status == -1)
            {
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "领取投资返还失败!(错误码：-1)", false));
            }
            else if (status == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "领取投资返还服务器错误!(错误码：-2)", false));
            }
            else if (status == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "角色等级不足!", false));
            }
            else if (status == -4)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "背包空间不足!", false));
            }
        }
    }
}
/// <summary>
/// Built by HandleInitMonthCard from a status 0 reply; monthCards is null when the server sends no
/// cards.
/// </summary>
public class MonthCardActivity
{
    //节点描述
    public string des;
    //月卡列表
    public MonthCard[] monthCards;
}
/// <summary>
/// One parsed card; isBuy, isGet and remainDays are changed in place after a successful claim.
/// </summary>
public class MonthCard
{
    public int cardID;
    public string icon;
    public Texture2D texture;
    //每天获得的钻石
    public int zuanshi;
    //月卡激活后就总计能获得的钻石天数
    public int totalDays;
    //是否已经充值激活月卡  0-no 1-yes
    public byte isBuy;
    //是否已经领取钻石奖励  0-yes 1-no
    public byte isGet;
    //月卡剩余可领取天数
    public int remainDays;
    //购买月卡返还的道具
    public Reward[] rewards;
}


/// <summary>
/// 投资计划活动 2013-07-04
/// </summary>
public class InvestActivity
{
    /// <summary>
    /// 投资计划活动描述
    /// </summary>
    public string investDes;
    /// <summary>
    /// 投资计划活动开始时间
    /// </summary>
    public string startTime;
    /// <summary>
    /// 投资计划投资结束时间
    /// </summary>
    public string investEndTime;
    /// <summary>
    /// 投资计划都结束时间
    /// </summary>
    public string endTime;
    /// <summary>
    /// 投资计划限制等级 0：未投资
    /// </summary>
    public int limitLevel;
    /// <summary>
    /// 投资状态
    /// </summary>
    public byte flag;
    /// <summary>
    /// Null when the server sends no tiers; the claim handler checks for null before walking the
    /// panel's copy.
    /// </summary>
    public InvestReturn[] investReturn;
}
/// <summary>
/// One level tier; isHaveGet is set to 1 by the claim handler when its needLevel matches the reply.
/// </summary>
public class InvestReturn
{
    /// <summary>
    /// 是否已经领取
    /// </summary>
    public byte isHaveGet;
    /// <summary>
    /// 领取所需角色专级
    /// </summary>
    public int needLevel;
    /// <summary>
    /// 领取实体
    /// </summary>
    public Reward[] rewards;
}

/// <summary>
/// One returned value: the type byte is cast to EnumEconomicValue, and the count is the amount
/// applied or reported.
/// </summary>
public class LevelInvestShuZhi
{
    /// <summary>
    /// 投资计划数值类型
    /// </summary>
    public byte shuzhiType;
    /// <summary>
    /// 投资计划数值类型对应的数量
    /// </summary>
    public int shuzhiCount;
}
