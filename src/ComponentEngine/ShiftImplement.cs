using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// A running shift: carries the unit in a straight line from where it stood at start to
	/// target over time seconds. doUpdate reports true once it has arrived.
	/// </summary>
	public class ShiftImplement
	{
		public Vector3 target;
		public bool isDone;
		DomeUnitCore unit;
		Vector3 from;
		float time;
		float elapsed;

		public ShiftImplement(DomeUnitCore unit, Vector3 target, float time)
		{
			this.unit = unit;
			this.target = target;
			this.time = time;
		}

		public void start()
		{
			from = unit.Transform.position;
			elapsed = 0;
			isDone = false;
		}

		public bool doUpdate(float delta)
		{
			elapsed += delta;
			float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
			unit.Controller.Move(from + (target - from) * t - unit.Transform.position);
			isDone = t >= 1f;
			return isDone;
		}
	}

	/// <summary>
	/// A running element of a hit on a unit; it lasts time seconds. Kinds of element override
	/// start and update to act on the unit.
	/// </summary>
	public class ElemImplement
	{
		protected DomeUnitCore unit;
		protected float time;
		protected float elapsed;

		public ElemImplement(DomeUnitCore unit, float time)
		{
			this.unit = unit;
			this.time = time;
		}

		public bool IsDone
		{
			get { return elapsed >= time; }
		}

		public virtual void start()
		{
			elapsed = 0;
		}

		public virtual bool update(float delta)
		{
			elapsed += delta;
			return IsDone;
		}

		public static implicit operator bool(ElemImplement exists)
		{
			return !ReferenceEquals(exists, null);
		}
	}
}
