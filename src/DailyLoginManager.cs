/*
 * Keeps the client's copy of login-related reward state and talks to the server about it. This
 * covers the monthly sign-in calendar with make-up signing, monthly and consecutive-login tiers,
 * seven-day rewards, online-time rounds, offline payouts and missed-activity compensation, CD-key
 * redemption, update notices and invite rewards. Most public methods take an isReq flag: true
 * sends a request and marks it pending with MessageHandler.EnableSendingStatus, while false parses
 * the reply, whose first field is a short result code. On success a reply updates the static
 * fields, credits currencies to PlayerManager.player and usually calls CheckAllRewardState to
 * refresh the reward badge; on failure it shows a tip. All data is static and shared, and Reset
 * clears only part of it.
 */
using UnityEngine;
using System.Collections.Generic;

//每日奖励管理
public class DailyLoginManager
{
    /// <summary>
    /// The instance has no fields of its own; everything it reads and writes is static, so any
    /// instance sees and changes the same data.
    /// </summary>
    public DailyLoginManager() { }

    //初始化每日登陆数据
    public void InitDailyLoginData(bool isReq, Message reMsg)
    {
        // With isReq true the request carries no payload and reMsg is ignored; with false reMsg is
        // the server's reply, and a null reply is dropped without any tip.
        if (isReq)//请求初始化每日登陆数据
        {
            Message sendMsg = new Message(MessageID.initDailyLoginInfoReq);

            sendMsg.Send();
            Debuger.Log(this + ":InitDailyLoginData:初始化每日登陆数据....");

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + MessageID.initDailyLoginInfoReq);
        }
        else//收到初始化每日登陆数据消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                // The reply starts with a short result code, and the rest of the payload is read
                // only when that code is 0.
                short result = reMsg.GetShort();

                Debuger.Log("InitDailyLoginData...result:" + result);

                switch ((int)result)
                {
                    case 0://初始化成功
                        // The five readers must run in this order because each consumes the next
                        // part of the same message, so skipping or reordering one would misread
                        // every later field. ReadOffLineActivityMsg also depends on the online
                        // total that ReadOnlineMsg stores just before it. The CD-key description
                        // string is the last field read.
                        ReadDailyMonthMsg(reMsg);
                        ReadSevenDayMsg(reMsg);
                        ReadOnlineMsg(reMsg);
                        ReadOffLineMsg(reMsg);
                        ReadOffLineActivityMsg(reMsg);
                        strCDKeyDes = reMsg.GetString();

                        //自动弹出每日奖励
                        if (CheckAllRewardState(1))
                        {
                            // CheckAllRewardState(1) returns true only when today's calendar cell
                            // is unsigned. The sign-in tab then opens only if the player is above
                            // the auto-open level, no guide is running, the player is in a scene
                            // and the reward window is not already open.
                            if (PlayerManager.player.iLevel > NoviceGuideManager.iAutoOpenRewardGUILevel
                                && !Control.myGuideManager.IsGuiding && PlayerManager.isInScene
                                && Control.guiManager.FindGUI(GUIDef.GUI_RewardMainGUI) == null)
                            {
                                RewardMainGUI rewardDaily = new RewardMainGUI(RewardMainGUI.enumSonGUIType.T_rewardDailySign);

                                Control.guiManager.OpenGUI(rewardDaily);
                            }
                        }

                        break;
                    // Result codes other than 0, -1 and -2 leave strInfo null, so they show no tip
                    // at all.
                    case -1://操作失败
                        strInfo = "初始化每日登录数据，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "初始化每日登录数据，服务器错误！（错误码：-2）";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }
    //读取每日登录、月度登录数据
    private void ReadDailyMonthMsg(Message reMsg)
    {
        // Four bytes form the calendar header: month, number of days in the month, weekday of day
        // 1 (1 for Monday through 7 for Sunday, per the field comment), and today's day of the
        // month.
        iCurMonth = reMsg.GetByte();
        iMonthDayCount = reMsg.GetByte();
        iFirstDayWeek = reMsg.GetByte();
        iCurDay = reMsg.GetByte();

        // The calendar is rebuilt from scratch on every init, so sign and make-up flags that
        // earlier replies set on the old cells are discarded.
        aLoginDays = new LoginDay[iMonthDayCount];

        for (int i = 0; i < iMonthDayCount; i++)
        {
            aLoginDays[i] = new LoginDay();
            aLoginDays[i].iDay = i + 1;
            // This gives each day's weekday from day 1's weekday and maps 0 to 7. Example: with
            // day 1 on Wednesday (3), day 1 gives (0 + 3) % 7 = 3, and day 5 gives (4 + 3) % 7 =
            // 0, which becomes 7 for Sunday. With day 1 on Sunday (7), 7 % 7 = 0 also maps back to
            // 7.
            aLoginDays[i].iWeek = (i % 7 + iFirstDayWeek) % 7;
            if (aLoginDays[i].iWeek == 0)
            {
                aLoginDays[i].iWeek = 7;
            }
            aLoginDays[i].isSign = false;

            // Every day before today starts as eligible for make-up, and the two lists read next
            // clear that flag for days already signed. Today and later days are never eligible.
            // Example: with iCurDay 5, days 1 to 4 start eligible.
            if (i + 1 < iCurDay)
            {
                aLoginDays[i].isCanBuQian = true;
            }
        }

        // Signed days arrive as a comma-separated list of 1-based day numbers, and the total is
        // the list's length. Example: "1,2,4" marks three cells and sets iTotalSignDays to 3. An
        // empty string means none. A token that is not a number makes int.Parse throw, and a day
        // outside 1..iMonthDayCount throws an index exception.
        iTotalSignDays = 0;
        string strSignInGetNum = reMsg.GetString();
        if (strSignInGetNum.Length > 0)
        {
            string[] aGetDays = strSignInGetNum.Split(',');

            iTotalSignDays += aGetDays.Length;

            for (int i = 0; i < aGetDays.Length; i++)
            {
                int index = int.Parse(aGetDays[i]);
                aLoginDays[index - 1].isSign = true;
                aLoginDays[index - 1].isCanBuQian = false;
            }
        }
        else
        {
            iTotalSignDays = 0;
        }

        // Made-up days use the same format and are added to the same total. Example: "3" after
        // "1,2,4" makes the total 4 and iAlreadyBuQian 1. Each listed day is marked as signed and
        // as made up, and it is no longer eligible for make-up.
        string strRepairSignInGetNum = reMsg.GetString();
        if (strRepairSignInGetNum.Length > 0)
        {
            string[] aRepairDays = strRepairSignInGetNum.Split(',');

            iAlreadyBuQian = aRepairDays.Length;

            iTotalSignDays += iAlreadyBuQian;

            for (int i = 0; i < aRepairDays.Length; i++)
            {
                int index = int.Parse(aRepairDays[i]);
                aLoginDays[index - 1].isAlreadyBuQian = true;
                aLoginDays[index - 1].isSign = true;
                aLoginDays[index - 1].isCanBuQian = false;
            }
        }
        else
        {
            iAlreadyBuQian = 0;
        }

		// iTotalBuQian is a single byte. The price table follows as a short count of rows, each
		// holding a byte threshold, a byte currency type and an int amount. When the count is 0
		// the table from an earlier init is kept rather than cleared.
		iTotalBuQian = reMsg.GetByte();
		short iCostNum = reMsg.GetShort();
		if (iCostNum > 0)
		{
			listBuQianCost = new List<BuQianCost>();

			for (int i = 0; i < iCostNum; i++)
			{
				BuQianCost curData = new BuQianCost();
				curData.iMinTime = reMsg.GetByte();
				curData.iCostType = reMsg.GetByte();
				curData.iCostNum = reMsg.GetInt();

				listBuQianCost.Add(curData);
			}
		}

        // Special days follow. Each entry gives a 1-based day byte, a label that the sign-in tips
        // show later, and an optional reward list. A day outside the calendar throws.
        short iCount = reMsg.GetShort();
        if (iCount > 0)
        {
            for (int i = 0; i < iCount; i++)
            {
                int iDays = reMsg.GetByte();

                aLoginDays[iDays - 1].isSpecialDay = true;
                aLoginDays[iDays - 1].strSpecialDay = reMsg.GetString();

                short iRewardNum = reMsg.GetShort();
                if (iRewardNum > 0)
                {
                    aLoginDays[iDays - 1].aRewards = new Reward[iRewardNum];

                    for (int j = 0; j < iRewardNum; j++)
                    {
                        aLoginDays[iDays - 1].aRewards[j] = new Reward();

                        // Each reward is read in this order: byte type, int id, int count, string
                        // name, string icon, byte quality, short level and string description. The
                        // same layout recurs in every reward list parsed in this class.
                        aLoginDays[iDays - 1].aRewards[j].iType = reMsg.GetByte();
                        aLoginDays[iDays - 1].aRewards[j].id = reMsg.GetInt();
                        aLoginDays[iDays - 1].aRewards[j].iNum = reMsg.GetInt();
                        aLoginDays[iDays - 1].aRewards[j].strName = reMsg.GetString();
                        aLoginDays[iDays - 1].aRewards[j].strIcon = reMsg.GetString();
                        aLoginDays[iDays - 1].aRewards[j].iQuality = reMsg.GetByte();
                        aLoginDays[iDays - 1].aRewards[j].iPlayerLevel = reMsg.GetShort();
                        aLoginDays[iDays - 1].aRewards[j].strDes = reMsg.GetString();
                    }
                }
            }
        }

        //////////////////////////月度登陆
        iCount = reMsg.GetShort();
        if (iCount > 0)
        {
            // When iCount is 0 the array is not replaced, so it keeps the previous init's data.
            aMonthLoginRewards = new DailyRewards[iCount];
        }

        for (int i = 0; i < iCount; i++)
        {
            aMonthLoginRewards[i] = new DailyRewards();

            aMonthLoginRewards[i].iLoginDays = reMsg.GetByte();
            aMonthLoginRewards[i].iFlag = reMsg.GetByte();
            // A tier the server sends as claimable (1) is lowered to not yet (2) while the signed
            // total is below its required days. Example: a total of 4 and a 5-day tier gives 2.
            // HandleSign and HandleRepairSign raise it back to 1 once the total reaches 5.
            if (aMonthLoginRewards[i].iFlag == 1 && iTotalSignDays < aMonthLoginRewards[i].iLoginDays)
            {
                aMonthLoginRewards[i].iFlag = 2;
            }

            short iRewardNum = reMsg.GetShort();
            if (iRewardNum > 0)
            {
                aMonthLoginRewards[i].aRewards = new Reward[iRewardNum];

                for (int j = 0; j < iRewardNum; j++)
                {
                    aMonthLoginRewards[i].aRewards[j] = new Reward();

                    aMonthLoginRewards[i].aRewards[j].iType = reMsg.GetByte();
                    aMonthLoginRewards[i].aRewards[j].id = reMsg.GetInt();
                    aMonthLoginRewards[i].aRewards[j].iNum = reMsg.GetInt();
                    aMonthLoginRewards[i].aRewards[j].strName = reMsg.GetString();
                    aMonthLoginRewards[i].aRewards[j].strIcon = reMsg.GetString();
                    aMonthLoginRewards[i].aRewards[j].iQuality = reMsg.GetByte();
                    aMonthLoginRewards[i].aRewards[j].iPlayerLevel = reMsg.GetShort();
                    aMonthLoginRewards[i].aRewards[j].strDes = reMsg.GetString();
                }
            }
        }
        //////////////////////////月度登陆

        //////////////////////////连续每日登陆
        iCount = reMsg.GetShort();
        if (iCount > 0)
        {
            aDailyLoginRewards = new DailyRewards[iCount];
        }

        for (int i = 0; i < iCount; i++)
        {
            aDailyLoginRewards[i] = new DailyRewards();

            // Consecutive-login tiers keep the server's flag as it is, with no local check against
            // the signed total.
            aDailyLoginRewards[i].iLoginDays = reMsg.GetByte();
            aDailyLoginRewards[i].iFlag = reMsg.GetByte();

            short iRewardNum = reMsg.GetShort();
            if (iRewardNum > 0)
            {
                aDailyLoginRewards[i].aRewards = new Reward[iRewardNum];

                for (int j = 0; j < iRewardNum; j++)
                {
                    aDailyLoginRewards[i].aRewards[j] = new Reward();

                    aDailyLoginRewards[i].aRewards[j].iType = reMsg.GetByte();
                    aDailyLoginRewards[i].aRewards[j].id = reMsg.GetInt();
                    aDailyLoginRewards[i].aRewards[j].iNum = reMsg.GetInt();
                    aDailyLoginRewards[i].aRewards[j].strName = reMsg.GetString();
                    aDailyLoginRewards[i].aRewards[j].strIcon = reMsg.GetString();
                    aDailyLoginRewards[i].aRewards[j].iQuality = reMsg.GetByte();
                    aDailyLoginRewards[i].aRewards[j].iPlayerLevel = reMsg.GetShort();
                    aDailyLoginRewards[i].aRewards[j].strDes = reMsg.GetString();
                }
            }
        }
        //////////////////////////连续每日登陆
    }
    //读取七天登录数据
    private void ReadSevenDayMsg(Message reMsg)
    {
        // Seven-day tiers are keyed by days since the role was created and carry a description
        // string before their rewards. Their flags come straight from the server, and a count of 0
        // keeps any earlier array.
        int iCount = reMsg.GetShort();
        if (iCount > 0)
        {
            aSevenDayRewards = new DailyRewards[iCount];
        }

        for (int i = 0; i < iCount; i++)
        {
            aSevenDayRewards[i] = new DailyRewards();

            aSevenDayRewards[i].iCreatRoleDays = reMsg.GetByte();
            aSevenDayRewards[i].iFlag = reMsg.GetByte();

            aSevenDayRewards[i].strSevenDayDes = reMsg.GetString();

            short iRewardNum = reMsg.GetShort();
            if (iRewardNum > 0)
            {
                aSevenDayRewards[i].aRewards = new Reward[iRewardNum];

                for (int j = 0; j < iRewardNum; j++)
                {
                    aSevenDayRewards[i].aRewards[j] = new Reward();

                    aSevenDayRewards[i].aRewards[j].iType = reMsg.GetByte();
                    aSevenDayRewards[i].aRewards[j].id = reMsg.GetInt();
                    aSevenDayRewards[i].aRewards[j].iNum = reMsg.GetInt();
                    aSevenDayRewards[i].aRewards[j].strName = reMsg.GetString();
                    aSevenDayRewards[i].aRewards[j].strIcon = reMsg.GetString();
                    aSevenDayRewards[i].aRewards[j].iQuality = reMsg.GetByte();
                    aSevenDayRewards[i].aRewards[j].iPlayerLevel = reMsg.GetShort();
                    aSevenDayRewards[i].aRewards[j].strDes = reMsg.GetString();
                }
            }
        }
    }
    //读取在线时间奖励数据
    private void ReadOnlineMsg(Message reMsg)
    {
        // The player's accumulated online time is read first. iLeftTime is a budget that the loop
        // spends round by round, in arrival order, to decide which rounds are already complete.
        iPlayerOnlineTime = reMsg.GetInt();
        int iLeftTime = iPlayerOnlineTime;

        int iCount = reMsg.GetShort();
        aOnLineRewards = new OnLineRewards[iCount];

        for (int i = 0; i < iCount; i++)
        {
            OnLineRewards curOnLine = new OnLineRewards();

            curOnLine.iOnLineRound = reMsg.GetByte();
            curOnLine.iFlag = reMsg.GetByte();
            curOnLine.iOnLineTotalTime = reMsg.GetInt();

            curOnLine.iOnLineLeftTime = curOnLine.iOnLineTotalTime;
            // A claimed round (flag 0) still uses up its duration from the budget, so the rounds
            // after it are measured from where it ended.
            if (curOnLine.iFlag == 0)
            {
                curOnLine.iOnLineLeftTime = 0;

                iLeftTime -= curOnLine.iOnLineTotalTime;
            }
            else
            {
                // An unclaimed round is complete (1) if the remaining budget covers its duration.
                // Otherwise it becomes pending (2) with the shortfall as its countdown, and the
                // budget drops to zero, so every later round stays pending with its full duration.
                // Example: online time 700 and three unclaimed rounds of 300 each. The first two
                // become 1, leaving a budget of 100. The third becomes 2 with 200 left, and a
                // fourth would get 2 with 300.
                if (iLeftTime - curOnLine.iOnLineTotalTime >= 0)
                {
                    if (curOnLine.iFlag != 0)
                    {
                        curOnLine.iFlag = 1;
                    }
                    curOnLine.iOnLineLeftTime = 0;

                    iLeftTime -= curOnLine.iOnLineTotalTime;
                }
                else
                {
                    curOnLine.iFlag = 2;
                    curOnLine.iOnLineLeftTime = curOnLine.iOnLineTotalTime - iLeftTime;

                    iLeftTime = 0;
                }
            }

            // The reward array here is created even for a count of 0, so online rounds get a
            // zero-length array rather than null.
            short iRewardNum = reMsg.GetShort();
            curOnLine.aRewards = new Reward[iRewardNum];
            if (iRewardNum > 0)
            {
                for (int j = 0; j < iRewardNum; j++)
                {
                    curOnLine.aRewards[j] = new Reward();

                    curOnLine.aRewards[j].iType = reMsg.GetByte();
                    curOnLine.aRewards[j].id = reMsg.GetInt();
                    curOnLine.aRewards[j].iNum = reMsg.GetInt();
                    curOnLine.aRewards[j].strName = reMsg.GetString();
                    curOnLine.aRewards[j].strIcon = reMsg.GetString();
                    curOnLine.aRewards[j].iQuality = reMsg.GetByte();
                    curOnLine.aRewards[j].iPlayerLevel = reMsg.GetShort();
                    curOnLine.aRewards[j].strDes = reMsg.GetString();
                }
            }

            // Rounds are stored by their 1-based round number, not by arrival order. A round
            // outside 1..iCount throws, and a duplicate round number overwrites an earlier entry.
            aOnLineRewards[curOnLine.iOnLineRound - 1] = curOnLine;
        }

        // This call starts a countdown for the first pending round only; see SetCurRoundTiming.
        SetCurRoundTiming();
    }
    //读取离线数据
    private void ReadOffLineMsg(Message reMsg)
    {
        // A positive flag means an offline payout follows. The payout is credited at once and
        // announced in the system chat channel, and none of it is stored in the fields.
        short iOffLine = reMsg.GetShort();

        Debuger.Log("是否有离线奖励：" + iOffLine);

        if (iOffLine > 0)
        {
            short iDayTime = reMsg.GetShort();
            int iPlayerOffLine = reMsg.GetInt();

            string strText = null;
            // The message quotes the actual minutes away when they are within the cap iDayTime,
            // and the cap otherwise. Example: a cap of 480 and 600 minutes away produces the "more
            // than 480 minutes" wording.
            if (iPlayerOffLine <= iDayTime)
            {
                strText = string.Format("勇士，您已经离开游戏{0}分钟，获得离线奖励：", iPlayerOffLine);
            }
            else
            {
                strText = string.Format("勇士，您已经离开游戏超过{0}分钟，获得离线奖励：", iDayTime);
            }

            short iCount = reMsg.GetShort();
            for (int i = 0; i < iCount; i++)
            {
                // Each payout entry is a byte currency type and an int amount. The type indexes
                // strEnumEconomicValue for the label and is cast to the enum for crediting, so a
                // type outside that table throws.
                byte bCostType = reMsg.GetByte();
                int iCostNum = reMsg.GetInt();

                strText += string.Format("{0}x{1} ", EnumManager.strEnumEconomicValue[bCostType], iCostNum);

                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bCostType, iCostNum, 1);
            }

            ChatSystemManager.HandleLoaclMessage(strText, ChatMessageChannel.EMSGTYPE_SYSTEM, false);
        }
    }
    //读取离线错过活动数据
    private void ReadOffLineActivityMsg(Message reMsg)
    {
        // The compensation array is replaced on every init, even when the count is 0, so it ends
        // up empty rather than null.
        int iCount = reMsg.GetShort();
        Debuger.Log("离线活动补偿，数量：" + iCount);

        aOffLineRewards = new OffLineRewards[iCount];

        if (iCount > 0)
        {
            for (int i = 0; i < iCount; i++)
            {
                aOffLineRewards[i] = new OffLineRewards();

                aOffLineRewards[i].iActivityId = reMsg.GetInt();
                aOffLineRewards[i].strActivityName = reMsg.GetString();
                aOffLineRewards[i].iNeedOnlineTime = reMsg.GetInt();

                // Eligibility is judged against the online total that ReadOnlineMsg stored just
                // before. An entry still short of its requirement gets flag 2 and a timer for the
                // remaining seconds. Example: a need of 3600 with 1000 already online registers a
                // 2600-second timer with the event timer manager.
                if (iPlayerOnlineTime >= aOffLineRewards[i].iNeedOnlineTime)
                {
                    aOffLineRewards[i].iFlag = 1;
                }
                else
                {
                    aOffLineRewards[i].iFlag = 2;

                    int iSec = aOffLineRewards[i].iNeedOnlineTime - iPlayerOnlineTime;

                    aOffLineRewards[i].leftTimeEvent = new RewardOffLineTimeEvent(iSec);
                    aOffLineRewards[i].leftTimeEvent.SetRewardData(aOffLineRewards[i].iActivityId);
                    Control.eventTimerManager.Add(aOffLineRewards[i].leftTimeEvent);
                }

                int iRewardNum = reMsg.GetShort();

                aOffLineRewards[i].aRewards = new Reward[iRewardNum];

                if (iRewardNum > 0)
                {
                    for (int j = 0; j < iRewardNum; j++)
                    {
                        aOffLineRewards[i].aRewards[j] = new Reward();

                        aOffLineRewards[i].aRewards[j].iType = reMsg.GetByte();
                        aOffLineRewards[i].aRewards[j].id = reMsg.GetInt();
                        aOffLineRewards[i].aRewards[j].iNum = reMsg.GetInt();
                        aOffLineRewards[i].aRewards[j].strName = reMsg.GetString();
                        aOffLineRewards[i].aRewards[j].strIcon = reMsg.GetString();
                        aOffLineRewards[i].aRewards[j].iQuality = reMsg.GetByte();
                        aOffLineRewards[i].aRewards[j].iPlayerLevel = reMsg.GetShort();
                        aOffLineRewards[i].aRewards[j].strDes = reMsg.GetString();
                    }
                }
            }
        }
    }

    //处理每日签到
    public void HandleSign(bool isReq = true, Message reMsg = null)
    {
        // isReq defaults to true, so calling HandleSign() alone sends today's sign-in. The request
        // names no day, and the reply says which day was signed.
        if (isReq)//请求处理每日签到
        {
            Message sendMsg = new Message(MessageID.dailySignInReq);
            sendMsg.Send();

            Debuger.Log(this + ":HandleSign:处理今日签到....");

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + MessageID.dailySignInReq);
        }
        else//收到处理每日签到消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                // The result and the day byte are both read before the switch, so the success
                // branch and the already-signed branch can both use the day.
                short result = reMsg.GetShort();
                int iDays = reMsg.GetByte();

                Debuger.Log("HandleSign...result:" + result);

                switch ((int)result)
                {
                    case 0://处理成功
                        //播放获得声音
                        Control.audioManager.PlaySound("yx_ui_jianglilq");

                        // Success raises the total by one and marks the replied 1-based day as
                        // signed. Monthly tiers waiting on the total (flag 2) become claimable
                        // once it reaches their required days. Example: a new total of 5 unlocks a
                        // 5-day tier.
                        iTotalSignDays++;

                        aLoginDays[iDays - 1].isSign = true;

                        Debuger.Log("修改" + iDays + "号为已签到，总签到天数为：" + iTotalSignDays);

                        if (aMonthLoginRewards != null)
                        {
                            for (int i = 0; i < aMonthLoginRewards.Length; i++)
                            {
                                if (aMonthLoginRewards[i] == null)
                                {
                                    continue;
                                }
                                if (iTotalSignDays >= aMonthLoginRewards[i].iLoginDays && aMonthLoginRewards[i].iFlag == 2)
                                {
                                    aMonthLoginRewards[i].iFlag = 1;
                                }
                            }
                        }

                        // The special-reward byte and its currency list are read only on success.
                        // A special sign-in puts the day's label into the tip, and each credited
                        // entry is a byte type and an int amount.
                        byte bSpecialReward = reMsg.GetByte();
                        if (bSpecialReward == 1)//有签到特殊奖励
                        {
                            string strSpecialDay = aLoginDays[iDays - 1].strSpecialDay;
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("签到成功，获得[{0}]奖励！", strSpecialDay), CommonText.textColors[0]));

                            short iCount = reMsg.GetShort();
                            if (iCount > 0)
                            {
                                for (int i = 0; i < iCount; i++)
                                {
                                    int iCostType = reMsg.GetByte();
                                    int iCostNum = reMsg.GetInt();

                                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iCostType, iCostNum, 3);
                                }
                            }
                        }
                        else
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "签到成功！", CommonText.textColors[0]));
                        }

                        // The call recounts the badge after the flags have changed, and its return
                        // value is not used here.
                        CheckAllRewardState();
                        break;
                    case -1://操作失败
                        strInfo = "处理今日签到，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "处理今日签到，服务器错误！（错误码：-2）";
                        break;
                    case -3://已签到
                        strInfo = "今日已签到！";

                        // -3 still marks the day as signed locally, so the calendar matches the
                        // server, but it leaves the total unchanged.
                        aLoginDays[iDays - 1].isSign = true;
                        Debuger.Log("修改" + iDays + "号为已签到，总签到天数为：" + iTotalSignDays);
                        break;
                    case -4://背包已满
                        strInfo = "背包空间不足，无法获得奖励！";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //处理补签
    public void HandleRepairSign(bool isReq, int iDay, Message reMsg = null)
    {
        // The request carries the day to make up as a single byte.
        if (isReq)//请求处理补签
        {
            Message sendMsg = new Message(MessageID.repairSignInReq);
            sendMsg.PutByte((byte)iDay);
            sendMsg.Send();

            Debuger.Log(this + ":HandleRepairSign:处理补签...iDay = " + iDay);

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + MessageID.repairSignInReq);
        }
        else//收到处理补签消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                // Every reply leads with the result, the day byte, the cost type byte and the cost
                // amount, read in that order before the switch. This lets the -5 branch check
                // which currency ran short.
                short result = reMsg.GetShort();
                int iDays = reMsg.GetByte();
                byte bCostType = reMsg.GetByte();
                int iCostNum = reMsg.GetInt();

                Debuger.Log("HandleRepairSign...result:" + result);

                switch ((int)result)
                {
                    case 0://处理成功
                        //播放获得声音
                        Control.audioManager.PlaySound("yx_ui_jianglilq");

                        // On top of the bookkeeping it shares with HandleSign, a made-up day is
                        // marked as made up and no longer eligible. iAlreadyBuQian also grows by
                        // one, which moves CheckRepairSign to the next price row.
                        iTotalSignDays++;

                        aLoginDays[iDays - 1].isSign = true;
                        aLoginDays[iDays - 1].isCanBuQian = false;
                        aLoginDays[iDays - 1].isAlreadyBuQian = true;

                        Debuger.Log("修改" + iDays + "号为已签到，总签到天数为：" + iTotalSignDays);

                        if (aMonthLoginRewards != null)
                        {
                            for (int i = 0; i < aMonthLoginRewards.Length; i++)
                            {
                                if (aMonthLoginRewards[i] == null)
                                {
                                    continue;
                                }
                                if (iTotalSignDays >= aMonthLoginRewards[i].iLoginDays && aMonthLoginRewards[i].iFlag == 2)
                                {
                                    aMonthLoginRewards[i].iFlag = 1;
                                }
                            }
                        }

                        iAlreadyBuQian++;

                        // A cost type of 0 means no charge. Otherwise the amount is deducted by
                        // passing it negated to AddOrReduceEconomicValue.
                        if (bCostType > 0)
                        {
                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bCostType, -iCostNum, 1);
                        }

                        byte bSpecialReward = reMsg.GetByte();
                        if (bSpecialReward == 1)//有签到特殊奖励
                        {
                            string strSpecialDay = aLoginDays[iDays - 1].strSpecialDay;
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("补签成功，获得[{0}]奖励！", strSpecialDay), CommonText.textColors[0]));

                            short iCount = reMsg.GetShort();
                            if (iCount > 0)
                            {
                                for (int i = 0; i < iCount; i++)
                                {
                                    int iCostTypeN = reMsg.GetByte();
                                    int iCostNumN = reMsg.GetInt();

                                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iCostTypeN, iCostNumN, 3);
                                }
                            }
                        }
                        else
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "补签成功！", CommonText.textColors[0]));
                        }

                        CheckAllRewardState();
                        break;
                    case -1://操作失败
                        strInfo = "处理补签，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "处理补签，服务器错误！（错误码：-2）";
                        break;
                    case -3://不可补签：已补签、次数不够、时间没到
                        strInfo = "今日已签到！";

                        aLoginDays[iDays - 1].isSign = true;
                        Debuger.Log("修改" + iDays + "号为已签到，总签到天数为：" + iTotalSignDays);
                        break;
                    case -4://背包已满
                        strInfo = "背包空间不足，无法获得奖励！";
                        break;
                    case -5://钻石不足
                        {
                            // When diamonds ran short, the shared diamond-shortage handler is
                            // called and strInfo stays null, so no tip is shown from here. Any
                            // other currency gets a tip naming it.
                            if (bCostType == EnumManager.iEnumEconomicValue[(int)EnumManager.EnumEconomicValue.Diamond])
                            {
                                Control.playerManager.HandleDiamondNotEnough();
                            }
                            else
                            {
                                strInfo = string.Format("{0}不足，无法补签！", EnumManager.strEnumEconomicValue[bCostType]);
                            }
                        }
                        break;
                    case -6://月次数不足
                        {
                            // FightGUI.isNeedShowVIP decides whether the out-of-attempts tip also
                            // mentions raising VIP.
                            if (FightGUI.isNeedShowVIP)
                            {
                                strInfo = "本月补签次数已用完，提升VIP可以增加补签次数！";
                            }
                            else
                            {
                                strInfo = "本月补签次数已用完！";
                            }
                        }
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    /// <summary>
    /// Prices the next make-up and either sends the request at once or asks the player to confirm
    /// first. The request goes straight out when there is no price table, when no row matches, or
    /// when the matched row has both type and amount 0.
    /// </summary>
    public void CheckRepairSign(int iRepairDay)
    {
        if (listBuQianCost == null || listBuQianCost.Count <= 0)
        {
            HandleRepairSign(true, iRepairDay, null);
            return;
        }

        int iCostType = 0;
        int iCostNum = 0;
        for (int i = 0; i < listBuQianCost.Count; i++)
        {
            if (listBuQianCost[i] == null)
            {
                continue;
            }
            // Rows are scanned in the order they were received, and the first row whose threshold
            // is at most the next make-up number wins, so the server's order sets the price.
            // Example: rows (1, A, 10) then (3, A, 20) with 2 already done. The next make-up is 3,
            // the first row already matches, and the price is 10.
            if (iAlreadyBuQian + 1 >= listBuQianCost[i].iMinTime)
            {
                iCostType = listBuQianCost[i].iCostType;
                iCostNum = listBuQianCost[i].iCostNum;

                break;
            }
        }

        if (iCostType == 0 && iCostNum == 0)
        {
            HandleRepairSign(true, iRepairDay, null);
            return;
        }

        // The confirmation text gives amount, currency name and day. The day is stored in the
        // RepairSignQuestion that is passed to the dialog as its callback.
        string strText = string.Format("是否花费{0}{1}，对{2}号进行补签？", iCostNum, EnumManager.strEnumEconomicValue[iCostType], iRepairDay);

        RepairSignQuestion backEvent = new RepairSignQuestion();
        backEvent.SetData(iRepairDay);
        QuestionGUI curQ = new QuestionGUI(strText, backEvent);
        Control.guiManager.OpenGUI(curQ);
    }

    //领取月度登陆奖励
    public void GetMonthLoginReward(bool isReq, byte bDays, Message reMsg = null)
    {
        // The request names the monthly tier by its required login days, sent as one byte.
        if (isReq)//请求领取奖励
        {
            Message sendMsg = new Message(MessageID.dailyLoginRewardReq);
            sendMsg.PutByte(bDays);
            sendMsg.Send();

            Debuger.Log(this + ":GetMonthLoginReward:领取" + bDays + "日奖励...");

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + MessageID.dailyLoginRewardReq);
        }
        else//收到领取奖励消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                short result = reMsg.GetShort();

                Debuger.Log("GetMonthLoginReward...result:" + result);

                switch ((int)result)
                {
                    case 0://领取成功
                        //播放获得声音
                        Control.audioManager.PlaySound("yx_ui_jianglilq");

                        // The day byte is read only on success. The claimed tier is found by
                        // matching its required days and set to claimed (0), and the currency list
                        // that follows is then credited.
                        int iDay = reMsg.GetByte();

                        if (aMonthLoginRewards != null)
                        {
                            for (int i = 0; i < aMonthLoginRewards.Length; i++)
                            {
                                if (aMonthLoginRewards[i].iLoginDays == iDay)
                                {
                                    aMonthLoginRewards[i].iFlag = 0;
                                    break;
                                }
                            }
                        }

                        short iCount = reMsg.GetShort();
                        if (iCount > 0)
                        {
                            for (int i = 0; i < iCount; i++)
                            {
                                int iCostType = reMsg.GetByte();
                                int iCostNum = reMsg.GetInt();

                                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iCostType, iCostNum, 3);
                            }
                        }

                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("获得签到{0}天奖励！", iDay), CommonText.textColors[0]));

                        CheckAllRewardState();
                        break;
                    case -1://操作失败
                        strInfo = "领取奖励，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "领取奖励，服务器错误！（错误码：-2）";
                        break;
                    case -3://领取失败：条件不足
                        strInfo = "您还不可以领取该奖励！";
                        break;
                    case -4://领取失败：已领取
                        strInfo = "该奖励已领取！";
                        break;
                    case -5://背包满
                        strInfo = "背包已满！";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //领取每日登陆奖励
    public void GetDailyLoginReward(bool isReq, byte bDays, Message reMsg = null)
    {
        if (isReq)//请求领取奖励
        {
            // Works like GetMonthLoginReward but uses its own message id and the consecutive-login
            // tier array.
            Message sendMsg = new Message(MessageID.continuedLoginRewardReq);
            sendMsg.PutByte(bDays);
            sendMsg.Send();

            Debuger.Log(this + ":GetDailyLoginReward:领取" + bDays + "天奖励...");

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + MessageID.continuedLoginRewardReq);
        }
        else//收到领取奖励消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                short result = reMsg.GetShort();

                Debuger.Log("GetDailyLoginReward...result:" + result);

                switch ((int)result)
                {
                    case 0://领取成功
                        //播放获得声音
                        Control.audioManager.PlaySound("yx_ui_jianglilq");

                        // The claimed consecutive tier is matched on its required login days and
                        // set to 0. Only the first match is changed.
                        int iDay = reMsg.GetByte();

                        if (aDailyLoginRewards != null)
                        {
                            for (int i = 0; i < aDailyLoginRewards.Length; i++)
                            {
                                if (aDailyLoginRewards[i].iLoginDays == iDay)
                                {
                                    aDailyLoginRewards[i].iFlag = 0;
                                    break;
                                }
                            }
                        }

                        short iCount = reMsg.GetShort();
                        if (iCount > 0)
                        {
                            for (int i = 0; i < iCount; i++)
                            {
                                int iCostType = reMsg.GetByte();
                                int iCostNum = reMsg.GetInt();

                                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iCostType, iCostNum, 3);
                            }
                        }

                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("获得连续登陆{0}天奖励！", iDay), CommonText.textColors[0]));

                        CheckAllRewardState();
                        break;
                    case -1://操作失败
                        strInfo = "领取奖励，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "领取奖励，服务器错误！（错误码：-2）";
                        break;
                    case -3://领取失败：条件不足
                        strInfo = "您还不可以领取该奖励！";
                        break;
                    case -4://领取失败：已领取
                        strInfo = "该奖励已领取！";
                        break;
                    case -5://背包满
                        strInfo = "背包已满！";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //领取七天登录奖励
    public void GetSevenDayReward(bool isReq, byte bDays, Message reMsg)
    {
        // reMsg has no default here, so callers sending the request pass null explicitly.
        if (isReq)//请求领取奖励
        {
            Message sendMsg = new Message(MessageID.sequenceSigninRewardReq);
            sendMsg.PutByte(bDays);
            sendMsg.Send();

            Debuger.Log(this + ":GetSevenDayReward:领取" + bDays + "天奖励...");

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + MessageID.sequenceSigninRewardReq);
        }
        else//收到领取奖励消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                short result = reMsg.GetShort();

                Debuger.Log("GetSevenDayReward...result:" + result);

                switch ((int)result)
                {
                    case 0://领取成功
                        //播放获得声音
                        Control.audioManager.PlaySound("yx_ui_jianglilq");

                        int iDay = reMsg.GetByte();

                        if (aSevenDayRewards != null)
                        {
                            for (int i = 0; i < aSevenDayRewards.Length; i++)
                            {
                                // Seven-day tiers are matched on days since role creation, not on
                                // login days.
                                if (aSevenDayRewards[i].iCreatRoleDays == iDay)
                                {
                                    aSevenDayRewards[i].iFlag = 0;
                                    break;
                                }
                            }
                        }

                        short iCount = reMsg.GetShort();
                        if (iCount > 0)
                        {
                            for (int i = 0; i < iCount; i++)
                            {
                                int iCostType = reMsg.GetByte();
                                int iCostNum = reMsg.GetInt();

                                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iCostType, iCostNum, 3);
                            }
                        }

                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("获得第{0}日奖励！", iDay), CommonText.textColors[0]));

                        CheckAllRewardState();
                        break;
                    case -1://操作失败
                        strInfo = "领取奖励，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "领取奖励，服务器错误！（错误码：-2）";
                        break;
                    case -3://领取失败：条件不足
                        strInfo = "您还不可以领取该奖励！";
                        break;
                    case -4://领取失败：已领取
                        strInfo = "该奖励已领取！";
                        break;
                    case -5://背包满
                        strInfo = "背包已满！";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //获得是否需要出现七天奖励
    public bool IsNeedShowSevenDayReward
    {
        get
        {
            // True once any seven-day tier has been read. Because a count of 0 keeps the previous
            // array, it stays true until Reset clears the array.
            if (aSevenDayRewards == null || aSevenDayRewards.Length == 0)
            {
                return false;
            }

            return true;
        }
    }

    //获得是否可以显示CD-KEY奖励
    public bool IsNeedShowCDKeyReward
    {
        get
        {
            // Both null and "" count as hidden, and any other string, even whitespace, makes the
            // CD-key reward showable.
            if (DailyLoginManager.strCDKeyDes == null || DailyLoginManager.strCDKeyDes == string.Empty)
            {
                return false;
            }

            return true;
        }
    }

    //返回是否有可领取的奖励
    public bool CheckAllRewardState(int iCheckType = 0)//iCheckType = 1，返回值有特殊意义
    {
        int iCanGetRewardNum = 0;

        // The four category counters are zeroed and rebuilt on every call. Afterwards each one
        // holds the claimable count for its category, and their sum drives the reward button
        // badge.
        isDailySignCanGetReward = 0;
        isOnLineCanGetReward = 0;
        isSevenDayCanGetReward = 0;
        isInviteCanGetReward = 0;

        bool isAutoOpenDailySign = false;

        //每日奖励：每日签到、月度登陆、每日登陆
        //每日签到
        if (aLoginDays != null && iCurDay >= 1 && iCurDay <= aLoginDays.Length)
        {
            // Today's cell counts as one pending reward while unsigned. The range check above
            // skips it before any init, when iCurDay is 0 and aLoginDays is null.
            if (aLoginDays[iCurDay - 1] != null)
            {
                if (!aLoginDays[iCurDay - 1].isSign)
                {
                    isDailySignCanGetReward++;

                    isAutoOpenDailySign = true;
                }
            }
        }
        //月度登陆
        if (aMonthLoginRewards != null)
        {
            // Month and consecutive tiers with flag 1 add to the same daily counter as today's
            // unsigned cell.
            for (int i = 0; i < aMonthLoginRewards.Length; i++)
            {
                if (aMonthLoginRewards[i] == null) continue;
                if (aMonthLoginRewards[i].iFlag == 1)
                {
                    isDailySignCanGetReward++;
                }
            }
        }
        //每日登陆
        if (aDailyLoginRewards != null)
        {
            for (int i = 0; i < aDailyLoginRewards.Length; i++)
            {
                if (aDailyLoginRewards[i] == null) continue;
                if (aDailyLoginRewards[i].iFlag == 1)
                {
                    isDailySignCanGetReward++;
                }
            }
        }

        //累积登陆奖励：在线时长奖励、离线补偿奖励
        //在线时长奖励
        if (aOnLineRewards != null)
        {
            // Online rounds and offline compensations share one counter, and only flag 1 entries
            // count. Pending entries (2) are never promoted here.
            for (int i = 0; i < aOnLineRewards.Length; i++)
            {
                if (aOnLineRewards[i] == null) continue;
                if (aOnLineRewards[i].iFlag == 1)
                {
                    isOnLineCanGetReward++;
                }
            }
        }
        //离线补偿奖励
        if (aOffLineRewards != null)
        {
            for (int i = 0; i < aOffLineRewards.Length; i++)
            {
                if (aOffLineRewards[i] == null) continue;
                if (aOffLineRewards[i].iFlag == 1)
                {
                    isOnLineCanGetReward++;
                }
            }
        }

        //七天奖励
        if (aSevenDayRewards != null)
        {
            for (int i = 0; i < aSevenDayRewards.Length; i++)
            {
                if (aSevenDayRewards[i] == null) continue;
                if (aSevenDayRewards[i].iFlag == 1)
                {
                    isSevenDayCanGetReward++;
                }
            }
        }

        //邀请奖励
        if (aInviteReward != null)
        {
            for (int i = 0; i < aInviteReward.Length; i++)
            {
                if (aInviteReward[i] == null) continue;
                if (aInviteReward[i].iFlag == 1)
                {
                    isInviteCanGetReward++;
                }
            }
        }
        //输入码邀请奖励
        if (InputCodeReward != null)
        {
            if (InputCodeReward.iFlag == 1)
            {
                isInviteCanGetReward++;
            }
        }


        // Example: today unsigned, one claimable month tier, one claimable online round and
        // nothing else gives 2 + 1 + 0 + 0 = 3 on the badge.
        iCanGetRewardNum = isDailySignCanGetReward + isOnLineCanGetReward + isSevenDayCanGetReward + isInviteCanGetReward;
        Control.fightGUI.SetNotifyNum(BtnFunc.jiangli, 0, iCanGetRewardNum);

        //判断是否是自动打开程序检查奖励是否可领
        if (iCheckType == 1)
        {
            // With iCheckType 1 the result ignores every category except today's unsigned cell,
            // which is what the auto-open check in InitDailyLoginData needs. The badge is still
            // updated first.
            return isAutoOpenDailySign;
        }

        if (iCanGetRewardNum > 0)
        {
            return true;
        }

        return false;
    }

    //设置当前轮倒数
    public void SetCurRoundTiming()
    {
        // Adds a countdown only for the first round, in array order, that is pending with time
        // left, and then stops, so at most one online timer is added per call. The -3 branch of
        // GetOnLineAward deletes existing timers before calling it.
        if (aOnLineRewards == null) return;

        for (int i = 0; i < aOnLineRewards.Length; i++)
        {
            if (aOnLineRewards[i].iFlag == 2 && aOnLineRewards[i].iOnLineLeftTime > 0)
            {
                aOnLineRewards[i].leftTimeEvent = new RewardOnLineTimeEvent(aOnLineRewards[i].iOnLineLeftTime);
                aOnLineRewards[i].leftTimeEvent.SetRewardData(aOnLineRewards[i].iOnLineRound);
                Control.eventTimerManager.Add(aOnLineRewards[i].leftTimeEvent);

                Debuger.Log("设置在线奖励，第【" + aOnLineRewards[i].iOnLineRound + "】轮开始倒计时.." + "【" + aOnLineRewards[i].iOnLineLeftTime + "】秒");

                break;
            }
        }
    }

    //领取在线时间奖励
    public void GetOnLineAward(bool isReq, int iRound, Message reMsg)
    {
        if (isReq)//请求领取奖励
        {
            Message sendMsg = new Message(MessageID.onlineTimeRewardReq);
            // The round number goes out as one byte.
            sendMsg.PutByte((byte)iRound);
            sendMsg.Send();

            Debuger.Log(this + ":GetOnLineAward:请求领取在线奖励,第【" + iRound + "】轮...");

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + MessageID.onlineTimeRewardReq);
        }
        else//收到领取奖励消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                short result = reMsg.GetShort();

                Debuger.Log(this + ":GetOnLineAward:【【【【" + result + "】】】");

                // Every reply carries the round and a refreshed online total before the
                // result-specific part, so iPlayerOnlineTime is updated even when the claim fails.
                int iRoundID = reMsg.GetByte();
                iPlayerOnlineTime = reMsg.GetInt();

                int iLeftTime = iPlayerOnlineTime;

                switch ((int)result)
                {
                    case 0://领取成功
                        //播放获得声音
                        Control.audioManager.PlaySound("yx_ui_jianglilq");

                        short iCount = reMsg.GetShort();

                        for (int i = 0; i < iCount; i++)
                        {
                            byte bCostType = reMsg.GetByte();
                            int iCostNum = reMsg.GetInt();

                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bCostType, iCostNum, 3);
                        }

                        // If no rounds are loaded, the method returns right after crediting, which
                        // skips both the badge refresh and the tip.
                        if (aOnLineRewards == null) return;

                        for (int i = 0; i < aOnLineRewards.Length; i++)
                        {
                            // Rounds are matched by their round number, not by array index.
                            if (aOnLineRewards[i].iOnLineRound == iRoundID)
                            {
                                aOnLineRewards[i].iFlag = 0;

                                break;
                            }
                        }

                        CheckAllRewardState();
                        break;
                    case -1://操作失败
                        strInfo = "领取在线奖励，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "领取在线奖励，服务器出错！（错误码：-2）";
                        break;
                    case -3://不可领取：时间未到
                        strInfo = "本轮领取时间未到！";

                        if (aOnLineRewards == null) return;

                        // On -3 every round timer is deleted and the rounds are re-walked against
                        // the fresh total, then the first pending round gets a new timer. Unlike
                        // ReadOnlineMsg, a claimed round that the budget cannot cover becomes
                        // pending, and the budget is not zeroed after a shortfall. Example: online
                        // 500 and three rounds of 300 with the first claimed. The first stays 0,
                        // leaving 200, and the second and third both become 2 with 100 left.
                        for (int i = 0; i < aOnLineRewards.Length; i++)
                        {
                            if (aOnLineRewards[i].leftTimeEvent != null)
                            {
                                Control.eventTimerManager.Del(aOnLineRewards[i].leftTimeEvent);
                                aOnLineRewards[i].leftTimeEvent = null;
                            }
                            aOnLineRewards[i].iOnLineLeftTime = aOnLineRewards[i].iOnLineTotalTime;

                            if (iLeftTime - aOnLineRewards[i].iOnLineTotalTime >= 0)
                            {
                                if (aOnLineRewards[i].iFlag != 0)
                                {
                                    aOnLineRewards[i].iFlag = 1;
                                }
                                aOnLineRewards[i].iOnLineLeftTime = 0;

                                iLeftTime -= aOnLineRewards[i].iOnLineTotalTime;
                            }
                            else
                            {
                                aOnLineRewards[i].iFlag = 2;
                                aOnLineRewards[i].iOnLineLeftTime = aOnLineRewards[i].iOnLineTotalTime - iLeftTime;
                            }
                        }
                        SetCurRoundTiming();
                        break;
                    case -4://不可领取：已领取
                        strInfo = "本轮奖励已领取！";

                        if (aOnLineRewards == null) return;

                        for (int i = 0; i < aOnLineRewards.Length; i++)
                        {
                            // An already-claimed reply sets the matching round to 0 locally but
                            // does not refresh the badge.
                            if (aOnLineRewards[i].iOnLineRound == iRoundID)
                            {
                                aOnLineRewards[i].iFlag = 0;
                                break;
                            }
                        }
                        break;
                    case -5://背包满
                        strInfo = "背包空间不足！";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //领取离线错过活动的补偿奖励
    public void GetOffLineReward(bool isReq, int iActivity, Message reMsg)
    {
        if (isReq)//请求领取奖励
        {
            Message sendMsg = new Message(MessageID.onlineTimeActivityRewardReq);
            // The activity is identified by its int id.
            sendMsg.PutInt(iActivity);
            sendMsg.Send();

            Debuger.Log(this + ":GetOffLineReward:请求领取离线补偿，活动ID【" + iActivity + "】...");

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + MessageID.onlineTimeActivityRewardReq);
        }
        else//收到领取奖励消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                short result = reMsg.GetShort();

                Debuger.Log(this + ":GetOffLineReward:【" + result + "】");

                // The activity id and the refreshed online total come before the result-specific
                // data in every reply.
                int iActivityID = reMsg.GetInt();
                iPlayerOnlineTime = reMsg.GetInt();

                switch ((int)result)
                {
                    case 0://领取成功
                        //播放获得声音
                        Control.audioManager.PlaySound("yx_ui_jianglilq");

                        short iCount = reMsg.GetShort();

                        for (int i = 0; i < iCount; i++)
                        {
                            byte bCostType = reMsg.GetByte();
                            int iCostNum = reMsg.GetInt();

                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bCostType, iCostNum, 3);
                        }

                        if (aOffLineRewards == null) return;

                        for (int i = 0; i < aOffLineRewards.Length; i++)
                        {
                            if (aOffLineRewards[i].iActivityId == iActivityID)
                            {
                                aOffLineRewards[i].iFlag = 0;

                                Debuger.Log("活动【" + iActivityID + "】补偿奖励，领取成功，设置成已领取...");

                                break;
                            }
                        }

                        CheckAllRewardState();
                        break;
                    case -1://操作失败
                        strInfo = "领取离线错过活动补偿，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "领取离线错过活动补偿，服务器出错！（错误码：-2）";
                        break;
                    case -3://不可领取：时间未到
                        strInfo = "该补偿领取时间未到！";

                        if (aOffLineRewards == null) return;

                        for (int i = 0; i < aOffLineRewards.Length; i++)
                        {
                            // On -3 only the matching activity is re-evaluated, and its old timer
                            // is removed. If the fresh total now meets its requirement it becomes
                            // claimable (1), with no badge refresh here; otherwise a new timer
                            // counts down the remaining seconds.
                            if (aOffLineRewards[i].iActivityId != iActivityID) continue;

                            if (aOffLineRewards[i].leftTimeEvent != null)
                            {
                                Control.eventTimerManager.Del(aOffLineRewards[i].leftTimeEvent);
                                aOffLineRewards[i].leftTimeEvent = null;
                            }

                            if (iPlayerOnlineTime >= aOffLineRewards[i].iNeedOnlineTime)
                            {
                                aOffLineRewards[i].iFlag = 1;
                            }
                            else
                            {
                                aOffLineRewards[i].iFlag = 2;

                                int iSec = aOffLineRewards[i].iNeedOnlineTime - iPlayerOnlineTime;

                                aOffLineRewards[i].leftTimeEvent = new RewardOffLineTimeEvent(iSec);
                                aOffLineRewards[i].leftTimeEvent.SetRewardData(aOffLineRewards[i].iActivityId);
                                Control.eventTimerManager.Add(aOffLineRewards[i].leftTimeEvent);
                            }
                        }
                        break;
                    case -4://背包满
                        strInfo = "背包空间不足！";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //发送兑换码,获取道具奖励
    public void SendCDKeyGetRewards(bool isReq, string strCDKey, Message reMsg = null)
    {
        if (isReq)//发送兑换信息
        {
            Message sendMsg = new Message(MessageID.cdkeyGiftReq);
            // The key string is sent without any local check of its format.
            sendMsg.PutString(strCDKey);
            sendMsg.Send();

            Debuger.Log(this + ":SendCDKeyGetRewards:发送CDKEY...");

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + MessageID.cdkeyGiftReq);
        }
        else//收到兑换消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                short result = reMsg.GetShort();

                Debuger.Log("SendCDKeyGetRewards...result:" + result);

                switch ((int)result)
                {
                    case 0://兑换成功
                        //播放获得声音
                        Control.audioManager.PlaySound("yx_ui_jianglilq");
                        short iCount = reMsg.GetShort();
                        for (int i = 0; i < iCount; i++)
                        {
                            byte bCostType = reMsg.GetByte();
                            int iCostNum = reMsg.GetInt();

                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bCostType, iCostNum, 3);
                        }

                        // After a successful redemption the CD-key tab's input is reset if the
                        // reward window is open. The cast assumes that FindGUI returns a
                        // RewardMainGUI for that window id.
                        RewardMainGUI curGUI = (RewardMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_RewardMainGUI);
                        if (curGUI != null && curGUI.rewardCDKEYGUI != null)
                        {
                            curGUI.rewardCDKEYGUI.ResetInput();
                        }
                        break;
                    case -1://操作失败
                        strInfo = "发送CD-KEY，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "发送CD-KEY，服务器错误！（错误码：-2）";
                        break;
                    case -3://无效的CD-Key
                        strInfo = "无效的CD-KEY！";
                        break;
                    case -4://渠道错误
                        strInfo = "此渠道不可使用该CD-KEY！";
                        break;
                    case -5://服务器错误
                        strInfo = "该CD-KEY无法在本服务器使用！";
                        break;
                    case -6://未到时间不能领
                        strInfo = "该CD-KEY未到使用时间！";
                        break;
                    case -7://已过期
                        strInfo = "该CD-KEY已过期！";
                        break;
                    case -8://角色已领过
                        strInfo = "你已使用过该CD-KEY！";
                        break;
                    case -9://该CD-Key已被角色领了
                        strInfo = "该CD-KEY已被使用！";
                        break;
                    case -10://该CD-Key已被领完
                        strInfo = "该批次CD-KEY的使用次数已用完！";
                        break;
                    case -11://背包已满
                        strInfo = "背包空间不足，请先清理背包！";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //获取奖励展示信息
    public void GetRewardsShowInfo(bool isReq, int iRewardShowType, int iRewardId, Message reMsg = null)
    {
        if (isReq)
        {
            // The request carries the show type and the reward id as two ints. The reply echoes
            // both, so it can be routed without remembering the request.
            Message sendMsg = new Message(MessageID.showRewardReq);
            sendMsg.PutInt(iRewardShowType);
            sendMsg.PutInt(iRewardId);
            sendMsg.Send();
        }
        else
        {
            if (reMsg != null)
            {
                string strInfo = null;

                short result = reMsg.GetShort();

                Debuger.Log("获取奖励展示信息...result:" + result);

                switch ((int)result)
                {
                    case 0://获取成功
                        int iShowType = reMsg.GetInt();
                        int rewardID = reMsg.GetInt();
                        int iRewardNum = reMsg.GetShort();

                        if (iRewardNum > 0)
                        {
                            Reward[] rs = new Reward[iRewardNum];

                            for (int i = 0; i < iRewardNum; i++)
                            {
                                rs[i] = new Reward();

                                rs[i].iType = reMsg.GetByte();
                                rs[i].id = reMsg.GetInt();
                                rs[i].iNum = reMsg.GetInt();
                                rs[i].strName = reMsg.GetString();
                                rs[i].strIcon = reMsg.GetString();
                                // Icons are loaded while parsing here, whereas the other reward
                                // readers keep only the icon name.
                                rs[i].texIcon = Resource.GetIcon(rs[i].strIcon, IconType.commonIcon, 1, false);
                                rs[i].iQuality = reMsg.GetByte();
                                rs[i].iPlayerLevel = reMsg.GetShort();
                                rs[i].strDes = reMsg.GetString();
                            }

                            // Resource rewards (ziyuanjiangli) are previewed through the package
                            // manager using only their first reward. Every other type goes to
                            // SetCurShowRewards. A count of 0 does neither.
                            if (iShowType == (int)EnumRewardShow.ziyuanjiangli)
                            {
                                if (rs.Length > 0)
                                {
                                    Control.packageManager.ViewReward(rs[0]);
                                }
                            }
                            else
                            {
                                SetCurShowRewards((EnumRewardShow)iShowType, rewardID, rs);
                            }
                        }
                        break;
                    case -1://获取奖励信息操作失败
                        strInfo = "获取奖励信息，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "获取奖励信息，服务器错误！（错误码：-2）";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //设置当前展示
    private void SetCurShowRewards(EnumRewardShow showType, int rewardID, Reward[] aRewards)
    {
        // All seven listed show types go to the play entrance window, and only while it is open.
        // Any other value, including unknown ones, is ignored.
        switch (showType)
        {
            //组队副本：继续
            case EnumRewardShow.zuduifuben:
            case EnumRewardShow.yongzheshilian:
            case EnumRewardShow.jiqingtafang:
            case EnumRewardShow.baguazhenfa:
            case EnumRewardShow.quanminleitai:
            case EnumRewardShow.zhanduijingji:
            case EnumRewardShow.wuziyayun:

                PlayEntranceGUI curG1 = (PlayEntranceGUI)Control.guiManager.FindGUI(GUIDef.GUI_PlayEntranceGUI);
                if (curG1 != null)
                {
                    curG1.SetRewards(showType, rewardID, aRewards);
                }
                break;
            default:
                break;
        }
    }

    //初始化更新公告数据
    public void InitPostData(bool isReq, Message reMsg)
    {
        if (isReq)//请求更新公告数据
        {
            // The message id here is a literal number rather than a MessageID constant, and the
            // pending mark uses the same number.
            Message sendMsg = new Message(605);
            sendMsg.Send();

            Debuger.Log(this + ":InitPostData:初始化更新公告数据...：");

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + 605);
        }
        else//收到更新公告数据消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                short result = reMsg.GetShort();

                Debuger.Log("InitPostData...result:" + result);

                switch ((int)result)
                {
                    case 0://获取成功
                        // The notice sequence number is stored for ChcekVersionLog. The contents
                        // come as one string split on '|' into entries, so "A|B" gives two. An
                        // empty string leaves any earlier list in place.
                        iPostXuHao = reMsg.GetInt();

                        string strContents = reMsg.GetString();
                        if (strContents.Length > 0)
                        {
                            listPostContents = new List<string>();

                            string[] aContents = strContents.Split('|');
                            for (int i = 0; i < aContents.Length; i++)
                            {
                                listPostContents.Add(aContents[i]);
                            }
                        }
                        break;
                    case -1://操作失败
                        strInfo = "获取更新公告数据，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "获取更新公告数据，服务器错误！（错误码：-2）";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //检查是否弹出版本更新公告
    public void ChcekVersionLog()
    {
        Debuger.LogError("NOTE：弹出版本更新公告时，还未判断是否处于新手引导阶段-----");

        // The notice opens only when its sequence number differs from the one saved in Config, no
        // guide is running, the player is above the helper auto-open level and there is content.
        // The number is saved after opening, so the same notice does not open again until the
        // server sends a different number.
        if (Config.GetPostVersion() != iPostXuHao
            && !Control.myGuideManager.IsGuiding
            && PlayerManager.player.iLevel > NoviceGuideManager.iAutoOpenHelperGUILevel
            && listPostContents != null && listPostContents.Count > 0)
        {
            HelperMainGUI helperGUI = new HelperMainGUI(0);
            Control.guiManager.OpenGUI(helperGUI);

            Config.SavePostVersion(iPostXuHao);
        }
    }

    //初始化邀请奖励数据
    public void InitInviteReward(bool isReq, Message reMsg)
    {
        if (isReq)//请求初始化邀请奖励数据
        {
            Message sendMsg = new Message(4300);
            sendMsg.Send();

            Debuger.Log(this + ":InitInviteReward:初始化邀请奖励数据...：");

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + 4300);
        }
        else//收到初始化邀请奖励数据消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                short result = reMsg.GetShort();

                Debuger.Log("InitInviteReward...result:" + result);

                switch ((int)result)
                {
                    case 0://初始化成功
                        // The player's own code, the invite text and the level cap come first. The
                        // text's $Player, $Server and $Code markers are then replaced, and $Server
                        // stays as it is when no current login server is known.
                        strMyInviteCode = reMsg.GetString();
                        strInviteAD = reMsg.GetString();
                        iLimitInviteLevel = reMsg.GetShort();

                        //替换邀请语中的占位内容
                        strInviteAD = strInviteAD.Replace("$Player", PlayerManager.player.strName);
                        if (MessageHandler.serverList.GetCurLoginSever() != null)
                        {
                            strInviteAD = strInviteAD.Replace("$Server", MessageHandler.serverList.GetCurLoginSever().name);
                        }
                        strInviteAD = strInviteAD.Replace("$Code", strMyInviteCode);

                        //邀请好友奖励
                        int iInviteNum = reMsg.GetShort();
                        // The tier array is replaced only when the count is positive. A tier with
                        // no rewards is skipped by the continue and keeps a null reward array.
                        if (iInviteNum > 0)
                        {
                            aInviteReward = new InviteRewards[iInviteNum];

                            for (int i = 0; i < iInviteNum; i++)
                            {
                                aInviteReward[i] = new InviteRewards();

                                aInviteReward[i].iBianHao = reMsg.GetInt();
                                aInviteReward[i].strTitle = reMsg.GetString();
                                aInviteReward[i].iFlag = reMsg.GetByte();
                                aInviteReward[i].iCurComplete = reMsg.GetInt();
                                aInviteReward[i].iNeedComplete = reMsg.GetInt();

                                int iRewardNum = reMsg.GetShort();
                                if (iRewardNum <= 0)
                                {
                                    continue;
                                }

                                aInviteReward[i].aRewards = new Reward[iRewardNum];

                                for (int j = 0; j < iRewardNum; j++)
                                {
                                    aInviteReward[i].aRewards[j] = new Reward();

                                    aInviteReward[i].aRewards[j].iType = reMsg.GetByte();
                                    aInviteReward[i].aRewards[j].id = reMsg.GetInt();
                                    aInviteReward[i].aRewards[j].iNum = reMsg.GetInt();
                                    aInviteReward[i].aRewards[j].strName = reMsg.GetString();
                                    aInviteReward[i].aRewards[j].strIcon = reMsg.GetString();
                                    aInviteReward[i].aRewards[j].iQuality = reMsg.GetByte();
                                    aInviteReward[i].aRewards[j].iPlayerLevel = reMsg.GetShort();
                                    aInviteReward[i].aRewards[j].strDes = reMsg.GetString();
                                }
                            }
                        }

                        //已邀请的好友
                        int iFriendNum = reMsg.GetShort();
                        // The friend list is always rebuilt, so a count of 0 leaves an empty list
                        // rather than null.
                        listInviteFriends = new List<InviteFriends>();
                        for (int i = 0; i < iFriendNum; i++)
                        {
                            InviteFriends curFriend = new InviteFriends();

                            curFriend.iPlayerId = reMsg.GetInt();
                            curFriend.strName = reMsg.GetString();
                            curFriend.iPropfession = reMsg.GetByte();
                            curFriend.iLevel = reMsg.GetShort();

                            listInviteFriends.Add(curFriend);
                        }

                        //输入邀请码奖励
                        byte bInputFlag = reMsg.GetByte();
                        // The input-code flag byte has already been read even when no rewards
                        // follow. InputCodeReward is replaced only for a positive reward count, so
                        // otherwise the earlier object and its flag remain.
                        int iInputRewardNum = reMsg.GetShort();
                        if (iInputRewardNum > 0)
                        {
                            InputCodeReward = new InviteRewards();
                            InputCodeReward.iFlag = bInputFlag;
                            InputCodeReward.aRewards = new Reward[iInputRewardNum];

                            for (int j = 0; j < iInputRewardNum; j++)
                            {
                                InputCodeReward.aRewards[j] = new Reward();

                                InputCodeReward.aRewards[j].iType = reMsg.GetByte();
                                InputCodeReward.aRewards[j].id = reMsg.GetInt();
                                InputCodeReward.aRewards[j].iNum = reMsg.GetInt();
                                InputCodeReward.aRewards[j].strName = reMsg.GetString();
                                InputCodeReward.aRewards[j].strIcon = reMsg.GetString();
                                InputCodeReward.aRewards[j].iQuality = reMsg.GetByte();
                                InputCodeReward.aRewards[j].iPlayerLevel = reMsg.GetShort();
                                InputCodeReward.aRewards[j].strDes = reMsg.GetString();
                            }
                        }

                        // If the reward window is open, its invite tab reloads from the fields
                        // just set, and then the badge is recomputed.
                        RewardMainGUI curGUI = (RewardMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_RewardMainGUI);
                        if (curGUI != null && curGUI.rewardInviteGUI != null)
                        {
                            curGUI.rewardInviteGUI.InitToShow();
                        }

                        CheckAllRewardState();
                        break;
                    case -1://操作失败
                        strInfo = "初始化邀请好友奖励数据，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "初始化邀请好友奖励数据，服务器错误！（错误码：-2）";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //领取邀请奖励
    public void GetInviteReward(bool isReq, int iBianHao, Message reMsg)
    {
        if (isReq)//请求领取邀请奖励
        {
            Message sendMsg = new Message(4301);
            // The request sends the tier's iBianHao as an int.
            sendMsg.PutInt(iBianHao);
            sendMsg.Send();

            Debuger.Log(this + ":GetInviteReward:领取邀请奖励数据...：" + iBianHao);

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + 4301);
        }
        else//收到领取邀请奖励消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                short result = reMsg.GetShort();
                // The reply echoes that iBianHao right after the result. On success the first
                // non-null tier with the same value is marked claimed.
                int iReqBianHao = reMsg.GetInt();

                Debuger.Log("GetInviteReward...result:" + result + ", iReqBianHao = " + iReqBianHao);

                switch ((int)result)
                {
                    case 0://领取成功
                        if (aInviteReward != null)
                        {
                            for (int i = 0; i < aInviteReward.Length; i++)
                            {
                                if (aInviteReward[i] != null && aInviteReward[i].iBianHao == iReqBianHao)
                                {
                                    aInviteReward[i].iFlag = 0;
                                    break;
                                }
                            }
                        }

                        short iCount = reMsg.GetShort();
                        for (int i = 0; i < iCount; i++)
                        {
                            byte bCostType = reMsg.GetByte();
                            int iCostNum = reMsg.GetInt();

                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bCostType, iCostNum, 3);
                        }

                        CheckAllRewardState();
                        break;
                    case -1://操作失败
                        strInfo = "领取邀请奖励，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "领取邀请奖励，服务器错误！（错误码：-2）";
                        break;
                    case -3://条件不足
                        strInfo = "未达到领取条件！";
                        break;
                    case -4://已领取
                        strInfo = "该奖励已领取！";
                        break;
                    case -5://背包满
                        strInfo = "背包空间不足！";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //输入邀请码
    public void InputInviteCode(bool isReq, string strCode, Message reMsg)
    {
        if (isReq)//发送邀请码
        {
            Message sendMsg = new Message(4302);
            sendMsg.PutString(strCode);
            sendMsg.Send();

            Debuger.Log(this + ":InputInviteCode:输入邀请码...：" + strCode);

            //设置为该消息已发送，等待回复
            MessageHandler.EnableSendingStatus(MessageKind.sendToClient + 4302);
        }
        else//收到输入邀请码消息回复
        {
            if (reMsg != null)
            {
                string strInfo = null;

                short result = reMsg.GetShort();

                Debuger.Log("InputInviteCode...result:" + result);

                switch ((int)result)
                {
                    case 0://输入成功
                        // Success marks the input-code reward claimed if one exists, then credits
                        // the currency list. Failures leave the state untouched.
                        if (InputCodeReward != null)
                        {
                            InputCodeReward.iFlag = 0;
                        }

                        short iCount = reMsg.GetShort();
                        for (int i = 0; i < iCount; i++)
                        {
                            byte bCostType = reMsg.GetByte();
                            int iCostNum = reMsg.GetInt();

                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bCostType, iCostNum, 3);
                        }

                        CheckAllRewardState();
                        break;
                    case -1://操作失败
                        strInfo = "输入邀请码，操作失败！（错误码：-1）";
                        break;
                    case -2://服务器错误
                        strInfo = "输入邀请码，服务器错误！（错误码：-2）";
                        break;
                    case -3://邀请码有误
                        strInfo = "邀请码有误，请重新输入！";
                        break;
                    case -4://已输入过
                        strInfo = "你已输入过一次邀请码！";
                        break;
                    case -5://超过限制等级
                        strInfo = "你已超过限制等级，无法输入他人邀请码！";
                        break;
                    case -6://同账号角色
                        strInfo = "相同账号下的角色不能互相邀请！";
                        break;
                    case -7://背包已满
                        strInfo = "背包空间不足，请先清理背包！";
                        break;
                }

                if (strInfo != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strInfo, CommonText.textColors[7]));
                }
            }
        }
    }

    //每日登录数据
    public class DailyRewards
    {
        public bool isSignInFlag;//已签到
        public int iSignInQianDaoTimes;//需要签到的次数
        public short sSignInQianDaoLevel;//需要领取等级

        /// <summary>
        /// iLoginDays keys the month and consecutive tiers, and iCreatRoleDays keys the seven-day
        /// tiers. Each reader fills only the key it uses.
        /// </summary>
        public int iLoginDays;//需要登陆的天数
        public int iCreatRoleDays;//需要创建角色的天数

        public string strSevenDayDes;//七日登录奖励描述

        public int iFlag;//0一领取 1可以领取 2不可领取

        public Reward[] aRewards;
    }

    /// <summary>
    /// One row of the make-up price table. CheckRepairSign compares iMinTime with the next make-up
    /// number, iCostType indexes the economic value tables, and iCostNum is the amount charged.
    /// </summary>
    public class BuQianCost
	{
		public int iMinTime;
		public int iCostType;
		public int iCostNum;
	}

    /// <summary>
    /// One calendar cell. iDay is 1-based and iWeek runs from 1 to 7, as computed in
    /// ReadDailyMonthMsg.
    /// </summary>
    public class LoginDay
    {
        public int iDay;
        public int iWeek;

        public bool isSpecialDay;//是否是特殊日期
        public string strSpecialDay;
        public Reward[] aRewards;

        public bool isSign;//是否已签到
        public bool isCanBuQian;//是否可补签
        public bool isAlreadyBuQian;//是否已补签
    }

    /// <summary>
    /// iOnLineLeftTime is the countdown of a pending round and 0 otherwise. leftTimeEvent is set
    /// while a timer is registered for the round, and GetOnLineAward and Reset delete it from the
    /// event timer manager.
    /// </summary>
    public class OnLineRewards
    {
        public int iOnLineRound;
        public int iOnLineTotalTime;
        public int iOnLineLeftTime;
        public RewardOnLineTimeEvent leftTimeEvent = null;
        /// <summary>
        /// Uses the same 0 claimed, 1 claimable, 2 not yet meaning as DailyRewards.iFlag.
        /// </summary>
        public int iFlag;

        public Reward[] aRewards;
    }

    /// <summary>
    /// The flag is 1 once the online total meets iNeedOnlineTime, 2 while waiting with
    /// leftTimeEvent counting down the gap, and 0 after a successful claim.
    /// </summary>
    public class OffLineRewards
    {
        public int iActivityId;
        public string strActivityName;
        public int iNeedOnlineTime;//需要的在线时长(单位：秒)
        public RewardOffLineTimeEvent leftTimeEvent = null;
        public int iFlag;

        public Reward[] aRewards;
    }

    /// <summary>
    /// Serves both the invite tiers, keyed by iBianHao, and the single input-code reward, which
    /// uses only iFlag and aRewards.
    /// </summary>
    public class InviteRewards
    {
        public int iBianHao;
        public string strTitle;
        public int iCurComplete;//当前进度
        public int iNeedComplete;//需要进度
        public int iFlag;

        public Reward[] aRewards;
    }

    public class InviteFriends
    {
        public int iPlayerId;
        public string strName;
        public int iPropfession;
        public int iLevel;
    }

    /// <summary>
    /// Values match the show-type int in GetRewardsShowInfo's reply. Values 0 to 6 go to the play
    /// entrance window, and 50 goes to a single-reward preview.
    /// </summary>
    public enum EnumRewardShow
    {
        //组队副本：继续
        zuduifuben = 0,
        yongzheshilian = 1,
        jiqingtafang = 2,
        baguazhenfa = 3,
        quanminleitai = 4,
        zhanduijingji = 5,
        wuziyayun = 6,
        ziyuanjiangli = 50,//资源奖励
    }
    /// <summary>
    /// Every field below is static, so all instances read and write the same state.
    /// </summary>
    public static DailyLoginManager.DailyRewards[] aDailyLoginRewards;//连续每日登陆奖励
    public static DailyLoginManager.DailyRewards[] aMonthLoginRewards;//月度登陆奖励
    public static DailyLoginManager.DailyRewards[] aSevenDayRewards;//七日登录

    /// <summary>
    /// Set last in InitDailyLoginData's success branch, and IsNeedShowCDKeyReward reads it.
    /// </summary>
    public static string strCDKeyDes;//是否显示CD-KEY奖励描述:空不显示

    public static int iCurMonth;//当前月份
    public static int iMonthDayCount;//当月的总天数
    public static int iCurDay;//今天是当月的几号
    public static int iFirstDayWeek;//该月第一天是周几，周一、二、三、四、五、六、日，分别为1,2,3,4,5,6,7

    public static int iTotalSignDays;//总共签到的天数
    public static int iTotalBuQian;//已花钱补签的天数
    /// <summary>
    /// Number of days made up this month: the length of the made-up list at init, plus one for each
    /// successful make-up. CheckRepairSign prices the next make-up from it.
    /// </summary>
    public static int iAlreadyBuQian;
	public static List<BuQianCost> listBuQianCost;
    public static LoginDay[] aLoginDays;//每一天的状态

    public static int iPlayerOnlineTime;//玩家在线总时间
    public static OnLineRewards[] aOnLineRewards;//在线奖励
    public static OffLineRewards[] aOffLineRewards;//离线错过活动领取的补偿

    /// <summary>
    /// These four are counts rather than flags. Each holds the number of claimable rewards in its
    /// category as of the last CheckAllRewardState call.
    /// </summary>
    public static int isDailySignCanGetReward;//每日奖励（每日签到）是否有待领取奖励
    public static int isOnLineCanGetReward;//累积登陆奖励（在线时长奖励）是否有待领取的奖励
    public static int isSevenDayCanGetReward;//七天奖励
    public static int isInviteCanGetReward;//邀请奖励

    public static List<string> listPostContents;//更新公告内容
    public static int iPostXuHao;//公告序号

    public static string strMyInviteCode;//我的邀请码
    public static string strInviteAD;//游戏中为好友写的邀请语

    public static int iLimitInviteLevel;//限制的等级
    public static List<InviteFriends> listInviteFriends;//已输入的邀请人列表

    public static InviteRewards[] aInviteReward;//邀请好友奖励集合
    public static InviteRewards InputCodeReward;//输入好友邀请码奖励

    /// <summary>
    /// Clears the calendar, the login tiers, the online rounds and the invite data. Online timers
    /// are deleted from the event timer manager before their array is dropped. Offline
    /// compensation, the price table, the CD-key text, the notice data and the badge counters are
    /// left as they are.
    /// </summary>
    public void Reset()
    {
        aDailyLoginRewards = null;
        aMonthLoginRewards = null;
        aSevenDayRewards = null;

        iCurMonth = 0;
        iMonthDayCount = 0;
        iCurDay = 0;
        iFirstDayWeek = 0;
        iTotalSignDays = 0;
        aLoginDays = null;

        if (aOnLineRewards != null)
        {
            for (int i = 0; i < aOnLineRewards.Length; i++)
            {
                if (aOnLineRewards[i] != null && aOnLineRewards[i].leftTimeEvent != null)
                {
                    Control.eventTimerManager.Del(aOnLineRewards[i].leftTimeEvent);
                    aOnLineRewards[i].leftTimeEvent = null;
                }
            }

            aOnLineRewards = null;
        }

        strMyInviteCode = null;
        strInviteAD = null;

        iLimitInviteLevel = 0;
        if (listInviteFriends != null)
        {
            listInviteFriends.Clear();
            listInviteFriends = null;
        }

        aInviteReward = null;
        InputCodeReward = null;
    }
}
