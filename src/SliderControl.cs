using UnityEngine;

/// <summary>
/// 滑动控件: a list area given in screen space, scrolled by dragging inside it. SliderUpDown and
/// SliderLeftRight turn the drag into the content offset the caller applies to its inner group:
/// 0 at the start, down to (view size - content size) at the end. IsClick tells a tap from a
/// drag, so a button in the list fires only on a tap. With a GuiData the bar rect and the arrow
/// are in that window's space (the area less the window origin), without one in screen space.
/// </summary>
public class SliderControl
{
	public enum SLIDER_DIRECTION
	{
		VERTICAL = 0,
		HORIZONTAL = 1,
	}

	// A press that moves less than this is still a tap.
	const float DRAG_DISTANCE = 10f;

	static Texture2D arrowTex;

	internal Rect rect;
	InputManager input;
	GuiData gdata;
	float barWidth;
	SLIDER_DIRECTION direction;
	bool isFocus = true;

	internal float offset;
	float total;
	bool isDown;
	bool isDrag;
	float downPos;
	float downOffset;
	bool isClick = true;

	/// <summary>
	/// Set when a drag ends with the list at its end; the caller clears it after loading more.
	/// </summary>
	public bool IsActiveSliderBottomEvent;
	public bool isNeedDrawTopShade;
	public bool isNeedDrawEndShade;

	public SliderControl(Rect rect, InputManager input, GuiData gdata = null, float barWidth = 10f, SLIDER_DIRECTION direction = SLIDER_DIRECTION.VERTICAL)
	{
		this.rect = rect;
		this.input = input;
		this.gdata = gdata;
		this.barWidth = barWidth;
		this.direction = direction;
	}

	/// <summary>
	/// False from the moment the current press becomes a drag until the next press.
	/// </summary>
	public bool IsClick
	{
		get { return isClick; }
	}

	/// <summary>
	/// The content is longer than the area.
	/// </summary>
	public bool IsNeedDrawBar
	{
		get { return MinOffset() < 0f; }
	}

	/// <summary>
	/// Sets the offset (0 or below); it is kept within the content at the next SliderUpDown.
	/// </summary>
	public float SetSlideValue
	{
		set { offset = value; }
	}

	public void SetFoucs(bool ok)
	{
		isFocus = ok;
		if (!ok)
		{
			isDown = false;
		}
	}

	public float SliderUpDown(float totalHeight, float itemHeight = 0f, bool isAlign = false)
	{
		direction = SLIDER_DIRECTION.VERTICAL;
		return Follow(totalHeight, itemHeight, isAlign);
	}

	public float SliderLeftRight(float totalWidth, float itemWidth = 0f, bool isAlign = false)
	{
		direction = SLIDER_DIRECTION.HORIZONTAL;
		return Follow(totalWidth, itemWidth, isAlign);
	}

	public void SlideToTop()
	{
		offset = 0f;
	}

	public void Free()
	{
		input = null;
		gdata = null;
	}

	bool Horizontal
	{
		get { return direction == SLIDER_DIRECTION.HORIZONTAL; }
	}

	float ViewSize
	{
		get { return Horizontal ? rect.width : rect.height; }
	}

	float MinOffset()
	{
		return Mathf.Min(0f, ViewSize - total);
	}

	float Clamp(float value)
	{
		return Mathf.Clamp(value, MinOffset(), 0f);
	}

	/// <summary>
	/// One frame of input: a press inside the area starts following the mouse; the offset moves
	/// with it once it has gone DRAG_DISTANCE; on release an aligned list snaps to a whole item.
	/// </summary>
	float Follow(float size, float itemSize, bool isAlign)
	{
		total = size;
		if (isFocus && input != null)
		{
			Vector2 mouse = input.ScaledScreenMousePosition;
			float pos = Horizontal ? mouse.x : mouse.y;
			if (input.GetMouseButtonDown(0) && rect.Contains(mouse))
			{
				isDown = true;
				isDrag = false;
				isClick = true;
				downPos = pos;
				downOffset = offset;
			}
			bool up = input.GetMouseButtonUp(0);
			if (isDown && (up || input.GetMouseButton(0)))
			{
				if (!isDrag && Mathf.Abs(pos - downPos) >= DRAG_DISTANCE * Utils.scaleX)
				{
					isDrag = true;
					isClick = false;
				}
				if (isDrag)
				{
					offset = downOffset + pos - downPos;
				}
			}
			if (up && isDown)
			{
				isDown = false;
				if (isDrag && isAlign && itemSize > 0f)
				{
					offset = Mathf.Round(offset / itemSize) * itemSize;
				}
				if (isDrag && MinOffset() < 0f && offset <= MinOffset())
				{
					IsActiveSliderBottomEvent = true;
				}
			}
		}
		offset = Clamp(offset);
		isNeedDrawTopShade = offset < 0f;
		isNeedDrawEndShade = offset > MinOffset();
		return offset;
	}

	/// <summary>
	/// The area in the owner window's space.
	/// </summary>
	Rect LocalRect()
	{
		if (gdata == null)
		{
			return rect;
		}
		return new Rect(rect.x - gdata.x, rect.y - gdata.y, rect.width, rect.height);
	}

	/// <summary>
	/// The scroll bar along the right (or bottom) edge of the area: as long as the visible share
	/// of the content and placed by the offset.
	/// </summary>
	public Rect SliderBarRect()
	{
		return BarRect(LocalRect(), total, offset, barWidth, Horizontal);
	}

	internal static Rect BarRect(Rect view, float total, float offset, float width, bool horizontal)
	{
		float size = horizontal ? view.width : view.height;
		float bar = total > size ? Mathf.Max(size * size / total, width) : size;
		float pos = total > size ? -offset / (total - size) * (size - bar) : 0f;
		if (horizontal)
		{
			return new Rect(view.x + pos, view.yMax - width, bar, width);
		}
		return new Rect(view.xMax - width, view.y + pos, width, bar);
	}

	/// <summary>
	/// A blinking arrow at the far edge of the area while more content lies beyond it; horizontal
	/// puts it at the right edge pointing right, otherwise at the bottom pointing down (without
	/// the argument, as the slider last moved).
	/// </summary>
	public void DrawFlashingArrow(bool? isHorizontal = null)
	{
		if (!isNeedDrawEndShade || (int)(Time.time * 2f) % 2 == 1)
		{
			return;
		}
		if (arrowTex == null)
		{
			arrowTex = (Texture2D)Resources.Load("UI/ui_jiantou", typeof(Texture2D));
		}
		Rect view = LocalRect();
		float size = 30f * Utils.scaleX;
		if (isHorizontal ?? Horizontal)
		{
			Graphics.DrawRotateTexture(new Rect(view.xMax - size, view.y + (view.height - size) / 2f, size, size), -90f, arrowTex);
		}
		else
		{
			GUI.DrawTexture(new Rect(view.x + (view.width - size) / 2f, view.yMax - size, size, size), arrowTex);
		}
	}
}
