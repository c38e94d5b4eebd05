/*
 * Holds the local player's client-side state and handles the server messages for roles,
 * attributes, skills, currency purchases, renaming and account binding. Most state sits in static
 * fields, so every instance reads and writes the same player, role lists, skill array and preview
 * models. Almost every handler works in two modes. With isReq true it builds and sends a Message
 * with a numeric id. With isReq false it reads a short result code from the reply, then reads
 * fields in a fixed order, updates state and opens GUIs or tips. The usual flow is: InitRoleList
 * opens the select or create screen, then CreateRole or DeleteRole, then InitGame loads the chosen
 * role and requests its scene. Attribute replies then go through ReadPlayerAttrFromMsg, which
 * recomputes combat power, and Reset clears state between sessions.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using ComponentEngine;

/// <summary>
/// Mixes static session state with a few instance fields (allTipsByLevel, tiliLimitTimeEvent,
/// iSkillCanLevelUpCount); several handlers call back into Control.playerManager, so those instance
/// fields live on that instance.
/// </summary>
public class PlayerManager
{
    /// <summary>
    /// The single Player object every handler reads and writes; it is created once with the type,
    /// then RespondToCreateRole sets its id, InitGame fills profession, model and name from the
    /// role list, and InitPlayerAttribute and ReadPlayerAttrFromMsg fill its numeric values.
    /// </summary>
    public static Player player = new Player();
    /// <summary>
    /// Scene object of the local player; EnterAvatarStatus clones it, and ExitAvatarStatus and
    /// PlayerLevelUp use its transform, so it must be set before those calls.
    /// </summary>
    public static GameObject playerGameObject;
    public static PositionComponent playerPos;
    /// <summary>
    /// Clone of playerGameObject made by EnterAvatarStatus on first need and reused while it is
    /// non-null; ExitAvatarStatus destroys it.
    /// </summary>
    public static GameObject avatarGameObject;
    /// <summary>
    /// Unit core of the local player: Idle reads its current position, EnterAvatarStatus its move
    /// speed, ModifyRoleName updates its name display, and InitSkillData adds skills to it and does
    /// nothing while it is null.
    /// </summary>
    public static DomeUnitCore playerState;
    public static CombatPartComponent playerFightAttr;
    /// <summary>
    /// Time stamp from Utils.GetMatchTime taken when HandleCheckNetwrok sends its probe; the reply
    /// subtracts it to get lCurrNetwork.
    /// </summary>
    public static long lSendTime = 0;
    /// <summary>
    /// Last measured round trip, in the units of Utils.GetMatchTime; a new probe sent before the
    /// previous reply arrives overwrites lSendTime, so the result is measured from the latest send.
    /// </summary>
    public static long lCurrNetwork = 0;
    public static float CHECK_NETWORK_INTER = 6;

    public static BasicAttr basicAttr = new BasicAttr();

    public static float x;
    public static float z;

    public static bool isLoaded;
    /// <summary>
    /// Reset sets this back to true when a session is torn down.
    /// </summary>
    public static bool isInScene;

    public static string strLoginAccount;
    public static string strLoginPwd;
    public static List<string> userNameAndPwdList = new List<string>();

    /// <summary>
    /// Replaced by a new timer event on each successful stamina refresh reply, and that event is
    /// handed to Control.eventTimerManager.
    /// </summary>
    public TiLiRefreshLimitTimeEvent tiliLimitTimeEvent;

    /// <summary>
    /// Set true by a successful stamina refresh reply and false by Reset.
    /// </summary>
    public static bool isHaveRequestTiLi = false;

    public static string strBindingPhone;
    /// <summary>
    /// UnBindingAccount sets this to null when the server confirms the unbind.
    /// </summary>
    public static string strBindingEmail;
    /// <summary>
    /// Roles the account already owns; null when the role list reply holds none. CreateRole appends
    /// to it, DeleteRole removes from it, and InitGame and RoleExitGame look up the active role in
    /// it by id.
    /// </summary>
    public static List<Role> AlreadyCreateRoleList;
    /// <summary>
    /// One template per creatable profession with model names, preview position and direction; it
    /// is also used to fill model data of owned roles by profession and to restore default looks in
    /// HandleFashionDressSyn.
    /// </summary>
    public static List<Role> CanCreateRoleList;
    /// <summary>
    /// Role id of the last role used; set from the role list reply, by RespondToCreateRole on
    /// creation and by InitGame on entering the game.
    /// </summary>
    public static int lastLoginRole;
    public static int maxCreate;
    /// <summary>
    /// Loaded preview models keyed by profession name; ChangeModelToShow treats a missing key as
    /// "not yet loaded" and removes a key when it destroys the model.
    /// </summary>
    public static Dictionary<string, GameObject> allRoleGameObjDic;
    /// <summary>
    /// Spawn data for each creatable profession keyed by profession name, rebuilt by every
    /// successful role list reply; Dictionary.Add throws if two templates share a profession name.
    /// </summary>
    public static Dictionary<string, CreateRoleSyncState> allRoleBornSyncState;
    /// <summary>
    /// The preview model currently on screen, or null while ChangeModelToShow waits for an unloaded
    /// one.
    /// </summary>
    public static GameObject curShowRoleGameObj;
    /// <summary>
    /// Position given to a preview model when ChangeModelToShow shows an already loaded one.
    /// </summary>
    public static Vector3 vectPos;
    /// <summary>
    /// Euler angles given to the shown preview model, also reapplied when the same model stays on
    /// screen.
    /// </summary>
    public static Vector3 vectDir;
    /// <summary>
    /// Created only by the constructor that takes a Control; each such call replaces the shared pet
    /// and mount managers.
    /// </summary>
    public static PetManager petManager;
    public static MountManager mountManager;
    /// <summary>
    /// The control argument is not read; the constructor only creates the pet and mount managers.
    /// </summary>
    public PlayerManager(Control control)
    {
        petManager = new PetManager();
        mountManager = new MountManager();
    }
    public PlayerManager(){}
    /// <summary>
    /// Set true after a role is created successfully.
    /// </summary>
    public static bool isCreateNewRole = false;
    /// <summary>
    /// Loading tip texts by player level, filled by GetLoadingTips on its init call and cleared by
    /// Reset.
    /// </summary>
    private Dictionary<int, List<string>> allTipsByLevel;
    /// <summary>
    /// Highest level for which tips are stored; tip records with no upper bound, or a lower bound
    /// past this level, are capped here.
    /// </summary>
    private int iTipsMaxLevel = 120;
    /// <summary>
    /// How many levels above the current one GetLoadingTips prepares tips for at login.
    /// </summary>
    private int iTipsLevelSpace = 10;
    /// <summary>
    /// Snapshot of the player taken at the start of ReadPlayerAttrFromMsg, so
    /// CheckPlayerZhanLiChange can log each attribute's change against the previous values.
    /// </summary>
    public static Player clonePlayer_Test = new Player();
    /// <summary>
    /// Hands the goal to the scene core as a waypoint move; path finding and motion happen there.
    /// </summary>
    public void WaypontToGoal(Vector3 goal)
    {
		SceneManager.sceneCore.ReceiveMoveInput(goal, EMoveType.EWaypoint);
    }

    /// <summary>
    /// Stops the player by sending a walk move whose target is the position the unit already stands
    /// on; playerState must be set.
    /// </summary>
    public void Idle()
    {
        SceneManager.sceneCore.ReceiveMoveInput(playerState.Position.CurrPosition, EMoveType.EWalk);
    }

    /// <summary>
    /// Returns false only when there is no avatar yet and no player object to clone; otherwise the
    /// avatar becomes the local player in the scene core and the camera follows it.
    /// </summary>
    public bool EnterAvatarStatus()
    {
        if (avatarGameObject == null)
        {
            if (playerGameObject != null)
            {
                avatarGameObject = UnityEngine.Object.Instantiate(playerGameObject) as GameObject;
                AvatarState avatarState = avatarGameObject.AddComponent<AvatarState>();
                // The avatar gets the player's combat move speed scaled by 0.001, e.g. a speed of
                // 5000 becomes 5.
                avatarState.InitData(playerState.CombatPart.fMoveSpeed * 0.001f);
            }
            else
            {
                return false;
            }
        }

        // The scene core is told about the avatar before the camera switches, on every call, even
        // when the avatar already existed.
        DomeSceneCore.Instance.SetLocalPlayerAvatar(avatarGameObject);
        Control.sceneManager.SetCameraTarget(avatarGameObject.transform);

        return true;
    }

    /// <summary>
    /// Reverses EnterAvatarStatus: the avatar is destroyed if present, the scene core drops it, and
    /// the camera goes back to playerGameObject, which must not be null.
    /// </summary>
    public void ExitAvatarStatus()
    {
        if (avatarGameObject != null)
        {
            UnityEngine.Object.Destroy(avatarGameObject);
        }

        DomeSceneCore.Instance.SetLocalPlayerAvatar(null);
        Control.sceneManager.SetCameraTarget(playerGameObject.transform);
    }

    /// <summary>
    /// Starts walking to an NPC only when its id is the pending target. Example: targetNPCID 42, id
    /// 42 and npcState given clears the target to -1, stores the NPC and moves to it; a later call
    /// for 42 then fails the first check.
    /// </summary>
    public void CheckDoWaypoint(long id, NPCState npcState)
    {
        //判断是否为目标对象
        if (id != Control.npcManager.targetNPCID)
        {
            return;
        }
        // With id -1 the first check passes after a previous trigger, but this positive-id test
        // stops it; a null npcState leaves the pending target in place.
        if (Control.npcManager.targetNPCID > 0 && npcState != null)
        {
         
            Control.npcManager.targetNPCID = -1;
            Control.npcManager.targetNPC = npcState.npc;
            npcState.npc.checkFindroad = true;

            WaypontToGoal(npcState.transform.position);
        }
    }

    #region 角色
    /// <summary>
    /// Request sends message 600; the reply with code 0 reads, in this order, the last role id, the
    /// creation limit, the creatable templates, then the owned roles, and opens the select screen
    /// when roles exist, else the create screen.
    /// </summary>
    public void InitRoleList(bool isReq, Message reMsg = null)
    {
		if(isReq)
		{
            Message msg = new Message(600);
            msg.Send();
            // The status id passed here is the message id plus 10000, the same pattern every
            // handler in this class uses when it enables sending status.
            MessageHandler.EnableSendingStatus(10600);
			Debuger.Log(this + "：InitRoleList：【请求初始化创建和待创建角色列表】...");
		}
		else
		{
			if(reMsg != null)
			{
				string msg = null;
				// The result code is read first; the field reads after it only make sense for code
				// 0.
				short result = reMsg.GetShort(); 
				Debuger.Log(this + "：InitRoleList：result：" +result);
				switch(result)
				{
				case 0:             //未创建角色，或已创建角色
					lastLoginRole = reMsg.GetInt();
					maxCreate = reMsg.GetByte();
					
					// Fresh dictionaries on every successful reply, so data from an earlier list
					// is dropped before the templates below are added.
					allRoleBornSyncState = new Dictionary<string, CreateRoleSyncState>();
					allRoleGameObjDic = new Dictionary<string, GameObject>();
					//加载角色预设
					short canCreateLength = reMsg.GetShort();
					// With no templates the creatable list becomes null and an error is logged;
					// owned roles then get no model, position or description data in the loop
					// below.
					if(canCreateLength > 0)
					{
						CanCreateRoleList = new List<Role>();
						// Per template the reader takes profession int, sex byte, then nine
						// strings in the order below, then a position string and a direction
						// string; the server must send them in exactly this order.
						for(int i = 0; i < canCreateLength; i++)
						{
							Role role = new Role();
							role.iProfession = reMsg.GetInt();
							role.bSex = reMsg.GetByte();
							role.strProfessionName = reMsg.GetString();
							role.strDes = reMsg.GetString();
							role.strPhoto = reMsg.GetString();
							role.strBaseModel = reMsg.GetString();
							role.strHatModel = reMsg.GetString();
							role.strClothesModel = reMsg.GetString();
							role.strWeaponModel = reMsg.GetString();
							role.strAction = reMsg.GetString();
							role.strEffects = reMsg.GetString();
							// Hat, weapon and clothes model names go into the role's element
							// dictionary with an empty category string.
							CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strHatModel, string.Empty);
							CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strWeaponModel, string.Empty);
							CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strClothesModel, string.Empty);
							
							string posStr = reMsg.GetString();
							string[] posArr = posStr.Split(',');
							// Position arrives as "x,y,z"; only exactly three parts are parsed,
							// e.g. "1.5,0,-2" gives (1.5, 0, -2), while "1,2" leaves pos at its
							// default; float.Parse throws on a part that is not a number.
							if(posArr.Length == 3)
							{
								role.pos = new Vector3(float.Parse(posArr[0]), float.Parse(posArr[1]), float.Parse(posArr[2]));
							}
							string dirStr = reMsg.GetString();
							string[] dirArr = dirStr.Split(',');
							// Direction is parsed the same way as the position, with the same
							// three-part rule.
							if(dirArr.Length == 3)
							{
								role.dir = new Vector3(float.Parse(dirArr[0]), float.Parse(dirArr[1]), float.Parse(dirArr[2]));
							}
							// Preview scale is always 1 on each axis, whatever the server sends.
							role.scale = new Vector3(1.0f, 1.0f, 1.0f);
							CanCreateRoleList.Add(role);
							// The spawn state copies the template's model names, elements,
							// position, direction and scale for the actor manager.
							CreateRoleSyncState newSyncState = new CreateRoleSyncState();
							newSyncState.iRoleID = role.iRoleID;
							newSyncState.iProfession = role.iProfession;
							newSyncState.baseModelName = role.strBaseModel;
							newSyncState.elements = new Dictionary<string, CharacterElement>();
							CharacterDownloader.ModifyCharacterElement(ref newSyncState.elements, role.strHatModel, string.Empty);
							CharacterDownloader.ModifyCharacterElement(ref newSyncState.elements, role.strWeaponModel, string.Empty);
							CharacterDownloader.ModifyCharacterElement(ref newSyncState.elements, role.strClothesModel, string.Empty);
							
							newSyncState.strProfessionName = role.strProfessionName;
							newSyncState.position = role.pos;
							newSyncState.dir = role.dir;
							newSyncState.scale = role.scale;
							// Keyed by profession name, which ChangeModelToShow uses to look the
							// state up.
							allRoleBornSyncState.Add(role.strProfessionName, newSyncState);                  //角色属性同步数据传入同步字典
							
							role = null;
						}
					}
					else
					{
						CanCreateRoleList = null;
						Debuger.LogError(this + ":InitRoleList:待创建列表为空！已创建角色模型也将无法显示！！");
					}
					//已有角色列表
					short alreadyCreateLength = reMsg.GetShort();
					// Zero or fewer owned roles sets the list to null, which later selects the
					// create screen.
					if(alreadyCreateLength > 0)
					{
						AlreadyCreateRoleList = new List<Role>();
						for(int i = 0; i < alreadyCreateLength; i++)
						{
							Role role = new Role();
							// Each owned role reads id int, nickname string, level short and
							// profession int, then takes its looks from the template with the same
							// profession.
							role.iRoleID = reMsg.GetInt();
							role.strNickName = reMsg.GetString();
							role.iRoleLevel = reMsg.GetShort();
							role.iProfession = reMsg.GetInt();
							// Without templates, or with no matching profession, the model fields
							// of this role stay at their defaults.
							if(CanCreateRoleList != null)
							{
								foreach(Role preData in CanCreateRoleList)
								{
									if(preData.iProfession == role.iProfession)
									{
										role.strProfessionName = preData.strProfessionName;
										role.bSex = preData.bSex;
										role.strPhoto = preData.strPhoto;
										role.strBaseModel = preData.strBaseModel;
										role.strHatModel = preData.strHatModel;
										role.strClothesModel = preData.strClothesModel;
										role.strWeaponModel = preData.strWeaponModel;
										CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strHatModel, string.Empty);
										CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strWeaponModel, string.Empty);
										CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strClothesModel, string.Empty);
										
										role.pos = preData.pos;
										role.dir = preData.dir;
										role.scale = preData.scale;
										role.strDes = preData.strDes;
										break;
									}
								}
							}
                            // After the looks, the role's worn fashion follows as a count, then
                            // per item a position byte, id int, icon string, quality byte and
                            // model string.
                            int fashionDressLength = reMsg.GetShort();
                            Debuger.Log("【角色身着的时装】长度： " + fashionDressLength);
							
                            if (fashionDressLength > 0)
							{
                                role.fashoinDress = new FashionDress[fashionDressLength];
                                for (int idx = 0; idx < fashionDressLength; idx++)
								{
                                    FashionDress fDress = new FashionDress();
									fDress.iPosition = reMsg.GetByte();
                                    Debuger.Log("时装部位： " + fDress.iPosition);
                                    Dress dress = new Dress();
                                    dress.id = reMsg.GetInt();
                                    dress.icon = reMsg.GetString();
                                    dress.pinzhi = reMsg.GetByte();
                                    dress.modelname = reMsg.GetString();

								    Debuger.Log("角色身着的时装dress.modelname： " + dress.modelname);
                                    // Each worn fashion model is merged into the same element
                                    // dictionary that already holds the template's base hat,
                                    // weapon and clothes.
                                    CharacterDownloader.ModifyCharacterElement(ref role.elements, dress.modelname, string.Empty);
                                    
                                    fDress.dress = dress;
                                    role.fashoinDress[idx] = fDress;
							}
						}
                            AlreadyCreateRoleList.Add(role);

						role = null;
					}
				}
				else
				{
					AlreadyCreateRoleList = null;
				}
				// The screen that opens depends only on whether owned roles exist after parsing.
				if(AlreadyCreateRoleList != null && AlreadyCreateRoleList.Count > 0)
				{
					SelectRoleGUI selectRoleGUI = new SelectRoleGUI(null);
					Control.guiManager.OpenGUI(selectRoleGUI);
				}
				else
				{
					CreateRoleGUI createRoleGUI = new CreateRoleGUI(null);
					Control.guiManager.OpenGUI(createRoleGUI);
				}
				break;
				// For codes -1 and -2 the player is sent back to server selection and a tip is
				// shown.
				case -1:
					msg = "获取角色列表，失败！（错误码：-1）";
					Control.actorManager.BackToSelectServer();
					break;
				case -2:
					msg = "获取角色列表，服务器错误！（错误码：-2）";
					Control.actorManager.BackToSelectServer();
					break;
				}
				// Only codes with a message get a tip; code 0 and any unlisted code open none.
				if(msg != null)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, msg, CommonText.textColors[7], false));
				}
			}
		}
    }

    /// <summary>
    /// 切换显示1个已加载角色模型，显示1个未加载角色模型
    /// </summary>
    public void ChangeModelToShow(string unShowPrefeb, string beShowPrefeb, Dictionary<string, CharacterElement> elements)
    {
        //正在显示的模型，被删除了角色，需要关掉模型的显示
        Debuger.Log("【unShowPrefeb】:" + unShowPrefeb + ",【beShowPrefeb】:" + beShowPrefeb);
        // Both screens are looked up because the method serves both role selection and creation;
        // when both are open, only the select screen's UI is toggled.
        SelectRoleGUI selectR = (SelectRoleGUI)Control.guiManager.FindGUI((int)GuiID.SelectRoleGUI);
        CreateRoleGUI createR = (CreateRoleGUI)Control.guiManager.FindGUI((int)GuiID.CreateRoleGUI);
        Debuger.Log("【selectR】 = " + selectR + ", 【createR】 = " + createR);
        // When a model is to be shown, the UI is disabled first and enabled again only on the
        // loaded path below; on the unloaded path it is not enabled again here.
        if (beShowPrefeb != null)
        {
            if (selectR != null)
            {
                selectR.SetUIEnable(false);
            }
            else if (createR != null)
            {
                createR.SetUIEnable(false);
            }
            //被显示的【预设】集合不包含目标预设，说明目标预设没有加载到
            if (!allRoleGameObjDic.ContainsKey(beShowPrefeb))
            {
                Debuger.Log("======未加载模型=========");
                curShowRoleGameObj = null;
                //创建角色GameActor用的SourceData为该引用对象
                if (allRoleBornSyncState[beShowPrefeb] != null)
                {
                    allRoleBornSyncState[beShowPrefeb].isload = true;
                }
                if (elements != null)
                    CharacterDownloader.CopyCharacterElement(ref allRoleBornSyncState[beShowPrefeb].extraElements, elements);
                Control.actorManager.SetCreateRoleSyncState(allRoleBornSyncState[beShowPrefeb]);
            }
            else //已经加载
            {
                Debuger.Log("======已经加载模型=========");
                if (elements != null)
                {
                    // Each given element's material name is stored in the spawn state under its
                    // own category key.
                    foreach (KeyValuePair<string, CharacterElement> element in elements)
                    {
                        CharacterDownloader.ModifyCharacterElement(ref allRoleBornSyncState[beShowPrefeb].extraElements, element.Value.strMaterialName, element.Key);
                    }
                    // When the caller's set has no "xy" or "cb" entry, those categories are set to
                    // an empty model, so anything left there from before is replaced.
                    if (!elements.ContainsKey("xy"))
                    {
                        CharacterDownloader.ModifyCharacterElement(ref allRoleBornSyncState[beShowPrefeb].extraElements, string.Empty, "xy");
                    }
                    if (!elements.ContainsKey("cb"))
                    {
                        CharacterDownloader.ModifyCharacterElement(ref allRoleBornSyncState[beShowPrefeb].extraElements, string.Empty, "cb");
                    }
                }
                //changevalue -1 是个特殊的修改类型
                if (elements != null)
                    CharacterDownloader.ChangeCharacterElement(new int[] { -1 }, new GameObject[] { allRoleGameObjDic[beShowPrefeb] }, allRoleBornSyncState[beShowPrefeb].extraElements, "all");

                //需要显示的与需要关闭的是相同模型
                if (unShowPrefeb == beShowPrefeb)
                {
                    // Returns before the hide step at the end, so a model that is both hidden and
                    // shown is only turned, not destroyed.
                    allRoleGameObjDic[unShowPrefeb].transform.rotation = Quaternion.Euler(vectDir);
                    Debuger.Log("不用更换显示模型======================");
                    if (selectR != null)
                    {
                        selectR.SetUIEnable(true);
                    }
                    else if (createR != null)
                    {
                        createR.SetUIEnable(true);
                    }
                    return;
                }

                // A loaded model is moved to the preview spot, turned, activated, and its
                // "SelectHalo" child hidden when one exists.
                allRoleGameObjDic[beShowPrefeb].transform.position = vectPos;
                allRoleGameObjDic[beShowPrefeb].transform.rotation = Quaternion.Euler(vectDir);
				allRoleGameObjDic[beShowPrefeb].SetActive(true);
                Transform halo = allRoleGameObjDic[beShowPrefeb].transform.FindChild("SelectHalo");
                if (halo)
                    halo.gameObject.SetActive(false); 
                // The shown model becomes the current preview before the UI is enabled again.
                curShowRoleGameObj = allRoleGameObjDic[beShowPrefeb];
                if (selectR != null)
                {
                    selectR.SetUIEnable(true);
                }
                else if (createR != null)
                {
                    createR.SetUIEnable(true);
                }
            }
        }
        // The hidden model is destroyed and its key removed, so showing that profession again
        // takes the not-loaded path.
        if (unShowPrefeb != null)
        {
            if (allRoleGameObjDic.ContainsKey(unShowPrefeb))
            {
                GameObject.Destroy(allRoleGameObjDic[unShowPrefeb]);
                allRoleGameObjDic.Remove(unShowPrefeb);
            }
        }
        // When beShowPrefeb is null only the hide step runs.
        Debuger.Log(this + ":ChangeModelToShow:关闭:【" + unShowPrefeb + "】的显示，打开【" + beShowPrefeb + "】的显示...");
    }

    /// <summary>
    /// Request sends message 601 with nickname and profession and stores the profession on the
    /// player before any reply; the reply's code 0 builds the role and moves straight into
    /// InitGame.
    /// </summary>
    public void CreateRole(bool isReq, string roleName, int iProfession, Message reMsg = null)
    {
		if(isReq)
		{
            Message msg = new Message(601);
            msg.PutString(roleName);
            msg.PutInt(iProfession);
            msg.Send();
            MessageHandler.EnableSendingStatus(10601);
			Debuger.Log(this + "：CreateRole：【请求创建角色】：昵称：" + roleName + ",职业ID：" + iProfession);
			
			// The profession is kept on the player at request time, before the server confirms the
			// new role.
			player.iProfessionID = iProfession;
		}
		else
		{
			if(reMsg != null)
			{
				string msg = null;
				short result = reMsg.GetShort();
				switch(result)
				{
				case 0:             //成功
					// C# evaluates arguments left to right, so the reply must hold the name, then
					// the profession, then the role id.
					Role role = RespondToCreateRole(reMsg.GetString(), reMsg.GetInt(), reMsg.GetInt());
					// The first role of an account starts a new list, because the list is null
					// when the account had none.
					if(AlreadyCreateRoleList == null)
					{
						AlreadyCreateRoleList = new List<Role>();
					}
					AlreadyCreateRoleList.Add(role);
					//创建并打开已有角色界面，选中该角色
					Control.guiManager.CloseGUI();
					SelectRoleGUI selectRoleGUI = new SelectRoleGUI(null);
					selectRoleGUI.SetCurSelectRole(false, role.iRoleID);
					Control.guiManager.OpenGUI(selectRoleGUI);
					isCreateNewRole = true;
                    // The game init request follows right away with the new role id that
                    // RespondToCreateRole stored in player.id.
                    Control.playerManager.InitGame(true, null);
					// Stores under the new role's id the value parsed from the nine-digit binary
					// string, which is 511, nine set bits.
					Config.SetGuideValue(player.id.ToString(), Convert.ToInt32("111111111", 2));

                    DeviceInterface.EventCount("register", string.Empty);
					break;
				// Error codes only pick a tip: -2 means the account's role limit is reached, -4
				// the nickname is taken, -5 the nickname is invalid.
				case -1:
					msg = "创建角色，服务器错误！（错误码：-1）";
					break;
				case -2:
					msg = "账号已创建角色数已到最大值！";
					break;
				case -3:
					msg = "创建角色失败！（错误码：-3）";
					break;
				case -4:
					msg = "昵称已存在，请重新命名！";
					break;
				case -5:
					msg = "昵称不合法！";
					break;
				}
				if(msg != null)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, msg, CommonText.textColors[7], false));
				}
			}
		}
    }
    /// <summary>
    /// Builds a level-1 role from the reply and the profession's template, sets lastLoginRole and
    /// player.id to the new id, and returns it; CanCreateRoleList must not be null, since foreach
    /// over null throws.
    /// </summary>
    private Role RespondToCreateRole(string strName, int iProfession, int iRoleID)
    {
        Role role = new Role();
        role.strNickName = strName;
        role.iProfession = iProfession;
        role.iRoleID = iRoleID;
        role.iRoleLevel = 1;
        foreach(Role preData in CanCreateRoleList)
        {
            if(preData.iProfession == role.iProfession)
            {
                role.strProfessionName = preData.strProfessionName;
                role.bSex = preData.bSex;
                role.strPhoto = preData.strPhoto;
                role.strBaseModel = preData.strBaseModel;
                role.strClothesModel = preData.strClothesModel;
                role.strWeaponModel = preData.strWeaponModel;
                role.strHatModel = preData.strHatModel;
                // The photo is loaded at 60 by 60 and a gray copy is made from it.
                role.texPhoto = Resource.GetIcon(preData.strPhoto, 60, 60, false, false);
                role.texPhotoGray = Utils.Color2Gray(role.texPhoto);
                role.strDes = preData.strDes;
                break;
            }
        }
        lastLoginRole = role.iRoleID;
        player.id = role.iRoleID;
        return role;
    }

    /// <summary>
    /// Request sends message 602 with the role id; the reply's code 0 removes the role, picks which
    /// preview to show next and swaps the models through ChangeModelToShow.
    /// </summary>
    public void DeleteRole(bool isReq, int roleID, Message reMsg)
    {
		if(isReq)
		{
            Message msg = new Message(602);
            msg.PutInt(roleID);
            msg.Send();
            MessageHandler.EnableSendingStatus(10602);
			Debuger.Log(this + "：DeleteRole：【请求删除角色】：角色ID：" + roleID);
		}
		else
		{
			if(reMsg != null)
			{
				string msg = null;
				short result = reMsg.GetShort();
				switch(result)
				{
				case 0:             //删除成功
					// The id of the deleted role comes from the reply, not from the request
					// argument.
					int idToDelete = reMsg.GetInt();           //删除角色的ID
					string strDeletedProfession = null;
					string strShownProfession = null;
					// The list is walked to find the deleted role's profession for the model swap;
					// AlreadyCreateRoleList must not be null here.
					foreach(Role preData in AlreadyCreateRoleList)
					{
						if(preData.iRoleID == idToDelete)
						{
							strDeletedProfession = preData.strProfessionName;
							// Breaking right after Remove keeps the enumerator from moving on over
							// a changed list, which would throw.
							AlreadyCreateRoleList.Remove(preData);
							break;
						}
					}
					// The elements default to the first template's and are replaced by the first
					// remaining role's when one is left.
					Dictionary<string, CharacterElement> extraElements = null;
					if(CanCreateRoleList != null && CanCreateRoleList.Count > 0)
					{
						extraElements = CanCreateRoleList[0].elements;
					}
					// Example: roles A (warrior) and B (mage); deleting A shows mage with B's
					// elements, so ChangeModelToShow("warrior", "mage", B's elements) runs.
					if(AlreadyCreateRoleList.Count > 0)
					{
						strShownProfession = AlreadyCreateRoleList[0].strProfessionName;
						extraElements = AlreadyCreateRoleList[0].elements;
					}
					// An open select screen has its selection reset with the arguments true and 0.
					if(Control.guiManager.FindGUI((int)GuiID.SelectRoleGUI) != null)
					{
						((SelectRoleGUI)Control.guiManager.FindGUI((int)GuiID.SelectRoleGUI)).SetCurSelectRole(true, 0);
					}
					// Deleting the last role shows the first template's profession, closes all
					// GUIs and opens the create screen with the deleted profession name.
					if(AlreadyCreateRoleList == null || AlreadyCreateRoleList.Count == 0)
					{
						if(CanCreateRoleList != null && CanCreateRoleList.Count > 0)
						{
							strShownProfession = CanCreateRoleList[0].strProfessionName;
						}
						Control.guiManager.CloseAllGUI();
						CreateRoleGUI createRoleGUI = new CreateRoleGUI(strDeletedProfession);
						Control.guiManager.OpenGUI(createRoleGUI);
					}
					// The deleted profession's model is destroyed and the next one shown after the
					// GUI changes above.
					ChangeModelToShow(strDeletedProfession, strShownProfession, extraElements);
					Debuger.Log(this + ":DeleteRole:删除角色（id=" + idToDelete);
					
					// The guide value removed is the one stored under the current player.id.
					Config.DeleteGuideValue(player.id.ToString());
					break;
				case -1:
					msg = "删除角色，失败！（错误码：-1）";
					break;
				case -2:
					msg = "删除角色，服务器错误！（错误码：-2）";
					break;
				case -3:
					msg = "删除角色，角色不存在！";
					break;
				}
				if(msg != null)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, msg, CommonText.textColors[7], false));
				}
			}
		}
    }

    /// <summary>
    /// Request sends message 603 with the sex byte; code 0 passes the returned name to
    /// RespondToRandomNickname.
    /// </summary>
    public void RandomNickname(bool isReq, byte bSex, Message reMsg = null)
    {
		if(isReq)
		{
            Message msg = new Message(603);
            msg.PutByte(bSex);
            msg.Send();
            MessageHandler.EnableSendingStatus(10603);
			Debuger.Log(this + ":RandomNickname:性别【" + bSex + "】请求随机获得昵称...");
		}
		else
		{
			if(reMsg != null)
			{
				string msg = null;
				short result = reMsg.GetShort();
				switch(result)
				{
				case 0:
					string name = reMsg.GetString();
					RespondToRandomNickname(name);
					break;
				case -1:
					msg = "随机获取昵称，操作失败！（错误码：-1）";
					break;
				case -2:
					msg = "随机获取昵称，服务器错误！（错误码：-2）";
					break;
				}
				if(msg != null)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, msg, CommonText.textColors[7], false));
				}
			}
		}
    }
    /// <summary>
    /// Writes the name into each open screen that has a nickname field, the create screen and the
    /// rename screen, both when both are open.
    /// </summary>
    private void RespondToRandomNickname(string name)
    {
        if((CreateRoleGUI)Control.guiManager.FindGUI((int)GuiID.CreateRoleGUI) != null)
        {
            ((CreateRoleGUI)Control.guiManager.FindGUI((int)GuiID.CreateRoleGUI)).SetNickName(name);
        }
        if((ChangeRoleNameGUI)Control.guiManager.FindGUI((int)GuiID.ChangeRoleNameGUI) != null)
        {
            ((ChangeRoleNameGUI)Control.guiManager.FindGUI((int)GuiID.ChangeRoleNameGUI)).SetNickName(name);
        }
    }
    #endregion

    #region 角色基础数据

    //初始化游戏
    public void InitGame(bool isReq, Message reMsg = null)
    {
        // Request sends message 604 with player.id. Code 0 reads the scene id, the role id, camp
        // and remaining days, then the bulk data through ReadInitGameData, and then loads tips,
        // NPC talks, transfer data and guides and requests the scene. Nonzero codes only pick a
        // tip.
        if (isReq)
        {
            Message msg = new Message(604);
            msg.PutInt((int)player.id);
            msg.Send(); msg = null;
            MessageHandler.EnableSendingStatus(10604);
        }
        else
        {
            if (reMsg != null)
            {
                string msg = null;
                short result = reMsg.GetShort();
                Debuger.Log("游戏初始化：result：" + result);
                switch (result)
                {
                    case 0:
                        // The fight GUI data is loaded first, before any reply field is read.
                        Control.fightGUI.LoadDataAndInit();

                        // The scene id arrives as a long and is narrowed to int.
                        SceneManager.serverSceneID = (int)reMsg.GetLong();

                        player.id = reMsg.GetInt();
						lastLoginRole = (int)player.id;
                        // The message handler is told the role id right after it is read.
                        Control.messageHandler.SetRoleID(player.id);
                        // Profession, sex, models, name and photo come from the owned role with
                        // the same id; without a match they keep their previous values, and a null
                        // list throws.
                        foreach (Role role in AlreadyCreateRoleList)
                        {
                            if (role.iRoleID == player.id)
                            {
                                player.iProfessionID = role.iProfession;
                                player.strProfessionName = role.strProfessionName;
                                player.bSex = role.bSex;
                                player.strBaseModel = role.strBaseModel;
                                // The player's element dictionary is rebuilt from clothes, weapon
                                // and hat in that order.
                                player.element = new Dictionary<string, CharacterElement>();
                                CharacterDownloader.ModifyCharacterElement(ref player.element, role.strClothesModel, string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref player.element, role.strWeaponModel, string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref player.element, role.strHatModel, string.Empty);
                                player.strName = role.strNickName;
                                player.strIcon = role.strPhoto;
                                player.texPhoto = Resource.GetIcon(role.strPhoto, 1, 1, false, false);
                                break;
                            }
                        }
                        player.bCamp = reMsg.GetByte();
                        player.iTiShenLeftDay = reMsg.GetShort();
                        // The attributes, equipment and fashion blocks follow camp and remaining
                        // days in the message, so their order of reading cannot change.
                        ReadInitGameData(reMsg);
                        // Tips are built here for the level just read, with the init flag that
                        // reads the tip file.
                        GetLoadingTips(true, player.iLevel);
                        // The HUD buttons open to this level, and the systems open now are the
                        // baseline a level-up compares against.
                        Control.fightGUI.UpdateButtons();
                        Control.fightGUI.CheckSystemOpen(0);
                        Control.npcManager.LoadNPCTalksFromDat();
                        TransmitManager.LoadAllTransmitDatas();
                        TransmitManager.LoadMonsterTrackData();
                        // The scene request uses the scene id read at the start of the reply.
                        Control.sceneManager.ReqSceneData(SceneManager.serverSceneID);
                        // The SDK layer is given role id, name, level and the current server's id
                        // and name.
                        DeviceInterface.TransData(player.id.ToString(), player.strName, player.iLevel.ToString(), MessageHandler.serverList.GetCurLoginSever().id.ToString(),
                            MessageHandler.serverList.GetCurLoginSever().name, string.Empty);
                        DeviceInterface.FBPlugins(Control.messageEvents.serverID, lastLoginRole.ToString(), string.Empty);
                        Control.myGuideManager.LoadGuideDataFromDat();
                        NoviceGuideManager.InitGuidPropsData();
                        break;
                    // Codes 1 and 2 only show a version tip; no player data is read for them.
                    case 1:
                        msg = "版本兼容！";
                        break;
                    case 2:
                        msg = "版本过期！";
                        break;
                    case -1:
                        msg = "初始化同步数据错误！（错误码：-1）";
                        break;
                    case -2:
                        msg = "服务器暂不可用！（错误码：-2）";
                        break;
                    case -3:
                        // Only code -3 carries an extra int: -1 means a permanent ban, any other
                        // value is a remaining time formatted for the tip.
                        int time = reMsg.GetInt();
                        if (time == -1)
                        {
                            msg = "该角色已被永久封停！";
                        }
                        else
                        {
                            msg = string.Format("该角色已被封停，解封时间剩余：{0}！", Utils.TimeFormateToSMHch(time));
                        }
                        break;
                    case -4:
                        msg = "请重试！";
                        break;
                }
                if (msg != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, msg, CommonText.textColors[7], false));
                }
            }
        }
    }

    /// <summary>
    /// The three readers consume consecutive parts of one message: attributes, then worn equipment,
    /// then worn fashion.
    /// </summary>
    private void ReadInitGameData(Message msg)
    {
        InitPlayerAttribute(msg);
        Control.equipmentManager.InitDressEquipment(msg);
        Control.fashionManager.InitFashionDress(msg);
    }

    /// <summary>
    /// Reads the currency and reputation values, then the combat attributes. The stored combat
    /// power is set to 0 first, so the check inside ReadPlayerAttrFromMsg shows no change popup at
    /// login. Afterwards that stored value is set to the freshly computed total.
    /// </summary>
    private void InitPlayerAttribute(Message msg)
    {
		player.iDiamond = msg.GetInt();				//钻石
		player.iJinBi = msg.GetInt();						//金币
		player.iYinBi = msg.GetInt();						//银币
		player.iLingQi = msg.GetInt();						//灵气
		player.iJingJiJF = msg.GetInt();					//竞技积分
		player.iMaxJingJiJF_Week = msg.GetInt();			//周积分上限
		player.iGongHuiGX = msg.GetInt();						//公会贡献
		player.iRongYu = msg.GetInt();						//荣誉
        player.iShengWang = msg.GetInt();					//声望
        player.iShengWangLevel = msg.GetShort();			//声望等级
        player.strShengWangName = msg.GetString();			//声望等级名称 
		player.iTiLi = msg.GetInt();						//体力
		player.iBaseTiLi = msg.GetInt();					//体力基础上限
		player.iMaxTiLi = msg.GetInt();					//体力上限
		Debuger.Log(string.Format("角色经济数值：钻石{0}，金币{1}，银币{2}，灵气{3}，竞技积分{4}，周积分上限{5}，体力{6}，体力基础上限{7}，体力上限{8},声望{9},声望等级{10},名称：{11}，公会贡献:{12}",
		                          player.iDiamond, player.iJinBi, player.iYinBi, player.iLingQi, player.iJingJiJF, player.iMaxJingJiJF,
		                          player.iTiLi, player.iBaseTiLi, player.iMaxTiLi,player.iShengWang, player.iShengWangLevel, player.strShengWangName, player.iGongHuiGX));

		// Example: if the login attributes score 12000, the stored value is 0 during the read, so
		// no popup, then 12000, and a later update scoring 12500 passes the stored-value test in
		// CheckPlayerZhanLiChange.
		player.iPlayerStoreZhanLi = 0;
		ReadPlayerAttrFromMsg(msg);
		// After this line the baseline equals the total just computed by CheckPlayerZhanLiChange.
		player.iPlayerStoreZhanLi = player.iPlayerTotalZhanLi;
    }

    /// <summary>
    /// Used at login, on attribute updates and on level-up. It reads level and exp fields, then a
    /// counted list of attribute pairs, and recomputes combat power. With isLevelUp true it also
    /// refills HP and energy to their maximums.
    /// </summary>
    public void ReadPlayerAttrFromMsg(Message msg,bool isLevelUp = false)
    {
        // The snapshot is taken before any field is overwritten, so the change log compares new
        // values with the old ones.
        clonePlayer_Test = player.CloneSelf();
        player.iLevel = msg.GetShort();					//角色等级
        player.iCurExp = msg.GetInt();						//当前等级经验
        player.iUpdateExp = msg.GetInt();					//当前等级升级经验
        player.iJingJiDuanWei = msg.GetShort();			//角色竞技段位
        player.iCurJingJiExp = msg.GetInt();				//当前段位的经验
        player.iUpdateJingJiExp = msg.GetInt();			//当前段位升级需要的积分
        // Example: a count of 2 followed by (t1, v1) and (t2, v2) reads two byte-and-int pairs,
        // each applied with SetPlayerAttribute; a count of 0 changes no combat attributes.
        short fightAttrLength = msg.GetShort();
        Debuger.LogError("******************len = " + fightAttrLength);
        for (int i = 0; i < fightAttrLength; i++)
        {
            byte type = msg.GetByte();

            int value = msg.GetInt();
            player.SetPlayerAttribute((EnumManager.EnumAttrType)type, value);

        }
        if (isLevelUp)
        {
            // The refill runs after the new maximums are applied, so it uses the post-level-up
            // values.
            player.iCurrHp = player.iMaxHp;
            player.iCurEnergy = player.iMaxEnergy;
        }
        CheckPlayerZhanLiChange();
	}

    /// <summary>
    /// Always recomputes the total from the Player overload; the GUI check and the per-attribute
    /// change log run only while the stored combat power is above 0, which InitPlayerAttribute and
    /// Reset set to 0.
    /// </summary>
    public void CheckPlayerZhanLiChange()
    {
        player.iPlayerTotalZhanLi = CalculatePlayerZhanLi(player);
        if(player.iPlayerStoreZhanLi > 0)
        {
            ForceChangeGUI.Instance.CheckPlayerZhanLiChange();

            Debuger.LogError("***************角色属性变动***************");
            // Each log line gives new value minus snapshot value for one attribute, in the same
            // order as the score sum.
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iCurrHp, player.iCurrHp - clonePlayer_Test.iCurrHp));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iCurEnergy, player.iCurEnergy - clonePlayer_Test.iCurEnergy));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iMaxEnergy, player.iMaxEnergy - clonePlayer_Test.iMaxEnergy));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iMaxHp, player.iMaxHp - clonePlayer_Test.iMaxHp));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iAttack, player.iAttack - clonePlayer_Test.iAttack));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iDefense, player.iDefense - clonePlayer_Test.iDefense));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iPoFang, player.iPoFang - clonePlayer_Test.iPoFang));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iCrit, player.iCrit - clonePlayer_Test.iCrit));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iTenacity, player.iTenacity - clonePlayer_Test.iTenacity));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iHit, player.iHit - clonePlayer_Test.iHit));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iDodge, player.iDodge - clonePlayer_Test.iDodge));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fMoveSpeed, player.fMoveSpeed - clonePlayer_Test.fMoveSpeed));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iRecoveryHp, player.iRecoveryHp - clonePlayer_Test.iRecoveryHp));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iRecEnergy, player.iRecEnergy - clonePlayer_Test.iRecEnergy));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fAttackRecHp, player.fAttackRecHp - clonePlayer_Test.fAttackRecHp));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iAttackRecEnergy, player.iAttackRecEnergy - clonePlayer_Test.iAttackRecEnergy));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fCritHurtRate, player.fCritHurtRate - clonePlayer_Test.fCritHurtRate));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fHarmAddRate, player.fHarmAddRate - clonePlayer_Test.fHarmAddRate));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fHarmRedRate, player.fHarmRedRate - clonePlayer_Test.fHarmRedRate));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fReduceSkillCold, player.fReduceSkillCold - clonePlayer_Test.fReduceSkillCold));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fAttackInterval, player.fAttackInterval - clonePlayer_Test.fAttackInterval));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fAttackRange, player.fAttackRange - clonePlayer_Test.fAttackRange));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iDefenseNeed, player.iDefenseNeed - clonePlayer_Test.iDefenseNeed));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iCritNeed, player.iCritNeed - clonePlayer_Test.iCritNeed));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.iDodgeNeed, player.iDodgeNeed - clonePlayer_Test.iDodgeNeed));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fBaseSpeed, player.fBaseSpeed - clonePlayer_Test.fBaseSpeed));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fBaseAttackInterval, player.fBaseAttackInterval - clonePlayer_Test.fBaseAttackInterval));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fBaseAttackRange, player.fBaseAttackRange - clonePlayer_Test.fBaseAttackRange));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fSpeedAdd, player.fSpeedAdd - clonePlayer_Test.fSpeedAdd));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fSpeedReduce, player.fSpeedReduce - clonePlayer_Test.fSpeedReduce));
            Debuger.LogError(EnumManager.GetAttrString(EnumManager.EnumAttrType.fZhanLiCanShu, player.fZhanLiCanShu - clonePlayer_Test.fZhanLiCanShu));
            Debuger.LogError("*********>0表示增加，=0表示不变，<0表示减少*********");
        }
    }

    /// <summary>
    /// Adds one score per attribute over the 31 attribute types below, using equipment score
    /// factors loaded on first use; a null player scores 0. Example: if only attack scores 100 and
    /// defense 50, the result is 150.
    /// </summary>
    public int CalculatePlayerZhanLi(Player player)
    {
        if (player == null) return 0;
        // The factor table is loaded only when it is null or empty, so the first call may trigger
        // InitEquipScoreFactor.
        if (EquipmentManager.dicEquipScoreFactor == null || EquipmentManager.dicEquipScoreFactor.Count <= 0)
        {
            Control.equipmentManager.InitEquipScoreFactor();
        }
        int totalZhanLi = 0;
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iCurrHp, player.iCurrHp);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iCurEnergy, player.iCurEnergy);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iMaxEnergy, player.iMaxEnergy);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iMaxHp, player.iMaxHp);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iAttack, player.iAttack);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iDefense, player.iDefense);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iPoFang, player.iPoFang);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iCrit, player.iCrit);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iTenacity, player.iTenacity);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iHit, player.iHit);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iDodge, player.iDodge);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fMoveSpeed, player.fMoveSpeed);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iRecoveryHp, player.iRecoveryHp);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iRecEnergy, player.iRecEnergy);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fAttackRecHp, player.fAttackRecHp);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iAttackRecEnergy, player.iAttackRecEnergy);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fCritHurtRate, player.fCritHurtRate);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fHarmAddRate, player.fHarmAddRate);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fHarmRedRate, player.fHarmRedRate);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fReduceSkillCold, player.fReduceSkillCold);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fAttackInterval, player.fAttackInterval);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fAttackRange, player.fAttackRange);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iDefenseNeed, player.iDefenseNeed);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iCritNeed, player.iCritNeed);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iDodgeNeed, player.iDodgeNeed);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fBaseSpeed, player.fBaseSpeed);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fBaseAttackInterval, player.fBaseAttackInterval);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fBaseAttackRange, player.fBaseAttackRange);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fSpeedAdd, player.fSpeedAdd);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fSpeedReduce, player.fSpeedReduce);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fZhanLiCanShu, player.fZhanLiCanShu);
        return totalZhanLi;
    }

    /// <summary>
    /// 通过DomeUnit计算战力值
    /// </summary>
    public int CalculatePlayerZhanLi(DomeUnitCore player)
    {
        // Scores a unit's combat part the same way over 27 attribute types; attack range, base
        // attack range and the two speed modifiers are not scored here. Float values are cast to
        // int, which truncates, e.g. 1.9 becomes 1.
        if (player == null) return 0;
        if (EquipmentManager.dicEquipScoreFactor == null || EquipmentManager.dicEquipScoreFactor.Count <= 0)
        {
            Control.equipmentManager.InitEquipScoreFactor();
        }
        int totalZhanLi = 0;
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iCurrHp, player.CombatPart.iCurrHp);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iCurEnergy, player.CombatPart.iCurrEnergy);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iMaxEnergy, player.CombatPart.iMaxEnergy);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iMaxHp, player.CombatPart.iMaxHp);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iAttack, player.CombatPart.iAttack);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iDefense, player.CombatPart.iDefense);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iPoFang, player.CombatPart.iPoFang);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iCrit, player.CombatPart.iCrit);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iTenacity, player.CombatPart.iTenacity);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iHit, player.CombatPart.iHit);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iDodge, player.CombatPart.iDodge);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fMoveSpeed, (int)player.CombatPart.fMoveSpeed);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iRecoveryHp, player.CombatPart.iRecoveryHp);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iRecEnergy, player.CombatPart.iRecoveryEnergy);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fAttackRecHp, (int)player.CombatPart.fAttackRecHp);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iAttackRecEnergy, player.CombatPart.iAttackRecEnergy);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fCritHurtRate, (int)player.CombatPart.fCritHurtRate);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fHarmAddRate, (int)player.CombatPart.fHarmAddRate);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fHarmRedRate, (int)player.CombatPart.fHarmRedRate);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fReduceSkillCold, (int)player.CombatPart.fReduceSkillCold);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fAttackInterval, (int)player.CombatPart.fAttackInterval);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iDefenseNeed, player.CombatPart.iDefenseNeed);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iCritNeed, player.CombatPart.iCritNeed);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.iDodgeNeed, player.CombatPart.iDodgeNeed);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fBaseSpeed, (int)player.CombatPart.fBaseMoveSpeed);
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fBaseAttackInterval, (int)player.CombatPart.fBaseAttackInterval);
        // The slot for fZhanLiCanShu takes the combat part's iZhanliBuchang value.
        totalZhanLi += Control.equipmentManager.CalCulateAttrScore((int)EnumManager.EnumAttrType.fZhanLiCanShu, player.CombatPart.iZhanliBuchang);
        return totalZhanLi;
    }

    /// <summary>
    /// Request sends message 1000 with no payload and no sending status; code 0 rereads the
    /// attributes without the level-up refill.
    /// </summary>
    public void UpdatePlayerAttribute(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(1000);
            msg.Send();
        }
        else
        {
            if (reMsg != null)
            {
                string msg = null;
                short result = reMsg.GetShort();
                Debuger.Log("收到玩家属性更新=====：" + result);
                switch (result)
                {
                    case 0:             
                        ReadPlayerAttrFromMsg(reMsg);
                        break;
                    case -1:
                        msg = "获取玩家属性数据，失败！（错误码：-1）";
                        break;
                    case -2:
                        msg = "获取玩家属性数据，服务器错误！（错误码：-2）";
                        break;
                }
                if (msg != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, msg, CommonText.textColors[7], false));
                }
            }
        }
    }
    /// <summary>
    /// Request sends message 1001 with the type as a byte; code 0 applies each (type byte, amount
    /// int) pair through ModifyEconomicValue, and failures are only logged, with no tip.
    /// </summary>
    public void UpdatePlayerEconomicValue(bool isReq, int type, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(1001);
            msg.PutByte((byte)type);
            msg.Send(); msg = null;
        }
        else
        {
            if (reMsg != null)
            {
                short result = reMsg.GetShort();
                Debuger.Log("更新角色经济数值：result：" + result);
                switch (result)
                {
                    case 0:
                        short arrayLength = reMsg.GetShort();
                        if (arrayLength > 0)
                        {
                            for (int i = 0; i < arrayLength; i++)
                            {
                                int moneyType = reMsg.GetByte();
                                int amount = reMsg.GetInt();
                                player.ModifyEconomicValue((EnumManager.EnumEconomicValue)moneyType, amount);
                            }
                        }
                        break;
                    case -1:
                        Debuger.Log("更新角色经济数值：失败！（错误码：-1）");
                        break;
                    case -2:
                        Debuger.Log("更新角色经济数值：服务器错误！（错误码：-2）");
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Handles level-up messages: a guid that is not the local player returns at once, before any
    /// tip. Otherwise it reads the old level and the new attributes with the refill, then refreshes
    /// systems that depend on level.
    /// </summary>
    public void PlayerLevelUp(Message msg)
    {
        if (msg != null)
        {
            string tips = null;
            short result = msg.GetShort();
            Debuger.Log("角色升级：result：" + result);
            switch (result)
            {
                case 0:
                    int guid= msg.GetInt();
                    Debuger.Log(string.Format("角色升级:升级角色ID：{0}，我的角色ID：{1}..", guid, player.id));
                    if (guid != player.id)
                    {
                        return;
                    }
                    player.iOldLevel = msg.GetShort();					//角色原等级
                    // Level-up reads the attributes with isLevelUp true, so HP and energy are
                    // refilled to the new maximums.
                    ReadPlayerAttrFromMsg(msg,true);
                    BusinessManager.isNeedUpdateNPCSell = true;
                    Control.packageManager.LevelUpChecking(player.iLevel);
                    Control.noviceGuideManager.LevelUpChecking();
                    Control.fightGUI.UpdateButtons();
                    // The argument 1 here, against 0 at login, is the only difference from the
                    // init call of this check.
                    Control.fightGUI.CheckSystemOpen(1);
                    TowerGUI.CheckCrossingState();
					// The level-up effect is attached to playerGameObject, which must exist.
					VisualManager.Instance.PlaySpecialEffectBundle(playerGameObject.transform,"ztx_shengji", "yx_ui_shengji_js");
                    // Without the init flag this only looks up tips already built at login.
                    GetLoadingTips(false, player.iLevel);
                    Statistics.SetLevel(player.iLevel);
                    Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.ELevelUp, player.iLevel.ToString());
                    break;
                case -1:
                    tips = "角色升级，获取玩家数据失败！（错误码：-1）";
                    break;
                case -2:
                    tips = "角色升级，服务器错误！（错误码：-2）";
                    break;
            }
            if (tips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, CommonText.textColors[9], false));
            }
        }
    }
    /// <summary>
    /// Code 0 reads rank index, exp, a name, a fourth int and the weekly cap; the name is read only
    /// to move past it, and the fourth value is stored as iUpdateJingJiExp.
    /// </summary>
    public void PlayerDuanWeiUp(Message msg)
    {
        if (msg != null)
        {
            string tips = null;
            short result = msg.GetShort();
            Debuger.Log("角色段位升级：result：" + result);
            switch (result)
            {
                case 0:         
                    int index = msg.GetShort();				//段位
                    int exp = msg.GetInt();							//当前经验
                    string name = msg.GetString();			//名称
                    int oldExp = msg.GetInt();					//原始经验
                    int weekMax = msg.GetInt();				//周最大
                    player.iJingJiDuanWei = index;
                    player.iCurJingJiExp = exp;
                    player.iUpdateJingJiExp = oldExp;
                    player.iMaxJingJiJF_Week = weekMax;
                    BusinessManager.isNeedUpdateNPCSell = true;
                    break;
                case -1:
                    tips = "角色段位升级，获取玩家数据失败！（错误码：-1）";
                    break;
                case -2:
                    tips = "角色段位升级，服务器错误！（错误码：-2）";
                    break;
            }
            if (tips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, CommonText.textColors[9], false));
            }
        }
    }
    #endregion

    #region  修改名称

    /// <summary>
    /// Item needed to rename the role, filled by GetModifyNameCost and cleared by Reset.
    /// </summary>
    public static Props modifyPlayerNameCost;
    public static Props modifyTeamNameCost;
    /// <summary>
    /// Item needed to rename the guild, filled from the same reply as the role rename cost.
    /// </summary>
    public static Props modifyGuildNameCost;

    /// <summary>
    /// 检查修改名称消耗
    /// </summary>
    public void CheckModifyNameCost()
    {
        // Asks the server only while the role rename cost is not yet known; after Reset the next
        // call asks again.
        if (modifyPlayerNameCost == null)
        {
            Control.playerManager.GetModifyNameCost(true, null);
        }
    }

    /// <summary>
    /// 获取修改名称消耗道具信息
    /// </summary>
    public void GetModifyNameCost(bool isReq, Message reMsg)
    {
        // Request sends message 1005; code 0 reads the role rename item and then the guild rename
        // item, each as id, name, quality, picture name and stack count.
        if (isReq)
        {
            Message msg = new Message(1005);
            msg.Send();
            Debuger.Log("请求修改【各种】名称花费。。。。");
        }
        else
        {
            if (reMsg != null)
            {
                string msg = null;
                short result = reMsg.GetShort();
                Debuger.Log(this + ":GetModifyNameCost:result：" + result);
                switch (result)
                {
                    case 0:             
                        modifyPlayerNameCost = new Props();
                        modifyPlayerNameCost.iPropsId = reMsg.GetInt();
                        modifyPlayerNameCost.strName = reMsg.GetString();
                        modifyPlayerNameCost.iQuality = reMsg.GetByte();
                        modifyPlayerNameCost.strPictureName = reMsg.GetString();
                        modifyPlayerNameCost.iCurStack = reMsg.GetShort();
                        modifyPlayerNameCost.texPicture = Resource.GetIcon(modifyPlayerNameCost.strPictureName, 1, 1, false, false);
                        //---------工会改名消耗--------
                        modifyGuildNameCost = new Props();
                        modifyGuildNameCost.iPropsId = reMsg.GetInt();
                        modifyGuildNameCost.strName = reMsg.GetString();
                        // The guild item's quality is read as a signed byte, while the role item's
                        // quality above is read unsigned; the server must send matching widths.
                        modifyGuildNameCost.iQuality = reMsg.GetSByte();
                        modifyGuildNameCost.strPictureName = reMsg.GetString();
                        modifyGuildNameCost.iCurStack = reMsg.GetShort();
                        modifyGuildNameCost.texPicture = Resource.GetIcon(modifyGuildNameCost.strPictureName, 1, 1, false, false);
                        break;
                    case -1:
                        msg = "获取改名消耗，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        msg = "获取改名消耗，服务器错误！（错误码：-2）";
                        break;
                }
                if (msg != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, msg, CommonText.textColors[7], false));
                }
            }
        }
    }

    /// <summary>
    /// Request sends message 1006 with the new name; code 0 stores the name the server returns on
    /// the player, on the matching owned role and on the name display of playerState, which must be
    /// set.
    /// </summary>
    public void ModifyRoleName(bool isReq, string strName, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message(1006);
            msg.PutString(strName);
            msg.Send(); msg = null;
            MessageHandler.EnableSendingStatus(11006);
			Debuger.Log(this + ":ModifyRoleName:请求修改角色昵称为：" + strName);
        }
        else
        {
            if (reMsg != null)
            {
                string tips = null;
                short result = reMsg.GetShort();
                switch (result)
                {
                    case 0:            		//成功
                        string name = reMsg.GetString();
                        player.strName = name;
                        // Only the owned role with the current player id is renamed, so the role
                        // list shows the new name.
                        if (AlreadyCreateRoleList != null)
                        {
                            for (int i = 0; i < AlreadyCreateRoleList.Count; i++)
                            {
                                if (AlreadyCreateRoleList[i].iRoleID == player.id)
                                {
                                    AlreadyCreateRoleList[i].strNickName = name;
                                    break;
                                }
                            }
                        }
                        Control.guiManager.CloseGUI((int)GuiID.ChangeRoleNameGUI);
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "恭喜您！角色更名成功O(∩_∩)O~", false));
                        playerState.Draw.ModifyName(name);
                        break;
                    case -1:
                        tips = "修改角色昵称，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        tips = "修改角色昵称，服务器错误！（错误码：-2）";
                        break;
                    case -3:
                        tips = "缺少角色更名道具！";
                        break;
                    case -4:
                        tips = "您输入的昵称已存在！";
                        break;
                    case -5:
                        tips = "您输入的昵称不合法！";
                        break;
                }
                if (tips != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, CommonText.textColors[7], false));
                }
            }
        }
    }
    #endregion
    #region 退出游戏角色列表
    /// <summary>
    /// Request sends message 2512; code 0 copies the current level into the owned role's entry,
    /// frees actors and scene, then asks the scene manager for the role screen.
    /// </summary>
    public void RoleExitGame(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2512);
            msg.Send();             //发送消息：请求角色退出游戏
            MessageHandler.EnableSendingStatus(12512);
            Debuger.Log(this + ":RoleExitGame:请求回到角色列表界面，切换角色...");
        }
        else
        {
            if (reMsg != null)
            {
                string msg = null;
                short result = reMsg.GetShort();
                switch (result)
                {
                    case 0:             //成功
                        Debuger.Log(this + ":RoleExitGame:回到角色列表界面，切换角色.成功!");
                        /* 切换时更新角色列表中的角色等级 */
                        if (AlreadyCreateRoleList != null)
                        {
                            for (int i = 0; i < AlreadyCreateRoleList.Count; i++)
                            {
                                if (AlreadyCreateRoleList[i].iRoleID != player.id)
                                {
                                    continue;
                                }
                                // The list only gets the role's level here, so the role screen
                                // shows the level reached in this session.
                                AlreadyCreateRoleList[i].iRoleLevel = player.iLevel;
                                break;
                            }
                        }
                        Control.actorManager.FreeData();
                        Control.sceneManager.FreeScene();
                        //请求进入选择场景界面
                        Control.sceneManager.HandleCreateRole(1);
                        break;
                    case -1:
                        msg = "角色退出失败，请稍后再试！（错误码：-1）";
                        break;
                    case -2:
                        msg = "角色退出，服务器错误！（错误码：-2）";
                        break;
                }
                if (msg != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, msg, CommonText.textColors[7], false));
                }
            }
        }
    }
    #endregion

    /// <summary>工会改名消息监听</summary>
    public void ModifyGuildName(bool isReq, string name, Message msg)
    {
        // Request sends message 1013 with the new name, reusing the msg parameter for the outgoing
        // message. Listed negative codes show a red tip and return. Code 0 and any unlisted code
        // continue: they read the new name, the changer's id and the changer's name, then announce
        // the change and update the guild.
        if (isReq)
        {
            msg = new Message(1013);
            msg.PutString(name);
            msg.Send();
        }
        else
        {
            switch (msg.GetShort())
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "公会改名失败(错误码:-1)", Color.red, false));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "公会改名失败,服务器错误(错误码:-2)", Color.red, false));
                    return;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "公会改名失败,道具不足", Color.red, false));
                    return;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "公会改名失败,该名称已存在", Color.red, false));
                    return;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "公会改名失败,改名成不合法", Color.red, false));
                    return;
                case -6:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "公会改名失败,您的权限不足", Color.red, false));
                    return;
            }
            // Without guild data the reply's remaining fields are not read and nothing changes.
            if (GuildManager.PlayerGuild == null)
            {
                Debuger.LogWarning("没有公会数据 @ModifyGuildName(bool, string, Message)!");
                return;
            }
            name = msg.GetString();
            int pid = msg.GetInt();
            string pName = msg.GetString();
            // Only the player who made the change gets the success tip; every receiver gets the
            // chat line.
            if (pid == player.id)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "公会改名成功!", false));
            }
            // The announcement goes to the local chat as a system line on channel 3, naming the
            // changer and the new guild name.
            ChatSystemManager.HandleLoaclMessage(
                string.Format("{0}将公会名称改为{1}",
                              ChatMessage.PlayerString(pid, pName),
                              ChatMessage.ColorString(0xFFFF00FF, name)),
                              (ChatMessageChannel)3, 0);
            GuildManager.PlayerGuild.name = name;
            // The local unit's guild display is refreshed with the new name, the player's duty
            // name and the guild flag.
            DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(GuildManager.PlayerGuild.name,
                                                                          GuildManager.PlayerDuty.name,
                                                                          GuildManager.PlayerGuild.flag_icon_file);
        }
    }

    #region 比较其他玩家
    public static TargetPlayerData targetPlayerData;
    /// <summary>
    /// 获取目标玩家数据
    /// </summary>
    public void RequestOtherPlayerData(bool isReq, int playerID, Message reMsg = null)
    {
        // Request sends message 1014 with a player id; code 0 reads the other player's profile,
        // equipment, fashion and attributes into targetPlayerData and opens a full-screen view
        // with equipment and attribute panels.
        if (isReq)
        {
            Message msg = new Message(1014);
            msg.PutInt(playerID);
            msg.Send();
			Debuger.Log(this + ":RequestOtherPlayerData:请求他人数据...." + playerID);
            MessageHandler.EnableSendingStatus(11014);
        }
        else
        {
            if (reMsg != null)
            {
                string tips = null;
                short result = reMsg.GetShort();
				Debuger.Log(this + ":RequestOtherPlayerData:result:"+result);
                switch (result)
                {
                    case 0:
                        targetPlayerData = new TargetPlayerData();
                        targetPlayerData.id = reMsg.GetInt();
                        targetPlayerData.strName = reMsg.GetString();
                        targetPlayerData.bSex = reMsg.GetByte();
                        targetPlayerData.iProfessor = reMsg.GetByte();
                        targetPlayerData.strBaseModle = reMsg.GetString();
                        targetPlayerData.strBaseModle_TouBu = reMsg.GetString(); //头部
                        targetPlayerData.strBaseModle_ShenTi = reMsg.GetString();//身体
                        targetPlayerData.strBaseModle_WuQi = reMsg.GetString();  //武器

                        targetPlayerData.bCamp = reMsg.GetByte();
                        targetPlayerData.strGongHuiName = reMsg.GetString();
                        targetPlayerData.iVipLevel =  reMsg.GetByte();
                        targetPlayerData.iPlayerLevel = reMsg.GetShort();
                        targetPlayerData.iPlayerTotalZhanLi = reMsg.GetInt();
                        targetPlayerData.iEuqipScore = reMsg.GetInt();
                        targetPlayerData.iFashionDressScore = reMsg.GetInt();

                        // One equipment slot per dress position below the iEmpty value; every slot
                        // starts as an empty Props, so unworn slots still have an object.
                        int nDressLength = (int)EnumManager.EnumDress.iEmpty - 1;
                        //穿戴装备
                        short nDressEquipLength = reMsg.GetShort();
                        // Each worn item names a 1-based position that is used as position - 1,
                        // e.g. position 3 fills slot 2.
                        targetPlayerData.dressEquip = new Props[nDressLength];
                        for (int i = 0; i < nDressLength; i++)
                        {
                            targetPlayerData.dressEquip[i] = new Props();
                        }
                        for (int i = 0; i < nDressEquipLength; i++)
                        {
                            int position = reMsg.GetSByte();
                            targetPlayerData.dressEquip[position - 1].id = reMsg.GetLong();
                            string strIcon = reMsg.GetString();
                            targetPlayerData.dressEquip[position - 1].strPictureName = strIcon;
                            targetPlayerData.dressEquip[position - 1].texPicture = Resource.GetIcon(strIcon, 1, 1, false, false);
                            targetPlayerData.dressEquip[position - 1].iQuality = reMsg.GetByte();
                            targetPlayerData.dressEquip[position - 1].iFromWhere = EnumManager.EnumFromWhere.OtherPlayer;
                            // Each item carries a counted list of inlaid stones, each with id and
                            // icon.
                            int stoneCount = reMsg.GetShort();
                            targetPlayerData.dressEquip[position - 1].aStonesAttr = new Props.StonesAttr[stoneCount];
                            for (int j = 0; j < stoneCount; j++)
                            {
                                targetPlayerData.dressEquip[position - 1].aStonesAttr[j] = new Props.StonesAttr();
                                targetPlayerData.dressEquip[position - 1].aStonesAttr[j].iPropsId = reMsg.GetInt();
                                string stoneIcon = reMsg.GetString();
                                targetPlayerData.dressEquip[position - 1].aStonesAttr[j].strIcon = stoneIcon;
                                targetPlayerData.dressEquip[position - 1].aStonesAttr[j].texIcon = Resource.GetIcon(stoneIcon, 1, 1, false, false);
                            }
                        }
                        //穿戴时装
                        int nFashionLength = EnumManager.iEnumFashionDress.Count - 1;
                        // Fashion slots are created one per fashion position minus one, each given
                        // the 1-based position i + 1 before worn items overwrite some of them.
                        targetPlayerData.dressFashion = new Props[nFashionLength];
                        for (int i = 0; i < nFashionLength; i++)
                        {
                            targetPlayerData.dressFashion[i] = new Props();
                            targetPlayerData.dressFashion[i].iPosition = i + 1;
                        }
                        short nFashionEquipLength = reMsg.GetShort();
                        for (int i = 0; i < nFashionEquipLength; i++)
                        {
                            // Worn fashion is indexed the same 1-based way as equipment.
                            int dressPosition = reMsg.GetSByte();
                            targetPlayerData.dressFashion[dressPosition - 1].iPosition = dressPosition;
                            targetPlayerData.dressFashion[dressPosition - 1].iPropsId = reMsg.GetInt();
                            string strIcon = reMsg.GetString();
                            targetPlayerData.dressFashion[dressPosition - 1].strPictureName = strIcon;
                            targetPlayerData.dressFashion[dressPosition - 1].texPicture = Resource.GetIcon(strIcon, 1, 1, false, false);
                            targetPlayerData.dressFashion[dressPosition - 1].strModel = reMsg.GetString();
                            targetPlayerData.dressFashion[dressPosition - 1].iQuality = reMsg.GetByte();
                            targetPlayerData.dressFashion[dressPosition - 1].iFromWhere = EnumManager.EnumFromWhere.OtherPlayer;
                        }
                        //属性数值表
                        short attrLength = reMsg.GetShort();
                        // The three lists are filled together, so index i in each refers to the
                        // same attribute.
                        targetPlayerData.listSelfAttr = new List<string>();
                        targetPlayerData.listTagetAttr = new List<string>();
                        targetPlayerData.listCompareResult = new List<short>();
                        for (int i = 0; i < attrLength; i++)
                        {
                            byte iType = reMsg.GetByte();
                            int value = reMsg.GetInt();
                            targetPlayerData.listTagetAttr.Add(EnumManager.GetAttrString((EnumManager.EnumAttrType)iType, value, true, false, CommonText.strTextColors[14], null, true));
                            // Example: own attack 500 against the target's 450 adds 1 and a
                            // highlighted own value; 450 against 500 adds -1 with the other color;
                            // equal values add 0 with no highlight color.
                            int selfValue = player.GetPlayerAttribute((EnumManager.EnumAttrType)iType);
                            if (selfValue > value)
                            {
                                targetPlayerData.listSelfAttr.Add(EnumManager.GetAttrString((EnumManager.EnumAttrType)iType, selfValue, true, false, CommonText.strTextColors[14], CommonText.strTextColors[4], true));
                                targetPlayerData.listCompareResult.Add(1);
                            }
                            else if (selfValue < value)
                            {
                                targetPlayerData.listSelfAttr.Add(EnumManager.GetAttrString((EnumManager.EnumAttrType)iType, selfValue, true, false, CommonText.strTextColors[14], CommonText.strTextColors[7], true));
                                targetPlayerData.listCompareResult.Add(-1);
                            }
                            else
                            {
                                targetPlayerData.listSelfAttr.Add(EnumManager.GetAttrString((EnumManager.EnumAttrType)iType, selfValue, true, false, CommonText.strTextColors[14], null, true));
                                targetPlayerData.listCompareResult.Add(0);
                            }
                        }

                        // The equipment panel and the attribute panel are opened together in one
                        // full-screen GUI.
                        OtherPlayerEquipGUI opeg = new OtherPlayerEquipGUI(false);
                        OtherPlayerAttributeGUI opag = new OtherPlayerAttributeGUI(true);
                        FullScreenGUI fullScreenGUI = new FullScreenGUI(opeg, opag);
                        Control.guiManager.OpenGUI(fullScreenGUI);
                        break;
                    case -1:
                        tips = "获取目标数据，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        tips = "获取目标数据，服务器错误！（错误码：-2）";
                        break;
                    case -3:
                        tips = "该玩家尚未登录，请稍后再进行查询！";
                        break;
                }
                if (tips != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, CommonText.textColors[7], false));
                }
            }
        }
    }
    #endregion

    #region 技能
    /// <summary>
    /// Number of skills that can be upgraded, recomputed by CheckSkillCondition and shown on the
    /// skill button.
    /// </summary>
    public int iSkillCanLevelUpCount;

    /// <summary>
    /// 检查是否有可升级技能
    /// </summary>
    public void CheckSkillCondition()
    {
        // Starts from 0 and adds each skill's Check result; with no skill list the button still
        // gets 0.
        iSkillCanLevelUpCount = 0;
        if (playerSkills != null)
        {
            foreach (var preData in playerSkills)
            {
                if (preData != null)
                {
                    iSkillCanLevelUpCount += preData.Check();
                }
            }
        }
        Control.fightGUI.SetNotifyNum(BtnFunc.jineng, 0, iSkillCanLevelUpCount);
    }

    /// <summary>处理角色属性消耗同步</summary>
    public void HandleAttrsCostSync(Message reMsg)
    {
        // Subtracts currency spent: each (type byte, amount int) pair is applied negated, e.g. an
        // amount of 100 becomes -100. Results other than 0 are ignored.
        short result = reMsg.GetShort();
        Debuger.Log("角色属性消耗同步  result =  " + result);
        switch (result)
        {
            case 0:
                {
                    short arrayLength = reMsg.GetShort();
                    for (int i = 0; i < arrayLength; i++)
                    {
                        int moneyType = reMsg.GetByte();
                        int amount = reMsg.GetInt();
                        player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)moneyType, -amount, 1);
                    }
                }
                break;
            default:
                {
                }
                break;
        }
    }
    /// <summary>处理刷新体力</summary>
    public void HandleRefreshTili(bool isReq, Message reMsg)
    {
        // Request sends message 1007; code 0 sets stamina from a short, marks the refresh as done
        // and starts a new timer event for the returned end time.
        if (isReq)
        {
            Message msg = new Message(1007);
            msg.Send(); msg = null;
            Debuger.Log("请求刷新角色体力");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到刷新角色体力  result =  " + result);
            switch (result)
            {
                case 0:
                    {
                        int tiLi = reMsg.GetShort();
                        int endTime = reMsg.GetShort();
                        Debuger.Log("--->tili: " + tiLi);
                        isHaveRequestTiLi = true;
                        player.iTiLi = tiLi;
                        Debuger.Log("--->shengyuTime； " + endTime);
                        tiliLimitTimeEvent = new TiLiRefreshLimitTimeEvent(endTime, true);
                        Control.eventTimerManager.Add(tiliLimitTimeEvent);
                    }
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "刷新体力失败!(错误码：-1)", false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "刷新体力服务器错误!(错误码：-2)", false));
                    break;
            }
        }
    }

    /// <summary>
    /// Purchase offers keyed by currency type, built by HandleGetBuyShuZhiInfo and updated by
    /// HandleBuyShuZhi after each purchase; Reset sets it to null.
    /// </summary>
    public static Dictionary<EnumManager.EnumEconomicValue, BuyShuZhiInfo> dicBuyShuZhiInfo;
    /// <summary>处理获取购买数值信息</summary>
    public void HandleGetBuyShuZhiInfo(bool isReq, Message reMsg = null)
    {
        // Request sends message 1022; code 0 replaces the whole offer table with entries read as
        // buy type, amount gained, cost type, cost, purchases left and total purchases.
        if (isReq)
        {
            Message msg = new Message(1022);
            msg.Send(); msg = null;
            Debuger.Log("获取购买数值信息");
            MessageHandler.EnableSendingStatus(11022);
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到获取购买数值信息  result =  " + result);
            switch (result)
            {
                case 0:
                    {
                        dicBuyShuZhiInfo = new Dictionary<EnumManager.EnumEconomicValue, BuyShuZhiInfo>();
                        int length = reMsg.GetShort();
                        if (length > 0)
                        {
                            for (int i = 0; i < length; i++)
                            {
                                BuyShuZhiInfo info = new BuyShuZhiInfo();
                                info.iBuyType = reMsg.GetByte();
                                info.iGetNum = reMsg.GetInt();
                                info.iCostType = reMsg.GetByte();
                                info.iCostNum = reMsg.GetInt();
                                info.leftBuyCount = reMsg.GetShort();
                                info.totalBuyCount = reMsg.GetShort();
                                // When a buy type repeats in the reply, only its first entry is
                                // kept.
                                if (!dicBuyShuZhiInfo.ContainsKey((EnumManager.EnumEconomicValue)info.iBuyType))
                                {
                                    dicBuyShuZhiInfo.Add((EnumManager.EnumEconomicValue)info.iBuyType, info);
                                }
                            }
                        }

                    }
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "获取购买信息失败!(错误码：-1)", false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "获取购买信息服务器错误!(错误码：-2)", false));
                    break;
            }
        }
    }

    /// <summary>处理购买数值</summary>
    public void HandleBuyShuZhi(bool isReq, byte shuzhiTypeReq, Message reMsg = null)
    {
        // Request sends message 1008 with the currency type byte. Code 0 reads eight values,
        // updates the cached offer for the next purchase, deducts the cost, adds the gain and
        // reports statistics. Code -5 opens the recharge prompt.
        if (isReq)
        {
            Message msg = new Message(1008);
            msg.PutByte(shuzhiTypeReq);
            msg.Send(); msg = null;
            MessageHandler.EnableSendingStatus(11008);
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到购买数值  result =  " + result);
            switch (result)
            {
                case 0:
                    {
                        byte iGetType = reMsg.GetByte();
                        int iGetValue = reMsg.GetInt();
                        // This value is read only to keep the reader in step; the amount added
                        // below is iGetValue.
                        int realAddValue = reMsg.GetInt();
                        byte iCostType = reMsg.GetByte();
                        int iCostValue = reMsg.GetInt();
                        byte follow_costType = reMsg.GetByte();
                        int follow_costNum = reMsg.GetInt();
                        int follow_iGetNum = reMsg.GetInt();
                        if(dicBuyShuZhiInfo != null && dicBuyShuZhiInfo.ContainsKey((EnumManager.EnumEconomicValue)iGetType))
                        {
                            // Purchases left drop by one and are clamped to 0 to Int16.MaxValue,
                            // e.g. 0 becomes -1 then 0 again.
                            dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)iGetType].leftBuyCount--;
                            dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)iGetType].leftBuyCount = (short)Mathf.Clamp(dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)iGetType].leftBuyCount, 0, Int16.MaxValue);
                            // The cached cost and gain become the follow-up values the server sent
                            // for the next purchase.
                            dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)iGetType].iCostType = follow_costType;
                            dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)iGetType].iCostNum = follow_costNum;
                            dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)iGetType].iGetNum = follow_iGetNum;
                        }
                        // The cost is deducted before the gain is added, both with the same mode
                        // argument 1.
                        player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iCostType, -iCostValue, 1);
                        player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iGetType, iGetValue, 1);
                        
                        // Only stamina, gold and silver purchases report statistics; any other
                        // type reports none.
                        switch((EnumManager.EnumEconomicValue)iGetType)
                        {
                            case EnumManager.EnumEconomicValue.TiLi:
                                Statistics.OnReward(iGetValue, "购买体力");
                                Statistics.UseCoins("[购买体力花费]", 1, EnumManager.strEnumEconomicValue[iCostType], iCostValue);
                                break;
                            case EnumManager.EnumEconomicValue.JinBi:
                                Statistics.OnReward(iGetValue, "铸造金币");
                                Statistics.UseCoins("[购买金币花费]", 1, EnumManager.strEnumEconomicValue[iCostType], iCostValue);
                                break;
                            case EnumManager.EnumEconomicValue.YinBi:
                                Statistics.OnReward(iGetValue, "铸造银币");
                                Statistics.UseCoins("[购买银币花费]", 1, EnumManager.strEnumEconomicValue[iCostType], iCostValue);
                                break;
                        }

                        // An open purchase screen is told the purchase succeeded.
                        TiLiMainGUI guiOpened = (TiLiMainGUI)Control.guiManager.FindGUI((int)GuiID.TiLiMainGUI);
                        if (guiOpened != null)
                        {
                            guiOpened.Success();
                        }
                    }
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "购买失败!(错误码：-1)", CommonText.textColors[7], false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "购买服务器错误!(错误码：-2)", CommonText.textColors[7], false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "已达上限，无法继续增加!", CommonText.textColors[7], false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "剩余次数不足!", CommonText.textColors[7], false));
                    break;
                case -5:
                    HandleDiamondNotEnough();
                    break;
            }
        }
    }

    /// <summary>
    /// 获取登陆或升级提示
    /// </summary>
    private void GetLoadingTips(bool isInit, int level)
    {
        // With isInit it reads ti_tishi.dat and builds the tip lists, for levels from the current
        // level up to 10 above it, capped at 120. Without it, only that table is used, so at a
        // level outside the login window the tips stay as they were.
        Debuger.Log("isInit = " + isInit + ", Level = " + level);
        if (isInit)          //是第一次调用此方法
        {
            FileIO file = new FileIO("ti_tishi.dat", true);
            if (file.CheckFile())
            {
                // The table is rebuilt only when the file exists; otherwise it stays as before,
                // which is null after Reset.
                allTipsByLevel = new Dictionary<int, List<string>>();
                int length = file.GetShort();

                Debuger.Log("GetLoadingTips = 【" + length + "】");
                for (int i = 0; i < length; i++)
                {
                    // Each record starts with an int that is skipped, then text, lowest level and
                    // highest level.
                    file.GetInt();
                    string words = file.GetString();
                    int minLev = file.GetInt();
                    // A lowest level of 0 or less becomes 1; a highest level of 0 or less, or a
                    // lowest level above 120, makes the highest level 120.
                    if (minLev <= 0)
                    {
                        minLev = 1;
                    }
                    int maxLev = file.GetInt();
                    if (maxLev <= 0 || minLev > iTipsMaxLevel)
                    {
                        maxLev = iTipsMaxLevel;
                    }
                    // Despite its name, minLevel is the upper end of the window. Example: at level
                    // 35 the window is 35 to 45, and a record for 40 with no upper bound is added
                    // to levels 40 to 45.
                    int minLevel = (level + iTipsLevelSpace > iTipsMaxLevel) ? iTipsMaxLevel : (level + iTipsLevelSpace);
                    for (int j = level; j <= minLevel; j++)
                    {
                        if (minLev <= j && maxLev >= j)
                        {
                            if (!allTipsByLevel.ContainsKey(j))
                            {
                                List<string> words2 = new List<string>();
                                allTipsByLevel.Add(j, words2);
                            }
                            allTipsByLevel[j].Add(words);
                        }
                    }
                }
                // The loading screen gets the current level's list only when it exists and is not
                // empty.
                if (allTipsByLevel.ContainsKey(level) && allTipsByLevel[level].Count > 0)
                {
                    Resource.aLoadingTips = allTipsByLevel[level];
                }
            }
        }
        else
        {
            if (allTipsByLevel != null && allTipsByLevel.ContainsKey(level) && allTipsByLevel[level].Count > 0)
            {
                Resource.aLoadingTips = allTipsByLevel[level];
            }
        }
    }

    /// <summary>
    /// Skill list in server order; HandleEquipSkill overwrites slots 1 and up, and Reset frees the
    /// icons and sets the list to null.
    /// </summary>
    public static PlayerSkill[] playerSkills;
    /// <summary>
    /// Set by InitSkillData so skills are added to playerState only once.
    /// </summary>
    public static bool hadInitSkillData = false;
    /// <summary>
    /// 检查技能数据
    /// </summary>
    public void CheckSkillData()
    {
        // Asks for the skill list only while none is cached.
        if (playerSkills == null)
        {
            HandleGetSkillList(true, null);
        }
    }

    public void InitSkillData()
    {
        // Needs both the skill list and the player unit; whichever arrives later can call this,
        // and the flag below limits the work to one run.
        if (playerSkills == null || playerState == null)
        {
            return;
        }
        if (hadInitSkillData)
        {
            return;
        }
        // The flag is set before the loop, so later calls return even after the skill list is
        // reloaded.
        hadInitSkillData = true;
        for (int i = 0; i < playerSkills.Length; i++)
        {
            // Only skills whose state is 3, the value HandleLearnSkill assigns on a successful
            // learn, become unit skills.
            if (playerSkills[i].iCurrState != 3)
            {
                continue;
            }
            SkillData skill = new SkillData();
            skill.iBaseSkillId = playerSkills[i].iBaseSkill;
            skill.iRealSkillId = playerSkills[i].iRealSkill;
            skill.iCostEnergy = playerSkills[i].iCostEnergy;
            // The unit skill's position is the array index of the skill.
            skill.iPos = i;
            skill.iRecoveryEnergy = playerSkills[i].iRecoveryEnergy;
            skill.fColdTime = playerSkills[i].fColdTime;
            skill.fReduceEnergy = playerSkills[i].fReduceEnergy;
            skill.fReduceSkillCold = playerSkills[i].fReduceSkillCold;
            skill.fHarmAddRate = playerSkills[i].fHarmAddRate;
            skill.iExtraBuff = playerSkills[i].iExtraBuff;
            skill.fAttackRange = Control.skillManager.GetSkillRange(skill.iBaseSkillId);
            playerState.AddSkillData(skill);
        }
    }

    /// <summary>获取技能列表</summary>
    public void HandleGetSkillList(bool isReq, Message reMsg)
    {
        // Request sends message 1015. Code 0 replaces the skill array with entries read in the
        // fixed order below, then adds learned skills to the unit and refreshes an open skill
        // screen.
        if (isReq)
        {
            Message msg = new Message(1015);
            msg.Send();
            Debuger.LogError("获取技能列表--");
            msg = null;
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.LogError("获取技能列表--result=  " + result);
            string tips = string.Empty;
            switch (result)
            {
                case 0:
                    {
                        int arrayLength = reMsg.GetShort();
                        playerSkills = new PlayerSkill[arrayLength];
                        for (int j = 0; j < arrayLength; j++)
                        {
                            playerSkills[j] = new PlayerSkill();
                            playerSkills[j].strName = reMsg.GetString();
                            playerSkills[j].strIcon = reMsg.GetString();
                            playerSkills[j].iBaseSkill = reMsg.GetInt();
                            playerSkills[j].iBaseLevel = reMsg.GetShort();
                            playerSkills[j].iRealSkill = reMsg.GetInt();
                            playerSkills[j].iRealLevel = reMsg.GetShort();
                            playerSkills[j].strDes = reMsg.GetString();
                            playerSkills[j].iCostEnergy = reMsg.GetInt();
                            // Cooldown time is read as an int and stored in the float field.
                            playerSkills[j].fColdTime = reMsg.GetInt();
                            int recoveryLength = reMsg.GetShort();
                            // The recovery array is only allocated when the count is above 0; with
                            // 0 it keeps the new skill's default.
                            if (recoveryLength > 0)
                            {
                                playerSkills[j].iRecoveryEnergy = new int[recoveryLength];
                                for (int k = 0; k < recoveryLength; k++)
                                {
                                    playerSkills[j].iRecoveryEnergy[k] = reMsg.GetInt();
                                }
                            }
                            playerSkills[j].iNextRealSkill = reMsg.GetInt();
                            playerSkills[j].strNextDes = reMsg.GetString();
                            playerSkills[j].iCurrState = reMsg.GetByte();
                            // The equip position is the index in the server's list.
                            playerSkills[j].iEquipPos = j;
                            playerSkills[j].iUpNeedLevel = reMsg.GetShort();
                            int condLength = reMsg.GetShort();
                            // Upgrade conditions are allocated even for a count of 0, as empty
                            // arrays, before InitUpNeed uses them.
                            playerSkills[j].iUpNeedType = new int[condLength];
                            playerSkills[j].iUpNeedValue = new int[condLength];
                            for (int k = 0; k < condLength; k++)
                            {
                                playerSkills[j].iUpNeedType[k] = reMsg.GetByte();
                                playerSkills[j].iUpNeedValue[k] = reMsg.GetInt();
                            }
                            playerSkills[j].fHarmAddRate = reMsg.GetFloat();
                            playerSkills[j].fReduceSkillCold = reMsg.GetFloat();
                            playerSkills[j].fReduceEnergy = reMsg.GetFloat();
                            playerSkills[j].iExtraBuff = reMsg.GetInt();
                            playerSkills[j].InitUpNeed();
                            playerSkills[j].texPicture = Resource.GetIcon(playerSkills[j].strIcon, 60, 60, false, false);
                        }
                        // Learned skills are added to the unit once the array is complete.
                        InitSkillData();

                        HeroSoulGUI gui = (HeroSoulGUI)Control.guiManager.FindGUI((int)GuiID.HeroSoulGUI);
                        if (gui != null)
                        {
                            gui.InitPlayerSkillData();
                        }
                    }
                    break;
                case -1:
                    tips = "获取技能列表失败,错误代码-1";
                    break;
                case -2:
                    tips = "获取技能列表服务器错误,错误代码-2";
                    break;
            }
            // string.Empty marks "no tip"; only error codes set a text.
            if (tips != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, false));
            }
        }
    }

    /// <summary>学习技能</summary>
    public void HandleLearnSkill(bool isReq, int guid, Message reMsg = null)
    {
        // Request sends message 1016 with the skill id. Code 0 marks the skill with the returned
        // id as learned (state 3), reads its new upgrade needs and shows an "opened new skill"
        // notice with its icon.
        if (isReq)
        {
            Message msg = new Message(1016);
            msg.PutInt(guid);
            msg.Send();
            Debuger.LogError("学习技能--");
            msg = null;
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.LogError("学习技能--result=  " + result);
            string tips = string.Empty;
            switch (result)
            {
                case 0:
                    {
                        // The id is taken from the reply, and if no skill matches, the remaining
                        // fields of the reply are left unread.
                        guid = reMsg.GetInt();
                        foreach(var data in playerSkills)
                        {
                            if(data.iBaseSkill == guid)
                            {
                                data.iCurrState = 3;
                                data.iUpNeedLevel = reMsg.GetShort();
                                int condLength = reMsg.GetShort();
                                data.iUpNeedType = new int[condLength];
                                data.iUpNeedValue = new int[condLength];
                                for (int k = 0; k < condLength; k++)
                                {
                                    data.iUpNeedType[k] = reMsg.GetByte();
                                    data.iUpNeedValue[k] = reMsg.GetInt();
                                }
                                data.InitUpNeed();
                                // The skill is checked right after its needs are set; its return
                                // value is not used here.
                                data.Check();
                                Texture2D texture = Resource.GetIcon(data.strIcon, 1, 1, false, false);
                                Control.noviceGuideManager.SetOpenSystemInfo(texture, string.Format("开启新技能 [{0}]", data.strName), BtnFunc.jineng, data.iBaseSkill);
                                break;
                            }
                        }
                    }
                    break;
                case -1:
                    tips = "学习技能,失败,错误代码-1";
                    break;
                case -2:
                    tips = "学习技能,服务器错误,错误代码-2";
                    break;
                case -3:
                    tips = "该技能已经学习过了";
                    break;
                case -4:
                    tips = "角色等级不满足";
                    break;
                case -5:
                    tips = "需求数值不满足";
                    break;
            }
            if (tips != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, false));
            }
        }
    }

    /// <summary>装备技能</summary>
    public void HandleEquipSkill(bool isReq, List<PlayerSkill> currSkillList, Message reMsg = null)
    {
        // Request sends message 1017 with a count of 4 and one int for each slot from 1 to 4. A
        // slot beyond the list sends its own number. Example: with 3 skills, slots 1 and 2 send
        // list[1] and list[2], and slots 3 and 4 send 3 and 4. Index 0 of the list is never sent.
        if (isReq)
        {
            if (currSkillList == null)
            {
                return;
            }
            Message msg = new Message(1017);
            msg.PutShort(4);
            for (int i = 1; i < 5; i++)
            {
                if (currSkillList.Count <= i)
                {
                    msg.PutInt(i);
                }
                else
                {
                    msg.PutInt(currSkillList[i].iBaseSkill);
                    Debuger.LogError("装备技能--Pos= " + i + "  skillId= " + currSkillList[i].iBaseSkill);
                }
            }
            msg.Send();
            msg = null;
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.LogError("装备技能--result=  " + result);
            string tips = string.Empty;
            switch (result)
            {
                case 0:
                    int length = reMsg.GetShort();
                    // A copy of the current array is searched, so skills moved into a slot earlier
                    // in the loop can still be found by id after their old slot is overwritten.
                    List<PlayerSkill> allSkillList = new List<PlayerSkill>();
                    foreach (var data in playerSkills)
                    {
                        allSkillList.Add(data);
                    }
                    // Returned id i is placed in slot i + 1; e.g. four ids fill slots 1 to 4, and
                    // an id with no match leaves its slot as it was.
                    for (int i = 0; i < length; i++)
                    {
                        int baseSkillId = reMsg.GetInt();
                        foreach (var data2 in allSkillList)
                        {
                            if (data2.iBaseSkill == baseSkillId)
                            {
                                playerSkills[i + 1] = data2;
                                break;
                            }
                        }
                    }

                    HeroSoulGUI gui = (HeroSoulGUI)Control.guiManager.FindGUI((int)GuiID.HeroSoulGUI);
                    if (gui != null)
                    {
                        gui.InitEditorSkillList(true);
                    }
                    allSkillList.Clear();
                    break;
                case -1:
                    tips = "装备技能,失败,错误代码-1";
                    break;
                case -2:
                    tips = "装备技能,服务器错误,错误代码-2";
                    break;
            }
            if (tips != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, false));
            }
        }
    }

    /// <summary>升级技能</summary>
    public void HandleUpgradeSkill(bool isReq, int guid, Message reMsg = null)
    {
        // Request sends message 1018 with the skill id. Code 0 updates the matching skill's level,
        // real skill, icon, texts, energy and cooldown. It then charges the previous upgrade cost
        // and stores the next upgrade's needs.
        if (isReq)
        {
            Message msg = new Message(1018);
            msg.PutInt(guid);
            msg.Send();
            Debuger.LogError("升级技能--");
            msg = null;
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.LogError("升级技能--result=  " + result);
            string tips = string.Empty;
            switch (result)
            {
                case 0:
                    {
                        guid = reMsg.GetInt();
                        foreach (var data in playerSkills)
                        {
                            if (data.iBaseSkill == guid)
                            {
                                data.iBaseLevel = reMsg.GetShort();
                                data.iRealSkill = reMsg.GetInt();
                                data.iRealLevel = reMsg.GetShort();
                                // Despite its name, oldIcon holds the icon name just read from the
                                // reply, which replaces the stored one.
                                string oldIcon = reMsg.GetString();
                                data.strDes = reMsg.GetString();
                                data.iCostEnergy = reMsg.GetInt();
                                data.fColdTime = reMsg.GetInt();
                                // On an icon change the old texture is freed and the new one
                                // loaded only if a texture was loaded before; the name is updated
                                // either way.
                                if (data.strIcon != oldIcon)
                                {
                                    if (data.texPicture != null)
                                    {
                                        Resource.FreeIcon(data.strIcon);
                                        data.texPicture = Resource.GetIcon(oldIcon, 60, 60, false, false);
                                    }
                                    data.strIcon = oldIcon;
                                }
                                int recoveryLength = reMsg.GetShort();
                                // The recovery array is replaced only when the reply has entries;
                                // with a count of 0 the old values stay.
                                if (recoveryLength > 0)
                                {
                                    data.iRecoveryEnergy = new int[recoveryLength];
                                    for (int k = 0; k < recoveryLength; k++)
                                    {
                                        data.iRecoveryEnergy[k] = reMsg.GetInt();
                                    }
                                }
                                data.iNextRealSkill = reMsg.GetInt();
                                data.strNextDes = reMsg.GetString();
                                //扣除使用银币
                                if (data.iUpNeedType.Length > 0)
                                {
                                    // The cost is charged from the needs stored before this reply,
                                    // e.g. an old need of 1000 silver applies -1000, so it must
                                    // run before the new needs below overwrite them.
                                    for (int j = 0; j < data.iUpNeedType.Length; j++)
                                    {
                                        player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)data.iUpNeedType[j], -data.iUpNeedValue[j], 1);
                                    }
                                }
                                data.iUpNeedLevel = reMsg.GetShort();
                                int condLength = reMsg.GetShort();
                                data.iUpNeedType = new int[condLength];
                                data.iUpNeedValue = new int[condLength];
                                for (int k = 0; k < condLength; k++)
                                {
                                    data.iUpNeedType[k] = reMsg.GetByte();
                                    data.iUpNeedValue[k] = reMsg.GetInt();
                                }
                                data.InitUpNeed();
                                /* 技能升级动画 */
                                HeroSoulGUI gui = (HeroSoulGUI)Control.guiManager.FindGUI((int)GuiID.HeroSoulGUI);
                                // With the skill screen open it plays the upgrade effect;
                                // otherwise a success tip is shown instead.
                                if (gui != null)
                                {
                                    gui.PlayUpdateSkillEfect();
                                }
                                else
                                {
                                    tips = "技能升级成功！";
                                }
                                Control.audioManager.PlaySound("yx_ui_shengji_xiao", 0, 0);
                                // The upgrade badge is recomputed with the new needs in place.
                                CheckSkillCondition();
                                break;
                            }
                        }
                    }
                    break;
                case -1:
                    tips = "升级技能,失败,错误代码-1";
                    break;
                case -2:
                    tips = "升级技能,服务器错误,错误代码-2";
                    break;
                case -3:
                    tips = "该技能尚未学习";
                    break;
                case -4:
                    tips = "角色等级不满足";
                    break;
                case -5:
                    tips = "银币数量不足";
                    break;
                case -6:
                    tips = "该技能已经满级";
                    break;
            }
            if (tips != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, false));
            }
        }
    }

    /// <summary>更新技能加成</summary>
    public void HandleUpdateSkillAddition(bool isReq, Message reMsg)
    {
        // Request sends message 1019; code 0 sets the four bonus values of the skill with the
        // returned id, and with no match the remaining fields are not read.
        if (isReq)
        {
            Message msg = new Message(1019);
            msg.Send();
            Debuger.LogError("更新技能加成--");
            msg = null;
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.LogError("更新技能加成--result=  " + result);
            string tips = string.Empty;
            switch (result)
            {
                case 0:
                    int baseSkillId = reMsg.GetInt();
                    foreach (var data in playerSkills)
                    {
                        if (data.iBaseSkill == baseSkillId)
                        {
                            data.fHarmAddRate = reMsg.GetFloat();
                            data.fReduceSkillCold = reMsg.GetFloat();
                            data.fReduceEnergy = reMsg.GetFloat();
                            data.iExtraBuff = reMsg.GetInt();
                            break;
                        }
                    }
                    break;
                case -1:
                    tips = "升级技能,失败,错误代码-1";
                    break;
                case -2:
                    tips = "升级技能,服务器错误,错误代码-2";
                    break;
                case -3:
                    tips = "该技能尚未学习";
                    break;
                case -4:
                    tips = "角色等级不满足";
                    break;
                case -5:
                    tips = "需求数值不满足";
                    break;
                case -6:
                    tips = "该技能已经满级";
                    break;
            }
            if (tips != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, false));
            }
        }
    }
    #endregion

    #region 角色威望系统
    /// <summary>初始话威望等级信息</summary>
    public void InitShengWangLevel(bool isReq, Message reMsg)
    {
        // Request sends message 1012 with a 0 byte. Code 0 reads the shop-refresh flag, the
        // reputation values, and two counted (attribute byte, value int) lists for the current and
        // next level.
        if (isReq)
        {
            Message msg = new Message(1012);
            msg.PutByte(0);
            msg.Send(); msg = null;
            MessageHandler.EnableSendingStatus(11012);
        }
        else
        {
            if (reMsg != null)
            {
                string msg = null;
                short result = reMsg.GetShort();
                Debuger.Log("初始化威望等级信息=====：" + result);
                switch (result)
                {
                    case 0:
                        byte isNeedUpdateNPCSell = reMsg.GetByte();
                        // Only a flag of 1 marks the NPC shop for refresh; 0 leaves the existing
                        // mark alone.
                        if (isNeedUpdateNPCSell == 1)
                        {
                            BusinessManager.isNeedUpdateNPCSell = true;
                        }
                        player.iShengWang = reMsg.GetInt();
                        player.iShengWangLevel = reMsg.GetShort();
                        player.strShengWangName = reMsg.GetString();
                        player.iCurShengWang = reMsg.GetInt();
                        player.iUpdateShengWang = reMsg.GetInt();
                        player.curShengWangAttr = new Dictionary<byte, int>();
                        short curAttrLength = reMsg.GetShort();
                        for (int i = 0; i < curAttrLength; i++)
                        {
                            byte attrType = reMsg.GetByte();
                            int attrValue = reMsg.GetInt();
                            // Dictionary.Add throws if the same attribute type appears twice in
                            // one list.
                            player.curShengWangAttr.Add(attrType, attrValue);
                        }
                        player.nextShengWangAttr = new Dictionary<byte, int>();
                        short nextAttrLength = reMsg.GetShort();
                        for (int i = 0; i < nextAttrLength; i++)
                        {
                            byte attrType = reMsg.GetByte();
                            int attrValue = reMsg.GetInt();
                            player.nextShengWangAttr.Add(attrType, attrValue);
                        }
                        break;
                    case -1:
                        msg = "初始化威望等级信息，失败！（错误码：-1）";
                        break;
                    case -2:
                        msg = "初始化威望等级信息，服务器错误！（错误码：-2）";
                        break;
                }
                if (msg != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, msg, CommonText.textColors[7], false));
                }
            }
        }
    }
    #endregion

    #region 绑定账号
    /// <summary>
    /// Asks whether to recharge, handing the answer to a RechargeQuestion handler.
    /// </summary>
    public void HandleDiamondNotEnough()
    {
        RechargeQuestion lh = new RechargeQuestion();
        QuestionGUI gui = new QuestionGUI("您的钻石数量不足，是否马上充值？", lh, "充值", "取消", false, -1f, true);
        Control.guiManager.OpenGUI(gui);
    }

    /// <summary>
    /// Opens the recharge list only when payment is enabled in Config; otherwise shows a "not
    /// available" notice.
    /// </summary>
    public void HandleRecharge()
    {
        if (Config.enablePay)
        {
            Control.rechargeManager.GetRechargeList(true, null);
        }
        else
        {
            Control.guiManager.OpenGUI(new ShowInfoGUI("亲，充值功能暂未开放！", null));
        }
    }

    /// <summary>
    /// Opens the purchase screen on the stamina tab; the gold and silver variants below differ only
    /// in the tab type.
    /// </summary>
    public void HandleAddTiLi()
    {
        Control.guiManager.OpenGUI(new TiLiMainGUI((int)EnumManager.EnumFastBuyType.Tili));
    }

    public void HandleAddDiamond()
    {
        // Adding diamonds is the same as recharging.
        Control.playerManager.HandleRecharge();
    }

    public void HandleAddJinBi()
    {
        Control.guiManager.OpenGUI(new TiLiMainGUI((int)EnumManager.EnumFastBuyType.JinBi));
    }

    public void HandleAddYinBi()
    {
        Control.guiManager.OpenGUI(new TiLiMainGUI((int)EnumManager.EnumFastBuyType.YinBi));
    }
    /// <summary>
    /// 处理绑定账号
    /// </summary>
    public void BindingAccount(bool isReq, string strEmail, string strVcode, Message reMsg)
    {
        // Request sends message 510 with email and code. Result 1 means the binding succeeded, 0
        // means a code was sent and the code button is enabled again, and each negative code shows
        // a tip.
        if (isReq)
        {
            Message msg = new Message(510);
            msg.PutString(strEmail);
            msg.PutString(strVcode);
            msg.Send(); msg = null;
            MessageHandler.EnableSendingStatus(10510);
        }
        else
        {
            if (reMsg != null)
            {
                string msg = null;
                short result = reMsg.GetShort();
                BindingAccountGUI gui = (BindingAccountGUI)Control.guiManager.FindGUI((int)GuiID.BindingAccountGUI);
                switch (result)
                {
                    case 1:
                        if (gui != null)
                        {
                            gui.BinDingSuccess();
                        }
                        Control.guiManager.OpenGUI(new ShowInfoGUI("账号绑定成功！", null));
                        break;
                    case 0:
                        string msg2 = "验证码发送成功！\n\n请尽快前往绑定邮箱提取！\n（<color=red>不要退出游戏哦~☺</color>）";
                        if (gui != null)
                        {
                            gui.SetGetCodeBtnEnable();
                        }
                        Control.guiManager.OpenGUI(new ShowInfoGUI(msg2, null));
                        break;
                    case -1:
                        msg = "操作失败！";
                        break;
                    case -2:
                        msg = "服务器错误！";
                        break;
                    case -3:
                        msg = "邮箱验证失败！";
                        break;
                    case -4:
                        msg = "邮箱格式错误！";
                        break;
                    case -5:
                        msg = "该邮箱已绑定其他账号！";
                        break;
                    case -11:
                        msg = "账号绑定失败！";
                        break;
                    case -12:
                        msg = "验证码错误或已过期！";
                        break;
                    case -13:
                        msg = "该账号已绑定邮箱！";
                        break;
                    case -14:
                        msg = "请求过于频繁，请稍后再试!";
                        break;
                }
                if (msg != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, msg, CommonText.textColors[10], false));
                }
            }
        }
    }

    /// <summary>
    /// 处理解绑账号
    /// </summary>
    public void UnBindingAccount(bool isReq, string strVcode, Message reMsg)
    {
        // Request sends message 511 with the code. Result 1 clears the stored email, closes the
        // binding screen and shows a success tip; 0 means a code was sent; negative codes show a
        // tip.
        if (isReq)
        {
            Message msg = new Message(511);
            msg.PutString(strVcode);
            msg.Send(); msg = null;
            MessageHandler.EnableSendingStatus(10511);
        }
        else
        {
            if (reMsg != null)
            {
                string msg = null;
                short result = reMsg.GetShort();
                BindingAccountGUI gui = (BindingAccountGUI)Control.guiManager.FindGUI((int)GuiID.BindingAccountGUI);
                switch (result)
                {
                    case 1:
                        msg = "账号解绑成功!";
                        strBindingEmail = null;
                        Control.guiManager.CloseGUI((int)GuiID.BindingAccountGUI);
                        break;
                    case 0:
                        if (gui != null)
                        {
                            gui.SetGetCodeBtnEnable();
                        }
                        string msg2 = "解绑验证码发送成功！\n\n请尽快前往绑定邮箱提取！\n（<color=red>不要退出游戏哦~☺</color>）";
                        Control.guiManager.OpenGUI(new ShowInfoGUI(msg2, null));
                        break;
                    case -1:
                        msg = "操作失败！";
                        break;
                    case -2:
                        msg = "服务器错误！";
                        break;
                    case -3:
                        msg = "验证码获取失败!";
                        break;
                    case -11:
                        msg = "解绑失败!";
                        break;
                    case -12:
                        msg = "验证码错误或已过期!";
                        break;
                    case -13:
                        msg = "该账号未绑定邮箱!";
                        break;
                    case -14:
                        msg = "请求过于频繁，请稍后再试!";
                        break;
                }
                if (msg != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, msg, false));
                }
            }
        }
    }

    #endregion

    #region 同步某玩家时装
    /// <summary>
    /// 处理时装同步
    /// </summary>
    public void HandleFashionDressSyn(Message reMsg)
    {
        // Applies another player's fashion change to that unit's model. Type 1 applies the sent
        // model to the part for the given position. Type 0 restores the default for that part from
        // the profession's template, or clears the "xy" and "cb" parts. Other types change
        // nothing.
        if (reMsg == null)
        {
            return;
        }
        // All fields are read before the self check, and the local player's own change is skipped
        // because the role id matches player.id.
        int roleId = (int)reMsg.GetLong();
        byte profession = reMsg.GetByte();
        byte position = reMsg.GetByte();
        byte type = reMsg.GetByte();
        string fashionModel = reMsg.GetString();
        if (roleId == player.id)
        {
            return;
        }
        DomeUnitCore unit = DomeSceneCore.Instance.GetUnitByKeyid(roleId);
        if (unit != null)
        {
            if (type == 1)
            {
                CharacterDownloader.ModifyCharacterElement(ref unit.elements, fashionModel, string.Empty);
                CharacterDownloader.ChangeCharacterElement(new int[] { roleId }, new GameObject[] { unit.GameObject }, unit.elements, CharacterElement.GetElementCategory(position));
            }
            else if (type == 0)
            {
                // The template is found by profession; CanCreateRoleList must not be null for this
                // path.
                for (int i = 0; i < CanCreateRoleList.Count; i++)
                {
                    if (CanCreateRoleList[i].iProfession == profession)
                    {
                        switch ((FashionManager.FashionPositionEnum)position)
                        {
                            case FashionManager.FashionPositionEnum.hat:
                                string hatModel = CanCreateRoleList[i].strHatModel;
                                Debuger.LogError("原始发型: " + hatModel);
                                CharacterDownloader.ModifyCharacterElement(ref unit.elements, hatModel, string.Empty);
                                CharacterDownloader.ChangeCharacterElement(new int[] { roleId }, new GameObject[] { unit.GameObject }, unit.elements, "tb");
                                break;
                            case FashionManager.FashionPositionEnum.cloth:
                                string clothModel = CanCreateRoleList[i].strClothesModel;
                                Debuger.LogError("原始衣服: " + clothModel);
                                CharacterDownloader.ModifyCharacterElement(ref unit.elements, clothModel, string.Empty);
                                CharacterDownloader.ChangeCharacterElement(new int[] { roleId }, new GameObject[] { unit.GameObject }, unit.elements, "yf");
                                break;
                            case FashionManager.FashionPositionEnum.luckyCloud:
                                // Lucky cloud and wing have no template model, so their parts are
                                // set to an empty model instead.
                                string luckyCloudModel = string.Empty;
                                CharacterDownloader.ModifyCharacterElement(ref unit.elements, luckyCloudModel, "xy");
                                CharacterDownloader.ChangeCharacterElement(new int[] { roleId }, new GameObject[] { unit.GameObject }, unit.elements, "xy");
                                break;
                            case FashionManager.FashionPositionEnum.weapon:
                                string strWeaponModel = CanCreateRoleList[i].strWeaponModel;
                                Debuger.LogError("原始武器: " + strWeaponModel);
                                CharacterDownloader.ModifyCharacterElement(ref unit.elements, strWeaponModel, string.Empty);
                                CharacterDownloader.ChangeCharacterElement(new int[] { roleId }, new GameObject[] { unit.GameObject }, unit.elements, "wq");
                                break;
                            case FashionManager.FashionPositionEnum.wing:
                                string wingModel = string.Empty;
                                CharacterDownloader.ModifyCharacterElement(ref unit.elements, wingModel, "cb");
                                CharacterDownloader.ChangeCharacterElement(new int[] { roleId }, new GameObject[] { unit.GameObject }, unit.elements, "cb");
                                break;
                        }
                        break;
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Clears session state between logins: icon textures are freed before their references are
    /// dropped, and caches for rename cost, stamina, reputation, combat power, skills and purchase
    /// offers are emptied.
    /// </summary>
    public void Reset()
    {
        isInScene = true;//场景逻辑初始化状态恢复
        if (player.texPhoto != null)
        {
            Resource.FreeIcon(player.strIcon);
            player.texPhoto = null;
        }
        if (allRoleGameObjDic != null)
        {
            allRoleGameObjDic.Clear();
            allRoleGameObjDic = null;
        }
        // The preview dictionary is replaced with an empty one, so later ContainsKey calls need no
        // null check.
        allRoleGameObjDic = new Dictionary<string, GameObject>();

        if (allTipsByLevel != null)
        {
            allTipsByLevel.Clear();
            allTipsByLevel = null;
        }

        modifyPlayerNameCost = null;
        isHaveRequestTiLi = false;
        player.iShengWang = 0;
        player.iShengWangLevel = 0;
        player.strShengWangName = string.Empty;
        player.iCurShengWang = 0;
        player.iUpdateShengWang = 0;
        player.curShengWangAttr = null;
        player.nextShengWangAttr = null;
        // Both combat power values go to 0, so the next attribute read shows no change popup until
        // InitPlayerAttribute sets a new baseline.
        player.iPlayerStoreZhanLi = 0;			//角色战斗力
        player.iPlayerTotalZhanLi = 0;
        ForceChangeGUI.Instance.Close();
        if (playerSkills != null)
        {
            // A skill icon is freed only when its texture was loaded.
            for (int i = 0; i < playerSkills.Length; i++)
            {
                if (playerSkills[i] != null)
                {
                    if (playerSkills[i].texPicture != null)
                    {
                        Resource.FreeIcon(playerSkills[i].strIcon);
                    }
                }
            }
        }
        playerSkills = null;
        dicBuyShuZhiInfo = null;
    }
    public void HandleDivorceStuck(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2301);
            // Sends the scene core's id of the player unit with message 2301; only a failed reply
            // produces a tip.
            msg.PutLong(SceneManager.sceneCore.uRefid);
            msg.Send(); msg = null;
        }
        else
        {
            int result = reMsg.GetShort();
            if (result != 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "脱离卡死失败,请重试", Color.red, false));
            }
        }
    }
	public void HandleCheckNetwrok(bool isReq, Message reMsg)
	{
		if(isReq)
		{
			Message msg = new Message(507);
			msg.Send(); msg = null;
			lSendTime = Utils.GetMatchTime();
		}else
		{
			// Example: a send at 1000 and a reply at 1080 give 80 in GetMatchTime units.
			lCurrNetwork = Utils.GetMatchTime() - lSendTime;
		}
	}

    /// <summary>
    /// Another player's profile as read by RequestOtherPlayerData; the static targetPlayerData is
    /// replaced by each successful reply.
    /// </summary>
    public class TargetPlayerData
    {
        #region 角色基础数据
        public int id;						//id
        public int iProfessor;				//职业
        public string strName;				//名字
        public byte bSex;					//性别
        public string strBaseModle;			//资源名字
        public string strBaseModle_TouBu;			//资源名字
        public string strBaseModle_ShenTi;			//资源名字
        public string strBaseModle_WuQi;			//资源名字

        public byte bCamp;					//角色阵营
        public string strGongHuiName;       //公会名称
        public int iVipLevel;				//vip等级
        public int iPlayerLevel;				//角色1等级
        public int iPlayerTotalZhanLi;		//角色1战斗力
        public int iEuqipScore;				//角色1装备评分
        public int iFashionDressScore;		//角色1时装评分
        /// <summary>
        /// One entry per equipment slot, empty Props for slots with nothing worn.
        /// </summary>
        public Props[] dressEquip;				//装备列表
        /// <summary>
        /// One entry per fashion position, each holding its 1-based position.
        /// </summary>
        public Props[] dressFashion;			//时装列表
        public List<string> listTagetAttr;				//角色属性值
        public List<string> listSelfAttr;				//角色属性值（己方）
        /// <summary>
        /// 1 when the own value is higher, -1 when lower, 0 when equal, aligned by index with the
        /// two attribute text lists.
        /// </summary>
        public List<short> listCompareResult;
        #endregion
    }
}
