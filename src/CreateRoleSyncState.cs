using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 选人/创建角色界面一个职业模型的数据. isload asks ActorManager to build the model, with
/// extraElements (the role's costume) when there are any, else elements.
/// </summary>
public class CreateRoleSyncState
{
	public int iRoleID;
	public int iProfession;
	public string strProfessionName;
	public string baseModelName;
	public Dictionary<string, CharacterElement> elements;
	public Dictionary<string, CharacterElement> extraElements = new Dictionary<string, CharacterElement>();
	public Vector3 position;
	public Vector3 dir;
	public Vector3 scale = Vector3.one;
	public bool isload;
}
