/*
 * Shows a scrolling list of reward packs from one recharge activity inside a parent window's child
 * area, and sends a claim or view request when a button is pressed. Init looks up the activity
 * under key 6, sizes the scroll extent from its suit count, and builds row-relative rects and a
 * slider. Each frame, Action reads the slider offset and ShowArea draws with it. Pack 0 is drawn
 * as a fixed header and the other packs as scrolling rows. Clicks record ids or a reward and pass
 * through GUIEvent, which acts only while focused. Close frees everything, so Init must run again
 * before the next use.
 */
using System;
using UnityEngine;

public class MultiDayPayGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	private PayActivityMainGUI pam;

	private SliderControl sliderControl;

	private float sliderY;

	private float sideHeight;

	/// <summary>
	/// Stays null when the activity lookup in Init fails; ShowArea reads it with no null check.
	/// </summary>
	private Activity act;

	/// <summary>
	/// Colored "time: start to end" line built in Init and appended under the description in the
	/// last label of ShowArea.
	/// </summary>
	private string actTimeDes = string.Empty;

	/// <summary>
	/// Vertical step between rows, equal to the height of the row template rects[14].
	/// </summary>
	private float heightSpace;

	private float widthSpace;

	/// <summary>
	/// The rect_ fields hold offsets relative to the row template rects[14], so ShowArea can place
	/// them in any row by adding that row's rowY.
	/// </summary>
	private Rect rect_1;

	private Rect rect_2;

	private Rect rect_5;

	private Rect rect_8;

	/// <summary>
	/// Screen origin of the child area: the parent's GuiData position plus its SonGUIRect offset.
	/// </summary>
	private int TEMP_X;

	private int TEMP_Y;

	/// <summary>
	/// act_id, pack_id and set_id are stored by a claim button just before GUIEvent(1) reads them.
	/// </summary>
	private int act_id;

	private int pack_id;

	private int set_id;

	/// <summary>
	/// Reward last clicked in any row or the header, read by GUIEvent(2).
	/// </summary>
	private Reward selectReward;

	public MultiDayPayGUI(PayActivityMainGUI mainGUI)
	{
		this.pam = mainGUI;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_MultiDayPayGUI;
		this.guiRes = new GUIResource("MultiDayPayGUI", true, 0, 0);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		if (Control.rechargeAwardsManager.acts.TryGetValue(6, out this.act))
		{
			int suitCount = 0;
			if (this.act.packs != null)
			{
				this.actTimeDes = string.Format("<color={0}>活动时间：</color><color={1}>{2}至{3}</color>", new object[]
				{
					CommonText.strTextColors[4],
					CommonText.strTextColors[1],
					this.act.start_time,
					this.act.end_time
				});
				for (int i = 0; i < this.act.packs.Length; i++)
				{
					suitCount += this.act.packs[i].suits.Count;
				}
				// Scroll extent is one row height per suit, summed over every pack including pack
				// 0. With suit counts 1, 2 and 3 and a 100-pixel row height, sideHeight is 600.
				this.sideHeight = suitCount * this.guiRes.rects[14].height;
			}
			else
			{
				this.actTimeDes = string.Empty;
				this.sideHeight = 0f;
			}
		}
		this.heightSpace = this.guiRes.rects[14].height;
		this.widthSpace = this.guiRes.rects[25].width;
		// Subtracting the template's x and y gives offsets inside a row. A template at (10,20) and
		// rects[22] at (30,50) give rect_1 at (20,30).
		this.rect_1 = new Rect(this.guiRes.rects[22].x - this.guiRes.rects[14].x, this.guiRes.rects[22].y - this.guiRes.rects[14].y, this.guiRes.rects[22].width, this.guiRes.rects[22].height);
		this.rect_2 = new Rect(this.guiRes.rects[9].x - this.guiRes.rects[14].x, this.guiRes.rects[9].y - this.guiRes.rects[14].y, this.guiRes.rects[9].width, this.guiRes.rects[9].height);
		this.rect_5 = new Rect(this.guiRes.rects[35].x - this.guiRes.rects[14].x, this.guiRes.rects[35].y - this.guiRes.rects[14].y, this.guiRes.rects[35].width, this.guiRes.rects[35].height);
		this.rect_8 = new Rect(this.guiRes.rects[8].x - this.guiRes.rects[14].x, this.guiRes.rects[8].y - this.guiRes.rects[14].y, this.guiRes.rects[8].width, this.guiRes.rects[8].height);
		// The slider takes its rect in screen space while rects[16] is drawn inside nested groups,
		// so the parent window and child-area offsets are added here.
		this.TEMP_X = (int)this.pam.GetGUIData().x + (int)this.pam.SonGUIRect.x;
		this.TEMP_Y = (int)this.pam.GetGUIData().y + (int)this.pam.SonGUIRect.y;
		this.sliderControl = new SliderControl(new Rect(this.guiRes.rects[16].x + TEMP_X, this.guiRes.rects[16].y + TEMP_Y, this.guiRes.rects[16].width, this.guiRes.rects[16].height), Control.inputManager, this.pam.GetGUIData());
		this.sliderControl.SlideToTop();
	}

	/// <summary>
	/// Drops all references and frees the resource; the null checks in Action and Draw then skip
	/// work until Init runs again.
	/// </summary>
	private void Free()
	{
		this.pam = null;
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		this.act = null;
		this.sliderControl = null;
		this.actTimeDes = null;
	}

	public void Open()
	{
		Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
		this.gdata.isShow = true;
	}

	public void Close()
	{
		this.Free();
	}

	public void Action()
	{
		// The slider only moves while this GUI has focus, and sliderY keeps its last value
		// otherwise.
		if (this.sliderControl != null && this.gdata != null && this.gdata.isFocus)
		{
			this.sliderY = this.sliderControl.SliderUpDown(this.sideHeight, 0f, false);
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow && this.pam != null)
		{
			// ShowArea's rects are relative to the parent's child area, so it is wrapped in a
			// group on SonGUIRect; the arrow is drawn outside that group.
			GUI.BeginGroup(this.pam.SonGUIRect);
			this.ShowArea();
			GUI.EndGroup();
			if (this.sliderControl != null)
			{
				this.sliderControl.DrawFlashingArrow(false);
			}
		}
	}

	private void ShowArea()
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[15], this.guiRes.images[15], 10);
		GUI.BeginGroup(this.guiRes.rects[16]);
		// The inner group moves by sliderY and is sideHeight taller than the viewport, so rows
		// below the visible area can scroll into view.
		GUI.BeginGroup(new Rect(0f, this.sliderY, this.guiRes.rects[16].width, this.guiRes.rects[16].height + this.sideHeight));
		if (this.act.packs != null)
		{
			float rowY = 0f;
			// Starts at pack 1 because pack 0 is drawn separately as the fixed header below.
			for (int i = 1; i < this.act.packs.Length; i++)
			{
				for (int j = 0; j < this.act.packs[i].suits.Count; j++)
				{
					Graphics.DrawTextureWithPixBorder(new Rect(this.guiRes.rects[14].x, this.guiRes.rects[14].y + rowY, this.guiRes.rects[14].width, this.guiRes.rects[14].height), this.guiRes.images[15], 10);
					// A pack with several suits shows one row per suit and numbers each one from 1
					// in the title.
					if (this.act.packs[i].suits.Count > 1)
					{
						GUI.Label(new Rect(this.rect_2.x, this.rect_2.y + rowY, this.rect_2.width, this.rect_2.height), this.act.packs[i].name + "<color=lime>[可选套餐" + (j + 1) + "]</color>", CommonText.str22leftStyles[10]);
					}
					else
					{
						GUI.Label(new Rect(this.rect_2.x, this.rect_2.y + rowY, this.rect_2.width, this.rect_2.height), this.act.packs[i].name, CommonText.str22leftStyles[10]);
					}
					float rowWidth = 0f;
					if (this.act.packs[i].suits[j].pas != null)
					{
						rowWidth += act.packs[i].suits[j].pas.Length * this.widthSpace;
					}
					if (this.act.packs[i].suits[j].prizes != null)
					{
						rowWidth += act.packs[i].suits[j].prizes.Length * this.widthSpace;
					}
					int pasCount = 0;
					if (this.act.packs[i].suits[j].pas != null)
					{
						for (int k = 0; k < this.act.packs[i].suits[j].pas.Length; k++)
						{
							// Cells sit side by side, one widthSpace apart; pas items come first,
							// then prizes.
							Rect rect = new Rect(this.rect_1.x + k * this.widthSpace, this.rect_1.y + rowY, this.rect_1.width, this.rect_1.height);
							Graphics.DrawRewardInfo(rect, this.act.packs[i].suits[j].pas[k], false);
							// A reward only opens when the slider also reports a click.
							if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl.IsClick)
							{
								this.selectReward = this.act.packs[i].suits[j].pas[k];
								this.GUIEvent(2);
							}
						}
						pasCount = this.act.packs[i].suits[j].pas.Length;
					}
					if (this.act.packs[i].suits[j].prizes != null)
					{
						for (int l = 0; l < this.act.packs[i].suits[j].prizes.Length; l++)
						{
							// Prizes continue after the pas cells. With 2 pas items, prizes fill
							// columns 2, 3 and 4 onward.
							Rect prizeRect = new Rect(this.rect_1.x + (pasCount + l) * this.widthSpace, this.rect_1.y + rowY, this.rect_1.width, this.rect_1.height);
							Graphics.DrawRewardInfo(prizeRect, this.act.packs[i].suits[j].prizes[l], false);
							if (GUI.Button(prizeRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl.IsClick)
							{
								this.selectReward = this.act.packs[i].suits[j].prizes[l];
								this.GUIEvent(2);
							}
						}
					}
					// times decides the button. At 0 it is a gray, inert claim button; below 0 it
					// is gray and labeled as claimed; above 0 it is active and shows the count.
					if (this.act.packs[i].times == 0)
					{
						MyGUI.Button(new Rect(this.rect_8.x, this.rect_8.y + rowY, this.rect_8.width, this.rect_8.height), "领取", CommonStyle.buttonGrayStyle);
					}
					else if (this.act.packs[i].times < 0)
					{
						MyGUI.Button(new Rect(this.rect_8.x, this.rect_8.y + rowY, this.rect_8.width, this.rect_8.height), "已领取", CommonStyle.buttonGrayStyle);
					}
					else if (MyGUI.Button(new Rect(this.rect_8.x, this.rect_8.y + rowY, this.rect_8.width, this.rect_8.height), "领取(" + this.act.packs[i].times + ")", CommonStyle.buttonStyle35) && this.sliderControl.IsClick)
					{
						this.act_id = this.act.id;
						this.pack_id = this.act.packs[i].id;
						this.set_id = this.act.packs[i].suits[j].id;
						this.GUIEvent(1);
					}
					rowY += this.heightSpace;
				}
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[2], this.guiRes.images[15], 10);
		GUI.DrawTexture(this.guiRes.rects[17], this.guiRes.images[17]);
		GUI.Label(this.guiRes.rects[34], "豪华大礼", CommonText.str26middleStyles[5]);
		// The header reads packs[0].suits[0], so the first pack must have at least one suit.
		if (this.act.packs != null && this.act.packs.Length > 0)
		{
			GUI.Label(this.guiRes.rects[31], this.act.packs[0].name, CommonText.str26leftStyles[10]);
			float headerWidth = 0f;
			if (this.act.packs[0].suits[0].pas != null)
			{
				headerWidth += act.packs[0].suits[0].pas.Length * this.widthSpace;
			}
			if (this.act.packs[0].suits[0].prizes != null)
			{
				headerWidth += act.packs[0].suits[0].prizes.Length * this.widthSpace;
			}
			int headerPasCount = 0;
			if (this.act.packs[0].suits[0].pas != null)
			{
				for (int m = 0; m < this.act.packs[0].suits[0].pas.Length; m++)
				{
					Rect headerPasRect = new Rect(this.guiRes.rects[36].x + m * this.widthSpace, this.guiRes.rects[36].y, this.guiRes.rects[36].width, this.guiRes.rects[36].height);
					Graphics.DrawRewardInfo(headerPasRect, this.act.packs[0].suits[0].pas[m], false);
					// Header buttons sit outside the scroll group and skip the slider's IsClick
					// check.
					if (GUI.Button(headerPasRect, string.Empty, CommonStyle.rectEmptyButtonStyle))
					{
						this.selectReward = this.act.packs[0].suits[0].pas[m];
						this.GUIEvent(2);
					}
				}
				headerPasCount = this.act.packs[0].suits[0].pas.Length;
			}
			if (this.act.packs[0].suits[0].prizes != null)
			{
				for (int n = 0; n < this.act.packs[0].suits[0].prizes.Length; n++)
				{
					// Header prizes are drawn only, with no button, and take their size from
					// rects[22] instead of rects[36].
					Rect headerPrizeRect = new Rect(this.guiRes.rects[36].x + (headerPasCount + n) * this.widthSpace, this.guiRes.rects[36].y, this.guiRes.rects[22].width, this.guiRes.rects[22].height);
					Graphics.DrawRewardInfo(headerPrizeRect, this.act.packs[0].suits[0].prizes[n], false);
				}
			}
			if (this.act.packs[0].times == 0)
			{
				MyGUI.Button(this.guiRes.rects[30], "领取", CommonStyle.buttonGrayStyle);
			}
			else if (this.act.packs[0].times < 0)
			{
				MyGUI.Button(this.guiRes.rects[30], "已领取", CommonStyle.buttonGrayStyle);
			}
			else if (MyGUI.Button(this.guiRes.rects[30], "领取(" + this.act.packs[0].times + ")", CommonStyle.buttonStyle35))
			{
				this.act_id = this.act.id;
				this.pack_id = this.act.packs[0].id;
				this.set_id = this.act.packs[0].suits[0].id;
				this.GUIEvent(1);
			}
		}
		// Activity description in a color, then the time line built in Init on the next line.
		GUI.Label(this.guiRes.rects[1], string.Format("<color={0}>{1}</color>\n{2}", CommonText.strTextColors[10], this.act.des, this.actTimeDes), CommonText.str22leftStyles[0]);
	}

	public int CurrentClickButton()
	{
		return 0;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData()
	{
		return this.gdata;
	}

	public void GUIEvent(int eventType)
	{
		// The event type is recorded before the focus and input check, so it is set even when
		// nothing else happens.
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		if (eventType == 1)
		{
			Control.rechargeAwardsManager.GetAwards(true, this.act_id, this.pack_id, this.set_id, null);
		}
		else if (eventType == 2)
		{
			// iType 1 opens a reward view and iType 2 opens a props view for the reward's id;
			// other types do nothing.
			if (this.selectReward.iType == 1)
			{
				Control.packageManager.ViewReward(this.selectReward);
			}
			else if (this.selectReward.iType == 2)
			{
				Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, this.selectReward.id, -1, null, new EnumMenu[0]);
			}
		}
	}

	public void SetFoucs(bool ok)
	{
		// Focus is passed on to the slider so it stops taking input when this GUI loses focus.
		this.gdata.isFocus = ok;
		if (this.sliderControl != null)
		{
			this.sliderControl.SetFoucs(ok);
		}
	}
}
