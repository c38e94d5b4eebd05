/*
 * Shows a scrollable grid of cross-server mode entrances, four per row, each with an icon, a name
 * and a level lock. Init loads the layout and builds the slider, and InitPlayEntrance fills a
 * fixed list of five entries and sizes the scroll area. Each frame, Action reads the scroll offset
 * from the slider and Draw lays out the grid with that offset. Clicking an icon routes through
 * GUIEvent: the first click selects the entry and unfolds its description and reward panel, and a
 * second click on the same entry opens its screen or shows a tip. Close frees the layout, the
 * slider and the entry icons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KuaFuEntranceGUI : IGUI
{
	/// <summary>
	/// Layout loaded in Init. Its rects are in window coordinates, and Draw shifts them into its
	/// nested groups.
	/// </summary>
	private GUIResource guiRes;
	private GuiData gdata;
	/// <summary>
	/// Entries per grid row. It drives both the cell positions in ShowWindow and the row count in
	/// InitPlayEntrance.
	/// </summary>
	int iPerLine = 4;
	private SliderControl sliderControl;
	/// <summary>
	/// Scroll offset from the slider, written by Action and read by ShowWindow as the inner group's
	/// y.
	/// </summary>
	private float fSliderY;
	/// <summary>
	/// Height of the scrollable content, set once by InitPlayEntrance.
	/// </summary>
	private float fTotalHeight;
	/// <summary>
	/// Index of the expanded entry, or -1 when none is expanded. It only changes in GUIEvent(4).
	/// </summary>
	int iCurSelectIndex = -1;
	/// <summary>
	/// Index of the icon clicked last. GUIEvent(4) compares it with iCurSelectIndex to tell a
	/// select click from an enter click.
	/// </summary>
	int iWanToSelectIndex = -1;
	/// <summary>
	/// Reward clicked in the expanded panel, passed to ViewReward by GUIEvent(5).
	/// </summary>
	private Reward curSelectReward;

	public KuaFuEntranceGUI()
	{

	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		// Starts hidden. Open only sets isShow, so Init must have run before Open.
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_KuaFuEntranceGUI;
		guiRes = new GUIResource("KuaFuEntranceGUI", true, -1, -1);

		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		// The slider area is rects[25] moved into screen coordinates by the window origin, so it
		// lines up with the list group that ShowWindow draws at rects[25].
		Rect rectSlider = new Rect(gdata.x + guiRes.rects[25].x,
		                           gdata.y + guiRes.rects[25].y,
		                           guiRes.rects[25].width,
		                           guiRes.rects[25].height);
		sliderControl = new SliderControl(rectSlider, Control.inputManager, gdata);

		InitPlayEntrance();
	}

	/// <summary>
	/// One grid entry. An iNeedLevel below zero marks the entry as not yet available, and a
	/// positive one is compared with the player's level. openGUI is what a second click on the
	/// selected entry opens.
	/// </summary>
	private class KuaFuEntrance
	{
		public int id;
		public string strName;
		public string strIcon;
		public Texture2D texIcon;
		public int iNeedLevel;				// 需要等级
		public string strDes;
		public Reward[] aRewards;
		public IGUI openGUI;
	}
	private List<KuaFuEntrance> listKuaFuEntrance;
	private KuaFuEntrance curSelectEntrance;
	/// <summary>
	/// Builds the five entries in display order, each with four identical reward slots, and
	/// computes fTotalHeight from the resulting row count.
	/// </summary>
	void InitPlayEntrance()
	{
		listKuaFuEntrance = new List<KuaFuEntrance>();

		KuaFuEntrance tempKuaFuEntrance1 = new KuaFuEntrance();
		tempKuaFuEntrance1.id = 1;
		tempKuaFuEntrance1.strName = "跨服邀战";
		tempKuaFuEntrance1.strIcon = "UI_KF_yaozhan";
		tempKuaFuEntrance1.texIcon = Resource.GetIcon(tempKuaFuEntrance1.strIcon, 1, 1);
		tempKuaFuEntrance1.iNeedLevel = 55;

		tempKuaFuEntrance1.openGUI = new ShowInfoGUI("TODO：打开跨服邀战界面", null);
		tempKuaFuEntrance1.strDes = "高手不寂寞，你可以跨服邀战，山外有山人外有人，你是棒棒哒啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊！";
		tempKuaFuEntrance1.aRewards = new Reward [4];
		for( int j = 0; j < tempKuaFuEntrance1.aRewards.Length; j++ )
		{
			tempKuaFuEntrance1.aRewards[j] = new Reward();
			tempKuaFuEntrance1.aRewards[j].iType = 1;
			tempKuaFuEntrance1.aRewards[j].id = 1;
			tempKuaFuEntrance1.aRewards[j].iNum = 9999;
			tempKuaFuEntrance1.aRewards[j].strName = "金币";
			tempKuaFuEntrance1.aRewards[j].strIcon = string.Empty;
			tempKuaFuEntrance1.aRewards[j].texIcon = Resource.GetIcon(tempKuaFuEntrance1.aRewards[j].strIcon, 1, 1);
			tempKuaFuEntrance1.aRewards[j].iQuality = 1;
			tempKuaFuEntrance1.aRewards[j].iPlayerLevel = 11;
			tempKuaFuEntrance1.aRewards[j].strDes = "我是金币金币金币";
		}
		listKuaFuEntrance.Add(tempKuaFuEntrance1);

		KuaFuEntrance tempKuaFuEntrance2 = new KuaFuEntrance();
		tempKuaFuEntrance2.id = 1;
		tempKuaFuEntrance2.strName = "跨服个人赛";
		tempKuaFuEntrance2.strIcon = "UI_KF_geren";
		tempKuaFuEntrance2.texIcon = Resource.GetIcon(tempKuaFuEntrance2.strIcon, 1, 1);
		tempKuaFuEntrance2.iNeedLevel = 55;
		
		tempKuaFuEntrance2.openGUI = new ShowInfoGUI("TODO：打开跨服个人赛", null);
		tempKuaFuEntrance2.strDes = "跨服个人竞技每周二的12:20-12:40开放，啊啊啊大大发的发生的发生的法师打发斯蒂芬啊的施法可以获得更加丰厚奖励哦哦哦哦哦哦哦哦哦！";
		tempKuaFuEntrance2.aRewards = new Reward [4];
		for( int j = 0; j < tempKuaFuEntrance2.aRewards.Length; j++ )
		{
			tempKuaFuEntrance2.aRewards[j] = new Reward();
			tempKuaFuEntrance2.aRewards[j].iType = 1;
			tempKuaFuEntrance2.aRewards[j].id = 1;
			tempKuaFuEntrance2.aRewards[j].iNum = 9999;
			tempKuaFuEntrance2.aRewards[j].strName = "金币";
			tempKuaFuEntrance2.aRewards[j].strIcon = string.Empty;
			tempKuaFuEntrance2.aRewards[j].texIcon = Resource.GetIcon(tempKuaFuEntrance2.aRewards[j].strIcon, 1, 1);
			tempKuaFuEntrance2.aRewards[j].iQuality = 1;
			tempKuaFuEntrance2.aRewards[j].iPlayerLevel = 11;
			tempKuaFuEntrance2.aRewards[j].strDes = "我是金币金币金币";
		}
		listKuaFuEntrance.Add(tempKuaFuEntrance2);


		KuaFuEntrance tempKuaFuEntrance3 = new KuaFuEntrance();
		tempKuaFuEntrance3.strName = "跨服组队赛";
		tempKuaFuEntrance3.strIcon = "UI_KF_zudui";
		tempKuaFuEntrance3.texIcon = Resource.GetIcon(tempKuaFuEntrance3.strIcon, 1, 1);
		tempKuaFuEntrance3.iNeedLevel = 55;
		
		tempKuaFuEntrance3.openGUI = new ShowInfoGUI("TODO：打开跨服战队赛", null);
		tempKuaFuEntrance3.strDes = "跨服战队竞技每周四的18:00-19:00开放，啊啊啊大大发的发生的发生的法师打发斯蒂芬啊的施法可以获得更加丰厚奖励哦哦哦哦哦哦哦哦哦！";
		tempKuaFuEntrance3.aRewards = new Reward [4];
		for( int j = 0; j < tempKuaFuEntrance3.aRewards.Length; j++ )
		{
			tempKuaFuEntrance3.aRewards[j] = new Reward();
			tempKuaFuEntrance3.aRewards[j].iType = 1;
			tempKuaFuEntrance3.aRewards[j].id = 1;
			tempKuaFuEntrance3.aRewards[j].iNum = 9999;
			tempKuaFuEntrance3.aRewards[j].strName = "金币";
			tempKuaFuEntrance3.aRewards[j].strIcon = string.Empty;
			tempKuaFuEntrance3.aRewards[j].texIcon = Resource.GetIcon(tempKuaFuEntrance3.aRewards[j].strIcon, 1, 1);
			tempKuaFuEntrance3.aRewards[j].iQuality = 1;
			tempKuaFuEntrance3.aRewards[j].iPlayerLevel = 11;
			tempKuaFuEntrance3.aRewards[j].strDes = "我是金币金币金币";
		}
		listKuaFuEntrance.Add(tempKuaFuEntrance3);


		KuaFuEntrance tempKuaFuEntrance4 = new KuaFuEntrance();
		tempKuaFuEntrance4.strName = "群龙盛宴";
		tempKuaFuEntrance4.strIcon = "UI_KF_gonghui";
		tempKuaFuEntrance4.texIcon = Resource.GetIcon(tempKuaFuEntrance4.strIcon, 1, 1);
		tempKuaFuEntrance4.iNeedLevel = 15;
		
		tempKuaFuEntrance4.openGUI = new ShowInfoGUI("TODO：打开跨服公会赛", null);
		tempKuaFuEntrance4.strDes = "跨服公会赛每周五的22:00-23:00开放，啊啊啊大大发的发生的发生的法师打发斯蒂芬啊的施法可以获得更加丰厚奖励哦哦哦哦哦哦哦哦哦！";
		tempKuaFuEntrance4.aRewards = new Reward [4];
		for( int j = 0; j < tempKuaFuEntrance4.aRewards.Length; j++ )
		{
			tempKuaFuEntrance4.aRewards[j] = new Reward();
			tempKuaFuEntrance4.aRewards[j].iType = 1;
			tempKuaFuEntrance4.aRewards[j].id = 1;
			tempKuaFuEntrance4.aRewards[j].iNum = 9999;
			tempKuaFuEntrance4.aRewards[j].strName = "金币";
			tempKuaFuEntrance4.aRewards[j].strIcon = string.Empty;
			tempKuaFuEntrance4.aRewards[j].texIcon = Resource.GetIcon(tempKuaFuEntrance4.aRewards[j].strIcon, 1, 1);
			tempKuaFuEntrance4.aRewards[j].iQuality = 1;
			tempKuaFuEntrance4.aRewards[j].iPlayerLevel = 11;
			tempKuaFuEntrance4.aRewards[j].strDes = "我是金币金币金币";
		}
		listKuaFuEntrance.Add(tempKuaFuEntrance4);

		KuaFuEntrance tempKuaFuEntrance5 = new KuaFuEntrance();
		tempKuaFuEntrance5.strName = "跨服阵营战";
		tempKuaFuEntrance5.strIcon = "UI_KF_zhenying";
		tempKuaFuEntrance5.texIcon = Resource.GetIcon(tempKuaFuEntrance5.strIcon, 1, 1);
		// A negative level puts this entry in the not-available state: gray icon, overlay label,
		// and a tip instead of opening.
		tempKuaFuEntrance5.iNeedLevel = -1;
		
		tempKuaFuEntrance5.openGUI = new ShowInfoGUI("TODO：打开跨服阵营战", null);
		tempKuaFuEntrance5.strDes = "跨服阵营战每周六的22:00-23:00开放，啊啊啊大大发的发生的发生的法师打发斯蒂芬啊的施法可以获得更加丰厚奖励哦哦哦哦哦哦哦哦哦！";
		tempKuaFuEntrance5.aRewards = new Reward [4];
		for( int j = 0; j < tempKuaFuEntrance5.aRewards.Length; j++ )
		{
			tempKuaFuEntrance5.aRewards[j] = new Reward();
			tempKuaFuEntrance5.aRewards[j].iType = 1;
			tempKuaFuEntrance5.aRewards[j].id = 1;
			tempKuaFuEntrance5.aRewards[j].iNum = 9999;
			tempKuaFuEntrance5.aRewards[j].strName = "金币";
			tempKuaFuEntrance5.aRewards[j].strIcon = string.Empty;
			tempKuaFuEntrance5.aRewards[j].texIcon = Resource.GetIcon(tempKuaFuEntrance5.aRewards[j].strIcon, 1, 1);
			tempKuaFuEntrance5.aRewards[j].iQuality = 1;
			tempKuaFuEntrance5.aRewards[j].iPlayerLevel = 11;
			tempKuaFuEntrance5.aRewards[j].strDes = "我是金币金币金币";
		}
		listKuaFuEntrance.Add(tempKuaFuEntrance5);

		int iMaxLine = 0;
		// With 5 entries and 4 per line: ceil(5 / 4.0) = 2 rows.
		iMaxLine = (int)Mathf.Ceil(listKuaFuEntrance.Count / (float)iPerLine);
		// Adds one extra row height to the filled rows, plus the gap between the first cell and
		// the list top. With 2 rows that is 3 × cell height + (rects[11].y − rects[25].y).
		fTotalHeight = ((iMaxLine + 1) * guiRes.rects[11].height) + (guiRes.rects[11].y - guiRes.rects[25].y);
	}

	/// <summary>
	/// Current height of the unfolding info panel. GUIEvent resets it to 0 on each new selection,
	/// and ShowWindow grows it frame by frame.
	/// </summary>
	private float fCurInfoBGHeight;
	
	/// <summary>
	/// Nulling gdata makes Action and Draw return early from now on. Init must run again before the
	/// window can be shown.
	/// </summary>
	private void Free()
	{
		gdata = null;
		
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		sliderControl = null;

		FreeIcons ();
	}

	public void Open()
	{
		gdata.isShow = true;
	}

	public void Close()
	{
		Free();
	}

	public void Action()
	{
		// Scrolling is read only while the window has focus.
		if( gdata == null || !gdata.isFocus )
		{
			return;
		}

		if( sliderControl != null )
		{
			// The returned offset is the only link between input and the drawn list position.
			fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false);
		}
	}

	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			ShowWindow(gdata.id);
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Draws the frame, title and return button, then the entry grid inside two groups. The outer
	/// group clips to rects[25], and the inner one is shifted by fSliderY to scroll. Every rect is
	/// offset by −rects[25].x/y because the groups make coordinates relative to the list area.
	/// </summary>
	private void ShowWindow(int iWindowID)
	{
		//return
		if( GUI.Button( guiRes.rects[18], string.Empty, CommonStyle.returnButtonStyle ) )
		{
			// Returning right away skips the rest of the frame's drawing once the close event has
			// run.
			GUIEvent(0);
			return;
		}

		GUI.DrawTexture( guiRes.rects[19], guiRes.images[19] );

		Graphics.DrawTextureWithPixBorder( guiRes.rects[ 4 ], guiRes.images[ 4 ], 10 );
		GUI.DrawTexture( guiRes.rects[ 3 ], guiRes.images[ 3 ] );

		GUI.Label( guiRes.rects[ 21 ], "跨服", CommonText.str24middleStyles[ 0 ] );

		if( listKuaFuEntrance != null )
		{
			GUI.BeginGroup( guiRes.rects[ 25 ] );
			GUI.BeginGroup( new Rect( 0, fSliderY, guiRes.rects[ 25 ].width, fTotalHeight ) );
			
			for( int i = 0; i < listKuaFuEntrance.Count; i++ )
			{
				if( listKuaFuEntrance[ i ] == null )
				{
					continue;
				}
				
				float fCalX = 0;
				float fCalY = 0;
				// Entries in rows after the selected one move forward by one slot, leaving a cell
				// free. Example: with 4 per line and index 0 selected, entry 4 is placed as if it
				// were index 5, at column 5 % 4 = 1 and row (5 − 1) / 4 = 1, instead of column 0.
				if( iCurSelectIndex != -1 && i >= iCurSelectIndex + iPerLine )
				{
					fCalX = -guiRes.rects[ 25 ].x + ( 1 + i ) % iPerLine * guiRes.rects[ 11 ].width;
					fCalY = -guiRes.rects[ 25 ].y + ( 1 + i - ( 1 + i ) % iPerLine ) / iPerLine * guiRes.rects[ 11 ].height;
				}
				else
				{
					fCalX = -guiRes.rects[ 25 ].x + i % iPerLine * guiRes.rects[ 11 ].width;
					fCalY = -guiRes.rects[ 25 ].y + ( i - i % iPerLine ) / iPerLine * guiRes.rects[ 11 ].height;
				}

				if( iCurSelectIndex == i )
				{
					// Grows by twice the full height per second, so the panel opens in about half
					// a second. The check runs before the add, so the last step can pass the full
					// height slightly.
					if( fCurInfoBGHeight < guiRes.rects[22].height )
					{
						fCurInfoBGHeight += Time.deltaTime * guiRes.rects[22].height * 2;
					}
					
					// The info panel is drawn before the icon so that the icon and its frame
					// appear on top.
					Rect rectInfoBG = new Rect( guiRes.rects[ 22 ].x + fCalX, guiRes.rects[ 22 ].y + fCalY, guiRes.rects[ 22 ].width, fCurInfoBGHeight );
					Graphics.DrawTextureWithPixBorder( rectInfoBG, guiRes.images[ 22 ], 10 );

					GUI.BeginGroup(rectInfoBG);

					// Inside this group, coordinates are relative to rectInfoBG, so its x and y
					// are subtracted from each rect.
					GUI.Label( new Rect(guiRes.rects[ 23 ].x + fCalX-rectInfoBG.x, guiRes.rects[ 23 ].y + fCalY-rectInfoBG.y, guiRes.rects[ 23 ].width, guiRes.rects[ 23 ].height), listKuaFuEntrance[ i ].strDes, CommonText.str20upperleftStyles[ 10 ] );

					if( listKuaFuEntrance[ i ].aRewards != null && listKuaFuEntrance[ i ].aRewards.Length > 0 )
					{
						GUI.Label( new Rect(guiRes.rects[ 26 ].x + fCalX-rectInfoBG.x, guiRes.rects[ 26 ].y + fCalY-rectInfoBG.y, guiRes.rects[ 26 ].width, guiRes.rects[ 26 ].height), "可能获得奖励", CommonText.str20middleStyles[ 5 ] );

						for( int j = 0; j < listKuaFuEntrance[i].aRewards.Length; j ++ )
						{
							if( listKuaFuEntrance[ i ].aRewards[ j ] == null )
							{
								continue;
							}

							// Reward slots line up horizontally, with slot j shifted by j widths
							// of rects[57].
							Rect rectItem = new Rect(guiRes.rects[ 27 ].x + fCalX-rectInfoBG.x + j * guiRes.rects[57].width, guiRes.rects[ 27 ].y + fCalY-rectInfoBG.y, guiRes.rects[ 27 ].width, guiRes.rects[ 27 ].height);

							//道具详情
							Graphics.DrawRewardInfo(rectItem, listKuaFuEntrance[ i ].aRewards[ j ]);
							// A click counts only when sliderControl.IsClick is also true.
							if (GUI.Button(rectItem, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
							{
								curSelectReward = listKuaFuEntrance[ i ].aRewards[ j ];
								GUIEvent(5);
							}
						}
					}

					GUI.EndGroup();
				}

				GUI.DrawTexture(new Rect( guiRes.rects[ 2 ].x + fCalX, guiRes.rects[ 2 ].y + fCalY, guiRes.rects[ 2 ].width, guiRes.rects[ 2 ].height), guiRes.images[ 2 ]);
				
				Rect rectHead = new Rect( guiRes.rects[ 2 ].x + fCalX, guiRes.rects[ 2 ].y + fCalY, guiRes.rects[ 2 ].width, guiRes.rects[ 2 ].height);
				if( listKuaFuEntrance[ i ].texIcon != null )
				{
					// The icon is grayed both for not-available entries and for entries above the
					// player's level.
					if(  listKuaFuEntrance[ i ].iNeedLevel < 0 ||  listKuaFuEntrance[ i ].iNeedLevel > PlayerManager.player.iLevel )
					{
						Graphics.DrawGrayTexture(rectHead, listKuaFuEntrance[i].texIcon);
					}
					else
					{
						GUI.DrawTexture(rectHead, listKuaFuEntrance[i].texIcon);
					}
				}
				
				Rect rectGrayMask = new Rect( guiRes.rects[ 20 ].x + fCalX, guiRes.rects[ 20 ].y + fCalY, guiRes.rects[ 20 ].width, guiRes.rects[ 20 ].height);
				if( listKuaFuEntrance[ i ].iNeedLevel < 0)
				{
					FadeInOut.DrawAlpha(rectGrayMask, -1);
					GUI.Label(rectGrayMask, "敬请期待", CommonText.str20middleStyles[ 7 ]);
				}
				// This is checked separately from the negative case, so an entry never shows both
				// overlays: a negative level is never greater than the player's level unless that
				// level is negative too.
				if(  listKuaFuEntrance[ i ].iNeedLevel > PlayerManager.player.iLevel )
				{
					FadeInOut.DrawAlpha(rectGrayMask, -1);
					GUI.Label(rectGrayMask, string.Format("角色<color={0}>{1}级</color>开启", CommonText.strTextColors[ 7 ], listKuaFuEntrance[i].iNeedLevel), CommonText.str20middleStyles[ 0 ]);
				}

				GUI.Label( new Rect( guiRes.rects[ 17 ].x + fCalX, guiRes.rects[ 17 ].y + fCalY, guiRes.rects[ 17 ].width, guiRes.rects[ 17 ].height), listKuaFuEntrance[i].strName, CommonText.str20middleStyles[ 0 ] );
				
				// Stores the clicked index and entry first, because GUIEvent(4) uses both to
				// decide between selecting and entering.
				if( GUI.Button(rectHead, string.Empty, CommonStyle.circleEmptyButtonStyle) && sliderControl.IsClick)
				{
					iWanToSelectIndex = i;

					curSelectEntrance = listKuaFuEntrance[i];
					GUIEvent(4);
				}

				if( iCurSelectIndex == i )
				{
					GUI.DrawTexture(rectHead, CommonTexture2.SelectFrameCircle);

					// The enter hint shows only on an unlocked, selected entry. The two labels
					// offset by ±1 px in style 8 under the style 6 label make a shadowed outline.
					if(  listKuaFuEntrance[ i ].iNeedLevel >= 0 &&  listKuaFuEntrance[ i ].iNeedLevel <= PlayerManager.player.iLevel )
					{
						GUI.Label(new Rect(rectHead.x - 1, rectHead.y  - 1, rectHead.width, rectHead.height), "点击进入", CommonText.str30middleStyles[ 8 ]);
						GUI.Label(new Rect(rectHead.x + 1, rectHead.y  + 1, rectHead.width, rectHead.height), "点击进入", CommonText.str30middleStyles[ 8 ]);
						GUI.Label(rectHead, "点击进入", CommonText.str30middleStyles[ 6 ]);
					}
				}
			}
			
			GUI.EndGroup();
			GUI.EndGroup();
			
			if( sliderControl != null )
			{
				sliderControl.DrawFlashingArrow( false );
			}
			
			// The top and bottom shade images are drawn outside the groups, at fixed window
			// positions.
			if( sliderControl.isNeedDrawTopShade )
			{
				GUI.DrawTexture( guiRes.rects[ 24 ], guiRes.images[ 24 ]);
			}
			
			if( sliderControl.isNeedDrawEndShade )
			{
				GUI.DrawTexture( guiRes.rects[ 1 ], guiRes.images[ 1 ]);
			}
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

	/// <summary>
	/// currentGUIEventType is recorded before the focus and input-state check, so it is set even
	/// when the event is then ignored.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}

		switch (eventType)
		{
			case 0:
			Control.guiManager.CloseGUI(GUIDef.GUI_KuaFuEntranceGUI);
			return;
			case 4:
			// The first click on a different entry only selects it and restarts the panel
			// animation from height 0. Only a click on the entry that is already selected tries to
			// enter it.
			if( iWanToSelectIndex != iCurSelectIndex )
			{
				iCurSelectIndex = iWanToSelectIndex;
				fCurInfoBGHeight = 0;
			}
			else
			{
				// Same three-way split as the overlays: negative level gives a not-available tip,
				// a level at or below the player's opens openGUI, and a higher level gives a tip
				// naming the required level.
				if( curSelectEntrance.iNeedLevel < 0 )
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, curSelectEntrance.strName + "暂未开放，敬请期待！", CommonText.textColors[ 7 ], false));
				}
				else if ( curSelectEntrance.iNeedLevel <= PlayerManager.player.iLevel )
				{
					Control.guiManager.OpenGUI(curSelectEntrance.openGUI);
				}
				else
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "角色达到" + curSelectEntrance.iNeedLevel + "级开启", CommonText.textColors[ 7 ], false));
				}
			}
			return;
			case 5:
			Control.packageManager.ViewReward(curSelectReward);
			return;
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

	/// <summary>
	/// Releases each entry's icon by its strIcon name and drops the texture reference. The reward
	/// icons loaded in InitPlayEntrance are not touched here.
	/// </summary>
	private void FreeIcons()
	{
		if( listKuaFuEntrance == null )
		{
			return;
		}

		for( int i = 0; i < listKuaFuEntrance.Count; i++ )
		{
			if( listKuaFuEntrance[ i ] == null )
			{
				continue;
			}

			Resource.FreeIcon( listKuaFuEntrance[ i ].strIcon );
			listKuaFuEntrance[ i ].texIcon = null;
		}
	}
}
