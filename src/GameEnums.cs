/// <summary>
/// Declares named integer codes used across the client: accounts, activities, buttons, battle and
/// match states, chat channels, actors, effects, guilds, menus, permissions, pets, social relations
/// and transport. Every member has an explicit value, so reordering members keeps each number. Some
/// enums set byte or short as the underlying type, which limits the range they can hold.
/// </summary>
public enum AccountType
{
	ANONYMOUS = 0,
	REGISTERED = 1,
	SINA_WEIBO = 2,
	QQ = 3,
	QQ_WEIBO = 4,
	ND91 = 5,
	TYPE1 = 11,
	TYPE2 = 12,
	TYPE3 = 13,
	TYPE4 = 14,
	TYPE5 = 15,
	TYPE6 = 16,
	TYPE7 = 17,
	TYPE8 = 18,
	TYPE9 = 19,
	TYPE10 = 20,
}

/// <summary>
/// Values run 1–17 and then 50–60. Casting a number in 18–49 gives an unnamed ActEnum instead of an
/// error.
/// </summary>
public enum ActEnum
{
	shouchong = 1,
	danchong = 2,
	leichong = 3,
	meirishouchong = 4,
	meirileichong = 5,
	duorilianchong = 6,
	xiaofeiyouli = 7,
	xiaofeipaixing = 8,
	xianshiwabao = 9,
	chongzhipaixing = 10,
	shenmishangdian = 11,
	tequanfuben = 12,
	shaguai = 13,
	shouji = 14,
	wulinjiuhui = 15,
	yueka = 16,
	touzijihua = 17,
	xianshizhanlibang = 50,
	xianshidengjibang = 51,
	xianshizhuangbeibang = 52,
	xianshichongwubang = 53,
	xianshiweiwangbang = 54,
	xianshijifenbang = 55,
	xianshiduanweibang = 56,
	wupinhuodebang = 57,
	guaiwujishabang = 58,
	bossshanghaibang = 59,
	wupinshiyongbang = 60,
}

public enum ActionTriggerMode
{
	Auto = 0,
	Click = 1,
}

public enum AreaStartFlag : byte
{
	BaseOnScene = 0,
	BaseOnEvent = 1,
}

public enum AreaType : byte
{
	SafeZone = 0,
	RegionZone = 1,
}

/// <summary>
/// Prepare is 0, so a default BattleState is Prepare.
/// </summary>
public enum BattleState : byte
{
	Prepare = 0,
	SystemPrepare = 1,
	Fighting = 2,
	Ended = 3,
}

/// <summary>
/// Values fall into three blocks, 1–33, 101–107 and 121–125. A range check written for one block
/// must not assume the numbers are contiguous across blocks.
/// </summary>
public enum BtnFunc
{
	jineng = 1,
	chongwu = 2,
	zuoqi = 3,
	wuhun = 4,
	fabao = 5,
	tujian = 6,
	zhenying = 7,
	gonghui = 8,
	ditu = 9,
	jieping = 10,
	shezhi = 11,
	paihang = 12,
	haoyou = 13,
	beibao = 14,
	shangcheng = 15,
	jishou = 16,
	shouchong = 17,
	fuli = 18,
	jiangli = 19,
	fuben = 20,
	huodong = 21,
	kuafu = 22,
	shangxiazuoqi = 23,
	shangxiachibang = 24,
	chongwuxinxi = 25,
	renwu = 26,
	zhuchengxiaozhushou = 27,
	liaotian = 28,
	zidong = 29,
	fubenxiaozhushou = 30,
	vip = 31,
	xingjiebaoku = 32,
	fuwen = 33,
	zuduifuben = 101,
	yongzheshilian = 102,
	jiqingtafang = 103,
	baguazhenfa = 104,
	quanminleitai = 105,
	zhanduijingji = 106,
	wuziyayun = 107,
	kuafuyaozhan = 121,
	kuafugeren = 122,
	kuafuzudui = 123,
	kuafugonghuizhan = 124,
	kuafuzhenyingzhan = 125,
}

public enum BulletTarget
{
	Self = 0,
	Team = 1,
	Enemy = 2,
}

public enum CameraAnimationType
{
	CAT_ROAM = 0,
	CAT_CLOSE = 1,
	CAT_BASE = 2,
}

/// <summary>
/// Backed by short. EMSGTYPE_ALL is -1, below every real channel from 0 to 12, so it cannot collide
/// with one.
/// </summary>
public enum ChatMessageChannel : short
{
	EMSGTYPE_ALL = -1,
	EMSGTYPE_PRIVATE = 0,
	EMSGTYPE_NATIVE = 1,
	EMSGTYPE_TEAM = 2,
	EMSGTYPE_GUILD = 3,
	EMSGTYPE_WORLD = 4,
	EMSGTYPE_CAMP = 5,
	EMSGTYPE_SYSTEM = 6,
	EMSGTYPE_NOTICE = 7,
	EMSGTYPE_ACTIVITY = 8,
	EMSGTYPE_TRUMPET = 9,
	/// <summary>
	/// Client-side combat log lists; the server never sends these.
	/// </summary>
	EMSGTYPE_DAMAGE = 10,
	EMSGTYPE_MONSTER = 11,
	EMSGTYPE_GAIN = 12,
}

public enum ChatMode
{
	Private = 0,
	Group = 1,
}

public enum CollisionShape
{
	Sphere = 0,
	Square = 1,
	Circular = 2,
	Fan = 3,
}

public enum EAUDIO_TYPE
{
	EAUDIO_SOUND = 0,
	EAUDIO_MUSIC = 1,
}

/// <summary>
/// Values skip 5, 6, 8, 10 and 12–14, so indexing an array by state value would hit empty slots.
/// </summary>
public enum EActorState
{
	EStand = 0,
	EAttack = 1,
	EMoving = 2,
	EDie = 3,
	EHit = 4,
	ESkillMove = 7,
	EWaypoint = 9,
	ECharge = 11,
	EStride = 15,
}

public enum EActorType
{
	EPlayer = 0,
	EMonster = 1,
	ENpc = 2,
	EOtherPlayer = 3,
	EPet = 4,
	EMount = 5,
	EMachanism = 8,
	EEvent = 9,
	ETower = 10,
}

public enum EEffectType
{
	ENull = 0,
	EHurt = 1,
	ECure = 2,
	EHurtBuff = 3,
	ECureBuff = 4,
	EDeBuff = 5,
	EGainBuff = 6,
	EMove = 7,
	ESummon = 8,
}

/// <summary>
/// Half is 2 while Full is 1, so numeric order does not follow fill level; compare members by name,
/// not with &lt; or &gt;.
/// </summary>
public enum EHonorSlotFlag
{
	Empty = 0,
	Full = 1,
	Half = 2,
}

public enum EHonorType : byte
{
	NonExclusive = 0,
	Exclusive = 1,
}

public enum EInvitationType
{
	Team = 0,
	Clan = 1,
	Apprentice = 2,
	Recruit = 3,
}

/// <summary>
/// Byte-backed and starting at 1, so default(EMUSIC_PLAY_MODE), which is 0, names no mode.
/// </summary>
public enum EMUSIC_PLAY_MODE : byte
{
	EMUSIC_PLAY_RANDOM = 1,
	EMUSIC_PLAY_ODER = 2,
}

/// <summary>
/// EMUSIC_STOP is 0, so a music type that was never set reads as stop.
/// </summary>
public enum EMUSIC_TYPE
{
	EMUSIC_STOP = 0,
	EMUSIC_SCENE = 1,
	EMUSIC_BOSS = 2,
	EMUSIC_FINISH = 3,
	EMUSIC_LOGIN = 4,
	EMUSIC_ROLE = 5,
}

/// <summary>
/// Values are 1, 2, 4 and 5; 3 has no member.
/// </summary>
public enum EPetAttribute
{
	EExp = 1,
	EAptitude = 2,
	ELife = 4,
	EReset = 5,
}

/// <summary>
/// Levels rise with the value from Low 0 to God 4, so &lt; and &gt; compare quality directly.
/// </summary>
public enum EResolutionQuality
{
	Low = 0,
	Middle = 1,
	High = 2,
	Ultra = 3,
	God = 4,
}

/// <summary>
/// Real target types start at 1; eNull (0) means none.
/// </summary>
public enum ETargetType
{
	eNull = 0,
	EEnemy = 1,
	EFriend = 2,
	EFriendAndSelf = 3,
	EAllNotSelf = 4,
	EAllAndSelf = 5,
	ESelf = 6,
}

public enum EZoneShape
{
	Zone_Circular = 0,
	Zone_Square = 1,
}

public enum EmitMode
{
	Random = 0,
	Spread = 1,
}

public enum EmitOriginRule
{
	BaseOnSelf_Follow = 0,
	BaseOnSelf_Static = 1,
	BaseOnTarget_Follow = 2,
	BaseOnTarget_Static = 3,
}

public enum EmitShape
{
	Square = 0,
	Circular = 1,
}

/// <summary>
/// Null is 0. The rest sit in blocks (102–111, 120–125, 130–131, 140–145, 160–172) but are declared
/// out of numeric order, so Enum.GetValues lists them in a different order than the source.
/// </summary>
public enum EnumMenu
{
	Null = 0,
	UseBox = 160,
	UsePackage = 161,
	UseMedicines = 162,
	UsePet = 163,
	UseMount = 164,
	UseFashion = 165,
	UseChengHao = 166,
	UseDaiZhan = 167,
	UseJFJuan = 168,
	UseCangBaoTu = 169,
	UseGuildProps = 170,
	UseFashionSuiPian = 171,
	UsePetProps = 172,
	PutOnPackage = 130,
	PutOnWareHouse = 131,
	DressEquip = 120,
	TakeOffEquip = 121,
	ComposeEquip = 111,
	SplitProps = 104,
	ThrowProps = 106,
	ShowProps = 107,
	SoldToNPC = 142,
	TiLian = 102,
	DressFashion = 122,
	TakeOffFashion = 123,
	FashionBreak = 125,
	BuyFromNPC = 140,
	BuyBack = 141,
	BuyFromStore = 144,
	BuyFromAuction = 143,
	EmailSeller = 145,
	TryDressFashion = 124,
	ComposeStones = 109,
	ComposeStonesOneKey = 110,
	PropsDrop = 103,
}

/// <summary>
/// Two blocks, 20000–20004 and 30000–30007. 0 has no member, so a field that was never set matches
/// no permission.
/// </summary>
public enum EnumPermission
{
	TaFangFreeCount = 20000,
	TeamFuBenFreeCount = 20001,
	AIInviteFreeCount = 20002,
	ShiLianFreeCount = 20003,
	DigTreasureFreeCount = 20004,
	FuBenBuyTotalCount = 30000,
	TaFangBuyTotalCount = 30001,
	TeamFuBenBuyToTalCount = 30002,
	ShiLianBuyTotalCount = 30003,
	BuQianTotalCount = 30004,
	TiLiBuyTotalCount = 30005,
	JinBiBuyTotalCount = 30006,
	YinBiBuyTotalCount = 30007,
}

public enum EnumStoryType
{
	Words = 0,
	Picture = 1,
	Dialog = 2,
}

public enum FunctionBtnEventType
{
	gonghuibaoku = 1,
	gonghuishangdian = 2,
	wenquanchi = 3,
	jianyuanjianshe = 4,
}

public enum FunctionBtnType
{
	UI = 1,
	Event = 2,
}

/// <summary>
/// UNKNOW is 0, the default value.
/// </summary>
public enum Gender
{
	UNKNOW = 0,
	MALE = 1,
	FEMALE = 2,
}

public enum GuildActivityType
{
	Unknow = 0,
	Mission = 1,
	HomeLoot = 2,
	HomeBoss = 3,
	HomeRobber = 4,
	LandWar = 5,
	Arena = 6,
	ArenaCS = 7,
}

public enum GuildAuthority
{
	VerifyApplicant = 1,
	InvitePlayer = 2,
	Announcement = 3,
	BuyGuildFlag = 4,
	AdjustDuty = 5,
	FireMember = 6,
	KickMember = 7,
	StartPlunder = 8,
	BiddingLand = 9,
	GiveupLand = 10,
	StartBoss = 11,
	UpgradeHomeland = 12,
	ChangeCamp = 13,
	ChangeName = 14,
}

public enum GuildBenefitType
{
	Treasury = 1,
	Store = 2,
	SPA = 3,
	Dividends = 4,
	LandYields = 5,
}

/// <summary>
/// Byte-backed; UnKnow is 0 and the duties use 1–10.
/// </summary>
public enum GuildDutyType : byte
{
	UnKnow = 0,
	HuiZhang = 1,
	FuHuiZhang = 2,
	ZongJiaoTou = 3,
	WuZhe = 4,
	ZhiDuoXing = 5,
	MoKe = 6,
	TianHouGong = 7,
	JiaLi = 8,
	ChengYuan = 9,
	XinChengYuan = 10,
}

public enum GuildFacilityType
{
	None = 0,
	LeaderStatue = 1,
	ViceLeaderStatue = 2,
	SpaPool = 2,
	Mine = 3,
	GateDefender = 4,
	MidfieldDefender = 5,
	CenterDefender = 6,
}

public enum GuildManageType : byte
{
	FireMember = 1,
	AgreeApply = 2,
	RefuseApply = 3,
	IgnoreApplys = 4,
	AdjustDuty = 5,
	ChangeNotice = 6,
	ChangeCamp = 7,
	ResponseChangeCamp = 8,
}

public enum GuildTreasuryIncomeType : byte
{
	HomeRob = 1,
	HomeBoss = 2,
	ResitRobber = 3,
	Land = 4,
	Arena = 5,
	ArenaCS = 6,
	Mine = 7,
}

public enum GuildTreasuryLogFlag : byte
{
	Income = 1,
	DrawLottery = 2,
	RobByGuild = 3,
	RobByMonster = 4,
}

/// <summary>
/// None is -1, so default(HitAnim) is 0, which is Fly, not None; set None explicitly where that is
/// meant.
/// </summary>
public enum HitAnim
{
	None = -1,
	Fly = 0,
	Stiff = 1,
	Anim = 2,
}

public enum MagicWeaponGUITag
{
	Skill = 0,
	Feed = 1,
	Baptize = 2,
}

/// <summary>
/// Byte-backed; None is 0 and is the default state.
/// </summary>
public enum MatchState : byte
{
	None = 0,
	Biding = 1,
	Fighting = 2,
	Ended = 3,
}

/// <summary>
/// Byte-backed and starting at 6, so 0 through 5 have no member.
/// </summary>
public enum MyGuideType : byte
{
	EOpenUI = 6,
	EClickUIArea = 7,
	EMoveUIArea = 8,
}

public enum PathType
{
	MasterBased = 0,
	Static = 1,
	Line = 2,
	AutoTrack = 3,
	Spline = 4,
}

public enum PetAction
{
	EBackZero = 1,
	EResetAttribute = 2,
	EImprLoyaltyGoods = 3,
	ERelease = 4,
	EGotoNpc = 5,
	EGotoShop = 6,
}

public enum SceneLoadMode
{
	Once = 0,
	BaseArea = 1,
}

/// <summary>
/// Declared internal, so only code in the same assembly can use it.
/// </summary>
internal enum ShowArea
{
	topRight_1 = 0,
	topRight_2 = 1,
	bottom_1 = 2,
	bottom_2 = 3,
	bottom_3 = 4,
	bottomRight_1 = 5,
	bottomRight_2 = 6,
	topLeft_2 = 7,
	shouchong = 8,
	vip = 9,
	baoku = 10,
	huodong = 11,
}

public enum SlideType
{
	LeftRight = 0,
	UpDown = 1,
}

/// <summary>
/// Byte-backed; UnKnow is 0 and the default, and the relations use 1–7.
/// </summary>
public enum SocialType : byte
{
	UnKnow = 0,
	Friend = 1,
	Black = 2,
	Enemy = 3,
	Contact = 4,
	Teammate = 5,
	Apply = 6,
	Nearby = 7,
}

public enum SysID
{
	hasYouhuika = 1,
	hasTouzika = 2,
	yongzheshilian = 3,
	zuduifuben = 4,
	wuziyayun = 5,
	tafang = 6,
	bagua = 7,
}

public enum TransmitForm : byte
{
	ProgressBar = 0,
	Animation = 1,
}

public enum TransmitType : byte
{
	Flight = 0,
	Jump = 1,
}

