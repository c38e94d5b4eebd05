using System.Collections.Generic;

namespace ComponentEngine
{
	/// <summary>
	/// The scene's moving units: each frame every listed unit steps toward its goal, and a unit
	/// that arrives has its move action finished and leaves the list. A unit holds one move at a
	/// time; a new one replaces it.
	/// </summary>
	public sealed class MoveManagerComponent : DomeComponent, DomeInterface, DomeSceneUpdateEvent
	{
		Dictionary<int, KeyValuePair<DomeUnitCore, ActionBase>> units = new Dictionary<int, KeyValuePair<DomeUnitCore, ActionBase>>();

		public override void Activated()
		{
			base.Activated();
			DomeComponentMeta.RegistryObject(this);
		}

		public override void Deactivated()
		{
			DomeComponentMeta.UnRegistryObject(this);
			units.Clear();
			base.Deactivated();
		}

		public void AddUnit(DomeUnitCore unit, ActionBase action)
		{
			units[unit.iRealId] = new KeyValuePair<DomeUnitCore, ActionBase>(unit, action);
		}

		public void RemoveUnit(int realId)
		{
			units.Remove(realId);
		}

		public void Updated(DomeSceneCore scene)
		{
			foreach (KeyValuePair<DomeUnitCore, ActionBase> move in new List<KeyValuePair<DomeUnitCore, ActionBase>>(units.Values))
			{
				DomeUnitCore unit = move.Key;
				// A unit stepped by an earlier entry's finish may have been replaced or removed.
				KeyValuePair<DomeUnitCore, ActionBase> current;
				if (!units.TryGetValue(unit.iRealId, out current) || current.Value != move.Value)
				{
					continue;
				}
				if (unit.Position == null || unit.Position.MoveToGoal())
				{
					units.Remove(unit.iRealId);
					unit.FinishAction(move.Value);
				}
			}
		}
	}
}
