using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

/// <summary>
/// 出生数据: a model to build for the scene or for a window, from a server born message or a
/// window's request. AssetManager's born queues download strModelName, strAnimations and elements,
/// then hand the model to OnCharacterLoad.
/// </summary>
public abstract class BornSync
{
	public long id;
	public long lActorId;
	public int iRealId;
	public EUnitType bigType;
	public int smallType;
	public string strName;
	public string strModelName;
	public List<string> strAnimations;
	public Dictionary<string, CharacterElement> elements;
	public string strSkinTex;
	public Color skinColor = Color.white;
	public Vector3 bornPos;
	//bornDir为欧拉角(否则为朝向)
	public Vector3 bornDir;
	public bool isEulerAngles;
	//已开始下载
	public bool isload;

	public abstract void OnCharacterLoad(GameObject character);
}
