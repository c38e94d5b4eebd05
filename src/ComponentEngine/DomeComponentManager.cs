/*
 * Stores components in a dictionary keyed by the exact type given to AddComponent, so GetComponent
 * finds one only when asked for by that same type, never by a base class. AddComponent sets the
 * back-reference and active flag before calling Activated, so Activated can already use Entity.
 * RemoveComponent drops the entry before deactivating it. Each shortcut property at the end does
 * one lookup per access and returns null for a component never added.
 */
using System;
using System.Collections.Generic;

namespace ComponentEngine
{
	/// <summary>
	/// Holds at most one component of each type (scene, unit, combat, spell). Adding a type that
	/// is already there hands back the one present.
	/// </summary>
	public class DomeComponentManager
	{
		public int iRealId;		// 场景中的唯一ID

		Dictionary<Type, DomeComponent> components = new Dictionary<Type, DomeComponent>();

		/// <summary>
		/// Lets a manager reference be tested directly in a condition; true for any non-null
		/// reference.
		/// </summary>
		public static implicit operator bool(DomeComponentManager exists)
		{
			return !ReferenceEquals(exists, null);
		}

		public T AddComponent<T>() where T : DomeComponent, new()
		{
			T com = GetComponent<T>();
			if (com != null)
			{
				return com;
			}
			com = new T();
			com.manager = this;
			components.Add(typeof(T), com);
			com.active = true;
			com.Activated();
			return com;
		}

		public T GetComponent<T>() where T : DomeComponent
		{
			DomeComponent com;
			components.TryGetValue(typeof(T), out com);
			return com as T;
		}

		/// <summary>
		/// A copy, so callers may remove components while walking it.
		/// </summary>
		public List<DomeComponent> GetAllComponents()
		{
			return new List<DomeComponent>(components.Values);
		}

		public void RemoveComponent(Type type)
		{
			DomeComponent com;
			if (!components.TryGetValue(type, out com))
			{
				return;
			}
			components.Remove(type);
			if (com.active)
			{
				com.Deactivated();
				// Clears the flag even when an override of Deactivated does not call the base
				// version.
				com.active = false;
			}
		}

		//常用组件
		public PositionComponent Position { get { return GetComponent<PositionComponent>(); } }
		public ActionComponent Action { get { return GetComponent<ActionComponent>(); } }
		public CombatPartComponent CombatPart { get { return GetComponent<CombatPartComponent>(); } }
		public AttackQueueComponent AttackQueue { get { return GetComponent<AttackQueueComponent>(); } }
		public DrawComponent Draw { get { return GetComponent<DrawComponent>(); } }
		public AIComponent AI { get { return GetComponent<AIComponent>(); } }
		public AroundPosComponent AroundPos { get { return GetComponent<AroundPosComponent>(); } }
		public RoleTransparentComponent RoleTransparent { get { return GetComponent<RoleTransparentComponent>(); } }
		public StatusComponent Status { get { return GetComponent<StatusComponent>(); } }
	}
}
