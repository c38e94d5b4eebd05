using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// One local input: who, at which frame, and the move it asked for.
	/// </summary>
	public class InputCache
	{
		public int iRole;
		public int iCurrFrameNumber;
		public Vector3 goalPos;
		public Vector3 startMovePos;
		public EMoveType iMoveType;
	}

	/// <summary>
	/// The scene's record of accepted local inputs, oldest first.
	/// </summary>
	public sealed class InputCacheComponent : DomeComponent
	{
		Queue<InputCache> inputs = new Queue<InputCache>();

		public void Enqueue(InputCache input)
		{
			inputs.Enqueue(input);
		}
	}
}
