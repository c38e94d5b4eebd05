/*
 * Holds client state for recharge and spending activities: the menu buttons, the currently loaded
 * activity with its packs and suits, and spending and recharge ranking lists. Each protocol method
 * sends a request when isReq is true and parses the server reply from msg otherwise. Notify builds
 * the button list and counts that Init falls back on when it is given a negative type. Init's
 * reply fills acts, allPacks and allSuits, and GetAwards later looks these up to grant rewards and
 * lower claim counters. Replies also drive the UI: they open the activity or first-charge window,
 * show tips and update the notify badges on the fight GUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RechargeAwardsManager
{
    /// <summary>
    /// Button names in act_sequ order; Notify rebuilds this array whenever its reply lists at least
    /// one button.
    /// </summary>
    public string[] strTitles;

    /// <summary>
    /// actBtnList and actBtnDic share the same ActBtn objects; the dictionary is keyed by act_type
    /// and the list is sorted by act_sequ.
    /// </summary>
    public List<ActBtn> actBtnList = new List<ActBtn>(); // 功能按钮列表
    public Dictionary<int, ActBtn> actBtnDic = new Dictionary<int, ActBtn>(); // 功能按钮

    /// <summary>
    /// acts is keyed by activity type and acts_2 by activity id; both hold the same Activity
    /// objects and Init fills them together.
    /// </summary>
    public Dictionary<int, Activity> acts = new Dictionary<int, Activity>();
    public Dictionary<int, Activity> acts_2 = new Dictionary<int, Activity>();
    /// <summary>
    /// Keyed by pack id; when a reply repeats a pack id, only the first pack object is kept here.
    /// </summary>
    public Dictionary<int, Pack> allPacks = new Dictionary<int, Pack>();
    /// <summary>
    /// Suit keys are the pack id and suit id joined as text with '_', for example pack 12 and
    /// suit 3 give "12_3".
    /// </summary>
    public Dictionary<string, Suit> allSuits = new Dictionary<string, Suit>();

    /// <summary>
    /// Ranking replies of type 8 fill the xiaofei fields and replies of type 10 fill the chongzhi
    /// fields; both positions stay -1 until a reply sets them.
    /// </summary>
    public List<ConsumeRanking> xiaofei_ranking = new List<ConsumeRanking>();
    public List<ConsumeRanking> chongzhi_ranking = new List<ConsumeRanking>();
	public int xiaofei_ingots ;
	public int chongzhi_ingots;
	public int xiaofei_position = -1;
	public int chongzhi_position = -1;
	
	/// <summary>
	/// Set from a Consume reply exactly as received.
	/// </summary>
	public int xiaofeiyouli_ingots;
	public int xiaofeiyouli_next_award;

    /// <summary>
    /// Remembers the flag of the last Init request, so the later reply knows whether to open the
    /// first-charge window instead of the activity window.
    /// </summary>
    int tempFlag;

    public RechargeAwardsManager()
    {
    }

    /// <summary>
    /// 重设
    /// </summary>
    public void Reset()
    {
        // Frees the child view of an open activity window first, then empties the activity, pack
        // and suit caches. The button list and the rankings are left untouched.
        IGUI payActivityMainGUI = Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
        if (payActivityMainGUI != null)
        {
            (payActivityMainGUI as PayActivityMainGUI).FreeSonGUI();
        }
        acts.Clear();
        acts_2.Clear();
        allPacks.Clear();
        allSuits.Clear();
    }

    public void ResetNotify()
    {
    }

    /// <summary>
    /// 重设功能按钮
    /// </summary>
    public void ResetActBtns()
    {
        // Both button collections are cleared together, keeping the list and the dictionary in
        // step.
        actBtnList.Clear();
        actBtnDic.Clear();
    }
	
	public void ResetRanking()
	{
		xiaofei_ranking.Clear();
        chongzhi_ranking.Clear();
	}

    public void Init(bool isReq, int act_type, int flag = 0, Message msg = null)
    {
        if (isReq)
        {
            int _act_type = act_type;

            tempFlag = flag;

            // Flag 1 forces type 1 whatever act_type was passed.
            if (flag == 1) // 自动弹出的首充活动
            {
                _act_type = 1;
            }
            else
            {
                // A negative act_type falls back to the first button. With act_type -1 and a first
                // button of type 12, the window opens directly and no request is sent; with a
                // first button of type 3, a request for type 3 goes out. With no buttons at all,
                // only a tip is shown.
                if (act_type < 0) // 活动类型有误
                {
                    if (actBtnList.Count > 0)
                    {
                        _act_type = actBtnList[0].act_type;

                        if (_act_type == 9 ||
                            _act_type == 11 ||
                            _act_type == 12 ||
                            _act_type == 13 ||
                            _act_type == 14 ||
                            _act_type == 15 ||
                            _act_type == 16 ||
                              _act_type == 17 ||
                            _act_type >= 50)
                        {
                            OpenPayActivityMainGUI(_act_type);
                            return;
                        }
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(1, "暂时没有相关活动。", Color.red));
                        return;
                    }
                }
            }

            // The request carries only the chosen type, sent as a single byte.
            Message message = new Message(4900);
            message.PutByte((byte)_act_type);
            message.Send();
            message = null;

            MessageHandler.EnableSendingStatus(14900);
        }
        else
        {
            // Reset runs before the status is read, so even a failure reply clears the cached
            // activity, packs and suits.
            Reset();

            short status = msg.GetShort();
            if (status == 0)
            {
                Activity act = new Activity();
                act.id = msg.GetInt();
                act.name = msg.GetString();
                act.type = msg.GetByte();
                act.des = msg.GetString();
                act.start_time = msg.GetString();
                act.end_time = msg.GetString();
                
                // Pack layout: id, name, picture, description, start and end time, remaining claim
                // count and a value string, repeated for each pack.
                int length = msg.GetShort();
                if (length > 0)
                {
                    Pack[] packs = new Pack[length];
                    for (int i = 0; i < packs.Length; i++)
                    {
                        Pack pack = new Pack();
                        pack.id = msg.GetInt();
                        pack.name = msg.GetString();
                        pack.pic = msg.GetString();
                        pack.des = msg.GetString();
                        pack.start_time = msg.GetString();
                        pack.end_time = msg.GetString();
                        pack.times = msg.GetInt();
                        pack.pack_value = msg.GetString();
                        // Each pack copies the activity's type, so GetAwards can find the button
                        // whose counter it must lower.
                        pack.act_type = act.type;
                        packs[i] = pack;

                        // If a pack id repeats within the reply, the array holds the new object
                        // but the dictionary keeps the first one.
                        if (!allPacks.ContainsKey(pack.id))
                            allPacks.Add(pack.id, pack);
                    }

                    act.packs = packs;
                }
                else
                {
                    act.packs = null;
                }

                if (!acts.ContainsKey(act.type))
                {
                    acts.Add(act.type, act);
                    acts_2.Add(act.id, act);
                }

                // Each suit names its pack and its own id, then lists item rewards (pas) and
                // currency rewards (prizes).
                int suitCount = msg.GetShort();
                for (int i = 0; i < suitCount; i++)
                {
                    Suit suit = new Suit();
                    suit.pack_id = msg.GetInt();
                    suit.id = msg.GetInt();

                    int l = msg.GetShort();
                    Reward[] pas = null;
                    if (l > 0)
                    {
                        pas = new Reward[l];
                        for (int j = 0; j < l; j++)
                        {
                            Reward newItem = new Reward();
                            // Item rewards are tagged iType 2 and carry an icon loaded at 60 by
                            // 60; the currency prizes below are tagged 1.
                            newItem.iType = 2;
                            newItem.id = msg.GetInt();
                            newItem.strModel = msg.GetString();
                            newItem.iNum = msg.GetShort();
                            newItem.strIcon = msg.GetString();
                            newItem.iQuality = msg.GetByte();
                            newItem.strName = msg.GetString();
                            newItem.texIcon = Resource.GetIcon(newItem.strIcon, 60, 60);
                            pas[j] = newItem;
                        }
                    }
                    int prizeCount = msg.GetShort();
                    Reward[] prizes = null;
                    if (prizeCount > 0)
                    {
                        prizes = new Reward[prizeCount];
                        for (int j = 0; j < prizeCount; j++)
                        {
                            Reward newItem = new Reward();
                            newItem.iType = 1;
                            // A prize's id is a byte that GetAwards casts to the economic-value
                            // type and GetRewardStr uses as an index into the value names.
                            newItem.id = msg.GetByte();
                            newItem.iNum = msg.GetInt();
                            prizes[j] = newItem;
                        }
                    }
                    suit.pas = pas;
                    suit.prizes = prizes;

                    Pack pk;
                    // Suits whose pack did not appear in this reply are neither attached nor
                    // indexed. A repeated pack and suit pair would make Dictionary.Add throw.
                    if (allPacks.TryGetValue(suit.pack_id, out pk))
                    {
                        pk.suits.Add(suit);
                        allSuits.Add(suit.pack_id.ToString() + "_" + suit.id.ToString(), suit);
                    }

                }

                act.continue_days = msg.GetInt();

                string _image1 = msg.GetString();
                string _image2 = msg.GetString();

                // Each image field may hold two names separated by '|': "a|b" gives image_1 "a"
                // and image_1_2 "b", while a plain "a" puts "a" in both fields.
                act.image_1 = _image1.Split('|')[0];
                act.image_1_2 = _image1.Contains("|") ? _image1.Split('|')[1] : _image1;
                act.image_2 = _image2.Split('|')[0];
                act.image_2_2 = _image2.Contains("|") ? _image2.Split('|')[1] : _image2;

                // A window is opened only while the player is in a scene; otherwise the data is
                // just cached.
                if (PlayerManager.isInScene)
                {
                    // A first-charge request opens its own window. Any other request reuses an
                    // open activity window and switches its child view to this type, or creates a
                    // new window.
                    if (tempFlag == 1)
                    {
                        Control.guiManager.OpenGUI(new FirstChargeGUI());
                    }
                    else
                    {
                        IGUI payActivityMainGUI = Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
                        if (payActivityMainGUI != null)
                        {
                            (payActivityMainGUI as PayActivityMainGUI).OpenSonGUI(act.type);
                        }
                        else
                        {
                            OpenPayActivityMainGUI(act.type);
                        }
                    }
                }
            }
            else if (status == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1, "请求失败。", Color.red));
            }
            else if (status == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1, "服务器错误。", Color.red));
            }
            else if (status == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1, "活动已过期。", Color.red));
            }
        }
    }

    private void OpenPayActivityMainGUI(int index)
    {
        // The child view is chosen before the window is handed to the GUI manager.
        PayActivityMainGUI gui = new PayActivityMainGUI();
        gui.OpenSonGUI(index);
        Control.guiManager.OpenGUI(gui);
    }

    /// <summary>
    /// 领取奖励和寻宝、砸金蛋(type 8 限时抢购) 
    /// </summary>
    /// <param name="isReq"></param>
    public void GetAwards(bool isReq, int act_id, int pack_id, int set_id, Message msg = null)
    {
        if (isReq)
        {
            // The request carries the activity, pack and suit ids as three ints.
            Message message = new Message(4901);
            message.PutInt(act_id);
            message.PutInt(pack_id);
            message.PutInt(set_id);
            message.Send();
            message = null;

            MessageHandler.EnableSendingStatus(14901);
        }
        else
        {
            short result = msg.GetShort();
            if (result == 0)
            {
                // The reply echoes the ids, and these (not the method's arguments) select the
                // activity and suit. An activity id missing from acts_2 means nothing is granted
                // or shown.
                int _act_id = msg.GetInt();
                int _pack_id = msg.GetInt();
                int _suit_id = msg.GetInt();

                Activity at;
                if (acts_2.TryGetValue(_act_id, out at))
                {
                    // Type 8 lowers the button counter for the activity's own type before the suit
                    // lookup, whether or not a suit is found. Other types lower it only after a
                    // suit and pack are found, using the pack's act_type.
                    if (at.type == 8) // 限时抢购 type=8
                    {
                        ActBtn btn;
                        if (actBtnDic.TryGetValue(at.type, out btn))
                        {
                            // The counter is clamped at zero: 1 becomes 0, and 0 stays 0.
                            if (btn.times > 0)
                            {
                                btn.times--;
                            }
                            else
                            {
                                btn.times = 0;
                            }
                            Control.fightGUI.SetNotifyNum(BtnFunc.fuli, btn.act_type, btn.times);
                        }


                        Suit suit;
                        Pack pack;
                        if (allSuits.TryGetValue(_pack_id.ToString() + "_" + _suit_id.ToString(), out suit) &&
                            allPacks.TryGetValue(suit.pack_id, out pack))
                        {
                            if (suit.prizes != null)
                            {
                                for (int m = 0; m < suit.prizes.Length; m++)
                                {
                                    // Each currency prize is credited using its id as the
                                    // economic-value type; item rewards in pas are only listed in
                                    // the tip.
                                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)(suit.prizes[m].id), suit.prizes[m].iNum, 1);
                                }
                            }
                            Control.guiManager.OpenGUI(new TipsInfoGUI(3, GetRewardStr(suit.prizes, suit.pas), Color.green));

                            if (pack != null)
                            {
                                // One claim is taken off the pack's remaining times.
                                pack.times--;
                            }
                        }
                    }
                    else
                    {
                        Suit suit;
                        Pack pack;
                        if (allSuits.TryGetValue(_pack_id.ToString() + "_" + _suit_id.ToString(), out suit) &&
                            allPacks.TryGetValue(suit.pack_id, out pack))
                        {
                            if (suit.prizes != null)
                            {
                                for (int m = 0; m < suit.prizes.Length; m++)
                                {
                                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)(suit.prizes[m].id), suit.prizes[m].iNum, 1);
                                }
                            }
                            Control.guiManager.OpenGUI(new TipsInfoGUI(3, GetRewardStr(suit.prizes, suit.pas), Color.green));

                            if (pack != null)
                            {
                                pack.times--;

                                ActBtn btn;
                                if (actBtnDic.TryGetValue(pack.act_type, out btn))
                                {
                                    if (btn.times > 0)
                                    {
                                        btn.times--;
                                    }
                                    else { btn.times = 0; }

                                    // When the first-charge button (type 1) reaches zero, the
                                    // fight GUI's recharge button is hidden; Notify shows it again
                                    // when type 1 returns with a positive count.
                                    if (btn.act_type == 1 && btn.times <= 0) // 首次充值活动完成后不再显示
                                    {
                                        Control.fightGUI.isShowRechargeBtn = false;
                                    }
                                    Control.fightGUI.SetNotifyNum(BtnFunc.fuli, btn.act_type, btn.times);
                                }
                            }
                        }
                    }
                }
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1, "请求错误。", Color.red));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1, "服务器错误。", Color.red));
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1, "背包已满。", Color.red));
            }
            else if (result == -4)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1, "领取条件不满足。", Color.red));
            }
            else if (result == -5)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1, "活动已结束。", Color.red));
            }
            else if (result == -6)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1, "奖励已领取。", Color.red));
            }
        }
    }

    /// <summary>
    /// Builds one line per reward, currencies first (named through strEnumEconomicValue by id) and
    /// then items (by strName), with newlines only between lines. Two prizes and one item give
    /// three lines joined by two newlines, and a null prize array with one item gives that item's
    /// line alone.
    /// </summary>
    string GetRewardStr(Reward[] prizes, Reward[] wupins)
    {
        string str = string.Empty;
        if (prizes != null)
        {
            for (int i = 0; i < prizes.Length; ++i)
            {
                str += "获得：" + EnumManager.strEnumEconomicValue[prizes[i].id] + " x" + prizes[i].iNum;
                if (i + 1 < prizes.Length)
                {
                    str += "\n";
                }
                else
                {
                    if (wupins != null && wupins.Length > 0)
                    {
                        str += "\n";
                    }
                }
            }
        }

        if (wupins != null)
        {
            for (int i = 0; i < wupins.Length; ++i)
            {
                str += "获得：" + wupins[i].strName + " x" + wupins[i].iNum;
                if (i + 1 < wupins.Length)
                {
                    str += "\n";
                }
            }
        }

        return str;
    }

    /// <summary>
    /// 功能按钮状态协议
    /// </summary>
    /// <param name="isReq"></param>
    public void Notify(bool isReq, Message msg)
    {
        if (isReq)
        {
            // The request has no payload.
            Message message = new Message(4902);
            message.Send();
            message = null;
        }
        else
        {
            short result = msg.GetShort();
            if (result == 0)
            {
                ResetNotify();

                // Each button entry is a type byte, a name and a sequence byte.
                short count = msg.GetShort();
                for (int i = 0; i < count; ++i)
                {
                    ActBtn btn = new ActBtn();
                    btn.act_type = msg.GetByte();
                    btn.act_name = msg.GetString();
                    btn.act_sequ = msg.GetByte();
                    // Types already in the dictionary are skipped, so a type repeated in this
                    // reply or kept from an earlier one keeps its first entry and times.
                    if (!actBtnDic.ContainsKey(btn.act_type))
                    {
                        actBtnList.Add(btn);
                        actBtnDic.Add(btn.act_type, btn);
                    }
                }

                if (count > 0)
                {
                    // Sorting uses ActBtn.CompareTo, which orders by act_sequ ascending. Titles
                    // are rebuilt only when this reply listed buttons, so an empty reply keeps the
                    // previous titles.
                    actBtnList.Sort();
                    strTitles = new string[actBtnList.Count];
                    for (int i = 0; i < actBtnList.Count; ++i)
                    {
                        strTitles[i] = actBtnList[i].act_name;
                    }
                }

                // Next come (type, count) pairs read as shorts; counts for types with no button
                // are ignored.
                short timesCount = msg.GetShort();

                for (int i = 0; i < timesCount; ++i)
                {
                    int _act_type = msg.GetShort();
                    int _act_times = msg.GetShort();
                    ActBtn btn;
                    if (actBtnDic.TryGetValue(_act_type, out btn))
                    {
                        btn.times = _act_times;

                        if (_act_type == 1 && _act_times > 0) // 首次充值活动开启时,小小关才显示
                        {
                            Control.fightGUI.isShowRechargeBtn = true;
                        }
                        Control.fightGUI.SetNotifyNum(BtnFunc.fuli, btn.act_type, btn.times);
                    }
                }
                // Runs after the counts are applied, so newly seen types are flagged against the
                // full button list.
                CheckShowNewer();
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1, "请求错误。", Color.red));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1, "服务器错误。", Color.red));
            }
        }
    }
	
	/// <summary>
	///  比拼排行榜
	/// </summary>
	/// <param name="isReq"></param>
	public void Ranking(bool isReq, int act_type, Message msg)
	{
		if(isReq)
		{
			// The request carries the ranking type as one byte.
			Message message = new Message(4903);
			message.PutByte((byte)act_type);
            message.Send();
			message = null;
		}
		else
		{
			short result = msg.GetShort();
			if(result == 0)
			{
                // The type byte in the reply selects the target fields; any type other than 8 or
                // 10 leaves the rest of the payload unread.
                int _type = msg.GetByte();
                if (_type == 8)
                {
                    xiaofei_ranking.Clear();
                    // Layout: the player's own ingots, then position, then a count of num and
                    // ingots pairs. The list is cleared first so it holds exactly the latest
                    // reply.
                    xiaofei_ingots = msg.GetInt();
                    xiaofei_position = msg.GetInt();
                    short xfrbcount = msg.GetShort();

                    for (int i = 0; i < xfrbcount; ++i)
                    {
                        ConsumeRanking crank = new ConsumeRanking();
                        crank.num = msg.GetInt();
                        crank.ingots = msg.GetInt();
                        xiaofei_ranking.Add(crank);
                    }
                }
                else if (_type == 10)
                {
                    chongzhi_ranking.Clear();
                    chongzhi_ingots = msg.GetInt();
                    chongzhi_position = msg.GetInt();
                    short czrbcount = msg.GetShort();

                    for (int i = 0; i < czrbcount; ++i)
                    {
                        ConsumeRanking crank = new ConsumeRanking();
                        crank.num = msg.GetInt();
                        crank.ingots = msg.GetInt();
                        chongzhi_ranking.Add(crank);
                    }
                }
			}
			else if(result == -1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(1, "请求错误。", Color.red));
            }
			else if(result == -2)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(1, "服务器错误。", Color.red));
			}
		}
	}
	
	/// <summary>
	/// 消费游历
	/// </summary>
	/// <param name="isReq"></param>
	public void Consume(bool isReq, Message msg)
	{
		if(isReq)
		{
			// The request has no payload; the reply brings two ints, stored as they are.
			Message message = new Message(4905);
			message.Send();
			message = null;
		}
		else
		{
			short result = msg.GetShort();
			if(result == 0)
			{
				xiaofeiyouli_ingots = msg.GetInt();
				xiaofeiyouli_next_award = msg.GetInt();
			}
			else if(result == -1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(1, "请求错误。", Color.red));
			}
			else if(result == -2)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(1, "服务器错误。", Color.red));
			}
		}
	}

    /// <summary>
    /// Compares the current button types with the '|'-joined list saved in PlayerPrefs under
    /// "shownewer", sets isNeedShowNewer on types not in it, and then saves the current types. With
    /// "1|8" saved and buttons of types 1, 3 and 8, only type 3 is flagged and the three types are
    /// saved in list order. With no saved key, every button is flagged. Flags are only ever set to
    /// true here.
    /// </summary>
    public void CheckShowNewer()
    {
        if (PlayerPrefs.HasKey("shownewer"))
        {
            string shownewer = PlayerPrefs.GetString("shownewer");
            string[] shownewerItems = shownewer.Split('|');
            if (shownewerItems != null)
            {
                List<string> showItems = new List<string>(shownewerItems);
                string shownTypes = string.Empty;
                for (int i = 0; i < actBtnList.Count; i++)
                {
                    if (!showItems.Contains(actBtnList[i].act_type.ToString()))
                    {
                        actBtnList[i].isNeedShowNewer = true;
                    }
                    shownTypes += actBtnList[i].act_type.ToString();
                    if (i + 1 < actBtnList.Count)
                    {
                        shownTypes += "|";
                    }
                }
                PlayerPrefs.SetString("shownewer", shownTypes);
            }
        }
        else
        {
            string shownTypes = string.Empty;
            for (int i = 0; i < actBtnList.Count; i++)
            {
                actBtnList[i].isNeedShowNewer = true;
                shownTypes += actBtnList[i].act_type.ToString();
                if (i + 1 < actBtnList.Count)
                {
                    shownTypes += "|";
                }
            }
            PlayerPrefs.SetString("shownewer", shownTypes);
        }
    }
}


/// <summary>
/// One ranking row as Ranking reads it: num and then ingots, both ints.
/// </summary>
public class ConsumeRanking
{
    public int num;
    public int ingots;
}

/// <summary>
/// Built by Init from its reply; packs is null when the reply lists no packs.
/// </summary>
public class Activity
{
    public int id; // 活动ID
    public string name; // 活动名字
    public byte type; // 活动类型
    public string des; // 活动描述
    public string start_time; // 开启时间
    public string end_time; // 关闭时间
    public Pack[] packs; // 礼包库
    public int continue_days; // 连续充值天数

    public string image_1;
    public string image_1_2;
    public string image_2;
    public string image_2_2;
}

/// <summary>
/// Init fills suits only with the suits whose pack_id matches this pack's id.
/// </summary>
public class Pack
{
    public int id; // 礼包ID
    public int act_type;
    public string name; // 礼包名字
    public string pic; // 礼包图片
    public string des; // 礼包描述
    public string start_time; // 开启时间
    public string end_time; // 结束时间
    public int times; // 领取奖励次数
    public string pack_value; // 连续充值天数,钻石数
    public List<Suit> suits = new List<Suit>();
}

public class Suit
{
    /// <summary>
    /// Together with id, pack_id forms the allSuits key.
    /// </summary>
    public int pack_id;
    public int id;
    public Reward[] pas; // 碎片
    public Reward[] prizes; // 奖励
}

// 按钮信息结构体
public class ActBtn : IComparer<ActBtn>, IComparable<ActBtn>
{
    /// <summary>
    /// act_type is the key into actBtnDic and the badge slot on the fight GUI, act_sequ sets the
    /// display order, times is the remaining claim count, and CheckShowNewer sets isNeedShowNewer.
    /// </summary>
    public int act_type;
    public string act_name;
    public int act_sequ;
    public int times;
    public bool isNeedShowNewer;

    /// <summary>
    /// Orders by act_sequ alone; equal sequences compare as 0, and List.Sort is not stable, so
    /// their relative order after sorting is not fixed.
    /// </summary>
    public int Compare(ActBtn a1, ActBtn a2)
    {
        if (a1.act_sequ > a2.act_sequ)
            return 1;
        else if (a1.act_sequ < a2.act_sequ)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// This is the comparison that List.Sort() uses when called with no arguments in Notify.
    /// </summary>
    public int CompareTo(ActBtn a)
    {
        return Compare(this, a);
    }
}
