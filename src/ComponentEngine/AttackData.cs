/*
 * Holds one attack as it moves through AttackQueueComponent. The constructor copies fields from a
 * FrameAttackSync; the queue then sets the action index, time, click window and movement flags.
 * CreateCombatAction turns that state into the CombatAction that is attached to the unit, and
 * stores it in combatAction.
 */
using UnityEngine;
namespace ComponentEngine
{
	public class AttackData
	{
		public int iActionIndex ;
		public float click_valid_time;
		public float fTime;
		public int iAttackNumber;
		public int iSkillId;
		public byte iSkillType;//0：技能 1：普通攻击 2：受伤状态 3：眩晕状态 
		public Vector3 goalPos;
		public Skill skillData;
		public bool hadTargetPos;

		/// <summary>
		/// 是否带冲过程的攻击
		/// </summary>
		public bool isAglieCombat;

		public bool canMove;
		public bool canRot;

		public float fSpeed;

		//output
		public int iActionBaseId = -1;
		public CombatAction combatAction;

		public AttackData (FrameAttackSync data)
		{
			this.iAttackNumber = data.iAttackNumber;//需重设
			this.iSkillId = data.iSkillId;
			this.iSkillType = data.iSkillType;//需重设
			this.goalPos = data.goalPos;
			this.iActionBaseId = data.iActionBaseId;
			this.skillData = data.skillData;
			this.hadTargetPos = data.hadTargetPos;//需重设
			this.fSpeed = data.fSpeed;
		}

		/// <summary>
		/// Call this only after canMove and canRot are set, because the constructor leaves both
		/// false and the result would then always be a plain CombatAction.
		/// </summary>
		public void CreateCombatAction (DomeUnitCore unit)
		{
			if ( this.canMove || this.canRot) {
				this.combatAction = new AgileCombatAction(unit, this);
				this.combatAction.canMove = this.canMove;
				this.combatAction.canRot = this.canRot;

			} else {
				this.combatAction = new CombatAction(unit, this);
			}
		}
	}
}
