/*
 * Holds the ids of one spell cast: combat ref id, caster ref id, caster's cast slot and spell. It
 * also has origin, group, phase base id and level fields that the constructor leaves at their
 * defaults. The combat progress methods have empty bodies, and StartCombat always returns true.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
	// 战斗对象
	public class DomeCombatCore : DomeComponentManager
	{
		public uint uCombatRefId; // 技能唯一ID

		public int iInitiatorRefid; // 施法对象RefID
		public int iInitatorCastid; // 施法者技能槽ID
		public int iSpell;

		public Vector3 targetOrigin;
		public Vector3 initiatorOrigin;

		public int iInitiatorGroup;

		public int iPhaseBaseId;

		public int iSpellLevel;

		public DomeCombatCore(uint combat_refid, int initator_refid, int initator_castid, int spell)
		{
			this.uCombatRefId = combat_refid;
			this.iInitatorCastid = initator_castid;
			this.iInitiatorRefid = initator_refid;
			this.iSpell = spell;
		}

		public void FindCombatPhaseByEmiter(int emiter_baseid) {
		}

		public void PerFormClientCollider(DomeSceneCore scene, CombatPhase combat_phase, int initiator, object spell_emiter, int bullet_index, List<DomeUnitCore> units, UnityEngine.Vector3 offset)
		{
		}
		
		#region combat spell progress

		// start spell and play first phase
		public bool StartCombat(DomeSceneCore scene, DomeUnitCore unit)
		{
			// Always returns true without touching scene or unit.
			return true;
		}

		// forward the phase
		public void NextPhase(DomeSceneCore scene, DomeUnitCore unit)
		{
		}
		
		// interrupt spell progress, usually on combat displayer died
		public void InterruptCombat(DomeSceneCore scene, DomeUnitCore unit)
		{
		}
		
		public void RevokeCombat(DomeSceneCore scene)
		{
		}

		#endregion
	}
}
