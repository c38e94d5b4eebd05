/*
 * Holds the spawn data for a combat-capable unit and, once its model has loaded, turns that
 * GameObject into a registered scene unit. OnCharacterLoad places and orients the model, then
 * branches on bigType. Each kind gets its own tag and layer. Players, monsters, towers, pets and
 * statues are built through DomeUnitBuilder, given a CombatPartComponent, filled by SetUnitData
 * and appended to the fight manager's actor list, while NPCs go to the NPC manager instead.
 * SetUnitData ends by copying combatPart, so stats written by SetAttr reach the unit only if
 * SetAttr runs before the model loads. The static needFindMaster table links pets and masters that
 * load in either order.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

public class MilitaryBornSync : BornSync
{
    

    public int bProfession = 3;
    /// <summary>
    /// Scales the loaded model through Utils.ZoomGameObject at the end of OnCharacterLoad and is
    /// stored on the unit as fBodyScale.
    /// </summary>
    public float fSize = 1.0f;
    public float fFigureRadius = 0.5f;
    public float fRealScale = 1.0f;
    public float fVisualScale = 1.0f;

    public int iBaseId;

    public int iMaster;

	public int iLevel;

    /// <summary>
    /// When true, SetUnitData plays the born effect bundle and monsters play the "chusheng"
    /// animation; when false both are skipped.
    /// </summary>
    public bool IsNewBorn = true;

    public long iTeamId;

    public string strAiScript = "PlayerAi.ai";

    public string strIcon;

    public string eventName;

    public short iCamp;

    public float fAlbertRange;
    public float fChaseRange;

    public Vector3[] patrols;

    public int[] skills;

    /// <summary>
    /// Created in the constructor so SetAttr can write into it without a null check; its values are
    /// copied onto the unit as the last step of SetUnitData.
    /// </summary>
    public CombatPartComponent combatPart;

    /// <summary>
    /// Raw ids; SetUnitData maps each through the skill manager and applies it to the unit's Status
    /// only when it is greater than zero.
    /// </summary>
    public int idamageVisual;
    public int iDeathVisual;

    public bool isSetLocalPlayerData = false;

    /// <summary>
    /// If set, OnCharacterLoad applies a death action to the built unit right after loading,
    /// stamped with the current self frame number.
    /// </summary>
    public bool IsDead;

    public byte bProfessionCamp = 0;
    public string strCampDuty = string.Empty;
    public string strMagicWeaponModel = string.Empty;
    public short sMagicWeaponLevel = 0;
    public byte bVipLevel = 0;

    public long lGuildId = 0;
    public string strGuildName = string.Empty;
    public string strGuildDuty = string.Empty;
    public int iGuildFlag = 0;
    public string strGuildFlagIcon = string.Empty;

    /// <summary>
    /// Raw ids; SetUnitData maps all of these except iBornAction through
    /// skillManager.GetVisualEffect before storing them on the unit.
    /// </summary>
    public int iBlindVisual = 0;
    public int iBornVisual = 0;
    public int iBornAction = 0;
    public int iHitVisual = 0;
    public int iNormalDeathVisual = 0;
    public int iCritDeathVisual = 0;

    public string[] strTitleName;
    public string[] strTitleIcon;

    /// <summary>
    /// talk, function and func_flags are read only by the NPC branch, which passes them to the
    /// NPCState's npc.
    /// </summary>
    public string talk;

    public string function;

    public string func_flags;

    public MilitaryBornSync()
    {
        combatPart = new CombatPartComponent();
    }

    public bool isNormalPet = true;

    /// <summary>
    /// Keyed by master id, holds a pet unit that loaded before its master. A loading player with a
    /// pending entry under its id names that pet and removes the entry. A loading pet whose master
    /// already has an entry removes the older pet unit from the scene first, so each master has at
    /// most one pending pet.
    /// </summary>
    public static Dictionary<int, DomeUnitCore> needFindMaster = new Dictionary<int, DomeUnitCore>();

    /// <summary>
    /// Writes every current and base combat stat from the frame update message into combatPart; a
    /// null message leaves combatPart untouched.
    /// </summary>
    public void SetAttr(flatmsg.sharemsg.FrameUpdateResUnitAttr attr)
    {
        if (attr == null)
        {
            return;
        }

        combatPart.iCurrHp			= attr.ShengMing;
        combatPart.iMaxHp			= attr.MaxShengming;
        combatPart.iCurrEnergy		= attr.NengLiang;
        combatPart.iMaxEnergy		= attr.MaxNengliang;
        combatPart.iRecoveryHp		= attr.ShengmingHuifu;
        combatPart.iAttack			= attr.GongJi;
        combatPart.iDefense			= attr.FangYu;
        combatPart.iPoFang			= attr.PoFang;
        combatPart.iCrit			= attr.BaoJi;
        combatPart.iTenacity		= attr.RenXing;
        combatPart.iHit				= attr.MingZhong;
        combatPart.iDodge			= attr.ShanBi;
        combatPart.fMoveSpeed		= attr.YidongSudu;
        combatPart.iRecoveryEnergy  = attr.NengliangHuifu;
        combatPart.fAttackRecHp		= attr.GongjiXixue;
        combatPart.iAttackRecEnergy = attr.GongjiJuneng;
        combatPart.fCritHurtRate	= attr.BaojiShanghai;
        combatPart.fHarmAddRate		= attr.ShanghaiJiacheng;
        combatPart.fHarmRedRate		= attr.ShanghaiJianmian;
        combatPart.fReduceSkillCold = attr.JinengLengque;

        combatPart.fAttackInterval  = attr.GongjiPinlv;
        combatPart.iDefenseNeed     = attr.FangyuXuqiu;
        combatPart.iCritNeed = attr.BaojiXuqiu;
        combatPart.iDodgeNeed = attr.ShanbiXuqiu;

        ////--------------------------------基础属性-------------------------------------------------
        combatPart.iBaseHp = attr.JichuShengming;
        combatPart.iBaseEnergy = attr.JichuNengliang;
        combatPart.iBaseRecoveryHp = attr.JichuShengmingHuifu;
        combatPart.iBaseAttack = attr.JichuGongji;
        combatPart.iBaseDefense = attr.JichuFangyu;
        combatPart.iBasePoFang = attr.JichuPofang;
        combatPart.iBaseCrit = attr.JichuBaoji;
        combatPart.iBaseTenacity = attr.JichuRenxing;
        combatPart.iBaseHit = attr.JichuMingzhong;
        combatPart.iBaseDodge = attr.JichuShanbi;
        combatPart.fBaseMoveSpeed = attr.JichuYidongSudu;
        combatPart.iBaseRecoveryEnergy = attr.JichuNengliangHuifu;
        combatPart.fBaseAttackRecHp = attr.JichuGongjiXixue;
        combatPart.iBaseAttackRecEnergy = attr.JichuGongjiJuneng;
        combatPart.fBaseCritHurtRate = attr.JichuBaojiShanghai;
        combatPart.fBaseHarmAddRate = attr.JichuShanghaiJiacheng;
        combatPart.fBaseHarmRedRate = attr.JichuShanghaiJianmian;
        combatPart.fBaseReduceSkillCold = attr.JichuJinengLengque;
        combatPart.fBaseAttackInterval = attr.JichuGongjiPinlv;
    }

    /// <summary>
    /// Returns at once on a null model; target stays null for NPCs and unlisted types, which also
    /// skips the death handling at the end.
    /// </summary>
    public override void OnCharacterLoad(GameObject character)
    {
        if (character == null)
        {
            return;
        }
        character.name = strName;

        // bornPos is snapped to the terrain in place, so the adjusted position is also what
        // SetUnitData later stores as originPos.
        Utils.GetTerrainPos(ref bornPos);
        character.transform.position = bornPos;

        // bornDir is used as a forward vector unless isEulerAngles is set, in which case it holds
        // Euler angles.
        if (!isEulerAngles)
        {
            character.transform.forward = bornDir;
        }
        else
        {
            character.transform.eulerAngles = bornDir;
        }

        DomeUnitCore target = null;
        StatueBaseComponent statue = null;

        switch (bigType)
        {
            case EUnitType.EPlayer:
            case EUnitType.EVirtualPlayer:
                {
                    character.layer = 8;
                    character.tag = "Player";

                    // The combat component is added before SetUnitData, whose last step copies
                    // combatPart into unit.CombatPart, and before InitComponent.
                    target = DomeUnitBuilder.BuildUnit(iRealId, iBaseId, bigType, iCamp, character, 0);
                    target.AddComponent<CombatPartComponent>();
                    MilitaryBornSync.SetUnitData(ref target, this);
					target.InitComponent();
					
					// Only the local player wires up scene streaming, the arrow finder, joystick,
					// move target, camera, minimap and the PlayerManager shortcuts; other players
					// skip this block.
					if (iRealId == SceneManager.sceneCore.LocalPlayerId) {
						SceneInfo sceneInfo = GameObject.FindObjectOfType<SceneInfo> ();
						if (sceneInfo) {
							sceneInfo.SetScene (character.transform, SceneLoadMode.BaseArea, 150);
						}

						if (Control.sceneManager.SceneLimit (SceneManager.EnumSceneLimitType.ShowArrow)) {
							target.AddComponent<FindMonsterComponent> ();
						}

						Control.inputManager.SetJoystickObject (true);
						Control.actorManager.CreateMoveTarget ();
						Control.assetManager.FinishLoadLocalPlayer ();
						Control.sceneManager.SetCameraTarget (character.transform);
						PlayerManager.playerGameObject = character;
						PlayerManager.playerPos = target.GetComponent<PositionComponent> ();
						PlayerManager.playerState = target;
						PlayerManager.playerFightAttr = target.CombatPart;
						bVipLevel = (byte)VIPManager.iPlayerVIPLevel;
						Control.playerManager.InitSkillData ();

						Control.sceneManager.miniMap.SetPlayer (character.transform);
					}

					DomeSceneCore.fightManager.Actors.AddLast(target);

					// A pet that loaded before this player waits under the player's id; it now
					// takes the player's name as master name and leaves the table.
					if (needFindMaster.ContainsKey(iRealId))
					{
						needFindMaster[iRealId].Draw.ModifyMasterName(strName);
						needFindMaster.Remove(iRealId);
					}

					// Outside ordinary EScene scenes, players are also registered with the
					// athletics team manager.
					if (SceneManager.sceneCore.eSceneType != ESceneType.EScene)
					{
						Control.athleticsTeamManager.SetAthletics(target);
					}

                    Control.sceneManager.miniMap.AddPlayer(target);
                }
                break;
            case EUnitType.EMonster:
                {
                    character.tag = "Monster";
					// TollGate and EBoss monsters share layer 17 with towers and statues; every
					// other monster uses layer 10.
					if (smallType == (int)ComponentEngine.EMonsterType.TollGate ||
						smallType == (int)ComponentEngine.EMonsterType.EBoss)
					{
						character.layer = 17;
					}
					else
					{
						character.layer = 10;
					}
                    
                    // Looks for an Animation on the root, then in the children, and sets it to
                    // keep animating while off-screen.
                    Animation anim = character.GetComponent<Animation>();

                    if (!anim)
                    {
                        anim = character.GetComponentInChildren<Animation>();
                    }

                    if (anim)
                    {
                        anim.cullingType = AnimationCullingType.AlwaysAnimate;
                    }

                    target = DomeUnitBuilder.BuildMonsterUnit(iRealId, bigType, iCamp, character, smallType);
                    target.AddComponent<CombatPartComponent>();
                    MilitaryBornSync.SetUnitData(ref target, this);
                    // Only the monster branch builds skill data from the skills array.
                    MilitaryBornSync.InitSkillData(ref target, this);
					target.InitComponent();

                    Utils.ChangeSkinTexture(character, strSkinTex);
                    Utils.ChangeSkinColor(character, skinColor);

					if (IsNewBorn) {
						target.Action.PlaySpecifiedAnimation ("chusheng", 0, false, 1f);
					}
						
					DomeSceneCore.fightManager.Actors.AddLast(target);

                    Control.sceneManager.miniMap.AddMonster(target);
                }
                break;
            case EUnitType.ETower:
                {
                    character.tag = "Tower";
					character.layer = 17;

					target = DomeUnitBuilder.BuildMonsterUnit(iRealId, bigType, iCamp, character, 0);
					target.AddComponent<CombatPartComponent>();
					MilitaryBornSync.SetUnitData(ref target, this);
					target.InitComponent();

                    // Towers whose model name contains "youhunzhita" also get a
                    // StatueBaseComponent with the "cj_fangyuta_dizuo" base model.
                    if (strModelName.Contains("youhunzhita"))
                    {
						statue = target.AddComponent<StatueBaseComponent>();
						statue.SetModel("cj_fangyuta_dizuo", false);
                    }

					DomeSceneCore.fightManager.Actors.AddLast(target);

                    Control.sceneManager.miniMap.AddTower(target);
                }
                break;
            case EUnitType.EPet:
                {
                    // For pets the incoming iBaseId holds the master's id; it is moved to iMaster
                    // and cleared, so the unit ends up with iBaseId 0.
                    iMaster = iBaseId;
                    iBaseId = 0;
                    character.tag = "Daemon";
					character.layer = 16;

                    target = DomeUnitBuilder.BuildMonsterUnit(iRealId, bigType, iCamp, character, 0);
                    target.AddComponent<CombatPartComponent>();

					// Removing the older waiting pet here also removes the key, so the Add further
					// down cannot hit a duplicate key for this master.
					if (needFindMaster.ContainsKey(iMaster)) {
						DomeSceneCore.Instance.RemoveUnit(needFindMaster[iMaster].iRealId);
						needFindMaster.Remove(iMaster);
					}	

                    MilitaryBornSync.SetUnitData(ref target, this);
                    target.InitComponent();
				
					DomeSceneCore.fightManager.Actors.AddLast(target);
					
                    // If the master is already in the scene, the pet takes its name and becomes
                    // the current pet when the master is the local player; otherwise it waits in
                    // needFindMaster until the master loads.
                    DomeUnitCore master = DomeSceneCore.Instance.GetUnitByKeyid(iMaster);
                    if (master != null)
                    {
                        if (master.iRealId == DomeSceneCore.Instance.LocalPlayerId)
                        {
                            PetManager.currPetState = target;
                        }

                        target.Draw.ModifyMasterName(master.strName);
                    }
                    else
                    {
						needFindMaster.Add(iMaster, target);
                    }

                    Utils.ChangeSkinColor(character, skinColor);
                }
                break;
            case EUnitType.ENpc:
                {
					character.tag = "NPC";
					character.layer = 11;

					NPCState npcState = null;

					npcState = character.AddComponent<NPCState>();

					if (npcState != null)
					{
						npcState.npc.name = strName;
						npcState.npc.id = iBaseId;
						npcState.npc.SetFunction(function);
						npcState.npc.SetFunctionParam(func_flags);
						npcState.npc.talk = talk;
						npcState.npc.strPhoto = strIcon;
					}
					
					// The NPC is put on the minimap, checked for waypoints and given IdleSwitch
					// only when the NPC manager accepts it.
					if (Control.npcManager.AddNPC(iRealId, iBaseId, npcState))
					{
						Control.sceneManager.miniMap.AddNPC(npcState);
						Control.playerManager.CheckDoWaypoint(npcState.npc.id, npcState);
						character.AddComponent<IdleSwitch>();
					}
                }
                break;
            case EUnitType.EStatue:
                {
                    character.tag = "Tower";
                    character.layer = 17;

                    // Statues are set to scale 2 here, before Utils.ZoomGameObject applies fSize
                    // at the end of the method.
                    character.transform.localScale = Vector3.one * 2.0f;

                    // Every material on the root's own renderers gets the icon as its main
                    // texture; GetComponents searches only the root object, so child renderers
                    // keep their textures.
                    Texture2D icon = Resource.GetIcon("gw_diaoxiang", 1, 1, true, true);

                    if (icon)
                    {
                        Renderer[] renderers = character.GetComponents<Renderer>();
                        if (renderers != null && renderers.Length > 0)
                        {
                            for (int i = 0; i < renderers.Length; i++)
                            {
                                for (int j = 0; j < renderers[i].materials.Length; j++)
                                {
                                    renderers[i].materials[j].mainTexture = icon;
                                }
                            }
                        }
                    }

                    target = DomeUnitBuilder.BuildMonsterUnit(iRealId, bigType, iCamp, character, 0);
                    target.AddComponent<CombatPartComponent>();
                    MilitaryBornSync.SetUnitData(ref target, this);
                    target.InitComponent();

                    statue = target.AddComponent<StatueBaseComponent>();
                    statue.SetModel("cj_diaoxiangtaizi", true);

					DomeSceneCore.fightManager.Actors.AddLast(target);

                    Control.sceneManager.miniMap.AddTower(target);
                }
                break;
            default:
                break;
        }
        Utils.ZoomGameObject(character.transform, fSize);

        // A unit that was already dead when spawned gets a FrameDeathSync for the current self
        // frame number, so it enters its death state right after loading.
        if (IsDead && target != null)
        {
            FrameDeathSync frameDeath = new FrameDeathSync(target.iRealId, (uint)SceneManager.sceneCore.iCurrSelfFrameNumber);
            target.DoAction(frameDeath, SceneManager.sceneCore);
        }
    }

    /// <summary>
    /// Copies identity, appearance, guild and title fields from the spawn data to the unit. It then
    /// derives display settings: wing bone, name colors, effect bundles and death and damage
    /// visuals. Combat stats are copied last. unit is passed by ref, but only its members are
    /// written.
    /// </summary>
    public static void SetUnitData(ref DomeUnitCore unit, MilitaryBornSync data)
    {
        unit.iRealId = data.iRealId;
        unit.iTeamId = data.iTeamId;
        unit.strAiScript = data.strAiScript;
        unit.uType = data.bigType;
        unit.bCamp = data.iCamp;
        unit.iBaseId = data.iBaseId;
        unit.originPos = data.bornPos;
        unit.originFacing = data.bornDir;
        unit.strName = data.strName;
        unit.iLevel = data.iLevel;
        unit.strModel = data.strModelName;
        unit.strPhoto = data.strIcon;
        unit.isVisible = true;
        unit.fBodyScale = data.fSize;
        unit.bProfession = data.bProfession;
        unit.iSmallType = data.smallType;
        unit.bProfessionCamp = data.bProfessionCamp;
        unit.strCampDuty = data.strCampDuty;
        unit.strMagicWeaponModel = data.strMagicWeaponModel;
        unit.sMagicWeaponLevel = data.sMagicWeaponLevel;
        unit.bVipLevel = data.bVipLevel;
        unit.elements = data.elements;
        unit.lGuildId = data.lGuildId;
        unit.strGuildName = data.strGuildName;
        unit.strGuildDuty = data.strGuildDuty;
        unit.iGuildFlag = data.iGuildFlag;
        unit.strGuildFlagIcon = data.strGuildFlagIcon;
        unit.skinColor = data.skinColor;
        unit.strSkinTex = data.strSkinTex;
        unit.strTitleIcon = data.strTitleIcon;
        unit.strTitleName = data.strTitleName;

        // Effect ids are mapped through skillManager.GetVisualEffect, while iBornAction is stored
        // exactly as given.
        unit.iBlindVisual = Control.skillManager.GetVisualEffect(data.iBlindVisual);
        unit.iBornAction = data.iBornAction;
        unit.iBornAction = data.iBornAction;
        unit.iBornVisual = Control.skillManager.GetVisualEffect(data.iBornVisual);
        unit.iHitVisual = Control.skillManager.GetVisualEffect(data.iHitVisual);
        unit.iNormalDeathVisual = Control.skillManager.GetVisualEffect(data.iNormalDeathVisual);
        unit.iCritDeathVisual = Control.skillManager.GetVisualEffect(data.iCritDeathVisual);
        unit.isNormalPet = data.isNormalPet;

        // A "cb" element with a non-empty bundle name marks a wing: bundle "x" gives a bone named
        // "x(Clone)", the name Unity gives instantiated copies, which is looked up under the
        // unit's body.
        if (unit.elements != null && unit.elements.ContainsKey("cb") &&
            unit.elements["cb"].strAssetBundleName != string.Empty)
        {
            string strWingName = string.Format("{0}(Clone)", unit.elements["cb"].strAssetBundleName);

            unit.SetWingStatus(Utils.GetBodyBone(unit.GameObject, strWingName));
        }
        
        // The local player passes true as the last argument. Every other unit passes whether its
        // camp equals the local player's camp, plus the camp itself. That path reads
        // PlayerManager.playerState, which must already be set by the local player's load.
        if (unit.iRealId == SceneManager.sceneCore.LocalPlayerId)
        {
            unit.myNameColor = Utils.GetNameColor(unit.iRealId == SceneManager.sceneCore.LocalPlayerId, unit.uType, (EMonsterType)unit.iSmallType, true);
        }
        else
        {
            unit.myNameColor = Utils.GetNameColor(unit.iRealId == SceneManager.sceneCore.LocalPlayerId, unit.uType, (EMonsterType)unit.iSmallType, unit.bCamp == PlayerManager.playerState.bCamp, unit.bCamp);
        }

        unit.isOnlyShowName = Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.OnlyShowName);
        unit.guildNameColor = Utils.GetGuildColor();
        unit.campNameColor = Utils.GetCampColor();
        unit.titleNameColor = Utils.GetTitleColor();

        // Death and damage visuals are applied only when the unit has a Status and the raw id is
        // positive.
        if (unit.Status != null)
        {
            if (data.iDeathVisual > 0)
            {
                unit.Status.SetDeathVisual(Control.skillManager.GetVisualEffect(data.iDeathVisual));
            }

            if (data.idamageVisual > 0)
            {
                unit.Status.SetDamageVisual(Control.skillManager.GetVisualEffect(data.idamageVisual));
            }
        }

        // The effect scale is the controller diameter, or 1 without a controller; radius 0.5 gives
        // 1. The blind visual always plays, the born visual only for a newborn.
        VisualManager.Instance.PlayEffectBundle(unit.Transform, unit.Action.Bones,
            unit.iBlindVisual, unit.Controller != null ? unit.Controller.radius * 2 : 1f);

        if (data.IsNewBorn)
        {
            VisualManager.Instance.PlayEffectBundle(unit.Transform, unit.Action.Bones,
                unit.iBornVisual,unit.Controller != null ? unit.Controller.radius * 2 : 1f);
        }

        // CombatPart is read into a local because a property cannot be passed by ref to Copy.
        CombatPartComponent unitCombatPart = unit.CombatPart;
        CombatPartComponent.Copy(ref unitCombatPart, data.combatPart);
    }

    /// <summary>
    /// Adds one SkillData per entry in skills, using the id as both base and real skill id and
    /// taking the attack range from the skill manager; a null array adds nothing.
    /// </summary>
    public static void InitSkillData(ref DomeUnitCore unit, MilitaryBornSync data)
    {
        if (data.skills != null)
        {
            for (int i = 0; i < data.skills.Length; i++)
            {
                SkillData skillData = new SkillData();
                skillData.iBaseSkillId = data.skills[i];
                skillData.iRealSkillId = data.skills[i];
                skillData.fAttackRange = Control.skillManager.GetSkillRange(skillData.iBaseSkillId);

                unit.AddSkillData(skillData);
            }
        }
    }
}
