// Part of the stand-in for the Unity engine: Object, the base of everything the engine owns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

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

		// A GameObject (or a component's GameObject) is copied with all below it, as Unity does it.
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
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CopyTree(source, null, copies);
			foreach (KeyValuePair<Object, Object> c in copies)
				if (c.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)c.Value, copies);
			clone.name = source.name + "(Clone)";
			if (position.HasValue)
				clone.transform.position = position.Value;
			if (rotation.HasValue)
				clone.transform.rotation = rotation.Value;
			if (clone.activeInHierarchy)
				PlayerLoop.ActiveChanged(clone, true);
			return copies[original];
		}

		// A copy of the object and all below it, in the scene and not yet awake; copies maps each
		// original (GameObject, Transform, component) to its copy. A script is made anew (its
		// constructor and field initializers run); an engine part copies its state.
		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfFlag = source.activeSelfFlag };
			Transform t = go.transform, s = source.transform;
			copies[source] = go;
			copies[s] = t;
			t.parentT = parent;
			parent?.children.Add(t);
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component copy = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : (Component)c.Clone();
				copy.go = go;
				go.components.Add(copy);
				copies[c] = copy;
			}
			foreach (Transform child in s.children)
				CopyTree(child.go, t, copies);
			return go;
		}

		// A script gets what Unity serializes: its enabled state and its public fields of
		// serializable types. References to objects of the copied tree point at their copies, in
		// scripts and in engine parts (a renderer's bones).
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
		{
			bool script = to is MonoBehaviour;
			if (script)
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (script ? f.IsPublic && !f.IsInitOnly && Serialized(f.FieldType) : typeof(Object).IsAssignableFrom(Element(f.FieldType) ?? f.FieldType))
						f.SetValue(to, Copy(f.GetValue(from), f.FieldType, copies));
		}

		// A one-dimensional array's or a List's element type.
		static Type Element(Type t) => t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType()
			: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		// Unity's serializable field types: primitives, enums, strings, Unity objects and value
		// types, the project's [Serializable] classes and structs, and arrays and Lists of these.
		static bool Serialized(Type t, bool inList = false)
		{
			Type e = Element(t);
			if (e != null)
				return !inList && Serialized(e, true);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType && t.Namespace == "UnityEngine"
				|| (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsGenericType && t.Namespace?.StartsWith("System") != true;
		}

		static object Copy(object value, Type type, Dictionary<Object, Object> copies)
		{
			if (value == null || value is string || type.IsValueType && (type.IsPrimitive || type.IsEnum || type.Namespace == "UnityEngine"))
				return value;
			if (value is Object o)
				return copies.TryGetValue(o, out Object copy) ? copy : o;
			Type e = Element(type);
			if (type.IsArray)
			{
				Array from = (Array)value, to = Array.CreateInstance(e, from.Length);
				for (int i = 0; i < from.Length; i++)
					to.SetValue(Copy(from.GetValue(i), e, copies), i);
				return to;
			}
			if (e != null)
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					list.Add(Copy(item, e, copies));
				return list;
			}
			object made = Activator.CreateInstance(type, true);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (!f.IsInitOnly && Serialized(f.FieldType))
					f.SetValue(made, Copy(f.GetValue(value), f.FieldType, copies));
			return made;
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
