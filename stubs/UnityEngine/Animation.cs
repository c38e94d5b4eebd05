// Part of the stand-in for the Unity engine: legacy Animation, Animator and audio; they keep time and state and play nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

		public AnimationEvent[] events => eventList.ToArray();

		public float length { get; internal set; }

		public void AddEvent(AnimationEvent evt) => eventList.Add(evt);
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
	}

	// A clip on an Animation; enabled while it plays.
	public class AnimationState
	{
		internal Animation owner;
		internal float startTime;

		public AnimationClip clip;
		public string name;
		public float speed = 1f;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;

		public float length => clip != null ? clip.length : 0f;

		public static implicit operator bool(AnimationState s) => s != null;

		// Seconds into the clip.
		public float time
		{
			get => (Time.time - startTime) * speed;
			set => startTime = Time.time - (speed != 0f ? value / speed : 0f);
		}

		// A clip played once stops at its end.
		internal bool Playing
		{
			get
			{
				if (enabled && (wrapMode == WrapMode.Default ? owner.wrapMode : wrapMode) != WrapMode.Loop && time >= length)
					enabled = false;
				return enabled;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip;
		public WrapMode wrapMode;
		public AnimationCullingType cullingType;

		internal override Object Clone()
		{
			Animation a = (Animation)base.Clone();
			a.states = states.Select(s => new AnimationState { owner = a, clip = s.clip, name = s.name, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode }).ToList();
			return a;
		}

		public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);

		public int GetClipCount() => states.Count;
		public bool isPlaying => states.Any(s => s.Playing);
		public bool IsPlaying(string name) => this[name]?.Playing ?? false;

		// Plays the default clip.
		public bool Play() => Play(states.FirstOrDefault(s => s.clip == clip && clip != null));

		// Starts the state from its beginning and stops the others of its layer.
		public bool Play(string animation) => Play(this[animation]);

		bool Play(AnimationState state)
		{
			if (state == null)
				return false;
			foreach (AnimationState s in states)
				if (s.layer == state.layer)
					s.enabled = false;
			state.enabled = true;
			state.startTime = Time.time;
			return true;
		}

		// Nothing is blended: the new clip plays at once.
		public void CrossFade(string animation) => Play(animation);

		// Plays when nothing else does; otherwise at once as well (no queue is kept).
		public AnimationState PlayQueued(string animation)
		{
			Play(animation);
			return this[animation];
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
				s.enabled = false;
		}

		public void Rewind()
		{
			foreach (AnimationState s in states)
				s.startTime = Time.time;
		}

		public void Sample() { }

		public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	// Plays nothing; it keeps the clip, the settings and where playback would be.
	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public float maxDistance = 500f;

		public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length);

		public float time
		{
			get
			{
				if (!isPlaying || clip.length <= 0f)
					return 0f;
				return (Time.time - startedAt) % clip.length;
			}
			set => startedAt = Time.time - value;
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Stop() => playing = false;
	}
}
