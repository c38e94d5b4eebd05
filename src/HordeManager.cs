/*
 * Holds the client's faction state and turns each faction-related server exchange into either an
 * outgoing request or the handling of its reply. Every Handle method takes isReq: true sends a
 * numbered Message, and false reads a reply whose first short is a result code, where 0 means
 * success and most negative codes only pop a tip window. Successful replies fill this manager's
 * own fields (hordes, vote, levelAver), or go to an open window's InitData, or patch that window's
 * data in place. Each reply is read field by field in arrival order, so reads whose values go
 * unused still keep later fields aligned. The Open methods refuse to show faction windows while
 * the player's bCamp is 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class HordeManager
{
	/// <summary>
	/// One faction entry built from the 3800 reply; buffers and managers stay null when the reply
	/// lists none of them.
	/// </summary>
	public class Horde
	{
		public int id;
		public float active;
		public float activeAward;
		public int levelAverage;
		public int transCostNum;
		/// <summary>
		/// Allocated with exactly three slots whenever at least one buffer is listed, so slots past
		/// the listed count stay null.
		/// </summary>
		public Buffer[] buffers;
		public HordeManager[] managers;

		public class Buffer
		{
			public int id;
			public string name;
			public string icon;
			public Texture2D icon_tex;
			public string des;
		}

		/// <summary>
		/// This nested record shares its name with the outer class; inside Horde, the name
		/// HordeManager means this record, so code elsewhere reaches it as Horde.HordeManager.
		/// </summary>
		public class HordeManager
		{
			public int id;
			public int zhiye;
			public int vip;
			public string zhiweiName;
			public string playerName;
		}
	}

	/// <summary>
	/// Filled only by ReadVoteData; HandleVoteInit sets it to null before any reply is read.
	/// </summary>
	public class Vote
	{
		public float leftTime;
		/// <summary>
		/// HandleVote sets this to 1 on the open vote window's copy after a successful vote.
		/// </summary>
		public byte flag;
		public string des;
		public Candidate[] candidates;

		public class Candidate
		{
			public int id;
			public int zhiye;
			public int vip;
			public string name;
			public int level;
			public int zhanli;
			public int zhanliRank;
			public float supportRate;
		}
	}

	public class HordeWelfare
	{
		public int id;
		public string name;
		public string icon_file;
		public Texture2D icon;
		public string desc;
		public string context;
		public short xuqiu_dengji;
		public short xuqiu_zhongcheng;
		public int npcID;
	}

	public class HordeTreasure
	{
		public class TreasureProp
		{
			public int id;
			public string name;
			public string icon;
			public Texture2D iconTex;
			public byte pinzhi;
			public int count;
			public byte flag;
		}
		public short leftCount;
		public int costRongyu;
		public float rate;
		public int jinbi;
		public int yinbi;
		public List<TreasureProp> props;
		public List<HordeTreasuryLog> logs;
	}

	/// <summary>
	/// One entry of the treasury log: Content builds its display text from flag and the items in
	/// baowu, and View renders that text as a system chat message.
	/// </summary>
	public class HordeTreasuryLog
	{
		public byte flag;
		public long obj_id;
		public string obj_name;
		/// <summary>
		/// Created empty so that Content can loop over it even when no items were added.
		/// </summary>
		public List<HordeTreasure.TreasureProp> baowu = new List<HordeTreasure.TreasureProp>();
		string content;
		MessageView content_view;
		/// <summary>
		/// Starts at -1, which is never a usable width because View returns null for any width of 0
		/// or less.
		/// </summary>
		float line_width = -1;

		public string Content
		{
			get
			{
				// The text is built only on the first read; after that, the stored string is
				// returned even if flag or baowu change. A flag other than 1 or 2 leaves content
				// null before the loop, and concatenating onto null yields only the item list.
				if (content == null)
				{
					switch (flag) {
						case 1:
							content = string.Format("系统:阵营宝库新增");
							break;
						case 2:
							content = string.Format("{0}幸运地抽走了",
								ChatMessage.PlayerString(obj_id, obj_name, 0, -1));
							break;
					}
					for (int i = 0; i < baowu.Count; ++i)
					{
						// Ids below 128 are treated as economic values, shown as count plus the
						// name from strEnumEconomicValue at that id, in colour; for example id 3
						// with count 50 appends "50" followed by entry 3. Higher ids are rendered
						// as props through PropString with their name and pinzhi.
						if (baowu[i].id < 128)
						{
							content += ChatMessage.ColorString(0xffff00ff,
								string.Format("{0}{1}", baowu[i].count, EnumManager.strEnumEconomicValue[baowu[i].id]));
						}
						else
						{
							content += ChatMessage.PropString(-1, baowu[i].name, baowu[i].id, baowu[i].pinzhi);
						}
						// Separators go only between items, so two items give "A,B" with no
						// trailing comma.
						if (i != baowu.Count - 1)
						{
							content += ",";
						}
					}
				}
				return content;
			}
		}

		public MessageView View(float line_width)
		{
			// A non-positive width returns null and leaves content_view as it was.
			if (line_width <= 0)
			{
				return null;
			}
			if (content_view == null || this.line_width != line_width)
			{
				// Wraps Content in a system-channel message with senderID -1 so that
				// GenerateMessageView lays it out like a system line at the requested width.
				ChatMessage message = new ChatMessage();
				message.channel = ChatMessageChannel.EMSGTYPE_SYSTEM;
				message.messageText = Content;
				message.senderID = -1;
				content_view = ChatSystemGUI.GenerateMessageView(message, line_width, false, false, false, null,
					CommonText.str20leftStyles[0]);
			}
			return content_view;
		}
	}

    public class HordeActivity
    {
        public int id;
        public string name;
        public string icon_file;
        public Texture2D icon=null;
        public short xuqiu_dengji;
        public short xuqiu_zhongcheng;
        public short openWeek;
        public string openTime;      

        public string desc;
        public string context;
    }

	/// <summary>
	/// These fields are filled by HandleInitHorde and cleared by Rest; des and isInVoteTime are not
	/// touched by Rest.
	/// </summary>
	public string des;
	public int joinDays;
	public int zhongchengLevel;
	public int leftDays;
	public Horde[] hordes;
	public Vote vote;
	/// <summary>
	/// Average level of the player's own faction, copied from the horde whose id equals bCamp; it
	/// stays 0 when no entry matches.
	/// </summary>
	public int levelAver;
	public bool isInVoteTime;

	public HordeManager()
	{
	}

	public void HandleInitHorde(bool isReq, Message reMsg = null)
	{
		// The request has no body. On a reply, the layout after the result is des, joinDays,
		// zhongchengLevel, leftDays, then a short horde count, and for each horde: id, active,
		// activeAward, levelAverage, transCostNum, the buffer list, and the manager list.
		if (isReq)
		{
			Message req = new Message(3800);
			req.Send();
			req = null;
			Debuger.Log("<color=green>获取阵营信息</color>");

			//消息重置
			MessageHandler.EnableSendingStatus(13800);
		}
		else
		{
			// Clearing happens before the null and result checks, so a missing or failed reply
			// leaves the state empty rather than holding the previous data.
			Rest();
			if (reMsg == null)
			{
				return;
			}
			int result = reMsg.GetShort();
			Debuger.Log("获取阵营信息回复 result = " + result);
			if (result == 0)
			{
				des = reMsg.GetString();
				joinDays = reMsg.GetInt();
				zhongchengLevel = reMsg.GetShort();
				leftDays = reMsg.GetInt();
				// A count of zero or less leaves hordes null, which GetHordeActiveAward treats as
				// having no award.
				int count = reMsg.GetShort();
				if (count > 0)
				{
					hordes = new Horde[count];
					for (int i = 0; i < count; ++i)
					{
						Horde horde = new Horde();

						horde.id = reMsg.GetShort();
						horde.active = reMsg.GetFloat();
						horde.activeAward = reMsg.GetFloat();
						horde.levelAverage = reMsg.GetShort();
						horde.transCostNum = reMsg.GetInt();
						Debuger.Log("<color=green>转移钻石：</color>" + horde.transCostNum);
						if (PlayerManager.player.bCamp == horde.id)
						{
							levelAver = horde.levelAverage;
						}

						int bufferCount = reMsg.GetShort();
						if (bufferCount > 0)
						{
							// All bufferCount entries are read from the message so that the
							// manager list after them lines up, but only the first three are
							// stored; with 5 buffers, entries 0 to 2 are kept and 3 and 4 are
							// dropped.
							horde.buffers = new Horde.Buffer[3];
							for (int j = 0; j < bufferCount; ++j)
							{
								Horde.Buffer buffer = new Horde.Buffer();

								buffer.id = reMsg.GetInt();
								buffer.name = reMsg.GetString();
								buffer.icon = reMsg.GetString();
								buffer.des = reMsg.GetString();
								Debuger.Log("<color=green>b.des：</color>" + buffer.des);
								if (j < horde.buffers.Length)
								{
									horde.buffers[j] = buffer;
								}
							}
						}

						int managerCount = reMsg.GetShort();
						if (managerCount > 0)
						{
							// Unlike buffers, the manager array is sized to the exact count read.
							horde.managers = new Horde.HordeManager[managerCount];
							for (int j = 0; j < managerCount; ++j)
							{
								Horde.HordeManager manager = new Horde.HordeManager();

								manager.id = reMsg.GetInt();
								manager.zhiye = reMsg.GetShort();
								manager.vip = reMsg.GetShort();
								manager.zhiweiName = reMsg.GetString();
								manager.playerName = reMsg.GetString();

								horde.managers[j] = manager;
							}
						}

						hordes[i] = horde;
					}
				}
				// The overview page is refreshed only while the main faction window and its
				// overview page both exist; otherwise the parsed data just waits in this manager.
				HordeMainGUI mainGui = (HordeMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_HordeMainGUI);
				if (mainGui != null && mainGui.hordeOverViewGUI != null)
				{
					mainGui.hordeOverViewGUI.RefreshData();
				}
			}
			else if (result == -1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "失败!(错误码：-1)", CommonText.textColors[7], false));
			}
			else if (result == -2)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "服务器错误!(错误码：-2)", CommonText.textColors[7], false));
			}
			else if (result == -3)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "尚未加入阵营！", CommonText.textColors[7], false));
			}
		}
	}

	/// <summary>
	/// Resets the horde list, day counters, levelAver and vote so that a new 3800 reply starts from
	/// a blank state.
	/// </summary>
	public void Rest()
	{
		hordes = null;
		joinDays = 0;
		zhongchengLevel = 0;
		leftDays = 0;
		levelAver = 0;
		vote = null;
	}

	/// <summary>
	/// 加入阵营. id=阵营id.
	/// </summary>
	public void HandleJoinHorde(bool isReq, short id, Message reMsg)
	{
		// Sends 3801 with the chosen faction id; the reply carries the id actually joined when it
		// succeeds.
		if (isReq)
		{
			Message req = new Message(3801);
			req.PutShort(id);
			req.Send();
			req = null;
			Debuger.Log("获取加入阵营信息");

			//消息重置
			MessageHandler.EnableSendingStatus(13801);
		}
		else
		{
			if (reMsg == null)
			{
				return;
			}
			int result = reMsg.GetShort();
			Debuger.Log("获取加入阵营信息回复 result = " + result);
			if (result == 0)
			{
				//播放语音
				Control.audioManager.PlaySound("yx_ui_shili_jiaru", 0f, 0f);
				// The joined id is stored in bCamp as a byte and also indexes strEnumCamp for the
				// success message.
				int hordeID = reMsg.GetShort();
				Debuger.Log("<color=#FF0080FF>加入的阵营ID:</color> " + hordeID);
				PlayerManager.player.bCamp = (byte)hordeID;
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("成功加入{0}!", EnumManager.strEnumCamp[hordeID]), false));
				if (PlayerManager.playerState != null)
				{
					PlayerManager.playerState.Draw.ModifyProfessionCamp(PlayerManager.player.bCamp, string.Empty);
				}
				// The chooser window is closed, then a fresh 3800 request is sent, so hordes and
				// levelAver are rebuilt for the new camp once its reply arrives.
				HordeChooseGUI choose = (HordeChooseGUI)Control.guiManager.FindGUI(GUIDef.GUI_HordeChooseGUI);
				if (choose != null)
				{
					Control.guiManager.CloseGUI(choose);
				}
				HandleInitHorde(true, null);
			}
			else if (result == -1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "加入阵营失败!(错误码：-1)", CommonText.textColors[7], false));
			}
			else if (result == -2)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "加入阵营服务器错误!(错误码：-2)", CommonText.textColors[7], false));
			}
			else if (result == -3)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "角色等级不足!", CommonText.textColors[7], false));
			}
		}
	}

	/// <summary>
	/// 转移阵营. id=阵营id.
	/// </summary>
	public void HandleTransferHorde(bool isReq, short id, Message reMsg = null)
	{
		// Sends 3802 with the target faction id.
		if (isReq)
		{
			Message req = new Message(3802);
			req.PutShort(id);
			req.Send();
			req = null;
			Debuger.Log("获取转移阵营信息");

			//消息重置
			MessageHandler.EnableSendingStatus(13802);
		}
		else
		{
			if (reMsg == null)
			{
				return;
			}
			// tip stays null on success and on any code not listed below, so those cases show no
			// popup.
			string tip = null;
			int result = reMsg.GetShort();
			Debuger.Log("获取加入阵营信息回复 result = " + result);
			switch (result)
			{
				case 0:
					Control.audioManager.PlaySound("yx_ui_shili_tuichu", 0f, 0f);
					// Success layout: target horde id (short), then diamond cost, new honour
					// value, next transfer cost and days left (ints). The local leftDays hides the
					// field of the same name, which this branch does not change.
					int hordeID = reMsg.GetShort();
					int diamondValue = reMsg.GetInt();
					int rongyuValue = reMsg.GetInt();
					int transCost = reMsg.GetInt();
					int leftDays = reMsg.GetInt();
					Debuger.Log("提升忠诚等级剩余天数: " + leftDays);
					Debuger.Log("转入的阵营: " + hordeID);
					// This runs while bCamp still holds the old faction, so it finds the player's
					// old entry in the overview window's horde list and sets that manager id to
					// -1; each loop stops at its first match.
					HordeOverViewGUI overView = (HordeOverViewGUI)Control.guiManager.FindGUI(GUIDef.GUI_HordeOverViewGUI);
					if (overView != null)
					{
						for (int i = 0; i < overView.hordes.Length; ++i)
						{
							if (overView.hordes[i].id == PlayerManager.player.bCamp)
							{
								for (int j = 0; j < overView.hordes[i].managers.Length; ++j)
								{
									if (overView.hordes[i].managers[j].id == PlayerManager.player.id)
									{
										overView.hordes[i].managers[j].id = -1;
										break;
									}
								}
								break;
							}
						}
					}
					// The diamond cost is applied as a negative change, so diamondValue 100 passes
					// -100.
					PlayerManager.player.bCamp = (byte)hordeID;
					PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -diamondValue, 1);
					HordeMainGUI mainGui = (HordeMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_HordeMainGUI);
					// The overview counters are reset for the new faction (joinDays 0,
					// zhongchengLevel 1), and iRongYu is assigned inside this block, so it is
					// updated only while that window is open.
					if (mainGui != null && mainGui.hordeOverViewGUI != null)
					{
						mainGui.hordeOverViewGUI.transCost = transCost;
						mainGui.hordeOverViewGUI.rongyuValue = rongyuValue;
						PlayerManager.player.iRongYu = rongyuValue;
						mainGui.hordeOverViewGUI.leftDays = leftDays;
						mainGui.hordeOverViewGUI.joinDays = 0;
						mainGui.hordeOverViewGUI.zhongchengLevel = 1;
					}
					if (PlayerManager.playerState != null)
					{
						PlayerManager.playerState.Draw.ModifyProfessionCamp(PlayerManager.player.bCamp, string.Empty);
					}
					break;
				case -1:
					tip = "转移阵营失败!(错误码：-1)";
					break;
				case -2:
					tip = "转移阵营服务器错误!(错误码：-2)";
					break;
				case -3:
					tip = "钻石不足!";
					break;
				case -4:
					tip = "今天已转移过阵营!";
					break;
				case -5:
					tip = "在公会中不能进行阵营转移!";
					break;
				case -6:
					tip = "投票中不能转移阵营!";
					break;
			}
			if (tip != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, tip, CommonText.textColors[7], false));
			}
		}
	}

	public void HandleVoteInit(bool isReq, Message reMsg)
	{
		// Sends 3803 with no body. Both 0 and -3 parse the same vote data and open the vote
		// window; they differ only in the isInVoteTime flag they set.
		if (isReq)
		{
			Message req = new Message(3803);
			req.Send();
			req = null;
			Debuger.Log("获取投票初始化信息");

			//消息重置
			MessageHandler.EnableSendingStatus(13803);
		}
		else
		{
			vote = null;
			if (reMsg == null)
			{
				return;
			}
			string tip = null;
			int result = reMsg.GetShort();
			Debuger.Log("获取投票初始化回复 result = " + result);
			switch (result)
			{
				case 0:
					isInVoteTime = true;
					ReadVoteData(reMsg);
					break;
				case -1:
					tip = "失败!(错误码：-1)";
					break;
				case -2:
					tip = "服务器错误!(错误码：-2)";
					break;
				case -3:
					isInVoteTime = false;
					ReadVoteData(reMsg);
					break;
			}
			if (tip != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, tip, CommonText.textColors[7], false));
				return;
			}
		}
	}

	/// <summary>
	/// Reads leftTime, flag, des and a short candidate count followed by that many candidates, then
	/// always opens HordeVoteGUI, even when the count is zero and candidates stays null.
	/// </summary>
	private void ReadVoteData(Message reMsg)
	{
		vote = new Vote();
		// Arrives as an int and is stored in a float field.
		vote.leftTime = reMsg.GetInt();
		Debuger.Log("投票剩余时间: " + vote.leftTime);
		vote.flag = reMsg.GetByte();
		vote.des = reMsg.GetString();
		Debuger.Log("投票说明: " + vote.des);

		int count = reMsg.GetShort();
		if (count > 0)
		{
			vote.candidates = new Vote.Candidate[count];
			for (int i = 0; i < count; ++i)
			{
				Vote.Candidate candidate = new Vote.Candidate();

				candidate.id = reMsg.GetInt();
				Debuger.Log("玩家id: " + candidate.id);
				candidate.zhiye = reMsg.GetShort();
				candidate.vip = reMsg.GetShort();
				candidate.name = reMsg.GetString();
				candidate.level = reMsg.GetInt();
				candidate.zhanli = reMsg.GetInt();
				candidate.zhanliRank = reMsg.GetShort();
				candidate.supportRate = reMsg.GetFloat();

				vote.candidates[i] = candidate;
			}
		}
		Control.guiManager.OpenGUI(new HordeVoteGUI());
	}

	public void HandleVote(bool isReq, int id, Message reMsg)
	{
		if (isReq)
		{
			// Sends 3804 with the chosen candidate's id.
			Message req = new Message(3804);
			req.PutInt(id);
			req.Send();
			req = null;
			Debuger.Log("获取投票信息");
		}
		else
		{
			if (reMsg == null)
			{
				return;
			}
			string tip = null;
			int result = reMsg.GetShort();
			Debuger.Log("获取投票回复 result = " + result);
			switch (result)
			{
				case 0:
					// On success, the reply names the candidate voted for, and the vote window's
					// own vote object is changed rather than this manager's vote field.
					int playerId = reMsg.GetInt();
					HordeVoteGUI voteGui = (HordeVoteGUI)Control.guiManager.FindGUI(GUIDef.GUI_HordeVoteGUI);
					if (voteGui != null)
					{
						// If that window has no vote or no candidates, the handler returns early
						// and leaves the window open.
						if (voteGui.vote == null) return;
						voteGui.vote.flag = 1;
						if (voteGui.vote.candidates == null) return;
						for (int i = 0; i < voteGui.vote.candidates.Length; ++i)
						{
							// A matching candidate gets a thank-you tip with the name before the
							// window closes; with no match, the window closes without a tip.
							if (voteGui.vote.candidates[i].id == playerId)
							{
								string playerName = voteGui.vote.candidates[i].name;
								Control.guiManager.OpenGUI(new TipsInfoGUI(2, playerName + "感谢您的投票！", false));
								Control.guiManager.CloseGUI(voteGui);
								return;
							}
						}
						Control.guiManager.CloseGUI(voteGui);
					}
					break;
				case -1:
					tip = "投票失败!(错误码：-1)";
					break;
				case -2:
					tip = "投票服务器错误!(错误码：-2)";
					break;
				case -3:
					tip = "投票已过期!";
					break;
			}
			if (tip != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, tip, CommonText.textColors[7], false));
			}
		}
	}
	
	/// <summary>
	/// 阵营福利
	/// </summary>
	public void HandleHordeWelfareInit(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			Message req = new Message(3805);
			req.Send();
			req = null;
			Debuger.Log("获取阵营福利初始化");

			//消息重置
			MessageHandler.EnableSendingStatus(13805);
		}
		else
		{
			if (reMsg == null)
			{
				return;
			}
			string tip = null;
			int result = reMsg.GetShort();
			Debuger.Log("获取阵营福利初始化回复 result = " + result);
			switch (result)
			{
				// Any result other than 0, -1 or -2 produces no tip and no further reads.
				case 0:
					HordeMainGUI mainGui = (HordeMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_HordeMainGUI);
					// Only if the faction main window is still open does its welfare page receive
					// the rest of the reply.
					if (mainGui != null && mainGui.hordeWelfareGUI != null)
					{
						mainGui.hordeWelfareGUI.InitData(reMsg);
					}
					break;
				case -1:
					tip = "获取阵营福利初始化失败!(错误码：-1)";
					break;
				case -2:
					tip = "获取阵营福利初始化服务器错误!(错误码：-2)";
					break;
			}
			if (tip != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, tip, CommonText.textColors[7], false));
			}
		}
	}

	public void HandleHordeTreasureInit(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			// Sends 3806 with no body; on success, the rest of the reply is parsed only by an open
			// treasure window, and it stays unread otherwise.
			Message req = new Message(3806);
			req.Send();
			req = null;
			Debuger.Log("获取阵营宝库初始化");
		}
		else
		{
			if (reMsg == null)
			{
				return;
			}
			string tip = null;
			int result = reMsg.GetShort();
			Debuger.Log("获取阵营宝库初始化回复 result = " + result);
			switch (result)
			{
				case 0:
					HordeTreasureGUI treasureGui = (HordeTreasureGUI)Control.guiManager.FindGUI(GUIDef.GUI_HordeTreasureGUI);
					if (treasureGui != null)
					{
						treasureGui.InitData(reMsg);
					}
					break;
				case -1:
					tip = "获取阵营宝库初始化失败!(错误码：-1)";
					break;
				case -2:
					tip = "获取阵营宝库初始化服务器错误!(错误码：-2)";
					break;
			}
			if (tip != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, tip, CommonText.textColors[7], false));
			}
		}
	}

	public void HandleSweepstake(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			Message req = new Message(3807);
			req.Send();
			req = null;
			Debuger.Log("获取阵营抽奖");
		}
		else
		{
			if (reMsg == null)
			{
				return;
			}
			string tip = null;
			int result = reMsg.GetShort();
			Debuger.Log("获取阵营抽奖回复 result = " + result);
			// level and zhongcheng are read before the switch for every result, because the -4 and
			// -8 tips print them.
			short level = reMsg.GetShort();
			short zhongcheng = reMsg.GetShort();
			switch (result)
			{
				case 0:
					// Success layout: honour spent, next draw cost, prop id, name, pinzhi, count
					// won, flag, then the new total held for that prop.
					int confirm = reMsg.GetInt();
					int cost = reMsg.GetInt();
					int propId = reMsg.GetInt();
					string propName = reMsg.GetString();
					byte pinzhi = reMsg.GetByte();
					int count = reMsg.GetInt();
					byte flag = reMsg.GetByte();
					int propCount = reMsg.GetInt();
					
					// The honour spent is subtracted and clamped to between 0 and iMaxRongYu; 20
					// spent from 15 gives -5, which is clamped to 0.
					PlayerManager.player.iRongYu -= confirm;
					PlayerManager.player.iRongYu = Mathf.Clamp(PlayerManager.player.iRongYu, 0, PlayerManager.player.iMaxRongYu);
					HordeTreasureGUI treasureGui = (HordeTreasureGUI)Control.guiManager.FindGUI(GUIDef.GUI_HordeTreasureGUI);
					if (treasureGui != null)
					{
						treasureGui.hordeTreasure.costRongyu = cost;
						// The draw count is decremented and then clamped so it cannot go below 0;
						// a count of 0 becomes -1 and is clamped back to 0.
						--treasureGui.hordeTreasure.leftCount;
						treasureGui.hordeTreasure.leftCount = (short)Mathf.Clamp(treasureGui.hordeTreasure.leftCount, 0, int.MaxValue);
						// A flag of 2 selects the draw wording in Content, credited to the local
						// player and listing the single prop won; the log view is then scrolled to
						// the new bottom entry.
						HordeTreasuryLog log = new HordeTreasuryLog();
						log.flag = 2;
						log.obj_id = PlayerManager.player.id;
						log.obj_name = PlayerManager.player.strName;
						HordeTreasure.TreasureProp newProp = new HordeTreasure.TreasureProp();
						newProp.id = propId;
						newProp.name = propName;
						newProp.pinzhi = pinzhi;
						newProp.count = count;
						newProp.flag = flag;
						log.baowu.Add(newProp);
						treasureGui.hordeTreasure.logs.Add(log);
						treasureGui.logSlide.MoveToBottom();

						bool isNewProp = false;
						// Every listed prop with the drawn id has its count replaced by the new
						// total; the loop does not stop at the first match.
						for (int i = 0; i < treasureGui.hordeTreasure.props.Count; ++i)
						{
							if (treasureGui.hordeTreasure.props[i].id == propId)
							{
								isNewProp = true;
								treasureGui.hordeTreasure.props[i].count = propCount;
							}
						}
						// When no listed prop matched, the window shows the icon with the new
						// total, and the won count is added to the player's economic value whose
						// enum value equals propId.
						if (!isNewProp)
						{
							treasureGui.SetIconNum(newProp, propCount);
							Debuger.LogError("更新角色数值");
							PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)propId, count, 3);
						}
					}
					break;
				case -1:
					tip = "获取阵营抽奖失败!(错误码：-1)";
					break;
				case -2:
					tip = "获取阵营抽奖服务器错误!(错误码：-2)";
					break;
				case -3:
					tip = "今日抽奖次数已用完，请明日再来！";
					break;
				case -4:
					tip = string.Format("需求角色达到阵营平均等级({0}级)!", level);
					break;
				case -5:
					tip = "阵营宝库为空!";
					break;
				case -6:
					tip = "您的阵营荣誉值不足!";
					break;
				case -7:
					tip = "您的背包空间不足!";
					break;
				case -8:
					tip = string.Format("需求忠诚等级{0}级!", zhongcheng);
					break;
			}
			if (tip != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, tip, CommonText.textColors[7], false));
			}
		}
	}
	
	public void HandleHordeActivityInit(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			// Sends 3808 with no body; on success, the reply goes to the activity page of the main
			// faction window if it is open.
			Message req = new Message(3808);
			req.Send();
			req = null;
			Debuger.Log("获取阵营活动初始化");

			//消息重置
			MessageHandler.EnableSendingStatus(13808);
		}
		else
		{
			if (reMsg == null)
			{
				return;
			}
			string tip = null;
			int result = reMsg.GetShort();
			Debuger.Log("获取阵营活动初始化回复 result = " + result);
			switch (result)
			{
				case 0:
					// Only if the faction main window is still open does its activity page parse
					// the rest of the reply.
					HordeMainGUI mainGui = (HordeMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_HordeMainGUI);
					if (mainGui != null && mainGui.hordeActivityGUI != null)
					{
						mainGui.hordeActivityGUI.InitData(reMsg);
					}
					break;
				case -1:
					tip = "获取阵营活动初始化失败!(错误码：-1)";
					break;
				case -2:
					tip = "获取阵营活动初始化服务器错误!(错误码：-2)";
					break;
			}
			if (tip != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, tip, CommonText.textColors[7], false));
			}
		}
	}

	/// <summary>
	/// bCamp 0 means the player has no faction, so only a tip is shown. A positive NPC id opens
	/// that NPC's shop; otherwise a tip is shown and the main faction window opens on page 0.
	/// </summary>
	public void OpenHordeBusinessGUI(int iNPCid=-1)
	{
		if (PlayerManager.player.bCamp == 0)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请先加入阵营！", false));
			return;
		}

        if (iNPCid > 0)
        {
            Control.guiManager.OpenGUI(new NPCBusinessGUI(iNPCid, "阵营商店"));
        }
        else
        {

            Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请手动打开阵营商店界面，进行查看。", false));
            Control.guiManager.OpenGUI(new HordeMainGUI(0));
        }
	}

	/// <summary>
	/// Opens the treasure window, whose contents come from a later 3806 reply handled by
	/// HandleHordeTreasureInit.
	/// </summary>
	public void OpenHordeTreasureGUI()
	{
		if (PlayerManager.player.bCamp == 0)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请先加入阵营！", false));
			return;
		}
		Control.guiManager.OpenGUI(new HordeTreasureGUI());
	}

	public void OpenHordeActivityGUI()
	{
		if (PlayerManager.player.bCamp == 0)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请先加入阵营！", false));
			return;
		}
		// Page 1 of the main faction window is used here, the same window that
		// OpenHordeBusinessGUI opens on page 0.
		Control.guiManager.OpenGUI(new HordeMainGUI(1));
	}

	/// <summary>
	/// Returns activeAward from the horde whose id equals the player's bCamp, or 0 when hordes is
	/// null or no entry matches.
	/// </summary>
	public float GetHordeActiveAward()
	{
		if (hordes != null)
		{
			for (int i = 0; i < hordes.Length; ++i)
			{
				if (PlayerManager.player.bCamp == hordes[i].id)
				{
					return hordes[i].activeAward;
				}
			}
		}
		return 0f;
	}
}
