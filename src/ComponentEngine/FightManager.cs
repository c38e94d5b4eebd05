using System.Collections.Generic;

namespace ComponentEngine
{
	/// <summary>
	/// The combat roster and the loaded skills, shared by every scene (the scene core holds the one
	/// instance). The On* hooks report every unit's skills, actions, bullets, hits and shifts.
	/// </summary>
	public class FightManager
	{
		// 是否显示其他玩家的技能特效
		public static bool ShowOtherPlayerVisualEffect = true;

		public static FightManager Instance
		{
			get { return DomeSceneCore.fightManager; }
		}

		public LinkedList<DomeUnitCore> Actors = new LinkedList<DomeUnitCore>();

		public PlaySkillDelegate OnPlaySkill;
		public PlayActionDelegate OnPlayAction;
		public PlayActionEndDelegate OnPlayActionEnd;
		public EmitBulletDelegate OnEmitBullet;
		public PlayHitDelegate OnPlayHit;
		public ShiftEndDelegate OnShiftEnd;

		Dictionary<int, Skill> skills = new Dictionary<int, Skill>();

		public void AddSkill(int id, Skill skill)
		{
			skills[id] = skill;
		}

		public Skill GetSkill(int id)
		{
			Skill skill;
			skills.TryGetValue(id, out skill);
			return skill;
		}
	}
}
