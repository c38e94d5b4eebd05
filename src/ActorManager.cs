using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

/// <summary>
/// 角色管理: the scene's actors beside DomeSceneCore's units (fighting actors by actor id, drops
/// by loot id, the move-target marker) and the role models of the select and create screens. It
/// ends a scene load once the first actors are born, and frees a role's or an account's data
/// when the player leaves it. Lives on its own object that level loads keep.
/// </summary>
public class ActorManager : MonoBehaviour
{
	public static Dictionary<long, MilitaryState> allMilitaryActor = new Dictionary<long, MilitaryState>();
	public static Dictionary<long, DropState> allDropActor = new Dictionary<long, DropState>();

	//点击移动的目标标记
	public GameObject moveTarget;

	private Control control;
	//选人界面正在加载的模型
	private CreateRoleSyncState createRoleState;
	private bool isCreateRoleLoading;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void SetControl(Control control)
	{
		this.control = control;
	}

	/// <summary>
	/// Builds the asked-for role model once its assets are in: the shared downloader is free on
	/// those screens, as no scene actors are being born.
	/// </summary>
	void Update()
	{
		if (createRoleState == null || !createRoleState.isload)
		{
			return;
		}
		CharacterDownloader downloader = AssetManager.characterDownloader;
		if (!isCreateRoleLoading)
		{
			Dictionary<string, CharacterElement> elements = createRoleState.extraElements.Count > 0 ? createRoleState.extraElements : createRoleState.elements;
			isCreateRoleLoading = downloader.DownloadCharacter(createRoleState.baseModelName, null, elements, createRoleState.position, createRoleState.dir);
			if (!isCreateRoleLoading)
			{
				// No model to show: the screen need not wait for it.
				createRoleState.isload = false;
				createRoleState = null;
				SetRoleUIEnable();
			}
		}
		else if (downloader.IsDone())
		{
			ShowCreateRoleModel(downloader.GetCurrCharacterObject(-1));
		}
	}

	public void SetCreateRoleSyncState(CreateRoleSyncState state)
	{
		createRoleState = state;
		isCreateRoleLoading = false;
	}

	//显示加载好的职业模型, 选人/创建界面恢复响应
	private void ShowCreateRoleModel(GameObject model)
	{
		CreateRoleSyncState state = createRoleState;
		createRoleState = null;
		isCreateRoleLoading = false;
		state.isload = false;
		if (model == null)
		{
			SetRoleUIEnable();
			return;
		}

		model.name = state.strProfessionName;
		model.transform.localScale = state.scale;
		PlayerManager.vectPos = state.position;
		PlayerManager.vectDir = state.dir;
		PlayerManager.allRoleGameObjDic[state.strProfessionName] = model;
		PlayerManager.curShowRoleGameObj = model;
		SetRoleUIEnable();
	}

	private void SetRoleUIEnable()
	{
		SelectRoleGUI selectR = (SelectRoleGUI)Control.guiManager.FindGUI((int)GuiID.SelectRoleGUI);
		CreateRoleGUI createR = (CreateRoleGUI)Control.guiManager.FindGUI((int)GuiID.CreateRoleGUI);
		if (selectR != null)
		{
			selectR.SetUIEnable(true);
		}
		else if (createR != null)
		{
			createR.SetUIEnable(true);
		}
	}

	public void CreateMoveTarget()
	{
		if (!moveTarget)
		{
			moveTarget = new GameObject("MoveTarget");
			moveTarget.SetActive(false);
		}
	}

	/// <summary>
	/// The local player and the first-born actors are in: the scene is ready, its frame clock
	/// starts, the jump points are placed and the game loop begins.
	/// </summary>
	public void HandleFinishFirstBorn()
	{
		SceneManager.isReady = true;
		Control.sceneManager.OnLoadSceneOver();
		Control.sceneManager.FadeInOut(true);
		TransmitManager.InitSceneJumpPoint();
		Control.gameStatus = Control.STATUS_GAMELOOP;
	}

	public void SetDropDestroy(long id)
	{
		DropState drop;
		if (allDropActor.TryGetValue(id, out drop))
		{
			allDropActor.Remove(id);
			drop.DestroySelf();
		}
	}

	//删除场景中的所有角色模型
	public void DeleteAllActor()
	{
		if (SceneManager.sceneCore != null)
		{
			foreach (DomeUnitCore unit in SceneManager.sceneCore.GetAllUnits())
			{
				Destroy(unit.GameObject);
			}
		}
		foreach (MilitaryState actor in allMilitaryActor.Values)
		{
			Destroy(actor.gameObject);
		}
		allMilitaryActor.Clear();
		foreach (DropState drop in allDropActor.Values)
		{
			drop.DestroySelf();
		}
		allDropActor.Clear();
		Destroy(moveTarget);
	}

	/// <summary>
	/// 退出角色: every manager drops the data of the role in play, so the next role starts clean.
	/// The fashion manager goes first: it writes the role's outfit back into the role list.
	/// </summary>
	public void FreeData()
	{
		createRoleState = null;
		isCreateRoleLoading = false;

		Control.fashionManager.Reset();
		Control.playerManager.Reset();
		PlayerManager.petManager.FreeData();
		PlayerManager.mountManager.FreeData();
		Control.packageManager.Reset();
		Control.equipmentManager.Reset();
		Control.heroSoulManager.Reset();
		Control.dailyLoginManager.Reset();
		Control.vipManager.Reset();
		Control.businessManager.Reset();
		Control.mysteryShopManager.Reset();
		Control.rechargeManager.Reset();
		Control.rechargeAwardsManager.Reset();
		Control.noviceGuideManager.Reset();
		Control.taskManager.Clear();
		Control.npcManager.Reset();
		Control.arenaManager.Reset();
		Control.athleticsTeamManager.Reset();
		Control.gmSystemManager.ClearGM();
		MagicWeaponManager.Reset();
		GuildManager.Reset();
		RankManager.Reset();
		ChatSystemManager.Reset();
		MailManager.Reset();
		HonorManager.Reset();
		SocialManager.Reset();
		TeamManager.FreeData();
		FubenManager.ClearFubenInfo();
		TowerGUI.ClearTowerInfo();
	}

	/// <summary>
	/// 退出账号: logs out, frees the role and the scene, leaves the scene and goes back to login
	/// (the login window, or the logo screen when the channel SDK signs in).
	/// </summary>
	public void QuitAccountFreeData()
	{
		Control.messageHandler.Logout();
		LeaveToLogin();
		if (Config.enableLogin)
		{
			Control.gameStatus = Control.STATUS_LOGO;
		}
		else
		{
			control.DoLogin();
		}
	}

	//回到选服: 断开游戏服, 释放数据, 打开选服界面
	public void BackToSelectServer()
	{
		LeaveToLogin();
		Control.guiManager.OpenGUI(new ServerFirstChoiceGUI(false));
	}

	/// <summary>
	/// Closes the game server's connection, frees the role and the scene and loads the login level.
	/// The next login asks for its own role list and has no role in play yet.
	/// </summary>
	void LeaveToLogin()
	{
		Control.netManager.CloseConnect();
		FreeData();
		Control.sceneManager.FreeScene();
		PlayerManager.AlreadyCreateRoleList = null;
		PlayerManager.CanCreateRoleList = null;
		Control.messageHandler.SetRoleID(0);
		Application.LoadLevel("Login");
	}
}
