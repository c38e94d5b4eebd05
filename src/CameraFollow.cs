/*
 * Orbits a camera around a target. Touch drags and right-mouse drags change the desired yaw and
 * pitch, and the scroll wheel changes the desired distance. Each Update eases the current angles
 * toward the desired ones, then places the camera behind a point above the target. When the camera
 * is unlocked, a raycast pulls it in front of obstacles. Every 0.3 s, objects between the camera
 * and the target get transparent shaders, and their shared materials are kept in a dictionary so
 * they can be restored once no ray hits them. The setters write current and desired angles
 * together, so those changes apply at once instead of easing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//控制相机控制角度和拉开距离
public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 20.0f;
	public float maxDistance = 20.0f;
	private float defaultMaxDistance = 20.0f;
	public float minDistance = 4.0f;
	private float defaultMinDistance = 4.0f;
    public float yMinLimit = -60;
    public float yMaxLimit = 85;
    public float zoomRate = 10;
    public float rotRateX = 7;
    public float rotRateY = 4;


	private float targetHeight;
	private float velocity_x;
	private float velocity_y;
	private float velocity_dist;
	private float currentDistance;
	private float desiredDistance;

    private Vector3 desire_eular = Vector3.zero;
	private Vector3 curr_eular = Vector3.zero;
	public Vector3 cameraDir;


	public bool bLockCamera = false;
	/// <summary>
	/// Static, so every instance shares this pitch; LockAngle writes it, and SetAngle and both
	/// SetTarget overloads read it.
	/// </summary>
	public static float lockAngle = 30;

	private bool isOtherTarget = false;
	private float last_test_occlusion_time;
	
	/// <summary>
	/// Writes both current and desired pitch, so there is no easing. While locked, Update ignores
	/// pitch drags, the pitch clamp and scroll zoom.
	/// </summary>
	public void LockAngle(float rotX = 30)
	{
		lockAngle = rotX;
        curr_eular.x = rotX;
		desire_eular.x = rotX;
		bLockCamera = true;
	}

	public void SetPullDistance(float max, float min)
	{
		maxDistance = max;
		minDistance = min;
	}

	public void ResetPullDistance()
	{
		maxDistance = defaultMaxDistance;
		minDistance = defaultMinDistance;
	}

	/// <summary>
	/// An angle of -1 or 0 unlocks and falls back to lockAngle; any other value locks at it, so
	/// SetAngle(45) holds the pitch at 45.
	/// </summary>
	public void SetAngle(float angle)
	{
		desire_eular.x = curr_eular.x = angle;
        if (angle == -1 || angle == 0)
        {
            bLockCamera = false;
			desire_eular.x = curr_eular.x = lockAngle;
        }
        else
        {
            bLockCamera = true;
        }
	}

	public void SetDist(float dist)
	{
	}

	public float GetDist()
	{
		return distance;
	}

	public void SetDir(Vector3 dir)
	{
		Quaternion r = Quaternion.LookRotation(dir.normalized);
        desire_eular.y = curr_eular.y = r.eulerAngles.y;
        desire_eular.x = curr_eular.x = r.eulerAngles.x;
	}

	public void UnLockAngle()
	{
		bLockCamera = false;
	}

	/// <summary>
	/// Resets both working distances to dis, so the camera starts there without easing. Yaw comes
	/// from the target's forward, and an angle of -1 means lockAngle.
	/// </summary>
	public void SetTarget(Transform t, float dis, Vector3 dir, float angle = -1)
	{
		target = t;
		distance = dis;
		desiredDistance = distance;
		currentDistance = distance;
		
		Quaternion r = Quaternion.LookRotation(target.forward);
        desire_eular.y = curr_eular.y = r.eulerAngles.y;

		if (angle == -1)
		{
			desire_eular.x = curr_eular.x = lockAngle;
		}
		else
		{
			desire_eular.x = curr_eular.x = angle;
		}

		CharacterController cc = t.GetComponent<CharacterController>();
		if (cc != null)
		{
			// The camera aims at 70% of the controller height, so a 2-unit controller gives 1.4
			// units; without a controller the height is 1.
			targetHeight = cc.height * 0.7f;
		}
		else
		{
			targetHeight = 1f;
		}
	}

	public void SetTarget(Transform t)
	{
		target = t;
		
		Quaternion r = Quaternion.LookRotation(target.forward);
        desire_eular.y = curr_eular.y = r.eulerAngles.y;

        desire_eular.x = curr_eular.x = lockAngle;

		CharacterController cc = t.GetComponent<CharacterController>();
		if (cc != null)
		{
			targetHeight = cc.height * 0.7f;
		}
		else
		{
			targetHeight = 1f;
		}
	}

	public void SetTargetFlag(bool ok)
	{
		isOtherTarget = ok;
	}
	
	void Awake()
    {
        // Starts from the transform's own angles so the first SmoothDamp does not swing the
        // camera.
        Vector3 ea = transform.eulerAngles;
		desire_eular.x = curr_eular.x = ea.x;
		desire_eular.y = curr_eular.y = ea.y;
		currentDistance = distance;
		desiredDistance = distance;

		cameraDir = default(Vector3);

		// The shaders are static, so the lookup runs only while they are still null and is shared
		// by all instances.
		if (leaf_transparent == null)
			leaf_transparent = Shader.Find("TalraLia/Transparent/Leaf");
		if (diffuse_transparent == null)
			diffuse_transparent = Shader.Find("TalraLia/Transparent/Diffuse");
    }
	


    /// <summary>
    /// Returns false when an open GUI's rect contains the point, so drags over a panel do not turn
    /// the camera.
    /// </summary>
    bool CanTouchMove(Vector2 v)
    {
        if (Control.guiManager.IsHaveOpenGUI())
        {
            Rect r = Control.guiManager.GetGUIRect();
            if (r.Contains(v))
                return false;
        }
        return true;
    }

	void Update()
    {
        if (target == null)
            return;


        if (Input.touchCount != 0)
        {
            if (Input.touchCount == 1)
            {
                if (Control.inputManager.GetTouchStatus(0) == TouchPhase.Moved && InputManager.isOneFingerCanRotate
                    && CanTouchMove(Control.inputManager.GetScaledTouchPos(0)) )
                {
                    // The mouse axes drive the turn: X always changes yaw, and Y changes pitch
                    // only while unlocked.
                    desire_eular.y += (Input.GetAxis("Mouse X")*rotRateX);
                    if (!bLockCamera)
                    {
                        desire_eular.x -= Input.GetAxis("Mouse Y") * rotRateY;
                    }
                }
            }
            else if (Input.touchCount == 2)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // Of two touches, only the one whose fingerId equals
                    // InputManager.iRotateFingerID can rotate the camera.
                    if (InputManager.isTwoFingerCanRotate && Control.inputManager.GetTouchStatus(i) == TouchPhase.Moved)
                    {
                        Touch t = Control.inputManager.GetTouch(i);
                        if (t.fingerId == InputManager.iRotateFingerID && CanTouchMove(Control.inputManager.GetScaledTouchPos(i)))
                        {
                            desire_eular.y += Input.GetAxis("Mouse X") * rotRateX;
                            if (!bLockCamera)
                            {
                                desire_eular.x -= Input.GetAxis("Mouse Y") * rotRateY;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (Input.GetMouseButton(1) && InputManager.isOneFingerCanRotate)
            {
                if (CanTouchMove(new Vector2(Input.mousePosition.x, Input.mousePosition.y)))
                {
                    desire_eular.y += (Input.GetAxis("Mouse X") * rotRateX);
                    if (!bLockCamera)
                    {
                        desire_eular.x -= Input.GetAxis("Mouse Y") * rotRateY;
                    }
                }
            }
        }

        if (!bLockCamera)
        { 
			desire_eular.x = ClampAngle(desire_eular.x, yMinLimit, yMaxLimit);
            desiredDistance -= Input.GetAxis("Mouse ScrollWheel") * zoomRate;
        }

		// Distance is clamped even while locked. Angles ease with a 0.1 s smoothing time.
		desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
		curr_eular.x = Mathf.SmoothDamp(curr_eular.x, desire_eular.x, ref velocity_x, 0.1f);
		curr_eular.y = Mathf.SmoothDamp(curr_eular.y, desire_eular.y, ref velocity_y, 0.1f);

		Quaternion target_rot = Quaternion.Euler(curr_eular);

		Vector3 target_pos = target.position + Vector3.up * targetHeight;

		Vector3 b_dir = target_rot * Vector3.back;

		// Bit value 2 is always in the occlusion mask, and bit value 1 is added only while locked.
		int layers = 2;

		if (bLockCamera){
			currentDistance = desiredDistance;
			transform.position = target_pos + b_dir * currentDistance;
			layers |= 1;
		}else{
			RaycastHit hit;
			// The ray tilts slightly downward and skips the dynamic layers. A hit sets the
			// distance at once, so the camera jumps in front of the blocker, while a clear path
			// lets it ease back out.
			if (Physics.Raycast(target_pos, b_dir + Vector3.down * 0.05f, out hit, desiredDistance, ~Layers.LAYER_MASK_DYNAMIC))
			{
				currentDistance = hit.distance;
			}
			else{
				currentDistance = Mathf.SmoothDamp(currentDistance, desiredDistance, ref velocity_dist, 0.1f);
			}
		}

        Vector3 pos = target_pos + target_rot * Vector3.back * currentDistance;
        transform.rotation = target_rot;
        transform.position = pos;

		// Runs after placement, so the jitter adds to this frame's pose and the next Update
		// overwrites it.
		ShakeCamera ();

				// 检测可能遮挡相机视线的物体
		if (Time.time - last_test_occlusion_time > 0.3f) {
			transparent_hits.Clear ();
			// Rays are cast from both ends over the same length because a ray does not report a
			// collider it starts inside.
			RaycastHit[] first_hits = Physics.RaycastAll (transform.position, transform.rotation * Vector3.forward, currentDistance, layers);
			if (first_hits.Length > 0) {
				transparent_hits.AddRange(first_hits);
			}
			RaycastHit[] back_hits = Physics.RaycastAll (target_pos, transform.rotation * Vector3.back, currentDistance, layers);
			if (back_hits.Length > 0) {
				transparent_hits.AddRange(back_hits);
			}
			// 如果新的遮挡物体中，有不存在的物体，则恢复透明度
			if (allready_transparent_gameobjects.Count > 0) {
				// The keys are copied so that Remove inside the loop does not change the
				// collection being walked.
				List<GameObject> allready_transparent_gameobjects_keys = new List<GameObject> (allready_transparent_gameobjects.Keys);
				for (int i = 0; i < allready_transparent_gameobjects_keys.Count; i++) {
					GameObject hit_entity = allready_transparent_gameobjects_keys[i];
					if (transparent_hits.Exists((RaycastHit item) => {
						return item.transform.gameObject == hit_entity;
					}) == false) {
						// An object destroyed since it was recorded cannot be restored, but its
						// key is still removed.
						MeshRenderer render_com = hit_entity != null ? hit_entity.GetComponent<MeshRenderer> () : null;
						if (render_com != null)
							render_com.sharedMaterials = allready_transparent_gameobjects [hit_entity];
						allready_transparent_gameobjects.Remove(hit_entity);
					}
				}
			}
			
			//如果hits中有非透明对象
			if (transparent_hits.Count > 0) {
				for (int i = 0; i < transparent_hits.Count; i++) {
					GameObject entity_go = transparent_hits [i].transform.gameObject;
					// Skipping objects that are already recorded keeps the first saved materials,
					// not the transparent copies.
					if (allready_transparent_gameobjects.ContainsKey (entity_go) == true) {
						continue;
					}
					MeshRenderer render = entity_go.GetComponent<MeshRenderer> ();
					if (render) {
						allready_transparent_gameobjects.Add (entity_go, render.sharedMaterials); // 记录下当前的物体及其所使用的shader
						// sharedMaterials was saved first because reading materials gives this
						// renderer its own copies; assigning the saved array later restores the
						// originals.
						Material[] mls = render.materials;
						for (int j = 0; j < mls.Length; j++) {
							// Materials whose shader name contains "Leaf" get the leaf shader with
							// _Alpha 0.2; all others get the diffuse one with their colour alpha
							// set to 0.2.
							if (mls[j].shader.name.Contains("Leaf")) {
								mls [j].shader = leaf_transparent;
								mls [j].SetFloat ("_Alpha", 0.2f);
							} else {
								mls [j].shader = diffuse_transparent;
								mls [j].color = new Color (mls [j].color.r, mls [j].color.g, mls [j].color.b, 0.2f);
                            }
						}
					}
				}
			} 
			last_test_occlusion_time = Time.time;
		}
	}

	// 记录当前透明化的物体、物体中使用的所有材料
	Dictionary<GameObject, Material[]> allready_transparent_gameobjects = new Dictionary<GameObject, Material[]>();
	List<RaycastHit> transparent_hits = new List<RaycastHit> ();

    static Shader leaf_transparent;
    static Shader diffuse_transparent;

    /// <summary>
    /// Wraps by a single turn, then clamps: 400 becomes 40 and stays 40, while 100 clamps to 85
    /// with the default limits.
    /// </summary>
    private float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}

	/// <summary>
	/// The next Update clamps the result to minDistance through maxDistance.
	/// </summary>
	public void ZoomDistance(float dis){
		desiredDistance += dis;
	}

	private float shakeCycle = 0.0f;
	private bool  isShake = false;
	private float stime = 0;
	private float shakeTime = 0;

	/// <summary>
	/// Ignored while a shake is running. Real time is used, so Time.timeScale does not stretch the
	/// shake.
	/// </summary>
	public void StartShake(float keeptime, float cycle)
	{
		if (isShake)
		{
			return;
		}

		shakeCycle = cycle;
		isShake = true;

		stime = Time.realtimeSinceStartup;
		shakeTime = keeptime;
	}

	void ShakeCamera()
	{
		
		if (isShake)
		{

			Vector3 pos = transform.position;

			// Each frame moves x and z by up to ±shakeCycle, and y is left alone.
			pos.x += UnityEngine.Random.Range( -shakeCycle ,  shakeCycle);

			pos.z += UnityEngine.Random.Range( -shakeCycle ,  shakeCycle);

			transform.position = pos;
	        
			if(Time.realtimeSinceStartup - stime >= shakeTime  )
			{
				isShake = false;
			}

		}
		
		
	}
    
}
