/// <summary>
/// Declares short constants that give each feature area numeric codes in C2S and S2C pairs, where
/// every S2C value equals its C2S partner plus 10000 (510 pairs with 10510, 3605 with 13605). Only
/// C2S_LOADING_TIPS and C2S_BACK_SCENE have no S2C partner. Each feature takes its own hundreds
/// block, such as 1200 for props, 1300 for the package and 3600 for the auction house, so codes
/// from different areas do not overlap. As const fields, the values are compiled into every caller,
/// so changing one means rebuilding all code that uses it.
/// </summary>
public class MessageInfo1  {
	//账号管理
	public const	short C2S_BINDING_ACCOUNT =								510;	//绑定账号
	/// <summary>
	/// To add an account code, take the next free number after 511 and give its S2C partner that
	/// number plus 10000, for example 512 and 10512. Every pair in this class follows that rule.
	/// </summary>
	public const	short	C2S_UNBINDING_ACCOUNT =						511;	//解绑账号
	public const	short S2C_BINDING_ACCOUNT =							10510;	//绑定账号
	public const	short	S2C_UNBINDING_ACCOUNT =						10511;	//解绑账号
	//角色管理
	public const	short	C2S_INIT_ROLE_LIST =							600;	//初始化角色列表
	public const	short	C2S_CREATE_ROLE =									601;	//创建角色
	public const	short	C2S_DELETE_ROLE =									602;	//删除角色
	/// <summary>
	/// The role block runs 600 to 605 with no gaps, and the S2C block from 10600 mirrors it in the
	/// same order.
	/// </summary>
	public const	short C2S_RANDOM_NICKNAME =					603;//随机昵称
	public const	short C2S_INIT_SYN =								604;//服务器数据初始化	
	public const	short C2S_INIT_UPDATE_LOG =					605;//初始化更新日志	
	/// <summary>
	/// This code is 1017, outside the 600 block of its neighbours, and this class declares no S2C
	/// code for it.
	/// </summary>
	public const	short	C2S_LOADING_TIPS =								1017;	//请求加载界面的tips
	public const	short	S2C_INIT_ROLE_LIST =							10600;	//初始化角色列表
	public const	short	S2C_CREATE_ROLE =									10601;	//创建角色
	public const	short	S2C_DELETE_ROLE =									10602;	//删除角色
	public const	short S2C_RANDOM_NICKNAME =					10603;//随机昵称
	public const	short S2C_INIT_SYN =								10604;//服务器数据初始化
	public const	short S2C_INIT_UPDATE_LOG =					10605;//初始化更新日志	
	
	//角色退出游戏
	public const short C2S_ROLE_EXIT_GAME = 2512;	//退出服务器，其实是退出游戏角色
	/// <summary>
	/// 12512 is 2512 plus 10000, even though this pair is grouped apart from the 1000 block that
	/// follows.
	/// </summary>
	public const short S2C_ROLE_EXIT_GAME = 12512;	//退出服务器
	/// <summary>
	/// Player codes here use 1000 to 1014. 1004 and 1007 to 1011 are not declared in this class, so
	/// check other code before using those numbers.
	/// </summary>
	public const short	C2S_UPDATE_PLAYER_ATTR =		1000;//角色动态属性,例如hp
	public const short	C2S_UPDATE_PLAYER_ECONOMIC =1001;	//角色动态属性,例如金币
	public const short	C2S_PLAYER_LEVELUP =				1002;	//角色升级
	public const short	C2S_UPGRADE_DUANWEI =				1003;	//角色升段
	public const short C2S_MODIFY_NAME_COST =	1005;//角色改名花费
	public const short C2S_MODIFY_PLAYER_NAME =	1006;//角色改名
	public const short C2S_INIT_SHENGWANG_LEVEL =	1012;//初始化角色声望等级信息	
	public const short C2S_MODIFY_GUILD_NAME =		1013;//修改工会名
	public const short C2S_OTHER_PLAYER_DATA =	1014;//请求查看玩家信息
	public const short	S2C_UPDATE_PLAYER_ATTR =		11000;//角色动态属性
	public const short	S2C_UPDATE_PLAYER_ECONOMIC =	11001;	//角色动态属性
	public const short	S2C_PLAYER_LEVELUP =				11002;	//角色升级
	public const short	S2C_UPGRADE_DUANWEI =				11003;	//角色升段
	public const short S2C_MODIFY_NAME_COST =	11005;//角色改名花费
	public const short S2C_MODIFY_PLAYER_NAME	=	11006;//角色改名
	public const short S2C_INIT_SHENGWANG_LEVEL =	11012;//初始化角色声望等级信息
	public const short S2C_MODIFY_GUILD_NAME =	11013;//修改工会名
	/// <summary>
	/// The last code in the player block. Its partner C2S_OTHER_PLAYER_DATA is 1014.
	/// </summary>
	public const short S2C_OTHER_PLAYER_DATA =	11014;//请求查看玩家信息
	
	//角色装备
	public const short	C2S_CHANGE_EQUIPMENT =	1100;	//改变装备状态
	public const short C2S_STRONG_EQUIPMENT = 1101;//强化
	public const short C2S_HIT_STARS = 1102;//镶嵌-命中-暴击-韧性
	public const short C2S_INSERT_STONES = 1103;//镶嵌宝石
	public const short C2S_STONES_REMOVED = 1104;//摘除宝石
	public const short C2S_STONES_COMPOSE = 1105;//宝石合成
	/// <summary>
	/// JULING, LINGQI, FENGLING and LINGXING continue the block at 1108 to 1111. Their S2C partners
	/// are 11108 to 11111.
	/// </summary>
	public const short C2S_EQUIP_JULING		=		1108;	//装备聚灵
	public const short	C2S_TILIAN_LINGQI =		1109;	//灵器升级
	public const short C2S_EQUIP_FENGLING = 1110;//装备封灵
	public const short C2S_LEVELUP_LINGXING = 1111;//灵星升级
	public const short S2C_CHANGE_EQUIPMENT = 11100;//改变装备状态
	public const short S2C_STRONG_EQUIPMENT = 11101;//强化
	public const short S2C_HIT_STARS = 11102;//镶嵌-命中-暴击-韧
	public const short S2C_INSERT_STONES = 11103;//镶嵌宝石
	public const short S2C_STONES_REMOVED = 11104;//摘除宝石
	public const short S2C_STONES_COMPOSE = 11105;//宝石合成
	public const short S2C_EQUIP_JULING		=	11108;	//装备聚灵
	public const short S2C_TILIAN_LINGQI =		11109;	//灵器升级
	public const short S2C_EQUIP_FENGLING = 11110;//装备封灵
	public const short S2C_LEVELUP_LINGXING = 11111;//灵星升级
	
	//背包道具
	public const	short	C2S_GET_PROPS =					1200;	//获取道具
	public const	short	C2S_THROW_PROPS =					1201;	//扔掉道具
	public const	short	C2S_GM_GETPROPS =					1202;	//GM命令获取道具
	public const	short	C2S_USE_TREASURE_BOX =				1205;	//使用宝箱
	public const	short	C2S_USE_GUILD_PROP =				1206;	//使用工会道具
	public const short C2S_PROPS_TIME_OUT =					1207;//道具使用结束
	public const	short	S2C_GET_PROPS =					11200;	//获取道具
	public const	short	S2C_THROW_PROPS =					11201;	//扔掉道具
	public const	short S2C_GM_GETPROPS =					11202;	//GM命令获取道具
	public const	short	S2C_USE_TREASURE_BOX =				11205;	//使用宝箱
	public const	short	S2C_USE_GUILD_PROP =				11206;	//使用工会道具
	public const short S2C_PROPS_TIME_OUT =					11207;//道具使用结束
	
	//血瓶和魔瓶
	public const short	C2S_HPMP_MEDICINE_USED =		2203;	//血瓶和魔瓶
	public const short	S2C_HPMP_MEDICINE_USED =		12203;	//血瓶和魔瓶
	
	//背包操作
	public const	short	C2S_INIT_PACKAGE =					1300;	//请求初始化背包
	public const	short	C2S_EXPAND_PACKAGE =			1301;	//请求扩展背包
	public const	short	C2S_SPLIT_PROPS =					1302;	//拆分道具
	public const	short C2S_MOVE_PROPS =					1303;	//移动道具到另一背包格
	public const	short	C2S_ARRANGE_PACKAGE =					1304;	//整理背包
	public const	short	C2S_PACKAGE_CHANGE =					1305;	//背包交换
	public const	short	C2S_PROPS_EXTRACT =					1306;	//道具一键炼化
	
	public const	short	S2C_INIT_PACKAGE =					11300;	//请求初始化背包
	public const	short	S2C_EXPAND_PACKAGE =					11301;	//请求扩展背包
	public const	short	S2C_SPLIT_PROPS =					11302;	//拆分道具
	public const	short S2C_MOVE_PROPS =					11303;	//移动道具到另一背包格
	public const	short	S2C_ARRANGE_PACKAGE =					11304;	//整理背包
	public const	short	S2C_PACKAGE_CHANGE =					11305;	//背包交换	
	public const	short	S2C_PROPS_EXTRACT =					11306;	//道具一键炼化	
	
	//vip
	public const short C2S_INIT_VIP_DATA =			1900;//请求Vip数据
	public const short C2S_INIT_VIP_AWARD =		1901;//请求VIP礼包状态
	public const short C2S_GET_VIP_AWARD =			1902;//领取VIP礼包
	public const short S2C_INIT_VIP_DATA =			11900;//请求Vip数据
	public const short S2C_INIT_VIP_AWARD =		11901;//请求VIP礼包状态
	public const short S2C_GET_VIP_AWARD =			11902;//领取VIP礼包
	
	//商店
	public const short C2S_NPC_SELL_LIST =			3300;//请求NPC商店数据
	public const short C2S_BUY_FROM_NPC =				3301;//想NPC商店购买物品
	public const short	C2S_PROPS_SELL =				3302;//出售道具
	public const short S2C_NPC_SELL_LIST =			13300;//请求NPC商店数据
	public const short S2C_BUY_FROM_NPC =				13301;//想NPC商店购买物品
	public const short	S2C_PROPS_SELL =				13302;//出售道具
	
	public const short C2S_STORE_SELL_LIST =		3400;//请求Store商店数据
	public const short C2S_BUY_FROM_STORE =			3401;//想Store商店购买物品
	public const short S2C_STORE_SELL_LIST =		13400;//请求Store商店数据
	public const short S2C_BUY_FROM_STORE =			13401;//想Store商店购买物品
	
	//幸运转盘
	public const short C2S_INIT_LUCKY_LOTTERY =	3500;//请求数据
	public const short	C2S_START_LUCKY_LOTTERY =	3501;//开始抽奖
	public const short C2S_GET_LUCKY_BOX =			3502;//领取宝箱
	public const short	C2S_GET_LUCKY_LOGS =			3503;//请求日志
	
	public const short S2C_INIT_LUCKY_LOTTERY =	13500;//请求数据
	public const short S2C_START_LUCKY_LOTTERY =13501;//开始抽奖
	public const short S2C_GET_LUCKY_BOX =			13502;//领取宝箱
	public const short S2C_GET_LUCKY_LOGS =		13503;//请求日志	
	
	//商店拍卖行
	public const short C2S_REQUEST_AUCTION_LIST =	3600;//请求拍卖列表
	public const short C2S_PUT_ON_SHELF =		3601;//上架拍卖物品
	public const short C2S_REMOVED_FROM_SHELF =		3602;//下架拍卖物品
	public const short	C2S_BUY_FROM_AUCTION =	3603;//购买拍卖物品
	public const short	C2S_MY_AUCTION_LIST =	3604;//请求我的拍卖列表
	/// <summary>
	/// 3605 shares its comment with 3600, but the two are distinct codes. A dispatcher must tell
	/// them apart by value, not by description.
	/// </summary>
	public const short	C2S_INIT_AUCTION_PROPS =	3605;//请求拍卖列表
	
	public const short S2C_REQUEST_AUCTION_LIST =	13600;//请求拍卖列表
	public const short S2C_PUT_ON_SHELF =	13601;//上架拍卖物品
	public const short S2C_REMOVED_FROM_SHELF =		13602;//下架拍卖物品
	public const short S2C_BUY_FROM_AUCTION =	13603;//购买拍卖物品	
	/// <summary>
	/// This code pairs with C2S_MY_AUCTION_LIST (3604) by the 10000 offset, although its comment
	/// matches the general list request.
	/// </summary>
	public const short S2C_MY_AUCTION_LIST =	13604;//请求拍卖列表	
	public const short S2C_INIT_AUCTION_PROPS =	13605;//请求拍卖列表
	
	//登录按天奖励
	public const short C2S_INIT_DAILY_LOGIN =	2400;//请求按天登录数据
	public const short C2S_DAILY_LOGIN =	2401;//按天登录
	public const short	C2S_DAILY_REPAIR =	2402;	//签到补签
	public const short	C2S_GET_MONTH_REWARD =	2403;	//领取月奖励
	public const short C2S_GET_DAILY_REWARD =	2404;//领取天奖励
	public const short	C2S_GET_SEVENDAY_REWARD =	2405;	//领取七天奖励
	public const short C2S_GET_ONLINE_AWARD =	2406;//领取在线奖励
	public const short	C2S_GET_OFFLINE_AWARD =	2407;	//领取离线奖励
	public const short	C2S_GET_REWARD_SHOW_INFO =	2410;	//获取抽奖自定义界面奖励信息
	public const short	C2S_SEND_CDKEY =	2411;	//领取CDKey奖励
	/// <summary>
	/// Each S2C code in this group is its C2S partner plus 10000, including the jump from 12407 to
	/// 12410.
	/// </summary>
	public const short S2C_INIT_DAILY_LOGIN =	12400;//请求按天登录数据
	public const short S2C_DAILY_LOGIN =	12401;//按天登录	
	public const short	S2C_DAILY_REPAIR =	12402;	//签到补签
	public const short	S2C_GET_MONTH_REWARD =	12403;	//领取月奖励
	public const short S2C_GET_DAILY_REWARD =	12404;//领取天奖励
	public const short	S2C_GET_SEVENDAY_REWARD =	12405;	//领取七奖励
	public const short S2C_GET_ONLINE_AWARD =	12406;//领取在线奖励
	public const short	S2C_GET_OFFLINE_AWARD =	12407;	//领取离线奖励	
	public const short	S2C_GET_REWARD_SHOW_INFO =	12410;	//获取抽奖自定义界面奖励信息
	public const short	S2C_SEND_CDKEY =	12411;	//领取CDKey奖励
	
	//场景管理
	//加载场景(角色第一个接触的消息)
	public const	short	C2S_LOAD_SCENE =							2000;	//加载场景
	public const	short	C2S_ENTER_SCENE =						2012;	//进入场景
	/// <summary>
	/// This class declares no S2C code for 2003, so no pair is defined here for this request.
	/// </summary>
	public const	short	C2S_BACK_SCENE =						2003;	//请求回到当前场景
	public const	short	S2C_LOAD_SCENE =						12000;	//加载场景
	public const	short	S2C_ENTER_SCENE =						12012;	//进入场景
	
	//邀请码奖励
	public const short C2S_INIT_INVITE_REWARD = 4300;
	public const short C2S_GET_INVITE_REWARD = 4301;
	public const short C2S_INPUT_INVITE_CODE = 4302;
	public const short S2C_INIT_INVITE_REWARD = 14300;
	public const short S2C_GET_INVITE_REWARD = 14301;
	/// <summary>
	/// The last code in the class, and the highest value at 14302, well within the short range.
	/// </summary>
	public const short S2C_INPUT_INVITE_CODE = 14302;
}
