namespace ComponentEngine
{
	/// <summary>
	/// Marks the event interfaces a component can listen to; DomeComponentMeta files a registered
	/// component under every such interface it implements.
	/// </summary>
	public interface DomeInterface
	{
	}

	// 场景中单位的增加、移除、死亡事件：场景按这些接口查找监听者
	public interface DomeSceneUnitAddedEvent : DomeUnitAddedEvent
	{
	}

	public interface DomeSceneUnitRemovedEvent : DomeUnitRemovedEvent
	{
	}

	public interface DomeSceneUnitDiedEvent : DomeUnitDiedEvent
	{
	}

	/// <summary>
	/// One part of a unit or scene. The manager that adds it calls Activated once it is attached,
	/// and Deactivated when it is removed; the scene's update events reach it only while it is
	/// registered with DomeComponentMeta.
	/// </summary>
	public class DomeComponent
	{
		internal DomeComponentManager manager;
		// Set by AddComponent; cleared by Deactivated so a removal does not deactivate twice.
		internal bool active;

		public DomeComponent()
		{
		}

		/// <summary>
		/// The unit this component belongs to; null on a scene's own components.
		/// </summary>
		public DomeUnitCore Entity
		{
			get { return manager as DomeUnitCore; }
		}

		public virtual void Activated()
		{
		}

		public virtual void Deactivated()
		{
			active = false;
		}

		public static implicit operator bool(DomeComponent exists)
		{
			return !ReferenceEquals(exists, null);
		}
	}
}
