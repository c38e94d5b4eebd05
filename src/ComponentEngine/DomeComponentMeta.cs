using System;
using System.Collections.Generic;

namespace ComponentEngine
{
	/// <summary>
	/// The listener registry: a registered component is filed under each event interface it
	/// implements. The lists handed out are the live ones, so a caller sees later registrations
	/// and its sort or Clear acts on the registry itself.
	/// </summary>
	public static class DomeComponentMeta
	{
		static Dictionary<Type, List<DomeComponent>> listeners = new Dictionary<Type, List<DomeComponent>>();

		public static void RegistryObject(DomeComponent obj)
		{
			foreach (Type face in obj.GetType().GetInterfaces())
			{
				if (face != typeof(DomeInterface) && typeof(DomeInterface).IsAssignableFrom(face))
				{
					List<DomeComponent> list = GetListenComponent(face, 0);
					if (!list.Contains(obj))
					{
						list.Add(obj);
					}
				}
			}
		}

		public static void UnRegistryObject(DomeComponent obj)
		{
			foreach (List<DomeComponent> list in listeners.Values)
			{
				list.Remove(obj);
			}
		}

		/// <summary>
		/// Never null: an event nobody listens to gets an empty list. group is 0 everywhere; all
		/// listeners share one group.
		/// </summary>
		public static List<DomeComponent> GetListenComponent(Type face, int group)
		{
			List<DomeComponent> list;
			if (!listeners.TryGetValue(face, out list))
			{
				list = new List<DomeComponent>();
				listeners.Add(face, list);
			}
			return list;
		}
	}
}
