/*
 * Client-side logic for arena teams: each Handle method either sends a numbered request with its
 * arguments when isReq is true, or parses the matching server reply, shows tips or chat lines for
 * its result code and updates state. The team roster, leader, member count and team state live in
 * static fields of AthleticsGUI, which the sync, join, exit and clear methods edit in place. A
 * fight runs through match request, fight notification (which sets isWaitForCalc), join, cooldown
 * frames and the result report, which stores rankings and awards and clears isWaitForCalc. myTeam
 * and otherTeam separately track units seen in the arena scene.
 */
using System.Collections.Generic;
using System.Text;
using ComponentEngine;
using flatmsg;
using flatmsg.battlemsg;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class AthleticsTeamManager
{
	/// <summary>
	/// Set from the last result report (true when its match type was 1); OpenAthleicsGUI needs it
	/// true and then clears it.
	/// </summary>
	public bool isPaiWei;

	/// <summary>
	/// Becomes true after the first successful info reply; later refreshes then send flag 1 instead
	/// of 0.
	/// </summary>
	public static bool isHadGetInfo;

	/// <summary>
	/// Units of the local player's team seen in the arena scene, never the local player itself; a
	/// unit's list index is also its chat bubble slot.
	/// </summary>
	public List<DomeUnitCore> myTeam = new List<DomeUnitCore>();

	/// <summary>
	/// Units from any other team seen in the arena scene.
	/// </summary>
	public List<DomeUnitCore> otherTeam = new List<DomeUnitCore>();

	/// <summary>
	/// Teams from the last result report; rebuilt on each reply, or left null when the reply has
	/// none or is an error.
	/// </summary>
	public AthleticsTeam[] athleticsTeams;

	/// <summary>
	/// Awards from the last result report; after parsing, an award of type iEnumEconomicValue[3] is
	/// moved to index 0.
	/// </summary>
	public AthleticsAwards[] athleticsAwards;

	public long selfTeamID;

	/// <summary>
	/// 1 for a win and 0 for a loss; any other value changes no counters.
	/// </summary>
	public byte isWin;

	/// <summary>
	/// readyTime and fightTime hold the seconds computed during one HandleAthleticsCoolDown call
	/// and are zeroed at its end.
	/// </summary>
	public int readyTime;

	public int fightTime;

	/// <summary>
	/// True from the fight notification until the result report or Reset; while true, a
	/// match-cancel reply shows no tip.
	/// </summary>
	public bool isWaitForCalc;

	/// <summary>
	/// OpenAthleicsGUI opens the GUI only when this and isPaiWei are both true.
	/// </summary>
	public static bool isOpenAthleticsGUI = false;

	/// <summary>
	/// Drops the GUI's cached team and member count so the next info reply rebuilds them from
	/// scratch; also stops waiting for a result.
	/// </summary>
	public void Reset()
	{
		AthleticsGUI.athleticsTeam = null;
		AthleticsGUI.iCount = 0;
		this.isWaitForCalc = false;
	}

	public void HandleGetArenaInfo(bool isReq, byte flag, Message reMsg = null)
	{
		// As in every Handle method taking isReq, the request path only writes its arguments in
		// order and sends; the reply path runs later with isReq false and the response message.
		if (isReq)
		{
			Message message = new Message(1500);
			message.PutByte(flag);
			message.Send();
			message = null;
			Debuger.Log("获取竞技信息");
			// Sending status is enabled right after the send here and in HandleJoinArenaFight; the
			// other requests skip this step.
			MessageHandler.EnableSendingStatus(11500);
			return;
		}
		// Reset runs before the null check, so even a missing reply clears the cached team and
		// count.
		this.Reset();
		if (reMsg == null)
		{
			return;
		}
		// Result 0 passes the rest of the message to the GUI's InitData to read; -1 and -2 show
		// error tips and any other code does nothing.
		int result = reMsg.GetShort();
		Debuger.Log("获取竞技信息 result = " + result);
		if (result == 0)
		{
			AthleticsTeamManager.isHadGetInfo = true;
			// If the arena GUI is closed, isHadGetInfo is still set but the rest of the message is
			// not read.
			AthleticsGUI athleticsGUI = (AthleticsGUI)Control.guiManager.FindGUI(GUIDef.GUI_AthleticsGUI);
			if (athleticsGUI != null)
			{
				athleticsGUI.InitData(reMsg);
			}
		}
		else if (result == -1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取竞技信息失败!(错误码：-1)", CommonText.textColors[7], false));
		}
		else if (result == -2)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取竞技信息服务器错误!(错误码：-2)", CommonText.textColors[7], false));
		}
	}

	public void HandleCreateArena(bool isReq, string name, Message reMsg = null)
	{
		if (isReq)
		{
			Message message = new Message(1501);
			message.PutString(name);
			message.Send();
			message = null;
			Debuger.Log("发送创建战队请求");
			return;
		}
		string text = null;
		// reMsg is read without a null check here, so this reply path needs a message.
		int result = reMsg.GetShort();
		switch (result)
		{
		case -7:
			// The missing currency is named by indexing the name table with the creation cost type
			// from AthleticsGUI.staticInfo.
			text = EnumManager.strEnumEconomicValue[AthleticsGUI.staticInfo.xuQiuVType] + "不足!";
			break;
		case -6:
			text = "该队伍名字已被使用，请重新输入！";
			break;
		case -5:
			text = "队伍名称不合法!";
			break;
		case -4:
			text = "角色等级不足!";
			break;
		case -3:
			text = "角色已存在队伍中";
			break;
		case -2:
			text = "创建竞技队伍服务器错误!(错误码：-2)";
			break;
		case -1:
			text = "创建竞技队伍失败!(错误码：-1)";
			break;
		case 0:
		{
			long teamID = reMsg.GetLong();
			string teamName = reMsg.GetString();
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "队伍创建成功!", false));
			Control.guiManager.CloseGUI(GUIDef.GUI_AthleticsCreateTeamGUI);
			// The creation cost is deducted locally using the cost type and count from
			// AthleticsGUI.staticInfo.
			PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)AthleticsGUI.staticInfo.xuQiuVType, -AthleticsGUI.staticInfo.xuQiuVCount, 1);
			AthleticsGUI athleticsGUI = (AthleticsGUI)Control.guiManager.FindGUI(GUIDef.GUI_AthleticsGUI);
			if (athleticsGUI != null)
			{
				// Info is refreshed only if the arena GUI is open: flag 1 once info has been
				// fetched before, 0 otherwise.
				if (AthleticsTeamManager.isHadGetInfo)
				{
					Control.athleticsTeamManager.HandleGetArenaInfo(true, 1, null);
				}
				else
				{
					Control.athleticsTeamManager.HandleGetArenaInfo(true, 0, null);
				}
			}
			break;
		}
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void HandleLeaveArena(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			Message message = new Message(1502);
			message.Send();
			message = null;
			Debuger.Log("发送离开竞技队伍请求");
			return;
		}
		string text = null;
		int result = reMsg.GetShort();
		// Success shows a tip and closes the arena GUI; negative codes map to the tips below, and
		// codes without a case show nothing.
		switch (result)
		{
		case -4:
			text = "排位赛不能解散队伍!";
			break;
		case -3:
			text = "战斗状态不能解散队伍!";
			break;
		case -2:
			text = "离开竞技队伍服务器错误!(错误码：-2)";
			break;
		case -1:
			text = "离开竞技队伍失败!(错误码：-1)";
			break;
		case 0:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "离开竞技队伍成功!", false));
			Control.guiManager.CloseGUI(GUIDef.GUI_AthleticsGUI);
			break;
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void HandleInviteArena(bool isReq, int joinID, Message reMsg = null)
	{
		if (isReq)
		{
			Message message = new Message(1503);
			message.PutInt(joinID);
			message.Send();
			message = null;
			Debuger.Log("发送邀请加入竞技队伍请求");
			return;
		}
		string text = null;
		// On 0 the reply carries an invitation rather than a confirmation: inviter id and name,
		// team id and team name are read in that order, and the player is asked to join through a
		// question bound to the team id and inviter id.
		int result = reMsg.GetShort();
		switch (result)
		{
		case -6:
			text = "该角色已有战队";
			break;
		case -5:
			text = "角色等级不足!";
			break;
		case -4:
			text = "角色不在线!";
			break;
		case -3:
			text = "队伍已满!";
			break;
		case -2:
			text = "邀请加入竞技队伍服务器错误!(错误码：-2)";
			break;
		case -1:
			text = "邀请加入竞技队伍失败!(错误码：-1)";
			break;
		case 0:
		{
			int inviterID = reMsg.GetInt();
			string inviterName = reMsg.GetString();
			long teamID = reMsg.GetLong();
			string teamName = reMsg.GetString();
			string question = string.Format("{0}邀请您加入竞技队伍{1},确定加入吗？", inviterName, teamName);
			Control.guiManager.OpenGUI(new QuestionGUI(question, new AthleticsInvitationQuestion(teamID, inviterID), false, -1f, true));
			break;
		}
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void HandleReplyInviteArena(bool isReq, byte flag, long teamID, int leaderID, Message reMsg)
	{
		if (isReq)
		{
			Message message = new Message(1504);
			message.PutByte(flag);
			message.PutLong(teamID);
			message.PutInt(leaderID);
			message.Send();
			message = null;
			Debuger.Log("发送回复竞技队伍邀请请求");
			return;
		}
		string text = null;
		// On 0 only the other role's name is read, and it is shown in a declined tip.
		int result = reMsg.GetShort();
		switch (result)
		{
		case -6:
			text = "该角色已有战队!";
			break;
		case -5:
			text = "角色等级不足!";
			break;
		case -4:
			text = "队伍已满!";
			break;
		case -3:
			text = "队伍不存在!";
			break;
		case -2:
			text = "回复竞技队伍邀请服务器错误!(错误码：-2)";
			break;
		case -1:
			text = "回复竞技队伍邀请失败!(错误码：-1)";
			break;
		case 0:
		{
			string inviteeName = reMsg.GetString();
			Debuger.Log("被邀请角色名称: " + inviteeName);
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("{0}拒绝了你的邀请!", inviteeName), CommonText.textColors[7], false));
			break;
		}
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void HandleForceLeaveArena(bool isReq, int roleID, Message reMsg)
	{
		if (isReq)
		{
			Message message = new Message(1505);
			message.PutInt(roleID);
			message.Send();
			message = null;
			Debuger.Log("发送踢出竞技队伍请求");
			return;
		}
		// Only -1 shows a tip; any other code passes without output, as in
		// HandleTransferArenaLeader.
		int result = reMsg.GetShort();
		if (result == -1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "踢出竞技队伍失败(错误码：-1)", CommonText.textColors[7], false));
		}
	}

	public void HandleTransferArenaLeader(bool isReq, int roleID, Message reMsg)
	{
		if (isReq)
		{
			Message message = new Message(1506);
			message.PutInt(roleID);
			message.Send();
			message = null;
			Debuger.Log("发送转移竞技队长请求");
			return;
		}
		int result = reMsg.GetShort();
		if (result == -1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "转移竞技队长失败(错误码：-1)", CommonText.textColors[7], false));
		}
	}

	public void HandleSyncArenaInfo(Message reMsg)
	{
		// A non-zero result drops the whole message.
		int result = reMsg.GetShort();
		Debuger.Log("竞技队伍信息同步");
		if (result != 0)
		{
			return;
		}
		// Every field is read before the switch, whatever the change type, so all five types share
		// one message layout.
		int changeType = reMsg.GetByte();
		int roleID = reMsg.GetInt();
		string memberName = reMsg.GetString();
		int zhiYe = reMsg.GetInt();
		short dengji = reMsg.GetShort();
		byte duanwei = reMsg.GetByte();
		// Change types: 1 join, 2 leave, 3 removed, 4 new leader, 5 rank change; other values only
		// reach the GUI refresh at the end.
		switch (changeType)
		{
		case 1:
			Control.athleticsTeamManager.JoinClan(roleID, memberName, zhiYe, dengji, duanwei);
			// When the joiner is the local player and the GUI is open, a full info refresh is also
			// requested on top of the entry JoinClan just wrote.
			if (roleID == PlayerManager.player.id)
			{
				// The display name is swapped for the second-person word so the tip and chat line
				// address the player.
				memberName = "你";
				AthleticsGUI athleticsGUI = (AthleticsGUI)Control.guiManager.FindGUI(GUIDef.GUI_AthleticsGUI);
				if (athleticsGUI != null)
				{
					if (AthleticsTeamManager.isHadGetInfo)
					{
						Control.athleticsTeamManager.HandleGetArenaInfo(true, 1, null);
					}
					else
					{
						Control.athleticsTeamManager.HandleGetArenaInfo(true, 0, null);
					}
				}
			}
			ChatSystemManager.HandleLoaclMessage(memberName + "加入战队", ChatMessageChannel.EMSGTYPE_SYSTEM, false);
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, memberName + "加入竞技队伍!", false));
			break;
		case 2:
			Control.athleticsTeamManager.ExitClan(roleID);
			if (roleID == PlayerManager.player.id)
			{
				memberName = "你";
			}
			ChatSystemManager.HandleLoaclMessage(memberName + "离开战队", ChatMessageChannel.EMSGTYPE_SYSTEM, false);
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, memberName + "离开竞技队伍!", false));
			break;
		case 3:
			// ExitClan on the local player clears all static team state; if the GUI is also open
			// it is closed and the method returns before the chat line, tip and GUI refresh.
			Control.athleticsTeamManager.ExitClan(roleID);
			if (roleID == PlayerManager.player.id)
			{
				memberName = "你";
				AthleticsGUI athleticsGUI2 = (AthleticsGUI)Control.guiManager.FindGUI(GUIDef.GUI_AthleticsGUI);
				if (athleticsGUI2 != null)
				{
					Control.guiManager.CloseGUI(athleticsGUI2);
					return;
				}
			}
			ChatSystemManager.HandleLoaclMessage(memberName + "被请出了战队", ChatMessageChannel.EMSGTYPE_SYSTEM, false);
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("{0}已被移出竞技队伍！", memberName), false));
			break;
		case 4:
			Control.athleticsTeamManager.ShiftLeader(roleID);
			if (roleID == PlayerManager.player.id)
			{
				memberName = "你";
			}
			ChatSystemManager.HandleLoaclMessage(memberName + "被任命为队长", ChatMessageChannel.EMSGTYPE_SYSTEM, false);
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("{0}现成为竞技队伍的队长！", memberName), false));
			break;
		case 5:
			// Only the rank is changed in place; this case writes a chat line but shows no tip.
			Control.athleticsTeamManager.UpdateTeamerDuanWei(roleID, duanwei);
			if (roleID == PlayerManager.player.id)
			{
				memberName = "你";
			}
			ChatSystemManager.HandleLoaclMessage(memberName + string.Format("段位升级为{0}段", duanwei), ChatMessageChannel.EMSGTYPE_SYSTEM, false);
			break;
		}
		// Reached by every change type except the early return in case 3.
		AthleticsGUI athleticsGUI3 = (AthleticsGUI)Control.guiManager.FindGUI(GUIDef.GUI_AthleticsGUI);
		if (athleticsGUI3 != null)
		{
			athleticsGUI3.RefreshHeight();
		}
	}

	public void HandleMatchArena(bool isReq, byte flag, Message reMsg = null)
	{
		if (isReq)
		{
			Message message = new Message(1508);
			message.PutByte(flag);
			message.Send();
			message = null;
			Debuger.Log("发送竞技匹配请求");
			return;
		}
		string text = null;
		// Result -2 has no case, so it shows nothing.
		int result = reMsg.GetShort();
		switch (result)
		{
		case -6:
			text = "战队在战斗中";
			break;
		case -5:
			text = "非队长不能匹配";
			break;
		case -4:
			text = "没有战队";
			break;
		case -3:
			text = "非匹配时间";
			break;
		case -1:
			text = "竞技匹配失败(错误码：-1)";
			break;
		case 0:
		{
			byte matchState = reMsg.GetByte();
			// matchState 0 means matching started (teamState 1); 1 means it was cancelled
			// (teamState 0); other values change nothing.
			if (matchState == 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您的队伍正在竞技匹配中，请等待！", false));
				AthleticsGUI.teamState = 1;
			}
			else if (matchState == 1)
			{
				// A cancel arriving while a fight is pending shows no tip.
				if (!this.isWaitForCalc)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您的队伍已取消竞技匹配！", false));
				}
				AthleticsGUI.teamState = 0;
			}
			break;
		}
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void HandleNotifyJoinArenaFight(Message reMsg)
	{
		int result = reMsg.GetShort();
		Debuger.Log("通知加入竞技战斗");
		if (result == -1)
		{
			// Result -1 is a bye: the tip and chat line say the team advances without a fight, and
			// no state changes.
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "晋级赛本次匹配轮空，恭喜您直接晋级下轮匹配，请等待！", false));
			ChatSystemManager.HandleLoaclMessage("晋级赛本次匹配轮空，恭喜您直接晋级下轮匹配，请等待！", ChatMessageChannel.EMSGTYPE_SYSTEM, false);
		}
		else if (result == 0)
		{
			byte matchType = reMsg.GetByte();
			byte second = reMsg.GetByte();
			// Match types other than 1 and 3 leave the question text empty.
			string question = string.Empty;
			if (matchType == 1)
			{
				question = "[排位赛]匹配成功，请尽快进入竞技场！";
			}
			else if (matchType == 3)
			{
				question = "[晋级赛]匹配成功，请尽快进入竞技场！";
			}
			// second is the question's countdown; isWaitForCalc is set as soon as the question
			// opens, before any answer.
			QuestionGUI guiQs = new QuestionGUI(question, new JoinAthleticsQuestion(), "参战", "放弃", false, second, false);
			Control.guiManager.OpenGUI(guiQs);
			this.isWaitForCalc = true;
		}
	}

	public void HandleJoinArenaFight(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			Message message = new Message(1510);
			message.Send();
			message = null;
			Debuger.Log("发送加入竞技战斗请求");
			MessageHandler.EnableSendingStatus(11510);
			return;
		}
		string text = null;
		int result = reMsg.GetShort();
		switch (result)
		{
		case -4:
			text = "本轮战斗已结束!";
			break;
		case -3:
			text = "队伍已在战斗中！";
			break;
		case -2:
			text = "加入竞技服务器错误(错误码：-2)";
			break;
		case -1:
			text = "加入竞技失败(错误码：-1)";
			break;
		case 0:
		{
			int roleID = reMsg.GetInt();
			string name = reMsg.GetString();
			int countdownSeconds = reMsg.GetByte();
			// Only the local player's own join starts the countdown tip, which lasts countdownSeconds seconds
			// and marks the team as in a fight: matchFlag 2, teamState 2.
			if (roleID == PlayerManager.player.id)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(countdownSeconds, "战斗即将开始！", true));
				if (AthleticsGUI.athleticsTeam != null)
				{
					AthleticsGUI.athleticsTeam.matchFlag = 2;
				}
				AthleticsGUI.teamState = 2;
			}
			break;
		}
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void HandleReportArenaResult(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			Message message = new Message(1511);
			message.Send();
			message = null;
			Debuger.Log("竞技战斗结果");
			return;
		}
		string text = null;
		// Previous results are dropped first, so on an error code both arrays end up null.
		this.athleticsTeams = null;
		this.athleticsAwards = null;
		int result = reMsg.GetShort();
		switch (result)
		{
		case -2:
			text = "竞技战斗结果返回服务器错误(错误码：-2)";
			break;
		case -1:
			text = "竞技战斗结果返回失败(错误码：-1)";
			break;
		// Codes 0 and 1 parse the same layout; they differ only in the promotion-win chat line,
		// where 1 reports that the opponent gave up.
		case 0:
		case 1:
		{
			byte matchType = reMsg.GetByte();
			this.isWin = reMsg.GetByte();
			this.selfTeamID = reMsg.GetLong();
			string awardText = string.Empty;
			this.isPaiWei = (matchType == 1);
			AthleticsGUI athleticsGUI = (AthleticsGUI)Control.guiManager.FindGUI(GUIDef.GUI_AthleticsGUI);
			// Local counters change only when the arena GUI is open and a team is cached: a win
			// adds one to current wins, current total and total wins; a loss adds one to current
			// total and losses.
			if (athleticsGUI != null && AthleticsGUI.athleticsTeam != null)
			{
				if (this.isWin == 1)
				{
					AthleticsGUI.athleticsTeam.team_currentWinCount++;
					AthleticsGUI.athleticsTeam.team_currentTotalCount++;
					AthleticsGUI.athleticsTeam.team_winCount++;
				}
				else if (this.isWin == 0)
				{
					AthleticsGUI.athleticsTeam.team_currentTotalCount++;
					AthleticsGUI.athleticsTeam.team_loseCount++;
				}
			}
			// Per team the layout is id, name, experience, then a short member count and per
			// member id, name, level, job byte, rank sent as a short but stored as a byte, and
			// output.
			int teamCount = reMsg.GetShort();
			if (teamCount > 0)
			{
				this.athleticsTeams = new AthleticsTeam[teamCount];
				for (int i = 0; i < teamCount; i++)
				{
					AthleticsTeam athleticsTeam = new AthleticsTeam();
					athleticsTeam.teamID = reMsg.GetLong();
					athleticsTeam.teamName = reMsg.GetString();
					athleticsTeam.teamExp = reMsg.GetInt();
					int memberCount = reMsg.GetShort();
					// A team with zero members keeps teamMembers null.
					if (memberCount > 0)
					{
						athleticsTeam.teamMembers = new Member[memberCount];
						for (int j = 0; j < memberCount; j++)
						{
							Member member = new Member();
							member.id = reMsg.GetInt();
							member.name = reMsg.GetString();
							member.dengji = reMsg.GetShort();
							member.zhiye = reMsg.GetByte();
							member.duanwei = (byte)reMsg.GetShort();
							member.outPut = reMsg.GetInt();
							athleticsTeam.teamMembers[j] = member;
						}
					}
					this.athleticsTeams[i] = athleticsTeam;
				}
			}
			// Each award is appended to awardText as name, "x", count and ".", so awards A×5 and
			// B×2 give "Ax5.Bx2.", and its count is added to the player's currency at once.
			int awardCount = reMsg.GetShort();
			Debuger.LogError("竞技结算awardsCount： " + awardCount);
			if (awardCount > 0)
			{
				this.athleticsAwards = new AthleticsAwards[awardCount];
				for (int k = 0; k < awardCount; k++)
				{
					AthleticsAwards athleticsAwards = new AthleticsAwards();
					athleticsAwards.type = reMsg.GetByte();
					athleticsAwards.count = reMsg.GetInt();
					Debuger.LogError("竞技结算type： " + athleticsAwards.type);
					this.athleticsAwards[k] = athleticsAwards;
					string previous = awardText;
					awardText = string.Concat(new object[]
					{
						previous,
						EnumManager.strEnumEconomicValue[athleticsAwards.type],
						"x",
						athleticsAwards.count,
						"."
					});
					PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)athleticsAwards.type, athleticsAwards.count, 1);
					// Awards matching iEnumEconomicValue[12] or [2] are also reported to
					// Statistics under their own labels.
					if (athleticsAwards.type == EnumManager.iEnumEconomicValue[12])
					{
						Statistics.OnReward(athleticsAwards.count, "竞技奖励:金币");
					}
					else if (athleticsAwards.type == EnumManager.iEnumEconomicValue[2])
					{
						Statistics.OnReward(athleticsAwards.count, "竞技奖励:声望");
					}
				}
				AthleticsAwards athleticsAwards2 = null;
				// The first award of type iEnumEconomicValue[3] is swapped into slot 0, and the
				// loop stops if one already sits there: types [A, B, X] become [X, B, A].
				for (int l = 0; l < this.athleticsAwards.Length; l++)
				{
					if (this.athleticsAwards[l].type == EnumManager.iEnumEconomicValue[3])
					{
						if (l == 0)
						{
							break;
						}
						athleticsAwards2 = this.athleticsAwards[l];
						this.athleticsAwards[l] = this.athleticsAwards[0];
						this.athleticsAwards[0] = athleticsAwards2;
					}
				}
			}
			// The team is marked idle before the result is shown: inside the arena scene the
			// result GUI opens, elsewhere a tip listing the awards appears only if there were any.
			AthleticsGUI.teamState = 0;
			if (SceneManager.sceneCore.eSceneType == ESceneType.EAthletics)
			{
				Control.guiManager.OpenGUI(new AthleticsCalcGUI());
			}
			else if (awardCount > 0)
			{
				if (this.isWin == 1)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("<color=green>您的战队取得比赛胜利！获得：</color>\n{0}", awardText), false));
				}
				else
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("<color=red>您的战队战败了！获得：</color>\n{0}", awardText), false));
				}
			}
			// Promotion matches (type 3) add a chat line for elimination or advancement.
			if (matchType == 3)
			{
				if (this.isWin == 0)
				{
					ChatSystemManager.HandleLoaclMessage("很遗憾，您的战队在竞技晋级赛中被淘汰！", ChatMessageChannel.EMSGTYPE_SYSTEM, 1);
				}
				else if (this.isWin == 1)
				{
					if (result == 0)
					{
						ChatSystemManager.HandleLoaclMessage("恭喜，您的战队在竞技晋级赛中晋级！请等待下一轮匹配！", ChatMessageChannel.EMSGTYPE_SYSTEM, 1);
					}
					else
					{
						ChatSystemManager.HandleLoaclMessage("由于对手放弃战斗，您所在战队顺利晋级！请等待下一轮匹配！", ChatMessageChannel.EMSGTYPE_SYSTEM, 1);
					}
				}
			}
			this.isWaitForCalc = false;
			break;
		}
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void HandleNotifyArenaJinji(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			Message message = new Message(1512);
			message.Send();
			message = null;
			Debuger.Log("通知战队晋级晋级赛");
			return;
		}
		int result = reMsg.GetShort();
		// Only result 0 is handled; the start time string is shown as received.
		if (result == 0)
		{
			string startTime = reMsg.GetString();
			ChatSystemManager.HandleLoaclMessage(string.Format("恭喜，您的战队获得竞技晋级赛资格！晋级赛将于{0}开始！", startTime), ChatMessageChannel.EMSGTYPE_SYSTEM, 1);
		}
	}

	public void HandleAthleticsCoolDown(FrameUpdateResCountDown cooldown, int currentFrame)
	{
		// A null cooldown only matters on the first message, where it sets the timer type to -1.
		if (cooldown == null)
		{
			if (Control.fightGUI.isFirstMsg)
			{
				Control.fightGUI.timeCounterType = -1;
			}
			return;
		}
		int secondsLeft = 0;
		CoolDown coolDown = new CoolDown
		{
			frameNum = cooldown.FrameNo,
			status = (byte)cooldown.ShowType,
			period = cooldown.Period
		};
		// One unit is taken off period for every 10 frames elapsed since the cooldown's frame,
		// with integer division: period 30 sent at frame 100 and handled at frame 157 gives 30 -
		// 57/10 = 30 - 5 = 25.
		secondsLeft = coolDown.period - (currentFrame - coolDown.frameNum) / 10;
		if (coolDown.status == 0)
		{
			Debuger.LogError(">>>>收到的准备倒计时长: " + coolDown.period);
			this.readyTime = secondsLeft;
			Debuger.LogError(">>>>计算后实际准备倒计时长: " + this.readyTime);
		}
		else if (coolDown.status == 1)
		{
			Debuger.LogError(">>>>收到的战斗倒计时长: " + coolDown.period);
			this.fightTime = secondsLeft;
			Debuger.LogError(">>>>计算后实际战斗倒计时长: " + this.fightTime);
		}
		else if (coolDown.status == 2)
		{
			Debuger.LogError(">>>>收到的副本计时长: " + coolDown.period);
			Control.fightGUI.fLimitTime = secondsLeft;
			Debuger.LogError(">>>>计算后实际副本计时长: " + Control.fightGUI.fLimitTime);
			// Outside the wild scene a negative value sets timer type 1; otherwise type 0.
			if (SceneManager.sceneCore.eSceneType != ESceneType.EWild && secondsLeft < 0)
			{
				Control.fightGUI.timeCounterType = 1;
			}
			else
			{
				Control.fightGUI.timeCounterType = 0;
			}
		}
		// Both fields were zeroed at the end of the previous call, so these checks see only this
		// call's value: a positive ready time opens the shield GUI, a positive fight time closes
		// it.
		if (this.readyTime > 0)
		{
			Control.fightGUI.fReadyTime = readyTime;
			Control.guiManager.OpenGUI(new AthleticsShieldGUI());
		}
		if (this.fightTime > 0)
		{
			Control.fightGUI.fFightLimitTime = fightTime;
			AthleticsShieldGUI athleticsShieldGUI = (AthleticsShieldGUI)Control.guiManager.FindGUI(GUIDef.GUI_AthleticsShieldGUI);
			if (athleticsShieldGUI != null)
			{
				Control.guiManager.CloseGUI(athleticsShieldGUI);
			}
		}
		this.readyTime = 0;
		this.fightTime = 0;
		// Any non-null cooldown ends first-message handling.
		Control.fightGUI.isFirstMsg = false;
	}

	public void HandleUseJifenShangxian(bool isReq, long guid, short count, Message reMsg)
	{
		if (isReq)
		{
			Message message = new Message(1203);
			message.PutLong(guid);
			message.PutShort(count);
			message.Send();
			message = null;
			Debuger.Log("使用积分上限道具");
			return;
		}
		string text = null;
		int result = reMsg.GetShort();
		switch (result)
		{
		case -5:
			text = "角色等级不足!";
			break;
		case -4:
			text = "物品数量不足!";
			break;
		case -3:
			text = "物品不存在!";
			break;
		case -2:
			text = "使用积分上限道具服务器错误(错误码：-2)";
			break;
		case -1:
			text = "使用积分上限道具失败(错误码：-1)";
			break;
		case 0:
		{
			// On success the weekly points cap grows by the returned amount; no item count is
			// changed here.
			int capIncrease = reMsg.GetInt();
			PlayerManager.player.iMaxJingJiJF_Week += capIncrease;
			break;
		}
		}
		if (text != null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
		}
	}

	public void SetAthletics(DomeUnitCore player)
	{
		// Skips null units, the local player and any unit that is not a player or virtual player;
		// the rest are split by team id.
		if (player == null || player.iRealId == DomeSceneCore.Instance.LocalPlayerId)
		{
			return;
		}
		if (player.uType != EUnitType.EPlayer && player.uType != EUnitType.EVirtualPlayer)
		{
			return;
		}
		if (player.iTeamId == PlayerManager.playerState.iTeamId)
		{
			this.MyTeamMemberJoinAthletics(player);
		}
		else
		{
			this.OtherTeamMemberJoinAthletics(player);
		}
	}

	private void MyTeamMemberJoinAthletics(DomeUnitCore player)
	{
		// A unit already listed, matched by real id, keeps its slot and only has its chat bubble
		// registered again there; a new unit is appended and registered at the last slot.
		bool alreadyAdded = false;
		if (this.myTeam.Count > 0)
		{
			for (int i = 0; i < this.myTeam.Count; i++)
			{
				if (this.myTeam[i].iRealId == player.iRealId)
				{
					alreadyAdded = true;
					ChatBubbleGUI.Instance.RegisterPlayer(this.myTeam[i].iBaseId, Control.fightGUI.GetMemberChatVector2(i), ChatMessageChannel.EMSGTYPE_TEAM);
					return;
				}
			}
		}
		if (!alreadyAdded)
		{
			this.myTeam.Add(player);
			ChatBubbleGUI.Instance.RegisterPlayer(player.iBaseId, Control.fightGUI.GetMemberChatVector2(this.myTeam.Count - 1), ChatMessageChannel.EMSGTYPE_TEAM);
		}
	}

	private void OtherTeamMemberJoinAthletics(DomeUnitCore player)
	{
		// Duplicates by real id are ignored.
		bool alreadyAdded = false;
		if (this.otherTeam.Count > 0)
		{
			for (int i = 0; i < this.otherTeam.Count; i++)
			{
				if (this.otherTeam[i].iRealId == player.iRealId)
				{
					alreadyAdded = true;
					return;
				}
			}
		}
		if (!alreadyAdded)
		{
			this.otherTeam.Add(player);
		}
	}

	public void LeaveFuBenTeam(int realID)
	{
		// myTeam is searched first, and removal there also unregisters the chat bubble; otherTeam
		// is searched only if the id was not found. Removal shifts later units down one index.
		for (int i = 0; i < this.myTeam.Count; i++)
		{
			if (this.myTeam[i].iRealId == realID)
			{
				ChatBubbleGUI.Instance.UnRegisterPlayer(this.myTeam[i].iBaseId, ChatMessageChannel.EMSGTYPE_TEAM);
				this.myTeam.RemoveAt(i);
				return;
			}
		}
		for (int j = 0; j < this.otherTeam.Count; j++)
		{
			if (this.otherTeam[j].iRealId == realID)
			{
				this.otherTeam.RemoveAt(j);
				break;
			}
		}
	}

	public void ExitAthletics()
	{
		this.myTeam.Clear();
		this.otherTeam.Clear();
	}

	public bool IsLocalPlayerLeader()
	{
		// Compares against the leader id cached in AthleticsGUI, not the team record's leader_id.
		return this.IsLeader((int)PlayerManager.player.id);
	}

	public bool IsLeader(int role)
	{
		return role == AthleticsGUI.iLeader;
	}

	public bool IsInClan(int role)
	{
		// The local player is answered from the isInAClan flag, not from the member array.
		if (role == PlayerManager.player.id)
		{
			return AthleticsGUI.isInAClan;
		}
		if (AthleticsGUI.athleticsTeam == null || AthleticsGUI.athleticsTeam.teamMembers == null)
		{
			return false;
		}
		for (int i = 0; i < AthleticsGUI.athleticsTeam.teamMembers.Length; i++)
		{
			if (AthleticsGUI.athleticsTeam.teamMembers[i] != null)
			{
				if (AthleticsGUI.athleticsTeam.teamMembers[i].id == role)
				{
					return true;
				}
			}
		}
		return false;
	}

	public int JoinClan(int roleID, string roleName, int zhiYe, short dengji, byte duanwei)
	{
		// Returns -1 if the role is already a member or the count has reached maxMembersNum
		// (checked only when staticInfo is loaded); otherwise writes the member into slot iCount
		// when the array exists and returns the new count, which grows even without an array.
		if (this.IsInClan(roleID))
		{
			return -1;
		}
		if (AthleticsGUI.staticInfo != null && AthleticsGUI.iCount >= AthleticsGUI.staticInfo.maxMembersNum)
		{
			return -1;
		}
		if (AthleticsGUI.athleticsTeam != null && AthleticsGUI.athleticsTeam.teamMembers != null)
		{
			AthleticsGUI.athleticsTeam.teamMembers[AthleticsGUI.iCount] = new Member(roleID);
			AthleticsGUI.athleticsTeam.teamMembers[AthleticsGUI.iCount].name = roleName;
			AthleticsGUI.athleticsTeam.teamMembers[AthleticsGUI.iCount].zhiye = zhiYe;
			AthleticsGUI.athleticsTeam.teamMembers[AthleticsGUI.iCount].dengji = dengji;
			AthleticsGUI.athleticsTeam.teamMembers[AthleticsGUI.iCount].duanwei = duanwei;
		}
		AthleticsGUI.iCount++;
		return AthleticsGUI.iCount;
	}

	public void ExitClan(int role)
	{
		if (!this.IsInClan(role))
		{
			return;
		}
		// The local player leaving clears all team state through DissolveGroup.
		if (role == PlayerManager.player.id)
		{
			this.DissolveGroup();
		}
		else
		{
			for (int i = 0; i < AthleticsGUI.athleticsTeam.teamMembers.Length; i++)
			{
				if (AthleticsGUI.athleticsTeam.teamMembers[i] != null && AthleticsGUI.athleticsTeam.teamMembers[i].id == role)
				{
					// Later members move down one slot and the last used slot is nulled: with
					// iCount 3 and index 0 removed, slots 1 and 2 are cloned into 0 and 1, slot 2
					// is nulled and iCount becomes 2.
					if (i == AthleticsGUI.iCount - 1)
					{
						AthleticsGUI.athleticsTeam.teamMembers[i] = null;
					}
					else
					{
						for (int j = i; j < AthleticsGUI.iCount - 1; j++)
						{
							AthleticsGUI.athleticsTeam.teamMembers[j] = Member.Clone(AthleticsGUI.athleticsTeam.teamMembers[j + 1]);
							if (j + 1 == AthleticsGUI.iCount - 1)
							{
								AthleticsGUI.athleticsTeam.teamMembers[j + 1] = null;
							}
						}
					}
					AthleticsGUI.iCount--;
					break;
				}
			}
		}
	}

	public void ShiftLeader(int role)
	{
		// Both the team record and the cached leader id change, only after membership is
		// confirmed.
		if (!this.IsInClan(role))
		{
			return;
		}
		AthleticsGUI.athleticsTeam.leader_id = role;
		AthleticsGUI.iLeader = role;
	}

	public void UpdateTeamerDuanWei(int role, byte duanwei)
	{
		if (AthleticsGUI.athleticsTeam == null || AthleticsGUI.athleticsTeam.teamMembers == null)
		{
			return;
		}
		for (int i = 0; i < AthleticsGUI.athleticsTeam.teamMembers.Length; i++)
		{
			if (AthleticsGUI.athleticsTeam.teamMembers[i] != null)
			{
				if (AthleticsGUI.athleticsTeam.teamMembers[i].id == role)
				{
					AthleticsGUI.athleticsTeam.teamMembers[i].duanwei = duanwei;
					// The local player's new rank is copied to the player record as well.
					if (AthleticsGUI.athleticsTeam.teamMembers[i].id == PlayerManager.player.id)
					{
						PlayerManager.player.iJingJiDuanWei = AthleticsGUI.athleticsTeam.teamMembers[i].duanwei;
					}
					break;
				}
			}
		}
	}

	private void DissolveGroup()
	{
		this.Clear();
	}

	public void Clear()
	{
		// Resets every static team field in AthleticsGUI: leader id and level to -1, leader name
		// empty, count 0 and team null.
		AthleticsGUI.isInAClan = false;
		AthleticsGUI.iCount = 0;
		AthleticsGUI.athleticsTeam = null;
		AthleticsGUI.iLeader = -1;
		AthleticsGUI.strLeader = string.Empty;
		AthleticsGUI.iLeaderLevel = -1;
	}

	public void OpenAthleicsGUI()
	{
		// Opens the arena GUI once: both flags are cleared, so they must be set again before it
		// can reopen.
		if (AthleticsTeamManager.isOpenAthleticsGUI && this.isPaiWei)
		{
			Control.guiManager.OpenGUI(new AthleticsGUI());
			AthleticsTeamManager.isOpenAthleticsGUI = false;
			this.isPaiWei = false;
		}
	}
}
