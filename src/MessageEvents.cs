/// <summary>
/// What the client does with what the servers send: the login server's answers (called by
/// MessageHandler, which reads the login replies) and, through OnMessage, every game reply and push,
/// routed by code to the method that reads it. A manager's X(bool isReq, ..., Message msg) gets the
/// reply of its own request with isReq false; the arguments between only matter when sending, so
/// they are left at their defaults (HandleRelive alone reads its type: 12204 item, 12205 diamonds).
/// </summary>
public class MessageEvents : IMessageEvent
{
	/// <summary>Set by QuickEnterGameGUI before it registers; UserLoginGUI logs in once the register succeeded.</summary>
	public static bool isQuickRegister = false;
	/// <summary>
	/// Only OnRegister touches this, and only to set it true on a successful register; nothing in
	/// this class ever sets it back to false.
	/// </summary>
	public static bool isRegisterSuccess = false;

	/// <summary>Id of the game server this client entered (SDK statistics).</summary>
	public string serverID = string.Empty;

	/// <summary>Control's managers are reached through its static fields.</summary>
	public MessageEvents(Control control)
	{
	}

	/// <summary>
	/// Every status and error text in this class is shown through this one helper, so all of them
	/// share the same 2-second duration and the colour at index 7 of CommonText.textColors;
	/// changing a value here changes every tip below.
	/// </summary>
	private static void Tip(string text)
	{
		Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7], false));
	}

	#region 连接
	/// <summary>
	/// A successful connect needs no work here, so the method returns at once; only a failed
	/// connect is handled.
	/// </summary>
	public void OnConnected(bool ok)
	{
		if (ok)
		{
			return;
		}
		// Closes the "正在连接服务器..." tip of the server windows so they take clicks again.
		Control.guiManager.CloseGUI(GUIDef.GUI_TipsInfoGUI);
		// isLoginReturn is cleared here and again at the top of OnLogin, so a failed connect ends
		// a pending login attempt just as a login answer would.
		Control.isLoginReturn = false;
		Tip("连接服务器失败，请稍后再试！");
	}

	/// <summary>The game server connection is up: say who enters which server.</summary>
	public void OnSendFirstMsg(string ip, int port)
	{
		// Records the ip and port as the current login server before looking it up, because
		// GetCurLoginSever reads whatever was set last.
		MessageHandler.serverList.SetCurLoginServer(ip, port);
		ServerInfo server = MessageHandler.serverList.GetCurLoginSever();
		// If no ServerInfo matches the ip and port, the id falls back to -1. That -1 is both
		// stored in serverID and sent to the server, so a server with id 7 gives serverID "7" and
		// SelectServer(7), while an unknown one gives "-1" and SelectServer(-1).
		int id = server != null ? server.id : -1;
		serverID = id.ToString();
		// The server's answer to this request comes back through OnSelectServer.
		Control.messageHandler.SelectServer(id);
	}

	/// <summary>
	/// Answer to the SelectServer request sent by OnSendFirstMsg; the status short is the first
	/// value in the message.
	/// </summary>
	public void OnSelectServer(Message msg)
	{
		short state = msg.GetShort();
		if (state == MessageHandler.RET_SUCCESS)
		{
			// Role choice: the select-role scene loads, then the role list is asked for.
			Control.guiManager.CloseAllGUI();
			// CloseAllGUI runs before the scene change, so the connecting tip and the server
			// windows do not stay on screen over the role scene.
			Control.sceneManager.HandleCreateRole(1);
		}
		else
		{
			// On a refusal the socket is closed first, so the client does not stay connected to a
			// server that turned it away; the connecting tip is closed next so the server windows
			// take clicks again.
			Control.netManager.CloseConnect();
			Control.guiManager.CloseGUI(GUIDef.GUI_TipsInfoGUI);
			// RET_ERROR gets the full-or-maintenance text. Any other non-success code is printed
			// inside the message, so a status of 5 ends the tip with "（错误码：5）".
			Tip(state == MessageHandler.RET_ERROR ? "服务器已满或正在维护，请选择其他服务器！" : "进入服务器失败，服务器错误！（错误码：" + state + "）");
		}
	}

	/// <summary>
	/// Routes through OnNetworkError and drops its bool result, so a disconnect before entering a
	/// game shows nothing.
	/// </summary>
	public void OnDisconnected()
	{
		OnNetworkError();
	}

	/// <summary>
	/// The socket error type is not looked at; every socket error is treated like a plain
	/// disconnect.
	/// </summary>
	public void OnSocketError(int type)
	{
		OnNetworkError();
	}

	/// <summary>A lost game server connection sends the player back to login; true if it did.</summary>
	public bool OnNetworkError()
	{
		// On the logo, login and server-select screens nothing is shown here and false is
		// returned. At those stages a failed connect or a refused server is already reported by
		// OnConnected and OnSelectServer.
		if (Control.gameStatus == Control.STATUS_LOGO || Control.gameStatus == Control.STATUS_LOGIN || Control.gameStatus == Control.STATUS_SELECT_SERVER)
		{
			return false;
		}
		// The dialog carries a JumpToUserLogin action object. From any in-game status this is the
		// only thing the method does before reporting true.
		Control.guiManager.OpenGUI(new QuestionGUI("与服务器的连接已断开，请重新登录！", new JumpToUserLogin()));
		return true;
	}

	/// <summary>
	/// A successful reconnect repeats the same entry path as a first connect, using the ip and port
	/// netManager now holds. Server selection is therefore sent again, and its answer is handled by
	/// OnSelectServer as before.
	/// </summary>
	public void OnReconnect(bool ok)
	{
		if (ok)
		{
			OnSendFirstMsg(Control.netManager.ip, Control.netManager.port);
		}
		else
		{
			// A failed reconnect shows the same disconnect dialog, with the same exception for the
			// pre-game statuses.
			OnNetworkError();
		}
	}
	#endregion

	#region 账号
	/// <summary>Login answer: the account is not activated yet (ActivateAccountGUI).</summary>
	public const int LOGIN_NOT_ACTIVE = -3;

	/// <summary>
	/// The order of checks matters. The login flag is cleared first so every outcome ends the wait.
	/// Success closes all windows and stops. The not-activated code opens the activation window
	/// only when Config.enableLoginActive is set. Every other outcome falls through to a tip.
	/// </summary>
	public void OnLogin(int state)
	{
		Control.isLoginReturn = false;
		if (state == MessageHandler.RET_SUCCESS)
		{
			Control.guiManager.CloseAllGUI();
			return;
		}
		// When enableLoginActive is off, LOGIN_NOT_ACTIVE does not return here. It falls through
		// to the status reset and the "not activated" tip further down.
		if (state == LOGIN_NOT_ACTIVE && Config.enableLoginActive)
		{
			Control.guiManager.OpenGUI(new ActivateAccountGUI());
			return;
		}
		if (Config.enableLogin)
		{
			// This status reset is applied before the tip and only when Config.enableLogin is set.
			// Otherwise gameStatus stays as it was after a failed login.
			Control.gameStatus = Control.STATUS_LOGO;
		}
		// Worked example: a state of -3 with enableLoginActive off and enableLogin on sets
		// gameStatus to STATUS_LOGO, then shows the not-activated tip. A state of 9 shows the
		// server-error tip ending in "（错误码：9）".
		if (state == MessageHandler.RET_ERROR)
		{
			Tip("账号或密码错误！");
		}
		else if (state == LOGIN_NOT_ACTIVE)
		{
			Tip("账号尚未激活！");
		}
		else
		{
			Tip("登录失败，服务器错误！（错误码：" + state + "）");
		}
	}

	/// <summary>The account a channel (SDK) login is known by.</summary>
	public void OnChannelServer(string id)
	{
		// A channel login has no password of its own. Clearing strLoginPwd keeps a password from
		// an earlier account login from staying next to the channel account id.
		PlayerManager.strLoginAccount = id;
		PlayerManager.strLoginPwd = string.Empty;
	}

	public void OnServerList(ServerInfo[] serverInfo, int lastServer, string phone, string email)
	{
		// Only the binding phone and email from this answer are stored here, and they are stored
		// before ServerFirstChoiceGUI is opened.
		PlayerManager.strBindingPhone = phone;
		PlayerManager.strBindingEmail = email;
		Control.guiManager.OpenGUI(new ServerFirstChoiceGUI());
	}

	/// <summary>
	/// Returns true only on success, which also closes the activation window. Every failure leaves
	/// that window open, so a new code can be entered straight away.
	/// </summary>
	public bool OnLoginActive(int state)
	{
		if (state == MessageHandler.RET_SUCCESS)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_ActivateAccountGUI);
			Tip("账号激活成功！");
			return true;
		}
		// RET_ERROR means an invalid activation code. Any other failure code is shown in the text,
		// just as the other account answers do.
		Tip(state == MessageHandler.RET_ERROR ? "激活码无效！" : "激活失败，服务器错误！（错误码：" + state + "）");
		return false;
	}

	/// <summary>
	/// Reads the status short first. The register window is looked up with an as-cast, so
	/// registerGUI is null when that window is not open; every use below checks for that.
	/// </summary>
	public void OnRegister(Message msg)
	{
		short state = msg.GetShort();
		UserRegisterGUI registerGUI = Control.guiManager.FindGUI(GUIDef.GUI_UserRegisterGUI) as UserRegisterGUI;
		if (state == MessageHandler.RET_SUCCESS)
		{
			isRegisterSuccess = true;
			// A quick register skips the success dialog. Per isQuickRegister's comment,
			// UserLoginGUI carries on with the login once isRegisterSuccess is true.
			if (!isQuickRegister)
			{
				// The name in the success dialog comes from the register window when it is open,
				// and otherwise falls back to PlayerManager.strLoginAccount.
				string name = registerGUI != null ? registerGUI.GetUsername() : PlayerManager.strLoginAccount;
				Control.guiManager.OpenGUI(new QuestionGUI(string.Format("账号{0}注册成功！", name), new RegisterSuccessInfo()));
			}
			return;
		}
		// Any failure clears isQuickRegister, so a later normal register shows its success dialog
		// even if the failed attempt was a quick one.
		isQuickRegister = false;
		if (state == MessageHandler.RET_ERROR)
		{
			// RET_ERROR means the account name is taken. The window's input is cleared, if the
			// window is open, before the tip is shown.
			if (registerGUI != null)
			{
				registerGUI.ClearEditContent();
			}
			Tip("该账号已被注册！");
		}
		else
		{
			Tip("注册失败，服务器错误！（错误码：" + state + "）");
		}
	}

	/// <summary>
	/// A successful change sets UserLoginGUI.isModifySuccess and opens a dialog whose
	/// SaveAccountAndPwd action, of type ModifySave, carries the account and the new password.
	/// </summary>
	public void OnModifyPassword(Message msg)
	{
		short state = msg.GetShort();
		if (state == MessageHandler.RET_SUCCESS)
		{
			ModifyPasswordGUI gui = Control.guiManager.FindGUI(GUIDef.GUI_ModifyPasswordGUI) as ModifyPasswordGUI;
			// When ModifyPasswordGUI is not open, the pair falls back to
			// UserLoginGUI.modifyUserName with an empty password. Indexes 0 and 1 are read below,
			// so GetUserAndPwd must return at least two entries.
			string[] userAndPwd = gui != null ? gui.GetUserAndPwd() : new string[] { UserLoginGUI.modifyUserName, string.Empty };
			// The success flag is set before the dialog opens, so it is already true by the time
			// the dialog's action runs.
			UserLoginGUI.isModifySuccess = true;
			Control.guiManager.OpenGUI(new QuestionGUI("密码修改成功！", new SaveAccountAndPwd(SaveAccountAndPwd.EnumSaveAccountType.ModifySave, userAndPwd[0], userAndPwd[1])));
		}
		else
		{
			// RET_ERROR covers both a wrong account and a wrong old password in one message. Other
			// codes are printed in the text.
			Tip(state == MessageHandler.RET_ERROR ? "账号或原密码错误！" : "修改密码失败，服务器错误！（错误码：" + state + "）");
		}
	}

	public void OnFindPassword(Message msg)
	{
		// Success closes the email window. Any failure leaves it open with its input, so the
		// entries can be corrected and sent again.
		short state = msg.GetShort();
		if (state == MessageHandler.RET_SUCCESS)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_FoundPwdByEmailGUI);
			Tip("密码已发送到您的绑定邮箱，请查收！");
		}
		else
		{
			Tip(state == MessageHandler.RET_ERROR ? "账号与绑定邮箱不符！" : "找回密码失败，服务器错误！（错误码：" + state + "）");
		}
	}

	/// <summary>The server ended this login (e.g. the account logged in elsewhere).</summary>
	public void OnLoginOut(int result)
	{
		// The connection is closed before the dialog opens. The game server cannot be used again
		// until the QuitAccount action starts a new login.
		Control.netManager.CloseConnect();
		// The server's result number is shown in parentheses at the end of the text, so a result
		// of 2 reads "…（2）".
		Control.guiManager.OpenGUI(new QuestionGUI(string.Format("账号已下线，请重新登录！（{0}）", result), new QuitAccount()));
	}
	#endregion

	/// <summary>Every game reply and push, by code.</summary>
	public void OnMessage(int type, Message msg)
	{
		// The codes come from MessageInfo1 through MessageInfo7. They are constants in a C#
		// switch, so two equal codes are a compile error rather than a silent overlap. A reply to
		// a request calls its manager with isReq false, defaults in the middle and msg last.
		// Server pushes call a method that takes only the message.
		switch (type)
		{
		// The network check reply goes to the player manager first in the list. The order of cases
		// has no effect on dispatch.
		case MessageInfo5.S2C_CHECK_NETWORK: Control.playerManager.HandleCheckNetwrok(false, msg); break;
		// Binding and unbinding answers go to the player manager, not to the login-side handlers
		// above. They arrive over the game connection.
		case MessageInfo1.S2C_BINDING_ACCOUNT: Control.playerManager.BindingAccount(false, default, default, msg); break;
		case MessageInfo1.S2C_UNBINDING_ACCOUNT: Control.playerManager.UnBindingAccount(false, default, msg); break;
		case MessageInfo1.S2C_INIT_ROLE_LIST: Control.playerManager.InitRoleList(false, msg); break;
		case MessageInfo1.S2C_CREATE_ROLE: Control.playerManager.CreateRole(false, default, default, msg); break;
		case MessageInfo1.S2C_DELETE_ROLE: Control.playerManager.DeleteRole(false, default, msg); break;
		case MessageInfo1.S2C_RANDOM_NICKNAME: Control.playerManager.RandomNickname(false, default, msg); break;
		// The INIT_SYN code is answered by InitGame, which reads the initial game state the server
		// sends after a role is chosen.
		case MessageInfo1.S2C_INIT_SYN: Control.playerManager.InitGame(false, msg); break;
		case MessageInfo1.S2C_INIT_UPDATE_LOG: Control.dailyLoginManager.InitPostData(false, msg); break;
		case MessageInfo1.S2C_UPDATE_PLAYER_ATTR: Control.playerManager.UpdatePlayerAttribute(false, msg); break;
		case MessageInfo1.S2C_UPDATE_PLAYER_ECONOMIC: Control.playerManager.UpdatePlayerEconomicValue(false, default, msg); break;
		// Level-up and rank-up are pushes. PlayerLevelUp and PlayerDuanWeiUp take the message
		// alone, with no isReq flag.
		case MessageInfo1.S2C_PLAYER_LEVELUP: Control.playerManager.PlayerLevelUp(msg); break;
		case MessageInfo1.S2C_UPGRADE_DUANWEI: Control.playerManager.PlayerDuanWeiUp(msg); break;
		// Opening a checkpoint is a push read by a static FubenManager method. Several managers
		// here are reached by class name rather than through a Control field.
		case MessageInfo2.S2C_OPEN_GUANQIA: FubenManager.HandleOpenCheckpoint(msg); break;
		case MessageInfo1.S2C_MODIFY_NAME_COST: Control.playerManager.GetModifyNameCost(false, msg); break;
		case MessageInfo1.S2C_MODIFY_PLAYER_NAME: Control.playerManager.ModifyRoleName(false, default, msg); break;
		case MessageInfo6.S2C_REFRESH_TILI: Control.playerManager.HandleRefreshTili(false, msg); break;
		case MessageInfo6.S2C_BUY_SHUZHI: Control.playerManager.HandleBuyShuZhi(false, default, msg); break;
		case MessageInfo5.S2C_GET_RECHARGE_LIST: Control.rechargeManager.GetRechargeList(false, msg); break;
		case MessageInfo5.S2C_GET_RECHARGE_ORDER: Control.rechargeManager.GetRechargeOrder(false, default, msg); break;
		case MessageInfo5.S2C_SYNC_ZUANSHI: Control.rechargeManager.SyncDiamond(false, msg); break;
		case MessageInfo1.S2C_INIT_SHENGWANG_LEVEL: Control.playerManager.InitShengWangLevel(false, msg); break;
		case MessageInfo1.S2C_MODIFY_GUILD_NAME: Control.playerManager.ModifyGuildName(false, default, msg); break;
		case MessageInfo1.S2C_OTHER_PLAYER_DATA: Control.playerManager.RequestOtherPlayerData(false, default, msg); break;
		case MessageInfo2.S2C_SKILL_GET_LIST: Control.playerManager.HandleGetSkillList(false, msg); break;
		case MessageInfo2.S2C_SKILL_LEARN: Control.playerManager.HandleLearnSkill(false, default, msg); break;
		case MessageInfo2.S2C_SKILL_EQUIP: Control.playerManager.HandleEquipSkill(false, default, msg); break;
		case MessageInfo2.S2C_SKILL_UPGRADE: Control.playerManager.HandleUpgradeSkill(false, default, msg); break;
		case MessageInfo2.S2C_SKILL_UPDATE_ADDITION: Control.playerManager.HandleUpdateSkillAddition(false, msg); break;
		case MessageInfo2.S2C_BUY_ENTER_TIME: FubenManager.HandleBuyEnterTime(false, default, default, msg); break;
		case MessageInfo6.S2C_GET_BUY_SHUZHI_INFO: Control.playerManager.HandleGetBuyShuZhiInfo(false, msg); break;
		case MessageInfo6.S2C_FASHION_DRESS_SYN: Control.playerManager.HandleFashionDressSyn(msg); break;
		case MessageInfo4.S2C_ROLE_GET_PROFROFESION: SocialManager.GetRoleProfession(false, default, msg); break;
		case MessageInfo1.S2C_CHANGE_EQUIPMENT: Control.equipmentManager.ChangeEquipment(false, default, default, msg); break;
		case MessageInfo1.S2C_STRONG_EQUIPMENT: Control.equipmentManager.StrengthenEquipment(false, default, msg); break;
		case MessageInfo1.S2C_HIT_STARS: Control.equipmentManager.HitStars(false, default, msg); break;
		case MessageInfo1.S2C_INSERT_STONES: Control.equipmentManager.InsertStones(false, default, default, default, msg); break;
		case MessageInfo1.S2C_STONES_REMOVED: Control.equipmentManager.StonesRemoved(false, default, default, msg); break;
		case MessageInfo1.S2C_STONES_COMPOSE: Control.equipmentManager.StonesCompose(false, default, default, default, msg); break;
		case MessageInfo1.S2C_EQUIP_JULING: Control.equipmentManager.EquipJuLing(false, default, msg); break;
		case MessageInfo1.S2C_TILIAN_LINGQI: Control.equipmentManager.EquipLingQiTiLian(false, default, msg); break;
		case MessageInfo1.S2C_EQUIP_FENGLING: Control.equipmentManager.EquipFengLing(false, default, default, msg); break;
		case MessageInfo1.S2C_LEVELUP_LINGXING: Control.equipmentManager.LevelUpLingXing(false, default, default, msg); break;
		// InitSelectProps is the one handler whose isReq flag is its second argument. A default
		// comes first, so the usual "false first" pattern does not hold here.
		case MessageInfo1.S2C_GET_PROPS: Control.packageManager.InitSelectProps(default, false, default, default, default, msg); break;
		case MessageInfo1.S2C_THROW_PROPS: Control.packageManager.ThrowProps(false, default, default, msg); break;
		// These two use-item answers go to the athletics-team and arena managers rather than the
		// package manager, because those managers read their own item results.
		case MessageInfo6.S2C_USE_JIFEN_SHANGXIAN: Control.athleticsTeamManager.HandleUseJifenShangxian(false, default, default, msg); break;
		case MessageInfo6.S2C_USE_TISHEN: Control.arenaManager.HandleUseTishen(false, default, default, msg); break;
		case MessageInfo1.S2C_USE_TREASURE_BOX: Control.packageManager.UseTreasureBox(false, default, default, msg); break;
		case MessageInfo1.S2C_USE_GUILD_PROP: GuildManager.UseGuildProp(false, default, default, msg); break;
		case MessageInfo1.S2C_PROPS_TIME_OUT: Control.packageManager.PropsTimeOut(false, default, msg); break;
		case MessageInfo1.S2C_INIT_PACKAGE: Control.packageManager.InitPackageData(false, default, msg); break;
		case MessageInfo1.S2C_EXPAND_PACKAGE: Control.packageManager.ExpandPackage(false, default, default, msg); break;
		case MessageInfo1.S2C_SPLIT_PROPS: Control.packageManager.SplitProps(false, default, default, default, msg); break;
		case MessageInfo1.S2C_MOVE_PROPS: Control.packageManager.MoveProps(false, default, default, msg); break;
		case MessageInfo1.S2C_ARRANGE_PACKAGE: Control.packageManager.ArrangePackage(false, default, msg); break;
		// PackageChange is a push that takes only the message, unlike the request answers around
		// it.
		case MessageInfo1.S2C_PACKAGE_CHANGE: Control.packageManager.PackageChange(msg); break;
		case MessageInfo1.S2C_PROPS_EXTRACT: Control.packageManager.PropsExtract(false, default, default, msg); break;
		case MessageInfo7.S2C_GET_SHILIAN: Control.trialsManager.GetAllTowerInfoDate(false, msg); break;
		case MessageInfo7.S2C_REFRESH_SHILIAN: TrialsManager.RefeshTrialsTask(false, msg); break;
		case MessageInfo7.S2C_START_SHILIAN: TrialsManager.StartTrial(false, default, msg); break;
		case MessageInfo2.S2C_MOP_UP: FubenManager.HandleMopUp(false, default, default, msg); break;
		case MessageInfo5.S2C_TASK_INIT: Control.taskManager.InitTask(false, msg); break;
		case MessageInfo5.S2C_TASK_ACCEPT: Control.taskManager.AcceptTask(false, default, msg); break;
		case MessageInfo5.S2C_TASK_EVENT: Control.taskManager.TaskEventState(false, default, default, default, msg); break;
		// Task event syncing is a push that takes only the message. TaskEventState, just above, is
		// the answer to a request.
		case MessageInfo5.S2C_TASK_SYNC_EVENT: Control.taskManager.SyncTaskEvent(msg); break;
		case MessageInfo5.S2C_TASK_FINISH: Control.taskManager.FinishTask(false, default, default, msg); break;
		case MessageInfo5.S2C_TASK_DAILY_AWARD: Control.taskManager.DailyAward(false, default, msg); break;
		case MessageInfo5.S2C_TASK_REFRESH_COMPETE: Control.taskManager.RefreshCompete(false, msg); break;
		case MessageInfo6.S2C_GET_ARENA_INFO: Control.athleticsTeamManager.HandleGetArenaInfo(false, default, msg); break;
		case MessageInfo6.S2C_CREATE_ARENA: Control.athleticsTeamManager.HandleCreateArena(false, default, msg); break;
		case MessageInfo6.S2C_LEAVE_ARENA: Control.athleticsTeamManager.HandleLeaveArena(false, msg); break;
		case MessageInfo6.S2C_INVITE_ARENA: Control.athleticsTeamManager.HandleInviteArena(false, default, msg); break;
		case MessageInfo6.S2C_REPLY_INVITE_ARENA: Control.athleticsTeamManager.HandleReplyInviteArena(false, default, default, default, msg); break;
		case MessageInfo6.S2C_FORCE_LEAVE_ARENA: Control.athleticsTeamManager.HandleForceLeaveArena(false, default, msg); break;
		case MessageInfo6.S2C_TRANSFER_ARENA_LEADER: Control.athleticsTeamManager.HandleTransferArenaLeader(false, default, msg); break;
		// The arena info sync and the join-fight notice are pushes, so they take only the message.
		// The other arena codes here are request answers with isReq false.
		case MessageInfo6.S2C_SYNC_ARENA_INFO: Control.athleticsTeamManager.HandleSyncArenaInfo(msg); break;
		case MessageInfo6.S2C_MATCH_ARENA: Control.athleticsTeamManager.HandleMatchArena(false, default, msg); break;
		case MessageInfo6.S2C_NOTIFY_JOIN_ARENA_FIGHT: Control.athleticsTeamManager.HandleNotifyJoinArenaFight(msg); break;
		case MessageInfo6.S2C_JOIN_ARENA_FIGHT: Control.athleticsTeamManager.HandleJoinArenaFight(false, msg); break;
		case MessageInfo6.S2C_REPORT_ARENA_RESULT: Control.athleticsTeamManager.HandleReportArenaResult(false, msg); break;
		case MessageInfo6.S2C_NOTIFY_ARENA_JINJI: Control.athleticsTeamManager.HandleNotifyArenaJinji(false, msg); break;
		case MessageInfo4.S2C_GUILD_GET_BASE_DATA: GuildManager.GetGuildBaseData(false, msg); break;
		case MessageInfo4.S2C_GUILD_INIT_INFO: GuildManager.InitGuildInfo(false, msg); break;
		case MessageInfo4.S2C_GUILD_GET_MEMBERS: GuildManager.GetGuildMembers(false, default, msg); break;
		case MessageInfo4.S2C_GUILD_GET_RANK: GuildManager.GetGuildsRanks(false, msg); break;
		case MessageInfo4.S2C_GUILD_GET_CREATE_EVENTS: GuildManager.GetGuildCreateEvents(false, msg); break;
		case MessageInfo4.S2C_GUILD_CREATE: GuildManager.CreateGuild(false, default, msg); break;
		case MessageInfo4.S2C_GUILD_RESPONSE_CREATE: GuildManager.ResponseGuildCreateEvent(false, default, msg); break;
		// The guild create result, camp change and upgrade are pushes handled by HandleX methods
		// that take only the message. The request-style GuildManager methods nearby still get
		// false and defaults.
		case MessageInfo4.S2C_GUILD_CREATE_RESULT: GuildManager.HandleGuildCreateResult(msg); break;
		case MessageInfo4.S2C_GUILD_CHANGE_CAMP_RESULT: GuildManager.HandleGuildChangeCamp(msg); break;
		case MessageInfo4.S2C_GUILD_QUIT: GuildManager.QuitGuild(false, msg); break;
		case MessageInfo4.S2C_GUILD_APPLY_JOIN: GuildManager.ApplyJoinGuild(false, default, msg); break;
		case MessageInfo4.S2C_GUILD_GET_APPLYS: GuildManager.GetGuildApplys(false, msg); break;
		case MessageInfo4.S2C_GUILD_INVITE_PLAYER: GuildManager.InvitePlayerJoinGuild(false, default, msg); break;
		case MessageInfo4.S2C_GUILD_ANSWER_INVITE: GuildManager.AnswerInviteJoinGuildEvent(false, default, default, default, msg); break;
		case MessageInfo4.S2C_GUILD_MANAGE_MEMBERS: GuildManager.ManageGuild(false, default, default, default, msg); break;
		case MessageInfo4.S2C_GUILD_GET_FLAGS: GuildManager.GetGuildFlags(false, msg); break;
		case MessageInfo4.S2C_GUILD_GRAB_FLAG: GuildManager.GrabGuildFlag(false, default, msg); break;
		case MessageInfo4.S2C_GUILD_UPGRADE: GuildManager.HandleUpdateGuild(msg); break;
		case MessageInfo4.S2C_GUILD_GET_BENEFIT_DATA: GuildManager.GetGuildBenefitData(false, msg); break;
		case MessageInfo4.S2C_GUILD_GET_TREASUTY_DATA: GuildManager.GetGuildTreasuryData(false, msg); break;
		case MessageInfo4.S2C_GUILD_DRAW_LOTTERY: GuildManager.DrawLottery(false, msg); break;
		case MessageInfo4.S2C_GUILD_ENJOY_SPA: GuildManager.EnjoyGuildSPA(false, default, msg); break;
		case MessageInfo4.S2C_GUILD_GET_BENEFIT: GuildManager.PickGuildBenefit(false, default, msg); break;
		case MessageInfo4.S2C_GUILD_GET_FACILITY_DATA: GuildManager.GetGuildFacilityData(false, msg); break;
		case MessageInfo4.S2C_GUILD_UPGRADE_FACILITY: GuildManager.UpgradeGuildFacility(false, default, msg); break;
		case MessageInfo4.S2C_GUILD_GET_ACTIVITIES_DATA: GuildManager.GetGuildActivitiesData(false, msg); break;
		case MessageInfo4.S2C_OPEN_GUILD_HOME_LOOT: GuildManager.OpenGuildHomeLoot(false, default, msg); break;
		case MessageInfo4.S2C_OPEN_GUILD_HOME_BOSS: GuildManager.OpenGuildHomeBoss(false, msg); break;
		// The robber defence code is routed to HandleHomeBeRobNotify, a push reader, even though
		// the label looks like a request answer.
		case MessageInfo4.S2C_DEFEND_GUILD_HOME_ROBBER: GuildManager.HandleHomeBeRobNotify(msg); break;
		case MessageInfo4.S2C_LOGIN_GUILD_HOME: GuildManager.LoginGuildHome(false, default, msg); break;
		case MessageInfo4.S2C_GET_GUILD_HOME_BOSS_DATA: GuildManager.GetGuildHomeBossData(false, msg); break;
		case MessageInfo4.S2C_GET_GUILD_HOME_ROBBER_DATA: GuildManager.GetGuildHomeRobberData(false, msg); break;
		case MessageInfo4.S2C_GUILD_HOME_BOSS_RESULT: GuildManager.HandleHomeBossResult(msg); break;
		case MessageInfo4.S2C_GUILD_HOME_ROBBER_RESULT: GuildManager.HandleHomeRoberResult(msg); break;
		case MessageInfo4.S2C_GUILD_HOME_LOOT_RESULT: GuildManager.HandleHomeLootResult(msg); break;
		case MessageInfo4.S2C_GUILD_TREASURY_LOG_NOTIFY: GuildManager.HandleTreasuryLogNotify(msg); break;
		case MessageInfo4.S2C_GET_GUILD_MATCH_INFO: GuildManager.GetGuildMatchInfo(false, msg); break;
		case MessageInfo4.S2C_BET_GUILD_MATCH: GuildManager.BetGuildMatch(false, default, default, msg); break;
		case MessageInfo4.S2C_PICK_GUILD_BET_AWARD: GuildManager.PickBetReward(false, msg); break;
		case MessageInfo4.S2C_GUILD_MATCH_NOTIFY: GuildManager.HandleGuildMatchNotify(msg); break;
		case MessageInfo4.S2C_GET_GUILD_TEAM_INFO: GuildManager.GetGuildTeamInfo(false, default, msg); break;
		case MessageInfo4.S2C_STOP_GUILD_TEAM_INFO: GuildManager.StopGuildTeamInfo(false, default, msg); break;
		case MessageInfo4.S2C_GUILD_TEAM_INFO_NOTIFY: GuildManager.HandleGuildTeamNotify(msg); break;
		case MessageInfo4.S2C_JOIN_GUILD_TEAM: GuildManager.JoinGuildTeam(false, default, msg); break;
		case MessageInfo4.S2C_LEAVE_GUILD_TEAM: GuildManager.LeaveGuildTeam(false, default, msg); break;
		case MessageInfo4.S2C_KICK_GUILD_TEAM: GuildManager.KickGuildTeam(false, default, default, msg); break;
		case MessageInfo4.S2C_GUILD_MATCH_RESULT: GuildManager.HandleBattleResult(msg); break;
		case MessageInfo4.S2C_IMPEACH_GUILD_LEADER: GuildManager.ImpeachGuildLeader(false, msg); break;
		case MessageInfo5.S2C_HEROSOUL_INIT: Control.heroSoulManager.Init(false, msg); break;
		// The hero-soul handlers are named after their codes in capitals but follow the same
		// (false, defaults, msg) pattern.
		case MessageInfo5.S2C_HEROSOUL_CHANGE_VALUE: Control.heroSoulManager.CHANGE_VALUE(false, default, default, msg); break;
		case MessageInfo5.S2C_HEROSOUL_DRAG_SKILL: Control.heroSoulManager.DRAG_SKILL(false, default, default, msg); break;
		case MessageInfo5.S2C_HEROSOUL_SWALLOW: Control.heroSoulManager.SWALLOW(false, default, default, msg); break;
		case MessageInfo5.S2C_HEROSOUL_ACTIVATE: Control.heroSoulManager.ACTIVATE(false, default, msg); break;
		case MessageInfo6.S2C_GET_FASHION_INFO: Control.fashionManager.HandleGetFashionInfo(false, msg); break;
		case MessageInfo6.S2C_COMPOSITE_FASHION: Control.fashionManager.HandleCompositeFashion(false, default, msg); break;
		case MessageInfo6.S2C_STRENGTHEN_FASHION: Control.fashionManager.HandleStrengthenFashion(false, default, msg); break;
		case MessageInfo6.S2C_CHANGE_FASHION: Control.fashionManager.HandleChangeFashion(false, default, default, msg); break;
		case MessageInfo6.S2C_DELETE_FASHION: Control.fashionManager.HandleDeleteFashion(false, default, default, msg); break;
		case MessageInfo6.S2C_USE_FASHION: Control.fashionManager.HandleUseFashion(false, default, msg); break;
		case MessageInfo6.S2C_SPLIT_FASHION: Control.fashionManager.HandleSplitFashion(false, default, msg); break;
		case MessageInfo4.S2C_MAGICWEAPON_INIT: MagicWeaponManager.Init(false, msg); break;
		case MessageInfo4.S2C_MAGICWEAPON_BAPTIZE: MagicWeaponManager.Baptize(false, default, default, msg); break;
		case MessageInfo4.S2C_MAGICWEAPON_EQUIP: MagicWeaponManager.Equip(false, default, default, default, msg); break;
		case MessageInfo4.S2C_MAGICWEAPON_SUMMON: MagicWeaponManager.Summon(false, default, default, msg); break;
		case MessageInfo4.S2C_MAGICWEAPON_FEED: MagicWeaponManager.Feed(false, default, default, default, msg); break;
		case MessageInfo4.S2C_INIT_FUBEN_REWARD: MagicWeaponManager.InitFuBenReward(false, default, msg); break;
		case MessageInfo1.S2C_INIT_VIP_DATA: Control.vipManager.InitVipPermission(false, msg); break;
		case MessageInfo1.S2C_INIT_VIP_AWARD: Control.vipManager.InitVipRewardData(false, msg); break;
		case MessageInfo1.S2C_GET_VIP_AWARD: Control.vipManager.GetVipReward(false, default, msg); break;
		// The load-scene code is read by SceneManager.LoginScene with the message alone.
		case MessageInfo1.S2C_LOAD_SCENE: Control.sceneManager.LoginScene(msg); break;
		case MessageInfo2.S2C_LOGIN_FUBEN: FubenManager.HandleLoginCheckpoint(false, default, msg); break;
		case MessageInfo2.S2C_LOGIN_FUBEN_ERROR: FubenManager.HandleLoginCheckpointFailed(msg); break;
		case MessageInfo4.S2C_GATE_TRANSMIT: TransmitManager.GateTransmit(false, default, default, msg); break;
		case MessageInfo2.S2C_LOGOUT_FUBEN: FubenManager.HandleExitCheckpoint(false, msg); break;
		case MessageInfo2.S2C_GET_ALL_PIANZHANF_INFO: FubenManager.HandleInitChapterInfo(false, msg); break;
		case MessageInfo7.S2C_GET_ALL_TAFANG_INFO: Control.towerManager.GetAllTowerInfoDate(false, msg); break;
		case MessageInfo2.S2C_GET_FUBEN_INFO: FubenManager.HandleGetCheckpointData(false, default, msg); break;
		case MessageInfo2.S2C_GET_TEAMZONE_INFO: FubenManager.HandleInitTeamzoneInfo(false, msg); break;
		case MessageInfo2.S2C_CREATE_TEAM: TeamManager.HandleCreateTeam(false, default, msg); break;
		case MessageInfo2.S2C_EXIT_TEAM: TeamManager.HandleExitTeam(false, msg); break;
		case MessageInfo2.S2C_TEAM_INVITE: TeamManager.HandleTeamInvite(false, default, default, msg); break;
		case MessageInfo2.S2C_REPLY_TEAM_INVITE: TeamManager.HandleReplyTeamInvite(false, default, default, default, msg); break;
		case MessageInfo2.S2C_JOIN_TEAM: TeamManager.HandleJoinTeam(false, default, default, msg); break;
		case MessageInfo2.S2C_ENFORCE_EXIT_TEAM: TeamManager.HandleEnforceExitTeam(false, default, msg); break;
		case MessageInfo2.S2C_QUICK_JOIN_TEAM: TeamManager.HandleQucikJoinTeam(false, default, msg); break;
		case MessageInfo2.S2C_TEAM_INVITE_AI: TeamManager.HandleTeamAIInvite(false, default, default, default, msg); break;
		case MessageInfo2.S2C_GET_AI_TEAM_INFO: TeamManager.HandleGetAiTeamInfo(false, msg); break;
		case MessageInfo6.S2C_GET_LEITAI_INFO: Control.arenaManager.HandleGetLeiTaiInfo(false, msg); break;
		case MessageInfo6.S2C_NOTIFY_SIGNUP_LEITAI: Control.arenaManager.HandleNotifySignupLeiTai(false, msg); break;
		case MessageInfo6.S2C_SIGNUP_LEITAI: Control.arenaManager.HandleSignupLeiTai(false, msg); break;
		case MessageInfo6.S2C_NOTIFY_JOIN_LEITAI: Control.arenaManager.HandleNotifyJoinLeiTai(false, msg); break;
		case MessageInfo6.S2C_JOIN_LEITAI: Control.arenaManager.HandleJoinLeiTai(false, default, msg); break;
		case MessageInfo6.S2C_LEITAI_FIGHT_RESULT: Control.arenaManager.HandleLeiTaiFightResult(false, msg); break;
		case MessageInfo6.S2C_EXIT_LEITAI: Control.arenaManager.HandleExitLeiTai(false, msg); break;
		// The scene and checkpoint frame updates are pushes that take only the message. NPC talk,
		// between them, also takes only the message.
		case MessageInfo2.S2C_SCENE_FRAME_UPDATE: Control.sceneManager.HandleSceneFrameUpdate(msg); break;
		case MessageInfo3.S2C_NPC_TALK: Control.npcManager.AcceptNPCTalk(msg); break;
		case MessageInfo2.S2C_FUBEN_FRAME_UPDATE: Control.sceneManager.HandleFubenFrameUpdate(msg); break;
		case MessageInfo2.S2C_PICK_DROPS: Control.sceneManager.HandlePickDrops(false, default, msg); break;
		case MessageInfo1.S2C_HPMP_MEDICINE_USED: Control.packageManager.UseHpMedicine(false, default, msg); break;
		// The only cases that pass a literal other than false, default or null: the plain revive
		// code passes 0 and the extended revive code passes 1, and HandleRelive reads that
		// argument.
		case MessageInfo2.S2C_REVIVE: FubenManager.HandleRelive(false, 0, msg); break;
		case MessageInfo2.S2C_REVIVE_EX: FubenManager.HandleRelive(false, 1, msg); break;
		case MessageInfo2.S2C_DIVORCE_STUCK: Control.playerManager.HandleDivorceStuck(false, msg); break;
		// Pet and mount handlers are reached through the static PlayerManager.petManager and
		// PlayerManager.mountManager fields, not through the Control.playerManager instance.
		case MessageInfo2.S2C_PET_CALL: PlayerManager.petManager.HandleCallPet(false, default, msg); break;
		case MessageInfo1.S2C_INIT_DAILY_LOGIN: Control.dailyLoginManager.InitDailyLoginData(false, msg); break;
		case MessageInfo1.S2C_DAILY_LOGIN: Control.dailyLoginManager.HandleSign(false, msg); break;
		case MessageInfo1.S2C_DAILY_REPAIR: Control.dailyLoginManager.HandleRepairSign(false, default, msg); break;
		case MessageInfo1.S2C_GET_MONTH_REWARD: Control.dailyLoginManager.GetMonthLoginReward(false, default, msg); break;
		case MessageInfo1.S2C_GET_DAILY_REWARD: Control.dailyLoginManager.GetDailyLoginReward(false, default, msg); break;
		case MessageInfo1.S2C_GET_SEVENDAY_REWARD: Control.dailyLoginManager.GetSevenDayReward(false, default, msg); break;
		case MessageInfo1.S2C_GET_ONLINE_AWARD: Control.dailyLoginManager.GetOnLineAward(false, default, msg); break;
		case MessageInfo1.S2C_GET_OFFLINE_AWARD: Control.dailyLoginManager.GetOffLineReward(false, default, msg); break;
		case MessageInfo6.S2C_RECHARGE_CARD_LIST: Control.monthCardManager.HandleInitMonthCard(false, msg); break;
		case MessageInfo6.S2C_GET_RECHARGE_CARD: Control.monthCardManager.HandleGetMonthCardReward(false, default, msg); break;
		case MessageInfo1.S2C_GET_REWARD_SHOW_INFO: Control.dailyLoginManager.GetRewardsShowInfo(false, default, default, msg); break;
		case MessageInfo1.S2C_SEND_CDKEY: Control.dailyLoginManager.SendCDKeyGetRewards(false, default, msg); break;
		case MessageInfo2.S2C_GET_PIANZHANG_AWARD: FubenManager.HandleGetChapterAward(false, default, default, msg); break;
		// Team data init and team sync are pushes that take only the message. The team request
		// answers above are handled by methods with isReq false.
		case MessageInfo2.S2C_INIT_TEAM_DATA: TeamManager.HandleInitTeamData(msg); break;
		case MessageInfo2.S2C_TEAM_SYN: TeamManager.HandleSyncTeam(msg); break;
		case MessageInfo1.S2C_ROLE_EXIT_GAME: Control.playerManager.RoleExitGame(false, msg); break;
		case MessageInfo4.S2C_RANK_INIT: RankManager.InitRankBoards(false, msg); break;
		case MessageInfo4.S2C_RANK_GET_DATA: RankManager.GetRankData(false, default, msg); break;
		case MessageInfo4.S2C_RANK_INIT_ACTIVITIES: RankManager.InitRankActivity(false, msg); break;
		case MessageInfo4.S2C_RANK_COLLECT_REWARD: RankManager.CollectActivityReward(false, default, msg); break;
		case MessageInfo6.S2C_INIT_DIG: Control.digTreasureManager.HandleInitDig(false, default, msg); break;
		case MessageInfo6.S2C_EXIT_DIG: Control.digTreasureManager.HandleExitDig(false, msg); break;
		case MessageInfo6.S2C_DIG: Control.digTreasureManager.HandleDig(false, default, default, msg); break;
		case MessageInfo4.S2C_HONOR_INIT: HonorManager.Init(false, msg); break;
		case MessageInfo4.S2C_HONOR_WEAR: HonorManager.ActiveHonor(false, default, default, msg); break;
		case MessageInfo4.S2C_HONOR_EQUIP: HonorManager.SaveToShow(false, default, msg); break;
		case MessageInfo4.S2C_HONOR_USE_PROP: HonorManager.UseProp(false, default, msg); break;
		case MessageInfo2.S2C_PET_GET_ALL: PlayerManager.petManager.HandleGetAllPet(false, msg); break;
		case MessageInfo2.S2C_PET_RESET_APTITUDE: PlayerManager.petManager.HandleResetAptitude(false, default, msg); break;
		case MessageInfo2.S2C_PET_UP_EQUIPMENT: PlayerManager.petManager.HandleLevelUpEquipment(false, default, msg); break;
		case MessageInfo2.S2C_PET_USE_PROP: PlayerManager.petManager.HandleUseProp(false, default, default, default, msg); break;
		case MessageInfo2.S2C_PET_COMPOSE: PlayerManager.petManager.HandleComposePet(false, default, default, msg); break;
		case MessageInfo2.S2C_PET_SET_STATE: PlayerManager.petManager.HandleSetState(false, default, default, msg); break;
		case MessageInfo2.S2C_PET_ATTR_SYN: PlayerManager.petManager.HandleAttrSync(msg); break;
		case MessageInfo2.S2C_PET_CHANGE_NAME: PlayerManager.petManager.HandleChangeName(false, default, default, msg); break;
		case MessageInfo2.S2C_PET_RELEASE: PlayerManager.petManager.HandleRealesePet(false, default, msg); break;
		case MessageInfo2.S2C_PET_USE_EGG: PlayerManager.petManager.HandleUseEgg(false, default, msg); break;
		case MessageInfo2.S2C_PET_LEARN_SKILL: PlayerManager.petManager.HandleLearnSkill(false, default, default, msg); break;
		case MessageInfo2.S2C_PET_EXPE: PlayerManager.petManager.HandleGetExpe(false, msg); break;
		case MessageInfo2.S2C_PET_CHECK: PlayerManager.petManager.HandleCheckPet(false, default, default, msg); break;
		case MessageInfo4.S2C_CHAT_BASE_PARAM: ChatSystemManager.Init(false, msg); break;
		case MessageInfo4.S2C_CHAT_GETPHRASES: ChatSystemManager.GetPhrases(false, msg); break;
		case MessageInfo4.S2C_CHAT_EDITPHRASES: ChatSystemManager.EditPhrases(false, default, default, msg); break;
		// The chat feedback answer reuses SendChatMessage with isReq false, four defaults, the
		// message, and null as a trailing argument after msg. The trumpet answer below passes null
		// after msg in the same way.
		case MessageInfo4.S2C_GET_CHATFEEDBACK: ChatSystemManager.SendChatMessage(false, default, default, default, default, msg, null); break;
		// Chat, system and trumpet messages from other players are pushes, read by HandleX methods
		// that take only the message.
		case MessageInfo4.S2C_GET_CHATMESSAGE: ChatSystemManager.HandleChatMessage(msg); break;
		case MessageInfo4.S2C_GET_SYSTEMMESSAGE: ChatSystemManager.HandleSystemMessage(msg); break;
		case MessageInfo4.S2C_POST_TRUMPETMESSAGE: ChatSystemManager.SendTrumpetMessage(false, default, msg, null); break;
		case MessageInfo4.S2C_GET_TRUMPETMESSAGE: ChatSystemManager.HandleTrumpetMessage(msg); break;
		case MessageInfo4.S2C_MAIL_POST: MailManager.SendMail(false, default, msg); break;
		// The new-mail notice is a push. The other mail codes are answers to mail requests.
		case MessageInfo4.S2C_MAIL_NEWNOTIFY: MailManager.HandleNewMailNotify(msg); break;
		case MessageInfo4.S2C_MAIL_GETLIST: MailManager.GetMailList(false, default, msg); break;
		case MessageInfo4.S2C_MAIL_GETCONTENT: MailManager.GetMailContent(false, default, msg); break;
		case MessageInfo4.S2C_MAIL_PICKATTACHMENT: MailManager.PickAttachment(false, default, msg); break;
		case MessageInfo4.S2C_SOCIAL_INIT: SocialManager.Init(false, msg); break;
		case MessageInfo4.S2C_SOCIAL_ADD: SocialManager.Add(false, default, default, default, msg); break;
		case MessageInfo4.S2C_SOCIAL_DEL: SocialManager.Del(false, default, default, msg); break;
		// The online notice and "added by someone" notice are pushes. The other social codes are
		// request answers.
		case MessageInfo4.S2C_SOCIAL_ONLINE: SocialManager.HandleLoginNotify(msg); break;
		case MessageInfo4.S2C_SOCIAL_LIST: SocialManager.GetList(false, default, default, default, msg); break;
		case MessageInfo4.S2C_SOCIAL_COUNT: SocialManager.GetCount(false, msg); break;
		case MessageInfo4.S2C_SOCIAL_ADDED: SocialManager.HandleAdded(msg); break;
		case MessageInfo4.S2C_SOCIAL_BLESS: SocialManager.SendBless(false, default, msg); break;
		case MessageInfo4.S2C_SOCIAL_INIT_PRECIOUS: SocialManager.InitPrecious(false, msg); break;
		case MessageInfo4.S2C_SOCIAL_COLLECT_PRECIOUS: SocialManager.CollectPrecious(false, msg); break;
		case MessageInfo4.S2C_SOCIAL_ROLE_SCENE: SocialManager.GetRoleScene(false, default, msg); break;
		case MessageInfo4.S2C_SOCIAL_SEND_FLOWER: SocialManager.SendFlower(false, default, default, msg); break;
		case MessageInfo4.S2C_SOCIAL_COLLECT_KILL: SocialManager.CollectKill(false, default, default, msg); break;
		case MessageInfo1.S2C_NPC_SELL_LIST: Control.businessManager.RequestNPCSellList(false, default, msg); break;
		case MessageInfo1.S2C_BUY_FROM_NPC: Control.businessManager.BuyFromNPC(false, default, default, default, msg); break;
		case MessageInfo1.S2C_PROPS_SELL: Control.businessManager.SoldToNPC(false, default, default, msg); break;
		case MessageInfo1.S2C_STORE_SELL_LIST: Control.businessManager.RequestStoreSellList(false, default, msg); break;
		case MessageInfo1.S2C_BUY_FROM_STORE: Control.businessManager.BuyFromStore(false, default, default, msg); break;
		case MessageInfo1.S2C_INIT_LUCKY_LOTTERY: Control.businessManager.InitLuckyLotteryData(false, msg); break;
		case MessageInfo1.S2C_START_LUCKY_LOTTERY: Control.businessManager.StartLuckyLottery(false, default, default, msg); break;
		case MessageInfo1.S2C_GET_LUCKY_BOX: Control.businessManager.GetLuckyBox(false, default, msg); break;
		case MessageInfo1.S2C_GET_LUCKY_LOGS: Control.businessManager.GetLuckyLogs(false, msg); break;
		// The auction list answer needs eight defaults between isReq and msg, matching
		// RequestAuctionList's sending parameters; only the flag and the message matter on this
		// path.
		case MessageInfo1.S2C_REQUEST_AUCTION_LIST: Control.businessManager.RequestAuctionList(false, default, default, default, default, default, default, default, default, msg); break;
		case MessageInfo1.S2C_PUT_ON_SHELF: Control.businessManager.PutOnTheShelf(false, default, default, default, default, msg); break;
		case MessageInfo1.S2C_REMOVED_FROM_SHELF: Control.businessManager.RemovedFromTheShelf(false, default, msg); break;
		case MessageInfo1.S2C_BUY_FROM_AUCTION: Control.businessManager.BuyFromAuction(false, default, msg); break;
		case MessageInfo1.S2C_MY_AUCTION_LIST: Control.businessManager.RequestMyAuctionList(false, msg); break;
		case MessageInfo1.S2C_INIT_AUCTION_PROPS: Control.businessManager.ViewAuctionProps(false, default, msg); break;
		case MessageInfo6.S2C_INIT_INVEST: Control.monthCardManager.HandleInitInvestActivity(false, msg); break;
		case MessageInfo6.S2C_GET_INVESTBACK: Control.monthCardManager.HandleGetInvestBack(false, default, msg); break;
		case MessageInfo6.S2C_INIT_HORDE: Control.hordeManager.HandleInitHorde(false, msg); break;
		case MessageInfo6.S2C_JOIN_HORDE: Control.hordeManager.HandleJoinHorde(false, default, msg); break;
		case MessageInfo6.S2C_TRANSFER_HORDE: Control.hordeManager.HandleTransferHorde(false, default, msg); break;
		case MessageInfo6.S2C_HORDE_VOTE_INIT: Control.hordeManager.HandleVoteInit(false, msg); break;
		case MessageInfo6.S2C_HORDE_VOTE: Control.hordeManager.HandleVote(false, default, msg); break;
		case MessageInfo6.S2C_HORDE_WELFARE_INIT: Control.hordeManager.HandleHordeWelfareInit(false, msg); break;
		case MessageInfo6.S2C_HORDE_TREASURE_INIT: Control.hordeManager.HandleHordeTreasureInit(false, msg); break;
		case MessageInfo6.S2C_HORDE_SWEEPSTAKE: Control.hordeManager.HandleSweepstake(false, msg); break;
		case MessageInfo6.S2C_HORDE_ACTIVITY_INIT: Control.hordeManager.HandleHordeActivityInit(false, msg); break;
		case MessageInfo5.S2C_GM_INIT_CMD_LIST: Control.gmSystemManager.HandleGMListMessage(false, msg); break;
		case MessageInfo5.S2C_GM_EXEC_CMD: Control.gmSystemManager.HandleGMExecMessage(false, msg); break;
		// The feedback answer goes to MailManager.SendFeedback, not to the GM or chat managers.
		case MessageInfo5.S2C_FEEDBACK: MailManager.SendFeedback(false, default, default, msg); break;
		case MessageInfo2.S2C_MOUNT_INIT_DATA: PlayerManager.mountManager.HandleInitMountInfo(false, msg); break;
		case MessageInfo2.S2C_MOUNT_TRAIN: PlayerManager.mountManager.HandleTrain(false, default, default, msg); break;
		case MessageInfo2.S2C_MOUNT_EVOLUTION: PlayerManager.mountManager.HandleEvolution(false, default, default, default, msg); break;
		case MessageInfo2.S2C_MOUNT_SUMMON: PlayerManager.mountManager.HandleSummon(false, default, default, default, msg); break;
		case MessageInfo2.S2C_MOUNT_USE_EGG: PlayerManager.mountManager.HandleUseCard(false, default, msg); break;
		case MessageInfo1.S2C_INIT_INVITE_REWARD: Control.dailyLoginManager.InitInviteReward(false, msg); break;
		case MessageInfo1.S2C_GET_INVITE_REWARD: Control.dailyLoginManager.GetInviteReward(false, default, msg); break;
		case MessageInfo1.S2C_INPUT_INVITE_CODE: Control.dailyLoginManager.InputInviteCode(false, default, msg); break;
		case MessageInfo5.S2C_ACTIVITY_NOTIFY: Control.scheduleHelperManager.ActivityNotify(false, msg); break;
		case MessageInfo6.S2C_PREROGATIVE_FUBEN_INIT: Control.prerogativeActivityManager.HandleInitPrerogativeFuben(false, msg); break;
		case MessageInfo6.S2C_PREROGATIVE_FUBEN_LOGIN: Control.prerogativeActivityManager.HandleLoginPrerogativeFuben(false, default, msg); break;
		case MessageInfo6.S2C_WINE_PARTY_INIT: Control.prerogativeActivityManager.HandleWuLinPartyInit(false, msg); break;
		case MessageInfo6.S2C_UPDATE_TOAST_TEXT: Control.prerogativeActivityManager.HandleUpateToastText(false, msg); break;
		case MessageInfo6.S2C_WINE_PARTY_RECHARGE: Control.prerogativeActivityManager.HandleWuLinPartyRecharge(false, msg); break;
		case MessageInfo6.S2C_WINE_PARTY_INVITE: Control.prerogativeActivityManager.HandleWuLinPartyInvite(false, default, default, msg); break;
		case MessageInfo6.S2C_WINE_PARTY_START: Control.prerogativeActivityManager.HandleWuLinPartyStart(false, msg); break;
		case MessageInfo6.S2C_KILL_MONSTERS_INIT: Control.prerogativeActivityManager.HandleKillMonstersInit(false, msg); break;
		case MessageInfo6.S2C_COLLECTION_INIT: Control.prerogativeActivityManager.HandleCollectionInit(false, msg); break;
		case MessageInfo6.S2C_GET_AWARDS: Control.prerogativeActivityManager.HandleGetAwards(false, default, default, msg); break;
		// The resource-reward manager is reached as Control.usrManager and its init method is
		// named INIT. These names are kept as they stand.
		case MessageInfo5.S2C_RESOURCE_INIT: Control.usrManager.INIT(false, msg); break;
		case MessageInfo5.S2C_RESOURCE_RECEIVE_REWARD: Control.usrManager.ReceiveReward(false, default, msg); break;
		case MessageInfo5.S2C_RECHARGE_AWARDS_INIT: Control.rechargeAwardsManager.Init(false, default, default, msg); break;
		case MessageInfo5.S2C_RECHARGE_AWARDS_GET_AWARDS: Control.rechargeAwardsManager.GetAwards(false, default, default, default, msg); break;
		case MessageInfo5.S2C_RECHARGE_AWARDS_NOTIFY: Control.rechargeAwardsManager.Notify(false, msg); break;
		case MessageInfo5.S2C_RECHARGE_AWARDS_RANKING: Control.rechargeAwardsManager.Ranking(false, default, msg); break;
		case MessageInfo5.S2C_RECHARGE_AWARDS_CONSUME: Control.rechargeAwardsManager.Consume(false, msg); break;
		case MessageInfo5.S2C_INIT_MYSTERY: Control.mysteryShopManager.Init(false, msg); break;
		case MessageInfo5.S2C_REFRESH_MYSTERY: Control.mysteryShopManager.Refresh(false, default, msg); break;
		case MessageInfo5.S2C_BUY_ITEM_MYSTERY: Control.mysteryShopManager.BuyItem(false, default, msg); break;
		case MessageInfo2.S2C_FLOP_CARD: FubenManager.HandleFlop(false, default, default, msg); break;
		// The attribute-cost sync and clear-scene codes are pushes that take only the message, and
		// they close the list.
		case MessageInfo2.S2C_ATTRS_COST_SYN: Control.playerManager.HandleAttrsCostSync(msg); break;
		case MessageInfo2.S2C_CLEAR_SCENE: FubenManager.HandleClearCheckpoint(msg); break;
		default:
			// A code with no case is logged through Debuger and dropped. A new server message does
			// nothing until a case for it is added above.
			Debuger.Log("MessageEvents: no reader for message " + type);
			break;
		}
	}
}
