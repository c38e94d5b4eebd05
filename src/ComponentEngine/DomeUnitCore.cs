/*
 * Wraps a Unity GameObject as a game unit. The constructor ensures a CharacterController and
 * builds a Fabric whose six start, squeeze and finish callbacks go to a DomeActionCallBack.
 * InitComponent adds the position, draw, transparency, weapon and attack-queue parts and the event
 * hooks that the rest relies on. DoAction applies server frame messages: it changes combat
 * attributes and prompts directly and turns move and travel frames into actions that AttachAction
 * registers with the fabric. The attack cache, keyed by attack number, links attack frames to
 * later emit frames, and the refid counters give each attached affair or action its own id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
	public sealed class DomeUnitCore : DomeComponentManager
	{
		public const int kTypePlayer = 1;

		public int iLevel;				//等级
		public int bProfession = 3;		//职业ID
		public long iTeamId;
		public EUnitType uType;			//实体类型(人,怪，npc)
		public int iSmallType;			//Npc小类型
		public short bCamp;				//阵营
		public int iBaseId;				//基础ID
		public string strName;			//名称
		public string strPhoto;			//头像
		public string strModel;			//模型名
		public Color myNameColor = Color.cyan; //名字颜色
		public float fBodySize;			//模型大小
		public float fBodyScale;		//模型缩放
		public byte bBodyType;			//1小体型   2大体型 3 城堡
		public Vector3 originPos;		//初始坐标
		public Vector3 originFacing;	//初始朝向
		public bool isVisible;			//是否可见
		public bool isNormalPet;		//是否是普通宠物
		public EffectBundle iBlindVisual;
		public EffectBundle iBornVisual;
		public int iBornAction;
		public EffectBundle iHitVisual;
		public EffectBundle iNormalDeathVisual;
		public EffectBundle iCritDeathVisual;
		public byte bVipLevel;			//Vip等级
		public byte bProfessionCamp;	// 职业的 pvp 阵营
		public string strCampDuty;		// 职业pvp 职责
		public long lGuildId;			//公会ID
		public string strGuildName;		//公会名
		public Color guildNameColor = Color.cyan; //公会名字颜色
		public string strGuildDuty;		//公会职责
		public int iGuildFlag;
		public string strGuildFlagIcon;	//公会旗帜
		public bool isOnlyShowName;	//只显示名字
		public Color titleNameColor = Color.cyan;	//称号名字颜色
		public string[] strTitleName;	//称号名
		public string[] strTitleIcon;	//称号图标
		public Color campNameColor = Color.cyan;	// 阵营名字的颜色
		public string strMagicWeaponModel;	// 法宝的模型
		public short sMagicWeaponLevel;		// 法宝的等级
		public Color skinColor;				// 身体的颜色
		public string strSkinTex;			// 身上的皮肤
		public string strAiScript;			// ai 脚本
		public Dictionary<string, CharacterElement> elements;

		GameObject gameObject;
		Transform trans;
		CharacterController controller;

		IdleSwitch idleSwitch;

		public DomeUnitCore(GameObject ob)
		{
			gameObject = ob;
			trans = ob.transform;
			controller = ob.GetComponent<CharacterController>();
			// Unity's bool conversion treats a missing component as false. In that case a
			// controller is added with radius 0.5, height 2 and center (0,1,0), so the capsule
			// spans local y 0 to 2.
			if (!controller)
			{
				controller = ob.AddComponent<CharacterController>();
				controller.radius = 0.5f;
				controller.height = 2.0f;
				controller.center = Vector3.up;
			}
			elements = new Dictionary<string, CharacterElement>();
			skillDatas = new List<SkillData>();
			attackCache = new Dictionary<int, AttackCache>();
			// Reads DomeSceneCore.Instance at construction, so the scene singleton must exist
			// before any unit is built.
			callBack = new DomeActionCallBack(this, DomeSceneCore.Instance);
			// Every fabric callback is a method of this unit's callBack, so fabric events for this
			// unit end up there.
			fabric = new Fabric(new AffairStartedCallback(callBack.AffairStarted),
							  new AffairSqueezedCallback(callBack.AffairSqueezed),
							  new AffairFinishedCallback(callBack.AffairFinished),
							  new ActionStartedCallback(callBack.ActionStarted),
							  new ActionSqueezedCallback(callBack.ActionSqueezed),
							  new ActionFinishedCallback(callBack.ActionFinished),
							  100u, 50u);
			// Refid counters start at 1, so the first affair or action attached gets refid 1.
			affairRefidIncr = 1;
			actionRefidIncr = 1;
			castRefidIncr = 1;
		}
		public GameObject GameObject
		{
			get
			{
				return gameObject;
			}
		}
		public CharacterController Controller
		{
			get
			{
				return controller;
			}
		}
		public Transform Transform
		{
			get
			{
				return trans;
			}
		}
		/// <summary>
		/// Returns null when the unit has no Position part, instead of throwing.
		/// </summary>
		public Queue<Vector3> CurrNavPathPoint
		{
			get
			{
				if (Position == null)
				{
					return null;
				}
				else
				{
					return Position.NavPathPoint;
				}
			}
		}
		public float SqrDisWithLocalPlayer
		{
			get
			{
				if (Position == null)
				{
					// Fallback for units with no Position part: 10000, the square of a distance of
					// 100.
					return 10000;
				}
				else
				{
					return Position.SqrDisWithLocalPlayer;
				}
			}
		}

		bool is_dead;
		public bool IsDead { get { return is_dead; } }

		//初始化Components
		public void InitComponent()
		{
			// Call once after construction: each call adds these parts again and re-subscribes
			// both event handlers below.
			AddComponent<PositionComponent>().Init(trans, this);
			AddComponent<DrawComponent>().Init(this);
			AddComponent<RoleTransparentComponent>().Init(trans);
			AddComponent<MagicWeaponComponent>().SetModel(strMagicWeaponModel, sMagicWeaponLevel);
			AddComponent<AttackQueueComponent>();

			// Idle playback starts only after the parts above exist.
			Action.PlayIdle();
			// Towers get a StatusComponent, which the EStatusSync case needs; players get an
			// IdleSwitch behaviour that SetWingStatus toggles.
			if (uType == EUnitType.ETower)
			{
				AddComponent<StatusComponent>().Init(trans);
			}
			else if (uType == EUnitType.EPlayer)
			{
				idleSwitch = gameObject.AddComponent<IdleSwitch>();
			}

			// 初始化属性的事件关心
			Action.OnPlayAction += AddAttackCache;
			// The handler above caches every played attack by attack number, and this one
			// refreshes the local player's skill availability on each energy change.
			CombatPart.energyChange += EnergyChange;
		}

		bool isInBattle = false;
		float fEnterBattleTime = 0f;
		public bool IsInBattle
		{
			get
			{
				// The flag lapses on its own 5 seconds after the last true assignment. Example:
				// set true at Time.time 12.0; reading at 16.9 gives true, while reading at 17.0
				// gives false and clears the flag.
				if ((Time.time - fEnterBattleTime) >= 5f)
				{
					isInBattle = false;
				}
				return isInBattle;
			}
			set
			{
				// Only a true assignment restarts the 5-second window; assigning false clears the
				// flag but keeps the old timestamp.
				if (value)
				{
					fEnterBattleTime = Time.time;
				}
				isInBattle = value;
			}
		}

		bool isAiControl = false;

		public bool IsAiControl { get { return isAiControl; } }
		public bool IsInSafeZone = false;
		public void CheckStartAi()
		{
			// Only monsters in checkpoint scenes get AI here, with a chase radius of 200 and no
			// target list.
			if(DomeSceneCore.Instance.eSceneType == ESceneType.ECheckpoint && uType == EUnitType.EMonster)
			{
				StartAiControl(200, null);		// 怪物要开启 AI 
			}
		}
		public void StartAiControl(float chase_radius = 20, List<string> target = null)
		{
			// The AI part is added and initialised with the current skill list only on the first
			// call; later calls just restart it with the new targets.
			if (AI == null)
			{
				AddComponent<AIComponent>();
				AI.Init(this, skillDatas, chase_radius);
			}

			AI.Start(target);
			isAiControl = true;
		}
		/// <summary>
		/// 退出自动战斗模式
		/// </summary>
		public void EndAiControl()
		{
			if (AI != null)
			{
				// AIComponent 占用了 PositionComponent 的当前动作队列
				// PositionComponent 之后进入的话 AiComponent 没法使用原有的类结构添加自己的动作队列
				// 所以先强制移除 AI 过渡一下
				RemoveComponent(typeof(AIComponent));
			}
			// Cleared even when there was no AI part to remove.
			isAiControl = false;
		}

		List<SkillData> skillDatas;
		public void AddSkillData(SkillData skill)
		{
			// Null skills are dropped, so every entry in skillDatas is non-null.
			if (skill == null)
			{
				return;
			}
			skillDatas.Add(skill);
		}

		void EnergyChange(int curr, int max)
		{
			// Only the local player's energy changes drive the skill-bar delegate, and only when a
			// delegate is set.
			if (iRealId == DomeSceneCore.Instance.LocalPlayerId)
			{
				if (DomeSceneCore.Instance.localPlayAttackDelegate != null)
				{
					foreach (SkillData skill in skillDatas)
					{
						// Passes 1 for each skill the current energy covers and -1 otherwise.
						// Example: curr 30 gives 1 for cost 30 and -1 for cost 40.
						DomeSceneCore.Instance.localPlayAttackDelegate(skill.iPos, skill.fColdTime, skill.iCostEnergy <= curr ? 1 : -1);
					}
				}
			}
		}
		/// <summary>
		/// Written by both AddAttackCache overloads and read by the EEmit case, which finds an
		/// attack's base skill by its cast id.
		/// </summary>
		Dictionary<int, AttackCache> attackCache;		// 攻击顺序的缓存
		public void AddAttackCache(FrameAttackSync attack)
		{
			AttackCache cache = new AttackCache ();
			cache.iAttackNumber = attack.iAttackNumber;
			cache.iBaseSkillId = attack.iSkillId;
			cache.hadHandleHit = false;
			// A repeated attack number replaces the older entry, which resets hadHandleHit to
			// false.
			if(attackCache.ContainsKey(cache.iAttackNumber))
			{
				attackCache[cache.iAttackNumber] = cache;
			}
			else
			{
				attackCache.Add(cache.iAttackNumber, cache);
			}
		}
		public void AddAttackCache(ActionHelper action_helper, DomeUnitCore curr_target)
		{
			// Caches only the first action of a skill, or actions whose trigger mode is not Auto;
			// a repeated attack number overwrites the older entry.
			if(action_helper.action_index == 0 || action_helper.action.triger_mode != ActionTriggerMode.Auto)
			{
				AttackCache cache = new AttackCache ();
				cache.iAttackNumber = action_helper.iAttackNumber;
				cache.iBaseSkillId = action_helper.skill_helper.skill_id;
				cache.hadHandleHit = false;
				if(attackCache.ContainsKey(cache.iAttackNumber))
				{
					attackCache[cache.iAttackNumber] = cache;
				}
				else
				{
					attackCache.Add(cache.iAttackNumber, cache);
				}
			}
		}
		public AttackCache GetAttackCacheByAttackNumber(int attack_number)
		{
			AttackCache cache = null;
			// TryGetValue leaves cache null when the number is absent, so callers get null rather
			// than an exception.
			attackCache.TryGetValue(attack_number, out cache);
			return cache;
		}
		public SkillData GetSkillData(int skill_id)
		{
			// Linear scan that returns the first entry with a matching base skill id, or null.
			foreach (SkillData skill in skillDatas)
			{
				if (skill.iBaseSkillId == skill_id)
				{
					return skill;
				}
			}
			return null;
		}

		//修改Components
		public void ModifyComponent()
		{
			// Draw-based updates run only when a Draw part exists, but the move-speed update below
			// always runs and needs Position.
			if (Draw != null)
			{
				Draw.ModifyVipLevel(bVipLevel);
				Draw.ModifyProfessionCamp(bProfessionCamp,strCampDuty);
				Draw.ModifyTitleInfo(strTitleName, strTitleIcon);
				Draw.ModifyGuildInfo(strGuildName, strGuildDuty, strGuildFlagIcon);
				//父物的修改
				GetComponent<MagicWeaponComponent>().SetModel( strMagicWeaponModel, sMagicWeaponLevel );
			}

			Position.SetMoveSpeed(CombatPart.fMoveSpeed);//根据移动速度属性修改动作移动速度
		}			

		//是否有翅膀
		public void SetWingStatus(GameObject model)
		{
			if (Draw != null)
			{
				Draw.SetWing(model != null);
			}

			// The idle switch is enabled only when no wing model is given.
			if(idleSwitch != null)
			{
				idleSwitch.NeedSwith = model == null;
			}

			// A wing model reuses or adds a MountComponent; a null model removes any existing one.
			if (model != null)
			{
				MountComponent wingComponent = GetComponent<MountComponent>();
				if (!wingComponent)
				{
					wingComponent = AddComponent<MountComponent>();
				}

				wingComponent.SetModel(model);
			}
			else
			{
				MountComponent wingComponent = GetComponent<MountComponent>();
				if (wingComponent)
				{
					RemoveComponent(typeof (MountComponent));
				}
			}
		}

		public bool HasWing
		{
			get
			{
				MountComponent wingCompnent = GetComponent<MountComponent>();
				// Both the component and its wing_node must be present; Unity's bool conversion
				// makes missing objects false.
				return wingCompnent && wingCompnent.wing_node;
			}
		}

		/// <summary>
		/// 角色消失
		/// </summary>
		/// <param name="needFade">是否渐隐（true:渐隐，false:直接消失）</param>
		/// <param name="value">渐现渐隐的最终透明度（值0透明→1全不透明）</param>
		/// <returns>操作成功否（flase：该角色没有隐身脚本）</returns>
		public bool Hide(bool needFade = true, float value = 0)
		{
			if (RoleTransparent != null)
			{
				RoleTransparent.Hide(needFade, value, true);
				return true;
			}
			return false;
		}

		/// <summary>
		/// 角色浮现
		/// </summary>
		/// <param name="needFade">是否渐现（true:渐现，false:直接整个人浮现出来）</param>
		/// <param name="value">渐现渐隐的最终透明度（值0透明→1全不透明）</param>
		/// <returns>操作成功否（flase：该角色没有隐身脚本）</returns>
		public bool Emerge(bool needFade = true, float value = 1)
		{
			if (RoleTransparent != null)
			{
				RoleTransparent.Emerge(needFade, value);
				return true;
			}
			return false;
		}

		public void Destroy()
		{
			// DestroyImmediate destroys the object within this call rather than at frame end; the
			// guard skips objects already destroyed.
			if (gameObject)
			{
				UnityEngine.Object.DestroyImmediate(gameObject);
			}
		}

		public bool DoAction(FrameSync action, DomeSceneCore scene)
		{
			// Null frames or scenes are rejected with false before any state changes.
			if (action == null || scene == null)
			{
				return false;
			}

			// A dead unit ignores every frame except revive, death and damage, and returns false
			// for them.
			if (IsDead && action.actionType != EFrameSyncType.ERevive && action.actionType != EFrameSyncType.EDeath && action.actionType != EFrameSyncType.EDamage)
			{
				return false;
			}

			switch (action.actionType)
			{
				case EFrameSyncType.EAttack:
				{
					FrameAttackSync attack = (FrameAttackSync)action;
					// An unknown skill id breaks out of the switch, so the method still returns
					// true without playing anything.
					attack.skillData = FightManager.Instance.GetSkill(attack.iSkillId);
					if (attack.skillData != null)
					{
						// Energy is checked only for the local player, and only against the first
						// skill entry with this base id. Example: 20 energy against a cost of 30
						// shows a prompt and returns false.
						if (iRealId == scene.LocalPlayerId)
						{
							foreach (SkillData sl in skillDatas)
							{
								if (sl.iBaseSkillId == attack.iSkillId)
								{
									if (CombatPart.iCurrEnergy < sl.iCostEnergy)
									{
										Draw.AddPromptMsg(new NormalPromptMsg("能量不足", Color.red));
										return false;
									}
									break;
								}
							}
						}

						// Only a skill that the attack queue accepts marks the unit as in battle.
						if (AttackQueue.PlaySkill(attack, scene))
						{
							IsInBattle = true;
							return true;
						}

						return false;
					}

					break;
				}
				case EFrameSyncType.EDeath:
				{
					// is_dead is set before the branch, so both the removal path and the die path
					// leave the unit dead.
					is_dead = true;
					FrameDeathSync death = (FrameDeathSync)action;
					// Safe-zone units, and deaths with iBigType 5, are removed from the scene
					// instead of playing the death.
					if (uType == EUnitType.ESafeZone || death.iBigType == 5)
					{
						scene.RemoveUnit(iRealId);
					}
					else
					{
						Action.PlayDie(death);

						// Hp and energy are forced to zero, so later revives add onto zero.
						CombatPart.SetAttribute(EnumAttrType.iCurrHp, 0);
						CombatPart.SetAttribute(EnumAttrType.iCurEnergy, 0);
						scene.UnitDeath(iRealId, iBaseId);
						// AI is stopped here only for non-local AI units.
						if (iRealId != scene.LocalPlayerId && IsAiControl)
						{
							EndAiControl();
						}

						// Each component registered as a listener for the unit-died event is told
						// about this death.
						List<DomeComponent> unitDied = DomeComponentMeta.GetListenComponent(typeof(DomeSceneUnitDiedEvent), 0);
						if (null != unitDied)
						{
							foreach (DomeComponent dCom in unitDied)
							{
								((DomeUnitDiedEvent)dCom).UnitDied(this, scene);
							}
						}
					}

					// Draw.IsDeath is set in both branches whenever a Draw part exists.
					if (Draw)
					{
						Draw.IsDeath = true;
					}

					return true;
				}
				case EFrameSyncType.EDamage:
				{
					FrameDamageSync damage = (FrameDamageSync)action;
					// iHurt is subtracted as it is, so a negative value raises hp.
					CombatPart.ChangeAttribute(EnumAttrType.iCurrHp, -damage.iHurt);
					scene.LocalPlayerHpChange(iRealId,CombatPart.CurrHpRatio);

					// In this unit's AI, the caster found by damage.iCast gains hatred equal to
					// the damage.
					if (AI != null)
					{
						AI.ModifyHatred(scene.GetUnit(damage.iCast), damage.iHurt);
					}

					//伤害提示
					if (damage.iHurt != 0)
					{
						// Zero damage shows no prompt; the fourth argument is true when iFactor
						// exceeds 1000.
						Draw.AddPromptMsg(new CombatPromptMsg(damage.castUnit, damage.iHurt, true, damage.iFactor > 1000, false));
					}

					IsInBattle = true;
					return true;
				}
				case EFrameSyncType.EShift:
				{
					FrameShiftSync move = (FrameShiftSync)action;
					this.Action.PlayShift(move.hit, move.hit_pos, move.dst_pos, move.attacker);

					IsInBattle = true;
					return true;
				}
				case EFrameSyncType.EHit:
				{
					FrameHitSync hit = (FrameHitSync)action;
					// Energy and hp regain apply only when positive, and the skill_hit element is
					// attached only alongside hp regain.
					if (hit.iEnergyRegain > 0)
					{
						CombatPart.ChangeAttribute(EnumAttrType.iCurEnergy, hit.iEnergyRegain);
					}
					if (hit.iHpRegain > 0)
					{
						Draw.AddPromptMsg(new CombatPromptMsg(this, Mathf.Abs(hit.iHpRegain),false,false,false));
						CombatPart.ChangeAttribute(EnumAttrType.iCurrHp, hit.iHpRegain);
						CombatPart.AttachElem(hit.skill_hit);
					}
					return true;
				}
				case EFrameSyncType.EMove:
				{
					FrameMoveSync move = (FrameMoveSync)action;
					if (move.fSpeed <= 0)
					{
						// A speed of zero or less is replaced by the unit's move speed divided by
						// 1000. Example: 5000 becomes 5.
						move.fSpeed = CombatPart.fMoveSpeed / 1000f;      //根据服务器移动速度修改角色移动速度
					}
					// Jump and walk both expect to finish one frame after they begin; any other
					// move type breaks out and returns true without attaching an action.
					switch (move.iType)
					{
						case EMoveType.EJump:
						{
							JumpAction jump = new JumpAction(this, move);
							move.iExpectedFameno = move.iBeginFrameo + 1;
							return AttachAction(jump, move.iBeginFrameo, move.iExpectedFameno);
						}
						case EMoveType.EWalk:
						{
							MoveAction runwalk = new MoveAction(this, move);
							move.iExpectedFameno = move.iBeginFrameo + 1;
							return AttachAction(runwalk, move.iBeginFrameo, move.iExpectedFameno);
						}
					}
					break;
				}
				case EFrameSyncType.ETravel:
				{
					FrameTravelSync travel = (FrameTravelSync)action;
					if(travel.fSpeed <= 0)
					{
						travel.fSpeed = CombatPart.fMoveSpeed / 1000f;
					}
					// Only horizontal distance counts, because y is zeroed.
					Vector3 vec = travel.goalPos - Position.CurrPosition;
					vec.y = 0;
					float time = vec.magnitude / travel.fSpeed;
					// Expected frame = begin + ceil(time × 10). Example: distance 6 at speed 4
					// takes 1.5, so begin 100 gives 115.
					travel.iExpectedFameno = (uint)(travel.iBeginFrameo + Mathf.CeilToInt(time * 10));
					TravelAction travelAction = new TravelAction(this, travel);
					// Travel by the local player or by AI gets no expected end; it uses
					// UInt32.MaxValue instead.
					if (travel.isLocalPlayer || travel.isAiControl)
					{
						travel.iExpectedFameno = UInt32.MaxValue;
					}
					return AttachAction(travelAction, travel.iBeginFrameo, travel.iExpectedFameno);
				}
				case EFrameSyncType.EStatusSync:
				{
					// Only units with a Status part, which InitComponent adds for towers, apply
					// status frames; other units still return true.
					if (Status != null)
					{
						FrameStatusSync status = (FrameStatusSync)action;
						Status.ModifyStatus(status.iStatus);
					}
					return true;
				}
				case EFrameSyncType.EAi:
				{
					FrameAISync aiSync = (FrameAISync)action;
					switch (aiSync.type)
					{
						case FrameAISync.AiType.EChat:
						{
							Draw.UpdateMonsterChat(aiSync.strMsg, aiSync.fDuration);
							break;
						}
						case FrameAISync.AiType.EStandy:
						{
							this.Action.PlayIdle();
							break;
						}
					}
					break;
				}
				case EFrameSyncType.ERevive:
				{
					FrameReviveSync frameReviveSync = (FrameReviveSync)action;
					switch (frameReviveSync.type)
					{
						// Type 0 adds iCurrHp to current hp with an effect and a prompt, without
						// touching the dead flag.
						case 0:
						{
							VisualManager.Instance.PlaySpecialEffectBundle(Transform, "ztx_jiaxue", string.Empty);
							CombatPart.ChangeAttribute(EnumAttrType.iCurrHp, frameReviveSync.iCurrHp);
							Draw.AddPromptMsg(new CombatPromptMsg(this, Mathf.Abs(frameReviveSync.iCurrHp), false, false, false));
							break;
						}
						case 1:
							{
								// Non-local units fully revive first and then get iCurrHp on top.
								// The local player only gets iCurrHp added, and IsDead is not
								// changed on that path.
								if (iRealId != scene.LocalPlayerId)
								{
									Relive();
								}
								CombatPart.ChangeAttribute(EnumAttrType.iCurrHp, frameReviveSync.iCurrHp);
								Draw.IsDeath = false;
								break;
							}
					}
					// Runs after either revive type, and also after unknown types that change
					// nothing.
					scene.LocalPlayerHpChange(iRealId,CombatPart.CurrHpRatio);
					break;
				}
				case EFrameSyncType.EEmit:
				{
					FrameEmitSync emit = (FrameEmitSync)action;
					// The emit frame's iCastId is looked up as an attack number. A missing cache
					// entry or an unknown skill skips the emit, and the method still returns true.
					AttackCache cache = GetAttackCacheByAttackNumber(emit.iCastId);
					if(cache == null)
					{
						break;
					}
					Skill skill = FightManager.Instance.GetSkill(cache.iBaseSkillId);
					if(skill == null)
					{
						break;
					}
					BulletManager.Instance.EmitBullet(this, skill, emit.sEmiterBaseId, emit.sBulletIndex, emit.pos, emit.dir);
					break;
				}
			}

			// Cases that break out of the switch, including unhandled frame types, end here as
			// success.
			return true;
		}

		/// <summary>
		/// Resets action status, adds max hp and max energy to the current values, plays the revive
		/// effect and clears the dead flag. After a death has set hp and energy to zero, this
		/// yields full hp and energy.
		/// </summary>
		public void Relive()
		{
			Action.ResetStatus();
			CombatPart.ChangeAttribute(EnumAttrType.iCurrHp, CombatPart.iMaxHp);
			CombatPart.ChangeAttribute(EnumAttrType.iCurEnergy, CombatPart.iMaxEnergy);

			VisualManager.Instance.PlaySpecialEffectBundle(Transform, "ztx_fuhuo", string.Empty);
			is_dead = false;
		}

		/// <summary>
		/// The attach, squeeze and finish methods below all go through this fabric.
		/// </summary>
		Fabric fabric = null;
		int affairRefidIncr;
		int actionRefidIncr;
		int castRefidIncr;
		DomeActionCallBack callBack = null;

		public UInt32 GetAffairState(int frameno)
		{
			return fabric.GetAffairState((UInt32)frameno);
		}

		public UInt32 GetActionState(int frameno)
		{
			return fabric.GetActionState((UInt32)frameno);
		}

		/// <summary>
		/// Uses begin_frameno as the current frame and stamps refid, actor and frame window on the
		/// affair before passing its metainfo to the fabric. The refid is consumed even if the
		/// fabric refuses.
		/// </summary>
		public bool AttachAffair(AffairBase new_affair, UInt32 begin_frameno, UInt32 expected_frameno = UInt32.MaxValue)
		{
			if (new_affair == null)
				return false;
			else
			{
				UInt32 now = begin_frameno;

				new_affair.iRefid = affairRefidIncr++;
				new_affair.actor = this;
				new_affair.iBeginFrameno = begin_frameno;
				new_affair.iExpectedFrameno = expected_frameno;
				return fabric.AttachAffair(now, begin_frameno, expected_frameno, new_affair.metainfo, new_affair);
			}
		}

		public bool AttachAction(ActionBase new_action, UInt32 begin_frameno, UInt32 expected_frameno = UInt32.MaxValue)
		{
			if (new_action == null)
				return false;
			else
			{
				UInt32 now = begin_frameno;

				new_action.iRefid = actionRefidIncr++;
				new_action.actor = this;
				new_action.iBeginFrameno = begin_frameno;
				new_action.iExpectedFrameno = expected_frameno;
				// When the fabric accepts, the AI part, if any, is told that this is its current
				// action.
				if (fabric.AttachAction(now, begin_frameno, expected_frameno, new_action.metainfo, new_action))
				{
					if (AI != null)
					{
						AI.SetCurrAction(new_action);
					}
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public bool SqueezeAffair(AffairBase affair)
		{
			if (affair == null)
				return false;
			else
			{
				// Squeeze and finish use the scene's current frame as now and the item's stored
				// begin frame, so the item must have been attached first.
				UInt32 now = (UInt32)DomeSceneCore.Instance.iCurrSelfFrameNumber;
				return fabric.SqueezeAffair(now, affair.iBeginFrameno, affair);
			}
		}

		public bool SqueezeAction(ActionBase action)
		{
			if (action == null)
				return false;
			else
			{
				UInt32 now = (UInt32)DomeSceneCore.Instance.iCurrSelfFrameNumber;
				return fabric.SqueezeAction(now, action.iBeginFrameno, action);
			}
		}

		public bool FinishAffair(AffairBase affair)
		{
			if (affair == null)
				return false;
			else
			{
				UInt32 now = (UInt32)DomeSceneCore.Instance.iCurrSelfFrameNumber;
				return fabric.FinishAffair(now, affair.iBeginFrameno, affair);
			}
		}

		public bool FinishAction(ActionBase action)
		{
			if (action == null)
				return false;
			else
			{
				UInt32 now = (UInt32)DomeSceneCore.Instance.iCurrSelfFrameNumber;
				// The AI current action is cleared before the fabric call, even if the fabric then
				// refuses the finish.
				if (AI != null)
				{
					AI.SetCurrAction(null);
				}
				return fabric.FinishAction(now, action.iBeginFrameno, action);
			}
		}
	}
}
