/*
 * Init reads activity 2 once, sizes the scrolling content from its suit count and builds the
 * slider. Each frame, Action turns slider input into sliderY, and ShowArea offsets the inner group
 * of rows by it. A tap on a reward cell or claim button first stores what was hit (selectReward,
 * or act_id, pack_id and set_id), then calls GUIEvent, which acts only while the window has focus
 * and input is allowed. Init must run before SetGUIResourceList, Action or Draw, because they use
 * guiRes and the slider. Close drops the parent link and gdata, so Draw returns early after it.
 */
using UnityEngine;

/// <summary>
/// 单日充值: the single-day top-up tab inside the parent activity window's child area. Every
/// option (suit) of every pack of activity 2 is one row of the scrolling list: the pack's name,
/// its reward cells (a tap shows the reward) and the claim button for the pack's claimable count.
/// </summary>
public class SinglePayGUI : IGUI
{
	GUIResource guiRes;
	GuiData gdata;
	PayActivityMainGUI pam;
	SliderControl sliderControl;
	float sliderY;
	float sideHeight;
	Activity act;
	int act_id, pack_id, set_id;
	Reward selectReward;

	public SinglePayGUI(PayActivityMainGUI mainGUI)
	{
		pam = mainGUI;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_SinglePayGUI;
		guiRes = new GUIResource("SinglePayGUI", true, 0, 0);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		int rows = 0;
		// When activity 2 is absent, act is left null and rows stays 0, so ShowArea shows only the
		// not-open label.
		if (Control.rechargeAwardsManager.acts.TryGetValue(2, out act) && act.packs != null)
		{
			foreach (Pack p in act.packs)
			{
				rows += p.suits.Count;
			}
		}
		// Example: packs with 1 and 3 suits give 4 rows; with a row height of 100 that is 400, the
		// length the slider scrolls over.
		sideHeight = rows * guiRes.rects[3].height;

		// The slider needs the list area in screen space: parent window origin plus child area.
		Rect area = guiRes.rects[2];
		sliderControl = new SliderControl(new Rect(area.x + pam.GetGUIData().x + pam.SonGUIRect.x, area.y + pam.GetGUIData().y + pam.SonGUIRect.y, area.width, area.height),
			Control.inputManager, pam.GetGUIData());
	}

	public void Open()
	{
		Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
		gdata.isShow = true;
	}

	public void Close()
	{
		pam = null;
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		act = null;
		sliderControl = null;
	}

	public void Action()
	{
		if (sliderControl != null && gdata != null && gdata.isFocus)
		{
			// The scroll offset changes only while this tab has focus; otherwise sliderY keeps its
			// last value.
			sliderY = sliderControl.SliderUpDown(sideHeight, 0f, false);
		}
	}

	public void Draw()
	{
		if (gdata == null || !gdata.isShow || pam == null)
			return;
		GUI.BeginGroup(pam.SonGUIRect);
		ShowArea();
		GUI.EndGroup();
		sliderControl.DrawFlashingArrow(false);
	}

	void ShowArea()
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1], 10);
		if (act == null)
		{
			GUI.Label(guiRes.rects[2], "活动未开启", CommonText.str24middleStyles[10]);
			return;
		}
		Rect row = guiRes.rects[3];
		Rect cell = guiRes.rects[5];
		GUI.BeginGroup(guiRes.rects[2]);
		// The group is at least as tall as the visible area, so a short list is not clipped, and
		// it moves with sliderY.
		GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[2].width, Mathf.Max(sideHeight, guiRes.rects[2].height)));
		float y = 0;
		foreach (Pack pack in act.packs ?? new Pack[0])
		{
			for (int j = 0; j < pack.suits.Count; j++)
			{
				Suit suit = pack.suits[j];
				Graphics.DrawTextureWithPixBorder(new Rect(row.x, y, row.width, row.height), guiRes.images[3], 10);
				string name = pack.suits.Count > 1 ? pack.name + "<color=lime>[可选套餐" + (j + 1) + "]</color>" : pack.name;
				GUI.Label(Utils.OffsetRect(guiRes.rects[4], 0f, y), name, CommonText.str22leftStyles[10]);
				int n = 0;
				foreach (Reward[] rewards in new Reward[][] { suit.pas, suit.prizes })
				{
					foreach (Reward reward in rewards ?? new Reward[0])
					{
						// n counts across both arrays, so the pas cells come first and the prize
						// cells follow. Cells sit 1.25 widths apart; for example, the third cell
						// (n = 2) starts at cell.x + 2.5 × width.
						Rect r = new Rect(cell.x + n++ * cell.width * 1.25f, cell.y + y, cell.width, cell.height);
						Graphics.DrawRewardInfo(r, reward);
						if (GUI.Button(r, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
						{
							selectReward = reward;
							GUIEvent(2);
						}
					}
				}
				// times: 0 nothing to claim yet, below 0 claimed, above 0 claimable that often.
				if (pack.times <= 0)
				{
					MyGUI.Button(Utils.OffsetRect(guiRes.rects[7], 0f, y), pack.times < 0 ? "已领取" : "领取", CommonStyle.buttonGrayStyle);
				}
				else if (MyGUI.Button(Utils.OffsetRect(guiRes.rects[7], 0f, y), "领取(" + pack.times + ")", CommonStyle.buttonStyle35) && sliderControl.IsClick)
				{
					// The ids go into fields because GUIEvent receives only the event type.
					act_id = act.id;
					pack_id = pack.id;
					set_id = suit.id;
					GUIEvent(1);
				}
				y += row.height;
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		GUI.Label(guiRes.rects[8], string.Format("<color={0}>{1}</color>\n<color={2}>活动时间：</color><color={3}>{4}至{5}</color>",
			CommonText.strTextColors[10], act.des, CommonText.strTextColors[4], CommonText.strTextColors[1], act.start_time, act.end_time), CommonText.str22leftStyles[0]);
	}

	public void GUIEvent(int eventType)
	{
		// The event type is recorded before the focus check, so it is set even when the event is
		// then ignored.
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
			return;
		if (eventType == 1)
		{
			Control.rechargeAwardsManager.GetAwards(true, act_id, pack_id, set_id, null);
		}
		else if (eventType == 2)
		{
			// Type 1 is a currency, shown as a reward. Type 2 is an item, viewed by its props id
			// with guid -1. Any other type does nothing.
			if (selectReward.iType == 1)
			{
				Control.packageManager.ViewReward(selectReward);
			}
			else if (selectReward.iType == 2)
			{
				Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, selectReward.id);
			}
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if (sliderControl != null)
		{
			sliderControl.SetFoucs(ok);
		}
	}

	public int CurrentClickButton()
	{
		// No button index is reported; clicks are handled inside ShowArea.
		return 0;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData()
	{
		return gdata;
	}
}
