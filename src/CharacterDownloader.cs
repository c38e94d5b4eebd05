/*
 * Requests a character's base model, animation bundles and equipment elements through
 * AssetManager, keeps the results in static dictionaries shared by every instance, and later
 * assembles a GameObject from them. DownloadCharacter or DownloadElements records the current
 * request and starts loads only for keys not already cached. IsDone then polls those caches until
 * each requested key has an entry. GetCurrCharacterObject instantiates the base, merges skin
 * elements into the root SkinnedMeshRenderer through Generate, and hangs other elements on bones
 * through GenerateModel. Load callbacks write an entry on failure as well as success, so a failed
 * load still ends the wait.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterDownloader
{
	/// <summary>
	/// Clears the three static caches, so it affects all instances at once; any key requested
	/// afterwards is loaded again.
	/// </summary>
	public void FreeData()
	{
		characterBase.Clear ();
		characterAnimation.Clear ();
		characterElementAssets.Clear ();
	}

	//生成时所需角色信息
	private Vector3 bornPos;
	/// <summary>
	/// bornDir holds Euler angles, turned into a rotation when the base is instantiated.
	/// </summary>
	private Vector3 bornDir;
	
	//实例化出来的模型
	private GameObject instGameObject;
	/// <summary>
	/// Null or empty means no base is pending, which CurrentCharacterBaseDone reports as done;
	/// GetCurrCharacterObject resets it to empty after building.
	/// </summary>
	private string currentCharacterBase;
	private List<string> currentCharacterAnimation = new List<string> ();
	/// <summary>
	/// Replaced by the caller's dictionary reference in DownloadCharacter and DownloadElements, so
	/// later edits by the caller are seen here.
	/// </summary>
	private Dictionary<string, CharacterElement> currentConfiguration = new Dictionary<string, CharacterElement> ();
	
	//角色基础
	private class CharacterBaseAssetRequest : IAssetEvent
	{
		private string strAssetName;
		
		public CharacterBaseAssetRequest(string assetName, string dir) : base(dir)
		{
			this.strAssetName = assetName;
		}
		
		public override bool OnAssetLoad(Asset asset)
		{
			// A failed load stores null under the same key, which counts as finished for IsDone
			// but makes GetCurrCharacterObject return null.
			characterBase.Add (strAssetName, asset.main_asset);
			return true;
		}
		public override void OnAssetLoadFailed(string error)
		{
			characterBase[strAssetName] = null;
		}
	}
	
	//角色动作
	private class CharacterAnimationAssetRequest : IAssetEvent
	{
		private string strAssetName;
		
		public CharacterAnimationAssetRequest(string assetName, string dir) : base(dir)
		{
			this.strAssetName = assetName;
		}
		
		public override bool OnAssetLoad(Asset asset)
		{
			// Every object in the bundle is cached; a failed load stores an empty array so
			// CurrentCharacterAnimationDone stops waiting on that name.
			characterAnimation.Add (strAssetName, asset.assset_bundle.LoadAll());
			return true;
		}
		
		public override void OnAssetLoadFailed(string error)
		{
			characterAnimation[strAssetName] = new UnityEngine.Object[0];
		}
	}
	
	//角色element
	private class CharacterElementAssetRequest : IAssetEvent
	{
		public string strAssetName;
		private Dictionary<string, CharacterElement> currConfiguration;
		public bool isSkinElement;
		
		public CharacterElementAssetRequest(string material, string bundleName, bool skinElement = true) : base(bundleName)
		{
			// The bundle name is both the cache key that IsDone, Generate and GenerateModel look
			// up and the path handed to the base class.
			this.strAssetName = bundleName;
			this.isSkinElement = skinElement;
		}
		
		public override bool OnAssetLoad(Asset asset)
		{
			// A repeat request is served from the asset cache, whose bundle was already released;
			// the first request stored the element.
			if (asset.assset_bundle == null && characterElementAssets.ContainsKey(strAssetName)) return true;
			// Skin elements read the "rendererobject" prefab, a StringHolder of bone names and
			// every Material in the bundle; other elements keep only the main asset.
			ElementAsset elementAsset = new ElementAsset(isSkinElement);
			if (isSkinElement)
			{
				elementAsset.rendererObject = asset.assset_bundle.Load("rendererobject", typeof(GameObject));
				StringHolder bonenames = asset.assset_bundle.Load("bonenames", typeof(StringHolder)) as StringHolder;
				elementAsset.bonenames = bonenames.content;
				
				elementAsset.materials = new Dictionary<string, Material>();
				UnityEngine.Object[] assets = asset.assset_bundle.LoadAll();
				foreach (UnityEngine.Object loadedObject in assets)
				{
					if (loadedObject is Material)
					{
						// When two materials share a name, the first one found is kept.
						if (!elementAsset.materials.ContainsKey(loadedObject.name))
						{
							elementAsset.materials.Add(loadedObject.name, (Material)loadedObject);
						}
					}
				}
			}
			else
			{
				elementAsset.rendererObject = asset.main_asset;
			}
			characterElementAssets[strAssetName] = elementAsset;
			return true;
		}
		
		public override void OnAssetLoadFailed(string error)
		{
			ElementAsset elementAsset = new ElementAsset(isSkinElement);
			// A failure entry makes IsDone stop waiting, while Generate and GenerateModel skip the
			// element.
			elementAsset.NotFountAsset = true;
			characterElementAssets[strAssetName] = elementAsset;
		}
	}
	
	private static Dictionary<string, UnityEngine.Object> characterBase = new Dictionary<string, UnityEngine.Object>();
	private static Dictionary<string, UnityEngine.Object[]> characterAnimation = new Dictionary<string, UnityEngine.Object[]>();
	private static Dictionary<string, ElementAsset> characterElementAssets = new Dictionary<string, ElementAsset>();
	
	private bool CurrentCharacterBaseDone
	{
		get {
			// True when no base was requested or the base cache already has an entry, including
			// the null entry a failed load leaves.
			if (this.currentCharacterBase == null || this.currentCharacterBase == string.Empty)
			{
				return true;
			}
			else
			{
				if (characterBase.ContainsKey(this.currentCharacterBase))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
	}
	private bool CurrentCharacterAnimationDone
	{
		get
		{
			// True only when every listed name has a cache entry; names whose request was rejected
			// were removed from the list by DownloadCharacter.
			if (this.currentCharacterAnimation == null || this.currentCharacterAnimation.Count == 0)
			{
				return true;
			}
			else
			{
				foreach(string anim in currentCharacterAnimation)
				{
					if (!characterAnimation.ContainsKey(anim))
					{
						return false;
					}
				}
				return true;
			}
		}
	}
	
	/// <summary>
	/// Returns false for a null, empty or "-1" base, or when AssetManager rejects the base request;
	/// otherwise true, even if element or animation requests were rejected. Element requests go out
	/// first, then the base, then animations, and only for keys missing from the static caches.
	/// </summary>
	public bool DownloadCharacter(string baseModel, List<string> animations, Dictionary<string, CharacterElement> elements, Vector3 pos = new Vector3(), Vector3 dir = new Vector3())
	{
		if (baseModel == null || baseModel == string.Empty || baseModel == "-1")
		{
			return false;
		}
		
		bool status = true;
		
		this.currentCharacterBase = baseModel;
		this.currentCharacterAnimation.Clear();
		this.bornDir = dir;
		this.bornPos = pos;
		this.currentConfiguration = elements;
		
		if (this.currentConfiguration != null && this.currentConfiguration.Count > 0 )
		{
			foreach (KeyValuePair<string, CharacterElement> item in elements)
			{
				if (!characterElementAssets.ContainsKey(item.Value.strAssetBundleName))
				{
					string assetDir = Resource.S_DIR + "a/";
					// Elements under the "xy" key load from the ef/sk/ folder; all others load
					// from a/.
					if (item.Key == "xy") assetDir = Resource.S_DIR + "ef/sk/";
					status = AssetManager.Instance.LoadAsset(new CharacterElementAssetRequest(item.Value.strMaterialName, item.Value.strAssetBundleName, item.Value.isSkinElement), assetDir);
					if (!status) {
						// Flagging the caller's element lets IsDone skip it instead of waiting
						// forever.
						item.Value.NotFoundAsset = true;
					}
				}
			}
		}

		if (!characterBase.ContainsKey(this.currentCharacterBase))
		{
			if (currentCharacterBase == "null")
			{
				// The base "null" is served by an empty GameObject cached under that name; the
				// early return skips animation loading.
				characterBase.Add("null", new GameObject());
				return true;
			}
			status = AssetManager.Instance.LoadAsset(new CharacterBaseAssetRequest(currentCharacterBase, currentCharacterBase), Resource.S_DIR + "a/");
			if (!status)
			{
				return false;
			}
		}

		if (animations != null)
		{
			foreach(string anim in animations)
			{
				this.currentCharacterAnimation.Add(anim);
				if (!characterAnimation.ContainsKey(anim))
				{
					status = AssetManager.Instance.LoadAsset(new CharacterAnimationAssetRequest(anim, anim), Resource.S_DIR + "a/");
					// Dropping the name keeps CurrentCharacterAnimationDone from waiting on a load
					// that never started.
					if (!status) this.currentCharacterAnimation.Remove(anim);
				}
			}
		}
		
		return true;
	}

	/// <summary>
	/// Same element loading as in DownloadCharacter, but the pending base and animations are left
	/// as they were; always returns true.
	/// </summary>
	public bool DownloadElements(Dictionary<string, CharacterElement> elements)
	{
		this.currentConfiguration = elements;
		if (this.currentConfiguration != null && this.currentConfiguration.Count > 0 )
		{
			foreach (KeyValuePair<string, CharacterElement> item in elements)
			{
				if (!characterElementAssets.ContainsKey(item.Value.strAssetBundleName))
				{
					string dir = Resource.S_DIR + "a/";
					if (item.Key == "xy") dir = Resource.S_DIR + "ef/sk/";
					bool status = AssetManager.Instance.LoadAsset(new CharacterElementAssetRequest(item.Value.strMaterialName, item.Value.strAssetBundleName, item.Value.isSkinElement), dir);
					if (!status) {
						item.Value.NotFoundAsset = true;
					}
				}
			}
		}
		return true;
	}
	
	public bool IsDone()
	{
		if (!this.CurrentCharacterBaseDone)
		{
			return false;
		}
		if (!this.CurrentCharacterAnimationDone)
		{
			return false;
		}
		if (this.currentConfiguration != null && this.currentConfiguration.Count > 0)
		{
			foreach(CharacterElement element in this.currentConfiguration.Values)
			{
				// Elements flagged NotFoundAsset are not waited on; any other element needs a
				// cache entry, success or failure.
				if (!element.NotFoundAsset && !characterElementAssets.ContainsKey(element.strAssetBundleName))
				{
					return false;
				}
			}
		}
		return true;
	}
	
	public GameObject GetCurrCharacterObject(int realId)
	{
		// The base cache is read by indexer, so IsDone must be true first or a missing key throws.
		if (this.currentCharacterBase == null || this.currentCharacterBase == string.Empty || characterBase[currentCharacterBase] == null)
		{
			return null;
		}

		GameObject curObj = UnityEngine.Object.Instantiate(characterBase[currentCharacterBase], bornPos, Quaternion.Euler(bornDir)) as GameObject;
		
		// An empty "xy" child sits at the root's origin; GetBonesName skips children with this
		// name, so it never becomes a bone.
		GameObject xy = new GameObject("xy");
		xy.transform.parent = curObj.transform;
		xy.transform.localPosition = Vector3.zero;
		xy.transform.localRotation = Quaternion.identity;

		SkinnedMeshRenderer skin = curObj.GetComponent<SkinnedMeshRenderer>(); 
		if (skin != null)
		{
			skin.updateWhenOffscreen = true;
		}
		
		// Skin elements are merged first; the loop below then attaches only non-skin elements.
		Generate(curObj, currentConfiguration);
		Utils.PlayAniamtion(curObj, "daiji1", WrapMode.Loop);
		if (currentConfiguration != null)
		{
			foreach (CharacterElement element in this.currentConfiguration.Values)
			{
				if (element.isSkinElement) continue;
				GenerateModel(realId, curObj, element);
			}
		}
		
		// Clearing the request makes CurrentCharacterBaseDone and IsDone report done until the
		// next download call.
		currentCharacterBase = string.Empty;
		currentConfiguration = null;
		return curObj;
	}
	
	
	public static void CopyCharacterElement(ref Dictionary<string, CharacterElement> configuration, Dictionary<string, CharacterElement> target)
	{
		// A null target leaves the configuration untouched; otherwise it is emptied and refilled
		// with clones, so the two dictionaries share no elements.
		if (target == null)
		{
			return;
		}
		
		configuration.Clear();
		foreach(KeyValuePair<string, CharacterElement> item in target)
		{
			configuration.Add(item.Key, CharacterElement.Clone(item.Value));
		}
	}
	
	//传套装
	public static void ChangeCharacterElement(int[] realid, GameObject[] parent, Dictionary<string, CharacterElement> currentConfiguration, string category = "all")
	{
		if (parent == null)
			return;

		// Packs the suit, roots, role ids and category into one ModifyElementsSync and passes it
		// to the asset manager; with no roots nothing is sent.
		ModifyElementsSync elements = new ModifyElementsSync ();	
		elements.elements = currentConfiguration;
		elements.roots = parent;
		elements.strCategory = category;
		elements.Role = realid;
		Control.assetManager.SetActorBornAsset (elements);
	}
	
	//传部件
	public static void ModifyCharacterElement(ref Dictionary<string, CharacterElement> configuration, string material, string _category = "")
	{
		// Derives category and bundle name from the material name. For "m_01_hat-2_red" the split
		// gives four segments, the category becomes "hat" and the bundle "m_01_hat-2". Names with
		// "_cb_" or "_xy_" keep the whole name and bind to the bone of that name. Names with fewer
		// than three segments change nothing.
		string category = string.Empty;
		string strMaterial = string.Empty;
		string strBlindName = string.Empty;
		//特殊部件
		if (_category == string.Empty)
		{
			if (material.Contains("_cb_"))
			{
				category = "cb";
				strMaterial = material;
				strBlindName = "cb";
			}
			else if (material.Contains("_xy_"))
			{
				category = "xy";
				strMaterial = material;
				strBlindName = "xy";
			}
			else
			{
				if (material == string.Empty)
				{
					return;
				}
				string[] ss = material.Split(new char[]{'_'});
				if (ss.Length < 3) return;
				string prefix = string.Format("{0}_{1}", ss[0], ss[1]);
				string thirdSegment = ss[2];
				//分类
				category = thirdSegment.Split(new char[]{'-'})[0];
				//bundlename
				strMaterial = prefix + "_" + thirdSegment;
			}
		}
		else
		{
			category = _category;
			strMaterial = material;
			// With an explicit category, "xy" and "cb" keep the whole name; any other category
			// still gets the trimmed bundle name.
			if (category == "xy")
			{
				strBlindName = "xy";
			}
			else if (category == "cb")
			{
				strBlindName = "cb";
			}
			else
			{
				//部件
				string[] ss = material.Split(new char[]{'_'});
				if (ss.Length < 3) return;
				string prefix = string.Format("{0}_{1}", ss[0], ss[1]);
				string thirdSegment = ss[2];
				strMaterial = prefix + "_" + thirdSegment;
			}
		}
		CharacterElement element = new CharacterElement(category, material, strMaterial);
		element.strBlindName = strBlindName;
		// Replacing an element records the old bundle in strOldAsset, which GenerateModel uses to
		// remove the previous attachment.
		if (configuration.ContainsKey(category))
		{
			element.strOldAsset = configuration[category].strAssetBundleName;
			configuration[category] = element;
		}
		else
		{
			configuration.Add(category, element);
		}
		
	}
	
	//部件组合
	public static void Generate(GameObject root, Dictionary<string, CharacterElement> configuration)
	{
		// Needs every skin element's bundle cached, since the cache is read by indexer.
		if (configuration == null || configuration.Count < 1)
		{
			return;
		}

		//部件combine
		List<CombineInstance> combineInstances = new List<CombineInstance>();
		List<Material> mats = new List<Material>();
		List<Transform> boneTransforms = new List<Transform>();
		List<Transform> tmpBone = new List<Transform>();
		// Candidate bones are the root and all descendants, in depth-first order, except subtrees
		// named "cb" or "xy".
		GetBonesName(root.transform, ref tmpBone);

		//重新生成skin
		foreach (CharacterElement element in configuration.Values)
		{
			// Skipped elements add no mesh, materials or bones.
			if (element.NotFoundAsset) continue;
			//过滤非部件和武器
			if (!element.isSkinElement)
			{
				continue;
			}
			
			ElementAsset asset = characterElementAssets[element.strAssetBundleName];
			if (asset.NotFountAsset)
			{
				continue;
			}
			SkinnedMeshRenderer tmpSkin = asset.GetSkinnedMeshRenderer(element.strMaterialName);
			
			mats.AddRange(tmpSkin.materials);
			
			// One CombineInstance per submesh, in the same order as the materials above, so the
			// merged mesh keeps a submesh for each material.
			for(int j = 0; j < tmpSkin.sharedMesh.subMeshCount; j++)
			{
				CombineInstance combine;
				combine = new CombineInstance();
				combine.mesh = tmpSkin.sharedMesh;
				combine.subMeshIndex = j;
				combineInstances.Add(combine);
			}

			string []bonenames = asset.GetBoneNames();
			// Each bone name is matched to the first transform with that name; unmatched names are
			// skipped.
			foreach(string item in bonenames)
			{
				foreach(Transform tran in tmpBone)
				{
					if (tran.name != item) continue;
					boneTransforms.Add(tran);
					break;
				}
			}
			
			// The temporary skin object has given up its mesh, materials and bone names and is no
			// longer needed.
			GameObject.Destroy(tmpSkin.gameObject);
		}

		SkinnedMeshRenderer rootSkin = root.GetComponent<SkinnedMeshRenderer>();
		if (rootSkin == null) return;
		rootSkin.sharedMesh = new Mesh();
		// Submeshes are kept apart and transforms are not applied, so vertices stay in their
		// bundled pose space.
		rootSkin.sharedMesh.CombineMeshes(combineInstances.ToArray(), false, false);
		rootSkin.bones = boneTransforms.ToArray();
		rootSkin.materials = mats.ToArray();

		if (rootSkin.materials != null)
		{
			for(int i = 0; i < rootSkin.materials.Length; i++)
			{
				// Materials whose names contain "transparent" get the transparent rim-light
				// shader; all others get the opaque one.
				if (rootSkin.materials[i].name.ToLower().Contains("transparent"))
				{
					rootSkin.materials[i].shader = Shader.Find("TalraLia/Transparent/RimLight");
				}
				else
				{
					rootSkin.materials[i].shader = Shader.Find("TalraLia/RimLight");
				}
			}
		}
		//没翅膀播放待机
		if (!configuration.ContainsKey("cb"))
		{
			Utils.PlayAniamtion(root, "daiji1", WrapMode.Loop);
		}
	}
	
	//获取骨骼
	static void GetBonesName(Transform tran, ref List<Transform> names)
	{
		// Preorder walk that adds the node itself before its children.
		if (tran == null)
		{
			return;
		}
		if (names == null)
		{
			names = new List<Transform>();
		}
		
		names.Add(tran);
		for(int i = 0; i < tran.childCount; i ++)
		{
			Transform tmpTrans = tran.GetChild(i);
			//不包含粒子特效骨骼
			if (tmpTrans.name.Equals("cb") || tmpTrans.name.Equals("xy"))
				continue;
			GetBonesName(tmpTrans, ref names);
		}
		
	}
	public static void GenerateModel(int realId, GameObject root, CharacterElement element)
	{
		// Only non-skin elements are attached; skin elements are handled by Generate.
		if (root == null || element == null || element.isSkinElement)
		{
			return;
		}
		
		GameObject bone = Utils.GetBodyBone(root, element.strBlindName);
		if (bone == null)
		{
			return;
		}
		
		// Ends as -1 when an old part was removed, 1 when a new model was attached, or stays 0
		// when neither happened.
		int partChange = 0;
		//是否有同类部件
		if (element.strOldAsset != null && element.strOldAsset != string.Empty)
		{
			for(int k = 0; k < bone.transform.childCount; k++)
			{
				// The first child whose name contains the old bundle name is removed; later
				// matches are kept.
				if (bone.transform.GetChild(k).name.Contains(element.strOldAsset))
				{
					partChange = -1;
					GameObject.Destroy(bone.transform.GetChild(k).gameObject);
					break;
				}
			}
		}
		
		GameObject model = null;
		if (!element.NotFoundAsset)
		{
			if (characterElementAssets.ContainsKey(element.strAssetBundleName) && characterElementAssets[element.strAssetBundleName] != null)
			{
				ElementAsset elementasset = characterElementAssets[element.strAssetBundleName];
				if (elementasset.NotFountAsset)
				{
					return;
				}
				model = elementasset.GetElementModel();
				Utils.SetLayer(model, LayerMask.NameToLayer("UI"));
				if (model != null)
				{
					model.transform.parent = bone.transform;
					model.transform.localPosition = Vector3.zero;
					model.transform.localRotation = Quaternion.identity;
					partChange = 1;
				}
			}
		}
		
		if (element.strCategory == "cb")
		{
			// A positive realId passes the wing result to the scene core; otherwise the root plays
			// "cbdj" when a wing was attached and "daiji1" when it was not.
			if (realId > 0)
			{
				SceneManager.sceneCore.ModifyWingStatus(realId, partChange == 1, model);
			}
			else
			{
				Utils.PlayAniamtion(root, partChange == 1 ? "cbdj" : "daiji1", WrapMode.Loop);
			}
		}
	}
}
