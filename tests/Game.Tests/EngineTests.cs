using System.Collections;
using System.Collections.Generic;
using System.IO;
using Xunit;
using UnityEngine;

// The engine stand-in is one static world: the tests that drive it must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineTests
{
	class Probe : MonoBehaviour
	{
		public List<string> calls = new List<string>();

		void Awake() => calls.Add("Awake");

		void Start()
		{
			calls.Add("Start");
			StartCoroutine(Count());
		}

		void Update() => calls.Add("Update " + Time.frameCount);

		void OnLevelWasLoaded(int level) => calls.Add("loaded " + Application.loadedLevelName);

		IEnumerator Count()
		{
			calls.Add("co " + Time.frameCount);
			yield return null;
			calls.Add("co " + Time.frameCount);
			yield return Nested();
			calls.Add("co done " + Time.frameCount);
		}

		IEnumerator Nested()
		{
			yield return null;
			calls.Add("nested " + Time.frameCount);
		}
	}

	static void Setup()
	{
		string dir = Path.Combine(Path.GetTempPath(), "engine-tests");
		PlayerLoop.Setup(Path.Combine(dir, "Resources"), Path.Combine(dir, "run"));
	}

	[Fact]
	public void BehaviourGoesThroughAwakeStartUpdateAndACoroutineAcrossFrames()
	{
		Setup();
		Probe probe = new GameObject("probe").AddComponent<Probe>();
		Assert.Equal(new[] { "Awake" }, probe.calls);

		for (int i = 0; i < 3; i++)
			PlayerLoop.Update();

		Assert.Equal(new[] { "Awake", "Start", "co 1", "Update 1", "Update 2", "co 2", "Update 3", "nested 3", "co done 3" }, probe.calls);
	}

	[Fact]
	public void LevelLoadKeepsOnlyWhatDontDestroyOnLoadKept()
	{
		Setup();
		Probe kept = new GameObject("kept").AddComponent<Probe>();
		Object.DontDestroyOnLoad(kept);
		GameObject child = new GameObject("child");
		child.transform.parent = kept.transform;
		Probe gone = new GameObject("gone").AddComponent<Probe>();
		PlayerLoop.Update();

		Application.LoadLevel("Login");
		Assert.True(gone);
		PlayerLoop.Update();

		Assert.True(kept && child);
		Assert.True(gone == null && !gone.gameObject);
		Assert.Same(kept, Object.FindObjectOfType<Probe>());
		Assert.Equal("Login", Application.loadedLevelName);
		Assert.Contains("loaded Login", kept.calls);
		Assert.DoesNotContain("loaded Login", gone.calls);
	}

	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-4f, $"{expected} != {actual}");

	[Fact]
	public void RotationsTransformsAndRectsFollowUnity()
	{
		// Euler turns about z, then x, then y.
		Near(Vector3.right, Quaternion.Euler(0f, 90f, 0f) * Vector3.forward);
		Near(Vector3.down, Quaternion.Euler(90f, 0f, 0f) * Vector3.forward);
		Near(Vector3.forward, Quaternion.Euler(0f, 90f, 90f) * Vector3.up);
		Near(new Vector3(10f, 45f, 0f), Quaternion.Euler(10f, 45f, 0f).eulerAngles);
		Near(new Vector3(1f, 0f, 1f).normalized, Quaternion.LookRotation(new Vector3(2f, 0f, 2f)) * Vector3.forward);
		Near(Quaternion.Euler(0f, 45f, 0f) * Vector3.forward, Quaternion.Slerp(Quaternion.identity, Quaternion.Euler(0f, 90f, 0f), 0.5f) * Vector3.forward);

		Transform parent = new GameObject("parent").transform, child = new GameObject("child").transform;
		parent.position = new Vector3(5f, 0f, 0f);
		parent.rotation = Quaternion.Euler(0f, 90f, 0f);
		child.parent = parent;
		child.localPosition = Vector3.forward;
		Near(new Vector3(6f, 0f, 0f), child.position);
		child.parent = null;
		Near(new Vector3(6f, 0f, 0f), child.position);

		// The min edges are inside the rect, the max edges are not.
		Rect r = new Rect(10f, 20f, 30f, 40f);
		Assert.True(r.Contains(new Vector2(10f, 20f)) && r.Contains(new Vector2(39.9f, 59.9f)));
		Assert.False(r.Contains(new Vector2(40f, 30f)) || r.Contains(new Vector2(20f, 60f)));
	}
}
