/// <summary>
/// Declares short code constants for profession info, chat, magic weapons, honors, the social home,
/// ranks, mail, guilds with their home, match and territory features, and gate transmit. Each
/// feature uses its own hundreds block. C2S values stay below 10000 and S2C values fall between
/// 11000 and 13999. Most pairs differ by exactly 10000 (3003 and 13003), even where the paired
/// names differ. Several S2C codes have no C2S partner, such as chat, social, mail and guild
/// notifications, so handlers must expect replies they never requested. As const fields, the values
/// are compiled into each caller, so changing one means rebuilding its users.
/// </summary>
public class MessageInfo4  {
	//改名强化相关
	public const short C2S_ROLE_GET_PROFROFESION =	1024;//请求角色的职业信息
	/// <summary>
	/// 11024 is 1024 plus 10000. The misspelled name is used as it stands and must be matched
	/// exactly by callers.
	/// </summary>
	public const short S2C_ROLE_GET_PROFROFESION =	11024;//请求角色的职业信息
	

	//聊天-----------------------------------------------
	public const short C2S_CHAT_BASE_PARAM =					3000;//聊天相关的一些参数
	public const short C2S_CHAT_GETPHRASES =				3001;//获取玩家自定义常用语数据
	public const short C2S_CHAT_EDITPHRASES =				3002;//编辑玩家自定义常用语数据

	public const short C2S_POST_CHATMESSAGE =				3003;//发送聊天信息
	public const short C2S_POST_TRUMPETMESSAGE =			3006;//发送小喇叭信息
	
	public const short S2C_CHAT_BASE_PARAM =					13000;//聊天相关的一些参数
	public const short S2C_CHAT_GETPHRASES =				13001;//获取玩家自定义常用语数据
	public const short S2C_CHAT_EDITPHRASES =				13002;//编辑玩家自定义常用语数据

	/// <summary>
	/// By value, 13003 is the reply to C2S_POST_CHATMESSAGE at 3003, even though the names differ.
	/// </summary>
	public const short S2C_GET_CHATFEEDBACK =				13003;//获取发送The Chat Message信息的反馈
	public const short S2C_GET_CHATMESSAGE =			13004;//接收Chat Message
	public const short S2C_GET_SYSTEMMESSAGE =			13005;//获取系统信息
	/// <summary>
	/// 13006 pairs with C2S_POST_TRUMPETMESSAGE. 13007 is a separate S2C code with no C2S partner.
	/// </summary>
	public const short S2C_POST_TRUMPETMESSAGE =			13006;//发送小喇叭信息
	public const short S2C_GET_TRUMPETMESSAGE =			13007;//接收小喇叭信息

	
	//主角玩法
	//---神器初始化
	public const short C2S_MAGICWEAPON_INIT =			1800;		//初始化神器信息
	public const short S2C_MAGICWEAPON_INIT =			11800;		//神器
	//--神器洗练
	public const short C2S_MAGICWEAPON_BAPTIZE = 		1801;		//神器洗练
	public const short S2C_MAGICWEAPON_BAPTIZE =		11801;		//神器
	//--装备神器
	public const	short	C2S_MAGICWEAPON_EQUIP =		1802;		//选中(装备神器)魂器
	public const	short	S2C_MAGICWEAPON_EQUIP =		11802;		//神器
	//--神器召唤
	public const	short	C2S_MAGICWEAPON_SUMMON =	1803;		//神器特效的召唤动画显示与否
	public const	short	S2C_MAGICWEAPON_SUMMON =	11803;		//神器
	//--神器饲养
	public const	short	C2S_MAGICWEAPON_FEED =			1804;		//神器饲养动画显示与否
	public const	short	S2C_MAGICWEAPON_FEED =			11804;		//神器
	//--副本后获得的奖励
	public const	short	C2S_INIT_FUBEN_REWARD =			1805;		//副本后获得的奖励
	public const	short	S2C_INIT_FUBEN_REWARD =			11805;		//副本后获得的奖励
	
	//--Honor
	public const short	C2S_HONOR_INIT =			2800;		//初始化勋章信息
	public const short	S2C_HONOR_INIT =			12800;		//Honor
	public const short	C2S_HONOR_WEAR =			2801;
	public const short	S2C_HONOR_WEAR =			12801;		//Honor
	public const short	C2S_HONOR_EQUIP =			2802;
	public const short	S2C_HONOR_EQUIP =			12802;		//Honor
	public const short	C2S_HONOR_USE_PROP =			2803;
	public const short	S2C_HONOR_USE_PROP =			12803;		//Honor
	
	
	
	//--------------------------------------------------------
	//---群英榜---昵称在Rank里声明
	//社会家园
	public const	short	C2S_SOCIAL_INIT =			3200;		//社会家园
	public const	short	S2C_SOCIAL_INIT =			13200;		//社会家园
	
	public const	short	C2S_SOCIAL_ADD =			3201;		//社会家园
	public const	short	S2C_SOCIAL_ADD =			13201;		//社会家园
	public const	short	C2S_SOCIAL_DEL =			3202;		//社会家园
	public const	short	S2C_SOCIAL_DEL =			13202;		//社会家园
	/// <summary>
	/// This S2C code has no C2S partner.
	/// </summary>
	public const	short	S2C_SOCIAL_ONLINE =			13203;		//社会家园
	public const	short	C2S_SOCIAL_LIST =			3204;		//社会家园
	public const	short	S2C_SOCIAL_LIST =			13204;		//社会家园
	
	public const	short	C2S_SOCIAL_COUNT =			3206;		//社会家园
	public const	short	S2C_SOCIAL_COUNT =			13206;		//社会家园
	/// <summary>
	/// 13208 is another S2C code with no C2S partner. 13207 is not declared.
	/// </summary>
	public const	short	S2C_SOCIAL_ADDED =		13208;		//社会家园
	public const	short	C2S_SOCIAL_BLESS =			3209;		//社会家园
	public const	short	S2C_SOCIAL_BLESS =			13209;		//社会家园
	
	/// <summary>
	/// Picking codes continue the social block at 3210 to 3212, with partners 13210 to 13212.
	/// </summary>
	public const short C2S_SOCIAL_INIT_PRECIOUS =	3210;//初始化园中采摘相关信息
	public const short S2C_SOCIAL_INIT_PRECIOUS =	13210;//初始化园中采摘相关信息
	public const short C2S_SOCIAL_COLLECT_PRECIOUS =3211;//采摘物
	public const short S2C_SOCIAL_COLLECT_PRECIOUS =13211;//采摘物
	public const short C2S_SOCIAL_ROLE_SCENE =	3212;//玩家自己的进出场
	public const short S2C_SOCIAL_ROLE_SCENE =	13212;//玩家自己的进出场
	
	//送花
	public const short C2S_SOCIAL_SEND_FLOWER =3213;//请求送花
	public const short S2C_SOCIAL_SEND_FLOWER =13213;//回复送花
	
	//收集红心
	public const 	short C2S_SOCIAL_COLLECT_KILL	=	3214;	//请求采集红心
	public const	short S2C_SOCIAL_COLLECT_KILL	=	13214;	//回复采集红心
	
	//rank----------
	public const	short	C2S_RANK_INIT =			2600;		//请求面板信息
	public const	short	S2C_RANK_INIT =			12600;		//请求面板信息
	
	public const	short	C2S_RANK_GET_DATA =		2601;	//请求排行榜数据
	public const	short	S2C_RANK_GET_DATA =		12601;	//请求排行榜数据
	
	public const	short	C2S_RANK_INIT_ACTIVITIES =2602;	//初始化限时活动
	public const	short	S2C_RANK_INIT_ACTIVITIES =12602;	//初始化限时活动
	
	public const	short	C2S_RANK_COLLECT_REWARD =2603;	//限时活动领取奖励
	public const	short	S2C_RANK_COLLECT_REWARD =12603;	//限时活动领取奖励
	//邮件---------------
	//邮件相关
	public const	short	C2S_MAIL_POST =				3100;	//发送邮件请求
	public const	short	S2C_MAIL_POST =				13100;	//发送邮件请求
	
	public const	short	S2C_MAIL_NEWNOTIFY =			13102;	//请求通知邮件更新
	
	/// <summary>
	/// 3103 pairs by value with S2C_MAIL_GETNEWNUM at 13103, although the names differ.
	/// </summary>
	public const	short	C2S_MAIL_GETMAILNUM =			3103;	//请求邮件数量
	public const	short	S2C_MAIL_GETNEWNUM =			13103;	//请求邮件数量
	
	public const	short C2S_MAIL_GETLIST =			3104;	//请求邮件列表
	public const	short	S2C_MAIL_GETLIST =			13104;	//请求邮件列表
	
	public const	short	C2S_MAIL_GETCONTENT =			3105;	//请求邮件内容
	public const	short	S2C_MAIL_GETCONTENT =			13105;	//请求邮件内容
	
	public const	short	C2S_MAIL_PICKATTACHMENT= 3107;	//领取附件
	public const	short	S2C_MAIL_PICKATTACHMENT=		13107;	//领取附件

	//工会
	public const short C2S_GUILD_GET_BASE_DATA	= 1521;	//获取工会信息
	public const short S2C_GUILD_GET_BASE_DATA	= 11521;//获取工会信息
	/// <summary>
	/// 1522 pairs by value with S2C_GUILD_INIT_INFO at 11522, although the names differ.
	/// </summary>
	public const	short	C2S_GUILD_GET_INFO		=			1522;		//请求获取工会软面板
	public const	short	S2C_GUILD_INIT_INFO		=			11522;		//请求获取工会软面板
	public const short C2S_GUILD_GET_MEMBERS	= 1523;	//获取工会成员列表
	public const short S2C_GUILD_GET_MEMBERS	= 11523;//获取工会成员列表
	public const short C2S_GUILD_GET_RANK		= 1524;	//获取工会排行榜
	public const short S2C_GUILD_GET_RANK		= 11524;//获取工会排行榜
	public const short C2S_GUILD_GET_CREATE_EVENTS = 1525;//获取创建工会事件列表
	public const short S2C_GUILD_GET_CREATE_EVENTS = 11525;//获取创建工会事件列表
	public const	short	C2S_GUILD_CREATE		=			1526;		//请求创建工会
	public const	short	S2C_GUILD_CREATE		=			11526;		//请求创建工会
	public const	short	C2S_GUILD_RESPONSE_CREATE	=	1527;	//响应赞同或反对建立工会
	public const	short	S2C_GUILD_RESPONSE_CREATE	=	11527;	//响应赞同或反对建立工会
	/// <summary>
	/// 11528 and 11529 are S2C codes with no C2S 1528 or 1529 in this class.
	/// </summary>
	public const	short	S2C_GUILD_CREATE_RESULT=			11528;		//工会创建结果
	public const	short	S2C_GUILD_CHANGE_CAMP_RESULT=			11529;		//玩家阵营改变
	public const	short	C2S_GUILD_QUIT		=			1530;		//退出工会
	public const	short	S2C_GUILD_QUIT		=			11530;		//退出工会
	public const	short	C2S_GUILD_APPLY_JOIN	=			1531;		//请求入会
	public const	short S2C_GUILD_APPLY_JOIN	=			11531;		//请求入会返回
	public const	short	C2S_GUILD_GET_APPLYS	=			1532;
	public const	short S2C_GUILD_GET_APPLYS	=			11532;
	public const	short	C2S_GUILD_INVITE_PLAYER	=		1533;
	public const	short S2C_GUILD_INVITE_PLAYER	=		11533;
	public const	short	C2S_GUILD_ANSWER_INVITE	=		1534;	//收到邀请后后回复
	public const	short	S2C_GUILD_ANSWER_INVITE	=		11534;	//收到邀请后后回复
	public const	short	C2S_GUILD_MANAGE_MEMBERS	=		1535;
	public const	short	S2C_GUILD_MANAGE_MEMBERS	=		11535;
	public const	short	C2S_GUILD_GET_FLAGS	=		1536;	//请求获得夺旗战令旗信息
	public const	short	S2C_GUILD_GET_FLAGS	=		11536;	//请求获得夺旗战令旗信息
	public const	short	C2S_GUILD_GRAB_FLAG	=		1537;	//请求夺取令旗
	public const	short	S2C_GUILD_GRAB_FLAG	=		11537;	//请求夺取令旗
	/// <summary>
	/// 11538 has no C2S partner.
	/// </summary>
	public const	short	S2C_GUILD_UPGRADE	=		11538;
	public const	short C2S_GUILD_GET_BENEFIT_DATA = 1539;//请求获得工会澡堂数据
	public const	short	S2C_GUILD_GET_BENEFIT_DATA = 11539;//请求获得工会澡堂数据
	public const short C2S_GUILD_GET_TREASUTY_DATA = 1540;//请求获得工会仓库数据	
	public const short S2C_GUILD_GET_TREASUTY_DATA = 11540;//请求获得工会仓库数据	
	/// <summary>
	/// 1542 is skipped between 1541 and 1543, so neither 1542 nor 11542 is declared here.
	/// </summary>
	public const short C2S_GUILD_DRAW_LOTTERY		= 1541;//请求抽奖
	public const short S2C_GUILD_DRAW_LOTTERY		= 11541;//请求抽奖
	public const short C2S_GUILD_ENJOY_SPA		= 1543;//请求享受澡堂
	public const short S2C_GUILD_ENJOY_SPA		= 11543;//请求享受澡堂
	public const short C2S_GUILD_GET_BENEFIT		= 1544;//领取工会福利
	public const short S2C_GUILD_GET_BENEFIT		= 11544;//领取工会福利
	public const short C2S_GUILD_GET_FACILITY_DATA= 1545;
	public const short S2C_GUILD_GET_FACILITY_DATA= 11545;
	public const short C2S_GUILD_UPGRADE_FACILITY	= 1546;
	public const short S2C_GUILD_UPGRADE_FACILITY	= 11546;
	public const short C2S_GUILD_GET_ACTIVITIES_DATA= 1547;//工会活动信息
	public const short S2C_GUILD_GET_ACTIVITIES_DATA= 11547;//工会活动信息
	public const short C2S_OPEN_GUILD_HOME_LOOT	= 1548;//开启工会家园宝箱探索
	public const short S2C_OPEN_GUILD_HOME_LOOT	= 11548;//开启工会家园宝箱探索
	public const short C2S_OPEN_GUILD_HOME_BOSS	= 1549;//开启工会家园BOSS挑战
	public const short S2C_OPEN_GUILD_HOME_BOSS	= 11549;//开启工会家园BOSS挑战
	/// <summary>
	/// 11550 has no C2S partner. It shares the 1550 slot of the guild home block.
	/// </summary>
	public const short S2C_DEFEND_GUILD_HOME_ROBBER	= 11550;	//已方成员开始防守妖魔闯山的管家，
	
	//工会家园副本
	public const	short	C2S_LOGIN_GUILD_HOME		=			1551;//请求进入工会家园
	public const	short	S2C_LOGIN_GUILD_HOME		=			11551;//请求进入工会家园
	public const	short C2S_GET_GUILD_HOME_BOSS_DATA = 1552;//请求/副本挑战数据
	public const	short S2C_GET_GUILD_HOME_BOSS_DATA = 11552;//请求/副本挑战数据
	public const	short C2S_GET_GUILD_HOME_ROBBER_DATA = 1553;//请求/防御大厅内虚情妖魔数据当查看某个防卫进度控件时会在onShow中作这个请求
	public const	short S2C_GET_GUILD_HOME_ROBBER_DATA = 11553;//请求/防御大厅内虚情妖魔数据
	/// <summary>
	/// 11554 to 11557 are S2C codes with no C2S partners.
	/// </summary>
	public const short	S2C_GUILD_HOME_BOSS_RESULT		=			11554;//挑战家园BOSS返回
	public const short	S2C_GUILD_HOME_ROBBER_RESULT		=			11555;//防守家园抢夺返回
	public const short	S2C_GUILD_HOME_LOOT_RESULT		=			11556;//探索家园宝箱返回
	public const short	S2C_GUILD_TREASURY_LOG_NOTIFY		=			11557;//通知新的工会宝库捐献与分配日志
	public const	short	C2S_GET_GUILD_MATCH_INFO =			1558;//请求工会对战面板数据
	public const	short	S2C_GET_GUILD_MATCH_INFO =			11558;//请求工会对战面板数据返回
	public const	short	C2S_BET_GUILD_MATCH 	=			1559;//工会对战下注请求
	public const	short	S2C_BET_GUILD_MATCH =			11559;//工会对战下注返回
	public const	short	C2S_PICK_GUILD_BET_AWARD 	=			1560;//工会对战领取送拳服BUFF请求
	public const	short	S2C_PICK_GUILD_BET_AWARD =			11560;//工会对战领取送拳服BUFF返回
	/// <summary>
	/// 11561, 11564 and 11568 are further S2C codes with no C2S partner in the match and team
	/// group.
	/// </summary>
	public const	short	S2C_GUILD_MATCH_NOTIFY =			11561;//工会对战消息通知
	public const	short C2S_GET_GUILD_TEAM_INFO =			1562;//请求工会队伍信息
	public const	short S2C_GET_GUILD_TEAM_INFO =			11562;//请求工会队伍信息
	public const	short	C2S_STOP_GUILD_TEAM_INFO =			1563;//暂停推送工会队伍信息
	public const	short	S2C_STOP_GUILD_TEAM_INFO =			11563;//暂停推送工会队伍信息
	public const	short	S2C_GUILD_TEAM_INFO_NOTIFY=			11564;//工会队伍信息推送
	public const	short C2S_JOIN_GUILD_TEAM =			1565;//加入工会队伍
	public const	short	S2C_JOIN_GUILD_TEAM =			11565;//加入工会队伍
	public const	short C2S_LEAVE_GUILD_TEAM =			1566;//离开工会队伍
	public const	short	S2C_LEAVE_GUILD_TEAM =			11566;//离开工会队伍
	public const	short C2S_KICK_GUILD_TEAM =			1567;//踢出工会队伍
	public const	short	S2C_KICK_GUILD_TEAM =			11567;//踢出工会队伍
	public const	short	S2C_GUILD_MATCH_RESULT=			11568;//工会对战结果
	/// <summary>
	/// Impeachment takes 1569. Territory codes start at the next value, 1570.
	/// </summary>
	public const	short C2S_IMPEACH_GUILD_LEADER =			1569;//弹劾工会会长
	public const	short	S2C_IMPEACH_GUILD_LEADER =			11569;//弹劾工会会长
	
	
	/// <summary>
	/// Territory codes run 1570 to 1574, with partners 11570 to 11574. They are the highest values
	/// in the guild block.
	/// </summary>
	public const	short C2S_GET_TERRITORY_INFO =			1570;//获取领地信息
	public const	short	S2C_GET_TERRITORY_INFO =			11570;//获取领地信息
	public const	short C2S_GIVEUP_TERRITORY =			1571;//请求放弃领地
	public const	short	S2C_GIVEUP_TERRITORY =			11571;//请求放弃领地
	public const	short C2S_GET_TERRITORY_BID_INFO =			1572;//请求获取领地拍卖信息
	public const	short	S2C_GET_TERRITORY_BID_INFO =			11572;//请求获取领地拍卖信息
	public const	short C2S_BID_TERRITORY =			1573;//请求竞拍领地
	public const	short	S2C_BID_TERRITORY =			11573;//请求竞拍领地
	public const	short C2S_GIVEUP_BID_TERRITORY =			1574;//请求放弃整个领地的拍卖
	public const	short	S2C_GIVEUP_BID_TERRITORY =			11574;//请求放弃整个领地的拍卖
	
	//传送
	public const	short	C2S_GATE_TRANSMIT =							2003;	//请求传送
	public const	short	S2C_GATE_TRANSMIT =							12003;	//传送
}
