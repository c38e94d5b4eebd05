/*
 * Runs one client scene for a Unity game. A login message builds a fresh DomeSceneCore and starts
 * resource loading. Binary tables supply monster, wall, drop-model and per-scene-type limit data.
 * Server frame updates are parsed into FrameSync lists and appended to the core.
 * PlayerManager.isInScene picks the field-scene path (LoginScene, HandleSceneFrameUpdate,
 * SceneFrameRequest) or the instance path (LoginFuben, HandleFubenFrameUpdate, FubenFrameRequest).
 * Frame stepping stays off until OnLoadSceneOver anchors the match clock; from then FixedUpdate
 * advances the core in 100 ms steps, applies buffered attribute syncs and sends pending local
 * input, and FreeScene tears everything down before each new core.
 */
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;
using System;

public class SceneManager : MonoBehaviour 
{
    /// <summary>
    /// Both login handlers clear this before they parse their message; nothing in this class sets
    /// it back to true.
    /// </summary>
    public static bool isReady = false;
    /// <summary>
    /// Consumed once by Update: on a mouse-up-to-move, a set flag is cleared and the rest of that
    /// Update is skipped, so a tap that landed on a GUI button does not also count as scene input.
    /// </summary>
    public static bool isTouchGUIButton = false;

    /// <summary>
    /// Filled by GetCamera from the object tagged MainCamera; mainCamera, mainCameraScript and
    /// fadeInOut below are taken from or added to it there, and the camera helpers further down
    /// assume GetCamera has already run.
    /// </summary>
    public GameObject cameraGameObject;
    public Camera mainCamera;
    public CameraFollow mainCameraScript;
    public FadeInOut fadeInOut;
    public float absoluteHeight = 5f;
    /// <summary>
    /// Applied to the CameraFollow component by GetCamera, together with cameraDis, only when the
    /// select-role scene is not being loaded.
    /// </summary>
    public float cameraAngle = 60f;
    public float cameraDis = 6.2f;
    /// <summary>
    /// Written only by SetLoadingScene and read back by isLoadingScene.
    /// </summary>
    public bool isLoadScene;
    public Vector3 enterFubenPos;
    public bool isNeedEnterFubenPos = false;
    /// <summary>
    /// Reset to false by both LoginScene and LoginFuben just before loading starts.
    /// </summary>
    public bool isLoadingSceneCompleted = false;
    public static int serverSceneID;
    public static int iCurrChapterId;
    /// <summary>
    /// Starts at 25; InitSceneLimitData replaces it with the HideDistance column of the current
    /// scene type's row when that row exists, and otherwise keeps the value from the previous
    /// scene.
    /// </summary>
    public static int iCurSceneHideDistance = 25;
    public string sceneName;
    public static int sceneDataId;
    public static int iReliveTime;
    public byte smallType;
    public MiniMap miniMap;

    public string selectRoleSceneName;
    /// <summary>
    /// Set through SetControlObject; LoginFuben, LoginScene and HandleCreateRole call
    /// SetLoadingData on it, so it must be assigned before any of them runs.
    /// </summary>
    private Control control;
    private string tipsName;
    private bool isFading = false;

    /// <summary>
    /// Countdown in seconds used by Update while the player is not in a field scene; each time it
    /// drops to zero, unused assets are unloaded and it restarts from 2.
    /// </summary>
    private float fUnloadInter = 2f;
    public static bool isCompleteFuBen = false;//是否完成副本某个阶段
    public Vector3 bornPos;
    //场景表怪，包含关卡行为内容
    public Dictionary<int, SceneMonster> sceneMonsters;//场景怪信息<怪物realId,怪物信息>
    //场景怪模板表
    public Dictionary<int, Monster> monsters;
    /// <summary>
    /// Keyed by drop bigType, with the key -1 used by GetPropModel as a fallback list; each list is
    /// sorted once by LoadDropModel after all rows are read.
    /// </summary>
    public Dictionary<int, List<DropModel>> dropModels;//掉落物模板信息
    //单位属性缓存字段
    public Dictionary<int, List<flatmsg.sharemsg.FrameUpdateResAttrsSync>> resAttrsSycns;


    // 场景核心对象
    public static DomeSceneCore sceneCore = null;
    // 固定帧刷新时间间隔, 100毫秒
    private const long TIME_INTERVAL = 100;
    // 距离上一次刷新已经等待的时间
    private long duratin = 0;
    // 上一帧的时间
    private long lastTime;
    // 是否设置上一帧时间
    private bool hadSetLastTime = false;

    /// <summary>
    /// Allocates the four lookup tables that FreeScene clears and the loaders fill, so Start has to
    /// run before the first login message; FreeScene would otherwise dereference null collections.
    /// </summary>
    void Start()
    {
        monsters = new Dictionary<int, Monster>();
        sceneMonsters = new Dictionary<int, SceneMonster>();
        resAttrsSycns = new Dictionary<int, List<flatmsg.sharemsg.FrameUpdateResAttrsSync>>();
        dropModels = new Dictionary<int, List<DropModel>>();
        // The MiniMap component is added to this same GameObject and initialised once for the life
        // of the manager, not per scene.
        miniMap = gameObject.AddComponent<MiniMap>();
        miniMap.Init();
    }

    private float lastRecrodTime = 0;

    /// <summary>
    /// True when the current scaled mouse position lies inside InputManager.rectSkillShow; Update
    /// uses it to ignore a press that starts in the skill area.
    /// </summary>
    bool CheckTouchZone()
    {
        if (InputManager.rectSkillShow.Contains(Control.inputManager.ScaledScreenMousePosition))
        {
            return true;
        }
        return false;
    }

    private bool isJoystickMove = false;

    // 每固定帧执行一次
    void FixedUpdate()
    {
        // Stays off until OnLoadSceneOver sets the last frame time and FreeScene turns it off
        // again, so no frame is stepped while a scene is loading or torn down.
        if (!hadSetLastTime)
        {
            return;
        }
        // Match time is accumulated rather than read from Unity's fixed step, so the number of
        // logical frames follows real elapsed time. Example: lastTime 1000 and curTime 1250 give
        // duratin 250; the loop runs twice (250 to 150, 150 to 50) and leaves 50 for the next
        // call.
        long curTime = Utils.GetMatchTime();
        duratin += curTime - lastTime;
        lastTime = curTime;

        // The test is strictly greater, so an accumulated value of exactly 100 waits for more time
        // before it produces a frame.
        while (duratin > TIME_INTERVAL)
        {
            duratin -= TIME_INTERVAL;

            // Each logical frame steps the core first, then turns joystick input into a move
            // target, applies buffered attributes and finally sends the request, in that order.
            if (sceneCore != null)
            {
                sceneCore.FixedUpdate();
            }
            // Joystick movement is fed to the core only while PlayerManager.avatarGameObject is
            // null.
            if (InputManager.moveJoystick != null 
                && PlayerManager.avatarGameObject == null)
            {
                float axisX = InputManager.moveJoystick.position.x;
                float axisY = InputManager.moveJoystick.position.y;

                if (axisX != 0 || axisY != 0)
                {
                    //摄像机位置决定参考坐标系
                    if (Control.myGuideManager.CanTriggerUiEvent())
                    {
                        // The joystick axes are turned into a world direction through the camera's
                        // orientation, flattened to the ground plane and normalised; the move
                        // target is then 5 units from the player in that direction. Example: axes
                        // (0, 1) with the camera facing world +X give a target 5 units along +X.
                        Vector3 globalDir = Control.sceneManager.mainCameraScript.transform.TransformDirection(new Vector3(axisX, 0, axisY));
                        globalDir.y = 0;
                        globalDir.Normalize();
                        // The move is fed in only when the guide manager allows UI events and a
                        // core exists; otherwise the stick is read and discarded this frame.
                        if (null != sceneCore)
                        {
                            sceneCore.ReceiveMoveInput(PlayerManager.playerPos.CurrPosition + globalDir * 5, EMoveType.EWalk);
                        }
                    }
                }
                
            }

            // Attributes are applied before the request is built, and iCurrSelfFrameNumber is
            // raised only after HandleFrameRequest, so the request carries the frame number the
            // attributes were matched against.
            UpdateAttrsSync();
            HandleFrameRequest();
            // 控制帧加1
            sceneCore.iCurrSelfFrameNumber++;
        }
    }


    /// <summary>
    /// 属性同步
    /// </summary>
    void UpdateAttrsSync()
    {
        // Applies every buffered attribute batch whose server frame number is not above the local
        // frame counter, then drops those keys. Example: keys 10 and 12 with the counter at 11
        // apply only key 10; key 12 waits for a later frame.
        if (resAttrsSycns.Count <= 0)
            return;
        // Keys are collected first and removed after the loop, because a Dictionary cannot be
        // changed while it is being enumerated.
        List<int> deleteKeys = new List<int>();
        foreach (var kvp in resAttrsSycns)
        {
            if (kvp.Key > sceneCore.iCurrSelfFrameNumber)continue;
            foreach (var attr in kvp.Value)
            {
                ModifyUnitAttrs(attr);
            }
            deleteKeys.Add(kvp.Key);
        }
        foreach (var key in deleteKeys)
        {
            resAttrsSycns.Remove(key);
        }
        deleteKeys.Clear();
    }

    /// <summary>
    /// Overwrites one unit's level, combat attributes and, for players, social data, titles and
    /// outfit from a single server attribute sync. Nothing is accumulated: every value read
    /// replaces the one the unit had.
    /// </summary>
    void ModifyUnitAttrs(flatmsg.sharemsg.FrameUpdateResAttrsSync attrs)
    {
        if (attrs == null || sceneCore == null)
        {
            return;
        }
        // A sync for a unit the core does not hold is ignored; UpdateAttrsSync removes its key
        // anyway, so the update is not retried later.
        DomeUnitCore unit = sceneCore.GetUnit(attrs.UnitRefid);
        if (unit == null) return;

        unit.iLevel = attrs.UnitLevel;

        if (null != attrs.UnitAttr)
        {
            // Current values are copied first and the base values after them; both groups come
            // from the same UnitAttr table, one field per CombatPart field.
            unit.CombatPart.iCurrHp = attrs.UnitAttr.ShengMing;
            unit.CombatPart.iMaxHp = attrs.UnitAttr.MaxShengming;
            unit.CombatPart.iCurrEnergy = attrs.UnitAttr.NengLiang;
            unit.CombatPart.iMaxEnergy = attrs.UnitAttr.MaxNengliang;
            unit.CombatPart.iRecoveryHp = attrs.UnitAttr.ShengmingHuifu;
            unit.CombatPart.iAttack = attrs.UnitAttr.GongJi;
            unit.CombatPart.iDefense = attrs.UnitAttr.FangYu;
            unit.CombatPart.iPoFang = attrs.UnitAttr.PoFang;
            unit.CombatPart.iCrit = attrs.UnitAttr.BaoJi;
            unit.CombatPart.iTenacity = attrs.UnitAttr.RenXing;
            unit.CombatPart.iHit = attrs.UnitAttr.MingZhong;
            unit.CombatPart.iDodge = attrs.UnitAttr.ShanBi;
            unit.CombatPart.fMoveSpeed = attrs.UnitAttr.YidongSudu;
            unit.CombatPart.iRecoveryEnergy = attrs.UnitAttr.NengliangHuifu;
            unit.CombatPart.fAttackRecHp = attrs.UnitAttr.GongjiXixue;
            unit.CombatPart.iAttackRecEnergy = attrs.UnitAttr.GongjiJuneng;
            unit.CombatPart.fCritHurtRate = attrs.UnitAttr.BaojiShanghai;
            unit.CombatPart.fHarmAddRate = attrs.UnitAttr.ShanghaiJiacheng;
            unit.CombatPart.fHarmRedRate = attrs.UnitAttr.ShanghaiJianmian;
            unit.CombatPart.fReduceSkillCold = attrs.UnitAttr.JinengLengque;
            unit.CombatPart.fAttackInterval = attrs.UnitAttr.GongjiPinlv;
            unit.CombatPart.iDefenseNeed = attrs.UnitAttr.FangyuXuqiu;
            unit.CombatPart.iCritNeed = attrs.UnitAttr.BaojiXuqiu;
            unit.CombatPart.iDodgeNeed = attrs.UnitAttr.ShanbiXuqiu;

            unit.CombatPart.iBaseHp = attrs.UnitAttr.JichuShengming;
            unit.CombatPart.iBaseEnergy = attrs.UnitAttr.JichuNengliang;
            unit.CombatPart.iBaseRecoveryHp = attrs.UnitAttr.JichuShengmingHuifu;
            unit.CombatPart.iBaseAttack = attrs.UnitAttr.JichuGongji;
            unit.CombatPart.iBaseDefense = attrs.UnitAttr.JichuFangyu;
            unit.CombatPart.iBasePoFang = attrs.UnitAttr.JichuPofang;
            unit.CombatPart.iBaseCrit = attrs.UnitAttr.JichuBaoji;
            unit.CombatPart.iBaseTenacity = attrs.UnitAttr.JichuRenxing;
            unit.CombatPart.iBaseHit = attrs.UnitAttr.JichuMingzhong;
            unit.CombatPart.iBaseDodge = attrs.UnitAttr.JichuShanbi;
            unit.CombatPart.fBaseMoveSpeed = attrs.UnitAttr.JichuYidongSudu;
            unit.CombatPart.iBaseRecoveryEnergy = attrs.UnitAttr.JichuNengliangHuifu;
            unit.CombatPart.fBaseAttackRecHp = attrs.UnitAttr.JichuGongjiXixue;
            unit.CombatPart.iBaseAttackRecEnergy = attrs.UnitAttr.JichuGongjiJuneng;
            unit.CombatPart.fBaseCritHurtRate = attrs.UnitAttr.JichuBaojiShanghai;
            unit.CombatPart.fBaseHarmAddRate = attrs.UnitAttr.JichuShanghaiJiacheng;
            unit.CombatPart.fBaseHarmRedRate = attrs.UnitAttr.JichuShanghaiJianmian;
            unit.CombatPart.fBaseReduceSkillCold = attrs.UnitAttr.JichuJinengLengque;
            unit.CombatPart.fBaseAttackInterval = attrs.UnitAttr.JichuGongjiPinlv;
        }


        if (null != attrs.Player && null != attrs.Player)
        {
            // Player data covers VIP level, camp, magic weapon and guild; guild fields are only
            // overwritten when the sync carries a guild, so a sync without one leaves the old
            // guild values in place.
            unit.bVipLevel = (byte)attrs.Player.VipLevel;
            unit.bProfessionCamp = (byte)attrs.Player.Camp;
            unit.strCampDuty = attrs.Player.CampPos;
            unit.strMagicWeaponModel = attrs.Player.FabaoMoxing;
            unit.sMagicWeaponLevel = attrs.Player.FabaoPinjie;
            var sockGuild = attrs.Player.Guild;
            if (null != sockGuild)
            {
                unit.lGuildId = sockGuild.GuildId;
                unit.strGuildName = sockGuild.GuildName;
                unit.strGuildDuty = sockGuild.ZhiweiName;
                unit.iGuildFlag = sockGuild.ZhanqiId;
                unit.strGuildFlagIcon = sockGuild.ZhanqiIcon;
            }
            // Title arrays are replaced at the exact count sent; a count of 0 gives empty arrays
            // rather than keeping old titles.
            int titleCount = attrs.Player.TitlesLength;
            unit.strTitleName = new string[titleCount];
            unit.strTitleIcon = new string[titleCount];
            for (int i = 0; i < titleCount; ++i)
            {
                var stock = attrs.Player.GetTitles(i);
                unit.strTitleName[i] = stock.Name;
                unit.strTitleIcon[i] = stock.Icon;
            }


            // ModifyComponent runs on the updated player data before the outfit below is rebuilt.
            unit.ModifyComponent();

            // Starts from the profession's default model for each of five slot keys, so any slot
            // the sync does not dress falls back to the default instead of keeping a previous
            // outfit.
            var dics = new Dictionary<string, string>(){
                {"tb" , Control.fashionManager.GetDefaultFashionModel(unit.bProfession,"tb")},
                {"yf" , Control.fashionManager.GetDefaultFashionModel(unit.bProfession,"yf")},
                {"xy" , Control.fashionManager.GetDefaultFashionModel(unit.bProfession,"xy")},
                {"wq" , Control.fashionManager.GetDefaultFashionModel(unit.bProfession,"wq")},
                {"cb" , Control.fashionManager.GetDefaultFashionModel(unit.bProfession,"cb")},
            };

            int dressCount = attrs.Player.DressesLength;
            for (int i = 0; i < dressCount; ++i)
            {
                flatmsg.sharemsg.FrameUpdateResUnitDress dress = attrs.Player.GetDresses(i);
                // Each dress slot is mapped to a category key; it replaces the default only when
                // its model is non-empty and the key is one of the five slots, so dresses for
                // other categories are dropped here.
                string buwei = CharacterElement.GetElementCategory(dress.BuWei);
                string fashionModel = dress.Model;
                if (null != fashionModel && fashionModel.Length > 0 && dics.ContainsKey(buwei))
                {
                    dics[buwei] = fashionModel;
                }
            }

            // Every one of the five slots is written into unit.elements, defaults included.
            foreach (var kvp in dics)
            {
                CharacterDownloader.ModifyCharacterElement(ref unit.elements, kvp.Value, kvp.Key);
            }

            // The element change is pushed to the GameObject only for units other than the local
            // player; the local player's elements are updated but not re-applied here.
            if (unit.iRealId != sceneCore.LocalPlayerId)
                CharacterDownloader.ChangeCharacterElement(new int[]{unit.iRealId}, new GameObject[]{unit.GameObject}, unit.elements, "all");

        }
    }

    //场景事件同步
    private void SceneEventSync(EventSync sync)
    {
        // The guide trigger fires for every active event, before the duration test, so events
        // without a time limit still reach it.
        if (sync.iState == EEventStatus.EActive)
        {
            Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.ESceneEventActive, sync.iEventId.ToString());
        }
        // A zero or negative duration leaves the fight GUI's time limit untouched.
        if (sync.fDuration <= 0)
        {
            return;
        }
        if (sync.iState == EEventStatus.EActive)
        {
            // The sync duration is divided by 10 before it is shown as the limit. Example: a
            // duration of 600 gives 60; any non-active state with a positive duration sets -1
            // instead.
            Control.fightGUI.fFightLimitTime = sync.fDuration/10;
        }
        else
        {
            Control.fightGUI.fFightLimitTime = -1;            
        }
    }

    /// <summary>
    /// 玩家死亡
    /// </summary>
    /// <param name="refid"></param>
    private void SceneUnitDeath(int refid,int templeteId)
    {
        // Death of the local player drives the relive flow; deaths of other units only matter in
        // trial scenes, where they raise the kill count.
        if (refid == sceneCore.LocalPlayerId)
        {
            NoviceGuideManager.isPlayerDeath = true;
            // The relive GUI is opened only when the current scene type has relive data with a
            // positive maximum count.
            if (curSceneReliveInfo != null && curSceneReliveInfo.iMaxTimes > 0)
            {
                ReliveGUI reliveGUI = new ReliveGUI();
                byte type = (byte)reliveGUI.GetReliveType(true);
                Control.guiManager.OpenGUI(reliveGUI);
                // Under range hang-up with AI control, deaths are relived automatically while the
                // already-used count is below the allowed count, and the method returns so AI
                // control is kept.
                if (SceneLimit(EnumSceneLimitType.RangeHangUp) && PlayerManager.playerState.IsAiControl &&
                    HangUpGUI.iAlreadyReliveTime < HangUpGUI.iAutoReliveTime)
                {
                    FubenManager.HandleRelive(true, type);
                    return;
                }
            }
            // Otherwise AI control is ended, whether or not a relive GUI was opened.
            if (PlayerManager.playerState.IsAiControl)
            {
                PlayerManager.playerState.EndAiControl();
            }
        }
        else
        {
            // Only ETrial scenes count kills; every other scene type returns without effect.
            if (sceneCore.eSceneType != ESceneType.ETrial)
            {
                return;
            }
            TrialsManager.iHadKillCount++;
        }
    }

    void LocalPlayerHpChange(float ratio)
    {
        // The HP ratio is turned into a percentage before the comparison. Example: a ratio of 0.3
        // gives 30, which triggers when HangUpGUI.iAutoUseHPPercent is 40; the check only runs
        // under range hang-up with AI control.
        if (SceneLimit(EnumSceneLimitType.RangeHangUp) && PlayerManager.playerState.IsAiControl && ratio * 100 <= HangUpGUI.iAutoUseHPPercent)
        {
            // While the fight GUI's HP cooldown mark reports cooling down, no potion is used.
            if (Control.fightGUI.coldHPMarks != null && Control.fightGUI.coldHPMarks.ColdDown)
            {
                return;
            }
            // A potion is used only when an HP buff template exists and allows at least one stack.
            if (PackageManager.HP_BUFF != null && PackageManager.HP_BUFF.iMaxStack > 0)
            {
                Control.packageManager.UseHpMedicine(true, PackageManager.HP_BUFF.iBufferLevel, null);
            }
        }
    }
    // 刷新场景
    void Update()
    {
        // The core is updated every rendered frame with the raw joystick axes, separately from the
        // 100 ms logical frames of FixedUpdate.
        if (null != sceneCore)
        {
            if (InputManager.moveJoystick != null
                && PlayerManager.avatarGameObject == null)
            {
                sceneCore.JoystickInput(InputManager.moveJoystick.position.x, InputManager.moveJoystick.position.y);
            }
            sceneCore.Update();
        }

        // The checks below only decide whether to skip the rest of this Update: each early return
        // also skips the asset-unload countdown for that frame.
        if (mainCamera != null)
        {
            if (Control.guiManager.IsHaveOpenGUI())
            {
                return;
            }
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                if (CheckTouchZone())
                {
                    return;
                }
            }

            if (Control.inputManager.GetMouseButtonUpToMove())
            {
                if (InputManager.isInLimitArea)
                {
                    return;
                }
                if (isTouchGUIButton)
                {
                    isTouchGUIButton = false;
                    return;
                }
            }
        }
        // Outside field scenes the countdown unloads unused assets roughly every 2 seconds of
        // frame time. Example: at 60 frames per second, deltaTime about 0.0167 reaches zero after
        // about 120 frames.
        if (false == PlayerManager.isInScene)
        {
            if (fUnloadInter > 0)
            {
                fUnloadInter -= Time.deltaTime;
                if (fUnloadInter <= 0)
                {
                    Resources.UnloadUnusedAssets();
                    fUnloadInter = 2f;
                }
            }
        }
    }

    /// <summary>
    /// Lets the core do its late work after every Update has run.
    /// </summary>
    void LateUpdate()
    {
        if (null != sceneCore)
        {
            sceneCore.LateUpdate();
        }
    }

    /// <summary>
    /// 控制器组件
    /// </summary>
    /// <param name="control"></param>
    public void SetControlObject(Control control)
    {
        // Stores the controller that the login and role handlers ask to start scene loading.
        this.control = control;
    }

    /// <summary>
    /// 获得资源名称
    /// </summary>
    /// <returns></returns>
    public string GetResourcesName()
    {
        // Reads from the current core, so it needs a login to have created one.
        return sceneCore.strResources;
    }

    public void SetTips(string name)
    {
        tipsName = name;
    }

    public string GetTips()
    {
        return tipsName;
    }

    public bool isLoadingScene()
    {
        return isLoadScene;
    }

    /// <summary>
    /// Loading silences scene music; leaving the loading state restarts music from the core's
    /// '|'-separated background and special lists with its play mode and interval, so the false
    /// branch needs a current core.
    /// </summary>
    public void SetLoadingScene(bool ok)
    {
        if (ok)
        {
            Control.audioManager.SetSceneMusics(null, null, EMUSIC_PLAY_MODE.EMUSIC_PLAY_RANDOM, 0);
        }
        else
        {
            Control.audioManager.SetSceneMusics(sceneCore.strBgMusic.Split('|'), sceneCore.strSpMusic.Split('|'), (EMUSIC_PLAY_MODE)sceneCore.bMusicMode, sceneCore.fMusicInterval);
            Control.audioManager.PlayMusic(EMUSIC_TYPE.EMUSIC_SCENE);
        }
        isLoadScene = ok;
    }

    /// <summary>
    /// Runs after the scene is loaded: it sets the other-player effect option from the
    /// TurnOffPlayerEffect limit and then starts the logical frame clock used by FixedUpdate.
    /// </summary>
    public void OnLoadSceneOver()
    {
        if (SceneLimit(EnumSceneLimitType.TurnOffPlayerEffect))
        {
            // When the scene type turns other players' effects off, the option is switched off and
            // a local system chat message is posted; in every other scene the option is switched
            // back on.
            Config.ShowOtherPlayerSkillEffect = false;
            ChatSystemManager.HandleLoaclMessage("温馨提示:系统已默认为您关闭了其他玩家特效,您可在小助手中的系统设置界面重新开启.",
               ChatMessageChannel.EMSGTYPE_SYSTEM);
        }
        else
        {
            Config.ShowOtherPlayerSkillEffect = true;
        }

        // The clock is anchored here so the first FixedUpdate only counts time after loading; the
        // core derives its own frame number from the same time value.
        lastTime = Utils.GetMatchTime();
        sceneCore.ModifySelfFrameNumber(lastTime);
        hadSetLastTime = true;
    }

    /// <summary>
    /// GUI depth and the shared GUI scale matrix are set before the core draws, so its UI uses the
    /// same scaling as the other GUIs.
    /// </summary>
    void OnGUI()
    {
        GUI.depth = 1;
        if (null != sceneCore)
        {
            GUI.matrix = GUIManager.gui_matrix;
            sceneCore.DrawUI();
        }
    }

    /// <summary>
    /// Handles the instance login reply. Fields are read in the fixed order the reply writes them,
    /// so adding, removing or reordering a read shifts every later value.
    /// </summary>
    public void LoginFuben(Message reMsg)
    {
        isReady = false;
        // A non-zero result returns at once; the old scene is not freed and isReady stays false.
        int result = reMsg.GetShort();
        Debuger.Log("LoginFuben():result = " + result);
        if (result != 0)
        {
            return;
        }
        // Marking the player as not in a field scene routes frame requests, role requests and
        // frame updates through the instance versions.
        PlayerManager.isInScene = false;

        // The old core is freed before it is replaced, because FreeScene calls FreeData on
        // whatever core is current.
        FreeScene();

        sceneCore = new DomeSceneCore();
        // Hit and attack callbacks go to the fight GUI; the remove and missing-role callbacks are
        // assigned, which replaces any earlier handler on the new core.
        sceneCore.localPlayHitDelegate += new DomeSceneCore.LocalPlayerHitDelegate(Control.fightGUI.LocalPlayerHitDelegate);
        sceneCore.localPlayAttackDelegate += new DomeSceneCore.LocalPlayerAttackDelegate(Control.fightGUI.ColdSkill);
        sceneCore.unitRemoveDelegate = new DomeSceneCore.UnitRemoveDelegate(UnitRemoved);
        sceneCore.notFoundRoleDelegate = new DomeSceneCore.NotFoundRoleDelegate(this.HandleRequestRole);

        sceneCore.LocalPlayerId = reMsg.GetInt();
        sceneCore.iBaseId = reMsg.GetInt();
        sceneCore.uRefid = (uint)reMsg.GetLong();
        // Team id and camp are read only in this reply and go into the local player's born data
        // below.
        long iCurrTeamId = reMsg.GetLong();

        //本地玩家所属阵营
        short iCampId = reMsg.GetShort();

        sceneCore.fCreateTime = reMsg.GetLong();
        sceneCore.iCreateServerFrameNumber = reMsg.GetInt();
        sceneCore.iStartPartition = reMsg.GetInt();
        sceneCore.strName = reMsg.GetString();
        sceneCore.eSceneType = (ESceneType)(reMsg.GetByte());
        sceneCore.bSmallType = reMsg.GetByte();
        sceneCore.strResources = reMsg.GetString();
        sceneCore.bornPos = new Vector3(reMsg.GetFloat(), reMsg.GetFloat(), reMsg.GetFloat());
        sceneCore.bornDir = new Vector3(reMsg.GetFloat(), reMsg.GetFloat(), reMsg.GetFloat());
        sceneCore.iWidth = reMsg.GetInt();
        sceneCore.iHeight = reMsg.GetInt();
        sceneCore.fAbsoluteHeight = reMsg.GetFloat();
        sceneCore.fCameraAngle = reMsg.GetFloat();
        sceneCore.fCameraDis = reMsg.GetFloat();
        sceneCore.bMusicMode = reMsg.GetByte();
        // The music interval arrives as a short and is stored in the core's interval field.
        sceneCore.fMusicInterval = reMsg.GetShort();
        sceneCore.strScript = reMsg.GetString();
        sceneCore.strBgMusic = reMsg.GetString();
        sceneCore.strSpMusic = reMsg.GetString();

        // Death, HP, boss-area and event callbacks are attached only for instances; LoginScene
        // attaches the event, missing-role and remove callbacks only.
        sceneCore.localPlayDeathDelegate += new DomeSceneCore.LocalPlayerDeathDelegate(SceneUnitDeath);
        sceneCore.localPlayHpDelegate += new DomeSceneCore.LocalPlayerHpDelegate(LocalPlayerHpChange);
        sceneCore.enterBossAreaDelegate += new DomeSceneCore.EnterBossAreaDelegate(Control.audioManager.OnEnterBossArea);
        sceneCore.eventSyncDelegate += new DomeSceneCore.SceneEventSyncDelegate(SceneEventSync);
        // The chapter is looked up from the scene base id so other code can read it statically.
        iCurrChapterId = FubenManager.GetCheckpointChapter(sceneCore.iBaseId);

        Debuger.Log("LoginFuben():serverSceneID = " + sceneCore.iBaseId);
        Debuger.Log("LoginFuben():sceneID = " + sceneCore.uRefid);
        Debuger.Log("LoginFuben():iStartPartition = " + sceneCore.iStartPartition);
        Debuger.Log("LoginFuben():bornPos = " + sceneCore.bornPos);
        Debuger.Log("LoginFuben():sceneResources = " + sceneCore.strResources);

        Debuger.Log("LoginFuben():iCurrServerFrameNumber = " + sceneCore.iCurrServerFrameNumber);
        Debuger.Log("LoginFuben():iCurrSelfFrameNumber = " + sceneCore.iCurrSelfFrameNumber);

        // Builds the local player's born data from the stored player profile plus the server's
        // camp, team and born transform, then hands it to the asset manager.
        MilitaryBornSync unit = new MilitaryBornSync();
        unit.bigType = EUnitType.EPlayer;
        unit.strName = PlayerManager.player.strName;
        unit.strModelName = PlayerManager.player.strBaseModel;
        unit.elements = PlayerManager.player.element;

        unit.iRealId = sceneCore.LocalPlayerId;
        unit.iBaseId = (int)PlayerManager.player.id;
        unit.iCamp = iCampId;
        unit.iTeamId = iCurrTeamId;
        unit.combatPart = new CombatPartComponent();
        // The move speed is fixed at 5000 for the born data rather than taken from the profile.
        unit.combatPart.fMoveSpeed = 5000;
        // The born position is copied into a new vector; the born direction is assigned directly
        // and applied as Euler angles.
        unit.bornPos = new Vector3(sceneCore.bornPos.x, sceneCore.bornPos.y, sceneCore.bornPos.z);
        unit.bornDir = sceneCore.bornDir;
		unit.isEulerAngles = true;

        Control.assetManager.SetLocalPlayerAsset(unit);
        // Skill data is loaded here for instances only; LoginScene does not call it.
        Control.skillManager.LoadSkillInfosFromDat();

        //战斗场景初始化权限数据
        InitSceneLimitData();
        // Scene limits need eSceneType, read above, so they are set up before loading starts.
        Control.sceneManager.isLoadingSceneCompleted = false;
        // Loading starts with the scene resource name, and the loading tip is chosen for the new
        // load.
        control.SetLoadingData(Control.LOADTYPE_SCENE, sceneCore.strResources);
        Resource.curLoadingTips = Resource.GetLoadingTips();
    }

    /// <summary>
    /// Handles the field-scene login reply. Its layout matches LoginFuben's without team id, camp
    /// and born direction, so the local player gets camp 1 and the born direction of a fresh core.
    /// </summary>
    public void LoginScene(Message msg)
    {
        isReady = false;
        int result = msg.GetShort();
        if (result != 0)
        {
            return;
        }
        // Field scenes set isInScene to true, which selects the scene versions of role requests,
        // frame requests and frame updates.
        PlayerManager.isInScene = true;
        FreeScene();

        sceneCore = new DomeSceneCore();
        sceneCore.LocalPlayerId = msg.GetInt();
        sceneCore.notFoundRoleDelegate += new DomeSceneCore.NotFoundRoleDelegate(this.HandleRequestRole);
        sceneCore.eventSyncDelegate += new DomeSceneCore.SceneEventSyncDelegate(SceneEventSync);
        sceneCore.unitRemoveDelegate += new DomeSceneCore.UnitRemoveDelegate(UnitRemoved);

        sceneCore.iBaseId = msg.GetInt();
        sceneCore.uRefid = (uint)msg.GetLong();
        sceneCore.fCreateTime = msg.GetLong();
        sceneCore.iCreateServerFrameNumber = msg.GetInt();
        sceneCore.iStartPartition = msg.GetInt();
        sceneCore.strName = msg.GetString();
        sceneCore.eSceneType = (ESceneType)(msg.GetByte());
        sceneCore.bSmallType = msg.GetByte();
        sceneCore.strResources = msg.GetString();
        sceneCore.bornPos = new Vector3(msg.GetFloat(), msg.GetFloat(), msg.GetFloat());
        sceneCore.iWidth = msg.GetInt();
        sceneCore.iHeight = msg.GetInt();
        sceneCore.fAbsoluteHeight = msg.GetFloat();
        sceneCore.fCameraAngle = msg.GetFloat();
        sceneCore.fCameraDis = msg.GetFloat();
        sceneCore.bMusicMode = msg.GetByte();
        sceneCore.fMusicInterval = msg.GetShort();
        sceneCore.strScript = msg.GetString();
        sceneCore.strBgMusic = msg.GetString();
        sceneCore.strSpMusic = msg.GetString();
        // As in LoginFuben, the chapter comes from the scene base id.
        iCurrChapterId = FubenManager.GetCheckpointChapter(sceneCore.iBaseId);

        Debuger.Log("SetSceneData():serverSceneID = " + sceneCore.iBaseId);
        Debuger.Log("SetSceneData():sceneID = " + sceneCore.uRefid);
        Debuger.Log("SetSceneData():iStartPartition = " + sceneCore.iStartPartition);
        Debuger.Log("SetSceneData():bornPos = " + sceneCore.bornPos);

        MilitaryBornSync unit = new MilitaryBornSync();
        unit.iRealId = sceneCore.LocalPlayerId;
        unit.iBaseId = (int)PlayerManager.player.id;
        unit.bigType = EUnitType.EPlayer;
        unit.strName = PlayerManager.player.strName;
        unit.strModelName = PlayerManager.player.strBaseModel;
        unit.elements = PlayerManager.player.element;
        unit.iCamp = 1;
        unit.combatPart = new CombatPartComponent();
        unit.combatPart.fMoveSpeed = 5000;
        unit.bornPos = new Vector3(sceneCore.bornPos.x, sceneCore.bornPos.y, sceneCore.bornPos.z);
        unit.bornDir = sceneCore.bornDir;
		unit.isEulerAngles = true;
        // No skill data is loaded for field scenes; the born data goes straight to the asset
        // manager.
        Control.assetManager.SetLocalPlayerAsset(unit);

        //战斗场景初始化权限数据
        InitSceneLimitData();
        // Limits are set up from the scene type read above, then loading starts.
        Control.sceneManager.isLoadingSceneCompleted = false;
        control.SetLoadingData(Control.LOADTYPE_SCENE, sceneCore.strResources);
        Resource.curLoadingTips = Resource.GetLoadingTips();
    }

    /// <summary>
    /// Turns every unit in an instance frame update into a MilitaryBornSync and queues it for
    /// spawning. The order matters: base description, player extras, pet, NPC, tower, skills,
    /// monster template, then visual preloads, then spawning.
    /// </summary>
    public void LoadFubenUnits(flatmsg.battlemsg.FrameUpdateRes res)
    {
        int count = res.UnitsLength;
        for (int i = 0; i < count; ++i)
        {
            var unitData = res.GetUnits(i);
            // Null entries are skipped without affecting the others.
            if (unitData == null)
                continue;
            var unitDesc = unitData.UnitData;
            MilitaryBornSync unit = new MilitaryBornSync();
            unit.iRealId = unitData.UnitRefid;
            unit.strName = unitData.UnitName;
            // The attribute block is copied before the description, so units without a description
            // still carry their attributes.
            unit.SetAttr(unitData.UnitAttr);
            if (unitDesc != null)
            {
                unit.iBaseId = unitDesc.Baseid;
                unit.bigType = (EUnitType)unitDesc.Basetype;
                unit.smallType = unitDesc.Abilitytype;
                unit.iCamp = unitDesc.Campid;
                unit.iLevel = unitDesc.Level;
                unit.iTeamId = unitDesc.Teamid;//为了添加帮助功能
                unit.bProfession = unitDesc.Classid;
                int avatarId = unitDesc.Avatarid;
                int modelId = unitDesc.ModelJichu;
                // Icon and model names come from resource ids through the resource table.
                unit.strIcon = Resource.GetResourceName(avatarId);
                unit.strModelName = Resource.GetResourceName(modelId);
                // A new element map is built from the head, body and weapon models with an empty
                // category; player dresses later in the loop overlay it by category.
                unit.elements = new Dictionary<string,CharacterElement>();
                CharacterDownloader.ModifyCharacterElement(ref unit.elements, Resource.GetResourceName(unitDesc.ModelToubu), string.Empty);
                CharacterDownloader.ModifyCharacterElement(ref unit.elements, Resource.GetResourceName(unitDesc.ModelShenti), string.Empty);
                CharacterDownloader.ModifyCharacterElement(ref unit.elements, Resource.GetResourceName(unitDesc.ModelWuqi), string.Empty);
                
                unit.IsNewBorn = unitDesc.IsNewborn;
                unit.IsDead = unitDesc.IsDead;
                // Positions and directions arrive in thousandths on the ground plane, with y fixed
                // at 0. Example: PosX 12500 and PosZ -3000 give (12.5, 0, -3).
                unit.bornPos = new Vector3(unitDesc.PosX / 1000f, 0, unitDesc.PosZ / 1000f);
                unit.bornDir = new Vector3(unitDesc.DirX / 1000f, 0, unitDesc.DirZ / 1000f);
                // A statue with no model name gets the literal "null" as its model name instead of
                // an empty string.
                if (unit.bigType == EUnitType.EStatue && unit.strModelName.Length < 1)
                {
                    unit.strModelName = "null";
                }
            }
            // 玩家相关信息
            var playerData = unitData.Player;
            if (null != playerData)
            {
                // Player extras mirror ModifyUnitAttrs: VIP, camp, magic weapon, guild when
                // present and titles sized to the count sent.
                unit.bVipLevel = (byte)playerData.VipLevel;

                unit.bProfessionCamp = (byte)playerData.Camp;
                unit.strCampDuty = playerData.CampPos;
                unit.strMagicWeaponModel = playerData.FabaoMoxing;
                unit.sMagicWeaponLevel = playerData.FabaoPinjie;

                var sockGuild = playerData.Guild;
                if (null != sockGuild) 
                {
                    unit.lGuildId = sockGuild.GuildId;
                    unit.strGuildName = sockGuild.GuildName;
                    unit.strGuildDuty = sockGuild.ZhiweiName;
                    unit.iGuildFlag = sockGuild.ZhanqiId;
                    unit.strGuildFlagIcon = sockGuild.ZhanqiIcon;
                }
                int titleCount = playerData.TitlesLength;
                unit.strTitleName = new string[titleCount];
                unit.strTitleIcon = new string[titleCount];
                for (int j = 0; j < titleCount; ++j)
                {
                    var stock = playerData.GetTitles(j);
                    unit.strTitleName[j] = stock.Name;
                    unit.strTitleIcon[j] = stock.Icon;
                }

                // 时装数据
                int dressCount = playerData.DressesLength;
                // Each dress replaces the element for its category key in the map built above.
                for (int j = 0; j < dressCount; ++j)
                {
                    flatmsg.sharemsg.FrameUpdateResUnitDress dress = playerData.GetDresses(j);
                    CharacterDownloader.ModifyCharacterElement(ref unit.elements, dress.Model,CharacterElement.GetElementCategory(dress.BuWei));
                }
            }
            // Marks the unit that is the local player so the born step can handle it as such.
            if (unit.iRealId == sceneCore.LocalPlayerId)
            {
                unit.isSetLocalPlayerData = true;
            }


            // 宠物相关信息
            var petData = unitData.Pet;
            // Variation 0 marks a normal pet; colour channels are bytes scaled to 0–1. Example:
            // 255 gives 1.0 and 128 gives about 0.502.
            if (null != petData)
            {
                unit.isNormalPet = petData.Variation == 0;
                unit.skinColor = new Color(petData.ColorR / 255f, petData.ColorG / 255f, petData.ColorB / 255f, petData.ColorA / 255f);
            }

            // NPC相关信息
            var npcData = unitData.Npc;
            if (null != npcData)
            {
                // NPC talk text, function and function arguments are copied unchanged.
                unit.talk = npcData.Talk;
                unit.func_flags = npcData.FuncArgs;
                unit.function = npcData.Function;
            }

            var towerData = unitData.Tower;
            if (null != towerData)
            {
                // Tower units take their visual ids from the tower block.
                unit.idamageVisual = towerData.PohuaiGuangxiao;
                unit.iDeathVisual = towerData.PohuaiGuangxiao;
            }

            // Skill ids are copied in order and each skill's visual is preloaded as it is read.
            int skillCount = unitData.SkillsLength;
            unit.skills = new int[skillCount];
            for (int j = 0; j < skillCount; ++j)
            {
                unit.skills[j] = unitData.GetSkills(j);
                Control.skillManager.LoadSkillVisual(unit.skills[j]);
            }

            // 怪物特有显示信息
            if (unit.bigType == EUnitType.EMonster)
            {
                // Monster template data is applied only when LoadMonster has filled the template
                // table for this unit's base id.
                ModifyMonsterData(ref unit);
            }

            // Visual preloads come after the monster template step, so monsters use the template's
            // born, blind and death visuals.
            Control.skillManager.LoadVisual(unit.iBornVisual);
            Control.skillManager.LoadVisual(unit.iBlindVisual);
            Control.skillManager.LoadVisual(unit.iNormalDeathVisual);
            Control.skillManager.LoadVisual(unit.iCritDeathVisual);
            // Safe zones are built directly from their base id, and only when a model comes back;
            // every other unit type goes through the asset manager's born queue.
            if (unit.bigType == EUnitType.ESafeZone)
            {
                if (unitDesc != null)
                {
                    var model = FieldManager.BuildSafezoneGo(unitDesc.Baseid);
                    if (model)
                    {
                        DomeUnitBuilder.BuildSimpleUnit(unit.iRealId, unit.bigType, model, unit.smallType);
                    }
                }
            }
            else
            {
                Control.assetManager.SetActorBornAsset(unit);
            }
        }
    }

    /// <summary>
    /// Field-scene counterpart of LoadFubenUnits. It reads the same description and player, pet and
    /// NPC blocks, but no small type, skills, monster template, tower data or safe-zone building,
    /// and every unit is queued through the asset manager.
    /// </summary>
    public void LoadSceneUnits(flatmsg.scenemsg.FrameUpdateRes res)
    {
        int count = res.UnitsLength;
        for (int i = 0; i < count; ++i)
        {
            var unitData = res.GetUnits(i);
            if (unitData == null)
                continue;
            var unitDesc = unitData.UnitData;
            MilitaryBornSync unit = new MilitaryBornSync();
            unit.iRealId = unitData.UnitRefid;
            unit.strName = unitData.UnitName;
            unit.SetAttr(unitData.UnitAttr);
            if (unitDesc != null)
            {
                unit.iBaseId = unitDesc.Baseid;
                unit.bigType = (EUnitType)unitDesc.Basetype;
                unit.iCamp = unitDesc.Campid;
                unit.iLevel = unitDesc.Level;
                unit.iTeamId = unitDesc.Teamid;//为了添加帮助功能
                unit.bProfession = unitDesc.Classid;
                int avatarId = unitDesc.Avatarid;
                int modelId = unitDesc.ModelJichu;
                unit.strIcon = Resource.GetResourceName(avatarId);
                unit.strModelName = Resource.GetResourceName(modelId);
                unit.elements = new Dictionary<string, CharacterElement>();
                CharacterDownloader.ModifyCharacterElement(ref unit.elements, Resource.GetResourceName(unitDesc.ModelToubu), string.Empty);
                CharacterDownloader.ModifyCharacterElement(ref unit.elements, Resource.GetResourceName(unitDesc.ModelShenti), string.Empty);
                CharacterDownloader.ModifyCharacterElement(ref unit.elements, Resource.GetResourceName(unitDesc.ModelWuqi), string.Empty);

                unit.IsNewBorn = unitDesc.IsNewborn;
                unit.IsDead = unitDesc.IsDead;
                // Same thousandths scaling as the instance path: 8000 becomes 8.0, with y fixed at
                // 0.
                unit.bornPos = new Vector3(unitDesc.PosX / 1000f, 0, unitDesc.PosZ / 1000f);
                unit.bornDir = new Vector3(unitDesc.DirX / 1000f, 0, unitDesc.DirZ / 1000f);
            }
            // 玩家相关信息
            var playerData = unitData.Player;
            if (null != playerData)
            {
                unit.bProfessionCamp = (byte)playerData.Camp;

                unit.bVipLevel = (byte)playerData.VipLevel;

                unit.strCampDuty = playerData.CampPos;
                unit.strMagicWeaponModel = playerData.FabaoMoxing;
                unit.sMagicWeaponLevel = playerData.FabaoPinjie;
                var sockGuild = playerData.Guild;
                if (null != sockGuild)
                {
                    unit.lGuildId = sockGuild.GuildId;
                    unit.strGuildName = sockGuild.GuildName;
                    unit.strGuildDuty = sockGuild.ZhiweiName;
                    unit.iGuildFlag = sockGuild.ZhanqiId;
                    unit.strGuildFlagIcon = sockGuild.ZhanqiIcon;
                }
                int titleCount = playerData.TitlesLength;
                unit.strTitleName = new string[titleCount];
                unit.strTitleIcon = new string[titleCount];
                for (int j = 0; j < titleCount; ++j)
                {
                    var stock = playerData.GetTitles(j);
                    unit.strTitleName[j] = stock.Name;
                    unit.strTitleIcon[j] = stock.Icon;
                }

                // 时装数据
                int dressCount = playerData.DressesLength;
                for (int j = 0; j < dressCount; ++j)
                {
                    flatmsg.sharemsg.FrameUpdateResUnitDress dress = playerData.GetDresses(j);
                    // Dresses replace elements by category, as in the instance path.
                    CharacterDownloader.ModifyCharacterElement(ref unit.elements, dress.Model, CharacterElement.GetElementCategory(dress.BuWei));
                }
            }

            // 宠物相关信息
            var petData = unitData.Pet;
            if (null != petData)
            {
                unit.isNormalPet = petData.Variation == 0;
                unit.skinColor = new Color(petData.ColorR / 255f, petData.ColorG / 255f, petData.ColorB / 255f, petData.ColorA / 255f);
            }

            // NPC相关信息
            var npcData = unitData.Npc;
            if (null != npcData)
            {
                unit.talk = npcData.Talk;
                unit.func_flags = npcData.FuncArgs;
                unit.function = npcData.Function;
            }
            // The local player's entry is flagged so the born step can handle it as such.
            if (unit.iRealId == sceneCore.LocalPlayerId)
            {
                unit.isSetLocalPlayerData = true;
            }

            Control.assetManager.SetActorBornAsset(unit);
        }
    }

    // 清除当前场景
    public void FreeScene()
    {
        // Resets all per-scene state: the four tables, actors and NPCs, skills, input, GUIs,
        // audio, queues, guide data and fight GUI. The core's data is freed but the static
        // reference is kept, and the frame clock is stopped until the next OnLoadSceneOver.
        isCompleteFuBen = false;
        sceneMonsters.Clear();
        dropModels.Clear();
        resAttrsSycns.Clear();
        monsters.Clear();
        Control.actorManager.DeleteAllActor();
        Control.npcManager.DelAllNPC();
        iReliveTime = 0;
        Control.skillManager.FreeSkillDatas();
        Control.inputManager.SetJoystickObject(false);
        Control.guiManager.CloseAllGUI();
        Control.audioManager.ClearAllAudio();
        // Set so that team invite data is cleared once the next scene has loaded.
        TeamManager.needToGetInviteData = true;//退出场景是设为true，为了在加载场景完成是清除邀请数据
        Control.assetManager.ClearBornQueue();
        Control.myGuideManager.FreeData();
		ActorManager.allDropActor.Clear();
        ReliveGUI.iCurrReliveTime = 0;
        MilitaryBornSync.needFindMaster.Clear();
        ChatBubbleGUI.Instance.UnRegisterAll(ChatMessageChannel.EMSGTYPE_NATIVE);
        if (sceneCore != null)
        {
            // The player position link is dropped only when a core exists, before the core frees
            // its data.
            PlayerManager.playerPos = null;
            sceneCore.FreeData();
        }
        PlayerManager.hadInitSkillData = false;
        // Turning the clock off here makes FixedUpdate return at once until a new load finishes.
        hadSetLastTime = false;
        Control.athleticsTeamManager.ExitAthletics();
        Control.fightGUI.FreeScene();
        // 释放当前场景占有的资源
        AssetManager.Instance.FreeAssetLoad();
        // Asset loads are freed first, then unused assets are unloaded and a garbage collection is
        // forced, so the old scene's memory is released before the new scene loads.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Copies display and AI fields from the monster template with the unit's base id; a missing or
    /// null template leaves the unit unchanged.
    /// </summary>
    private void ModifyMonsterData(ref MilitaryBornSync unit)
    {
        if (unit == null)
        {
            return;
        }
        if (monsters.ContainsKey(unit.iBaseId))
        {
            Monster monster = monsters[unit.iBaseId];
            if (monster == null)
            {
                return;
            }
            unit.fSize = monster.fSize;
            unit.strSkinTex = monster.strSkinTex;
            unit.iBlindVisual = monster.iBlindVisual;
            unit.iBornAction = monster.iBornAction;
            unit.iBornAction = monster.iBornAction;
            unit.iBornVisual = monster.iBornVisual;
            unit.iHitVisual = monster.iHitVisual;
            unit.iNormalDeathVisual = monster.iNormalDeathVisual;
            unit.iCritDeathVisual = monster.iCritDeathVisual;
            unit.skinColor = monster.skinColor;
            unit.strSkinTex = monster.strSkinTex;
			unit.strAiScript = monster.strAi;
        }
	}

	/// <summary>
	/// Loads the monster templates if needed, then reads every row of the scene-monster table and
	/// keeps only rows for the current scene base id, keyed by actor id.
	/// </summary>
	public void LoadSceneMonster()
	{
		if (null == sceneCore)
			return;

		LoadMonster();

		FileIO io = new FileIO("ti_guanqia_guaiwu.dat", true);
		if (io.CheckFile())
		{
			// The row count is a short; every field of a row is read before the scene filter, so
			// skipping a row never misaligns the stream.
			int len = io.GetShort();
			for (int i = 0; i < len; i++)
			{
				SceneMonster sceneMonster = new SceneMonster();
				sceneMonster.iScene = io.GetInt();
				sceneMonster.iActorId = io.GetInt();
				sceneMonster.iEventId = io.GetInt();
				sceneMonster.iFenQu = io.GetByte();
				sceneMonster.iXuhao = io.GetByte();
				// Two int fields are read and discarded to keep the row layout aligned.
				io.GetInt();
				io.GetInt();
				sceneMonster.iTempleteId = io.GetInt();
				sceneMonster.strName = io.GetString();
				sceneMonster.bornPos = new Vector3(io.GetFloat(), io.GetFloat(), io.GetFloat());
				sceneMonster.dir = new Vector3(io.GetFloat(), io.GetFloat(), io.GetFloat());
				sceneMonster.iBornTime = io.GetShort();
				sceneMonster.fBornDuration = io.GetFloat();
				sceneMonster.strEvents = io.GetString();
				sceneMonster.strAi = io.GetString();
				sceneMonster.strXuluo = io.GetString();
				// Rows for other scenes are dropped; a second kept row with the same actor id
				// makes Dictionary.Add throw.
				if (sceneCore.iBaseId != sceneMonster.iScene)
				{
					continue;
				}
				sceneMonsters.Add(sceneMonster.iActorId, sceneMonster);
			}
		}
		// Close runs whether or not the file check passed.
		io.Close();
	}

    /// <summary>
    /// Reads the monster template table once per scene: FreeScene clears the table, so the count
    /// check only skips reloading within the same scene.
    /// </summary>
    void LoadMonster()
    {
        if (monsters.Count > 0)
        {
            return;
        }
        FileIO io = new FileIO("ti_guaiwu.dat", true);
        if (io.CheckFile())
        {
            int len = io.GetShort();
            for (int i = 0; i < len; i++)
            {

                Monster mon = new Monster();
                // Only some columns are kept; each discarded GetInt, GetShort, GetByte, GetFloat
                // or GetString consumes one column so the kept ones stay aligned with the file
                // layout.
                mon.lActorId = io.GetInt();
                io.GetShort();
                mon.strName = io.GetString();
                io.GetInt();
                mon.strModel = Resource.GetResourceName(io.GetInt());
                io.GetShort();
                io.GetByte();
                io.GetByte();
                // A byte of 1 sets the slow flag; any other value leaves it false.
                mon.slowFlag = io.GetByte() == 1;
                io.GetByte();
                mon.iCamp = io.GetByte();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                io.GetInt();
                mon.fAlertRange = io.GetFloat();
                mon.fCharseRange = io.GetFloat();
                io.GetInt();
                io.GetInt();
                io.GetFloat();
                io.GetString();
                io.GetFloat();
                mon.strAi = io.GetString();
                mon.bAiSpeed = io.GetByte();
                mon.iEvent = io.GetInt();
                io.GetString();
                mon.fVisualScale = io.GetFloat();
                io.GetString();
                mon.fSize = io.GetFloat();
                mon.strSkinTex = Resource.GetResourceName(io.GetInt());
                mon.iBlindVisual = io.GetInt();
                io.GetFloat();
                io.GetFloat();
                mon.iHitVisual = io.GetInt();
                mon.iBornVisual = io.GetInt();
                mon.iBornAction = io.GetInt();
                mon.iNormalDeathVisual = io.GetInt();
                mon.iCritDeathVisual = io.GetInt();
                // The four colour channels are stored as shorts and divided by 255. Example: 255,
                // 128, 0, 255 give (1.0, about 0.502, 0, 1.0).
                mon.skinColor = new Color(io.GetShort() / (float)255, io.GetShort() / (float)255, io.GetShort() / (float)255, io.GetShort() / (float)255);
                // Template ids must be unique; Dictionary.Add throws on a repeated id.
                monsters.Add(mon.lActorId, mon);
            }
        }
        io.Close();
    }
	
	//只用加载Events关键字的，例如传送门(wall), 安全区=safezone,炸弹桶,boss门，墙壁
	public void LoadSceneEvenes()
	{
		// Currently only loads the scene's wall entries into the core.
		LoadSceneBlocks ();
	}

	/// <summary>
	/// Reads every wall row, keeps those whose scene id equals the core's base id, and stores them
	/// in the core's wall table keyed by event id.
	/// </summary>
	private void LoadSceneBlocks()
	{
		if (null == sceneCore)
			return;
		FileIO io = new FileIO ("ti_guanqia_kongqiqiang.dat", true);
		if (io.CheckFile ()) 
		{
			int loaded = io.GetShort();

			for (int i = 0; i < loaded; ++i)
			{
				// The scene id is read first but checked only after the whole row is consumed, so
				// rows for other scenes do not shift later reads.
				int sceneId = 0;
							
				SceneWall da = new SceneWall();
				
				sceneId = io.GetInt();
				da.iEventId = io.GetInt();
				io.GetInt();
				da.iEnableEvent = io.GetInt();
				da.iFinishEvent = io.GetInt();
				da.strModel = Resource.GetResourceName(io.GetInt());
				// A byte of 1 marks the wall as double; position, direction and scale are each
				// three floats.
				da.isDouble = io.GetByte() == 1;
				da.bornPos = new Vector3(io.GetFloat(), io.GetFloat(), io.GetFloat());
				da.dir = new Vector3(io.GetFloat(), io.GetFloat(), io.GetFloat());
				da.scale = new Vector3(io.GetFloat(), io.GetFloat(), io.GetFloat());
				io.GetString();
				
				if(sceneId != sceneCore.iBaseId) continue;

				sceneCore.sceneWallData.Add(da.iEventId, da);
			}
		}
		io.Close();
	}

    /// <summary>
    /// 载入掉落模型
    /// </summary>
    public void LoadDropModel()
    {
        // Groups every drop-model row by bigType and then sorts each group with DropModel's own
        // ordering; GetPropModel scans the groups in that order.
        if (null == sceneCore)
            return;
        FileIO io = new FileIO("ti_wupin_moxing.dat", true);
        if (io.CheckFile())
        {
            int loaded = io.GetShort();
            for (int i = 0; i < loaded; ++i)
            {
                DropModel dm = new DropModel();
                io.GetInt();
                dm.bigType = io.GetShort();
                dm.smallType = io.GetShort();
                dm.bPos = io.GetShort();
                dm.bPro = io.GetShort();
                dm.strModel = io.GetString();
                // A group list is created the first time its bigType appears, so rows of one
                // bigType can be spread through the file.
                if (!dropModels.ContainsKey(dm.bigType))
                {
                    dropModels.Add(dm.bigType, new List<DropModel>());
                }
                dropModels[dm.bigType].Add(dm);
            }
        }
        // Sorting runs even when the file is missing; with no rows the loop does nothing.
        foreach (var kv in dropModels)
        {
            kv.Value.Sort();
        }
        io.Close();
    }

    /// <summary>
    /// 拾取给定大小类型推导模型。
    /// </summary>
    /// <param name="bigType">大类</param>
    /// <param name="smallType">小类</param>
    /// <param name="pos">所在位置</param>
    /// <param name="profession">职业</param>
    /// <returns></returns>
    string GetPropModel(short bigType, short smallType, short pos, short profession)
    {
        // Scores each model in the bigType group: a wildcard (-1) or matching smallType lowers 300
        // to 200; only then does a wildcard or matching position lower it to 100; only then does a
        // profession wildcard lower it to 0 or an exact profession match to -50. An exact match on
        // all three is returned at once; otherwise the lowest score wins and, on a tie, the
        // earlier entry. Example: for (5,2,3), an entry (5,-1,-1) scores 0, an entry (5,2,3)
        // scores -50 and returns at once.
        string result = string.Empty;
        if (dropModels.ContainsKey(bigType))
        {
            var list = dropModels[bigType];
            if (list != null)
            {
                int hitness = 300;
                foreach (var dm in list)
                {
                    int h = 300;
                    if (dm.smallType == -1)
                    {
                        h -= 100;
                    }
                    else
                    {
                        if (dm.smallType == smallType)
                        {
                            h -= 100;
                        }
                    }
                    // Position counts only after the smallType test passed, so an entry with a
                    // different smallType stays at 300 and is never chosen, because hitness starts
                    // at 300.
                    if (h < 300)
                    {
                        if (dm.bPos == -1)
                        {
                            h -= 100;
                        }
                        else
                        {
                            if (dm.bPos == pos)
                            {
                                h -= 100;
                            }
                        }
                    }
                    // Profession is scored only when the position test also passed; an entry that
                    // matched smallType but not position stays at 200.
                    if (h < 200)
                    {
                        if (dm.bPro == -1)
                        {
                            h -= 100;
                        }
                        else
                        {
                            if (dm.bPro == profession)
                            {
                                h -= 150;
                            }
                        }
                    }
                    if (h < 0)
                    {
                        result = dm.strModel;
                        break;
                    }
                    if (h < hitness)
                    {
                        result = dm.strModel;
                        hitness = h;
                    }
                }
            }
        }
        else if (dropModels.ContainsKey(-1))
        {
            var list = dropModels[-1];
            if (null != list && list.Count > 0)
            {
                if (list[0] != null)
                {
                    result = list[0].strModel;
                }
            }
        }
        return result;
    }
	
    /// <summary>
    /// Queues a slow-motion timer and moves the camera out 5 units along its forward direction and
    /// back, while the look point sits 6 units ahead of the current position.
    /// </summary>
    public void DisplaySlowMotion(bool finish)
    {
        FubenSlowMotionTimer timer = new FubenSlowMotionTimer(finish, 2);
        Control.eventTimerManager.Add(timer);

        // The path starts and ends at the current camera position, so the camera returns to where
        // it began.
        Vector3[] points = new Vector3[3];
        points[0] = mainCamera.transform.position;
        points[1] = mainCamera.transform.position + mainCamera.transform.forward * (float)5.0;
        points[2] = mainCamera.transform.position;
        Vector3[] dirs = new Vector3[1];
        dirs[0] = mainCamera.transform.position + mainCamera.transform.forward * (float)6.0;

        Control.cameraAnimationManager.MoveCamera(0.5f, points, dirs);
    }

    /// <summary>
    /// 移除单位
    /// </summary>
    /// <param name="realid"></param>
    private void UnitRemoved(int realid)
    {
        // Outside plain EScene scenes, a removed unit is also taken out of the instance team.
        if (null != sceneCore && sceneCore.eSceneType != ESceneType.EScene)
        {
            Control.athleticsTeamManager.LeaveFuBenTeam(realid);
        }
    }

    /// <summary>
    /// Asks the server for a unit the core does not know; the message type follows isInScene, and
    /// nothing is sent without a core.
    /// </summary>
    public void HandleRequestRole(int refId)
    {
        if (sceneCore == null)
        {
            return;
        }
        if (PlayerManager.isInScene)
        {
            Message msg = new Message(MessageType.FRAME_REQUESR_ROLE);
            msg.PutInt(refId);
            msg.Send();
        }
        else
        {
            Message msg = new Message(MessageType.FRAME_REQUESR_BATTLE_ROLE);
            msg.PutInt(refId);
            msg.Send();
        }
       
    }

    /// <summary>
    /// Sends at most one request per logical frame, choosing the field-scene or instance layout by
    /// isInScene.
    /// </summary>
    public void HandleFrameRequest()
    {
        if (sceneCore == null)
        {
            return;
        }

        if (PlayerManager.isInScene)
        {
            SceneFrameRequest();
        }
        else
        {
            FubenFrameRequest();
        }
    }

    /// <summary>
    /// Sends only when a local move is pending. Layout: frame number, a short 1, position x and z
    /// as int thousandths, direction x and z as short thousandths, then move type. Example: x
    /// 12.3456 gives 12345, since the cast truncates toward zero.
    /// </summary>
    void SceneFrameRequest()
    {
        if (sceneCore.localPlayerMove == null)
            return;
        Message msg = new Message(MessageType.FRAME_REQUEST);
        msg.PutInt(sceneCore.iCurrSelfFrameNumber);

        DomeUnitCore unit = sceneCore.LocalPlayerUnit;
        Vector3 pos = unit.Position.CurrPosition;
        msg.PutShort(1);
        msg.PutInt((int)(pos.x * 1000));
        msg.PutInt((int)(pos.z * 1000));
        Vector3 dir = unit.Position.Forward;
        msg.PutShort((short)(dir.x * 1000));
        msg.PutShort((short)(dir.z * 1000));
        msg.PutInt((int)(sceneCore.localPlayerMove.iMoveType));
        // The pending move is cleared before sending, so each move is reported once.
        sceneCore.localPlayerMove = null;
        msg.Send();
        msg = null;
    }

    /// <summary>
    /// Instance request, sent only when a move, an attack or hits are pending. Layout: frame
    /// number, attack block, move block, hit count, then one entry per hit; each block starts with
    /// a short 1 when present or 0 when absent.
    /// </summary>
    void FubenFrameRequest()
    {
        if (sceneCore.localPlayerMove == null && sceneCore.localPlayerAttack == null && sceneCore.hits.Count <= 0)
        {
            return;
        }

        Message msg = new Message(MessageType.FRAME_REQUESR_BATTLE);
        msg.PutInt(sceneCore.iCurrSelfFrameNumber);
        if (sceneCore.localPlayerAttack != null)
        {
            SkillHelper emiself = sceneCore.localPlayerAttack.skill_helper;
            // The attack is sent only with a skill helper that has a master; otherwise the block
            // is just the 0 flag.
            if (emiself != null && emiself.master != null)
            {
                msg.PutShort(1);
                msg.PutInt(emiself.attack_id);
                msg.PutInt(emiself.skill_id);

                DomeUnitCore current_target = sceneCore.current_target;
                // Without a usable target, the local player stands in as target; aiming at the
                // local player sends a point 5 units ahead of it instead of its own position.
                if (current_target == null || current_target.Position == null)
                {
                    current_target = sceneCore.LocalPlayerUnit;
                }
                Vector3 posB = current_target.Position.CurrPosition;
                if (current_target.iRealId == sceneCore.LocalPlayerId)
                {
                    posB += current_target.Position.Forward * 5;
                }
                msg.PutInt((int)(posB.x * 1000));
                msg.PutInt((int)(posB.z * 1000));
				msg.PutInt (current_target.iRealId);
                // The current action's base id is sent as a short.
                msg.PutShort((short)emiself.current_action_pointer.action.baseid);
                
            }
            else
            {
                msg.PutShort(0);
            }
        }
        else
        {
            msg.PutShort(0);
        }
        if (sceneCore.localPlayerMove != null)
        {
            DomeUnitCore unit = sceneCore.LocalPlayerUnit;
            Vector3 pos = unit.Position.CurrPosition;
            Vector3 dir = unit.Position.Forward;
            msg.PutShort(1);
            msg.PutInt((int)(pos.x * 1000));
            msg.PutInt((int)(pos.z * 1000));
            msg.PutShort((short)(dir.x * 1000));
            msg.PutShort((short)(dir.z * 1000));
            msg.PutInt((int)(sceneCore.localPlayerMove.iMoveType));
        }
        else
        {
            msg.PutShort(0);
        }

        //发送点击
        short hitCount = 0;
        // Hits are counted first because the count must precede the entries in the message.
        foreach (var item in sceneCore.hits)
        {
            foreach (var hcs in item.Value)
            {
                hitCount++;
            }
        }
        msg.PutShort(hitCount);
        if (hitCount > 0)
        {
            foreach (var item in sceneCore.hits)
            {
                foreach (var hcs in item.Value)
                {
                    //发送发射源强制使用事先分配的攻击编号
                    msg.PutInt(hcs.bullet_helper.emiter_helper.action_helper.iAttackNumber);
                    msg.PutShort((short)hcs.bullet_helper.emiter_helper.emiter.baseid);
                    msg.PutShort((short)hcs.bullet_helper.index);
                    msg.PutInt(item.Key);


                    // A triggered shift adds a 1 flag and the start and end ground points in
                    // thousandths; otherwise a 0 flag.
                    if (hcs.triger_shift)
                    {
                        msg.PutShort(1);
                        msg.PutInt((int)(hcs.shift_start.x * 1000));
                        msg.PutInt((int)(hcs.shift_start.z * 1000));
                        msg.PutInt((int)(hcs.shift_end.x * 1000));
                        msg.PutInt((int)(hcs.shift_end.z * 1000));
                    }
                    else
                    {
                        msg.PutShort(0);
                    }
                }
            }
        }
        // All pending input is cleared before sending, so the same move, attack or hit is never
        // reported twice.
        sceneCore.localPlayerMove = null;
        sceneCore.localPlayerAttack = null;
        sceneCore.hits.Clear();
        msg.Send();
        msg = null;
    }

    /// <summary>
    /// Parses an instance frame update. Units are loaded first so later parts can find them; each
    /// part becomes a FrameSync tagged with the server frame number, blocks go to the core's event
    /// table, then countdown, boss ranks and game time are handled, and the collected syncs are
    /// appended last.
    /// </summary>
    public void HandleFubenFrameUpdate(Message reMsg)
    {
        flatmsg.battlemsg.FrameUpdateRes res = flatmsg.battlemsg.FrameUpdateRes.GetRootAsFrameUpdateRes(reMsg.GetFlatbuffers());
        int fno = res.Frameno;

        LoadFubenUnits(res);

        // Syncs keep the order of the parts in the message, and the core receives them in one call
        // at the end.
        List<FrameSync> frameSyncs = new List<FrameSync>();
        int partCount = res.PartsLength;
        for (int i = 0; i < partCount; ++i)
        {
            var part = res.GetParts(i);
            switch (part.SpecType)
            {
                case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResAttrsSync:
                    {
                        var sock = new flatmsg.sharemsg.FrameUpdateResAttrsSync();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            break;
                        }
                        // Attribute syncs are not applied here; they are buffered under the server
                        // frame number and applied by UpdateAttrsSync once the local frame counter
                        // reaches it.
                        if (!resAttrsSycns.ContainsKey(fno))
                        {
                            resAttrsSycns.Add(fno, new List<flatmsg.sharemsg.FrameUpdateResAttrsSync>());
                        }
                        resAttrsSycns[fno].Add(sock);
                    }
                    break;
                case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResUnitsSync:
                    {
                        var sync = new flatmsg.sharemsg.FrameUpdateResUnitsSync();
                        part.GetSpec(sync);
                        if (sync == null)
                        {
                            break;
                        }
                        // The role sync uses -1 as its unit id and lists the units present,
                        // leaving out any that the NPC manager already holds.
                        FrameRoleSync role_info = new FrameRoleSync(-1, (uint)fno);
                        int unitcount = sync.RefidsLength;
                        for (int j = 0; j < unitcount; ++j)
                        {
                            int refid = sync.GetRefids(j);
                            if (!Control.npcManager.ExistNPC(refid))
                            {
                                role_info.unitList.Add(refid);
                            }
                        }
                        frameSyncs.Add(role_info);
                       
                    }
                    break;
                case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResMove:
                    {
                        var sock = new flatmsg.sharemsg.FrameUpdateResMove();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            break;
                        }
                        // Move targets and directions are thousandths on the ground plane.
                        // Example: PosX 4500 gives x 4.5.
                        Vector3 goalpos = new Vector3(sock.PosX * 0.001f, 0, sock.PosZ * 0.001f);
                        Vector3 dir = new Vector3(sock.DirX * 0.001f, 0, sock.DirZ * 0.001f);

                        // Jumps are snapped to the terrain height and, for the local player, turn
                        // the camera to the jump direction; other moves of the local player are
                        // dropped because its own input already moved it.
                        if (sock.Type == (int)EMoveType.EJump)
                        {
                            Utils.GetTerrainPos(ref goalpos);
                            if (sock.UnitRefid == sceneCore.LocalPlayerId)
                            {
                                SetCameraDir(dir, -1);
                            }
                        }
                        else if (sock.UnitRefid == sceneCore.LocalPlayerId)
                        {
                            break;
                        }
                        FrameMoveSync move = new FrameMoveSync(sock.UnitRefid, (uint)fno);
                        move.iType = (EMoveType)sock.Type;
                        move.goalPos = goalpos;
                        move.dir = dir;
                        frameSyncs.Add(move);
                    }
                    break;
                case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResDeath:
                    {
                        var sock = new flatmsg.sharemsg.FrameUpdateResDeath();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            break;
                        }
                        FrameDeathSync death = new FrameDeathSync(sock.UnitRefid, (uint)fno);
                        death.iBigType = sock.DeathType1;
                        death.iSmallType = sock.DeathType2;
                        frameSyncs.Add(death);
                        Debuger.Log("收到死亡消息death.iRole:" + death.iRole);
                    }
                    break;
                case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResRevive:
                    {
                        var sock = new flatmsg.battlemsg.FrameUpdateResRevive();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            return;
                        }
                        FrameReviveSync revive = new FrameReviveSync(sock.UnitRefid, (uint)fno);
                        revive.type = (byte)sock.ReviveType;
                        revive.iCurrHp = sock.ShengMing;
						frameSyncs.Add (revive);
                    }
                    break;
                case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResAttack:
                    {
                        var sock = new flatmsg.battlemsg.FrameUpdateResAttack();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            return;
                        }
                        // Attack target coordinates are passed as received, without the
                        // thousandths scaling used for moves.
                        FrameAttackSync attack = new FrameAttackSync(sock.UnitRefid, (uint)fno,
                            sock.CastId, sock.SkillId,
                            new Vector2(sock.PosX, sock.PosZ), sock.ActionBaseid);

                        attack.hadTargetPos = true;

                        // The local player's own attacks are not replayed; other units cache the
                        // attack so a later hit can find it by its cast id.
                        if (attack.iRole == sceneCore.LocalPlayerId)
                        {
                            break;
                        }
                        DomeUnitCore unit = sceneCore.GetUnit(attack.iRole);
                        if (unit != null)
                        {
                            unit.AddAttackCache(attack);
                        }
                        frameSyncs.Add(attack);
                    }
                    break;
                case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResTravel:
                    {
                        var sock = new flatmsg.sharemsg.FrameUpdateResTravel();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            return;
                        }
                        int refid = sock.UnitRefid;
                        // Travel goals are used unscaled, while speed is divided by 1000. Example:
                        // Speed 5000 gives 5.0. The local player's own travel is dropped.
                        Vector3 goalpos = new Vector3(sock.PosX, 0, sock.PosZ);
                        if (refid == sceneCore.LocalPlayerId)
                        {
                            break;
                        }
                        FrameTravelSync travel = new FrameTravelSync(refid, (uint)fno, goalpos);
                        travel.fSpeed = (float)sock.Speed / 1000;
                        travel.fAnimationSpeed = sock.Scale;
                        travel.actionFlag = (byte)sock.ActionFlag;
                        travel.iEndFameno = (uint)sock.StopFrameno;
                        frameSyncs.Add(travel);
                    }
                    break;
                case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResHit:
                    {
                        var sock = new flatmsg.battlemsg.FrameUpdateResHit();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            return;
                        }
                        
                        // Damage is keyed by victim, so a later damage entry for the same victim
                        // replaces the earlier one, while absorb values of all entries add up into
                        // the HP regain.
                        FrameHitSync hit = new FrameHitSync(sock.UnitRefid, (uint)fno);
                        hit.iAttackNumber = sock.CastId;
                        hit.iEmiterBaseId = sock.EmiterBaseid;
                        hit.iBulletIndex = sock.BulletIndex;
                        hit.iEnergyRegain = sock.EnergyRegain;
                        hit.iHpRegain = 0;
                        hit.hurts = new Dictionary<int, FrameHitSync.HitDamage>();
                        int hitcount = sock.DamagesLength;
                        for (int j = 0; j < hitcount; ++j)
                        {
                            var hurtsock = sock.GetDamages(j);
                            FrameHitSync.HitDamage damage = new FrameHitSync.HitDamage();
                            damage.iRole = hurtsock.UnitRefid;
                            damage.iCast = hit.iRole;
                            damage.iFactor = hurtsock.Dmg1Factor;
                            damage.iHurt = hurtsock.Dmg1Value;
                            hit.iHpRegain += hurtsock.Abs1Value;
                            if (!hit.hurts.ContainsKey(hurtsock.UnitRefid))
                            {
                                hit.hurts.Add(hurtsock.UnitRefid, damage);
                            }
                            else
                            {
                                hit.hurts[hurtsock.UnitRefid] = damage;
                            }
                        }
                        //客户端预测攻击造成闪避飘字
                        int dodgecount = sock.DodgesLength;
                        // Dodge entries only list the unit ids that dodged.
                        hit.dodges = new List<int>();
                        for (int j = 0; j < dodgecount; ++j)
                        {
                            var dodgeunit = sock.GetDodges(j);
                            hit.dodges.Add(dodgeunit.UnitRefid);
                        }
                        // The bullet is found through attacker, cached attack by cast id, skill,
                        // then emitter; if any link is missing, blt stays null and the hit is sent
                        // without shifts or hit data.
                        DomeUnitCore exe_unit = sceneCore.GetUnit(hit.iRole);
                        AttackCache target_helper = null;
                        Skill skill = null;
                        Bullet blt = null;
                        Emiter emt = null;
                        if (exe_unit != null)
                        {
                            target_helper = exe_unit.GetAttackCacheByAttackNumber(hit.iAttackNumber);
                            if (target_helper != null)
                            {
                                skill = Control.skillManager.GetSkill(target_helper.iBaseSkillId);
                                if (skill != null)
                                {
                                    emt = BulletManager.FindEmiterFromSkill(skill, hit.iEmiterBaseId, out blt);
                                }
                            }
                        }
                        //客户端预测攻击位移
                        int hitCount2 = sock.ShiftsLength;
                        if (blt != null )
                        {
                            if (hitCount2 > 0)
                            {
                                hit.shifts = new List<FrameShiftSync>();
                                for (int j = 0; j < hitCount2; ++j)
                                {
                                    var hitsock = sock.GetShifts(j);
                                    DomeUnitCore beatemunit = sceneCore.GetUnit(hitsock.UnitRefid);
                                    // Victims the core no longer holds are skipped.
                                    if (!beatemunit)
                                    {
                                        //此单位已死亡
                                        continue;
                                    }
                                    // Team bullets skip shifts on the local player, self bullets
                                    // skip them when the local player is the attacker, and other
                                    // bullets skip them when the local player hits a monster of
                                    // small type 1.
                                    if (blt.target == BulletTarget.Team)
                                    {
                                        if (beatemunit.iRealId == sceneCore.LocalPlayerId)
                                        {
                                            continue;
                                        }
                                    }
                                    else if (blt.target == BulletTarget.Self)
                                    {
                                        if (exe_unit.iRealId == sceneCore.LocalPlayerId)
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        //如果是怪物单位攻击的不让此攻击位移播报
                                        if (exe_unit.iRealId == sceneCore.LocalPlayerId && beatemunit.uType == EUnitType.EMonster && beatemunit.iSmallType == 1)
                                        {
                                            continue;
                                        }
                                    }
                                    // The start point keeps the attacker's height, while the end
                                    // point is snapped to the terrain after scaling from
                                    // thousandths.
                                    Vector3 startpos = new Vector3(hitsock.PosX * 0.001f, exe_unit.Position.CurrPosition.y, hitsock.PosZ *0.001f);
                                    Vector3 endpos = new Vector3(hitsock.DstX*0.001f, 0, hitsock.DstZ*0.001f);
                                    Utils.GetTerrainPos(ref endpos);
                                    //生成被攻击单位的客户端预测帧
                                    FrameShiftSync shift = new FrameShiftSync(hitsock.UnitRefid, (uint)fno, blt.hit, startpos, endpos,exe_unit);
                                    hit.shifts.Add(shift);
                                }
                            }
                            // Hit data is copied from the bullet whenever the bullet was found,
                            // even when no shifts were sent.
                            hit.skill_hit = blt.hit;
                        }
                        frameSyncs.Add(hit);
                    }
                    break;
                case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResClose:
                    {
                        var sock = new flatmsg.battlemsg.FrameUpdateResClose();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            return;
                        }
                        int failed = sock.Failed;
                    }
                    break;
                case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResChat:
                    {
                        var sock = new flatmsg.battlemsg.FrameUpdateResChat();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            return;
                        }
                        FrameAISync chat = new FrameAISync(sock.Refid, (uint)fno,FrameAISync.AiType.EChat);
                        chat.strMsg = sock.Msg;
                        chat.fDuration = sock.Time;
                        frameSyncs.Add(chat);
                    }
                    break;
				case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResCombatStandby:
					{
						var sock = new flatmsg.battlemsg.FrameUpdateResCombatStandby();
						part.GetSpec(sock);
						if (sock == null)
						{
							return;
						}
						FrameAISync standy = new FrameAISync(sock.Refid, (uint)fno, FrameAISync.AiType.EStandy);
						standy.fDuration = sock.Time;
						frameSyncs.Add(standy);
					}
					break;
                case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResTowerStatus:
                    {
                        var sock = new flatmsg.battlemsg.FrameUpdateResTowerStatus();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            return;
                        }
                        // Tower status parsing is handed to the tower manager, which can add its
                        // own syncs to the shared list.
                        Control.towerManager.HandleTowerStatusSync(ref frameSyncs, sock, fno);
                    }
                    break;
				case flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResEmit:
					{
						var sock = new flatmsg.battlemsg.FrameUpdateResEmit();
						part.GetSpec(sock);
						if (sock == null)
                        {
							return;
                        }
						FrameEmitSync emit = new FrameEmitSync(sock.UnitRefid, (uint)fno);
						emit.iCastId = sock.CastId;
						emit.sEmiterBaseId = sock.EmiterBaseid;
						emit.sBulletIndex = sock.BulletIndex;
						// Emit position is scaled from thousandths and snapped to the terrain; the
						// direction is only scaled.
						emit.pos = new Vector3(sock.PosX * 0.001f, 0, sock.PosZ * 0.001f);
						Utils.GetTerrainPos(ref emit.pos);
						emit.dir = new Vector3(sock.DirX * 0.001f, 0, sock.DirZ * 0.001f);
						frameSyncs.Add(emit);
					}
					break;
				default:
					break;
            }
        }

        //带回的方块同步
        for (int j = 0; j < res.BlocksLength; j++)
        {
            // Every block becomes an event sync stored in the core under the server frame number;
            // a block with a centre position also marks that monsters are born there.
            var block = res.GetBlocks(j);
            EventSync sync = new EventSync();
            sync.iEventId = block.Baseid;
            sync.fDuration = block.DurationTime;
            sync.iState = (EEventStatus)block.BlockState;
            sync.iActiveTime = block.ActivateTime;
            var pos = block.CenterPos;
            if (null != pos)
            {
                sync.bornPos = new Vector3(pos.PosX, pos.PosY, pos.PosZ);
                sync.isBornMonster = true;
            }
            if (!sceneCore.eventSycns.ContainsKey(fno))
            {
                sceneCore.eventSycns.Add(fno, new List<EventSync>());
            }
            sceneCore.eventSycns[fno].Add(sync);
        }

        // The countdown is passed along with the frame number on every update.
        Control.athleticsTeamManager.HandleAthleticsCoolDown(res.Countdown, fno);

        for (int i = 0; i < res.RanksLength; i++)
        {
            BossRank.HandleBossRank(res.GetRanks(i));
        }

        //刷新氛围相关
        if (res.Gametime != null)
        {
            // Day, dusk and evening lengths are stored before TimeManager starts, and the weather
            // object found in the scene, if any, is set to the resulting time slots.
            TimeManager.TimeSlotSum[WeatherState.TimeSlot.DayTime] = res.Gametime.Daytime;
            TimeManager.TimeSlotSum[WeatherState.TimeSlot.Dusk] = res.Gametime.Nightfall;
            TimeManager.TimeSlotSum[WeatherState.TimeSlot.Evening] = res.Gametime.Night;
            TimeManager.Start(res.Gametime);
            WeatherState weather = FindObjectOfType<WeatherState>();
            if (weather != null)
            {
                weather.SetTimePoint(TimeManager.CurrentTimeSlot, TimeManager.NextTimeSlot, TimeManager.LeftTime);
            }
        }
        // The core receives the whole frame's syncs together, after the event table was filled for
        // the same frame.
        sceneCore.AppendFrameAction(frameSyncs);
    }

    /// <summary>
    /// Field-scene counterpart of HandleFubenFrameUpdate: units are loaded first, then travel,
    /// attribute, unit-list, death and move parts become syncs, and game time is handled after the
    /// syncs are appended.
    /// </summary>
    public void HandleSceneFrameUpdate(Message reMsg)
    {
        flatmsg.scenemsg.FrameUpdateRes res = flatmsg.scenemsg.FrameUpdateRes.GetRootAsFrameUpdateRes(reMsg.GetFlatbuffers());
        int result = res.Result;
        int serverFrameNumber = res.Frameno;
        LoadSceneUnits(res);
        // 根据该帧 所属玩家以及行为 初始化相应行为
        // 行为句柄
        List<FrameSync> frameSyncs = new List<FrameSync>();
        // Only five part kinds are handled here; any other kind falls to the default case and is
        // skipped.
        int partCount = res.PartsLength;
        for (int i = 0; i < partCount; ++i)
        {
            var part = res.GetParts(i);
            switch (part.SpecType)
            {
                case flatmsg.scenemsg.FrameUpdateResAny.FrameUpdateResTravel:
                    {
                        var sock = new flatmsg.sharemsg.FrameUpdateResTravel();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            return;
                        }
                        int refid = sock.UnitRefid;
                        Vector3 goalpos = new Vector3(sock.PosX, 0, sock.PosZ);
                        if (refid == sceneCore.LocalPlayerId)
                        {
                            break;
                        }
                        FrameTravelSync travel = new FrameTravelSync(refid, (uint)serverFrameNumber, goalpos);
                        travel.fSpeed = (float)sock.Speed / 1000;
                        travel.fAnimationSpeed = sock.Scale;
                        travel.actionFlag = (byte)sock.ActionFlag;
                        travel.iEndFameno = (uint)sock.StopFrameno;
                        frameSyncs.Add(travel);
                    }
                    break;
                case flatmsg.scenemsg.FrameUpdateResAny.FrameUpdateResAttrsSync:
                    {
                        var sock = new flatmsg.sharemsg.FrameUpdateResAttrsSync();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            break;
                        }
                        if (!resAttrsSycns.ContainsKey(serverFrameNumber))
                        {
                            resAttrsSycns.Add(serverFrameNumber, new List<flatmsg.sharemsg.FrameUpdateResAttrsSync>());
                        }
                        resAttrsSycns[serverFrameNumber].Add(sock);
                    }
                    break;
                case flatmsg.scenemsg.FrameUpdateResAny.FrameUpdateResUnitsSync:
                    {
                        var sync = new flatmsg.sharemsg.FrameUpdateResUnitsSync();
                        part.GetSpec(sync);
                        if (sync == null)
                        {
                            break;
                        }
                        FrameRoleSync role_info = new FrameRoleSync(-1, (uint)serverFrameNumber);
                        // Field-scene role syncs also record the frame number as their beginning
                        // frame.
                        role_info.iBeginFrameo = (uint)serverFrameNumber;
                        int unitcount = sync.RefidsLength;
                        for (int j = 0; j < unitcount; ++j)
                        {
                            int refid = sync.GetRefids(j);
                            if (!Control.npcManager.ExistNPC(refid))
                            {
                                role_info.unitList.Add(refid);
                            }
                        }
                        frameSyncs.Add(role_info);

                    }
                    break;
                case flatmsg.scenemsg.FrameUpdateResAny.FrameUpdateResDeath:
                    {
                        var sock = new flatmsg.sharemsg.FrameUpdateResDeath();
                        part.GetSpec(sock);
                        FrameDeathSync death = new FrameDeathSync(sock.UnitRefid, (uint)serverFrameNumber);
                        death.iBigType = sock.DeathType1;
                        death.iSmallType = sock.DeathType2;
                        frameSyncs.Add(death);
                    }
                    break;
                case flatmsg.scenemsg.FrameUpdateResAny.FrameUpdateResMove:
                    {
                        var sock = new flatmsg.sharemsg.FrameUpdateResMove();
                        part.GetSpec(sock);
                        if (sock == null)
                        {
                            break;
                        }
                        Vector3 goalpos = new Vector3(sock.PosX * 0.001f, 0, sock.PosZ * 0.001f);
                        // The local player's own moves are dropped unless they are jumps; jumps
                        // are snapped to the terrain, but unlike the instance path the camera is
                        // not turned.
                        if (sock.UnitRefid == sceneCore.LocalPlayerId && sock.Type != (int)EMoveType.EJump)
                        {
                            break;
                        }
                        FrameMoveSync move = new FrameMoveSync(sock.UnitRefid, (uint)serverFrameNumber);
                        move.iType = (EMoveType)sock.Type;
                        if (move.iType == EMoveType.EJump)
                        {
                            Utils.GetTerrainPos(ref goalpos);
                        }
                        move.goalPos = goalpos;
                        move.dir = new Vector3(sock.DirX * 0.001f, 0, sock.DirZ * 0.001f);
                        frameSyncs.Add(move);
                    }
                    break;
                default:
                    break;
            }
        }

        sceneCore.AppendFrameAction(frameSyncs);

        //刷新氛围相关
        if (res.Gametime != null)
        {
            // Atmosphere update runs after the syncs were appended; with no game time block, time
            // and weather are unchanged.
            TimeManager.TimeSlotSum[WeatherState.TimeSlot.DayTime] = res.Gametime.Daytime;
            TimeManager.TimeSlotSum[WeatherState.TimeSlot.Dusk] = res.Gametime.Nightfall;
            TimeManager.TimeSlotSum[WeatherState.TimeSlot.Evening] = res.Gametime.Night;
            TimeManager.Start(res.Gametime);
            WeatherState weather = FindObjectOfType<WeatherState>();
            if (weather != null)
            {
                weather.SetTimePoint(TimeManager.CurrentTimeSlot, TimeManager.NextTimeSlot, TimeManager.LeftTime);
            }
        }
    }

    /// <summary>
    /// 拾取掉落物品请求 或 拾取结果。
    /// </summary>
    /// <param name="isReq">请求或回复。</param>
    /// <param name="refid">掉落物RefId。</param>
    /// <param name="reMsg">若为回复，该参数传入复合内容。</param>
    public void HandlePickDrops(bool isReq, long refid, Message reMsg)
    {
        // With isReq the drop id is sent to the server; otherwise the reply is parsed, with
        // results 0 and 1 carrying a full drop record, 2 carrying only a drop id to remove, and
        // any other value doing nothing.
        if (isReq)
        {
            Message msg = new Message(MessageType.PICK_DROP);
            msg.PutLong(refid);
            msg.Send();
            msg = null;
            Debuger.Log("拾取:" + refid);
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("拾取回复result= " + result);
            string cm = string.Empty;
            switch (result)
            {
                case 0://Get from other data.
                case 1://Get from local data.
                    {
                        Drop drop = new Drop();
                        // The drop record is read field by field in reply order; a showcase byte
                        // of 1 marks a showcase drop.
                        drop.isShowCase = reMsg.GetByte() == 1;
                        drop.lLootRefid = reMsg.GetLong();
                        drop.iDonorRefid = reMsg.GetInt();
                        drop.iOwnerRefid = reMsg.GetInt();
                        drop.iFrameNumber = reMsg.GetInt();
                        drop.iAddtionCount = reMsg.GetInt();
                        drop.bIdType = reMsg.GetByte();
                        drop.iItemId = reMsg.GetInt();
                        drop.iItemCount = reMsg.GetInt();
                        drop.strItemName = reMsg.GetString();
                        drop.strItemIcon = reMsg.GetString();
                        drop.bPinZhi = reMsg.GetByte();
                        drop.iLevel = reMsg.GetShort();
                        drop.strDes = reMsg.GetString();
                        drop.bigType = reMsg.GetByte();
                        drop.smallType = reMsg.GetByte();
                        drop.bPos = reMsg.GetByte();
                        drop.bPro = reMsg.GetByte();
                        // Drops owned by other players are ignored, so only the local player's
                        // drops appear or pay out.
                        if (drop.iOwnerRefid != sceneCore.LocalPlayerId)
                        {
                            return;
                        }
                        // The drop appears where its donor currently stands; if the donor is gone,
                        // pos keeps its default.
                        DomeUnitCore donor = sceneCore.GetUnit(drop.iDonorRefid);
                        if (donor != null)
                        {
                            drop.pos = donor.Position.CurrPosition;
                        }
                        // Result 1 finishes a pick-up: currency drops (id type 1) add the count
                        // plus the team bonus, other items only report pet-egg names to
                        // statistics, and the drop actor is destroyed either way.
                        if (result == 1)
                        {
                            if (drop.bIdType != 1)
                            {
                                if (drop.strItemName.Contains("宠物蛋"))
                                {
                                    Statistics.OnReward(drop.iItemCount, string.Format("获得宠物蛋:{0}",
                                        drop.strItemName));
                                }
                            }
                            else
                            {
                                if (drop.iItemCount > 0)
                                {
                                    // Example: count 100 with a team bonus of 20 gives reward text
                                    // for 100 plus a bonus of 20, and adds 120 to the currency
                                    // named by the item id.
                                    string reward = string.Format("获得{0}", EnumManager.strEnumEconomicValue[drop.iItemId]);
                                    reward += string.Format("X{0}", drop.iItemCount);
                                    if (drop.iAddtionCount > 0)
                                    {
                                        reward += string.Format(",组队加成({0})", drop.iAddtionCount);
                                    }
                                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)drop.iItemId,
                                        drop.iItemCount + drop.iAddtionCount,
                                        EMoneyTypeChangeReason.EMoneyTypeChange_GET_BY_PICK);
                                }
                            }
                            Control.actorManager.SetDropDestroy(drop.lLootRefid);
                        }
                        else
                        {
                            // Result 0 shows a new drop: currency uses bigType 0 with the item id
                            // as small type to pick a model, other items use their own types.
                            if (drop.bIdType == 1)
                            {
                                drop.strModel = GetPropModel(0, (short)drop.iItemId, drop.bPos, drop.bPro);
                                // An empty model or the literal "-1" means no model: currency is
                                // then paid out directly and shown as a prompt, and showcase drops
                                // only show the prompt without paying.
                                if (null != drop.strModel && drop.strModel != string.Empty && drop.strModel != "-1")
                                {
                                    Control.assetManager.LoadAsset(new DropAssetEvent(drop.strModel, drop));
                                }
                                else
                                {
                                    if (drop.iItemCount > 0)
                                    {
                                        string reward = string.Format("获得{0}", EnumManager.strEnumEconomicValue[drop.iItemId]);
                                        if (!drop.isShowCase)
                                        {
                                            reward += string.Format("X{0}", drop.iItemCount);
                                            if (drop.iAddtionCount > 0)
                                            {
                                                reward += string.Format(",组队加成({0})", drop.iAddtionCount);
                                            }
                                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)drop.iItemId,
                                                drop.iItemCount + drop.iAddtionCount,
                                                EMoneyTypeChangeReason.EMoneyTypeChange_GET_BY_PICK);
                                        }
                                        sceneCore.LocalPlayerUnit.Draw.AddPromptMsg(new NormalPromptMsg(reward, 0));
                                    }
                                }
                            }
                            else
                            {
                                drop.strModel = GetPropModel(drop.bigType, drop.smallType, drop.bPos, drop.bPro);
                                if (null != drop.strModel && drop.strModel != string.Empty && drop.strModel != "-1")
                                {
                                    // Item models are loaded from the effects folder under the
                                    // resource root, while currency models use the asset manager's
                                    // default location.
                                    Control.assetManager.LoadAsset(new DropAssetEvent(drop.strModel, drop), Resource.S_DIR + "ef/sk/");
                                }
                            }
                        }
                    }
                    break;
                case 2:
                    // Result 2 skips one byte, then reads the drop id and destroys that drop.
                    reMsg.GetByte();
                    refid = reMsg.GetLong();
                    Control.actorManager.SetDropDestroy(refid);
                    break;
            }
            if (cm != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, cm));
            }
        }
        reMsg = null;
    }

    /// <summary>
    /// 申请某场景的数据
    /// </summary>
    /// <param name="uniqueId"></param>
    public void ReqSceneData(long scene_id)
    {
        // The scene id is narrowed to int before sending, and the SCENE_DATA reply is marked as
        // awaited.
        Message msg = new Message(MessageType.REQ_SCENE);
        msg.PutInt((int)scene_id);
        // userTocken
        msg.PutString("111");
        msg.Send();
        msg = null;
        MessageHandler.EnableSendingStatus(MessageType.SCENE_DATA);
        
    }

    /// <summary>
    /// Type 0 refreshes the role list; type 1 frees the scene and loads the select-role scene with
    /// a bare core; any other value does nothing.
    /// </summary>
    public void HandleCreateRole(int type)
    {
        if (type == 0)
        {
            Control.playerManager.InitRoleList(true);
        }
        else if (type == 1)
        {
            FreeScene();
            sceneCore = new DomeSceneCore();
            // The bare core only carries the resource name, so scene limits and frame stepping
            // stay unset until a real login.
            sceneCore.strResources = selectRoleSceneName;
            Control.isLoadSelectRoleScene = true;
            control.SetLoadingData(Control.LOADTYPE_SCENE, selectRoleSceneName);
        }
    }

    public Camera GetCamera()
    {
        // The camera is looked up again on every call; when no tagged object exists, the previous
        // mainCamera is returned unchanged.
        cameraGameObject = GameObject.FindWithTag("MainCamera");
        if (cameraGameObject != null)
        {
            mainCamera = cameraGameObject.camera;
            if (false == Control.isLoadSelectRoleScene)
            {
                // Normal scenes get the configured field of view, a far clip plane of 500, and new
                // CameraFollow and FadeInOut components; each call adds new components to the
                // camera object.
                mainCamera.fieldOfView = Config.GetFieldOfView2();
                mainCamera.farClipPlane = 500;
                mainCameraScript = cameraGameObject.AddComponent<CameraFollow>();
                fadeInOut = cameraGameObject.AddComponent<FadeInOut>();
                mainCameraScript.SetAngle(cameraAngle);
                mainCameraScript.SetDist(cameraDis);
            }
            else
            {
                // In the select-role scene only a FadeInOut is added, and mainCameraScript keeps
                // whatever it held before.
                cameraGameObject.AddComponent<FadeInOut>();
            }
        }
        return mainCamera;
    }

    public void FadeInOut(bool isin)
    {
        // With no camera the fade is skipped; otherwise the message goes to the components on the
        // camera object, such as the FadeInOut added by GetCamera.
        if (mainCamera == null)
        {
            return;
        }
        if (isin)
        {
            mainCamera.SendMessage("FadeIn");
        }
        else
        {
            mainCamera.SendMessage("FadeOut");
        }
    }

    public void SetCameraDir(Vector3 dir, float angle = -1)
    {
        // The angle default of -1 is passed to CameraFollow.SetAngle unchanged; this and the other
        // camera helpers need GetCamera to have filled mainCamera and mainCameraScript.
        mainCameraScript.SetDir(dir);
        mainCameraScript.SetAngle(angle);
    }

    public void SetCameraTarget(Transform tr)
    {
        mainCameraScript.SetTarget(tr);
    }

    public void SetTargetFlag(bool ok)
    {
        mainCameraScript.SetTargetFlag(ok);
    }

    public void SetCamera(Vector3 pos)
    {
        mainCamera.transform.position = pos;        
    }

    public void SetCamera(Vector3 pos, Vector3 dir)
    {
        mainCamera.transform.position = pos;
        mainCamera.transform.eulerAngles = dir;
    }

    public Vector3 GetCameraPos()
    {
        return mainCamera.transform.position;
    }

    public Vector3 GetCameraDir()
    {
        return mainCamera.transform.eulerAngles;
    }

    public float GetCameraDist()
    {
        return mainCameraScript.GetDist();
    }
    public bool SceneLimit(EnumSceneLimitType limitType)
    {
        // Returns false without a core, without limits for the current scene type, or when the
        // type has no entry; HideDistance is stored but has no case, so it always ends as false
        // here.
        if (sceneCore == null || dicCurSceneLimit == null || dicCurSceneLimit.Count <= 0)
        {
            return false;
        }
        if (!dicCurSceneLimit.ContainsKey(limitType))
        {
            return false;
        }
        switch (limitType)
        {
            case EnumSceneLimitType.UseHPMP:
                {
                    // UseHPMP is the only type where any non-zero value, including negative ones,
                    // counts as allowed.
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            case EnumSceneLimitType.HPMPCD:
                {
                    // HPMPCD and Relive need a positive value; a negative value falls out of the
                    // switch and returns false.
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if(dicCurSceneLimit[limitType] > 0)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.Relive:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] > 0)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.OpenPackage:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.OpenWareHouse:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.ShowMap:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.ShowHelper:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.ShowOutOfTrap:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.AutoFight:
                {
                    // AutoFight also needs the player level to reach the guide's auto-fight level
                    // before the table value is checked.
                    if (PlayerManager.player.iLevel < NoviceGuideManager.iShowAutoFightLevel)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.RangeHangUp:
                {
                    // RangeHangUp shares the auto-fight column but is enabled only by 2. Example:
                    // a column value of 1 enables AutoFight but not RangeHangUp, and 2 enables
                    // RangeHangUp but not AutoFight.
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 2)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.ShowMember:
                {
                    // The remaining types are enabled only by exactly 1; 0 and every other value
                    // return false.
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.TakePet:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.RideHorse:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.Athletics:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.Monster:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.SyncOtherPlayer:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.ShowPlayerHp:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.TurnOffPlayerEffect:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.OnlyShowName:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.ExitFubenInBattle:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.ShowArrow:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
            case EnumSceneLimitType.JoinGuildActivity:
                {
                    if (dicCurSceneLimit[limitType] == 0)
                    {
                        return false;
                    }
                    else if (dicCurSceneLimit[limitType] == 1)
                    {
                        return true;
                    }
                }
                break;
        }
        return false;
    }
    /// <summary>
    /// Values 1–23 name the columns of the scene parameter table; HideDistance holds a distance
    /// rather than an on/off value.
    /// </summary>
    public enum EnumSceneLimitType
    { 
        UseHPMP = 1,
        HPMPCD = 2,
        Relive = 3,
        OpenPackage = 4,
        OpenWareHouse = 5,
        ShowMap = 6,
        ShowHelper = 7,
        ShowOutOfTrap = 8,
        AutoFight = 9,
        RangeHangUp = 10,
        ShowMember = 11,
        TakePet = 12 ,
        RideHorse  = 13,
        Athletics = 14,
        Monster = 15,
        SyncOtherPlayer = 16,
        ShowPlayerHp = 17,
        TurnOffPlayerEffect = 18,
        OnlyShowName = 19,
        ExitFubenInBattle  = 20,
        HideDistance = 21,
        ShowArrow = 22,
        JoinGuildActivity = 23,
    }
    /// <summary>
    /// Relive settings for one scene type: the maximum count, the prop id and icon, and cost
    /// thresholds filled by SetReliveCost.
    /// </summary>
    public class ReliveInfo
    {
        public int iMaxTimes;
        public int iNeedPropsId;
        public string strNeedPropsIcon;
        public Texture2D texNeedPropsIcon;
        public int[] iReliveTime;
        public int[] iReliveCost;
        /// <summary>
        /// Returns the cost of the smallest threshold not below the given time, or -1 when none
        /// qualifies or no thresholds exist. Example: thresholds 10, 30, 60 with costs 5, 20, 50
        /// give 20 for time 25 and -1 for time 70; thresholds of 9999 or more are never chosen.
        /// </summary>
        public int GetReliveCost(int time) 
        {
            if (iReliveTime == null || iReliveTime.Length < 1)
            {
                return -1;
            }
            int minTime = 9999;//最小触发时间
            int cost = -1;//消费
            for (int i = 0; i < iReliveTime.Length; i++)
            {
                if (time <= iReliveTime[i] && minTime > iReliveTime[i])
                {
                    minTime = iReliveTime[i];
                    cost = iReliveCost[i];
                }
            }
            return cost;
        }

        /// <summary>
        /// Parses "time,cost" pairs separated by '|'. Example: "10,5|30,20" gives times 10 and 30
        /// with costs 5 and 20; empty segments and segments with fewer than two fields are skipped,
        /// and parse errors are swallowed.
        /// </summary>
        public void SetReliveCost(string cost)
        {
            // A null string leaves the current thresholds untouched; any other string replaces
            // them.
            if (cost == null)
            {
                return;
            }
            string[] costs = cost.Split('|');
            if (costs == null || costs.Length < 1)
            {
                return;
            }
            List<int> time = new List<int>();
            List<int> coin = new List<int>();
            foreach (var item in costs)
            {
                if (item == string.Empty)
                {
                    continue;
                }
                string[] parts = item.Split(',');
                if (parts == null || parts.Length < 2)
                {
                    continue;
                }
                try
                {
                    time.Add(int.Parse(parts[0]));
                    coin.Add(int.Parse(parts[1]));
                }
                catch (Exception)
                {

                }
            }
            iReliveTime = time.ToArray();
            iReliveCost = coin.ToArray();
        }
    }
    /// <summary>
    /// 场景配置参数表字段
    /// </summary>
    private Dictionary<int, Dictionary<EnumSceneLimitType, float>> dicSceneLimitData;
    /// <summary>
    /// The limits row chosen for the current scene type, or null when the table has no row for it.
    /// </summary>
    private Dictionary<EnumSceneLimitType, float> dicCurSceneLimit;
    /// <summary>
    /// Relive settings keyed by scene type, filled together with the limits table.
    /// </summary>
    private Dictionary<int, ReliveInfo> dicSceneReliveInfo;
    /// <summary>
    /// Relive settings of the current scene type, or null; SceneUnitDeath reads it to decide
    /// whether to open the relive GUI.
    /// </summary>
    public ReliveInfo curSceneReliveInfo;
    /// <summary>
    /// Reads the scene parameter table once, keyed by scene type, then selects the current type's
    /// limits and relive settings, updates the hide distance and rebuilds the HP potion permission.
    /// </summary>
    public void InitSceneLimitData()
    {
        if (dicSceneLimitData == null || dicSceneLimitData.Count <= 0)
        {
            dicSceneLimitData = new Dictionary<int, Dictionary<EnumSceneLimitType, float>>();
            dicSceneReliveInfo = new Dictionary<int, ReliveInfo>();
            FileIO io = new FileIO("ti_changjing_canshu.dat", true);
            if (io.CheckFile())
            {
                // Columns are read in the fixed file order; only the first row for a scene type is
                // kept, though every row is read in full.
                int row = io.GetShort();
                Debuger.Log("InitTable【场景配置参数表】Len = " + row);
                for (int n = 0; n < row; n++)
                {
                    Dictionary<EnumSceneLimitType, float> curSceneLimit = new Dictionary<EnumSceneLimitType, float>();
                    ReliveInfo reliveInfo = new ReliveInfo();
                    int sceneType = io.GetByte();
                    short useHpMp = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.UseHPMP, useHpMp);
                    float hPMPCD = io.GetFloat();
                    curSceneLimit.Add(EnumSceneLimitType.HPMPCD, hPMPCD);
                    short relive = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.Relive, relive);
                    // The relive column is also the maximum relive count.
                    reliveInfo.iMaxTimes = relive;
                    reliveInfo.iNeedPropsId = io.GetInt();
                    reliveInfo.strNeedPropsIcon = Resource.GetResourceName(io.GetInt());
                    reliveInfo.SetReliveCost(io.GetString());
                    if (!dicSceneReliveInfo.ContainsKey(sceneType))
                    {
                        dicSceneReliveInfo.Add(sceneType, reliveInfo);
                    }
                    short openPackage = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.OpenPackage, openPackage);
                    short openWareHouse = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.OpenWareHouse, openWareHouse);
                    short showMap = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.ShowMap, showMap);
                    short showHelper = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.ShowHelper, showHelper);
                    short showOutOfTrap = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.ShowOutOfTrap, showOutOfTrap);
                    short autoFight = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.AutoFight, autoFight);
                    // The same auto-fight value is stored for RangeHangUp, which SceneLimit
                    // interprets differently.
                    curSceneLimit.Add(EnumSceneLimitType.RangeHangUp, autoFight);
                    short showMembers = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.ShowMember, showMembers);
                    short takePet = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.TakePet, takePet);
                    short rideHorse = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.RideHorse, rideHorse);
                    short showAthletics = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.Athletics, showAthletics);
                    short showMonster = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.Monster, showMonster);
                    short syncOtherPlayers = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.SyncOtherPlayer, syncOtherPlayers);
                    short showPlayerHp = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.ShowPlayerHp, showPlayerHp);
                    short turnOffPlayerEffect = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.TurnOffPlayerEffect, turnOffPlayerEffect);
                    short onlyShowName = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.OnlyShowName, onlyShowName);
                    short exitFubenInBattle = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.ExitFubenInBattle, exitFubenInBattle);
                    short hideDistance = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.HideDistance, hideDistance);
                    short showArrow = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.ShowArrow, showArrow);
                    short joinGuildActivity = io.GetShort();
                    curSceneLimit.Add(EnumSceneLimitType.JoinGuildActivity, joinGuildActivity);
                    if (!dicSceneLimitData.ContainsKey(sceneType))
                        dicSceneLimitData.Add(sceneType, curSceneLimit);
                }
            }
            io.Close();
        }
        // Both selections are reset first, so a scene type missing from the table leaves no limits
        // and no relive settings from a previous scene.
        dicCurSceneLimit = null;
        if (dicSceneLimitData != null && dicSceneLimitData.Count > 0 && dicSceneLimitData.ContainsKey((byte)sceneCore.eSceneType))
        {
            dicCurSceneLimit = dicSceneLimitData[(byte)sceneCore.eSceneType];
            foreach (var item in dicCurSceneLimit)
            {
                // Logging each entry calls SceneLimit, so the log shows how each stored value is
                // interpreted.
                Debuger.Log("【场景权限】" + item.Key + "____" + item.Value + "___" + SceneLimit(item.Key));
            }
        }
        curSceneReliveInfo = null;
        if (dicSceneReliveInfo != null && dicSceneReliveInfo.Count > 0 && dicSceneReliveInfo.ContainsKey((byte)sceneCore.eSceneType))
        {
            curSceneReliveInfo = dicSceneReliveInfo[(byte)sceneCore.eSceneType];
        }
        if (dicCurSceneLimit != null && dicCurSceneLimit.ContainsKey(EnumSceneLimitType.HideDistance))
        {
            // The hide distance is truncated to int; a row value of 30 gives 30.
            iCurSceneHideDistance = (int)dicCurSceneLimit[EnumSceneLimitType.HideDistance];
        }
        // HP permission is rebuilt on every call, including with null limits.
        InitCurSceneHPPermission(dicCurSceneLimit);
    }
    public void InitCurSceneHPPermission(Dictionary<EnumSceneLimitType, float> curSceneLimit)
    {
        // A fresh permission is created first, so a scene without limits, or with a UseHPMP value
        // of 0, gets the defaults of a new VIPPermission.
        PackageManager.HP_Permission = new VIPPermission();
        if (curSceneLimit == null)
        {
            return;
        }
        if (curSceneLimit.ContainsKey(EnumSceneLimitType.UseHPMP) && curSceneLimit.ContainsKey(EnumSceneLimitType.HPMPCD))
        {
            // A value of -1 is copied as the remaining count together with the cooldown; a
            // positive value is truncated to the count. Example: 3.0 gives 3 with the HPMPCD
            // cooldown.
            if (curSceneLimit[EnumSceneLimitType.UseHPMP] == -1)
            {
                PackageManager.HP_Permission.iLeftCount = -1;
                PackageManager.HP_Permission.fCD = curSceneLimit[EnumSceneLimitType.HPMPCD];
            }
            else if (curSceneLimit[EnumSceneLimitType.UseHPMP] > 0)
            {
                PackageManager.HP_Permission = new VIPPermission();
                PackageManager.HP_Permission.iLeftCount = (int)curSceneLimit[EnumSceneLimitType.UseHPMP];
                PackageManager.HP_Permission.fCD = curSceneLimit[EnumSceneLimitType.HPMPCD];
            }
        }
    }

}
