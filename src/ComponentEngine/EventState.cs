using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// A scene event point (a block or a monster spawn) on its own GameObject placed at the event's
	/// position, keeping the event's current status.
	/// </summary>
	public class EventState : MonoBehaviour
	{
		public EEventStatus iState;
		public bool isBornMonster;

		public Vector3 currPosition
		{
			get { return transform.position; }
		}

		public void InitData(EventSync sync)
		{
			isBornMonster = sync.isBornMonster;
		}

		public void SetStatus(EEventStatus state, int activeTime)
		{
			iState = state;
		}
	}
}
