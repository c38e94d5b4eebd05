/*
 * Keeps the client's view of the player's team in static state and exchanges team messages with
 * the server. Each Handle method has two modes: with isReq true it builds and sends a request, and
 * otherwise it reads the server's reply from reMsg in a fixed field order and shows a tip for
 * known error codes. InitGroup, JoinGroup, ExitGroup, ShiftLeader and DissolveGroup keep the
 * members array as a contiguous block of iCount entries with the leader in slot 0. Invitation
 * windows are tracked in a shared list so later invites can refresh them and RemoveInviteGUI can
 * drop them. A separate cached table gives the cost of inviting AI players.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamManager
{
	/// <summary>
	/// True while the local player belongs to a team; IsInTeam answers for the local player from
	/// this flag instead of scanning members.
	/// </summary>
	public static bool isInATeam = false;
	public static int iCount;
	public static int iTeamId;
	/// <summary>
	/// -1 means there is no leader; DissolveGroup and FreeData reset it to this value.
	/// </summary>
	public static int iLeader = -1;
	public static string strLeader;
	/// <summary>
	/// Sized by Config.GROUP_SIZE in InitGroup; slots 0 to iCount-1 are filled in order, slot 0
	/// holds the leader, and the array is null when there is no team.
	/// </summary>
	public static MemberData[] members;

	/// <summary>
	/// Open invitation windows, searched by HandleInvite to reuse a matching window and by
	/// RemoveInviteGUI to close one; entries may be null and are skipped or purged.
	/// </summary>
	public static List<InvitationGUI> invitation = new List<InvitationGUI>();

    /// <summary>
    /// Gates the AI invite data request so it is sent only until a successful reply has been
    /// parsed.
    /// </summary>
    public static bool needToGetInviteData = true;
    /// <summary>
    /// Number of free AI invites, read from the server reply in HandleGetAiTeamInfo.
    /// </summary>
    private static int iFreeInviteTime;
    /// <summary>
    /// Maps a role id to the cost of its next invite, rebuilt from scratch on every successful
    /// HandleGetAiTeamInfo reply.
    /// </summary>
    private static Dictionary<int, AiInviteNeed> hadInviteFriendTime = new Dictionary<int, AiInviteNeed>();	//时间，需求
    /// <summary>
    /// Tier table of invite costs; each entry's iTime is the invite count at which that cost
    /// applies.
    /// </summary>
    private static AiInviteNeed[] inviteNeed;

	/// <summary>
	/// Instance view of the static member count, so every instance reports the same value.
	/// </summary>
	public int Count
	{
		get
		{
			return iCount;
		}
	}

    //获取对应actor下一次邀请所需的材料
    public static AiInviteNeed GetInviteNeed(int actor)
    {
        // A per-role entry from the last server reply wins; otherwise the first-tier cost is
        // returned only when there are no free invites and the tier table has loaded, and null in
        // every other case.
        if (hadInviteFriendTime.ContainsKey(actor))
        {
            return hadInviteFriendTime[actor];
        }
        else if (iFreeInviteTime == 0 && inviteNeed != null)
        {
            for (int i = 0; i < inviteNeed.Length; i++)
            {
                // With iFreeInviteTime at 0 this looks for the tier whose iTime is 1.
                if (inviteNeed[i].iTime == (iFreeInviteTime + 1))
                {
                    return inviteNeed[i];
                }
            }
        }
        return null;
    }

	//初始化队伍信息
	public static void InitGroup(Message msg)
	{
		// Rebuilds the team from scratch, replacing any previous members array, so earlier slots
		// do not survive.
		iCount = 0;
		members = new MemberData[Config.GROUP_SIZE];
		
		isInATeam = true;
		iTeamId = msg.GetInt();			//队伍ID
		iLeader = msg.GetInt();			//队长ID
		
		int count = msg.GetShort();		//队伍人数
		// Slot 0 is reserved for the leader before the records are read, so the leader stays first
		// whatever position the server sends it in.
		members[0] = new MemberData(iLeader);

		int index = 1;
		for(int i = 0; i < count; i++)
		{
			int id = msg.GetInt();			//成员ID
			string name = msg.GetString();	//成员名称
			int lvl = msg.GetByte();		//等级
			int pro = msg.GetInt();
			// Clamped so it can be used as an index into CommonIcon.ProfessorIcon.
			pro = Mathf.Clamp(pro,0,CommonIcon.ProfessorIcon.Length - 1);
			int fighting = msg.GetInt();	//战力
			bool isAI = msg.GetByte() == 1;
			// Counted for every record, the leader's included, so with a leader and two others
			// iCount ends at 3.
			iCount++;
			// The leader's record fills the reserved slot 0; if the leader never appears in the
			// list, slot 0 keeps only its id.
			if(id == iLeader)
			{
				members[0].strName = name;
				members[0].strLevel = string.Format("等级: {0}",lvl);
				members[0].isAiPlayer = isAI;
				strLeader = name;
				members[0].iProfession = pro;
				members[0].strFighting = string.Format("战力: {0}",fighting);
			}
			else
			{
				// Non-leader members take slots 1, 2, ... in the order received.
				members[index] = new MemberData(id);
				members[index].strName = name;
				members[index].strLevel = string.Format("等级: {0}",lvl);
				members[index].isAiPlayer = isAI;
				members[index].iProfession = pro;
				members[index].strFighting = string.Format("战力: {0}",fighting);
				index++;
			}
		}
	}


    /// <summary>
    /// 是否是队伍队长
    /// </summary>
	public static bool IsLeader(int role)
	{
		return role == iLeader;
	}


    /// <summary>
    /// 是否是队伍队长
    /// </summary>
    public static bool IsLeader(string name)
	{
		return name == strLeader;
	}

    /// <summary>
    /// 本地玩家是否是队长
    /// </summary>
    public static bool IsLocalPlayerLeader()
    {
        // The player id is cast to int to match the stored leader id.
        return IsLeader((int)PlayerManager.player.id);
    }

    /// <summary>
    /// 队伍是否人数已满
    /// </summary>
    public static bool IsTeamFull()
    {
        // Compares the count with the array length, so it needs members to have been created by
        // InitGroup.
        return iCount >= members.Length;
    }


    /// <summary>
    /// 角色是否在队伍中
    /// </summary>
    public static bool IsInTeam(int role)
    {
        // The local player is judged by the isInATeam flag; other roles are found by scanning the
        // array, with null slots skipped and a null array meaning not in the team.
        if (role == PlayerManager.player.id)
        {
            return isInATeam;
        }
        else
        {
            if (members == null)
            {
                return false;
            }
            for (int i = 0; i < members.Length; ++i)
            {
                if (members[i] == null)
                {
                    continue;
                }
                if (members[i].lRoleId == role)
                {
                    return true;
                }
            }
        }
        return false;
	}


    /// <summary>
    /// 玩家是否在队伍中
    /// </summary>
    public static bool IsInTeam(string name)
    {
        // Same rule as the id overload, but it matches by name.
        if (name == PlayerManager.player.strName)
        {
            return isInATeam;
        }
        else
        {
            if (members == null)
            {
                return false;
            }
            for (int i = 0; i < members.Length; ++i)
            {
                if (members[i] == null)
                {
                    continue;
                }
                if (members[i].strName == name)
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// 加入队伍
    /// </summary>
    /// <param name="role">角色Id</param>
    /// <param name="name">角色名称</param>
    /// <param name="level">角色等级</param>
    public static int JoinGroup(int role, string name, int level, int pro, int fighting, bool ai = false)
	{
		// Returns -1 without change if the role is already present or no slot is free; otherwise
		// it returns the new count.
		if(IsInTeam(role))
		{
			Debuger.Log("已经存在队伍中");
			return -1;
		}

		if(iCount >= members.Length)
		{
			Debuger.Log("队伍人数已满");
			return -1;
		}
		
		pro = Mathf.Clamp(pro,0,CommonIcon.ProfessorIcon.Length - 1);
		// Appends at index iCount, which relies on slots 0 to iCount-1 being contiguous; for
		// example, with iCount 2 the member goes into members[2] and the call returns 3.
		members[iCount] = new MemberData(role);
		members[iCount].strName = name;
		members[iCount].strLevel = string.Format("等级: {0}",level);
		members[iCount].isAiPlayer = ai;
		members[iCount].iProfession = pro;
		members[iCount].strFighting = string.Format("战力: {0}",fighting);
		iCount++;
		return iCount;
	}

    /// <summary>
    /// 离开队伍
    /// </summary>
    public static string ExitGroup(int role)
    {
        // An empty name is returned when the role is not in the team and when the local player
        // leaves.
        string roleName = string.Empty;
        if (!IsInTeam(role))
        {
            Debuger.Log("玩家不存在队伍中");
            return roleName;
        }
        // When the local player leaves, all team state is cleared rather than only one slot.
        if (role == PlayerManager.player.id)
        {
            DissolveGroup(false);
        }
        else
        {
            for (int i = 0; i < members.Length; ++i)
            {
                if (members[i] != null && members[i].lRoleId == role)
                {
                    roleName = members[i].strName;
                    // Removing the last occupied slot needs no shift, so that slot is simply
                    // cleared.
                    if (i == iCount - 1)
                    {
                        members[i] = null;
                    }
                    else
                    {
                        // Later members are shifted left one place and the old last slot is
                        // nulled; with iCount 4 and index 1, slots 2 and 3 move to 1 and 2, slot 3
                        // becomes null, and iCount drops to 3.
                        for (int j = i; j < iCount - 1; ++j)
                        {
                            members[j] = members[j + 1];
                            if (j + 1 == iCount - 1)
                            {
                                members[j + 1] = null;
                            }
                        }
                    }
                    iCount--;
                    break;
                }
            }
        }
        return roleName;
    }


    /// <summary>
    /// 队长交接
    /// </summary>
    public static void ShiftLeader(int role, string name)
    {
        if (!IsInTeam(role))
        {
            Debuger.Log("玩家不存在队伍中");
            return;
        }
        //移动队长位置到第一项
        for (int i = 0; i < members.Length; ++i)
        {
            if (members[i] != null && members[i].lRoleId == role)
            {
                MemberData temp = members[0];
                members[0] = members[i];
                members[i] = temp;
                break;
            }
        }
        // The leader id and name are updated only after the membership check has passed.
        iLeader = role;
        strLeader = name;
    }


    /// <summary>
    /// 解散队伍
    /// </summary>
    public static void DissolveGroup(bool isInitiative)
    {
        // Clears all team state and drops the members array, so anything that reads members
        // afterward sees null.
        iTeamId = -1;
        iCount--;
        iCount = 0;
        iLeader = -1;
        isInATeam = false;
        members = null;
        strLeader = null;
    }

	//释放队伍数据
	public static void FreeData()
	{
		// Same reset as DissolveGroup; strLeader ends up null.
		strLeader = string.Empty;
		iCount    = 0;
		iTeamId   = -1;
		iLeader   = -1;
		isInATeam = false;
		members   = null;
		strLeader = null;
	}

	//处理创建队伍请求
	public static void HandleCreateTeam(bool isReq,int sceneId,Message reMsg = null)
	{
		// A request carries only the scene id; on a reply, only a non-zero result is shown to the
		// player.
		if(isReq)
		{
			Message msg = new Message(2021);
			msg.PutInt(sceneId);
			msg.Send();
			msg = null;
			Debuger.Log("发送创建队伍请求,关卡ID" + sceneId);
		}
		else
		{

			//0 创建成功 -1创建失败
			short result = reMsg.GetShort();
			Debuger.Log("收到创建队伍,result = " + result);
			
			if(result != 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,"创建队伍失败!",false));
			}
		}
	}

    //处理发送组队邀请请求
    public static void HandleTeamInvite(bool isReq, int joinId, int sceneId, Message reMsg = null)
    {
        // A request names the invited player and the scene; a reply either delivers an invitation
        // addressed to this client or reports why an invitation sent by this client failed.
        if (isReq)
        {
            Message msg = new Message(2023);
            msg.PutInt(joinId);
            msg.PutInt(sceneId);
            msg.Send();
            msg = null;
            Debuger.Log("向玩家" + joinId + "发送组队邀请");
        }
        else
        {
            //0成功 -1邀请失败 -2邀请的玩家不在线 -3邀请的玩家在线但还在其他的队伍中 -4 玩家已在副本 -5 队伍已满的
            short result = reMsg.GetShort();
            Debuger.Log("收到其它玩家的组队邀请result="+result);
            string tipsContent = null;
            switch (result)
            {
                case 0:

                 // These reads must follow this order because the message is consumed field by
                 // field.
                 int role = reMsg.GetInt();
                 string roleName = reMsg.GetString();
                 sceneId = reMsg.GetInt();
                 string target = reMsg.GetString();
                 // With teams disabled, the invitation is declined at once with reply code 1 and
                 // no window is shown; the return also skips the tip display.
                 if(!Config.IsEnableTeam)
                 {
                     HandleReplyTeamInvite(true, 1, role, sceneId, null);	//拒绝邀请
                     return;
                 }
                 HandleInvite(role, roleName, target, sceneId, EInvitationType.Team);
                 break;
                case -1:
                 tipsContent = "邀请失败";
                 break;
                case -5:
                 tipsContent = "队伍已满,无法邀请!";
                 break;
                case -3:
                 tipsContent = "邀请的玩家已加入其它队伍";
                 break;
                case -4:
                 tipsContent = "邀请的玩家已在副本中";
                 break;
                case -2:
                 tipsContent = "邀请的玩家不在线";
                 break;
                case -6:
                 tipsContent ="邀请的玩家等级不够";
                 break;
                case -7:
                 tipsContent = "邀请的玩家该关卡未开启";
                 break;
                case -8:
                 tipsContent = "邀请的玩家进入次数不足";
                    break;
                default :
                 break;
            }

            if (tipsContent != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipsContent));
            }
        }
    }

    /// <summary>
    /// Closes the first window whose Remove accepts the role and type, and also purges null
    /// entries.
    /// </summary>
    public static void RemoveInviteGUI(int role, EInvitationType type)
    {
        List<InvitationGUI> destroyList = new List<InvitationGUI>();
        foreach (var tempInviteGui in invitation)
        {
            if (tempInviteGui == null)
            {
                destroyList.Add(tempInviteGui);
                continue;
            }

            if (tempInviteGui.Remove(role, type))
            {
                // Removing inside the foreach is only possible because the loop breaks at once;
                // null entries are collected in destroyList and removed after the loop for the
                // same reason.
                invitation.Remove(tempInviteGui);
                break;
            }
        }
        if (destroyList.Count > 0)
        {
            foreach (var item in destroyList)
            {
                invitation.Remove(item);
            }
        }
        destroyList.Clear();
        destroyList = null;
    }

    /// <summary>
    /// A successful reply returns silently; each listed failure code shows a tip and unknown codes
    /// show nothing.
    /// </summary>
    public static void HandleTeamAIInvite(bool isReq, int joinId, int sceneId, byte type, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message(2028);
            msg.PutInt(joinId);
            msg.PutInt(sceneId);
            msg.PutByte(type);
            msg.Send();
            msg = null;
        }
        else
        {
            //-1邀请失败 -3需求条件不满足 -4此副本不能邀请 -5 角色已存在队伍中 -6队伍已满 -7角色等级不足 -8副本未开放 
            short result = reMsg.GetShort();
            string tipsContent = null;
            switch (result)
            {
                case 0:
                    return;
                case -1:
                    tipsContent = "邀请失败";
                    break;
                case -3:
                    tipsContent = "需求条件不满足";
                    break;
                case -4:
                    tipsContent = "此关卡不支持邀请AI";
                    break;
                case -5:
                    tipsContent = "角色已存在队伍中";
                    break;
                case -2:
                    tipsContent = "服务器错误";
                    break;
                case -6:
                    tipsContent = "队伍已满";
                    break;
                case -7:
                    tipsContent = "邀请的对象等级不足";
                    break;
                case -8:
                    tipsContent = "邀请的对象关卡未开启";
                    break;
                default:
                    break;
            }
            if (tipsContent != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipsContent));
            }
        }
    }

    public static void HandleInvite(int role, string roleName, string target, int sceneID, EInvitationType type, string profession = "", int level = 0)
    {
        // The first window whose Modify accepts the invitation absorbs it, so repeat invites do
        // not stack new windows.
        foreach (var item in invitation)
        {
            if(item == null)
            {
                continue;
            }
            if(item.Modify(role, target, sceneID, type,profession,level))
            {//如果从存在的发起邀请列表中找到了一个相同类型 相同发起者 相同邀请内容 并且两者都是Team类型 刷新时间
                return;
            }
        }

        //没在之前存在的发起邀请列表中找到一个相同类型 相同发起者 相同邀请内容 创建新的邀请UI
        InvitationGUI invitationGui = new InvitationGUI(role, roleName, target, sceneID, type,profession,level);
        // New windows are added to the invitation list so HandleInvite and RemoveInviteGUI can
        // find them later.
        Control.guiManager.OpenGUI(invitationGui);
        invitation.Add(invitationGui);
    }


    //处理回复组队邀请请求
    public static void HandleReplyTeamInvite(bool isReq,byte reply,int invitationId,int sceneId,Message reMsg = null)
    {
	    // reply is the player's answer byte, and HandleTeamInvite passes 1 when teams are
	    // disabled.
	    if(isReq)
	    {
		    Message msg = new Message(2024);
		    msg.PutByte(reply);
		    msg.PutInt(invitationId);
		    msg.PutInt(sceneId);
		    msg.Send();
		    msg = null;
		    Debuger.Log("回复玩家" + invitationId + "的组队邀请,结果为" + reply);
	    }
	    else
	    {
		    short result = reMsg.GetShort();
		    Debuger.Log("收到组队邀请的回复result=" + result);
		
		    string strMsg = null;
		    switch(result)
		    {
		    case 0:
			    // All of these fields are read in order, but only the reject flag changes what is
			    // shown; an accepted reply produces no tip.
			    int roleId = reMsg.GetInt();
			    string roleName = reMsg.GetString();
			    byte lvl = reMsg.GetByte();
			    byte iType = reMsg.GetByte();
			    int isReject = reMsg.GetByte();
			    if(isReject == 1)
			    {
				    strMsg = roleName + "拒绝了你的邀请!";
			    }
			    break;
		    case -1:
			    strMsg = "加入失败!";
			    break;
		    case -2:
			    strMsg = "你要加入的队伍已解散!";
			    break;
		    case -3:
			    strMsg = "你要加入的队伍已经进入副本!";
			    break;
		    case -4:
			    strMsg = "你要加入的队伍没有发起邀请!";
			    break;
		    case -5:
			    strMsg = "你已经在队伍中!";
			    break;
		    case -6:
			    strMsg = "你要加入的队伍已满!";
			    break;
		    case -7:
			    strMsg = "等级不足!";
			    break;
		    case -8:
			    strMsg = "关卡未开启!";
			    break;
		    case -9:
			    strMsg = "体力不足，无法加入！\n<color=green>Tips:公会温泉也可以恢复体力哦~</color>";
                // The stamina message also triggers HandleAddTiLi on the player manager.
                Control.playerManager.HandleAddTiLi();
			    break;
		    default :
			    break;
		    }
		    if(strMsg != null)
		    {
			    Control.guiManager.OpenGUI(new TipsInfoGUI(2f,strMsg));
		    }
	    }
    }

	//处理申请加入队伍请求
	public static void HandleJoinTeam(bool isReq,int sceneId,int teamId,Message reMsg)
	{
		if(isReq)
		{
			Message msg = new Message(2025);
			msg.PutInt(sceneId);
			msg.PutInt(teamId);
			msg.Send();
			msg = null;
			Debuger.Log("向队伍" + sceneId + "--" + teamId + "发送申请入队请求");
		}
		else
		{
			Debuger.Log("收到申请入队的回复");
			// The role id is read on every reply, success included.
			short result = reMsg.GetShort();
			int role = reMsg.GetInt();
			
			if(result != 0)
			{
				string strMsg = null;
				switch(result)
				{
				case -1:
					strMsg = "加入失败";
					break;
				case -2:
					strMsg = "你要加入的队伍已满";
					break;
				case -3:
					strMsg = "你要加入的队伍已经不存在";
					break;
				case -4:
					strMsg = "你已经在队伍中";
					break;
				case -5:
					strMsg = "你已经在副本中了";
					break;
				case -6:
					strMsg = "你要加入的队伍已经在副本中";
					break;
				case -7:
					strMsg = "等级不足";
					break;
				case -8:
					strMsg = "关卡未开启";
					break;
                case -9:
                    strMsg = "体力不足，无法加入！\n<color=green>Tips:公会温泉也可以恢复体力哦~</color>";
                    Control.playerManager.HandleAddTiLi();
                    break; 
				case -10:
					strMsg = "进入次数不足";
					break;
				default :
					break;
				}
				
				if(strMsg != null)
				{	

					// Failures from this request are shown in red, unlike the other handlers'
					// tips.
					TipsInfoGUI tips = new TipsInfoGUI(2f,strMsg,Color.red);
					Control.guiManager.OpenGUI(tips);
				}
			}
		}
	}


	public static void HandleQucikJoinTeam(bool isReq,int sceneId,Message reMsg = null)
	{
		if(isReq)
		{
			Message msg = new Message(2027);
			msg.PutInt(sceneId);
			msg.Send();
			msg = null;
			Debuger.Log("场景" + sceneId + "发送快速加入队伍请求");
		}
		else
		{
			Debuger.Log("收到快速加入队伍请求回复");
			
			short result = reMsg.GetShort();
			if(result != 0)
			{
				// string.Empty marks "no message", so result codes not listed below show nothing.
				string strMsg = string.Empty;
				switch(result)
				{
				case -1:
					strMsg = "快速加入失败";
					break;
				case -2:
					strMsg = "没有满足条件的队伍";
					break;
				case -7:
					strMsg = "等级不足";
					break;
				case -8:
					strMsg = "关卡未开启";
					break;
                case -9:
                    strMsg = "体力不足，无法加入！\n<color=green>Tips:公会温泉也可以恢复体力哦~</color>";
                    Control.playerManager.HandleAddTiLi();
                    break;
	            }
	            if(strMsg != string.Empty)
	            {
		            Control.guiManager.OpenGUI(new TipsInfoGUI(2f,strMsg));
	            }
            }
	    }
    }


    //处理离开队伍请求
    public static void HandleExitTeam(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message(2022);
            msg.Send();
            msg = null;
            Debuger.Log("离队");
        }
        else
        {
            short result = reMsg.GetShort();
            // On any non-zero result the local player leaves anyway, which goes through ExitGroup
            // and clears all team state.
            if (result != 0)
            {
                ExitGroup((int)PlayerManager.player.id);
                if (result == -3)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "你已经不在该队伍中,请自行离开副本!"));
                }
            }
        }
    }

    //处理强制离开队伍请求
    public static void HandleEnforceExitTeam(bool isReq, int roleId, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message(2026);
            msg.PutInt(roleId);
            msg.Send();
            msg = null;
            Debuger.Log("强制玩家" + roleId + "离队");
        }
        else
        {
            short result = reMsg.GetShort();
            // Only a failure is reported; success changes nothing here.
            if (result != 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "强制玩家离队失败!!"));
            }
        }
    }

    //处理队伍成员变化同步
    public static void HandleSyncTeam(Message reMsg)
    {
        //0添加新成员 1成员离队  2成员被T出 3队长交接 4队伍解散
        short result = reMsg.GetShort();
        Debuger.Log("队伍同步组队" + result);

        // Every sync carries a full member record whatever its type, so these fields are read
        // before the switch to consume the message in order, even for a disbanded team.
        int id = reMsg.GetInt();
        string name = reMsg.GetString();
        int lvl = reMsg.GetByte();
        int pro = reMsg.GetInt();
        int fighting = reMsg.GetInt();
        bool isAI = reMsg.GetByte() == 1;
        switch (result)
        {
            case 0:
                JoinGroup(id, name, lvl, pro, fighting, isAI);
                // When the change concerns the local player, the chat line uses 你 in place of the
                // name.
                if (id == PlayerManager.player.id)
                {
                    name = "你";
                }
                ChatSystemManager.HandleLoaclMessage(name + "加入队伍", null, ChatMessageChannel.EMSGTYPE_TEAM);
                break;
            case 1:
                // ExitGroup's return value replaces the name from the message, so it becomes empty
                // if the role was not found, or the local player is replaced with 你.
                name = ExitGroup(id);
                if (id == PlayerManager.player.id)
                {
                    name = "你";
                }
                ChatSystemManager.HandleLoaclMessage(name + "离开队伍", null, ChatMessageChannel.EMSGTYPE_TEAM);
                break;
            case 2:
                name = ExitGroup(id);
                if (id == PlayerManager.player.id)
                {
                    name = "你";
                }
                ChatSystemManager.HandleLoaclMessage(name + "被请出了队伍", null, ChatMessageChannel.EMSGTYPE_TEAM);
                break;
            case 3:
                ShiftLeader(id, name);
                if (id == PlayerManager.player.id)
                {
                    name = "你";
                }
                ChatSystemManager.HandleLoaclMessage(name + "被任命为队长", null, ChatMessageChannel.EMSGTYPE_TEAM);
                break;
            case 4:
                // A disbanded team ignores the member fields read above.
                DissolveGroup(false);
                ChatSystemManager.HandleLoaclMessage("队伍已解散", null, ChatMessageChannel.EMSGTYPE_TEAM);
                break;
            default:
                break;
        }
    }

    public static void HandleInitTeamData(Message reMsg)
    {
        //0 成功
        short result = reMsg.GetShort();
        Debuger.Log("收到初始化队伍信息,result = " + result);
        switch (result)
        {
            case 0:
                // The gate name, points and drop info are read first because InitGroup then reads
                // the member data from the same message.
                string gateName = reMsg.GetString();
                int points = reMsg.GetInt();
                string dropItemsInfo = reMsg.GetString();

                TeamGUI teamGui = (TeamGUI)Control.guiManager.FindGUI(GUIDef.GUI_TeamGUI);
	            if(teamGui == null)
	            {
		            // If the team window is not open, every other window is closed before it is
		            // opened.
		            Control.guiManager.CloseAllGUI();
		            Control.guiManager.OpenGUI(TeamGUI.Instance().InitAttribute(gateName,points));
	            }
	            else
	            {
		            teamGui.InitAttribute(gateName,points);
	            }
                // Must come after the three reads above so that the message is at the team id
                // field.
                TeamManager.InitGroup(reMsg);
                break;
            default:
                break;
        }
    }

    public static void HandleGetAiTeamInfo(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            // Once the data has loaded, further requests are suppressed until something sets
            // needToGetInviteData back to true.
            if (!needToGetInviteData)
            {
                return;
            }
            msg = new Message(2029);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            if (result == 0)
            {
                iFreeInviteTime = msg.GetByte();
                int length = msg.GetShort();
                inviteNeed = new AiInviteNeed[length];
                for (int i = 0; i < length; i++)
                {
                    inviteNeed[i] = new AiInviteNeed();
                    inviteNeed[i].iTime = msg.GetShort();
                    inviteNeed[i].iType = msg.GetByte();
                    inviteNeed[i].iNeed = msg.GetInt();
                    // The type is clamped so it can index EnumManager.strEnumEconomicValue.
                    inviteNeed[i].iType = Mathf.Clamp(inviteNeed[i].iType, 0, EnumManager.strEnumEconomicValue.Count - 1);
                }

                int hadInviteFriendTimeCount = msg.GetShort();
                // Cleared first so roles missing from this reply lose their old cost entry.
                hadInviteFriendTime.Clear();
                for (int i = 0; i < hadInviteFriendTimeCount; i++)
                {
                    int roleId = msg.GetInt();
                    int time = msg.GetShort();

                    // Each record stores the role's invite count in iTime; a repeated role id
                    // overwrites the earlier record.
                    if (!hadInviteFriendTime.ContainsKey(roleId))
                    {
                        hadInviteFriendTime.Add(roleId, new AiInviteNeed(time));
                    }
                    else
                    {
                        hadInviteFriendTime[roleId] = new AiInviteNeed(time);
                    }

                    // Converts the invite count into a paid-tier position; for example, with 2
                    // free invites, count 1 gives 0, which is free, and count 3 gives 2.
                    int currentT = time - iFreeInviteTime + 1; //已经不是免费邀请了

                    if (currentT <= 0)
                    {
                        hadInviteFriendTime[roleId].iNeed = 0;
                        hadInviteFriendTime[roleId].iType = 0;
                    }
                    else
                    {
                        // Picks the tier with the largest iTime not above currentT, whatever the
                        // table order; with tiers 1, 2 and 3 and currentT 2, tier 2 is chosen. If
                        // no tier qualifies, need and type stay 0.
                        int bestTierTime = 0;
                        for (int k = 0; k < inviteNeed.Length; k++)
                        {
                            if (currentT >= inviteNeed[k].iTime && bestTierTime <= inviteNeed[k].iTime)
                            {
                                hadInviteFriendTime[roleId].iNeed = inviteNeed[k].iNeed;
                                hadInviteFriendTime[roleId].iType = inviteNeed[k].iType;
                                bestTierTime = inviteNeed[k].iTime;
                            }
                        }
                    }
                }
                // Set only after a result of 0, so a failed reply leaves the request enabled.
                needToGetInviteData = false;
            }

        }
    }

}


/// <summary>
/// One team member's display data; the level and fighting strings are already formatted for
/// display.
/// </summary>
public class MemberData : System.IComparable
{
    public int lRoleId;
	public ComponentEngine.EUnitType iType;
	public string strName;
	public string strLevel;
	public int iProfession;
	public string strFighting;
	public bool isAiPlayer;


	public MemberData():base()
	{
		
	}
	public MemberData(int roleId):base()
	{
		lRoleId = roleId;
	}
	/// <summary>
	/// 默认排序  按角色ID
	/// </summary>
	public int CompareTo(object obj)
	{
        // Orders members by role id; any other object compares as equal.
        if (obj is MemberData)
        {
            MemberData tmpInfo = (MemberData)obj;

            return this.lRoleId.CompareTo(tmpInfo.lRoleId);
        }
		
		return 0;
	}
}


/// <summary>
/// One invite cost entry: iTime is the invite count it applies to, and iType and iNeed are the
/// resource index and the amount.
/// </summary>
public class AiInviteNeed : System.IComparable
{
    public int iTime;
    public int iType;
    public int iNeed;

    public AiInviteNeed()
        : base()
    { }

    public AiInviteNeed(int time)
        : base()
    {
        iTime = time;
    }

   
    /// <summary>
    /// Orders entries by iTime; any other object compares as equal.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj is AiInviteNeed)
        {
            AiInviteNeed tmpInfo = (AiInviteNeed)obj;

            return this.iTime.CompareTo(tmpInfo.iTime);
        }

        return 0;
    }
}
