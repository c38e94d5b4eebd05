// Part of the stand-in for the Unity engine: MonoBehaviour (scripts) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		// Runs the routine up to its first yield now, then once a frame after Update.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			routines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines() => routines.RemoveAll(c => c.Stop());
	}

	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		int yieldFrame;
		internal bool done;

		internal Coroutine(IEnumerator routine)
		{
			stack.Push(routine);
		}

		internal bool Stop() => done = true;

		// Whatever was yielded lets it go on no earlier than the next frame.
		internal bool Ready => !done && Time.frameCount > yieldFrame && (wait switch
		{
			WWW w => w.isDone,
			AsyncOperation a => a.isDone,
			_ => true
		});

		internal void Step()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				wait = top.Current;
				yieldFrame = Time.frameCount;
				return;
			}
		}
	}
}
