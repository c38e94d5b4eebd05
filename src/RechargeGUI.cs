/*
 * Builds and runs a scrollable recharge window. Init reads layout rects from a GUIResource, sizes
 * a SliderControl for the item list, and stores each item part's position relative to rects[7].
 * Action, while the window is focused, closes it on a click outside and otherwise updates the
 * scroll offset. Draw lays out Control.rechargeManager.rechargeItems in a three-column grid,
 * shifted by that offset, below an optional VIP progress panel. Button presses go through
 * GUIEvent, which closes the window, requests an order for the stored item id, or swaps to
 * VIPDesGUI; Init must run before Action, Draw and SetFoucs, and Close nulls the shared fields.
 */
using UnityEngine;
using System;

public class RechargeGUI : IGUI
{
	private GuiData gdata;

	private GUIResource guiRes;

	/// <summary>
	/// How far the list area grows upward when the VIP panel is hidden; Init sets it to
	/// rects[6].height, or to zero when the panel shows.
	/// </summary>
	private float shiftHeight;

	private SliderControl sliderControl;

	/// <summary>
	/// Vertical scroll offset returned by the slider, refreshed in Action and applied to the inner
	/// list group in Window.
	/// </summary>
	private float sliderY;

	/// <summary>
	/// Total height of all grid rows, passed to the slider as the scroll extent.
	/// </summary>
	private float sideHeight;	

	/// <summary>
	/// Horizontal step between grid columns, taken from rects[8] like the row step below.
	/// </summary>
	private float gapWidth;

	private float gapHeight;

	/// <summary>
	/// The whole window in screen coordinates; a left press outside it closes the window.
	/// </summary>
	private Rect rectClose;

	/// <summary>
	/// Id of the item whose button was pressed last, read by GUIEvent(3) when requesting an order.
	/// </summary>
	private int tempID;

	//价格列表位移量
	private Vector2 v1;
	/// <summary>
	/// Like v1, each of these holds one part's position relative to rects[7], so adding tempX *
	/// gapWidth and tempY * gapHeight places it in any grid cell.
	/// </summary>
	private Vector2 v2;
	private Vector2 v3;
	private Vector2 v4;
	private Vector2 v5;
	private Vector2 v6;
	private Vector2 v7;
	private Vector2 v8;

	//充值描述
	private string[] rechargeDescs;

	public RechargeGUI()
	{
	}

	/// <summary>
	/// guiRes is only assigned in Init, so this must be called after Init to register the real
	/// resource.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.id = GUIDef.GUI_RechargeGUI;

		guiRes = new GUIResource("RechargeGUI", true, -1, -1);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		// When the VIP panel is hidden, the list area is stretched upward by rects[6].height to
		// use the space the panel would take.
		if(FightGUI.isNeedShowVIP)
		{
			shiftHeight = 0;
		}
		else
		{
			shiftHeight = guiRes.rects[6].height;
		}

		gapWidth = guiRes.rects[8].width;
		gapHeight = guiRes.rects[8].height;

		rectClose = new Rect(gdata.x,gdata.y, gdata.width, gdata.height);

		// The slider area is rects[7] moved to screen coordinates by the window origin, with its
		// top raised and height grown by shiftHeight to match the group drawn in Window.
		sliderControl = new SliderControl(new Rect(guiRes.rects[7].x + gdata.x, guiRes.rects[7].y + gdata.y - shiftHeight,
			guiRes.rects[7].width, guiRes.rects[7].height + shiftHeight),
			Control.inputManager,gdata,1.0f,0);
		// Integer division rounds the item count up to whole rows of three: 7 items gives (7 + 2)
		// / 3 = 3 rows, so sideHeight is 3 * gapHeight; no items gives 0.
		sideHeight = (Control.rechargeManager.rechargeItems.Count + 2) / 3 * gapHeight;

		v1 = new Vector2(guiRes.rects[13].x - guiRes.rects[7].x,guiRes.rects[13].y - guiRes.rects[7].y);
		v2 = new Vector2(guiRes.rects[12].x - guiRes.rects[7].x,guiRes.rects[12].y - guiRes.rects[7].y);
		v3 = new Vector2(guiRes.rects[14].x - guiRes.rects[7].x,guiRes.rects[14].y - guiRes.rects[7].y);
		v4 = new Vector2(guiRes.rects[15].x - guiRes.rects[7].x,guiRes.rects[15].y - guiRes.rects[7].y);
		v5 = new Vector2(guiRes.rects[16].x - guiRes.rects[7].x,guiRes.rects[16].y - guiRes.rects[7].y);
		v6 = new Vector2(guiRes.rects[18].x - guiRes.rects[7].x,guiRes.rects[18].y - guiRes.rects[7].y);
		v7 = new Vector2(guiRes.rects[19].x - guiRes.rects[7].x,guiRes.rects[19].y - guiRes.rects[7].y);
		v8 = new Vector2(guiRes.rects[17].x - guiRes.rects[7].x,guiRes.rects[17].y - guiRes.rects[7].y);

		// The description arrives as one string split on '|'; null or the "~" marker leaves
		// rechargeDescs null, and Window draws the parts only when there are exactly one or two.
		string tempDes = Control.fightGUI.GetModuleDetailDes(BtnFunc.shouchong);
		if(tempDes != null && !tempDes.Equals("~"))
		{
			rechargeDescs = tempDes.Split('|');
		}
	}

	public void Open()
	{
		Control.audioManager.PlaySound("yx_ui_chuangkou3", 0f, 0f);
		
		gdata.isShow = true;
	}

	public void Close()
	{
		// Clearing gdata makes Action and Draw skip through their null checks; guiRes is freed
		// before the reference is dropped.
		gdata = null;
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		sliderControl = null;
		rechargeDescs = null;
	}

	public void Action()
	{
		if(gdata != null && gdata.isShow && gdata.isFocus)
		{
			Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
			// A left press outside rectClose raises event 1, which closes the window; returning
			// skips the slider update for that frame.
			if(Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(pos))
			{
				GUIEvent(1);

				return;
			}

			sliderY = sliderControl.SliderUpDown(sideHeight,0f,false);
		}
	}

	public void Draw()
	{
		if(gdata != null && gdata.isShow)
		{
			// Window draws inside a group at the window origin, so the guiRes rects are used as
			// window-local coordinates.
			GUI.BeginGroup(new Rect(gdata.x,gdata.y, gdata.width, gdata.height));
			Window(gdata.id);
			GUI.EndGroup();
		}
	}
	
	private void Window(int windowID)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[2],guiRes.images[2],10);
		GUI.DrawTexture(guiRes.rects[3],guiRes.images[3]);
		GUI.DrawTexture(guiRes.rects[9],guiRes.images[9]);
		MyGUI.Label(guiRes.rects[37],"充值",CommonText.str30middleStyles[0]);

		if(FightGUI.isNeedShowVIP)
		{
			GUI.DrawTexture(guiRes.rects[4],guiRes.images[4]);
			GUI.DrawTexture(guiRes.rects[1],guiRes.images[1]);
			// The VIP button is invisible over rects[1]; returning after GUIEvent(2) stops drawing
			// this frame because the window has been closed and replaced by VIPDesGUI.
			if(GUI.Button(guiRes.rects[1],string.Empty,GUIStyle.none))
			{
				GUIEvent(2);

				return;
			}
			
			//VIP等级
			GUI.DrawTexture(guiRes.rects[61],CommonTexture2.VipIcon[VIPManager.iPlayerVIPLevel]);
			// While recharged ingots differ from the next target, the remaining amount is shown;
			// the next level icon is drawn only when VipIcon has an entry for level + 1.
			if(VIPManager.iUpdateIngot != VIPManager.iRechargedIngot)
			{
				GUI.Label(guiRes.rects[34],string.Format("再充<color={0}>{1}</color>钻石可成为：",CommonText.strTextColors[5],VIPManager.iUpdateIngot - VIPManager.iRechargedIngot),CommonText.str22leftStyles[10]);
				if(VIPManager.iPlayerVIPLevel + 1 < CommonTexture2.VipIcon.Length)
				{
					GUI.DrawTexture(guiRes.rects[62],CommonTexture2.VipIcon[VIPManager.iPlayerVIPLevel + 1]);
				}
			}
			
			//VIP成长值图片
			GUI.DrawTexture(guiRes.rects[10],guiRes.images[10]);
			// The progress fill is a group as wide as the recharged fraction: 300 of 1000 ingots
			// on a 200-pixel rect gives a 60-pixel group that clips the full-width texture inside
			// it.
			GUI.BeginGroup(new Rect(guiRes.rects[11].x,guiRes.rects[11].y, VIPManager.iRechargedIngot / (float)VIPManager.iUpdateIngot * guiRes.rects[11].width,guiRes.rects[11].height));
			GUI.DrawTexture(new Rect(0,0,guiRes.rects[11].width,guiRes.rects[11].height),guiRes.images[11]);
			GUI.EndGroup();
			GUI.Label(guiRes.rects[5],string.Format("{0}/{1}",VIPManager.iRechargedIngot,VIPManager.iUpdateIngot),CommonText.str14middleStyles[10]);

			if(rechargeDescs != null)
			{
				if(rechargeDescs.Length == 1)
				{
					GUI.Label(guiRes.rects[48],rechargeDescs[0],CommonText.str20leftStyles[10]);
				}
				else if(rechargeDescs.Length == 2)
				{
					GUI.Label(guiRes.rects[48],rechargeDescs[0],CommonText.str20leftStyles[10]);
					GUI.Label(guiRes.rects[49],rechargeDescs[1],CommonText.str20leftStyles[10]);
				}
			}
		}
		
		// The outer group clips to the visible list area, shifted up by shiftHeight; the inner
		// group moves by sliderY and adds sideHeight so every row lies inside it.
		GUI.BeginGroup(new Rect(guiRes.rects[7].x, guiRes.rects[7].y - shiftHeight,guiRes.rects[7].width,guiRes.rects[7].height + shiftHeight));

		GUI.BeginGroup(new Rect(0,sliderY,guiRes.rects[7].width,guiRes.rects[7].height + shiftHeight+ sideHeight));

		if(Control.rechargeManager.rechargeItems.Count > 0)
		{
			int tempX = 0;
			int tempY = 0;

			foreach(RechargeItem item in Control.rechargeManager.rechargeItems)
			{
				Graphics.DrawTextureWithPixBorder(new Rect(v1.x + tempX * gapWidth, v1.y + tempY * gapHeight,guiRes.rects[13].width,guiRes.rects[13].height),guiRes.images[13],10);
	
				GUI.DrawTexture(new Rect(v2.x + tempX * gapWidth, v2.y + tempY * gapHeight,guiRes.rects[12].width,guiRes.rects[12].height),guiRes.images[12]);
				MyGUI.Label(new Rect(v2.x + tempX * gapWidth, v2.y + tempY * gapHeight,guiRes.rects[12].width,guiRes.rects[12].height),item.name,CommonText.str22middleStyles[0]);

				if(item.iconTex != null)
				{
					// Types 0 and 3 show only the icon at the v7 position; any other type shows
					// the icon at v4 with the desc and tishi labels.
					if(item.type == 0)
					{
						GUI.DrawTexture(new Rect(v7.x + tempX * gapWidth, v7.y + tempY * gapHeight,guiRes.rects[19].width,guiRes.rects[19].height),item.iconTex);
					}
					else if(item.type == 3)
					{
						GUI.DrawTexture(new Rect(v7.x + tempX * gapWidth, v7.y + tempY * gapHeight,guiRes.rects[19].width,guiRes.rects[19].height),item.iconTex);
					}
					else
					{
						GUI.DrawTexture(new Rect(v4.x + tempX * gapWidth, v4.y + tempY * gapHeight,guiRes.rects[15].width,guiRes.rects[15].height),item.iconTex);
						GUI.Label(new Rect(v5.x + tempX * gapWidth, v5.y + tempY * gapHeight,guiRes.rects[16].width,guiRes.rects[16].height),item.desc,CommonText.str14leftStyles[4]);
						GUI.Label(new Rect(v6.x + tempX * gapWidth, v6.y + tempY * gapHeight,guiRes.rects[18].width,guiRes.rects[18].height),item.tishi,CommonText.str14leftStyles[4]);
					}
				}

				// State 0 gives a live button that stores the item id and raises event 3, with
				// type 3 showing a fixed caption instead of its amount; any other state draws a
				// grayed, non-clickable price.
				if(item.state == 0)
				{
					if(item.type != 3)
					{
						if(MyGUI.Button(new Rect(v8.x + tempX * gapWidth, v8.y + tempY * gapHeight,guiRes.rects[17].width,guiRes.rects[17].height),item.currencyName + " " + item.amount,CommonStyle.buttonStyle41))
						{
							tempID = item.id;
							GUIEvent(3);
						}
					}
					else
					{
						if(MyGUI.Button(new Rect(v8.x + tempX * gapWidth, v8.y + tempY * gapHeight,guiRes.rects[17].width,guiRes.rects[17].height),"其他金额",CommonStyle.buttonStyle41))
						{
							tempID = item.id;
							GUIEvent(3);
						}
					}
				}
				else
				{
					Graphics.DrawGrayTexture(new Rect(v8.x + tempX * gapWidth, v8.y + tempY * gapHeight,guiRes.rects[17].width,guiRes.rects[17].height), guiRes.images[17]);
					MyGUI.Label(new Rect(v8.x + tempX * gapWidth, v8.y + tempY * gapHeight,guiRes.rects[17].width,guiRes.rects[17].height),item.currencyName + " " + item.amount,CommonText.str20middleStyles[0]);
				}

				// Flag 1 overlays the rects[14] image at the v3 position of the cell.
				if(item.flag == 1)
				{
					GUI.DrawTexture(new Rect(v3.x + tempX * gapWidth, v3.y + tempY * gapHeight,guiRes.rects[14].width,guiRes.rects[14].height), guiRes.images[14]);
				}

				// Columns wrap after index 2, so the fifth item (index 4) lands at column 1 of row
				// 1.
				tempX += 1;

				if(tempX > 2)
				{
					tempX = 0;
					tempY += 1;
				}
			}
		}

		GUI.EndGroup();

		GUI.EndGroup();

		// The scrollbar is drawn after both list groups end, so it uses window coordinates and
		// appears only when the slider reports it is needed.
		if(sliderControl.IsNeedDrawBar)
		{
			GUI.Label(new Rect(sliderControl.SliderBarRect().x,sliderControl.SliderBarRect().y,
				sliderControl.SliderBarRect().width,sliderControl.SliderBarRect().height),string.Empty,CommonStyle.sliderBarStyle);
		}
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
		return gdata;
	}

	public void GUIEvent(int eventType)
	{
		// A filterEvent other than -1 lets only that one event type through.
		if(gdata.filterEvent != -1 && gdata.filterEvent != eventType)
		{
			return;
		}
		
		// The event type is recorded before the focus check, so an unfocused window still records
		// it but takes no action.
		Control.guiManager.currentGUIEventType = eventType;

		if(!gdata.isFocus)
		{
			return;
		}

		// Each switch handles one type: 1 closes this window, 3 requests a recharge order for
		// tempID, and 2 opens VIPDesGUI and then closes this window.
		switch(eventType)
		{
		case 1:
			Control.guiManager.CloseGUI();
			break;
		}

		switch(eventType)
		{
		case 3:
			Control.rechargeManager.GetRechargeOrder(true,tempID,null);
			break;
		}

		switch(eventType)
		{
		case 2:
			Control.guiManager.OpenGUI(new VIPDesGUI());
			Control.guiManager.CloseGUI();
			break;
		}

	}

	public void SetFoucs(bool ok)
	{
		// Both gdata and sliderControl must exist, so this works only between Init and Close.
		gdata.isFocus = ok;
		sliderControl.SetFoucs(ok);
	}


}
