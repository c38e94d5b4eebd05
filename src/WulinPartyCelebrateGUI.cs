/*
 * Shows the party recharge rewards as a scrollable list. Init takes wulinPartyRecharge from the
 * activity manager, sizes the list at one row per award, builds screen-space rectangles for the
 * slider and the click-outside test, and loads every reward icon. Draw paints each award row with
 * its title, its own reward cells, its guild reward cells and a claim button whose state follows
 * getFlag. Clicks go through GUIEvent, which closes the window, asks the activity manager to grant
 * the selected award, or opens a ViewRewardGUI for the selected reward. Close frees the resource
 * and releases the icons that Init loaded.
 */
using UnityEngine;

public class WulinPartyCelebrateGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	
	/// <summary>
	/// Stays null when the activity manager has no party recharge; Window then draws only the
	/// header and frame.
	/// </summary>
	public WuLinPartyRecharge wulinPartyRecharge = null;
	private WuLinPartyRecharge.Awards selectPartyAward;
	private Reward selectReward;
	private Rect outRect;
	
	private SliderControl sliderControl1;
	private float sliderY1;
	private float sideHeight1;
	
	public WulinPartyCelebrateGUI()
	{
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}
	
	public void Init()
	{
		this.gdata = new GuiData();		
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_PartyCelebrate;
		
		this.guiRes = new GUIResource("WulinPartyCelebrateGUI", true, -1, -1);
		
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		this.gdata.x = this.guiRes.ox;
		this.gdata.y = this.guiRes.oy;
		
		// rects[11] is relative to the window, so the window position is added to place the slider
		// over the list on screen.
		this.sliderControl1 = new SliderControl(new Rect(this.guiRes.rects[11].x + this.gdata.x, this.guiRes.rects[11].y + this.gdata.y, this.guiRes.rects[11].width, this.guiRes.rects[11].height), Control.inputManager);
		if(Control.prerogativeActivityManager.wulinPartyRecharge != null)
		{
			this.wulinPartyRecharge = Control.prerogativeActivityManager.wulinPartyRecharge;
			if(this.wulinPartyRecharge.awards != null && this.wulinPartyRecharge.awards.Length > 0)
			{	
				// The list height is one row height per award: 5 awards with 120-pixel rows give
				// 600. When awards is null or empty the height stays 0.
				this.sideHeight1 = this.wulinPartyRecharge.awards.Length * this.guiRes.rects[2].height;
			}
			else
			{
				Debuger.Log("awards为空");
			}
			
		}
		// outRect is the frame rectangle rects[46] moved to screen position, so Action can compare
		// it with the scaled mouse position.
		this.outRect = this.guiRes.rects[46];
		this.outRect.x += this.gdata.x;
		this.outRect.y += this.gdata.y;
		LoadIcon();
		Debuger.Log("打开酒会祝庆界面");
	}
	
	//加载图片
	private void LoadIcon()
	{
		// Loads an icon for each reward of each award, in both the own and guild lists, and stores
		// it in the reward's texIcon for Window to draw. Null awards are skipped.
		if(this.wulinPartyRecharge == null)
		{
			return;
		}
		if(wulinPartyRecharge.awards != null && wulinPartyRecharge.awards.Length > 0)
		{
			for(int i = 0; i < wulinPartyRecharge.awards.Length; i ++)
			{
				if(wulinPartyRecharge.awards[i] == null)
				{
					continue;
				}
				//自己礼包
				if(wulinPartyRecharge.awards[i].selfRewards != null && wulinPartyRecharge.awards[i].selfRewards.Length > 0)
				{
					for(int j = 0; j < wulinPartyRecharge.awards[i].selfRewards.Length; j ++)
					{
						wulinPartyRecharge.awards[i].selfRewards[j].texIcon = Resource.GetIcon(wulinPartyRecharge.awards[i].selfRewards[j].strIcon, 1,1);
					}
				}
				//公会礼包
				if(wulinPartyRecharge.awards[i].juntuanRewards != null && wulinPartyRecharge.awards[i].juntuanRewards.Length > 0)
				{
					for(int j = 0; j < wulinPartyRecharge.awards[i].juntuanRewards.Length; j ++)
					{
						wulinPartyRecharge.awards[i].juntuanRewards[j].texIcon = Resource.GetIcon(wulinPartyRecharge.awards[i].juntuanRewards[j].strIcon, 1,1);
					}
				}
			}
		}
	}
	
	//释放图片
	private void FreeIcon()
	{
		// Mirrors LoadIcon, releasing each icon by the same strIcon name.
		if(wulinPartyRecharge == null)
		{
			return;
		}
		if(wulinPartyRecharge.awards != null && wulinPartyRecharge.awards.Length > 0)
		{
			for(int i = 0; i < wulinPartyRecharge.awards.Length; i ++)
			{
				if(wulinPartyRecharge.awards[i] == null)
				{
					continue;
				}
				//自己礼包
				if(wulinPartyRecharge.awards[i].selfRewards != null)
				{
					for(int j = 0; j < wulinPartyRecharge.awards[i].selfRewards.Length; j ++)
					{
						Resource.FreeIcon(wulinPartyRecharge.awards[i].selfRewards[j].strIcon);
					}
				}
				//公会礼包
				if(wulinPartyRecharge.awards[i].juntuanRewards != null && wulinPartyRecharge.awards[i].juntuanRewards.Length > 0)
				{
					for(int j = 0; j < wulinPartyRecharge.awards[i].juntuanRewards.Length; j ++)
					{
						Resource.FreeIcon(wulinPartyRecharge.awards[i].juntuanRewards[j].strIcon);
					}
				}
			}
		}
	}
	
	
	private void Free()
	{
		if(this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		// FreeIcon runs after guiRes and gdata are dropped; it needs only wulinPartyRecharge,
		// which Free leaves in place.
		FreeIcon();
	}
	
	public void Open()
	{
		this.gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou3");
	}
	
	public void Close()
	{
		this.Free();		
	}
	
	public void Action()
	{
		if(this.gdata == null || !this.gdata.isShow || !this.gdata.isFocus)
		{
			return;
		}
		
		Vector2 mouse = Control.inputManager.ScaledScreenMousePosition;
		if(Control.inputManager.GetMouseButtonDown(0))
		{
			// Any left click outside the frame closes the window. Unlike ViewRewardGUI, Action
			// then carries on and updates the slider in the same frame.
			if(!this.outRect.Contains(mouse))
			{
				this.GUIEvent(0);
			}
		}
		if(sliderControl1 != null)
		{
			// The slider turns the total list height into a vertical offset that Window applies to
			// the inner group.
			sliderY1 = sliderControl1.SliderUpDown(sideHeight1, 0);
		}
	}
	
	public void Draw()
	{
		if(this.gdata == null || !this.gdata.isShow)
		{
			return;
		}
		GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
		
		this.Window(this.gdata.id);
		
		GUI.EndGroup();
	}
	
	private void Window(int id)
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[46], this.guiRes.images[46], 60);
		GUI.DrawTexture(this.guiRes.rects[53], this.guiRes.images[53]);
		GUI.DrawTexture(this.guiRes.rects[68], this.guiRes.images[68]);
		GUI.Label(this.guiRes.rects[55], "酒会助兴", CommonText.str24middleStyles[10]);
		GUI.Label(this.guiRes.rects[54], wulinPartyRecharge != null ? wulinPartyRecharge.des : string.Empty, CommonText.str22middleStyles[10]);
		if(wulinPartyRecharge != null)
		{
			// The shared button styles are switched to CommonFont.Size16 for the claim buttons and
			// set back to their saved sizes at the end. Without the restore, other windows using
			// the same static styles would keep the changed size.
			int size = CommonStyle.buttonStyle32.fontSize;
			int grayFontSize = CommonStyle.buttonGrayStyle.fontSize;
			CommonStyle.buttonStyle32.fontSize = CommonFont.Size16;
			CommonStyle.buttonGrayStyle.fontSize = CommonFont.Size16;
			if(wulinPartyRecharge.awards != null && wulinPartyRecharge.awards.Length > 0)
			{
				GUI.BeginGroup(this.guiRes.rects[11]);
				// The outer group clips to the list area rects[11]; the inner group is as tall as
				// all rows and is moved by sliderY1, so it scrolls them.
				GUI.BeginGroup(new Rect(0, sliderY1,this.guiRes.rects[11].width, sideHeight1));	
				for(int i = 0; i < wulinPartyRecharge.awards.Length; i ++)
				{
					// Row rects are laid out in window coordinates, so subtracting rects[11]'s
					// position makes them relative to the group. Adding i row heights moves row i
					// down, so row 3 starts three rects[2].height below row 0.
					float surplusX = - this.guiRes.rects[11].x;
					float surplusY = - this.guiRes.rects[11].y + i * this.guiRes.rects[2].height;
					GUI.DrawTexture(new Rect(this.guiRes.rects[7].x + surplusX, this.guiRes.rects[7].y + surplusY, this.guiRes.rects[7].width, this.guiRes.rects[7].height), this.guiRes.images[53]);
					GUI.DrawTexture(new Rect(this.guiRes.rects[21].x + surplusX, this.guiRes.rects[21].y + surplusY, this.guiRes.rects[21].width, this.guiRes.rects[21].height), this.guiRes.images[21]);
					GUI.Label(new Rect(this.guiRes.rects[3].x + surplusX, this.guiRes.rects[3].y + surplusY, this.guiRes.rects[3].width, this.guiRes.rects[3].height),wulinPartyRecharge.awards[i].title, CommonText.str18middleStyles[5]);
					GUI.Label(new Rect(this.guiRes.rects[31].x + surplusX, this.guiRes.rects[31].y + surplusY, this.guiRes.rects[31].width, this.guiRes.rects[31].height), "我能获得的礼品包", CommonText.str16leftStyles[10]);
					GUI.Label(new Rect(this.guiRes.rects[1].x + surplusX, this.guiRes.rects[1].y + surplusY, this.guiRes.rects[1].width, this.guiRes.rects[1].height), "公会成员酒会助兴礼包", CommonText.str16leftStyles[10]);
					if(wulinPartyRecharge.awards[i].selfRewards != null && wulinPartyRecharge.awards[i].selfRewards.Length > 0) 
					{
						GUI.BeginGroup(new Rect(this.guiRes.rects[12].x + surplusX, this.guiRes.rects[12].y + surplusY, this.guiRes.rects[12].width, this.guiRes.rects[12].height));												
						// Own reward cells sit in their own group at rects[12]. Cell j shifts
						// right by j times rects[14].width, so the third cell (j = 2) is two cell
						// widths from the first.
						for(int j = 0; j < wulinPartyRecharge.awards[i].selfRewards.Length; j ++)
						{
							float subSurplusX = - this.guiRes.rects[12].x + j * this.guiRes.rects[14].width;
							float subSurplusY = - this.guiRes.rects[12].y;
							// Each own reward gets a quality background, its loaded icon and a
							// count frame. The count itself is drawn only when iNum is positive.
							GUI.DrawTexture(new Rect(this.guiRes.rects[4].x + subSurplusX, this.guiRes.rects[4].y + subSurplusY, this.guiRes.rects[4].width, this.guiRes.rects[4].height), CommonTexture2.PropsColorBGSquare[wulinPartyRecharge.awards[i].selfRewards[j].iQuality]);
							GUI.DrawTexture(new Rect(this.guiRes.rects[4].x + subSurplusX, this.guiRes.rects[4].y + subSurplusY, this.guiRes.rects[4].width, this.guiRes.rects[4].height), this.wulinPartyRecharge.awards[i].selfRewards[j].texIcon);
							GUI.DrawTexture(new Rect(this.guiRes.rects[37].x + subSurplusX, this.guiRes.rects[37].y + subSurplusY, this.guiRes.rects[37].width, this.guiRes.rects[37].height), this.guiRes.images[37]);
							if(this.wulinPartyRecharge.awards[i].selfRewards[j].iNum > 0)
							{
								GUI.Label(new Rect(this.guiRes.rects[38].x + subSurplusX, this.guiRes.rects[38].y + subSurplusY, this.guiRes.rects[38].width, this.guiRes.rects[38].height),this.wulinPartyRecharge.awards[i].selfRewards[j].iNum.ToString(), CommonText.str16middleStyles[10]);								
							}
							// Reward and claim buttons react only when the slider reports IsClick.
							// The clicked reward or award is stored first, because GUIEvent reads
							// it.
							if(GUI.Button(new Rect(this.guiRes.rects[4].x + subSurplusX, this.guiRes.rects[4].y + subSurplusY, this.guiRes.rects[4].width, this.guiRes.rects[4].height), string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl1.IsClick)
							{
								this.selectReward = wulinPartyRecharge.awards[i].selfRewards[j];
								GUIEvent(3);
							}
						}
						GUI.EndGroup();
					}
					else
					{
						Debuger.Log("自己礼包物品数组为空");
					}
					
								
					// A getFlag of 0 draws an active claim button, and 1 and -1 draw grayed
					// buttons whose presses are ignored. Any other value draws no button.
					if(wulinPartyRecharge.awards[i].getFlag == 0)
					{
						if(GUI.Button(new Rect(this.guiRes.rects[8].x + surplusX, this.guiRes.rects[8].y + surplusY, this.guiRes.rects[8].width, this.guiRes.rects[8].height), "领取", CommonStyle.buttonStyle32) && sliderControl1.IsClick)
						{
							selectPartyAward = wulinPartyRecharge.awards[i];
							GUIEvent(1);
						}
					}
					else if(wulinPartyRecharge.awards[i].getFlag == 1)
					{
						GUI.Button(new Rect(this.guiRes.rects[8].x + surplusX, this.guiRes.rects[8].y + surplusY, this.guiRes.rects[8].width, this.guiRes.rects[8].height), "已领取", CommonStyle.buttonGrayStyle);
					}
					else if(wulinPartyRecharge.awards[i].getFlag == -1)
					{
						GUI.Button(new Rect(this.guiRes.rects[8].x + surplusX, this.guiRes.rects[8].y + surplusY, this.guiRes.rects[8].width, this.guiRes.rects[8].height), "不可领取", CommonStyle.buttonGrayStyle);
					}
					
					if(wulinPartyRecharge.awards[i].juntuanRewards != null && wulinPartyRecharge.awards[i].juntuanRewards.Length > 0)
					{
						GUI.BeginGroup(new Rect(this.guiRes.rects[15].x + surplusX, this.guiRes.rects[15].y + surplusY, this.guiRes.rects[15].width, this.guiRes.rects[15].height));												
						for(int j = 0; j < wulinPartyRecharge.awards[i].juntuanRewards.Length; j ++)
						{
							// Guild reward cells use the same layout inside rects[15], spaced by
							// rects[16].width, with one fixed background image instead of a
							// quality colour.
							float subSurplusX = - this.guiRes.rects[15].x + j * this.guiRes.rects[16].width;
							float subSurplusY = - this.guiRes.rects[15].y;
							GUI.DrawTexture(new Rect(this.guiRes.rects[9].x + subSurplusX, this.guiRes.rects[9].y + subSurplusY, this.guiRes.rects[9].width, this.guiRes.rects[9].height), guiRes.images[4]);
							GUI.DrawTexture(new Rect(this.guiRes.rects[9].x + subSurplusX, this.guiRes.rects[9].y + subSurplusY, this.guiRes.rects[9].width, this.guiRes.rects[9].height), this.wulinPartyRecharge.awards[i].juntuanRewards[j].texIcon);
							GUI.DrawTexture(new Rect(this.guiRes.rects[20].x + subSurplusX, this.guiRes.rects[20].y + subSurplusY, this.guiRes.rects[20].width, this.guiRes.rects[20].height), this.guiRes.images[37]);
							// A guild reward with a count of 0 shows "?" in place of a number.
							GUI.Label(new Rect(this.guiRes.rects[22].x + subSurplusX, this.guiRes.rects[22].y + subSurplusY, this.guiRes.rects[22].width, this.guiRes.rects[22].height), this.wulinPartyRecharge.awards[i].juntuanRewards[j].iNum == 0 ? "?" : this.wulinPartyRecharge.awards[i].juntuanRewards[j].iNum.ToString(), CommonText.str20middleStyles[10]);								
							if(GUI.Button(new Rect(this.guiRes.rects[9].x + subSurplusX, this.guiRes.rects[9].y + subSurplusY, this.guiRes.rects[9].width, this.guiRes.rects[9].height), string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl1.IsClick)
							{
								this.selectReward = wulinPartyRecharge.awards[i].juntuanRewards[j];
								GUIEvent(3);
							}
						}
						GUI.EndGroup();
					}
				}
				GUI.EndGroup();
				GUI.EndGroup();
			}	
			CommonStyle.buttonStyle32.fontSize = size;
			CommonStyle.buttonGrayStyle.fontSize = grayFontSize;
		}
	}
	
	public void GUIEvent(int eventType)
	{
		// The event type is recorded before the focus and input checks, so it is set even when the
		// event is then ignored.
		Control.guiManager.currentGUIEventType = eventType;
		if(!this.gdata.isFocus)
		{
			return;
		}
		
		if(!Control.inputManager.GetState())
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji");
		if(eventType == 0)
		{
			Debuger.Log("关闭界面");
			Control.guiManager.CloseGUI(this.gdata.id);
		}
		else if(eventType == 1)
		{
			// The selected award's id goes to the activity manager together with true and 0;
			// getFlag is not changed here.
			Control.prerogativeActivityManager.HandleGetAwards(true, 0, selectPartyAward.id);
		}
		else if(eventType == 3)
		{
			// Opens the single-reward popup for the reward last clicked, from either the own or
			// the guild list.
			Control.guiManager.OpenGUI(new ViewRewardGUI(selectReward));
		}
	}
	
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		// Focus is forwarded to the slider as well.
		sliderControl1.SetFoucs(ok);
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
}
