using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 部件资源: a loaded costume bundle. A skin part holds the renderer object, its bone names and
/// materials; a part on a bone holds the model itself. NotFountAsset marks a failed load.
/// </summary>
public class ElementAsset
{
	public bool isSkinElement;
	public bool NotFountAsset;
	public Object rendererObject;
	public string[] bonenames;
	public Dictionary<string, Material> materials;

	public ElementAsset(bool isSkinElement)
	{
		this.isSkinElement = isSkinElement;
	}

	//实例化部件网格并换上该部件的材质
	public SkinnedMeshRenderer GetSkinnedMeshRenderer(string materialName)
	{
		GameObject go = (GameObject)Object.Instantiate(rendererObject);
		SkinnedMeshRenderer skin = go.GetComponent<SkinnedMeshRenderer>();
		if (materials.ContainsKey(materialName))
		{
			skin.material = materials[materialName];
		}
		return skin;
	}

	public string[] GetBoneNames()
	{
		return bonenames;
	}

	public GameObject GetElementModel()
	{
		return (GameObject)Object.Instantiate(rendererObject);
	}
}
