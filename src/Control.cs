/*
 * Runs the client's startup and top-level state machine from one object that persists across scene
 * loads. Each frame, Update moves the shared static gameStatus along a path: INIT creates every
 * manager in LoadStart, then INIT2, SWITCH_RES and INIT3 lead through install and version checks
 * to the tap-to-login LOGO screen. When enableThirdScreen is on, an optional GAMELEVEL image runs
 * first, and DrawUI advances it. A scene load starts with SetLoadingData and passes through the
 * Null scene, OnLevelWasLoaded, the bundle coroutine and OnSceneWasLoaded. DeviceCallback turns
 * pipe-separated strings from the native SDK into login, logout and exit actions.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

public class Control: MonoBehaviour {
	/// <summary>
	/// Status codes are only ever compared for equality, so the numbers carry no order and only
	/// need to be distinct; they are static fields rather than constants, so any code can reassign
	/// them.
	/// </summary>
	public static int STATUS_INIT = 0;
	public static int STATUS_INIT2 = 1;
	public static int STATUS_INIT3 = 111;
	public static int STATUS_INSTALL = 100;
	public static int STATUS_CHECKVER = 2;
	public static int STATUS_UPDATEVER = 20;
	public static int STATUS_LOGO = 3;
	public static int STATUS_LOGIN = 4;
	public static int STATUS_SELECT_SERVER = 5;
	public static int STATUS_CREATE_CHAR = 6;
	public static int STATUS_START_LOAD = 7;
	public static int STATUS_LOADING_DATA = 8;
	public static int STATUS_GAMELOOP = 9;	
	public static int STATUS_PAUSE = 10;
	public static int STATUS_INSTALL_APK = 11;
	public static int STATUS_GAMELEVEL = 13;
	public static int STATUS_SWITCH_RES = 14;

	/// <summary>
	/// Only LOADTYPE_SCENE is tested in this class; it is the load type that sends START_LOAD
	/// through the Null scene and the bundle download.
	/// </summary>
	public static int LOADTYPE_SCENE = 1;
	public static int LOADTYPE_PLAYER = 2;
	public static int LOADTYPE_ACTOR = 3;
	public static int LOADTYPE_CREATE_ACTOR = 4;

	/// <summary>
	/// These manager references stay null until the first Update runs LoadStart, so other code can
	/// use them only after that frame.
	/// </summary>
	public static CameraAnimationManager cameraAnimationManager;
	public static NetManager netManager;
	public static MessageQueue messageQueue;
	public static MessageHandler messageHandler;
	public static MessageEvents messageEvents;
	public static AudioManager audioManager;
	public static SceneManager sceneManager;
	public static EventTimerManager eventTimerManager;
	public static InputManager inputManager;
	public static GUIManager guiManager;
	public static PlayerManager playerManager;
	public static EquipmentManager equipmentManager;
	public static FashionManager fashionManager;
	public static ActorManager actorManager;
	public static EventNoticeManager eventNoticeManager;
	public static PackageManager packageManager;
	public static EnumManager enumManager;
	public static VIPManager vipManager;
	public static DailyLoginManager dailyLoginManager;
	public static BusinessManager businessManager;
	public static FightGUI fightGUI;
	public static RechargeAwardsManager rechargeAwardsManager;
	public static MysteryShopManager mysteryShopManager;
	public static NetworkReqGUI networkReqGUI;
	public static ErrorReporter errorReporter; 
	public static GameStoryManager gameStoryManager;
	public static SkillManager skillManager;
	public static AssetManager assetManager;
	public static ArenaManager arenaManager;
	public static TrialsManager trialsManager;
	public static TowerManager towerManager;
	public static AthleticsTeamManager athleticsTeamManager;
	public static NPCManager npcManager;
	public static TaskManager taskManager;
	public static RechargeManager rechargeManager;
	public static HeroSoulManager heroSoulManager;
	public static GMSystemManager gmSystemManager;
	public static MonthCardManager monthCardManager;
	public static DigTreasureManager digTreasureManager;
	public static ScheduleHelperManager scheduleHelperManager;
	public static PrerogativeActivityManager prerogativeActivityManager;
	public static HordeManager hordeManager;
	public static InstallManager installManager;
	public static UpdateManager updateManager;
	public static UpdateSectionResourceManager usrManager;
	public static NoviceGuideManager noviceGuideManager;
	public static DisplayFPS fps;
    public static VoiceManager voiceManager;
    public static GuideManager guideManager;
    public static MyGuideManager myGuideManager;

	/// <summary>
	/// LoadStart creates these separate GameObjects to host ActorManager, GUIManager and
	/// MessageQueue, apart from this object's own components.
	/// </summary>
	public static GameObject actorManagerGameObject;
	public static GameObject guiManagerGameObject;
	public static GameObject messageQueueGameObject;
	/// <summary>
	/// SetLoadingData sets loadType, and Update reads it once when the status is START_LOAD.
	/// </summary>
	public int loadType;
	
	/// <summary>
	/// gameStatus is the shared state that Update, DrawUI, DeviceCallback and external code all
	/// read and write; SetLoadingData records the status that was active before a load in
	/// lastGameStatus.
	/// </summary>
	public static int gameStatus;
	public static int lastGameStatus;

	private int loadBaseDataCount = 0;
	
	/// <summary>
	/// This flag decides whether OnSceneWasLoaded opens character creation or selection, or enters
	/// a normal scene, and it picks SceneLoadMode.Once over BaseArea; OnSceneWasLoaded clears it
	/// after use.
	/// </summary>
	public static bool isLoadSelectRoleScene = false;
	/// <summary>
	/// Set when an SDK login or account change succeeds; while it is true, the LOGO screen neither
	/// reacts to taps nor shows its prompt.
	/// </summary>
	public static bool isLoginReturn = false;

	/// <summary>
	/// True only between LoadNullScene and the next level-loaded callback, so the "Login" load from
	/// Start does not start the bundle coroutine.
	/// </summary>
	private bool isLoadNullScene = false;
	/// <summary>
	/// DrawUI reads these static fields to pick the progress bar's source; a non-null
	/// current_scene_info takes priority over async_operation.
	/// </summary>
	private static AsyncOperation async_operation = null;
	private static SceneInfo current_scene_info = null;
	private bool isShowGUI;
	/// <summary>
	/// The GAMELEVEL image timer uses these fields; DrawUI measures elapsed seconds from
	/// showStartTime.
	/// </summary>
	private float showStartTime;
	private float showEndTime;
	
	void Awake(){
		// Keeps this object, and the managers added to it in LoadStart, alive through every
		// Application.LoadLevel call.
		DontDestroyOnLoad(this);
        Application.runInBackground = true;
        UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Turning vSync off lets targetFrameRate take effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = Config.frameRate;
        // A fixed step of 0.04 seconds gives 25 physics updates per second.
        Time.fixedDeltaTime = 0.04f;
        Shader.WarmupAllShaders();
		// SceneInfo raises this event when a scene it manages finishes loading, which ends the
		// same load path as the coroutine's direct call.
		SceneInfo.OnSceneLoadDone+=OnSceneWasLoaded;
	}
	
	void Start () {
		// STATUS_INIT makes the first Update call LoadStart; LoadStart then changes the status, so
		// it runs only once.
		gameStatus = STATUS_INIT;
		Application.LoadLevel("Login");	
	}
	
	/// <summary>
	/// Builds every manager in dependency order. MessageEvents must exist before MessageHandler.
	/// NetManager needs both the handler and the queue, and both then receive the NetManager back,
	/// so these lines cannot be reordered.
	/// </summary>
	void LoadStart()
	{
		UpdateUtil.SetupDir();
		
		Resource.CheckDir();
		Resource.ReadConfig();
		
		if(Debuger.EnableLog)
		{
			gameObject.AddComponent<UnityGuiConsole>();
		}
		
		Statistics.OnStart();
		
		Utils.InitScreenScale(1280, 720);
		Utils.InitImageScale(1280, 720);
		Utils.InitFightGUIScale(1280, 720);

		Resource.LoadTaskFlagTexture(true);
		Resource.LoadDelayAniTexturn(true);
		Resource.LoadUIBaseTexture(true);
		
		actorManagerGameObject = new GameObject("ActorManager");
		actorManager = actorManagerGameObject.AddComponent<ActorManager>();
		// ActorManager gets a reference back to this Control.
		actorManager.SetControl(this);
		
		messageEvents = new MessageEvents(this);
		messageHandler = new MessageHandler(messageEvents);
		messageQueueGameObject = new GameObject("MessageQueue");
		messageQueue = messageQueueGameObject.AddComponent<MessageQueue>();
		netManager = new NetManager(messageHandler, messageQueue);		
		messageHandler.SetNetManager(netManager);
		messageQueue.SetNetManager(netManager);
		
		eventTimerManager = gameObject.AddComponent<EventTimerManager>();
		// A heartbeat event is registered with the timer manager that was added just above.
		SendHeartPacketEvent sendHeartPacketEvent = new SendHeartPacketEvent(10, false);
		eventTimerManager.Add(sendHeartPacketEvent);
		
		inputManager = gameObject.AddComponent<InputManager>();
		myGuideManager = new MyGuideManager();

		guiManagerGameObject = new GameObject("GUIManager");
		guiManager = guiManagerGameObject.AddComponent<GUIManager>();
		guiManager.SetControlObject(this);
		
		fightGUI = gameObject.AddComponent<FightGUI>();
		fightGUI.Open();
		
		rechargeAwardsManager = new RechargeAwardsManager();
		mysteryShopManager = new MysteryShopManager();

		networkReqGUI = gameObject.AddComponent<NetworkReqGUI>();
		sceneManager = gameObject.AddComponent<SceneManager>();
		sceneManager.SetControlObject(this);
		audioManager = gameObject.AddComponent<AudioManager>();
		
		gameStoryManager = new GameStoryManager();
		
		skillManager = gameObject.AddComponent<SkillManager>();
		assetManager = gameObject.AddComponent<AssetManager>();
		playerManager = new PlayerManager(this);
		
		packageManager = new PackageManager(this);
		
		equipmentManager = new EquipmentManager(this);

		fashionManager = new FashionManager();
		
		enumManager = new EnumManager();

		vipManager = new VIPManager();
		businessManager = new BusinessManager();
		arenaManager = new ArenaManager();
		dailyLoginManager = new DailyLoginManager();
		eventNoticeManager = new EventNoticeManager();
		
		trialsManager = new TrialsManager();
		towerManager = new TowerManager();
		npcManager = new NPCManager();
		taskManager = new TaskManager();
		rechargeManager = new RechargeManager();
		heroSoulManager = new HeroSoulManager();
		gmSystemManager = new GMSystemManager();
		athleticsTeamManager = new AthleticsTeamManager();
		monthCardManager = new MonthCardManager();
		digTreasureManager = new DigTreasureManager();
		scheduleHelperManager = new ScheduleHelperManager();
		prerogativeActivityManager = new PrerogativeActivityManager();
		hordeManager = new HordeManager();
		noviceGuideManager = new NoviceGuideManager();

		cameraAnimationManager = gameObject.AddComponent<CameraAnimationManager>();
		
		fps = gameObject.AddComponent<DisplayFPS>();
		
		installManager = gameObject.AddComponent<InstallManager>();
		installManager.SetControl(this);
		
		updateManager = gameObject.AddComponent<UpdateManager>();
		
		usrManager = gameObject.AddComponent<UpdateSectionResourceManager>();
        voiceManager = new VoiceManager();
        guideManager = new GuideManager();
		
		// With the third-screen option on, the level image shows until DrawUI sees more than 4
		// seconds pass, and then switches to INIT2; otherwise INIT2 follows at once.
		if (Config.enableThirdScreen)		//第三方大键显示
		{
			Resource.LoadGameLevelTexture(true);
			gameStatus = STATUS_GAMELEVEL;
			showStartTime = Time.realtimeSinceStartup;
		}
		else
		{
			gameStatus = Control.STATUS_INIT2;	
		}
		// This call needs assetManager, which is created earlier in this method.
		InitAssetDir();
		
		Config.InitSystem();
		
		Resource.LoadAllResourcesNameFromDat();
		
		ChatSystemGUI.Init();
		
		messageHandler.SetBreakProtocol(12001);
		messageHandler.SetBreakProtocol(12002);
		messageHandler.SetBreakProtocol(12000);
	}

	/// <summary>
	/// Points the asset manager at a folder under the device SD directory; calling it before
	/// LoadStart throws because assetManager is still null.
	/// </summary>
	public static void InitAssetDir()
	{
		assetManager.SetAssetDir(DeviceInterface.GetSDDir()+"/quabevel/moling");
	}

	/// <summary>
	/// At most one status branch runs per frame, so startup steps take a frame each: INIT2 becomes
	/// SWITCH_RES, SWITCH_RES applies resolution and becomes INIT3, and INIT3 installs or checks
	/// updates.
	/// </summary>
	void Update() {
		if (gameStatus == STATUS_INIT)
		{
			LoadStart();
		}
		else if (gameStatus == STATUS_INIT2)		//加载场景图
		{
			gameStatus = STATUS_SWITCH_RES;		//分辨率更改
		}
		else if (gameStatus == STATUS_INIT3)
		{
			// If installing is enabled and Install returns true, the status stays INSTALL and the
			// INSTALL branch waits for completion; otherwise CheckUpdate runs now and replaces the
			// INSTALL status.
			bool checkUpdate = true;
			if ( Config.enableInstall )
			{
				gameStatus = STATUS_INSTALL;
				if ( installManager.Install() )
				{
					gameStatus = STATUS_INSTALL;
					checkUpdate = false;
				}
				else
				{
					checkUpdate = true;
				}
			}
			
			if ( checkUpdate )
			{
				CheckUpdate();
			}
		}
		else if (gameStatus == STATUS_SWITCH_RES)	//状态切换
		{
			Config.SetTextureShadow();//贴图  贴图开关
			Screen.SetResolution((EResolutionQuality)Config.QualityValue);	
			gameStatus = STATUS_INIT3;
		}
		else if ( gameStatus == STATUS_INSTALL)
		{
			// This branch polls every frame; CheckUpdate moves the status away from INSTALL, so it
			// runs only once.
			if ( installManager.GetStatus() ==  InstallManager.STATUS_FINISH )
			{
				CheckUpdate();
			}
		}
		else if (gameStatus == STATUS_LOGO)		//点击屏幕登陆界面
		{
			// A tap starts login only when no SDK login is pending and no GUI window is open, so
			// clicks on dialogs do not trigger it.
			if (Input.GetMouseButtonDown(0) && !isLoginReturn && !guiManager.IsHaveOpenGUI())
			{
				DoLogin();				
			}
		}
		else if (gameStatus == STATUS_START_LOAD)	//开始读取数据
		{
			// START_LOAD lasts a single frame. For scene loads, the Null scene is requested, and
			// the chain continues in OnLevelWasLoaded; this method never leaves LOADING_DATA on
			// its own.
			if (loadType == LOADTYPE_SCENE)
			{
				LoadNullScene();
			}
			
			gameStatus = STATUS_LOADING_DATA;
		}
		else if (gameStatus == STATUS_GAMELOOP)	//	游戏主循环
		{
			myGuideManager.Update();
		}

		// The Android back key is ignored during version check and update, when the input
		// manager's state is false, when the AnySDK option is on, and while a question dialog is
		// already open, so repeated presses cannot stack exit prompts.
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) 
		   	&& gameStatus != Control.STATUS_UPDATEVER 
			&& gameStatus != Control.STATUS_CHECKVER 
			&& inputManager.GetState() 
		   	&& guiManager.FindGUI(GUIDef.GUI_QuestionGUI) == null 
		   	&& !Config.enableAnySDK)
		   {
		 		if ( Config.enableExit )
		 		{
		 			DeviceInterface.ExitSDKUI();
		 		}
		 		else
		 		{
					ExitGameQuestion exitGameQuestion = new ExitGameQuestion();
					QuestionGUI exitGameQuestionGUI = new QuestionGUI("确定要离开游戏?", exitGameQuestion, false, -1f, true);
					guiManager.OpenGUI(exitGameQuestionGUI);
				}
		   }
	}
	
	/// <summary>
	/// With updates enabled, the version server decides what happens next; otherwise the flow goes
	/// straight to the LOGO screen.
	/// </summary>
	public void CheckUpdate()
	{
		DeviceInterface.NotiInfo();
		if ( Config.enableUpdate )
		{
			gameStatus = STATUS_CHECKVER;
			updateManager.ConnectServer();	
		}
		else
		{
			gameStatus = STATUS_LOGO;	
		}
	}
	
	/// <summary>
	/// The status changes to LOGIN before the SDK call, so DrawUI shows the login screen at once;
	/// with SDK login, the result arrives later as an "SdkLogin" DeviceCallback.
	/// </summary>
	public void DoLogin()
	{
		gameStatus = Control.STATUS_LOGIN;

		audioManager.PlayMusic(EMUSIC_TYPE.EMUSIC_LOGIN);
		
		if(Config.enableLogin)
		{
			DeviceInterface.Login();
		}
		else
		{
			guiManager.CloseAllGUI();
		
			UserLoginGUI userLoginGUI = new UserLoginGUI ();
			guiManager.OpenGUI(userLoginGUI);
		}
	}
	
	/// <summary>
	/// Starts a load: Update picks up START_LOAD on the next frame, and the loading screen is
	/// switched on; this overload also calls FadeInOut(false).
	/// </summary>
	public void SetLoadingData(int loadtype, string name, int laststatus)
	{
		loadType = loadtype;
		lastGameStatus = laststatus;
		gameStatus = Control.STATUS_START_LOAD;
	
		sceneManager.SetLoadingScene(true);
		sceneManager.FadeInOut(false);
	}
	
	/// <summary>
	/// The status before the load is the current one.
	/// </summary>
	public void SetLoadingData(int loadtype, string name)
	{
		SetLoadingData(loadtype, name, gameStatus);
	}
	
	/// <summary>
	/// Same as the string overload, but without the FadeInOut call.
	/// </summary>
	public void SetLoadingData(int loadtype, int id, int laststatus)
	{
		loadType = loadtype;
		lastGameStatus = laststatus;
		gameStatus = Control.STATUS_START_LOAD;
		sceneManager.SetLoadingScene(true);		
	}
	
	/// <summary>
	/// Clearing async_operation first makes DrawUI show no stale progress until the bundle load
	/// starts; loading the small Null scene unloads the current scene before the next one arrives.
	/// </summary>
	private void LoadNullScene()
	{
		async_operation = null;
		isLoadNullScene = true;
		
		Application.LoadLevel("Null");
		
		Handheld.ClearShaderCache();
	}
	
	/// <summary>
	/// Downloads the scene asset bundle from R_DIR + "sc/" + resource name. The bundle has to be
	/// loaded so that LoadLevelAsync can find the scene by name. Unload(false) then frees the
	/// bundle while the loaded objects stay. On a download or bundle error, only a log entry is
	/// written, and the method still goes on to the SceneInfo step.
	/// </summary>
	private IEnumerator LoadSceneFormWWW()
	{
		string url = Resource.R_DIR + "sc/" + sceneManager.GetResourcesName();
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null) {
			AssetBundle ab = www.assetBundle;
			if (ab == null) {
				Debuger.LogError("场景加载出错 : " + sceneManager.GetResourcesName());
			}
			else {
				async_operation = Application.LoadLevelAsync(sceneManager.GetResourcesName());	
				yield return async_operation;
				if (ab != null) {
					
					ab.Unload(false);
				}
			}
		}
		else
		{
			Debuger.LogError(www.error);
		}
		url = null;
		www.Dispose();
		www = null;
		
		// If the new scene has a SceneInfo, loading continues inside it, and completion comes
		// through OnSceneLoadDone; without one, OnSceneWasLoaded is called here so the flow still
		// finishes.
		current_scene_info = GameObject.FindObjectOfType<SceneInfo>();
		if(current_scene_info)
		{
			current_scene_info.SetScene(DomeSceneCore.Instance.bornPos, isLoadSelectRoleScene?SceneLoadMode.Once:SceneLoadMode.BaseArea, 150f);
		}
		else
		{
			OnSceneWasLoaded();	
		}
	}
	
	void OnLevelWasLoaded(int level)
	{			
		// Only a Null-scene load started by LoadNullScene continues into the bundle coroutine; the
		// flag is cleared first so later level loads are ignored.
		if(isLoadNullScene)
		{
			isLoadNullScene = false;
			StartCoroutine(LoadSceneFormWWW());
		}
	}
	
	/// <summary>
	/// Finishes a scene load. For a normal scene, it sets up the camera and minimap, ends the
	/// loading screen, and loads skill visuals, drops, events and monsters only when the player is
	/// not already in a scene. For the character scene, it sets CREATE_CHAR and opens creation or
	/// selection.
	/// </summary>
	private void OnSceneWasLoaded()
	{				
		if ( !isLoadSelectRoleScene )
		{
			sceneManager.GetCamera();
			
			sceneManager.miniMap.SetData(sceneManager.GetResourcesName(), SceneManager.sceneCore.iWidth, SceneManager.sceneCore.iHeight);
			sceneManager.SetLoadingScene(false);
			sceneManager.isLoadingSceneCompleted = true;
			
			assetManager.isLocalPlayerLoaded = false;
			assetManager.isFirstActorLoaded = false;
			
			if ( !PlayerManager.isInScene )
			{
				skillManager.LoadAllVisualsFromDat();
				sceneManager.LoadDropModel();
				sceneManager.LoadSceneEvenes();
				sceneManager.LoadSceneMonster();
			}
		}
		else
		{
			sceneManager.GetCamera();
			sceneManager.isLoadScene = false;
			Control.gameStatus = STATUS_CREATE_CHAR;
			isLoadSelectRoleScene = false;
			sceneManager.isLoadingSceneCompleted = true;
			
			assetManager.isLocalPlayerLoaded = false;
			assetManager.isFirstActorLoaded = false;
		
			// When both role lists are null, creation starts directly with HandleCreateRole(0);
			// otherwise the selection window opens.
			if ( PlayerManager.AlreadyCreateRoleList == null && PlayerManager.CanCreateRoleList == null )
			{
				sceneManager.HandleCreateRole(0);
			}
			else
			{
				SelectRoleGUI selectRoleGUI = new SelectRoleGUI(null);
				guiManager.OpenGUI(selectRoleGUI);
			}
		}
		
		// Both branches end by applying the view angle and releasing the login and logo textures
		// and the logo material.
		Config.setVisualAngle();
		
		Resource.LoadUserLoginTexture (false);
		Resource.LoadLogoTexture (false);
		GameObject.DestroyImmediate(Resource.logoEffectMat);
	}
	
	/// <summary>
	/// Draws the screen for the current status with immediate-mode GUI. Some branches also change
	/// state: GAMELEVEL ends here once its 4 seconds are up.
	/// </summary>
	public void DrawUI()
	{
		if (gameStatus == STATUS_START_LOAD || gameStatus == STATUS_LOADING_DATA)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), FadeInOut.fadeOutTexture);//背景
			
			if ( Resource.curLoadingTips != null )
			{
				GUI.Label(new Rect(0, 420 * Utils.scaleY, Screen.width, 30 * Utils.scaleY), 
				          string.Format("<color={0}>小提示：</color>{1}", CommonText.strTextColors[4], Resource.curLoadingTips), 
				          CommonText.str18middleStyles[0]);
			}
			
			Rect _processingRect = new Rect(183, 357, 914, 25);//进度条
			Rect _loadingPBarRect = new Rect(208, 361, 865, 11);//progressBar
			Rect _sourceRect = new Rect(113,236,176,160);
			
			if(current_scene_info)
			{
				// Bundle loading fills 0 to 25 percent and SceneInfo fills 25 to 100 percent. For
				// example, a SceneInfo Progress of 0.4 gives 0.4*75+25 = 55, and an async progress
				// of 0.6 gives 15; the label truncates, so 55.9 shows as "55%".
				float progress = current_scene_info.Progress * 75.0f + 25.0f;
				Graphics.DrawProcessingBar(_processingRect,_loadingPBarRect,_sourceRect,progress,100);
				GUI.Label(new Rect(580 * Utils.scaleX, 390 * Utils.scaleY, 120 * Utils.scaleX, 30 * Utils.scaleY), ((int)progress).ToString() + "%", CommonText.str24middleStyles[10]);
			}
			else if(async_operation != null)			
			{
				float progress = async_operation.progress * 25.0f;
				Graphics.DrawProcessingBar(_processingRect,_loadingPBarRect,_sourceRect,progress,100);
				
				GUI.Label(new Rect(580 * Utils.scaleX, 390 * Utils.scaleY, 120 * Utils.scaleX, 30 * Utils.scaleY), ((int)progress).ToString() + "%", CommonText.str24middleStyles[10]);
			}
		}
		// CHECKVER, UPDATEVER and INSTALL match this condition but draw nothing in it; matching it
		// also keeps them out of the logo branches below.
		if (gameStatus == STATUS_LOGIN || gameStatus == STATUS_SELECT_SERVER  || gameStatus == STATUS_CHECKVER || gameStatus == STATUS_UPDATEVER || gameStatus == STATUS_INSTALL)
		{
			if ( gameStatus == STATUS_LOGIN || gameStatus == STATUS_SELECT_SERVER )
			{
				GUI.Label(new Rect(0, Screen.height - CommonFont.Size30, Screen.width, CommonFont.Size30), 
						  "抵制不良游戏，拒绝盗版游戏，注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身，合理安排时间，享受健康生活。",//健康游戏忠告
						  CommonText.str20middleStyles[10]);

				if(gameStatus == STATUS_LOGIN)
				{
					Graphics.DrawLogoImage();
				}
			}
		} 
		else if (gameStatus == STATUS_INIT || gameStatus == STATUS_INIT2 || gameStatus == STATUS_INSTALL_APK)
		{
			Graphics.DrawLogoImage();
		}
		else if (gameStatus == STATUS_GAMELEVEL)
		{
			if (Resource.gameLevelTexture != null)
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Resource.gameLevelTexture);
			}
			
			// Elapsed real time since LoadStart; once it passes 4 seconds, startup continues at
			// INIT2 and the level texture is released.
			showEndTime = Time.realtimeSinceStartup - showStartTime;
			if (showEndTime > 4f)
			{
				gameStatus = STATUS_INIT2;
				Resource.LoadGameLevelTexture(false);	
			}
		}
		else if (gameStatus == STATUS_LOGO)
		{
			Graphics.DrawLogoImage();
			// The prompt blinks: it shows for the first 250 ms of each 500 ms period. For example,
			// 1240 ms gives 240 and is shown, while 1260 ms gives 260 and is hidden.
			if (!isLoginReturn && !guiManager.IsHaveOpenGUI() && Utils.GetSystemMillisecond() % 500 < 250)
			{
				MyGUI.Label(new Rect(0, 0, Screen.width, Screen.height), 
	              "点击屏幕继续", 
	              CommonText.str30middleStyles[10], 
	              1);
			}
		}
		else if( gameStatus == STATUS_SWITCH_RES )
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), CommonTexture2.RGBTex[3]);
		}
		
		ClickBoxGUI.Instance.Draw();
	}
	
	/// <summary>
	/// Logs out and closes the connection before Application.Quit; the statistics and SDK exit
	/// calls still follow in the same call.
	/// </summary>
	public static void QuitGame()
	{
		messageHandler.Logout();
		netManager.CloseConnect();
		
		Application.Quit();
		
		Statistics.OnEnd();
		
		if(Config.enableLogin)
		{
			DeviceInterface.ExitSDK();
		}
	}
	
	private void PasueGame(bool pause)
	{
		if ( !pause )
		{
		}		
	}
	
	void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			// On resume, the resolution from the quality setting is applied again.
			Screen.SetResolution((EResolutionQuality)Config.QualityValue);
		}
		
		PasueGame(pause);
	}
	void OnApplicationFocus(bool focus)
	{
		PasueGame(focus);
	}
	
	void OnApplicationQuit()
	{
	}
	
    #region 设备接口
	//从Java返回的Log
	public void InterfaceDebug(string info)
	{
		Debuger.Log("===InterfaceDebug===:"+info);
	}
	
	//定义接收对应回调调用者实现的方法  以字符串传递信息 info 格式 接口1|接口1返回码|参数1|参数2....<br>
	//eg:initSDK|1 或者login|1|userID(userName)|token
	public void DeviceCallback(string info)
	{
		Debuger.Log("DeviceCallback="+info);
		string[] infos=info.Split('|');                //分割字符串
		if(infos!=null && infos.Length == 3)
		{
			Debuger.Log("s1="+infos[0]);//接口
			Debuger.Log("s2="+infos[1]);//接口返回码
			Debuger.Log("s3="+infos[2]);//参数 
			int success=1;
			int error=0;
			
			#region 初始化
			if(infos[0].Equals("SdkInit"))
			{	
				if (int.Parse(infos[1]) == success)
				{
				}
				else{
				ShowInfoGUI showInfoGUI = new ShowInfoGUI("SDK初始化失败！= " + infos[2], null);
				guiManager.OpenGUI(showInfoGUI);				
				}
			}
			#endregion
			#region 登录
			else if(infos[0].Equals("SdkLogin"))
			{
				if (int.Parse(infos[1]) == success)
				{
					// Marking the login as returned hides the LOGO prompt and tap; the SDK
					// parameter goes to the server as the last ChannelLogin argument.
					isLoginReturn = true;
					messageHandler.ChannelLogin(Config.CHANNEL_ID.ToString(), Config.ver, Config.packageID, Config.packageCode, infos[2]);
				}
				else if (int.Parse(infos[1]) == error)
				{
					ShowInfoGUI showInfoGUI = new ShowInfoGUI("登录失败！请重新再试！= " + infos[2], null);
					guiManager.OpenGUI(showInfoGUI);
					gameStatus=STATUS_LOGO;
				}
				else{
					gameStatus=STATUS_LOGO;
				}
			}
			#endregion
			#region 登出
			else if(infos[0].Equals("SdkLogout"))
			{	
				if (int.Parse(infos[1]) == success)
				{
					messageHandler.Logout();
					netManager.CloseConnect();
					gameStatus=STATUS_LOGO;
					
				}
			}
			#endregion
			#region 支付
			else if(infos[0].Equals("SdkPay"))
			{	
				if (int.Parse(infos[1]) == success)
				{
					// After a successful payment, EnableSendingStatus(11011) is called only if the
					// recharge manager has not yet received its message.
					if(!Control.rechargeManager.isReviceMsg)
					{
						MessageHandler.EnableSendingStatus(11011);						
					}				
				}	
				else if (int.Parse(infos[1]) == error)
				{
				ShowInfoGUI showInfoGUI = new ShowInfoGUI("SDK充值失败！= " + infos[2], null);
				guiManager.OpenGUI(showInfoGUI);						
				}
			}
			#endregion
			#region 切换账户
			else if(infos[0].Equals("SdkChangeAccount"))
			{	
				if (int.Parse(infos[1]) == success)
				{
					// Outside server selection, account data is freed and the connection closed;
					// during server selection, windows are closed and the status returns to LOGIN.
					// Both then log in again with the new parameter.
					if(gameStatus != STATUS_SELECT_SERVER)
					{
						actorManager.QuitAccountFreeData();
						netManager.CloseConnect();
					}
					else
					{
						guiManager.CloseAllGUI();
						gameStatus = STATUS_LOGIN;
					}
					
					isLoginReturn = true;
					messageHandler.ChannelLogin(Config.CHANNEL_ID.ToString(), Config.ver, Config.packageID, Config.packageCode, infos[2]);
				}
			}
			#endregion
			#region 关闭
			else if(infos[0].Equals("SdkCloseUI"))
			{	
				if (int.Parse(infos[1]) == success)
				{
					// An SDK UI close never interrupts an install in progress.
					if ( gameStatus != Control.STATUS_INSTALL )
					{
						gameStatus = STATUS_LOGO;
					}
				}
			}
			#endregion
			#region 角色操作
			else if(infos[0].Equals("SdkOp"))
			{	
				if (int.Parse(infos[1]) == success)
				{					
					// Logout through the role-operation interface mirrors the account change, but
					// it does not log in again; during server selection it returns to LOGO unless
					// an install is running.
					if(infos[2].Equals("Logout"))
					{					
						if(gameStatus != STATUS_SELECT_SERVER)
						{
							actorManager.QuitAccountFreeData();
							netManager.CloseConnect();
						}
						else
						{
							guiManager.CloseAllGUI();
							
							if ( gameStatus != Control.STATUS_INSTALL )
							{
								gameStatus = STATUS_LOGO;
							}
						}
					}
				}
			}
			#endregion
			#region 退出
			else if(infos[0].Equals("SdkExit"))
			{	
				if (int.Parse(infos[1]) == success)
				{
					// The SDK exit path goes through QuitGame, so the server logout and disconnect
					// happen here as well.
					QuitGame();    //退出游戏
				}
			}
			#endregion
			#region 分享
			else if(infos[0].Equals("SdkShare"))
			{	
				if (int.Parse(infos[1]) == success)
				{
				}
				else
				{
				 	ShowInfoGUI showInfoGUI = new ShowInfoGUI("分享失败！= " + infos[2], null);
				 	guiManager.OpenGUI(showInfoGUI);	
				}
			}
			#endregion
		}
	}	
	#endregion
}
