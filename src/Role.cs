using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色: a profession the player may create (its look and description) or a role already created
/// on the account (id, nickname, level, worn fashion), as shown by the create and select windows.
/// </summary>
public class Role
{
	public int iRoleID;
	public string strNickName;
	public int iRoleLevel;
	public int iProfession;
	public string strProfessionName;
	public byte bSex;
	public string strDes;
	public string strPhoto;
	public Texture2D texPhoto;
	public Texture2D texPhotoGray;
	public string strBaseModel;
	public string strHatModel;
	public string strClothesModel;
	public string strWeaponModel;
	public string strAction;
	public string strEffects;
	public Dictionary<string, CharacterElement> elements = new Dictionary<string, CharacterElement>();
	public FashionDress[] fashoinDress;
	public Vector3 pos;
	public Vector3 dir;
	public Vector3 scale;
}
