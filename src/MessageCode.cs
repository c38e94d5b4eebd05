/// <summary>
/// Guild message codes and the result/flag values GuildManager reads from the replies. Request codes
/// are the C2S codes of MessageInfo4 (and MessageInfo1 for the guild prop); every reply starts with a
/// short result: stSuccess 0, stReqFailure -1, stExceptionFailure -2, and a reply's own failures count
/// on from -3; flags and types inside a reply count from 1.
/// </summary>
public class MessageCode
{
	/// <summary>
	/// Each request code is an alias of a MessageInfo4 constant, so the wire value lives there.
	/// Where failures are listed for a request, they sit under its name in capitals, e.g.
	/// GrabGuildFlagReq with GRABGUILDFLAG_* below, or CreateGuildReq with
	/// CreateGuildGUI.CREATEGUILD_*.
	/// </summary>
	public const short GetGuildBaseDataReq = MessageInfo4.C2S_GUILD_GET_BASE_DATA;
	public const short InitGuildInfoReq = MessageInfo4.C2S_GUILD_GET_INFO;
	public const short GetGuildMembersReq = MessageInfo4.C2S_GUILD_GET_MEMBERS;
	public const short GetGuildsRanksReq = MessageInfo4.C2S_GUILD_GET_RANK;
	public const short GetGuildCreateEventsReq = MessageInfo4.C2S_GUILD_GET_CREATE_EVENTS;
	public const short CreateGuildReq = MessageInfo4.C2S_GUILD_CREATE;
	public const short ResponseGuildCreateEventReq = MessageInfo4.C2S_GUILD_RESPONSE_CREATE;
	public const short QuitGuildReq = MessageInfo4.C2S_GUILD_QUIT;
	public const short ApplyJoinGuildReq = MessageInfo4.C2S_GUILD_APPLY_JOIN;
	public const short GetGuildApplysReq = MessageInfo4.C2S_GUILD_GET_APPLYS;
	public const short InvitePlayerJoinGuildReq = MessageInfo4.C2S_GUILD_INVITE_PLAYER;
	public const short AnswerInviteJoinGuildEventReq = MessageInfo4.C2S_GUILD_ANSWER_INVITE;
	public const short ManageGuildReq = MessageInfo4.C2S_GUILD_MANAGE_MEMBERS;
	public const short GetGuildFlagsReq = MessageInfo4.C2S_GUILD_GET_FLAGS;
	public const short GrabGuildFlagReq = MessageInfo4.C2S_GUILD_GRAB_FLAG;
	public const short GetGuildBenefitDataReq = MessageInfo4.C2S_GUILD_GET_BENEFIT_DATA;
	public const short GetGuildTreasuryDataReq = MessageInfo4.C2S_GUILD_GET_TREASUTY_DATA;
	public const short DrawLotteryReq = MessageInfo4.C2S_GUILD_DRAW_LOTTERY;
	public const short EnjoyGuildSPAReq = MessageInfo4.C2S_GUILD_ENJOY_SPA;
	public const short PickGuildBenefitReq = MessageInfo4.C2S_GUILD_GET_BENEFIT;
	public const short GetGuildFacilityDataReq = MessageInfo4.C2S_GUILD_GET_FACILITY_DATA;
	public const short UpgradeGuildFacilityReq = MessageInfo4.C2S_GUILD_UPGRADE_FACILITY;
	public const short GetGuildActivitiesDataReq = MessageInfo4.C2S_GUILD_GET_ACTIVITIES_DATA;
	public const short OpenGuildHomeLootReq = MessageInfo4.C2S_OPEN_GUILD_HOME_LOOT;
	public const short OpenGuildHomeBossReq = MessageInfo4.C2S_OPEN_GUILD_HOME_BOSS;
	public const short JoinGuildHomeReq = MessageInfo4.C2S_LOGIN_GUILD_HOME;
	public const short GetGuildHomeBossDataReq = MessageInfo4.C2S_GET_GUILD_HOME_BOSS_DATA;
	public const short GetGuildHomeRobberDataReq = MessageInfo4.C2S_GET_GUILD_HOME_ROBBER_DATA;
	public const short GetGuildMatchInfoReq = MessageInfo4.C2S_GET_GUILD_MATCH_INFO;
	public const short BetGuildMatchReq = MessageInfo4.C2S_BET_GUILD_MATCH;
	public const short PickBetRewardReq = MessageInfo4.C2S_PICK_GUILD_BET_AWARD;
	public const short GetGuildTeamInfoReq = MessageInfo4.C2S_GET_GUILD_TEAM_INFO;
	public const short StopGuildTeamInfoReq = MessageInfo4.C2S_STOP_GUILD_TEAM_INFO;
	public const short JoinGuildTeamReq = MessageInfo4.C2S_JOIN_GUILD_TEAM;
	public const short LeaveGuildTeamReq = MessageInfo4.C2S_LEAVE_GUILD_TEAM;
	public const short KickGuildTeamReq = MessageInfo4.C2S_KICK_GUILD_TEAM;
	public const short ImpeachGuildLeaderReq = MessageInfo4.C2S_IMPEACH_GUILD_LEADER;
	public const short UsePropsReq = MessageInfo1.C2S_USE_GUILD_PROP;

	/// <summary>
	/// Only these three results are shared across replies. Values of -3 and lower are reused by
	/// each reply with its own meaning, so a code like -3 has to be read against the request that
	/// produced it.
	/// </summary>
	public const short stSuccess = 0;
	public const short stReqFailure = -1;
	public const short stExceptionFailure = -2;

	/// <summary>
	/// Positive values, so they can never be taken for stSuccess, stReqFailure, stExceptionFailure
	/// or a failure of -3 or lower.
	/// </summary>
	public const short INITGUILDINFO_NONE_GUILD = 1;
	public const short INITGUILDINFO_NONE_ADD_GUILD = 2;

	/// <summary>
	/// Byte choices 1 to 3; 0 is not one of them.
	/// </summary>
	public const byte HandleGuildCreateResult_OK = 1;
	public const byte HandleGuildCreateResult_NO = 2;
	public const byte HandleGuildCreateResult_CLOSE = 3;

	/// <summary>
	/// The manage reply has the longest failure run, -3 through -17 without gaps; from -11 on,
	/// every entry is a CHANGECAMP case.
	/// </summary>
	public const short MANAGEGUILD_NORIGHT = -3;
	public const short MANAGEGUILD_NOMEMBER = -4;
	public const short MANAGEGUILD_FULLMEMBER = -5;
	public const short MANAGEGUILD_FULLDUTY = -6;
	public const short MANAGEGUILD_NOEXIST = -7;
	public const short MANAGEGUILD_HASGUILD = -8;
	public const short MANAGECUILD_NOHUIZHANG = -9;
	public const short MANAGECUILD_KICK_INFIGHT = -10;
	public const short MANAGEGUILD_CHANGECAMP_NOCAMP = -11;
	public const short MANAGEGUILD_CHANGECAMP_CD = -12;
	public const short MANAGEGUILD_CHANGECAMP_HASAPPLY = -13;
	public const short MANAGEGUILD_CHANGECAMP_NOAPPLY = -14;
	public const short MANAGEGUILD_CHANGECAMP_LOCKED = -15;
	public const short MANAGEGUILD_CHANGECAMP_NOTLOW = -16;
	public const short MANAGEGUILD_CHANGECAMP_MAX = -17;
	/// <summary>Seconds a camp-change vote runs, counted from the time the guild data arrived.</summary>
	public const int UPDATE_CHANGECAMP_DEADLINE = 86400;

	public const short GRABGUILDFLAG_NORIGHT = -3;
	public const short GRABGUILDFLAG_NOENOUGH_PLUNDER = -4;
	public const short GRABGUILDFLAG_NOMONEY = -5;

	public const short DRAWLOTTERY_NOTIMES = -3;
	public const short DRAWLOTTERY_NOTJOINDAYS = -4;
	public const short DRAWLOTTERY_NOITEMS = -5;
	public const short DRAWLOTTERY_NOCONTRIBUTE = -6;
	/// <summary>
	/// With ITEMS_ID = 100 below, a treasury id such as 11 is a currency index, and any id of 100
	/// or more is an item.
	/// </summary>
	public const short DRAWLOTTERY_NOROOM = -7;
	/// <summary>Treasury item ids below this are EnumManager.EnumEconomicValue currencies.</summary>
	public const int ITEMS_ID = 100;

	public const short ENJOYGUILDSPA_ALREADY = -3;
	public const short ENJOYGUILDSPA_NOLEVEL = -4;
	public const short ENJOYGUILDSPA_NOJOINDAYS = -5;

	/// <summary>
	/// The only failure listed for the benefit claim; the claim-type bytes that follow are
	/// positive, like the other flags.
	/// </summary>
	public const short PICKGUILDBENEFIT_NOROOM = -3;
	/// <summary>The claim types GuildMainGUI sends (1 dividends, 2 land yields), echoed by the reply.</summary>
	public const byte Type_Gonghui_Dividend = 1;
	public const byte Type_Gonghui_LandsYields = 2;

	/// <summary>
	/// Facility upgrade failures run -3 to -6.
	/// </summary>
	public const short UPGRADEGUILDFACILITY_NORIGHT = -3;
	public const short UPGRADEGUILDFACILITY_MAXLEVEL = -4;
	public const short UPGRADEGUILDFACILITY_NOLEVEL = -5;
	public const short UPGRADEGUILDFACILITY_NOMONEY = -6;

	/// <summary>
	/// Loot failures run -3 to -11; the last two are the ENEMY cases.
	/// </summary>
	public const short OPENGUILDHOMELOOT_NORIGHT = -3;
	public const short OPENGUILDHOMELOOT_LOOTING = -4;
	public const short OPENGUILDHOMELOOT_DONE_TODAY = -5;
	public const short OPENGUILDHOMELOOT_LOOTED_TODAY_BY_SELF = -6;
	public const short OPENGUILDHOMELOOT_LOOTED_TODAY_BY_OTHER = -7;
	public const short OPENGUILDHOMELOOT_NOACTIVITY_TIME = -8;
	public const short OPENGUILDHOMELOOT_NOLEVEL = -9;
	public const short OPENGUILDHOMELOOT_ENEMYNOLEVEL = -10;
	public const short OPENGUILDHOMELOOT_ENEMYLOOTING = -11;

	/// <summary>
	/// These names do not line up with the loot block by value: NOACTIVITY_TIME is -7 here but -8
	/// there, and NOLEVEL is -8 here but -9 there, so each must be read against its own reply.
	/// </summary>
	public const short OPENGUILDHOMEBOSS_NORIGHT = -3;
	public const short OPENGUILDHOMEBOSS_FIGHTING = -4;
	public const short OPENGUILDHOMEBOSS_DONETODAY = -5;
	public const short OPENGUILDHOMEBOSS_NOTENOUGH = -6;
	public const short OPENGUILDHOMEBOSS_NOACTIVITY_TIME = -7;
	public const short OPENGUILDHOMEBOSS_NOLEVEL = -8;

	/// <summary>
	/// Joining the guild home has three failures, -3 to -5.
	/// </summary>
	public const short JOINGUILDHOME_NOACTIVITY = -3;
	public const short JOINGUILDHOME_NOENOUGH_JOINDAY = -4;
	public const short JOINGUILDHOME_ISFULL = -5;

	/// <summary>
	/// The prop-use failures are split between this class and Message: PROPS_NOEXIST -3 and
	/// USEPROPS_LOWLV -5 there, USEPROPS_NONUMBER -4 and USEPROPS_NOGUILD -6 here, filling -3 to -6
	/// together. UsePropsReq is the only request here taken from MessageInfo1.
	/// </summary>
	public const short USEPROPS_NONUMBER = -4;
	public const short USEPROPS_NOGUILD = -6;
	public const byte ADDPROPERTIES_EXPER = 1;
	public const byte ADDPROPERTIES_GOLD = 2;
	public const byte ADDPROPERTIES_SILVER = 3;

	/// <summary>
	/// The boss outcomes are shorts and the robber outcomes bytes, both starting at 1. ROBER_ALIVE
	/// 3 has no boss counterpart, so the boss outcome has only two listed values.
	/// </summary>
	public const short HOMEBOSS_KILLED = 1;
	public const short HOMEBOSS_TIMEOVER = 2;
	public const byte ROBER_KILLED = 1;
	public const byte ROBER_TIMEOUT = 2;
	public const byte ROBER_ALIVE = 3;
	/// <summary>
	/// The only flag value listed for a guild-home fight.
	/// </summary>
	public const byte FIGHTGUILDHOME_ESCAPE = 1;

	/// <summary>
	/// Bet failures run -3 to -6 and bet-reward pick failures -3 to -5; both replies reuse -3 with
	/// different meanings.
	/// </summary>
	public const short BETGUILDMATCH_NOT_BETTING = -3;
	public const short BETGUILDMATCH_BETTED = -4;
	public const short BETGUILDMATCH_NOMONEY = -5;
	public const short BETGUILDMATCH_NOLEVEL = -6;

	public const short PICKBETREWARD_NOENDING = -3;
	public const short PICKBETREWARD_NOBET = -4;
	public const short PICKBETREWARD_PICKED = -5;

	/// <summary>
	/// Each team request restarts its failures at -3: stop, join, leave and kick each have a -3.
	/// The three GUILDTEAM_FLAG values are positive flags 1 to 3 mixed into the same block.
	/// </summary>
	public const short GETGUILDTEAM_NOINFO = -3;
	public const byte GUILDTEAM_FLAG_JOIN = 1;
	public const byte GUILDTEAM_FLAG_LEAVE = 2;
	public const byte GUILDTEAM_FLAG_BEKICK = 3;
	public const short STOPGUILDTEAM_INFIGHT = -3;
	public const short JOINGUILDTEAM_NOSTATE = -3;
	public const short JOINGUILDTEAM_SAME = -4;
	public const short JOINGUILDTEAM_FULL = -5;
	public const short JOINGUILDTEAM_DISABLLE = -6;
	public const short LEAVEGUILDTEAM_NOSTATE = -3;
	public const short LEAVEGUILDTEAM_NOTFOUND = -4;
	public const short KICKGUILDTEAM_NOSTATE = -3;
	public const short KICKGUILDTEAM_NORIGHT = -4;
	public const short KICKGUILDTEAM_NOMEMBER = -5;
	/// <summary>Battle result when neither guild fielded anyone.</summary>
	public const short BATTLERESULT_FLAG_NONE = 1;

	/// <summary>
	/// These three run -3 to -5 as one block.
	/// </summary>
	public const short LEADERPOST_NOTYET = -3;
	public const short VICELEADERPOST_NOTYET = -4;
	public const short LEADERPOST_NOMONEY = -5;

	/// <summary>
	/// The invite answer uses 0 for refusal, so unlike the flags counting from 1, 0 here is a real
	/// value.
	/// </summary>
	public const byte INVITE_REFUSE = 0;
	public const byte INVITE_AGREE = 1;

	/// <summary>Chat channels of the guild notices: NPC notices go to the local channel.</summary>
	public const ChatMessageChannel CHAT_CHANNEL_NPC = ChatMessageChannel.EMSGTYPE_NATIVE;
	public const ChatMessageChannel CHAT_CHANNEL_TEAM = ChatMessageChannel.EMSGTYPE_TEAM;
}
