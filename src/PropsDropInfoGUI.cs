/*
 * Centres a popup that lists the ways to obtain an item, looked up by the item's id in
 * PackageManager.dicPropsDropInfo. Each row shows an icon chosen by its DropType and a button
 * label. Clicking a row stores it in curSelectInfo and raises event 1. That handler closes every
 * GUI and then, depending on the type and the current scene or module availability, opens a store,
 * tracks an NPC, searches the auction house, opens a dungeon, tracks a wild location, switches a
 * module, or opens a guild or camp sub-panel. When the player is in the wrong place, it shows a
 * tip instead.
 */
using UnityEngine;
using ComponentEngine;
using System.Collections.Generic;
using System;

public class PropsDropInfoGUI : IGUI
{
	public PropsDropInfoGUI (Props p)
	{
		//如果道具为空，造一个空的道具类返回
		if( null == p )
		{
			// An empty Props lets Init read iPropsId without a null check.
			targetProps = new Props();
		}
		else
		{
			targetProps = p;
		}
	}
	public PropsDropInfoGUI (int iPropsID)
	{
		// Only the id is set; it is the single field Init uses for the lookup.
		targetProps = new Props ();
		targetProps.iPropsId = iPropsID;
	}
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Open()
	{
		gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou3",0,0);
	}
	
	public void Close()
	{
		Free();
	}

	public void Init()
	{
		gdata = new GuiData ();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_PropsDropInfoGUI;

		guiRes = new GUIResource ("PropsDropInfoGUI", true, 0, 0);
	
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// The window is centred on screen; for example, a 1280 screen and a 600 width give x 340.
		gdata.x =(Screen.width - gdata.width) / 2;
		gdata.y = (Screen.height - gdata.height) / 2;

		// This is computed once and used for the outside-click test; the window never moves.
		rectCloseWindow = new Rect (gdata.x, gdata.y, gdata.width, gdata.height);

		//滑动块初始化
		sliderControl = new SliderControl (new Rect (gdata.x + guiRes.rects [1].x, gdata.y + guiRes.rects [1].y, guiRes.rects [1].width, guiRes.rects [1].height), Control.inputManager,null);

		// If the id has no entry, listDropInfo stays null and fTotalHeight stays 0, so the window
		// shows the "not found" label.
		Control.packageManager.LoadPropsDropInfo (true);
		if (null != PackageManager.dicPropsDropInfo && PackageManager.dicPropsDropInfo.ContainsKey (targetProps.iPropsId))
		{
			listDropInfo = PackageManager.dicPropsDropInfo [targetProps.iPropsId];
			// The scroll range is rows × row height, for example 4 × 70 = 280.
			fTotalHeight = listDropInfo.Count * guiRes.rects [2].height;
		}
	}
	
	private void Free()
	{
		if( null != guiRes )
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		sliderControl = null;
	}
	
	public void Action()
	{
		// Scrolling and outside-click closing both require focus.
		if (gdata == null || !gdata.isShow || !gdata.isFocus)
		{
			return;
		}

		if(null != sliderControl)
		{
			fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0);
		}
			
		//判定按下鼠标左键
		Vector2 touchpos = Control.inputManager.ScaledScreenMousePosition;
		if (Control.inputManager.GetMouseButtonDown (0))
		{
			//在窗口之外
			if (!rectCloseWindow.Contains (touchpos))
			{
				// A press outside the window closes the popup through event 0.
				GUIEvent (0);
				return;
			}
		}
	}
	
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			GUI.BeginGroup (new Rect (gdata.x, gdata.y, gdata.width, gdata.height));
			ShowMainWindow (gdata.id);
			GUI.EndGroup ();
		}
	}
	
	
	void ShowMainWindow (int iwindowID)
	{
		//绘制窗口背景
		Graphics.DrawTextureWithPixBorder (guiRes.rects [26], guiRes.images [26], 80);
		//绘制标题背景
		GUI.DrawTexture (guiRes.rects [8], guiRes.images [8]);
		//绘制标题文字
		MyGUI.Label (guiRes.rects [10], "获取途径", CommonText.str26middleStyles[12]);

		//绘制关闭按钮
		GUI.DrawTexture (guiRes.rects [3], guiRes.images [3]);

		if (null == listDropInfo || listDropInfo.Count <= 0)
		{
			MyGUI.Label (guiRes.rects [1], "未发现获取途径", CommonText.str22middleStyles [10]);
		}
		else
		{
			GUI.BeginGroup (guiRes.rects [1]);
			// The inner group is offset by the slider value and sized to the full list, while the
			// outer group clips it to the visible area.
			GUI.BeginGroup (new Rect (0, fSliderY, guiRes.rects [1].width, fTotalHeight));
			for (int i = 0; i < listDropInfo.Count; i++)
			{
				// Row templates are in window coordinates; subtracting the list origin makes them
				// list-local, and row i adds i × rects[2].height.
				float fSingleY = i * guiRes.rects [2].height - guiRes.rects [1].y;
				float fSingleX = - guiRes.rects[1].x;
				Rect rectSelect = new Rect (guiRes.rects [7].x + fSingleX, guiRes.rects[7].y + fSingleY, guiRes.rects[7].width, guiRes.rects[7].height);
				Graphics.DrawTextureWithPixBorder (rectSelect, guiRes.images [7], 40);

				//绘制前面区分按钮类型的图标
				Rect rectIcon = new Rect (guiRes.rects[4].x + fSingleX, guiRes.rects[4].y + fSingleY, guiRes.rects[4].width, guiRes.rects[4].height);
				// Each drop type maps to a fixed image, and a type with no branch here is drawn
				// without an icon.
				if (listDropInfo[i].enumDropType == PackageManager.DropType.FuBen)
				{
					GUI.DrawTexture (rectIcon, guiRes.images [6]);
				}
				else if (listDropInfo[i].enumDropType == PackageManager.DropType.JiShou)
				{
					GUI.DrawTexture (rectIcon, guiRes.images [5]);
				}
				else if (listDropInfo[i].enumDropType == PackageManager.DropType.NPC)
				{
					GUI.DrawTexture (rectIcon, guiRes.images [9]);
				}
				else if (listDropInfo[i].enumDropType == PackageManager.DropType.Store)
				{
					GUI.DrawTexture (rectIcon, guiRes.images [4]);
				}
				else if (listDropInfo[i].enumDropType == PackageManager.DropType.YeWai)
				{
					GUI.DrawTexture (rectIcon, guiRes.images [11]);
				}
				else if(listDropInfo[i].enumDropType == PackageManager.DropType.YunYingHuoDong)
				{
					GUI.DrawTexture (rectIcon, guiRes.images [12]);
				}
				else if (listDropInfo[i].enumDropType == PackageManager.DropType.WanFa)
				{
					GUI.DrawTexture (rectIcon, guiRes.images [13]);
				}
				else if (listDropInfo[i].enumDropType == PackageManager.DropType.KuaFu)
				{
					GUI.DrawTexture (rectIcon, guiRes.images [14]);
				}
				else if (listDropInfo[i].enumDropType == PackageManager.DropType.GongHui)
				{
					GUI.DrawTexture(rectIcon, guiRes.images[15]);
				}
				else if (listDropInfo[i].enumDropType == PackageManager.DropType.ZhenYing)
				{
					GUI.DrawTexture(rectIcon, guiRes.images[16]);
				}
					
				//绘制文字
				Rect rectLabel = new Rect (guiRes.rects [28].x + fSingleX, guiRes.rects [28].y + fSingleY, guiRes.rects [28].width, guiRes.rects[28].height);
				MyGUI.Label (rectLabel,listDropInfo [i].strBtnName, CommonText.str22middleStyles [10]);

				//绘制按钮
				if (MyGUI.Button(rectSelect, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
				{
					curSelectInfo = listDropInfo[i];
					GUIEvent (1);
					return;
				}
			}
			GUI.EndGroup ();
			GUI.EndGroup ();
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
		Control.guiManager.currentGUIEventType = eventType;
		if(gdata.isFocus == false || !Control.inputManager.GetState())
			return;

		Control.audioManager.PlaySound("yx_ui_dianji",0,0);
		if(eventType == 0)
		{
			Control.guiManager.CloseGUI();
		}
		else if (eventType == 1)
		{
			// Every GUI is closed first, including this popup, even when curSelectInfo is null or
			// a later check only shows a tip.
			Control.guiManager.CloseAllGUI ();
			if(null == curSelectInfo)
			{
				return;
			}
			// The store opens only if the shangcheng module opens and SceneLimit allows
			// OpenPackage; any existing store GUI is closed, then a new one opens with iTargetID
			// cast to the store type.
			if (curSelectInfo.enumDropType == PackageManager.DropType.Store)
			{
				//打开商城商店界面

				//背包跳转至商城，表现:关闭背包，打开商城界面选中对应商店对应商品
				if (Control.fightGUI.OpenModule (BtnFunc.shangcheng)) {
					// 判断是否可以打开背包GUI
					if(Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.OpenPackage)){
						Control.guiManager.CloseGUI(GUIDef.GUI_StoreBusinessGUI);
						StoreBusinessGUI sg =new StoreBusinessGUI ((BusinessManager.EnumStoreType)curSelectInfo.iTargetID);
						Control.guiManager.OpenGUI (sg);
					}else{
						Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请先回到主城，再进行追踪", false));
					}
				}

			}
			else if (curSelectInfo.enumDropType == PackageManager.DropType.NPC)
			{
				// NPC tracking, dungeons, wild locations and the WanFa and YunYingHuoDong modules
				// all require the scene type to be EScene or EWild.
				if (SceneManager.sceneCore.eSceneType == ESceneType.EScene || SceneManager.sceneCore.eSceneType == ESceneType.EWild)
				{
					//处理NPC追踪相关逻辑
					Control.npcManager.TrackNPC (curSelectInfo.iTargetID, true);
				}
				else
				{
					Control.guiManager.OpenGUI (new TipsInfoGUI (2, "请先回到主城，再进行追踪", false));
				}
			}
			else if (curSelectInfo.enumDropType == PackageManager.DropType.JiShou)
			{
				if (Control.fightGUI.OpenModule (BtnFunc.jishou))
				{
					// The auction GUI opens with the entry's search name.
					Control.guiManager.OpenGUI (new AuctionMainGUI (curSelectInfo.strSerchName));
				}
			}
			else if (curSelectInfo.enumDropType == PackageManager.DropType.FuBen)
			{
				//如果是在副本里，不能打开跨服副本
				if (SceneManager.sceneCore.eSceneType == ESceneType.EScene || SceneManager.sceneCore.eSceneType == ESceneType.EWild)
				{
					FubenManager.OpenCrossingGUI(curSelectInfo.iTargetID);
				}
				else
				{
					Control.guiManager.OpenGUI (new TipsInfoGUI (2, "请先回到主城，再进行追踪", false));
				}
			}
			else if (curSelectInfo.enumDropType == PackageManager.DropType.YeWai)
			{
				//地点追踪处理
				//如果是在副本里，不能追踪野外BOSS
				if (SceneManager.sceneCore.eSceneType == ESceneType.EScene || SceneManager.sceneCore.eSceneType == ESceneType.EWild)
				{
					// The 2D target becomes a world position, with its y used as z and height 0.
					TransmitManager.TrackWildWorld (curSelectInfo.iTargetID, new Vector3 (curSelectInfo.targetVector2.x, 0, curSelectInfo.targetVector2.y));
				}
				else
				{
					Control.guiManager.OpenGUI (new TipsInfoGUI (2, "请先回到主城，再进行追踪", false));
				}	
			}
			else if (curSelectInfo.enumDropType == PackageManager.DropType.WanFa)
			{
				//此为转生历练
				if (Control.fightGUI.OpenModule(BtnFunc.huodong))
				{
					if (SceneManager.sceneCore.eSceneType == ESceneType.EScene || SceneManager.sceneCore.eSceneType == ESceneType.EWild)
					{
						// The entry's iTargetID is used as the module to switch to.
						Control.fightGUI.SwitchModule (curSelectInfo.iTargetID);
					}
					else
					{
						Control.guiManager.OpenGUI (new TipsInfoGUI (2, "请先回到主城，再进行追踪", false));
					}
				}
			}
			else if (curSelectInfo.enumDropType == PackageManager.DropType.KuaFu)
			{
				// 需要打开跨服界面
				if (Control.fightGUI.OpenModule (BtnFunc.kuafu))
				{
					// KuaFu, GongHui and ZhenYing check PlayerManager.isInScene rather than the
					// scene type.
					if (PlayerManager.isInScene)
					{
						Control.fightGUI.SwitchModule (curSelectInfo.iTargetID);
					}
					else
					{
						Control.guiManager.OpenGUI (new TipsInfoGUI (2, "请先回到主城，再进行追踪", false));
					}
				}
			}
			else if (curSelectInfo.enumDropType == PackageManager.DropType.YunYingHuoDong)
			{
				//打开618福利活动
				if (Control.fightGUI.OpenModule (BtnFunc.fuli))
				{
					if (SceneManager.sceneCore.eSceneType == ESceneType.EScene || SceneManager.sceneCore.eSceneType == ESceneType.EWild)
					{
						// This uses module 18 whatever the entry's iTargetID is.
						Control.fightGUI.SwitchModule(18);
					}
					else
					{
						Control.guiManager.OpenGUI (new TipsInfoGUI (2, "请先回到主城，再进行追踪", false));
					}
				}
			}
			else if (curSelectInfo.enumDropType == PackageManager.DropType.GongHui)
			{
				//打开公会增值服务界面
				if (Control.fightGUI.OpenModule(BtnFunc.gonghui))
				{
					if (PlayerManager.isInScene)
					{
						// Target ids 100, 200 and 300 choose the treasury, store and activity
						// panels; any other id opens nothing.
						if (curSelectInfo.iTargetID == 100)
						{
							GuildManager.OpenGuildTreasuryGUI();
						}
						else if (curSelectInfo.iTargetID == 200)
						{
							GuildManager.OpenGuildStoreGUI();
						}
						else if (curSelectInfo.iTargetID == 300)
						{
							GuildManager.OpenGuildActivityGUI();
						}
					}
					else
					{
						Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请先回到主城，再进行追踪", false));
					}
				}
			}
			else if (curSelectInfo.enumDropType == PackageManager.DropType.ZhenYing)
			{
				//打开阵营界面
				if (Control.fightGUI.OpenModule(BtnFunc.zhenying))
				{
					if (PlayerManager.isInScene)
					{
						if (curSelectInfo.iTargetID == 100)
						{
							Control.hordeManager.OpenHordeTreasureGUI();
						}
						else if (curSelectInfo.iTargetID == 200)
						{
							// Ids 100, 200 and 300 choose the camp treasure, business and activity
							// panels; the business panel is opened with -1.
							Control.hordeManager.OpenHordeBusinessGUI(-1);
						}
						else if (curSelectInfo.iTargetID == 300)
						{
							Control.hordeManager.OpenHordeActivityGUI();
						}
					}
					else
					{
						Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请先回到主城，再进行追踪", false));
					}
				}
			}
		}

	}
		

	
	/// <summary>
	/// Only the slider is null-checked, so gdata must still exist when this is called.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if (null != sliderControl)
		{
			sliderControl.SetFoucs (ok);
		}
	}

	private Rect rectCloseWindow;
	private GuiData gdata;
	private GUIResource guiRes;
	//当前显示的物体数据
	private Props targetProps;
	//获取途径信息
	private List<PackageManager.DropInfo> listDropInfo;
	//当前选中的跳转的城市
	private PackageManager.DropInfo curSelectInfo;

	//滑动块
	SliderControl sliderControl;
	//整体高度
	float fSliderY;
	/// <summary>
	/// fTotalHeight is the total content height of the list, and fSliderY is the current scroll
	/// offset taken from the slider.
	/// </summary>
	float fTotalHeight;
}
