/// <summary>
/// Request codes under the names the daily-login, arena (leitai) and chat code uses; the values are
/// the C2S codes of the MessageInfo classes (a reply is its request + MessageKind.sendToClient).
/// </summary>
public class MessageID
{
	//每日登录
	public const short initDailyLoginInfoReq = MessageInfo1.C2S_INIT_DAILY_LOGIN;
	public const short dailySignInReq = MessageInfo1.C2S_DAILY_LOGIN;
	public const short repairSignInReq = MessageInfo1.C2S_DAILY_REPAIR;
	/// <summary>
	/// The names and the MessageInfo1 codes pair up differently here: dailyLoginRewardReq holds the
	/// month-reward code and continuedLoginRewardReq the daily-reward code, so match them by value,
	/// not by name.
	/// </summary>
	public const short dailyLoginRewardReq = MessageInfo1.C2S_GET_MONTH_REWARD;
	public const short continuedLoginRewardReq = MessageInfo1.C2S_GET_DAILY_REWARD;
	public const short sequenceSigninRewardReq = MessageInfo1.C2S_GET_SEVENDAY_REWARD;
	public const short onlineTimeRewardReq = MessageInfo1.C2S_GET_ONLINE_AWARD;
	/// <summary>
	/// Despite the online-time name, this holds the offline-award code.
	/// </summary>
	public const short onlineTimeActivityRewardReq = MessageInfo1.C2S_GET_OFFLINE_AWARD;
	public const short showRewardReq = MessageInfo1.C2S_GET_REWARD_SHOW_INFO;
	/// <summary>
	/// This is separate from MessageHandler.LoginActive, which sends its cdkey to the login server
	/// under C2S_LOGIN_ACTIVE.
	/// </summary>
	public const short cdkeyGiftReq = MessageInfo1.C2S_SEND_CDKEY;

	//擂台
	public const short COMMON_GETLEITAIINFO_REQUEST = MessageInfo6.C2S_GET_LEITAI_INFO;
	/// <summary>
	/// Unlike the request names around it, this holds an S2C code, so it names a reply rather than
	/// something sent.
	/// </summary>
	public const short COMMON_GETLEITAIINFO_RESPONSE = MessageInfo6.S2C_GET_LEITAI_INFO;
	public const short COMMON_NOTIFYSIGNUPLEITAI_REQUEST = MessageInfo6.C2S_NOTIFY_SIGNUP_LEITAI;
	public const short COMMON_SIGNUPLEITAI_REQUEST = MessageInfo6.C2S_SIGNUP_LEITAI;
	public const short COMMON_NOTIFYJOINLEITAI_REQUEST = MessageInfo6.C2S_NOTIFY_JOIN_LEITAI;
	public const short COMMON_JOINLEITAI_REQUEST = MessageInfo6.C2S_JOIN_LEITAI;
	public const short COMMON_LEITAIFIGHTRESULT_REQUEST = MessageInfo6.C2S_LEITAI_FIGHT_RESULT;
	public const short COMMON_EXITLEITAI_REQUEST = MessageInfo6.C2S_EXIT_LEITAI;
	public const short COMMON_USETISHENITEM_REQUEST = MessageInfo6.C2S_USE_TISHEN;

	//聊天
	public const short CS_CHAT_GET_CONFIG_TABLE_REQ = MessageInfo4.C2S_CHAT_BASE_PARAM;
	public const short CHAT_REFRESH_PHRASE_REQ = MessageInfo4.C2S_CHAT_GETPHRASES;
	public const short CHAT_EDIT_PHRASE_REQ = MessageInfo4.C2S_CHAT_EDITPHRASES;
	/// <summary>
	/// This is the reply to CHAT_EDIT_PHRASE_REQ and the only S2C code among the chat names.
	/// </summary>
	public const short CHAT_EDIT_PHRASE_RSP = MessageInfo4.S2C_CHAT_EDITPHRASES;
	public const short CHAT_SEND_MSG_REQ = MessageInfo4.C2S_POST_CHATMESSAGE;
	public const short CHAT_SEND_TRUMPET_REQ = MessageInfo4.C2S_POST_TRUMPETMESSAGE;
}
