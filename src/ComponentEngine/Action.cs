using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

// The skill records a Skill is made of, read from the skill json files (global names, as the
// json's "func" type names and the files outside ComponentEngine want them).

/// <summary>
/// One action of a skill: the clip it plays, how long it lasts, how it is triggered, the moves
/// and effects it makes and the bullets it fires.
/// </summary>
public class Action
{
	public int baseid;
	public string animation;
	public float animation_count = 1;
	public float animation_scale = 1;
	public float time;
	public ActionTriggerMode triger_mode;
	public float click_valid_time;
	public bool can_move;
	public bool can_rot;
	public bool can_skip;
	public bool can_turn;
	// 位移：offset_s 到 offset_e 秒之间移到 offset（本地坐标，y 为抛物线高度）
	public Vector3 offset;
	public float offset_s;
	public float offset_e;
	public List<VisualEffect> vfx = new List<VisualEffect>();
	public SoundEffect sfx;
	public ShockEffect shock;
	// "无" hides no bone
	public string hide_bone = "无";
	public float hide_bone_start;
	public float hide_bone_time;
	public List<BulletSuit> bullet_suits = new List<BulletSuit>();
}

/// <summary>
/// A bullet and the emitters that fire it.
/// </summary>
public class BulletSuit
{
	public Bullet bullet;
	public List<Emiter> emiters = new List<Emiter>();
}

/// <summary>
/// What a bullet is: who it may hit, how it flies (speed, flight distance, reach around its
/// point), what it looks like and the hit it deals.
/// </summary>
public class Bullet
{
	public int baseid;
	public BulletTarget target = BulletTarget.Enemy;
	public float speed;
	public float range;
	public float radius;
	public VisualEffect warn_effect;
	public VisualEffect visual_effect;
	public SoundEffect sound;
	public Hit hit = new Hit();
	public BulletSuit extra_bullet_suit;
}

/// <summary>
/// Fires count bullets, delay seconds after its action starts, fanned angle degrees apart, from
/// the caster or the target as origin_rule says.
/// </summary>
public class Emiter
{
	public int baseid;
	public EmitOriginRule origin_rule;
	public float delay;
	public int count = 1;
	public float angle;
}

/// <summary>
/// What a bullet does to a unit it reaches: effects, the hit clip, shifts and elements.
/// </summary>
public class Hit
{
	public VisualEffect visual_effect = new VisualEffect();
	public SoundEffect sound_effect;
	public ShockEffect shock_effect;
	public HitAnim anim = HitAnim.None;
	public float anim_scale = 1;
	public List<BaseShift> shifts = new List<BaseShift>();
	public List<BaseElem> elems = new List<BaseElem>();

	public Hit()
	{
	}

	public Hit(Hit source)
	{
		visual_effect = source.visual_effect;
		sound_effect = source.sound_effect;
		shock_effect = source.shock_effect;
		anim = source.anim;
		anim_scale = source.anim_scale;
		shifts = source.shifts;
		elems = source.elems;
	}
}

public class VisualEffect
{
	public string asset;
	// 挂接的骨骼名，"无"/"不绑定" 表示不挂接
	public string binding = string.Empty;
	public float start_point;
	public float valid_time;
	public float scale = 1;
	public float binding_time;

	public VisualEffect()
	{
	}

	public VisualEffect(VisualEffect source)
	{
		asset = source.asset;
		binding = source.binding;
		start_point = source.start_point;
		valid_time = source.valid_time;
		scale = source.scale;
		binding_time = source.binding_time;
	}
}

public class SoundEffect
{
	public string asset;
	public float start_point;
	public float valid_time;
	public bool is_loop;
}

public class ShockEffect
{
	public float start_point;
	public float valid_time;
	public float shock_rate;
	public float shock_range;

	public ShockEffect()
	{
	}

	public ShockEffect(ShockEffect source)
	{
		start_point = source.start_point;
		valid_time = source.valid_time;
		shock_rate = source.shock_rate;
		shock_range = source.shock_range;
	}
}

/// <summary>
/// A forced move a hit puts on a unit, lasting time seconds: to the destination the server
/// gives, or, predicted locally, to where the bullet is.
/// </summary>
public class BaseShift
{
	public float time;

	public BaseShift()
	{
	}

	public BaseShift(BaseShift source)
	{
		time = source.time;
	}

	public virtual BaseShift Clone()
	{
		return new BaseShift(this);
	}

	public virtual ShiftImplement CreateImplemention(DomeUnitCore unit, DomeUnitCore attacker, Vector3 dst_pos)
	{
		return new ShiftImplement(unit, dst_pos, time);
	}

	public virtual ShiftImplement CreateImplemention(DomeUnitCore unit, DomeUnitCore master, BulletHelper bullet)
	{
		Vector3 dst_pos = bullet.position;
		dst_pos.y = unit.Transform.position.y;
		return new ShiftImplement(unit, dst_pos, time);
	}
}
