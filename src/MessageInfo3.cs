/// <summary>
/// These are scene, dungeon, task, event and payment codes.
/// </summary>
public class MessageInfo3  {
	//场景
	public const	short	C2S_LOAD_SCENE =							2000;	//加载场景
	/// <summary>
	/// In this class, entering a scene uses 2005 and 12005.
	/// </summary>
	public const	short	C2S_ENTER_SCENE =						2005;	//进入场景
	public const	short	S2C_LOAD_SCENE =						12000;	//加载场景
	public const	short	S2C_ENTER_SCENE =						12005;	//进入场景


	public const	short	C2S_CREATE_FUBEN =                      800;	//创建副本
	public const	short	C2S_EXIT_FUBEN =						801;	//退出副本
	public const	short C2S_BACK_SCENE =						2003;	//请求回到当前场景
	
	
	/// <summary>
	/// These dungeon sync codes are in the 30800 range and have no +10000 partner. They pair with
	/// the 800 and 801 requests by name.
	/// </summary>
	public const	short	S2C_CREATE_FUBEN_SYN =                   30800;	//副本创建是否成功的同步信息
	public const	short	S2C_EXIT_FUBEN_SYN =                   	 30801;	//退出副本
	
	/// <summary>
	/// This is a server push about players in a dungeon logging in or out. It is not a reply to a
	/// request.
	/// </summary>
	public const	short	S2C_LOGIN_SCREEN_SYN =                      30804;	//副本角色登陆同步信息
	public const	short	S2C_LOGOUT_SCREEN_SYN =                 30806;	//玩家退出副本时对其他玩家启动的同步信息

	
	//任务
	public const	short	C2S_INIT_TASK =							1400;	//请求初始化任务
	public const	short	C2S_REGISTER_TASK =						1401;	//请求注册任务
	public const	short	C2S_SUBMIT_TASK =						1402;	//请求提交任务
	public const	short	C2S_CANCEL_TASK =						1403;	//请求取消任务
	public const	short	C2S_UPDATE_SUBTASK =					1404;	//请求更新子任务
	public const	short	C2S_TANSUO_ZONE =						1405;	//请求探索地图
	public const	short C2S_COMPLETE_FIXED_PROP =                  1406;//使用指定道具完成任务
	public const	short	S2C_INIT_TASK =							11400;	//请求初始化任务
	public const	short	S2C_REGISTER_TASK =						11401;	//请求注册任务
	public const	short	S2C_SUBMIT_TASK =						11402;	//请求提交任务
	public const	short	S2C_CANCEL_TASK =						11403;	//请求取消任务
	public const	short	S2C_UPDATE_SUBTASK =					11404;	//请求更新子任务
	public const	short	S2C_TANSUO_ZONE =						11405;	//请求探索地图
	public const	short S2C_COMPLETE_FIXED_PROP =                  11406;//使用指定道具完成任务
	
	//事件
	//发送出生信息请求
	public const	short	C2S_EVENT_BORN_MONSTER = 2215;		//只请求进入副本生成怪物
	//发送大厅出生信息请求
	public const	short	C2S_EVENT_BORN_ACTOR =		2230;		//对外场景生成事件
	public const	short	C2S_EVENT_DEL_ACTOR =			2231;		//请求删除对外场景的NPC和Monster
	
	//发送出生信息请求
	public const	short	S2C_EVENT_BORN_MONSTER = 12215;	//进入副本发送怪物生成同步信息
	
	public const	short S2C_NOTIFY_EVENT_BORN_MONSTER	=	22216;	//怪物生成时同步曲岳用

	//发送大厅出生信息请求
	public const	short	S2C_EVENT_BORN_ACTOR_SYN =		12230;				//对外场景同步生成事件
	public const	short	S2C_EVENT_DEL_ACTOR_SYN =			12231;			//同步删除对外场景的NPC和Monster
	
	//npc消息测试
	public const	short S2C_NPC_TALK = 12109;//NPC头顶说话
	
	/// <summary>
	/// Switching scene uses 2111, with its notice at 12111. Trap transport uses 2002.
	/// </summary>
	public const	short	C2S_MIGRATE_PLAYER =				2111;	//切换场景请求
	public const	short	C2S_TRANSMIT_SCENE =					2002;	//请求陷阱传送
	//切换地图
	public const	short	S2C_MIGRATE_PLAYER =				12111;	//切换地图通知
	
	
	//充值
	public const	short	C2S_PAY_ORDER =					4106;			//创建支付订单
	public const	short	C2S_ANZHUOYI_PAY_ORDER =					4108;//创建安卓支付订单	
	public const	short	C2S_CHECK_RECEIPT =					4109;			//验证领据
	public const	short	C2S_PAY_ORDER_EX =					4110;			//创建安卓渠道支付订单
	public const	short	S2C_PAY_ORDER =					14106;			//创建支付订单返回
	public const	short	S2C_PAY_RESULT =				11020;			//支付结果
	
	//录音消息
	public const	short	C2S_POST_AUDIO_MESSAGE =					3090;	//发送
	public const	short	S2C_GET_AUDIO_MESSAGE =						13091;	//接收
}
