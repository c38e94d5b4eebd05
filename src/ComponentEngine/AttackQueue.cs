/*
 * Keeps at most one attack buffered behind the one that is running. PlaySkill starts an attack at
 * once when none is running; otherwise AddAttackQueue either stores it in nextAttackData or
 * rejects it, based on a click window measured from lastAttackTime. FinishCurrAttack promotes the
 * buffered attack when the current one ends. Separately, OnPlayAction and FixedUpdated manage the
 * energy cost of each skill. When a played action has a later Click action, the charge is deferred
 * through a SkillCold countdown that drops 0.1 per fixed update; otherwise it is charged at once.
 * toRemove defers removals, so skill_colds is never changed while it is being enumerated.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
	public class AttackQueueComponent : DomeComponent, DomeSceneFixedUpdateEvent
	{

		//攻击缓冲,存储当前技能(状态攻击)和攻击队列其中一个技能(除了状态攻击)
		private AttackData currAttackData;
		private AttackData nextAttackData;
		private float lastAttackTime = 0;
		private List<SkillCold> skill_colds;
		private List<SkillCold> toRemove;

		public AttackQueueComponent ()
		{
		}
		
		public override void Activated(){
			base.Activated();
			this.skill_colds = new List<SkillCold>();
			this.toRemove = new List<SkillCold>();
			DomeComponentMeta.RegistryObject(this);
		}
		
		public override void Deactivated(){
			this.skill_colds.Clear();
			DomeComponentMeta.UnRegistryObject(this);
		}
		
		/// <summary>
		/// 释放技能
		/// </summary>
		/// <returns><c>true</c>, if skill was played, <c>false</c> otherwise.</returns>
		/// <param name="attackAction">Attack action.</param>
		public bool PlaySkill (FrameAttackSync attackAction, DomeSceneCore scene)
		{
			if (attackAction == null) {
				return false;
			}
			AttackData att =  new AttackData(attackAction);
			// Status -1 means nothing is running, so att starts now. Status 0 means att was
			// buffered, reported as true. Status 1 means it was rejected, reported as false.
			int status = this.AddAttackQueue (ref att);
			//处理攻击
			if (status >= 0) {
				if (status == 1) {
					return false;
				}
				
				return true;
			} 
			
			this.lastAttackTime = Time.time;
			this.currAttackData = att;

			// A skill that starts fresh always begins at action 0 and takes that action's time and
			// movement flags.
			this.currAttackData.iActionIndex = 0;
			List<Action> actions = this.currAttackData.skillData.actions;
			if (actions != null && actions.Count > 0) {
				this.currAttackData.fTime = actions [this.currAttackData.iActionIndex].time;
				this.currAttackData.canMove = actions [this.currAttackData.iActionIndex].can_move;
				this.currAttackData.canRot = actions [this.currAttackData.iActionIndex].can_rot;
				// The window is action 0's time plus the window of the first later Click action.
				// For example, time 0.5 and window 0.3 give 0.8 s from lastAttackTime. Without a
				// Click action it stays 0, which AddAttackQueue treats as a 0.2 s window.
				for (int i=1; i < actions.Count; ++i) {
					if (actions [i].triger_mode == ActionTriggerMode.Click) {
						this.currAttackData.click_valid_time = actions [0].time + actions [i].click_valid_time;
						break;
					}
				}
			}
			// currAttackData is passed by ref, so after this call it may refer to a different
			// object.
			Entity.Action.PreCheckSkillAction (ref this.currAttackData);
			this.currAttackData.CreateCombatAction (Entity);
			// The time becomes whole frames, rounded up at 10 per second. For example, fTime 0.35
			// gives 4 frames after iBeginFrameo.
			uint end_frame = (uint)(attackAction.iBeginFrameo + UnityEngine.Mathf.CeilToInt(this.currAttackData.fTime*10));
			return Entity.AttachAction (this.currAttackData.combatAction, attackAction.iBeginFrameo, end_frame);
		}

		public bool ExistNextAttack{
			get{
				return !ReferenceEquals(nextAttackData, null);
			}
		}
		/// <summary>
		/// 完成当前攻击
		/// </summary>
		public void FinishCurrAttack (bool reset = false)
		{
			// Without reset, a buffered attack becomes current and is attached from the scene's
			// current self frame, or the current slot is cleared. With reset, both slots are
			// cleared and nothing is attached.
			if (!reset) {
				if (nextAttackData != null) {
					currAttackData = nextAttackData;
					Entity.Action.PreCheckSkillAction(ref this.currAttackData);
					currAttackData.CreateCombatAction(Entity);
					uint end_frame = (uint)(DomeSceneCore.Instance.iCurrSelfFrameNumber + UnityEngine.Mathf.CeilToInt(this.currAttackData.fTime*10));
					Entity.AttachAction (currAttackData.combatAction, (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber, end_frame);//攻击
					this.nextAttackData = null;
					// Restarts the window clock so that the next AddAttackQueue measures from the
					// promoted attack.
					lastAttackTime = Time.time;
				} else {
					currAttackData = null;
				}
			} else {
				nextAttackData = null;
				currAttackData = null;
			}
		}
		
		
		public int AddAttackQueue (ref AttackData att)
		{
			
			// Nothing is running, so -1 tells PlaySkill to start att directly.
			if (currAttackData == null) {
				return -1;
			}
			
			if (att == null) {
				return 1;
			}
			
			// Any iSkillType above 0 overwrites nextAttackData, even when one is already buffered,
			// and skips the window check.
			if (att.iSkillType > 0) {//如果是状态攻击,直接加进去
				nextAttackData = att;
				return 0;
			}
			
			//如果下一个技能存在
			if (nextAttackData != null) {
				return 1;
			}
		
			// Time is measured since lastAttackTime. For example, 0.25 s with no click window
			// exceeds the 0.2 s default, so the attack is rejected.
			float time = Time.time - lastAttackTime;
			if (this.currAttackData.click_valid_time <= 0) {
				if (time > 0.2f) {
					return 1;
				}
			} else if (time > this.currAttackData.click_valid_time) {
				return 1;
			}
			
			// Searches from the action after the current one for the next Click action, starting
			// again at 0 when the current one is last. If none is found, iActionIndex keeps its
			// default of 0. For a different skill, fTime and the movement flags keep their
			// defaults.
			if (att.skillData == this.currAttackData.skillData) {
				Skill skillData = this.currAttackData.skillData;
				//判断攻击
				int start_index = this.currAttackData.iActionIndex + 1;
				if (start_index >= skillData.actions.Count) {
					start_index = 0;
				}
				
				for (int i=start_index; i < skillData.actions.Count; ++i) {
					if (skillData.actions [i].triger_mode == ActionTriggerMode.Click) {
						att.iActionIndex = i;
						att.canMove = skillData.actions[i].can_move;
						att.canRot = skillData.actions[i].can_rot;
						int next_index = i + 1;
						// Wrapping to 0 means that, after the last Click action, the next window
						// is taken from the first Click action in the list.
						if (next_index >= skillData.actions.Count) {
							next_index = 0;
						}
						for (int j=next_index; j < skillData.actions.Count; ++j) {
							if (skillData.actions [j].triger_mode == ActionTriggerMode.Click) {
								// Stores the next window on the buffered attack, measured from the
								// start of the chosen action.
								att.click_valid_time = skillData.actions [i].time + skillData.actions [j].click_valid_time;
								break;
							}
						}
						break;
					}
				}
				att.fTime = skillData.actions [att.iActionIndex].time;
			}
			// FinishCurrAttack builds the combat action again after PreCheckSkillAction when it
			// promotes this attack.
			att.CreateCombatAction (Entity);
			
			nextAttackData = att;
			return 0;
		}
		
		public void OnPlayAction(ActionHelper action_helper)
		{
			if (null == action_helper || null == action_helper.skill_helper) {
				return;
			}
			//只在演出起始点对冷却处理
			if (action_helper.action_index != 0 && action_helper.action.triger_mode == ActionTriggerMode.Auto) {
				return;
			}
			
			bool cold = true;
			//刷新技能的CD
			int skill_id = action_helper.skill_helper.skill_id;
			LinkedList<ActionHelper> action_list = action_helper.skill_helper.action_list;
			if (null != action_list) {
				// Looks for the first Click action after this one in the skill's list.
				LinkedListNode < ActionHelper > find_node = action_list.Find(action_helper);
				if (null != find_node) {
					find_node = find_node.Next;
					while (null != find_node) {
						if (find_node.Value.action.triger_mode == ActionTriggerMode.Click) {
							//如果有点击状态触发动作，那么第一个，冷却时间是所有当前动作到点击之间的时间
							cold = false;
							bool find = false;
							foreach (SkillCold item in this.skill_colds) {
								if(item.iSkillId == skill_id) {
									find = true;
									// Restarts an existing countdown for the same skill id instead
									// of adding a second entry.
									item.fDuration = find_node.Value.action.click_valid_time;
									break;
								}
							}
							if(!find) {
								SkillCold item = new SkillCold();
								item.iSkillId = skill_id;
								item.fDuration = find_node.Value.action.click_valid_time;
								this.skill_colds.Add(item);
							}
							break;
						}
						find_node = find_node.Next;
					}
				}
			}
			
			//移除冷却
			if (cold) {
				foreach (SkillCold item in this.skill_colds) {
					if (item.iSkillId == skill_id) {
						this.toRemove.Add(item);
						break;
					}
				}
				
				//扣除能量
				SkillData skillData = Entity.GetSkillData (skill_id);
				if (null != skillData) {
					Entity.CombatPart.ChangeAttribute (EnumAttrType.iCurEnergy, -skillData.iCostEnergy);
					if (null != DomeSceneCore.Instance.localPlayAttackDelegate) {
						// Called only when the delegate is set; it receives the skill's iPos and
						// fColdTime.
						DomeSceneCore.Instance.localPlayAttackDelegate(skillData.iPos, skillData.fColdTime, 0);
					}
				}
			}
		}
		
		public void FixedUpdated (DomeSceneCore scene)
		{
			// Entries that expired on the previous tick are removed before the countdown, so they
			// never charge a second time.
			if (this.toRemove.Count > 0) {
				foreach (SkillCold item in this.toRemove) {
					this.skill_colds.Remove(item);
				}
			}
			this.toRemove.Clear();
			if (this.skill_colds.Count > 0) {
				foreach (SkillCold item in this.skill_colds) {
					// For example, 0.25 becomes 0.15, then 0.05, then -0.05, so the charge happens
					// on the third tick.
					item.fDuration -= 0.1f;
					if (item.fDuration <= 0) {
						SkillData skillData = Entity.GetSkillData (item.iSkillId);
						if (null != skillData) {
							Entity.CombatPart.ChangeAttribute (EnumAttrType.iCurEnergy, -skillData.iCostEnergy);
							if (null != DomeSceneCore.Instance.localPlayAttackDelegate) {
								DomeSceneCore.Instance.localPlayAttackDelegate(skillData.iPos, skillData.fColdTime, 0);
							}
						}
						this.toRemove.Add(item);
					}
				}
			}
			
		}
	}

	/// <summary>
	/// A deferred energy charge for one skill id. fDuration counts down by 0.1 on each
	/// FixedUpdated.
	/// </summary>
	public class SkillCold
	{
		public int iSkillId;
		public float fDuration;
	}
}
