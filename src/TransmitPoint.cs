using UnityEngine;

/// <summary>
/// A teleport point in a scene, with where it stands and where the player appears.
/// </summary>
public class TransmitPoint
{
    //传送点唯一ID
    public int id;
    //传送点类型
    public TransmitType type;
    //传送点形态
    public TransmitForm form;
    //NPC或怪物，传送点为怪物传送门所用，其他情况为0
    public int npc;
    //GUI界面ID
    public int iOpenGUIID;
    //传送点名称
    public string name;
    //传送点文字说明
    public string desc;
    //传送点等级
    public int level;
    //传送点所在的场景ID
    public int scene_id;
    //传送点位置坐标
	public Vector3 position;
	//传送点出生点坐标	
	public Vector3 born_position;
	//传送点出生点朝向	
	public Vector3 born_rotation;
}
