using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 场景区域: the safe zones and named regions of ti_changjing_quyu.dat by id (per row: int id, int
/// scene id, byte AreaType, byte AreaStartFlag, string name, float x y z, float size x, size z).
/// An area is a circle of radius size x, or a size x by size z square when size z is set.
/// </summary>
public static class FieldManager
{
	private static Dictionary<int, FieldArea> fieldAreas;

	//安全区单位的模型: null when the table has no such area
	public static GameObject BuildSafezoneGo(int id)
	{
		if (fieldAreas == null)
		{
			LoadFieldAreas();
		}
		FieldArea area;
		if (!fieldAreas.TryGetValue(id, out area))
		{
			return null;
		}
		GameObject go = new GameObject(area.name);
		go.transform.position = area.center;
		EZoneShape shape = area.size_z > 0 ? EZoneShape.Zone_Square : EZoneShape.Zone_Circular;
		Vector2 size = new Vector2(area.size_x, area.size_z);
		if (area.type == AreaType.SafeZone)
		{
			SafeZoneState state = go.AddComponent<SafeZoneState>();
			state.safezone_info = area;
			state.SetShapeSize(shape, size);
		}
		else
		{
			RegionState state = go.AddComponent<RegionState>();
			state.region_info = area;
			state.SetShapeSize(shape, size);
		}
		return go;
	}

	private static void LoadFieldAreas()
	{
		fieldAreas = new Dictionary<int, FieldArea>();
		FileIO io = new FileIO("ti_changjing_quyu.dat", true);
		if (io.CheckFile())
		{
			int count = io.GetShort();
			for (int i = 0; i < count; i++)
			{
				FieldArea area = new FieldArea();
				area.id = io.GetInt();
				area.scene_id = io.GetInt();
				area.type = (AreaType)io.GetByte();
				area.start_flag = (AreaStartFlag)io.GetByte();
				area.name = io.GetString();
				area.center = new Vector3(io.GetFloat(), io.GetFloat(), io.GetFloat());
				area.size_x = io.GetFloat();
				area.size_z = io.GetFloat();
				fieldAreas[area.id] = area;
			}
		}
		io.Close();
	}
}
