using UnityEngine;

/// <summary>
/// 摇杆: the move stick. A press that starts in InputManager.rectJoyStick is followed while held;
/// position is the thumb's offset from the stick centre over its radius, clamped to length 1,
/// x to the right and y up (0,0 when released). A press over an open window is the window's,
/// as CameraFollow leaves it. Disabled (HideJoystickTex) it neither moves nor draws.
/// </summary>
public class Joystick : MonoBehaviour
{
	public Vector2 position;

	Texture2D bgTex;
	Texture2D thumbTex;
	bool isHeld;

	void Start()
	{
		bgTex = (Texture2D)Resources.Load("UI/ui_yaogan_di", typeof(Texture2D));
		thumbTex = (Texture2D)Resources.Load("UI/ui_yaogan", typeof(Texture2D));
	}

	Vector2 Center
	{
		get { return InputManager.rectJoyStick.center; }
	}

	float Radius
	{
		get { return 80f * Utils.fightGUIScale; }
	}

	void Update()
	{
		InputManager input = Control.inputManager;
		Vector2 mouse = input.ScaledScreenMousePosition;
		if (input.GetMouseButtonDown(0) && InputManager.rectJoyStick.Contains(mouse) && !Control.guiManager.GetGUIRect().Contains(mouse))
		{
			isHeld = true;
		}
		if (!isHeld)
		{
			return;
		}
		if (!input.GetMouseButton(0))
		{
			ResetJoystick();
			return;
		}
		Vector2 d = (mouse - Center) / Radius;
		if (d.magnitude > 1f)
		{
			d = d / d.magnitude;
		}
		position = new Vector2(d.x, -d.y);
	}

	public void ResetJoystick()
	{
		isHeld = false;
		position = Vector2.zero;
	}

	void OnGUI()
	{
		if (Event.current.type != EventType.Repaint || Control.gameStatus != Control.STATUS_GAMELOOP)
		{
			return;
		}
		float r = Radius;
		Vector2 c = Center;
		GUI.DrawTexture(new Rect(c.x - r, c.y - r, r * 2f, r * 2f), bgTex);
		GUI.DrawTexture(new Rect(c.x + position.x * r - r / 2f, c.y - position.y * r - r / 2f, r, r), thumbTex);
	}
}
