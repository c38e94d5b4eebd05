// Part of the stand-in for the Unity engine: the player loop that the start program (the host) drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string resourcesFolder = Path.GetFullPath("Resources"), runFolder = Path.GetFullPath("run");
		internal static AsyncOperation pendingLoad;
		internal static string pendingLevel;
		static bool quitting;

		// Application.Quit lets its frame finish; the next frame only sends OnApplicationQuit and sets
		// this, and no script runs after. The host stops on it.
		public static bool QuitRequested { get; private set; }

		// Where Resources.Load reads and where the run's files go; forgets every object and all state.
		public static void Setup(string resourcesFolder, string runFolder)
		{
			PlayerLoop.resourcesFolder = Path.GetFullPath(resourcesFolder);
			PlayerLoop.runFolder = Path.GetFullPath(runFolder);
			objects.Clear();
			doomed.Clear();
			pendingLoad = null;
			pendingLevel = null;
			quitting = QuitRequested = false;
			Application.levels.Clear();
			Time.Reset();
			PlayerPrefs.prefs = null;
			Host.Clear();
		}

		// One frame without the GUI: level load, Start, FixedUpdate, Update, coroutines, LateUpdate, destroys.
		public static void Update()
		{
			if (quitting && !QuitRequested)
			{
				foreach (MonoBehaviour b in Scripts())
					if (b.awoken)
						Invoke(b, "OnApplicationQuit");
				QuitRequested = true;
			}
			if (QuitRequested)
				return;
			Time.NextFrame();
			DestroyDue();
			if (pendingLoad != null && pendingLoad.allowSceneActivation)
				LoadLevel();
			foreach (MonoBehaviour b in Scripts())
				if (Runs(b) && !b.started)
					Start(b);
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Call("FixedUpdate");
				Time.inFixedStep = false;
			}
			Call("Update");
			foreach (MonoBehaviour b in Scripts())
			{
				foreach (Coroutine c in b.routines.ToArray())
					if (c.Ready)
						c.Step();
				b.routines.RemoveAll(c => c.done);
			}
			Call("LateUpdate");
			DestroyDue();
		}

		// One OnGUI pass; the caller has set Event.current.
		public static void OnGUI()
		{
			if (!QuitRequested)
				Call("OnGUI");
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(go => !go.destroyed).ToArray();

		static MonoBehaviour[] Scripts() => Live().Where(go => go.activeInHierarchy)
			.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();

		static bool Runs(MonoBehaviour b) => b.awoken && b.enabled && !b.destroyed && b.go.activeInHierarchy;

		static void Call(string method)
		{
			foreach (MonoBehaviour b in Scripts())
			{
				if (!Runs(b))
					continue;
				if (!b.started)
					Start(b);
				if (Runs(b))
					Invoke(b, method);
			}
		}

		static void Start(MonoBehaviour b)
		{
			b.started = true;
			Invoke(b, "Start");
		}

		// Awake then OnEnable, once, when the script first sits on an active object.
		internal static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Invoke(b, "Awake");
			if (b.enabled && !b.destroyed && b.go.activeInHierarchy)
				Invoke(b, "OnEnable");
		}

		// The object (and the active ones below it) became active or inactive.
		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (!go.inScene)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (active && !b.awoken)
					Wake(b);
				else if (b.awoken && b.enabled)
					Invoke(b, active ? "OnEnable" : "OnDisable");
				if (!active)
					b.StopAllCoroutines();
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.activeSelf)
					ActiveChanged(child.go, active);
		}

		// Calls a script's message method (private or public) if it has one; an IEnumerator one runs as a coroutine.
		internal static bool Invoke(MonoBehaviour b, string name, params object[] args)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[(type, name)] = m;
			}
			if (m == null)
				return false;
			try
			{
				if (m.Invoke(b, args) is System.Collections.IEnumerator routine)
					b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		// The pending level holds only its main camera: every object not kept is destroyed, the
		// level's camera comes in, then the rest hear OnLevelWasLoaded.
		static void LoadLevel()
		{
			AsyncOperation op = pendingLoad;
			pendingLoad = null;
			foreach (GameObject go in Live())
				if (go.transform.parent == null && !go.kept)
					DestroyNow(go);
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			if (!Application.levels.Contains(pendingLevel))
				Application.levels.Add(pendingLevel);
			int level = Application.levels.IndexOf(pendingLevel) + 1;
			op.isDone = true;
			foreach (MonoBehaviour b in Scripts())
				if (b.awoken && !b.destroyed)
					Invoke(b, "OnLevelWasLoaded", level);
		}

		internal static void Quit() => quitting = true;

		internal static void Destroy(Object obj, float t)
		{
			if (!Object.Dead(obj))
				doomed.Add((obj, Time.time + t));
		}

		static void DestroyDue()
		{
			(Object obj, float at)[] due = doomed.Where(d => d.at <= Time.time).ToArray();
			doomed.RemoveAll(d => d.at <= Time.time);
			foreach ((Object obj, float at) d in due)
				DestroyNow(d.obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.Dead(obj) || obj is Transform)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.go);
				foreach (Component c in go.components.ToArray())
					if (!(c is Transform))
						DestroyNow(c);
				go.destroyed = go.transform.destroyed = true;
				go.transform.parentT?.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			if (obj is MonoBehaviour b && b.awoken)
			{
				if (b.enabled && b.go.activeInHierarchy)
					Invoke(b, "OnDisable");
				Invoke(b, "OnDestroy");
				b.routines.Clear();
			}
			obj.destroyed = true;
			(obj as Component)?.go.components.Remove((Component)obj);
		}
	}
}
