/*
 * Declares the phase steps of a combat spell as methods with empty bodies: building phases,
 * starting, revoking, interrupting, stepping emitter groups, bullets and unit collision. Every
 * call returns at once with no effect, and the class keeps no state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
	public class CombatPhase
	{
		public CombatPhase()
		{
		}

		public void Init()
		{
		}

		#region BUILD PROGRESS
		//Build Phase Component , Called on spell loaded
		public void BuildPhases(Skill skill, int phase_baseid)
		{
		}
		
		#endregion		

		//start combat
		public void StartPhase(DomeSceneCore scene, DomeCombatCore combat)
		{
		}

		//revoke combat
		public void RevokePhase(DomeSceneCore scene)
		{
		}		

		//interrupt combat
		public void InterruptPhase(DomeSceneCore scene)
		{
		}

		//goto next emitor group
		public void NextEmitGroup(DomeSceneCore scene, DomeCombatCore combat, int prev = 0)
		{
		}

		public void UpdateShift(DomeSceneCore scene, DomeUnitCore unit, int frameno)
		{
		}

		//Update Emit Group
		public void UpdateEmitGroup(DomeSceneCore scene, DomeCombatCore combat, int emit_index)
		{
		}
		
		/// <summary>
		/// Has a void return, so it hands no bullet back to the caller.
		/// </summary>
		public void GetCombatBullet(object spell_emiter, int bullet_index)
		{
		}

		public void CreateCombatBullet(object spell_emiter, int bullet_index, Vector3 position, Vector3 facing, Vector3 right)
		{
		}

		public void CollideUnits(DomeSceneCore scene, DomeCombatCore combat_args, DomeCombatCore combat_bullet, List<DomeUnitCore> units)
		{
		}
	}
}
