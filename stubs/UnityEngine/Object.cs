// Part of the stand-in for the Unity engine: Object, the base of everything the engine owns.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object equals null and converts to false, as in Unity.
		internal static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && Dead(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => $"{name} ({GetType().FullName})";

		// A copy for Instantiate; engine parts that hold their own state copy it.
		internal virtual Object Clone()
		{
			Object o = (Object)MemberwiseClone();
			o.destroyed = false;
			return o;
		}

		// Destroy acts at the end of the frame (or t seconds later), DestroyImmediate at once.
		public static void Destroy(Object obj) => PlayerLoop.Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => PlayerLoop.Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => PlayerLoop.DestroyNow(obj);
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => PlayerLoop.DestroyNow(obj);

		// Keeps the object's root GameObject through level loads.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original) => Instantiate(original, null, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, position, (Quaternion?)rotation);

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Dead(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.Clone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject clone = PlayerLoop.CloneTree(source, null);
			clone.name = source.name + "(Clone)";
			if (position.HasValue)
				clone.transform.position = position.Value;
			if (rotation.HasValue)
				clone.transform.rotation = rotation.Value;
			if (clone.activeInHierarchy)
				PlayerLoop.ActiveChanged(clone, true);
			return original is Component c ? clone.components[source.components.IndexOf(c)] : clone;
		}

		// Only live objects of active GameObjects in the scene are found, as in Unity.
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object => PlayerLoop.Live()
			.Where(go => go.activeInHierarchy)
			.SelectMany(go => go.components.Cast<Object>().Prepend(go))
			.OfType<T>().Where(o => !Dead(o)).ToArray();
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
