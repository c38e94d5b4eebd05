using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// Makes the unit for a loaded model and adds it to the current scene. A combat unit gets its
	/// action, surround-slot and combat-part components here, so the scene's added listeners and
	/// the spawn data that follows can use them; InitComponent adds the rest.
	/// </summary>
	public static class DomeUnitBuilder
	{
		public static DomeUnitCore BuildUnit(int realId, int baseId, EUnitType type, short camp, GameObject ob, int smallType)
		{
			DomeUnitCore unit = NewUnit(realId, baseId, type, camp, ob, smallType);
			unit.AddComponent<ActionComponent>();
			unit.AddComponent<AroundPosComponent>();
			unit.AddComponent<CombatPartComponent>();
			DomeSceneCore.Instance.AddUnit(unit);
			return unit;
		}

		public static DomeUnitCore BuildMonsterUnit(int realId, EUnitType type, short camp, GameObject ob, int smallType)
		{
			return BuildUnit(realId, 0, type, camp, ob, smallType);
		}

		/// <summary>
		/// A unit that only stands in the scene (a safe zone): it has a position and nothing else.
		/// </summary>
		public static DomeUnitCore BuildSimpleUnit(int realId, EUnitType type, GameObject ob, int smallType)
		{
			DomeUnitCore unit = NewUnit(realId, 0, type, 0, ob, smallType);
			unit.AddComponent<PositionComponent>().Init(ob.transform, unit);
			DomeSceneCore.Instance.AddUnit(unit);
			return unit;
		}

		static DomeUnitCore NewUnit(int realId, int baseId, EUnitType type, short camp, GameObject ob, int smallType)
		{
			DomeUnitCore unit = new DomeUnitCore(ob);
			unit.iRealId = realId;
			unit.iBaseId = baseId;
			unit.uType = type;
			unit.bCamp = camp;
			unit.iSmallType = smallType;
			return unit;
		}
	}
}
