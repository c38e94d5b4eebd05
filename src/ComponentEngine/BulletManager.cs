using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// One emitter of an action, triggered by a unit toward a target or a point.
	/// </summary>
	public class EmiterHelper
	{
		public Emiter emiter;
		public DomeUnitCore master;
		public Bullet bullet;
		public ActionHelper action_helper;
		public DomeUnitCore target;
		public Vector3 target_pos;
		public float fire_time;

		public EmiterHelper(Emiter emiter, DomeUnitCore master, Bullet bullet, ActionHelper action_helper)
		{
			this.emiter = emiter;
			this.master = master;
			this.bullet = bullet;
			this.action_helper = action_helper;
		}
	}

	/// <summary>
	/// One bullet in flight. base_node is what it was fired from when that keeps moving (the
	/// caster or the target), otherwise null and init_base_pos holds the firing point.
	/// </summary>
	public class BulletHelper
	{
		public DomeUnitCore master;
		public EmiterHelper emiter_helper;
		public int index;
		public Transform base_node;
		public Vector3 init_base_pos;
		public Vector3 position;
		public Vector3 dir;
		public float flown;
		public GameObject node;
		public List<DomeUnitCore> hit_units = new List<DomeUnitCore>();
	}

	/// <summary>
	/// Fires triggered emitters once their delay is over and flies the bullets: each frame a
	/// bullet moves speed along its direction and hits, once each, the units its target rule
	/// allows within its radius, until it has flown its range. Hits by the local player's
	/// bullets also shift the unit hit, as predicted for the server.
	/// </summary>
	public class BulletManager
	{
		public static BulletManager Instance
		{
			get { return DomeSceneCore.bulletManager; }
		}

		List<EmiterHelper> emiters = new List<EmiterHelper>();
		List<BulletHelper> bullets = new List<BulletHelper>();

		public void TriggerEmiter(EmiterHelper emiter_helper, DomeUnitCore target, Vector3 target_pos)
		{
			emiter_helper.target = target;
			emiter_helper.target_pos = target_pos;
			emiter_helper.fire_time = Time.time + emiter_helper.emiter.delay;
			emiters.Add(emiter_helper);
		}

		/// <summary>
		/// A bullet the server says a unit fired: the emitter of the skill with that id fires it
		/// at pos along dir.
		/// </summary>
		public void EmitBullet(DomeUnitCore unit, Skill skill, short emiter_baseid, short bullet_index, Vector3 pos, Vector3 dir)
		{
			Bullet bullet;
			Emiter emiter = FindEmiterFromSkill(skill, emiter_baseid, out bullet);
			if (emiter == null || bullet == null)
			{
				return;
			}
			EmiterHelper emiter_helper = new EmiterHelper(emiter, unit, bullet, unit.Action.current_action);
			Emit(emiter_helper, bullet_index, pos, dir, null);
		}

		public static Emiter FindEmiterFromSkill(Skill skill, short emiter_baseid, out Bullet bullet)
		{
			foreach (Action action in skill.actions)
			{
				foreach (BulletSuit suit in action.bullet_suits)
				{
					foreach (Emiter emiter in suit.emiters)
					{
						if (emiter.baseid == emiter_baseid)
						{
							bullet = suit.bullet;
							return emiter;
						}
					}
				}
			}
			bullet = null;
			return null;
		}

		public void LateUpdate()
		{
			foreach (EmiterHelper emiter_helper in emiters.ToArray())
			{
				if (Time.time >= emiter_helper.fire_time)
				{
					emiters.Remove(emiter_helper);
					Fire(emiter_helper);
				}
			}
			foreach (BulletHelper bullet_helper in bullets.ToArray())
			{
				Fly(bullet_helper);
			}
		}

		public void Free()
		{
			foreach (BulletHelper bullet_helper in bullets)
			{
				GameObject.Destroy(bullet_helper.node);
			}
			bullets.Clear();
			emiters.Clear();
		}

		void Fire(EmiterHelper emiter_helper)
		{
			DomeUnitCore master = emiter_helper.master;
			if (master.IsDead || !master.Transform)
			{
				return;
			}
			Vector3 origin = master.Transform.position;
			Transform base_node = null;
			Vector3 dir = emiter_helper.target_pos - origin;
			switch (emiter_helper.emiter.origin_rule)
			{
				case EmitOriginRule.BaseOnSelf_Follow:
					base_node = master.Transform;
					break;
				case EmitOriginRule.BaseOnTarget_Follow:
				case EmitOriginRule.BaseOnTarget_Static:
					origin = emiter_helper.target_pos;
					if (emiter_helper.target != null && emiter_helper.target.Transform)
					{
						origin = emiter_helper.target.Transform.position;
						if (emiter_helper.emiter.origin_rule == EmitOriginRule.BaseOnTarget_Follow)
						{
							base_node = emiter_helper.target.Transform;
						}
					}
					dir = master.Transform.forward;
					break;
			}
			dir.y = 0;
			if (dir.sqrMagnitude <= 0)
			{
				dir = master.Transform.forward;
			}
			// The bullets fan out evenly around the aim: 3 bullets 10 degrees apart go at -10, 0, 10.
			int count = emiter_helper.emiter.count;
			for (int i = 0; i < count; i++)
			{
				float angle = (i - (count - 1) * 0.5f) * emiter_helper.emiter.angle;
				Emit(emiter_helper, i, origin, Quaternion.Euler(0, angle, 0) * dir, base_node);
			}
		}

		void Emit(EmiterHelper emiter_helper, int index, Vector3 pos, Vector3 dir, Transform base_node)
		{
			BulletHelper bullet_helper = new BulletHelper();
			bullet_helper.master = emiter_helper.master;
			bullet_helper.emiter_helper = emiter_helper;
			bullet_helper.index = index;
			bullet_helper.base_node = base_node;
			bullet_helper.init_base_pos = pos;
			bullet_helper.position = pos;
			bullet_helper.dir = dir.normalized;
			bullet_helper.node = new GameObject("Bullet");
			bullet_helper.node.transform.position = pos;
			bullets.Add(bullet_helper);

			VisualManager.Instance.PlayVisualEffect(bullet_helper.node.transform, emiter_helper.bullet.visual_effect, 1f);
			VisualManager.Instance.PlaySoundEffect(bullet_helper.node, emiter_helper.bullet.sound);
			if (FightManager.Instance.OnEmitBullet != null)
			{
				FightManager.Instance.OnEmitBullet(bullet_helper);
			}
			if (bullet_helper.master.Action != null && bullet_helper.master.Action.OnEmitBullet != null)
			{
				bullet_helper.master.Action.OnEmitBullet(bullet_helper);
			}
		}

		void Fly(BulletHelper bullet_helper)
		{
			Bullet bullet = bullet_helper.emiter_helper.bullet;
			float step = bullet.speed * Time.deltaTime;
			bullet_helper.position += bullet_helper.dir * step;
			bullet_helper.flown += step;
			bullet_helper.node.transform.position = bullet_helper.position;

			DomeUnitCore master = bullet_helper.master;
			bool local = master.iRealId == DomeSceneCore.Instance.LocalPlayerId;
			foreach (DomeUnitCore unit in FightManager.Instance.Actors)
			{
				if (unit.IsDead || unit.Action == null || bullet_helper.hit_units.Contains(unit))
				{
					continue;
				}
				if ((bullet.target == BulletTarget.Self && unit != master)
					|| (bullet.target == BulletTarget.Team && unit.bCamp != master.bCamp)
					|| (bullet.target == BulletTarget.Enemy && unit.bCamp == master.bCamp))
				{
					continue;
				}
				Vector3 offset = unit.Transform.position - bullet_helper.position;
				offset.y = 0;
				float reach = bullet.radius + (unit.Controller ? unit.Controller.radius : 0);
				if (offset.sqrMagnitude > reach * reach)
				{
					continue;
				}
				bullet_helper.hit_units.Add(unit);
				unit.Action.PlayHit(bullet.hit, bullet_helper, local);
				if (master.Action != null && master.Action.OnBulletHit != null)
				{
					master.Action.OnBulletHit(bullet_helper, unit);
				}
			}

			if (bullet_helper.flown >= bullet.range)
			{
				bullets.Remove(bullet_helper);
				GameObject.Destroy(bullet_helper.node);
			}
		}
	}
}
