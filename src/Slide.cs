using UnityEngine;

/// <summary>
/// 滑动区域: a drag-scrolled area (screen space) over content MaxLength long, driven by a
/// SliderControl. CurrSlidePos is the content offset, 0 at the start and negative past it; the
/// caller adds it to its rows. With a step above 0 a released drag snaps to whole steps.
/// SlideTo... glide to a position over a few frames, MoveTo... jump there.
/// </summary>
public class Slide
{
	SliderControl slider;
	SlideType type;
	float step;
	bool enable = true;
	bool isSliding;
	float target;

	public float MaxLength;

	public Slide(Rect rect, InputManager input, float step = -1f, SlideType type = SlideType.UpDown, float maxLength = 1000f)
	{
		this.type = type;
		this.step = step;
		MaxLength = maxLength;
		slider = new SliderControl(rect, input, null, 10f, type == SlideType.UpDown ? SliderControl.SLIDER_DIRECTION.VERTICAL : SliderControl.SLIDER_DIRECTION.HORIZONTAL);
	}

	public bool Enable
	{
		get { return enable; }
		set
		{
			enable = value;
			slider.SetFoucs(value);
		}
	}

	public bool IsClick
	{
		get { return slider.IsClick; }
	}

	public float CurrSlidePos
	{
		get { return slider.offset; }
	}

	float ViewSize
	{
		get { return type == SlideType.UpDown ? slider.rect.height : slider.rect.width; }
	}

	float End
	{
		get { return Mathf.Min(0f, ViewSize - MaxLength); }
	}

	/// <summary>
	/// One frame: a glide moves a third of the way on (a press stops it), then the drag.
	/// </summary>
	public float Update()
	{
		if (isSliding)
		{
			if (enable && Input.GetMouseButtonDown(0))
			{
				isSliding = false;
			}
			else
			{
				slider.offset = Mathf.Lerp(slider.offset, target, 0.3f);
				if (Mathf.Abs(slider.offset - target) < 1f)
				{
					slider.offset = target;
					isSliding = false;
				}
			}
		}
		if (type == SlideType.UpDown)
		{
			return slider.SliderUpDown(MaxLength, Mathf.Max(step, 0f), step > 0f);
		}
		return slider.SliderLeftRight(MaxLength, Mathf.Max(step, 0f), step > 0f);
	}

	public void ResizeTouchRect(Rect rect)
	{
		slider.rect = rect;
	}

	public void MoveToTop()
	{
		isSliding = false;
		slider.offset = 0f;
	}

	public void MoveToBottom(float maxLength = -1f)
	{
		if (maxLength >= 0f)
		{
			MaxLength = maxLength;
		}
		isSliding = false;
		slider.offset = End;
	}

	public void SlideTo(float pos)
	{
		target = Mathf.Clamp(pos, End, 0f);
		isSliding = true;
	}

	public void SlideToTop()
	{
		SlideTo(0f);
	}

	public void SlideToBottom(float maxLength = -1f)
	{
		if (maxLength >= 0f)
		{
			MaxLength = maxLength;
		}
		SlideTo(End);
	}

	/// <summary>
	/// The scroll bar inside the caller's group for the area viewRect (only its size is used):
	/// width wide along the right edge, or along the bottom for a left-right slide.
	/// </summary>
	public void DrawSlideBar(Rect viewRect, float width = 10f, GUIStyle style = null)
	{
		bool horizontal = type == SlideType.LeftRight;
		if (MaxLength <= (horizontal ? viewRect.width : viewRect.height))
		{
			return;
		}
		Rect view = new Rect(0f, 0f, viewRect.width, viewRect.height);
		GUI.Label(SliderControl.BarRect(view, MaxLength, slider.offset, width * Utils.scaleX, horizontal), string.Empty, style ?? CommonStyle.sliderBarStyle);
	}
}
