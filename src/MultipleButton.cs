/*
 * Implements a texture button that can act as a one-shot press or as an open/closed toggle, with
 * optional repeat firing while held. Update runs the touch path only while enabled, and UpdatePc
 * is the mouse version of the same logic. Both report true on press and, with needTouchClick,
 * again every 0.18 seconds of holding. Choice buttons flip status on release. Draw picks the up or
 * down texture from isClick for normal buttons and from status for choice buttons.
 */
using System;
using UnityEngine;

public class MultipleButton
{
	public static int TYPE_NORMAL = 0;

	public static int TYPE_CHOICE = 1;

	public static int TYPE_NULL = 2;

	public static int STATUS_OPEN = 1;

	public static int STATUS_CLOSE = 2;

	private GUIStyle style;

	private int type;

	private int status;

	private int fontSize;

	private Texture2D upImage;

	private Texture2D downImage;

	private bool isEnable;

	/// <summary>
	/// True from the frame a press lands on the button until it is released; it drives both repeat
	/// firing and the down texture.
	/// </summary>
	private bool isClick;

	private float fStartTime;

	/// <summary>
	/// Marks that fStartTime holds the start of the current hold, so the first held frame only
	/// starts the timer.
	/// </summary>
	private bool hadRecordTouchTime;

	public bool needTouchClick;

	public MultipleButton(int btnType, Texture2D upImg, Texture2D downImg, bool needTouchClick = false)
	{
		this.type = btnType;
		this.upImage = upImg;
		this.downImage = downImg;
		this.status = MultipleButton.STATUS_OPEN;
		this.isEnable = true;
		this.isClick = false;
		this.needTouchClick = needTouchClick;
	}

	public void SetEnable(bool ok)
	{
		this.isEnable = ok;
	}

	public void SetStatus(bool status)
	{
		if (status)
		{
			this.status = MultipleButton.STATUS_OPEN;
		}
		else
		{
			this.status = MultipleButton.STATUS_CLOSE;
		}
	}

	public bool Update(Rect rect)
	{
		// A disabled button skips input handling, so isClick and status stay unchanged.
		return this.isEnable && this.UpdateMobile(rect);
	}

	public bool UpdatePc(Rect rect)
	{
		bool result = false;
		Vector3 scaledScreenMousePosition = Control.inputManager.ScaledScreenMousePosition;
		if (Control.inputManager.GetMouseButtonDown(0))
		{
			// A press inside the rect fires once at once and resets the hold timer; a press
			// outside clears any pressed state.
			if (scaledScreenMousePosition.x >= rect.x && scaledScreenMousePosition.x <= rect.x + rect.width && scaledScreenMousePosition.y >= rect.y && scaledScreenMousePosition.y <= rect.y + rect.height)
			{
				this.isClick = true;
				result = true;
				this.hadRecordTouchTime = false;
			}
			else
			{
				this.isClick = false;
			}
		}
		else if (Control.inputManager.GetMouseButtonUp(0))
		{
			// Only a release inside the rect toggles a choice button, but any release ends the
			// press.
			if (scaledScreenMousePosition.x >= rect.x && scaledScreenMousePosition.x <= rect.x + rect.width && scaledScreenMousePosition.y >= rect.y && scaledScreenMousePosition.y <= rect.y + rect.height && this.type == MultipleButton.TYPE_CHOICE)
			{
				this.status = ((this.status != MultipleButton.STATUS_OPEN) ? MultipleButton.STATUS_OPEN : MultipleButton.STATUS_CLOSE);
			}
			this.hadRecordTouchTime = false;
			this.isClick = false;
		}
		else if (Control.inputManager.GetMouseButton(0) && this.needTouchClick && this.isClick)
		{
			if (!this.hadRecordTouchTime)
			{
				this.fStartTime = Time.time;
				this.hadRecordTouchTime = true;
			}
			// Press at t=0, first held frame at t=0.05, then firing at t=0.23, 0.41 and onward,
			// every 0.18 seconds.
			if (Time.time - this.fStartTime >= 0.18f)
			{
				this.fStartTime = Time.time;
				result = true;
			}
		}
		return result;
	}

	public bool UpdateMobile(Rect rect)
	{
		bool result = false;
		int touchCount = Control.inputManager.GetTouchCount();
		if (touchCount > 0)
		{
			bool isReleased = true;
			// All touches are checked, and any touch beginning or held inside the rect keeps the
			// button pressed.
			for (int i = 0; i < touchCount; i++)
			{
				Touch touch = Control.inputManager.GetTouch(i);
				Vector2 scaledTouchPos = Control.inputManager.GetScaledTouchPos(i);
				if (rect.Contains(scaledTouchPos))
				{
					TouchPhase phase = touch.phase;
					if (phase != TouchPhase.Began)
					{
						if (phase == TouchPhase.Ended)
						{
							// An ending touch over the button re-enables it, and leaves isReleased true,
							// so the release branch below runs.
							this.isEnable = true;
						}
						else if (phase == TouchPhase.Moved || phase == TouchPhase.Stationary)
						{
							if (this.needTouchClick && this.isClick)
							{
								if (!this.hadRecordTouchTime)
								{
									this.fStartTime = Time.time;
									this.hadRecordTouchTime = true;
								}
								if (Time.time - this.fStartTime >= 0.18f)
								{
									this.fStartTime = Time.time;
									result = true;
								}
							}
							isReleased = false;
						}
					}
					else
					{
						// A Began touch fires only if the button is not already pressed, so a
						// second finger does not fire again.
						if (!this.isClick)
						{
							this.isClick = true;
							result = true;
							this.hadRecordTouchTime = false;
						}
						isReleased = false;
					}
				}
			}
			// Release happens when no touch is beginning or holding inside the rect. Choice
			// buttons flip state here, once for each press.
			if (isReleased && this.isClick)
			{
				this.isClick = false;
				if (this.type == MultipleButton.TYPE_CHOICE)
				{
					this.status = ((this.status != MultipleButton.STATUS_OPEN) ? MultipleButton.STATUS_OPEN : MultipleButton.STATUS_CLOSE);
				}
			}
		}
		else
		{
			// When no touch is present, the press is cleared without the choice toggle that a
			// normal release gives.
			this.isClick = false;
		}
		return result;
	}

	public void Draw(Rect rect, string strContent)
	{
		if (this.isEnable)
		{
			if (this.type == MultipleButton.TYPE_NORMAL)
			{
				if (this.isClick)
				{
					GUI.DrawTexture(rect, this.downImage);
				}
				else
				{
					GUI.DrawTexture(rect, this.upImage);
				}
				// Text is drawn only when a style has been set on this button.
				if (strContent != null && this.style != null)
				{
					// Centers text assuming each character is fontSize wide. A 100-wide rect with
					// 4 characters at size 20 puts text 10 pixels in.
					float x = rect.x + (rect.width - strContent.Length * (float)this.fontSize) / 2f;
					float y = rect.y + (rect.height - fontSize) / 2f;
					GUI.Label(new Rect(x, y, rect.width, rect.height), strContent, this.style);
				}
			}
			else if (this.type == MultipleButton.TYPE_CHOICE)
			{
				if (this.status == MultipleButton.STATUS_OPEN)
				{
					GUI.DrawTexture(rect, this.upImage);
				}
				else
				{
					GUI.DrawTexture(rect, this.downImage);
				}
			}
		}
		else
		{
			// A disabled button always shows its up texture and label, whatever its type.
			GUI.DrawTexture(rect, this.upImage);
			if (strContent != null && this.style != null)
			{
				float x2 = rect.x + (rect.width - strContent.Length * (float)this.fontSize) / 2f;
				float y2 = rect.y + (rect.height - fontSize) / 2f;
				GUI.Label(new Rect(x2, y2, rect.width, rect.height), strContent, this.style);
			}
		}
	}

	public void Free()
	{
		this.upImage = null;
		this.downImage = null;
	}
}
