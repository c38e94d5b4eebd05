using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 功能按钮列表: one HUD row (direction 0) or column (1) of function buttons, iconWidth apart.
/// The anchor (x, y) is the list's corner named by corner (0 top-left, 1 top-right, 2 bottom-left,
/// 3 bottom-right): on a right corner the first button ends at the anchor and a row runs to the
/// left, on a bottom corner it ends at the anchor and a column runs up. A click raises the
/// button's function on the fight HUD.
/// </summary>
class ButtonList
{
	public static readonly float NOTIFY_BG_WIDTH = 30f * Utils.fightGUIScale;

	List<BtnItem> btns = new List<BtnItem>();
	int direction;
	int corner;
	float iconWidth;
	Vector2 anchor;
	float length;
	bool isReverse;

	public ButtonList(int direction, int corner, float iconWidth, float x, float y)
	{
		this.direction = direction;
		this.corner = corner;
		this.iconWidth = iconWidth;
		anchor = new Vector2(x, y);
	}

	public void Add(BtnItem btn)
	{
		btns.Add(btn);
	}

	public void Clear()
	{
		btns.Clear();
	}

	/// <summary>
	/// The list's length from its buttons; isReverse lays the first button (lowest sort_id) at
	/// the far end, so the list reads towards the anchor.
	/// </summary>
	public void CalculListLength(bool isReverse)
	{
		this.isReverse = isReverse;
		length = btns.Count * iconWidth;
	}

	/// <summary>
	/// Sorts by sort_id and lays the buttons out fully shown.
	/// </summary>
	public void SortOrder()
	{
		btns.Sort();
		UpdateRects(1f, false);
	}

	/// <summary>
	/// Menu animation step, speed 0..1: opening (isMenuStatus false) the buttons slide out of the
	/// anchor, closing they slide back in.
	/// </summary>
	public void UpdateRects(float speed, bool isMenuStatus)
	{
		float t = Mathf.Clamp01(isMenuStatus ? 1f - speed : speed);
		bool right = corner % 2 == 1, bottom = corner >= 2;
		float sx = direction == 0 ? (right ? -1f : 1f) : 0f;
		float sy = direction == 1 ? (bottom ? -1f : 1f) : 0f;
		float x = right ? anchor.x - iconWidth : anchor.x;
		float y = bottom ? anchor.y - iconWidth : anchor.y;
		for (int i = 0; i < btns.Count; i++)
		{
			float d = (isReverse ? length - (i + 1) * iconWidth : i * iconWidth) * t;
			btns[i].rect = new Rect(x + sx * d, y + sy * d, iconWidth, iconWidth);
		}
	}

	/// <summary>
	/// Clears the notification counts of the list's buttons.
	/// </summary>
	public void Reset()
	{
		foreach (BtnItem btn in btns)
		{
			btn.notifyCount = 0;
			btn.notifyDict.Clear();
		}
	}

	public void Draw()
	{
		foreach (BtnItem btn in btns)
		{
			Graphics.DrawEffectImage(btn.rect, btn.texture, 0.5f);
			if (btn.notifyCount > 0)
			{
				Rect r = new Rect(btn.rect.xMax - NOTIFY_BG_WIDTH, btn.rect.y, NOTIFY_BG_WIDTH, NOTIFY_BG_WIDTH);
				GUI.DrawTexture(r, CommonTexture2.notifyBG);
				GUI.Label(r, btn.notifyCount > 9 ? "N" : btn.notifyCount.ToString(), CommonText.str18middleStyles[0]);
			}
			if (GUI.Button(btn.rect, string.Empty, CommonStyle.fightGUIBtnStyle3))
			{
				Control.fightGUI.GUIEvent((int)btn.btnFunc);
			}
		}
	}
}
