/*
 * Combat actions for a unit, built either from an attack frame (FrameAttackSync or AttackData)
 * whose skill fields are copied in, or from the unit alone. Every constructor sets the same
 * metadata: combat base type, a respect mask of combat|agile-combat (4|8 = 12) and travel (2) as
 * squeeze mask. Start plays the skill through the actor's Action part unless hadStart is set, then
 * always drops the unit from the scene's move manager. AgileCombatAction reuses these constructors
 * and only swaps the base type for the agile-combat flag (8). SpellPhaseComponent is an empty
 * sealed component.
 */
using System;
using UnityEngine;


namespace ComponentEngine
{
    public class CombatAction : ActionBase
    {
        public int attack_id; //server only
        public int skill_id; //server only
        public byte iSkillType;
        public Vector3 target_pos;
        public int action_baseid;
        public Skill skill;
        public bool has_target_pos;
        public bool canMove;
        public bool canRot;
        public Vector3 currForward;
        public bool hadStart;
        public float fSpeed;
        /// <summary>
        /// Unit-only form: no attack data is copied and hadStart is set, so Start will not call
        /// PlaySkill for this action.
        /// </summary>
        public CombatAction(DomeUnitCore actor)
        {
            metainfo.base_type = ActionEnum.kActionCombat;
            metainfo.respect_affairs = 1;
            metainfo.respect_actions = ActionEnum.kActionCombat | ActionEnum.kActionAgileCombat;
            metainfo.squeeze_actions = ActionEnum.kActionTravel;

            this.actor = actor;

            // Captures the facing at construction, so the actor's Position part must already
            // exist.
            currForward = actor.Position.Forward;
            hadStart = true;
        }

        /// <summary>
        /// Phase-based form: hadStart stays false, so Start plays the skill.
        /// </summary>
        public CombatAction(DomeUnitCore actor, FrameAttackSync phase)
        {
            metainfo.base_type = ActionEnum.kActionCombat;
            metainfo.respect_affairs = 1;
            metainfo.respect_actions = ActionEnum.kActionCombat | ActionEnum.kActionAgileCombat;
            metainfo.squeeze_actions = ActionEnum.kActionTravel;

            this.actor = actor;
            currForward = actor.Position.Forward;
            // With a null phase the action keeps its default fields: zero ids, a zero target, a
            // null skill and no target position.
            if (phase == null)
                return;
            attack_id = phase.iAttackNumber;

            skill_id = phase.iSkillId;
            iSkillType = phase.iSkillType;
            target_pos = phase.goalPos;
            action_baseid = phase.iActionBaseId;
            skill = phase.skillData;
            has_target_pos = phase.hadTargetPos;
            fSpeed = phase.fSpeed;
        }
        /// <summary>
        /// Same field-for-field copy as the FrameAttackSync form, taken from AttackData.
        /// </summary>
        public CombatAction(DomeUnitCore actor, AttackData phase)
        {
            metainfo.base_type = ActionEnum.kActionCombat;
            metainfo.respect_affairs = 1;
            metainfo.respect_actions = ActionEnum.kActionCombat | ActionEnum.kActionAgileCombat;
            metainfo.squeeze_actions = ActionEnum.kActionTravel;

            this.actor = actor;
            currForward = actor.Position.Forward;
            if (phase == null)
                return;
            attack_id = phase.iAttackNumber;

            skill_id = phase.iSkillId;
            iSkillType = phase.iSkillType;
            target_pos = phase.goalPos;
            action_baseid = phase.iActionBaseId;
            skill = phase.skillData;
            has_target_pos = phase.hadTargetPos;
            fSpeed = phase.fSpeed;
        }
        public override void Start(DomeSceneCore scene, uint now)
        {
            // Only the two phase-based constructors reach this call, because the unit-only one
            // sets hadStart.
            if (!hadStart)
                this.actor.Action.PlaySkill(this);
            // Runs for every combat action, so a unit that starts combat is taken off the move
            // manager by its real id.
            scene.moveManager.RemoveUnit(actor.iRealId);
        }
        /// <summary>
        /// Squeeze and Finish have empty bodies, so nothing here reverses Start's removal from the
        /// move manager.
        /// </summary>
        public override void Squeeze(DomeSceneCore scene, uint now, bool delayed)
        {
           
        }
        public override void Finish(DomeSceneCore scene, uint now, bool delayed)
        {
          
        }

    }

    //各种减免 buff
    public class AgileCombatAction : CombatAction
    {
        public AgileCombatAction(DomeUnitCore actor) : base(actor)
        {
            // The base constructor has already set these; only base_type changes, to 8, and the
            // other values repeat the same masks.
            metainfo.base_type = ActionEnum.kActionAgileCombat;
            metainfo.respect_affairs = 1;
            metainfo.respect_actions = ActionEnum.kActionCombat | ActionEnum.kActionAgileCombat;
            metainfo.squeeze_actions = ActionEnum.kActionTravel;
        }

        public AgileCombatAction(DomeUnitCore actor, FrameAttackSync phase) : base(actor, phase)
        {
            metainfo.base_type = ActionEnum.kActionAgileCombat;
            metainfo.respect_affairs = 1;
            metainfo.respect_actions = ActionEnum.kActionCombat | ActionEnum.kActionAgileCombat;
            metainfo.squeeze_actions = ActionEnum.kActionTravel;
        }

        public AgileCombatAction(DomeUnitCore actor, AttackData phase) : base(actor, phase)
        {
            metainfo.base_type = ActionEnum.kActionAgileCombat;
            metainfo.respect_affairs = 1;
            metainfo.respect_actions = ActionEnum.kActionCombat | ActionEnum.kActionAgileCombat;
            metainfo.squeeze_actions = ActionEnum.kActionTravel;
        }
    }
    public sealed class SpellPhaseComponent : DomeComponent
    {

    }
}
