/// <summary>
/// Defines integer identifiers for the game's GUI windows as public constants, grouped by feature
/// under section comments. Each feature block usually starts one above a multiple of fifty (51,
/// 101, 151 and so on) and counts up by one, which leaves room to add windows to a block. The class
/// holds nothing but these constants. Because they are const, their values are compiled into any
/// code that reads them, so changing a value needs a rebuild of every assembly that uses it. When
/// adding an id, check the whole list so that no value is used twice.
/// </summary>
public class GUIDef
{
	// 系统部分----------------------------
	public const int GUI_MainMenuGUI 					=0;
	/// <summary>
	/// The system block runs from 0 to 37 with gaps at 7, 9 and 13. A new system id can take one of
	/// those gaps, or 38 or above up to 50.
	/// </summary>
	public const int GUI_GameMenuGUI 					=1;
	public const int GUI_QuestionGUI 					=2;
	public const int GUI_PopuInfoGUI 					=3;
	public const int GUI_ShowInfoGUI 					=4;
	public const int GUI_ConfirmGUI 					=5;
	public const int GUI_PromptWindowGUI 				=6;
    /// <summary>
    /// 999 lies outside the 0 to 37 system run and falls in the 951 to 1000 span used by the
    /// recharge block. New ids in that span must skip 999.
    /// </summary>
    public const int GUI_SystemInformationGUI 			=999;
	public const int GUI_SystemSetupGUI 				=8;
	public const int GUI_HandleDragGUI 					=10;
	public const int GUI_TipsInfoGUI 					=11;
	public const int GUI_NumberPadGUI 					=12;
	/// <summary>
	/// The GM main window id, 14, is part of the system block.
	/// </summary>
	public const int GUI_GMMainGUI 						=14;
	public const int GUI_FullScreenGUI 					=15;
	public const int GUI_ProgressBarGUI					=16;
    public const int GUI_DevelopersInfoGUI              =17;
    public const int GUI_ShowDesGUI                     =18;
    public const int GUI_ShowImageGUI                   =19;
    public const int GUI_InputBoxGUI                    =20;
    public const int GUI_TipsGuildGUI                   =21;
    public const int GUI_PrintScreenGUI                 =22;
    public const int GUI_OutSystemSetupGUI              =23;
    public const int GUI_SelectionBoxGUI                =24;
    public const int GUI_GuideSceneGUI                  =25;
    public const int GUI_HealthyGamePostGUI             =26;
    public const int GUI_RaiseZhanLiGUI                 =27;
    public const int GUI_ForceChangeGUI                 =28;
	public const int GUI_ActivateAccountGUI				=29;
    public const int GUI_FeedbackGUI                    =30;
    public const int GUI_ExplainGUI                     =31;
	public const int GUI_PlayEntranceGUI                =32;
    public const int GUI_KuaFuEntranceGUI               =33;
    public const int GUI_OpenNewSystemGUI               =34;
	public const int GUI_RaiseForceGUI					=35;
	public const int GUI_HangUpGUI						=36;
    /// <summary>
    /// 37 is currently the highest id in the system block.
    /// </summary>
    public const int GUI_GetPropMoneySpecialGUI         =37;

	// 登录注册部分--------------------------
	public const int GUI_UserLoginGUI 					=51;
	/// <summary>
	/// Login and registration ids run without gaps from 51 to 71.
	/// </summary>
	public const int GUI_UserRegisterGUI 				=52;
	public const int GUI_ServerSelectGUI 				=53;
	public const int GUI_SelectRoleGUI 					=54;
	public const int GUI_CreateRoleGUI 					=55;	
    public const int GUI_FoundPwdGUI 					=56;
    public const int GUI_ModifyPasswordGUI  			=57;
    public const int GUI_FoundPwdWindowGUI  			=58;
    public const int GUI_SetUpGUI  						=59;
    public const int GUI_BindingAccountGUI  			=60;
    public const int GUI_GameStoryGUI  					=61;
	public const int GUI_ModifyNamePostGUI				=62;	
	public const int GUI_ServerSelectPostGUI			=63;	
	public const int GUI_ServerFirstChoiceGUI			=64;	
	public const int GUI_QuickRegisterGUI				=65;
	public const int GUI_QuickEnterGameGUI				=66;
	public const int GUI_QuabeVelServiceGUI				=67;
	public const int GUI_ChangeRoleNameGUI				=68;	
	public const int GUI_FoundPwdByEmailGUI				=69;
	public const int GUI_FoundPwdByGMGUI				=70;
	public const int GUI_DeleteRoleGUI					=71;

    //战斗部分--------------------------------
    public const int GUI_FightGUI                       =100;
	
	//包裹界面--------------------------------
	public const int GUI_PackageGUI						=101;
	/// <summary>
	/// The fight window sits alone at 100, just before the package block, which runs from 101 to
	/// 106.
	/// </summary>
	public const int GUI_WareHouseGUI					=102;
	public const int GUI_PropsInfoGUI					=103;
	public const int GUI_PropsDropInfoGUI				=104;
	public const int GUI_GetPropsTipsGUI				=105;
	public const int GUI_UsePropsGUI					=106;
	
	//装备界面--------------------------------
	public const int GUI_PlayerEquipGUI					=151;
	/// <summary>
	/// Equipment ids run from 151 to 158 and skip 155.
	/// </summary>
	public const int GUI_EquipStrengthenGUI				=152;
	public const int GUI_StonesComposeGUI				=153;
	public const int GUI_EquipExtractConfigGUI			=154;	
	public const int GUI_FashionStrengthenGUI			=156;
	public const int GUI_OtherPlayerEquipGUI			=157;
	public const int GUI_OtherPlayerAttrGUI				=158;
	
	//角色界面--------------------------------
	public const int GUI_PlayerAttributeGUI				=201;
	
	//爬塔相关--------------------------------
    public const int GUI_AllServeFastestPassGUI         =252;
    /// <summary>
    /// The tower block starts at 252 rather than 251 and runs to 259.
    /// </summary>
    public const int GUI_TowerFightingPromptGUI         =253;
	public const int GUI_TowerGUI						=254;
	public const int GUI_TowerPropBuyGUI				=255;
	public const int GUI_TrialsGUI						=256;
	public const int GUI_TrialMopGUI					=257;
	public const int GUI_TrialCarnetGUI					=258;
	public const int GUI_TaWaveShowGUI					=259;
	
	//闯关组队界面----------------------------
	public const int GUI_ChooseFubenGUI					=301;
	/// <summary>
	/// Dungeon and team ids run without gaps from 301 to 309.
	/// </summary>
	public const int GUI_FubenInfoGUI					=302;
	public const int GUI_TeamGUI						=303;
	public const int GUI_CompleteFubenGUI				=304;
	public const int GUI_OnHookGUI						=305;
	public const int GUI_FlopGUI						=306;
	public const int GUI_InvitationGUI					=307;
	public const int GUI_TeamFubenGUI					=308;
	public const int GUI_ReliveGUI						=309;
	
	//竞技界面--------------------------------
	public const int GUI_ArenaGUI						=351;
	/// <summary>
	/// Arena ids run from 351 to 354.
	/// </summary>
	public const int GUI_ArenaWaitGUI					=352;
	public const int GUI_ArenaCalcGUI					=353;
    public const int GUI_ArenaInspire                   =354;

	//聊天界面--------------------------------
	public const int GUI_ChatMainGUI					=401;		
	/// <summary>
	/// Chat ids run from 401 to 406.
	/// </summary>
	public const int GUI_ChatFunctionGUI				=402;
	public const int GUI_ChatConfigGUI					=403;
	public const int GUI_ChatRoomGUI					=404;
	public const int GUI_ChatMiniGUI					=405;
	public const int GUI_ChatBillBoardGUI				=406;

	//武林盟-------------------------------
	public const int GUI_AthleticsGUI					=451;
	/// <summary>
	/// This block runs from 451 to 454.
	/// </summary>
	public const int GUI_AthleticsCreateTeamGUI			=452;
	public const int GUI_AthleticsCalcGUI				=453;
    public const int GUI_AthleticsShieldGUI				=454;

    //挂机界面
    public const int GUI_HeroSoulGUI                    =501;

    //签到 领奖界面      
	public const int GUI_VIPDesGUI						=551;
    /// <summary>
    /// The sign-in and reward block runs from 551 to 559, starting with GUI_VIPDesGUI at 551.
    /// </summary>
    public const int GUI_RewardMainGUI                  =552;
    public const int GUI_RewardDailySignGUI             =553;
    public const int GUI_RewardSevenDayGUI              =554;
    public const int GUI_RewardCDKEYGUI                 =555;
    public const int GUI_RewardOnLineGUI                =556;
	public const int GUI_RewardInviteGUI				=557;
	public const int GUI_ViewMultipleRewardGUI			=558;
    public const int GUI_ViewRewardGUI                  =559;

	//商店界面--------------------------------
	public const int GUI_NPCBusinessGUI					=601;
	/// <summary>
	/// Store ids run from 601 to 605.
	/// </summary>
	public const int GUI_StoreBusinessGUI				=602;
	public const int GUI_LuckyStoreGUI					=603;
	public const int GUI_AuctionMainGUI					=604;
	public const int GUI_LuckyLogGUI					=605;

	// 五行器界面--------------------------------
	public const int GUI_MagicWeaponGUI					=651;
	/// <summary>
	/// This block runs from 651 to 654.
	/// </summary>
	public const int GUI_MagicWeaponAttisGUI			=652;
	public const int GUI_MagicWeaponSwitchGUI			=653;
    public const int GUI_BaGuaFuBenGUI                  =654;
    // 历练界面--------------------------------
    public const int GUI_HonorGUI                       =701;     
    /// <summary>
    /// This block holds only 701 and 702.
    /// </summary>
    public const int GUI_HonorShowGUI                   =702;


    // 宠物界面--------------------------------
    public const int GUI_PetGUI                         =751;
    /// <summary>
    /// Pet ids run from 751 to 756.
    /// </summary>
    public const int GUI_SelectPetGUI                   =752;
    public const int GUI_PetSynthesisPreviewGUI         =753;
    public const int GUI_SelectPetSkillGUI              =754;
    public const int GUI_ShowSkillDesGUI                =755;
	public const int GUI_PetViwerGUI					=756;
    //任务
    public const int GUI_TaskGUI                        =801;
    /// <summary>
    /// Task ids run from 801 to 806.
    /// </summary>
    public const int GUI_BusinessRewardGUI              =802;
    public const int GUI_CampRewardOneGUI               =803;
    public const int GUI_CampRewardTwoGUI               =804;
    public const int GUI_TaskSubmitGoodsGUI             =805;
    public const int GUI_NPCFunctionGUI                 =806;	

	// 体力界面---------------------------------------
	public const int GUI_TiLiMainGUI					=851;

	// 社交界面---------------------------------------
	public const int GUI_SocialGUI						=901;
    /// <summary>
    /// The social block holds 901 and 902.
    /// </summary>
    public const int GUI_SocialMiniGUI                  =902;
	
    // 充值获取界面
    public const int GUI_PayActivityMainGUI             =951;
    /// <summary>
    /// The recharge activity block runs from 951 to 966 and so currently stops well short of 999.
    /// </summary>
    public const int GUI_FirstPayGUI                    =952;
    public const int GUI_SinglePayGUI                   =953;
    public const int GUI_DailyFirstPayGUI               =954;
    public const int GUI_MultiDayPayGUI                 =955;
    public const int GUI_AccumulatedPayGUI              =956;
    public const int GUI_DailyAccumulatedPayGUI         =957;
    public const int GUI_ConsumedGiftGUI                =958;
    public const int GUI_ConsumedRankingGUI             =959;
    public const int GUI_DigTreasureGUI                 =960;
    public const int GUI_RechargeRankingGUI             =961;
    public const int GUI_MysteryShopGUI                 =962;
	public const int GUI_MonthCardGUI					=963;
    public const int GUI_MultipleRewardsGUI             =964;
    public const int GUI_FirstChargeGUI                 =965;
    public const int GUI_InvestAtivityGUI               =966;

	//排行榜----------------------------------------
	public const int GUI_RankBoardGUI					=1001;
	/// <summary>
	/// Ranking ids are 1001 and 1002.
	/// </summary>
	public const int GUI_RankActivityGUI				=1002;

	//坐骑界面--------------------------------
	public const int GUI_MountGUI						=1051;
	/// <summary>
	/// Mount ids are 1051 and 1052.
	/// </summary>
	public const int GUI_MountEvolutionGUI				=1052;

	//小助手界面--------------------------------
	public const int GUI_HelperMainGUI					=1101;
	/// <summary>
	/// Helper ids run from 1101 to 1107.
	/// </summary>
	public const int GUI_HelperPostGUI					=1102;
	public const int GUI_HelperGrowGUI					=1103;
	public const int GUI_HelperScheduleGUI				=1104;
	public const int GUI_HelperWeekGUI					=1105;
	public const int GUI_HelperFightingGUI				=1106;
	public const int GUI_HelperWeekDetailGUI			=1107;
	
	//充值服务界面--------------------------------
	public const int GUI_RechargeGUI					=1151;
	
	//江湖活动界面--------------------------------
	public const int GUI_PrerogativeFuBenGUI			=1201;
	/// <summary>
	/// Event ids run from 1201 to 1206.
	/// </summary>
	public const int GUI_WulinPartyGUI					=1202;
	public const int GUI_PartyCelebrate					=1203;
	public const int GUI_WulinPartyStatusGUI			=1204;
	public const int GUI_KillMonstersGUI				=1205;
	public const int GUI_CollectionGUI					=1206;
	
	//封魔争霸界面--------------------------------
	public const int GUI_HordeMainGUI					=1251;
	/// <summary>
	/// This block runs from 1251 to 1258.
	/// </summary>
	public const int GUI_HordeWelfareGUI				=1252;
	public const int GUI_HordeActivityGUI				=1253;
	public const int GUI_HordeOverViewGUI				=1254;
	public const int GUI_HordeChooseGUI					=1255;
	public const int GUI_HordeVoteGUI					=1256;
	public const int GUI_HordeTreasureGUI				=1257;
	public const int GUI_HordeGoldMountainGUI			=1258;
	
	//公会界面--------------------------------
	public const int GUI_GuildRankGUI					=1301;
	/// <summary>
	/// Guild ids run without gaps from 1301 to 1314, making this the longest block after the system
	/// and login ranges.
	/// </summary>
	public const int GUI_GuildViewGUI					=1302;
	public const int GUI_GuildResponseGUI				=1303;
	public const int GUI_GuildFlagsGUI					=1304;
	public const int GUI_GuildApplysGUI					=1305;
	public const int GUI_GuildMainGUI					=1306;
	public const int GUI_GuildTreasuryGUI				=1307;
	public const int GUI_GuildHomeRoberGUI				=1308;
	public const int GUI_GuildHomeBossGUI				=1309;
	public const int GUI_BattleConfigGUI				=1310;
	public const int GUI_MatchTreeGUI					=1311;
	public const int GUI_GuildBetGUI					=1312;
	public const int GUI_GuildFightGUI					=1313;
	public const int GUI_BattleResultGUI				=1314;
	
	// 地图界面--------------------------------
	public const int GUI_MapGUI							=1351;
	/// <summary>
	/// Map ids are 1351 and 1352.
	/// </summary>
	public const int GUI_PilotGUI						=1352;

	/// <summary>
	/// 1401 is the highest id and has no section comment of its own. It starts the next fifty-wide
	/// block after the map ids.
	/// </summary>
	public const int GUI_ResourceGUI					=1401;
	
}
