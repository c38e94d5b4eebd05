/*
 * Shows one GameObject through a dedicated camera, either straight into a pixel viewport on screen
 * or into a RenderTexture exposed by RenderTarget. Each view places its model and camera at x = id
 * * 200 and moves the model and its children onto the UI layer. Its camera renders only that
 * layer, and the main camera stops rendering it while any view is live. Update turns the model by
 * mouse drag inside the view rect. Free removes the camera and texture and restores the model's
 * layers, position and rotation.
 */
using UnityEngine;
using System.Collections.Generic;

//3D渲染视窗的渲染方式
public enum ViewMode
{
	ViewPortMode,		//视窗渲染模式 (DirectX 8兼容机器也能运行),但在这种情况下,物体会略穿在前方GUI之上
	RenderBufferMode,	//渲染缓冲模式(要求 DirectX 9, 但物体不会穿在GUI之上,且更好控制视窗所在位置)
}

//模型展示《保持此文件为UTF-8无BOM格式》
public class ModelView
{
	private GameObject cameraObject = new GameObject("ModelViewCamera");
	private Vector3 modelPosition = Vector3.zero;
	private Quaternion modelRotation = Quaternion.identity;
	
	private int currInstaceID;
	private ViewMode viewMode;				//视窗渲染模式
	private RenderTexture renderTarget;		//RenderBuffer模式下的渲染像素纹理
	private Camera viewCamera;				//视窗渲染的相机
	private GameObject modelObject;			//渲染的模型
	private Rect viewRect;					//渲染视窗的位置-相对于逻辑分辨率屏幕
	
	// 当前屏中渲染的数量
	private static int InstanceCount = 0;
	private static int NextInstanceID = 0;

	#region 可拖动代码
	private Vector3 lastMousePos = Vector3.zero;
	private float fRotY = 0.0f;
	#endregion

	private float modelDistance = 5.5f;
	private float modelHeight = 0.7f;
	
	private int rt_width = 512;
	private int rt_height = 512;
	
	public ModelView(Rect screenRect, GameObject gameObject, float modelDistance = 5.5f, ViewMode viewMode = ViewMode.ViewPortMode, float modelHeight = 0.7f, int rt_width = 512, int rt_height = 512)
	{
		InstanceCount++;		// 显示相同的模型等效为实例化一个新对象        
		// Ids come from a counter that only grows, so a later view never reuses an id still held
		// by a live one.
		currInstaceID = NextInstanceID++;
        this.viewMode = viewMode;
		// If either the render-texture check or the default-format check fails, the view falls
		// back to ViewPortMode.
		if (this.viewMode == ViewMode.RenderBufferMode)
		{
			if (!SystemInfo.supportsRenderTextures)
			{
				this.viewMode = ViewMode.ViewPortMode;
				Debuger.LogWarning("The Device Can No Support RenderTextures!!!!");
			}
			if (!SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Default))
			{
				this.viewMode = ViewMode.ViewPortMode;
				Debuger.LogWarning("The Device Can No Support RenderTextures Format : Default");
			}
		}
		
		// These fields must be set before SetScreenRect and SetModel, which read them.
		this.modelHeight = modelHeight;
		this.modelDistance = modelDistance;
		this.rt_width = rt_width;
		this.rt_height = rt_height;
		
		SetScreenRect(screenRect);
		SetModel(gameObject);
		
		// 去掉主相机渲染3D模型(不封别人)
		Control.sceneManager.mainCamera.cullingMask &= ~LayerMask.GetMask( LayerType.UI.ToString() );
		
		//不渲染名字
		Config.isDisableShowName = true;
	}
	
	public RenderTexture RenderTarget
	{
		get
		{
			return renderTarget;
		}
	}
	
	/// <summary>
    /// 每帧调用更新
    /// </summary>
	public void Update()
	{
		//保证主相机为标准布局
		if (viewMode == ViewMode.RenderBufferMode && Control.sceneManager.mainCamera)
		{
			if (Control.sceneManager.mainCamera.rect.width != Screen.width || Control.sceneManager.mainCamera.rect.height != Screen.height)
			{
				Control.sceneManager.mainCamera.rect = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
			}	

			if ( !Control.sceneManager.mainCamera.enabled )
			{
				Control.sceneManager.mainCamera.enabled = true;
			}
		}
		
		if (!modelObject)
			return ;
        //临时解决鼠标失去焦点Bug
		if (viewRect.Contains(Control.inputManager.ScaledScreenMousePosition))
		{
			if (Input.GetMouseButtonDown(0))
			{
				lastMousePos = Input.mousePosition;
			}
			if (Input.GetMouseButton(0))
			{
				fRotY += lastMousePos.x - Input.mousePosition.x;
				modelObject.transform.rotation = Quaternion.Euler(0.0f, fRotY, 0.0f);
				
				lastMousePos = Input.mousePosition;
			}
		}
	}

	public void SetModelHeight(float height)
	{
		modelHeight = height;
		if(modelObject != null)
		{
		    modelObject.transform.position = new Vector3(currInstaceID * 200.0f, modelHeight, -modelDistance);
		}
	}

	/// <summary>
    /// 设置新的屏幕范围
    /// </summary>
	public void SetScreenRect(Rect screenRect)
	{
		if (!viewCamera)
		{
			viewCamera = cameraObject.AddComponent<Camera>();
		}
		
		// The camera sits at (id*200, 2, 2) facing -z and the model at (id*200, modelHeight,
		// -modelDistance). With the defaults the model is 7.5 units in front of the camera, and
		// views with different ids stay 200 units apart.
		cameraObject.transform.position = new Vector3(currInstaceID * 200.0f, 2.0f, 2.0f);
		cameraObject.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		viewCamera.clearFlags = CameraClearFlags.SolidColor;
		viewCamera.backgroundColor = Color.clear;
		viewCamera.renderingPath = RenderingPath.UsePlayerSettings;
		viewCamera.cullingMask = LayerMask.GetMask( LayerType.UI.ToString() );             //只渲染指定模型
		
		if (viewMode == ViewMode.RenderBufferMode)
		{
			renderTarget = new RenderTexture(rt_width, rt_height, 16, RenderTextureFormat.Default);
			renderTarget.Create();
			
			// The aspect comes from the on-screen rect rather than the texture size, so the
			// picture keeps the on-screen proportions when drawn there.
			viewCamera.aspect = screenRect.width / screenRect.height;
			viewCamera.targetTexture = renderTarget;
		}
		else
		{
			// Flips y because GUI rects count from the top and camera pixel rects from the bottom:
			// Screen.height 768 with y 100 and height 300 gives 368.
			viewCamera.pixelRect = new Rect(screenRect.x, Screen.height - screenRect.y - screenRect.height, screenRect.width, screenRect.height);
		}
		viewRect = screenRect;
	}
	
	/// <summary>
    /// 显示（3D渲染视窗）
    /// </summary>
	public void Show()
	{
		if (viewCamera)
		{
			viewCamera.enabled = true;
		}
		
		//不渲染名字
		Config.isDisableShowName = true;
	}
	
	/// <summary>
    /// 隐藏（3D渲染视窗）
    /// </summary>
    public void Hide()
	{
		if (viewCamera)
		{
			viewCamera.enabled = false;
		}
		
		//渲染名字
		Config.isDisableShowName = false;
	}
	
	/// <summary>
    /// 设置需要渲染的模型
    /// </summary>
    public GameObject SetModel(GameObject gameObject)
	{
		// Layers changed for the previous model are restored before the new one is taken. The
		// previous model is returned, and a null argument just clears the model.
		GameObject oldModel = modelObject;
        //修正有可能没有释放的问题(流程好像存在问题)
		if(oldModel)
        {
            ResetGameObjectLayer();        
        }

		modelObject = gameObject;
		if (!gameObject)
			return oldModel;
		
		// The original transform is kept so Free can put the model back.
		modelPosition = gameObject.transform.position;
		modelRotation = gameObject.transform.rotation;
		
		// clone出对象后去掉NavMeshAgent，防止Warp (找不到NavMesh)警告！
		NavMeshAgent agent = modelObject.GetComponent<NavMeshAgent>();
		if (agent)
		{
			Object.Destroy(agent);
		}
		
		modelObject.transform.position = new Vector3(currInstaceID * 200.0f, modelHeight, -modelDistance);
		modelObject.transform.rotation = Quaternion.identity;
		
		// 设置显示层
		SetGameObjectLayer(modelObject, LayerMask.NameToLayer(LayerType.UI.ToString()));
		
		return oldModel;
	}
	
	/// <summary>
	/// Restores and then re-applies the UI layer, so children attached since SetModel are included.
	/// </summary>
	public void UpdateToView()
	{
		ResetGameObjectLayer();
		SetGameObjectLayer(modelObject, LayerMask.NameToLayer(LayerType.UI.ToString()));
	}
	
	/// <summary>
	/// Records each object and its previous layer in parallel lists before changing it, recursing
	/// through all children.
	/// </summary>
	private void SetGameObjectLayer(GameObject gameObject, int layer)
	{
		if (!gameObject)
			return ;
		renderers.Add(gameObject);
		layers.Add(gameObject.layer);
		
		// 修改模型和挂件层数
		gameObject.layer = layer;
		for (int i = 0; i < gameObject.transform.childCount; ++i)
		{
			SetGameObjectLayer(gameObject.transform.GetChild(i).gameObject, layer);
		}
	}
	
	private List<GameObject> renderers = new List<GameObject>();
	private List<int> layers = new List<int>();
	/// <summary>
	/// Restores layers by index, skipping destroyed objects, then empties both lists, so a second
	/// call does nothing.
	/// </summary>
	private void ResetGameObjectLayer()
	{
		if (renderers != null)
		{
			for (int i = 0; i < renderers.Count; ++i)
			{
				if (renderers[i])
				{
					renderers[i].gameObject.layer = layers[i];
				}
			}
			renderers.Clear();
			layers.Clear();
		}
	}
	
	/// <summary>
    /// 释放（恢复3D主相机的渲染，销毁3D渲染相机，恢复游戏流程）
    /// （注：仅是关闭模型展示，具体逻辑释放流程交给调用者把握）
    /// </summary>
    public void Free()
	{		
		// The main camera gets the UI layer back only when the last live view is freed.
		InstanceCount--;
        // 恢复主相机渲染    
		if (InstanceCount <= 0 && Control.sceneManager.mainCamera != null)
		{
			Control.sceneManager.mainCamera.cullingMask |= LayerMask.GetMask(LayerType.UI.ToString() );
		}
		
		// 销毁展示使用的临时相机，但保留模型对象
		if (viewCamera != null)
		{
			viewCamera.targetTexture = null;
		}
		GameObject.DestroyImmediate(cameraObject);
		if (renderTarget)
		{
			renderTarget.DiscardContents();
		    renderTarget.Release();
		    Object.DestroyImmediate(renderTarget);
		}
		
		ResetGameObjectLayer();
		
		//恢复名字渲染
		Config.isDisableShowName = false;
		
		// 恢复取消3D模型状态
		if (!modelObject)
			return ;
		modelObject.transform.position = modelPosition;
		modelObject.transform.rotation = modelRotation;
	}
	
	public GameObject Model()
	{
		return modelObject;
	}
}
