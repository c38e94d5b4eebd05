/// <summary>
/// Declares more short code constants for skills, dungeons, teams, combat frames, pets and mounts,
/// mostly paired so that an S2C code equals its C2S code plus 10000. Some S2C codes have no C2S
/// partner, such as S2C_OPEN_GUANQIA, S2C_TEAM_SYN and S2C_PET_EXPE. Some requests and replies are
/// not 10000 apart, such as 2011 and 12004 for leaving a dungeon, so look each value up by name
/// instead of computing it.
/// </summary>
public class MessageInfo2  {
	
	/// <summary>
	/// Skill codes use 1015 to 1019 and 1021, and pair with 11015 to 11019 and 11021. 1020 is not
	/// declared here.
	/// </summary>
	public const short C2S_SKILL_GET_LIST = 1015;//获取技能内容
	public const short C2S_SKILL_LEARN = 1016;//学习技能
	public const short C2S_SKILL_EQUIP = 1017;//佩戴技能
	public const short C2S_SKILL_UPGRADE = 1018;//升级技能
	public const short C2S_SKILL_UPDATE_ADDITION = 1019;//升级技能加成
	public const short C2S_BUY_ENTER_TIME = 1021;//购买次数
	/// <summary>
	/// This code has no comment. It pairs with S2C_MOP_UP at 11405.
	/// </summary>
	public const short C2S_MOP_UP = 1405;
	
	public const short S2C_SKILL_GET_LIST = 11015;//获取技能内容
	public const short S2C_SKILL_LEARN = 11016;//学习技能
	public const short S2C_SKILL_EQUIP = 11017;//佩戴技能
	public const short S2C_SKILL_UPGRADE = 11018;//升级技能
	public const short S2C_SKILL_UPDATE_ADDITION = 11019;//升级技能加成
	public const short S2C_BUY_ENTER_TIME = 11021;
	public const short S2C_MOP_UP = 11405;
	
	/// <summary>
	/// No C2S code 1004 is declared in this class for this S2C code.
	/// </summary>
	public const	short	S2C_OPEN_GUANQIA =						11004;		//打开新关卡
	
	//副本相关
	public const	short	C2S_LOGIN_FUBEN =							2001;			//不该走这个请求，场景加载时自助请求
	public const	short	C2S_LOGOUT_FUBEN =						2011;		//退出副本请求
	public const	short S2C_LOGIN_FUBEN =								12001;	//登录副本返回
	public const	short S2C_LOGIN_FUBEN_ERROR =					12002;	//登录副本返回错误，场景加载时自助请求
	/// <summary>
	/// 12004 is not 2011 plus 10000, so this reply cannot be worked out from C2S_LOGOUT_FUBEN by
	/// the usual offset.
	/// </summary>
	public const	short S2C_LOGOUT_FUBEN =								12004;	//退出副本
	public const short	C2S_GET_ALL_PIANZHANF_INFO =			2013;	//获取所有隐藏副本的信息
	public const	short S2C_GET_ALL_PIANZHANF_INFO =			12013;	//获取所有隐藏副本的信息
	public const	short	C2S_GET_FUBEN_INFO =						2015;	//请求副本信息
	public const	short	C2S_GET_TEAMZONE_INFO =					2016;	//请求组队副本区内的副本组队信息
	public const	short	S2C_GET_FUBEN_INFO =							12015;	//请求副本信息
	public const	short	S2C_GET_TEAMZONE_INFO =					12016;	//请求组队副本区内的副本组队信息
	
	/// <summary>
	/// Team codes run 2021 to 2029 and pair with 12021 to 12029 in the same order.
	/// </summary>
	public const	short	C2S_CREATE_TEAM =							2021;	//创建组队
	public const	short	C2S_EXIT_TEAM =							2022;	//请求退出组队
	public const	short	C2S_TEAM_INVITE =							2023;	//组队邀请
	public const	short	C2S_REPLY_TEAM_INVITE =					2024;	//回复组队邀请
	public const	short	C2S_JOIN_TEAM =							2025;	//直接加入指定队伍
	public const	short	C2S_ENFORCE_EXIT_TEAM =					2026;	//强制离开队伍
	public const	short	C2S_QUICK_JOIN_TEAM =					2027;	//快速选择队伍
	public const	short C2S_TEAM_INVITE_AI =					2028;	//队伍邀请AI接口
	public const short	C2S_GET_AI_TEAM_INFO =					2029;	//获取指定AI队伍信息
	public const	short	S2C_CREATE_TEAM =							12021;	//创建组队
	public const	short	S2C_EXIT_TEAM =							12022;	//请求退出组队
	public const	short	S2C_TEAM_INVITE =							12023;	//组队邀请
	public const	short	S2C_REPLY_TEAM_INVITE =					12024;	//回复组队邀请
	public const	short	S2C_JOIN_TEAM =							12025;	//直接加入指定队伍
	public const	short	S2C_ENFORCE_EXIT_TEAM =					12026;	//强制离开队伍
	public const	short	S2C_QUICK_JOIN_TEAM =					12027;	//快速选择队伍
	public const	short S2C_TEAM_INVITE_AI =					12028;	//队伍邀请AI接口
	public const short	S2C_GET_AI_TEAM_INFO =					12029;	//获取指定AI队伍信息
	/// <summary>
	/// 12505 and 12506 have no C2S partner in this class and lie outside the 12021 to 12029 team
	/// block.
	/// </summary>
	public const	short	S2C_INIT_TEAM_DATA =						12505;	//初始化队伍数据
	public const	short	S2C_TEAM_SYN =							12506;	//队伍数据同步
	
	//摆脱情侣怪
	public const	short	C2S_DIVORCE_STUCK =							2301;		//摆脱情侣怪
	public const	short	S2C_DIVORCE_STUCK =							12301;		//摆脱情侣怪
	//篇章奖励
	public const	short	C2S_GET_PIANZHANG_AWARD =				2412;	//领取篇章奖励
	public const	short	S2C_GET_PIANZHANG_AWARD =				12412;	//领取篇章奖励
	//翻牌
	public const	short C2S_FLOP_CARD =								8103;	//翻牌
	public const	short S2C_FLOP_CARD =								18103;	//翻牌返回
	/// <summary>
	/// At 28102, this is the only S2C code in this class outside the 11000 to 18999 band used by
	/// the others.
	/// </summary>
	public const	short S2C_CLEAR_SCENE =							28102;	//翻牌后清理场景
	//完成副本后的数据同步
	public const	short S2C_ATTRS_COST_SYN =							18110;	//属性改变同步，只改变了Ht,Hpmax,Damage	
	
	
	//场景战斗信息
	public const	short	C2S_SCENE_FRAME_REQUEST =				2100;	//请求副本
	public const	short	C2S_SCENE_REQUEST_UNIT =				2103;	//请求场景物件信息
	public const	short	S2C_SCENE_FRAME_UPDATE =					12101;	//同步副本战斗信息
	
	/// <summary>
	/// 2200 pairs with S2C_FUBEN_FRAME_REQUEST at 12200, while the frame updates use 12201.
	/// </summary>
	public const short	C2S_FUBEN_FRAME_REQUEST =				2200;	//请求副本
	public const	short	C2S_PICK_DROPS =							2202;	//请求拾取物件
	public const	short C2S_REVIVE =										2204;	//复活
	public const	short C2S_REVIVE_EX =								2205;	//大厅里的复活
	/// <summary>
	/// No S2C code for 2206 is declared in this class.
	/// </summary>
	public const	short C2S_FUBEN_REQUEST_UNIT =					2206;	//请求场景物件信息
	public const	short	S2C_FUBEN_FRAME_REQUEST =				12200;	//请求副本
	public const	short	S2C_FUBEN_FRAME_UPDATE =					12201;	//同步副本战斗信息
	public const	short	S2C_PICK_DROPS =							12202;	//请求拾取物件
	public const	short S2C_REVIVE =										12204;	//复活
	public const	short S2C_REVIVE_EX =								12205;	//大厅里的复活
	
	
	//宠物
	public const	short	C2S_PET_GET_ALL =						2900;	//请求所有宠物信息
	public const	short	C2S_PET_RESET_APTITUDE =				2901;		//重置宠物资质
	public const	short	C2S_PET_UP_EQUIPMENT =					2902;		//更换宠物装备，增加原有装备属性
	public const	short	C2S_PET_USE_PROP =						2903;		//宠物使用道具
	public const	short C2S_PET_COMPOSE =						2904;	//宠物进行道具合成相关处理
	public const	short C2S_PET_SET_STATE =						2905;	//宠物进行出战/休息
	public const	short	C2S_PET_CHANGE_NAME =					2908;		//修改宠物的名称
	public const	short	C2S_PET_RELEASE =						2909;		//放生宠物
	public const	short	C2S_PET_USE_EGG =						2910;		//用宠物蛋激活宠物
	public const	short	C2S_PET_LEARN_SKILL =					2911;		//宠物学习技能
	public const	short C2S_PET_CHECK =						2913;	//检阅宠物
	public const	short	S2C_PET_GET_ALL =						12900;		//请求所有宠物信息
	public const	short	S2C_PET_RESET_APTITUDE =				12901;		//重置宠物资质
	public const	short	S2C_PET_UP_EQUIPMENT =					12902;		//更换宠物装备，增加原有装备属性
	public const	short	S2C_PET_USE_PROP =						12903;		//宠物使用道具
	public const	short S2C_PET_COMPOSE =						12904;	//宠物进行道具合成相关处理
	public const	short S2C_PET_SET_STATE =						12905;	//宠物进行出战/休息
	/// <summary>
	/// 12907 and 12912 are S2C codes with no C2S partner.
	/// </summary>
	public const	short S2C_PET_ATTR_SYN =							12907;	//宠物角色属性同步，通知最客户端做相应的改变
	public const	short	S2C_PET_CHANGE_NAME =					12908;		//修改宠物的名称
	public const	short	S2C_PET_RELEASE =						12909;		//放生宠物
	public const	short	S2C_PET_USE_EGG =						12910;		//用宠物蛋激活宠物
	public const	short	S2C_PET_LEARN_SKILL =					12911;		//宠物学习技能
	public const	short	S2C_PET_EXPE =							12912;		//宠物获得经验
	public const	short S2C_PET_CHECK =						12913;	//检阅宠物
	/// <summary>
	/// The summon pair is 2302 and 12302, outside the 2900 pet block.
	/// </summary>
	public const	short	C2S_PET_CALL =							2302;			//招唤宠物
	public const	short	S2C_PET_CALL =							12302;			//招唤宠物
	
	//坐骑
	public const short C2S_MOUNT_INIT_DATA =	4200;//请求坐骑数据
	public const short	C2S_MOUNT_TRAIN =	4201;	//进行坐骑培养
	public const short	C2S_MOUNT_EVOLUTION =	4202;	//坐骑进化(突破)
	public const short	C2S_MOUNT_SUMMON =	4203;	//召唤坐骑
	public const short C2S_MOUNT_USE_EGG =	4204;//用坐骑蛋激活坐骑
	public const short S2C_MOUNT_INIT_DATA =	14200;//请求坐骑数据
	public const short	S2C_MOUNT_TRAIN =	14201;	//进行坐骑培养
	public const short	S2C_MOUNT_EVOLUTION =	14202;	//坐骑进化(突破)
	public const short	S2C_MOUNT_SUMMON =	14203;	//召唤坐骑
	public const short S2C_MOUNT_USE_EGG =	14204;//用坐骑蛋激活坐骑
}
