/*
 * Shows a word-wrapped text bubble centred above a name rectangle for a set time. InitAttr sets
 * the text, colour and time and sizes the bubble. Action counts the time down each frame and hides
 * the bubble at zero. Draw places it from the current name rectangle, clamps it to the screen and
 * paints a faint backdrop under the label.
 */
using UnityEngine;

using ComponentEngine;

/// <summary>
/// 气泡
/// </summary>
public class MsgBubble
{
	Rect rect;

	GUIStyle style;

	float duration;

	string content;

    bool isDraw;

	public MsgBubble ()
	{
		rect = new Rect();
		rect.width = 300f;
		style = new GUIStyle();
		style.alignment = TextAnchor.MiddleCenter;

		style.font = CommonFont.commonFont;
		style.fontSize = CommonFont.Size24;
		style.alignment = TextAnchor.MiddleCenter;
		style.normal.textColor = Color.white;
		style.wordWrap = true;
	}

	public void Draw(Rect _nameRect)
	{
        if (!isDraw)
            return;

		ComputeDisPos(_nameRect);

		Color color = GUI.color;
		GUI.color = new Color(1,1,1,0.3f);
		GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width,rect.height),FadeInOut.fadeOutTexture);
		GUI.color = color;

		int depth = GUI.depth;

		GUI.depth = 9000;

		GUI.Label(rect,content,style);

		GUI.depth = depth;


	}
	
	public void Action()
	{
        // A duration of -1, or 0 or less, is never counted down, so the bubble stays shown until
        // InitAttr is called again.
        if (duration != -1f && duration > 0)
        {
            duration -= Time.deltaTime;
            if (duration <= 0)
                isDraw = false;
        }
	}

	/// <summary>
	/// 初始化气泡
	/// </summary>
	/// <param name="_content">内容</param>
	/// <param name="_remainTime">停留时间</param>
    public void InitAttr(string _content, Color _color, float _remainTime)
	{
		// Null or empty text is ignored, and the previous bubble, if any, stays as it was.
		if(_content == null || _content == string.Empty)
			return;
		
		rect.x = 0;
		rect.y = 0;
		rect.width = 300;
		content = _content;
        style.normal.textColor = _color;
		duration = _remainTime;
		// Height is measured wrapped at 300 pixels; if the text is narrower on one line, the box
		// shrinks to that width.
		rect.height = style.CalcHeight(new GUIContent(_content),rect.width);
		Vector2 size1 = style.CalcSize(new GUIContent(_content));
		
		if(size1.x < rect.width)
			rect.width = size1.x;

		isDraw = true;
	}

	void ComputeDisPos(Rect _nameRect)
	{
		// Centres the bubble 10 pixels above the name rectangle, then clamps it so it stays on
		// screen. When the bubble is larger than the screen, the top and left edges win.
		rect.x = _nameRect.x + _nameRect.width/2 - rect.width / 2;
		rect.y = _nameRect.y - rect.height - 10;

		if(rect.x + rect.width > Screen.width)
		{
			rect.x = Screen.width - rect.width;
		}
		if(rect.x < 0)
		{
			rect.x =  0;
		}

		if(rect.y  + rect.height > Screen.height)
		{
			rect.y = Screen.height - rect.height;
		}
		if(rect.y < 0)
		{
			rect.y = 0;
		}
	}
}
