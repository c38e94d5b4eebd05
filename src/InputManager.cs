/*
 * Turns raw mouse and touch input into shared gesture state. Start lays out four screen regions
 * from the screen size and scale factors. Each Update, unless input is disabled or
 * Control.gameStatus equals STATUS_INSTALL, checks where a press or touch began against those
 * regions, sets the static rotate and limit-area flags and start positions, and drives pinch zoom
 * on the main camera. Positions are flipped to a top-left origin and divided by
 * GUIManager.gui_scale before testing. The public wrappers mirror Unity's Input but report nothing
 * while disabled, and GetMouseButtonUpToMove reads the press times Update records.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
	/// <summary>
	/// Where the touches at indices 0 and 1 began, in the flipped, scaled coordinates of
	/// GetScaledTouchPos; the pinch test in Update requires both to lie inside rectZoomCamera.
	/// </summary>
	public static Vector2 firstStartPosition = Vector2.zero;
	public static Vector2 secondStartPosition = Vector2.zero;
	/// <summary>
	/// Cleared when any touch begins outside rectRotateCamera and set back to true when the last
	/// touch ends; with a mouse, each right-button press sets it from whether the press is inside
	/// that rectangle.
	/// </summary>
	public static bool isOneFingerCanRotate = true;
	/// <summary>
	/// Set when a touch begins inside rectRotateCamera, with iRotateFingerID holding that touch's
	/// fingerId; the latest touch to begin decides both, and any touch ending or a pinch zoom
	/// resets them to false and -1.
	/// </summary>
	public static bool isTwoFingerCanRotate = false;
	public static int iRotateFingerID = -1;

	public static GameObject joySticks;
	public static Joystick moveJoystick;

	public static Rect rectJoyStick;
	public static Rect rectSkillShow;
	public static Rect rectZoomCamera;
	public static Rect rectRotateCamera;

	private Vector2 firstTouchPosition;
	private Vector2 secondTouchPosition;
	private float distance;
	/// <summary>
	/// Pinch distance from the previous zoom step; Update compares each new distance with it to
	/// pick the zoom direction.
	/// </summary>
	private float storeDistance;
	private float timeMouseDown;
	/// <summary>
	/// timeTouchDown marks when a lone touch began, and timeTouchCount keeps how long it lasted
	/// once it ended, which GetMouseButtonUpToMove compares with 0.3 seconds.
	/// </summary>
	private float timeTouchDown;
	private float timeTouchCount;

	/// <summary>
	/// True when the current press started on the joystick or skill area, which blocks pinch zoom;
	/// touches only set it, and it clears when the last finger lifts or on a left mouse press
	/// outside those areas.
	/// </summary>
	public static bool isInLimitArea = false;
	private bool isEnable = true;
	
	private void Awake()
	{

	}
	
	private void Start()
	{
		// Rect y is measured from the top, matching the flipped positions tested against it.
		// Joystick and skill areas sit in the bottom corners, sized by Utils.fightGUIScale; zoom
		// and rotate areas are centred, e.g. on 1920x1080 with scaleX and scaleY of 1,
		// rectZoomCamera starts at ((1920-900)/2, (1080-450)/2) = (510, 315).
		rectJoyStick = new Rect(0, Screen.height - 280 * Utils.fightGUIScale, 350 * Utils.fightGUIScale, 280 * Utils.fightGUIScale);
		rectSkillShow = new Rect(Screen.width - 320 * Utils.fightGUIScale, Screen.height - 280 * Utils.fightGUIScale, 320 * Utils.fightGUIScale, 280 * Utils.fightGUIScale);
		rectZoomCamera = new Rect((Screen.width - 900 * Utils.scaleX) / 2, (Screen.height - 450 * Utils.scaleY) / 2, 900 * Utils.scaleX, 450 * Utils.scaleY);
		rectRotateCamera = new Rect((Screen.width - 600 * Utils.scaleX) / 2, (Screen.height - 450 * Utils.scaleY) / 2, 600 * Utils.scaleX, 450 * Utils.scaleY);
	}
	
	private void Update()
	{
		// While disabled or installing, the shared flags keep whatever values they had when input
		// stopped.
		if (!isEnable || Control.gameStatus == Control.STATUS_INSTALL)
		{
			return;
		}

		//无触屏
		if (Input.touchCount <= 0)
		{
			//鼠标
			if (Input.GetMouseButtonDown(0))
			{
				// Press time for the short-click test in GetMouseButtonUpToMove.
				timeMouseDown = Time.time;

				//检查开始位置是否在有限区域
				if (IsStartPosInLimitArea(ScaledScreenMousePosition))
				{
					isInLimitArea = true;
				}
				else 
				{
					isInLimitArea = false;
				}
			}

			//旋转镜头
			if (Input.GetMouseButtonDown(1))
			{
				//镜头控制区域
				if (rectRotateCamera.Contains(ScaledScreenMousePosition))
				{
					isOneFingerCanRotate = true;
				}
				else 
				{
					isOneFingerCanRotate = false;
				}
			}
		}
		else
		{
			//多点触屏
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					if (Input.touchCount == 1)
					{
						// Only a press that starts with no other finger down is timed as a
						// possible tap.
						timeTouchDown = Time.time;
					}

					Vector2 scaledTouchPos = GetScaledTouchPos(i);

					//检查开始位置是否在有限区域
					if (IsStartPosInLimitArea(scaledTouchPos))
					{
						// A touch starting elsewhere does not clear the flag, so one finger on the
						// joystick keeps blocking zoom until all fingers lift.
						isInLimitArea = true;
					}

					//记录起始位置
					if(i == 0)
					{ 
						// Only indices 0 and 1 are recorded; a third finger changes the flags but
						// not the positions used for pinching.
						firstStartPosition = scaledTouchPos;
					}
					else if (i == 1)
					{
						secondStartPosition = scaledTouchPos;
					}

					if (!rectRotateCamera.Contains(scaledTouchPos))
					{
						isOneFingerCanRotate = false;
					}

					//旋转镜头
					if (rectRotateCamera.Contains(scaledTouchPos))
					{
						isTwoFingerCanRotate = true;
						iRotateFingerID = GetTouch(i).fingerId;
					}
					else
					{
						isTwoFingerCanRotate = false;
						iRotateFingerID = -1;
					}
				}

				if (Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					// Unity still counts a touch in the frame it ends, so a count of one means the
					// last finger is lifting; only then does the limit flag clear and
					// single-finger rotation return.
					if (Input.touchCount <= 1)
					{
						isInLimitArea = false;

						isOneFingerCanRotate = true;
					}
					
					if (Input.touchCount == 1)
					{
						// A touch begun at 5.00 s and ended at 5.20 s stores 0.20, short enough
						// for GetMouseButtonUpToMove to treat as a tap.
						timeTouchCount = Time.time - timeTouchDown;
					}

					isTwoFingerCanRotate = false;
					iRotateFingerID = -1;
				}
	
				if(Input.GetTouch(i).phase == TouchPhase.Moved)
				{
					//记录当前位置
					if(i == 0)
					{
						// Current positions refresh only on Moved, so the pinch distance uses the
						// last moved positions of indices 0 and 1.
						firstTouchPosition = GetScaledTouchPos(i);
					} 
					else if(i == 1)
					{
						secondTouchPosition = GetScaledTouchPos(i);
					}

				}

				//缩放镜头
				if (Input.touchCount > 1 && PlayerManager.playerPos != null && Control.sceneManager.mainCameraScript != null && !isInLimitArea &&
				   rectZoomCamera.Contains(firstStartPosition) && rectZoomCamera.Contains(secondStartPosition))
				{
					// Pinching overrides two-finger rotation. This block sits inside the per-touch
					// loop, so with two touches it can run twice a frame; the second pass sees a
					// distance equal to storeDistance and does not zoom again.
					isTwoFingerCanRotate = false;
					iRotateFingerID = -1;
					
					distance = Vector2.Distance(firstTouchPosition, secondTouchPosition); //两点距离
					
					// The step is a fixed 0.5 whatever the change: a distance of 120 after 100
					// passes -0.5f, a shrinking distance passes 0.5f, and an equal one calls
					// neither.
					if(distance - storeDistance > 0){
						Control.sceneManager.mainCameraScript.ZoomDistance(-0.5f);
					}
					
					if (distance - storeDistance < 0) {
						Control.sceneManager.mainCameraScript.ZoomDistance(0.5f);
					}
					
					// storeDistance is not reset between gestures, so the first step of a new
					// pinch compares against the last distance of the previous one.
					storeDistance = distance; //记录上一次距离
				}

			}
		}
	}

	public void SetEnable(bool ok)
	{
		isEnable = ok;
	}

	/// <summary>
	/// The joystick and skill areas together form the limit area that blocks pinch zoom.
	/// </summary>
	private bool IsStartPosInLimitArea(Vector2 start)
	{
		if (rectJoyStick.Contains(start) || rectSkillShow.Contains(start))
		{
			return true;
		}

		return false;
	}
	
	public void SetJoystickObject(bool load)
	{
		if(!load)
		{
			return;
		}

		// Each call with true creates another Joysticks object and points the static references at
		// it.
		joySticks = new GameObject("Joysticks");
		moveJoystick = joySticks.AddComponent<Joystick>();
	}

	public void SetOpenOrClose(bool oc)
	{
		isEnable = oc;
	}

	public bool GetState()
	{
		return isEnable;
	}

	public int GetTouchCount()
	{
		// Reports no touches while disabled, so callers looping over touches skip them; GetTouch
		// itself is not gated.
		if (!isEnable)
		{
			return 0;
		}

		return Input.touchCount;
	}

	public Touch GetTouch(int index)
	{
		return Input.GetTouch(index);
	}

	public Vector2 GetScaledTouchPos(int index)
	{
		Vector2 pos = Input.GetTouch(index).position;
		// Unity reports touches from the bottom-left, so subtracting from Screen.height moves the
		// origin to the top-left before both axes are divided by gui_scale: height 1080, y = 1000
		// and gui_scale.y = 1.5 give (1080-1000)/1.5 ≈ 53.3.
		return new Vector2(pos.x / GUIManager.gui_scale.x, (Screen.height - pos.y) / GUIManager.gui_scale.y);
	}

	public Vector2 GetScaledTouchPos(Touch touch)
	{
		Vector2 pos = touch.position;
		return new Vector2(pos.x / GUIManager.gui_scale.x, (Screen.height - pos.y) / GUIManager.gui_scale.y);
	}

	public TouchPhase GetTouchStatus(int index)
	{
		// With no touches it answers Canceled instead of reading a touch.
		if (Input.touchCount > 0)
		{
			return Input.GetTouch(index).phase;
		}

		return TouchPhase.Canceled;
	}

    public Vector2 ScaledUIMousePosition
    {
        get {
            // Same flip and scale as ScaledScreenMousePosition, but subtracts the shown UI's
            // offset first, giving a position relative to that UI.
            return new Vector2((Input.mousePosition.x - GUIManager.currShowUIox) / GUIManager.gui_scale.x, (Screen.height - Input.mousePosition.y - GUIManager.currShowUIoy) / GUIManager.gui_scale.y);
        }
    }

    public Vector2 ScaledScreenMousePosition
    {
        get {
            return new Vector2(Input.mousePosition.x / GUIManager.gui_scale.x, (Screen.height - Input.mousePosition.y) / GUIManager.gui_scale.y);
        }
    }

	public Vector2 GetDeltaPos(int index)
	{
		return Input.GetTouch(index).deltaPosition;
	}

	public bool GetMouseButtonDown(int type)
	{
		if (isEnable)
		{
			if (Input.GetMouseButtonDown(type)) 
			{
				return true;
			}
		}
		return false;
	}

	public bool GetMouseButton(int type)
	{
		if (isEnable)
		{
			if (Input.GetMouseButton(type))
			{ 
				return true;
			}
		}

		return false;
	}

	public bool GetMouseButtonUp(int type)
	{
		if (isEnable)
		{
			return Input.GetMouseButtonUp(type); 
		}

		return false;
	}

	public bool GetMouseButtonUpToMove()
	{
		if(!isEnable)
		{
			return false;
		}

		// Mouse: a left release within 0.3 s of the press time Update recorded. Touch: a lone
		// touch in its Ended phase whose length Update stored in timeTouchCount, so Update must
		// already have run this frame for the current tap to count.
		if(Input.touchCount == 0)
		{
			bool ok = Input.GetMouseButtonUp(0);
			if (ok && (Time.time - timeMouseDown) < 0.3)
			{
				return true;
			}
		}
		else if(Input.touchCount == 1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Ended && timeTouchCount < 0.3)
			{
				return true;
			}
		}

		return false;
	}

    public void PrintScreen(int width, int height, int x = 0, int y = 0, bool hideUIAndJoystick = false, bool isShareToOther = false)
    {
        // The capture coroutine runs on this component, so this object must stay active until it
        // finishes.
        StartCoroutine(Utils.PrintScreen(width, height, x, y, hideUIAndJoystick, isShareToOther));
    }

	public void HideJoystickTex(bool isHide)
	{
		// Null until SetJoystickObject(true) has run; the joystick is only disabled, not
		// destroyed, so it can be shown again.
		if (moveJoystick != null)
		{
			moveJoystick.enabled = !isHide;
		}
	}
}
