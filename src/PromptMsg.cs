using UnityEngine;
using ComponentEngine;

/// <summary>
/// States of a prompt over a unit's head. DrawComponent reads the values: 0 not started (waiting
/// its delay), 2 over (slot freed), 3 just (re)started (placed again above the name).
/// </summary>
public enum EMsgState
{
	TMS_WAIT_DELAY = 0,
	TMS_WAIT_RUN = 1,
	TMS_DONE = 2,
	TMS_WAIT_START = 3,
	TMS_WAIT_END = 4,
}

/// <summary>
/// 头顶提示消息: base of the prompts a unit's DrawComponent shows above its name. Action steps the
/// state once a frame and returns it; CalculatePos places the prompt above the name rect.
/// </summary>
public abstract class PromptMsg
{
	public int state;
	public EMsgType msgType = EMsgType.ENormal;
	public Rect rPos;
	public float fStartY;
	public float fStartTime;
	public float fDelay;
	public float fDuration;
	public float iScaleSize = 1f;

	public abstract int Action();

	public abstract void Draw();

	public abstract Rect CalculatePos(Rect nameRect, float height = 0);

	public float Bottom
	{
		get { return rPos.yMax; }
	}

	//set: pushes the prompt up by the value
	public float PosY
	{
		get { return rPos.y; }
		set
		{
			rPos.y -= value;
			fStartY -= value;
		}
	}
}

/// <summary>
/// 普通提示: a line of text that rises and fades above the name.
/// </summary>
public class NormalPromptMsg : PromptMsg
{
	private const float RISE = 40f;	//上升像素

	private string strMsg;
	private Color color;
	private GUIStyle style;

	public NormalPromptMsg(string msg, Color color)
	{
		strMsg = msg;
		this.color = color;
		style = CommonText.str24middleStyles[0];
		fDuration = 1.5f;
		fStartTime = Time.time;
		state = (int)EMsgState.TMS_WAIT_RUN;
	}

	//starts after fDelay seconds, in yellow
	public NormalPromptMsg(string msg, float fDelay) : this(msg, Color.yellow)
	{
		this.fDelay = fDelay;
		if (fDelay > 0)
		{
			state = (int)EMsgState.TMS_WAIT_DELAY;
		}
	}

	public override int Action()
	{
		switch (state)
		{
			case (int)EMsgState.TMS_WAIT_DELAY:
				fDelay -= Time.deltaTime;
				if (fDelay <= 0)
				{
					state = (int)EMsgState.TMS_WAIT_START;
				}
				break;
			case (int)EMsgState.TMS_WAIT_START:
				fStartTime = Time.time;
				state = (int)EMsgState.TMS_WAIT_RUN;
				break;
			case (int)EMsgState.TMS_WAIT_RUN:
				float t = (Time.time - fStartTime) / fDuration;
				if (t >= 1f)
				{
					state = (int)EMsgState.TMS_DONE;
				}
				else
				{
					rPos.y = fStartY - RISE * t;
				}
				break;
		}
		return state;
	}

	public override void Draw()
	{
		if (state != (int)EMsgState.TMS_WAIT_RUN)
		{
			return;
		}
		Color c = color;
		c.a = 1f - Mathf.Clamp01((Time.time - fStartTime) / fDuration);
		DrawComponent.DrawLabel(strMsg, rPos, c, style);
	}

	public override Rect CalculatePos(Rect nameRect, float height = 0)
	{
		Vector2 size = style.CalcSize(new GUIContent(strMsg));
		rPos.width = size.x;
		rPos.height = size.y;
		rPos.x = nameRect.x + (nameRect.width - size.x) * 0.5f;
		rPos.y = nameRect.y - height - size.y;
		fStartY = rPos.y;
		return rPos;
	}
}
