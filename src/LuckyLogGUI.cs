/*
 * Shows a scrollable log of lucky-store results, one row per entry in
 * BusinessManager.luckyStoreBaseData.listLogs. Init loads the layout and asks the business manager
 * for the logs. The slider exists only after CalculateSliderHeight has run with logs present, so
 * until then nothing scrolls. Action closes the window on a mouse press outside its bounds and
 * reads the scroll offset. ShowWindow formats each log row with colored quality names and cost
 * text.
 */
using UnityEngine;
using System;

public class LuckyLogGUI : IGUI 
{
	private GUIResource guiRes;
	private GuiData gdata;
	/// <summary>
	/// Window bounds in screen coordinates, used by Action to detect a click outside the window.
	/// </summary>
	private Rect rectCloseWindow;

	private SliderControl sliderControl;
	private Rect rectSlider;
	private float fSliderY;
	/// <summary>
	/// Stays 0 until CalculateSliderHeight runs.
	/// </summary>
	private float fTotalHeight;
	
	public LuckyLogGUI()
	{
		
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_LuckyLogGUI;
		guiRes = new GUIResource("LuckyLogGUI", true, -1, -1);
		
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		// Passes true to request the lucky logs. The list drawn by ShowWindow and used by
		// CalculateSliderHeight comes from BusinessManager.luckyStoreBaseData.
		Control.businessManager.GetLuckyLogs(true);
		rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
	}
	
	private void Free()
	{
		gdata = null;
		
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		sliderControl = null;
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
		if (gdata != null && gdata.isFocus)
		{
			// Any left-button press outside the window's rect closes it through GUIEvent(0), which
			// also requires focus and input state.
			if (Control.inputManager.GetMouseButtonDown(0))
			{
				Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
				if (!rectCloseWindow.Contains(mousePos))
				{
					GUIEvent(0);
				}
			}

			if( sliderControl != null )
			{
				fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false);
			}
		}
	}
	
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			ShowWindow();
			GUI.EndGroup();
		}
	}
	
	private void ShowWindow()
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[ 68 ], guiRes.images[ 68 ], 50);
		GUI.DrawTexture( guiRes.rects[ 1 ], guiRes.images[ 1 ] );
		MyGUI.Label(guiRes.rects[ 155 ], "幸运轨迹", CommonText.str24middleStyles[ 0 ]);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[ 156 ], guiRes.images[ 156 ], 15);

		// Without log data, only the frame and title are drawn.
		if( BusinessManager.luckyStoreBaseData != null && BusinessManager.luckyStoreBaseData.listLogs != null )
		{
			GUI.BeginGroup( guiRes.rects[ 72 ] );
			GUI.BeginGroup( new Rect( 0, fSliderY, guiRes.rects[ 72 ].width, fTotalHeight ) );
			for( int i = 0; i < BusinessManager.luckyStoreBaseData.listLogs.Count; i++ )
			{
				if( BusinessManager.luckyStoreBaseData.listLogs[ i ] == null )
				{
					continue;
				}
				float fCalX = -guiRes.rects[ 72 ].x ;
				// Rows are stacked by the height of rects[82], and rects[72].x/y is subtracted
				// because drawing happens inside the rects[72] group. Example: row 2 with a 40 px
				// row height sits at 80 − rects[72].y.
				float fCalY = i * guiRes.rects[ 82 ].height - guiRes.rects[ 72 ].y ;

				string strTime = string.Empty;
				int iQuality = BusinessManager.luckyStoreBaseData.listLogs[ i ].iGetQuality;
				string strName = BusinessManager.luckyStoreBaseData.listLogs[ i ].strGetName;
				int iNum = BusinessManager.luckyStoreBaseData.listLogs[ i ].iGetNum;
				// iGetQuality indexes strTextColors directly, so it must be a valid index there.
				// Example: name X and count 2 give "<color=…>[X]</color>x2".
				string strNameNum = string.Format("<color={0}>[{1}]</color>x{2}", CommonText.strTextColors[ iQuality ], strName, iNum);
				// For log type 1, the time line also shows what was spent: diamonds when
				// iCostDiamod is above zero, otherwise the prop name and count. Other types show
				// only the time.
				if( BusinessManager.luckyStoreBaseData.listLogs[ i ].iLogType == 1 )
				{
					if( BusinessManager.luckyStoreBaseData.listLogs[ i ].iCostDiamod > 0 )
					{
						strTime = string.Format("{0}　　消耗[<color={1}>钻石</color>]x{2}", BusinessManager.luckyStoreBaseData.listLogs[ i ].strTime, CommonText.strTextColors[ 5 ], BusinessManager.luckyStoreBaseData.listLogs[ i ].iCostDiamod );
					}
					else
					{
						strTime = string.Format("{0}　　消耗[<color={1}>{2}</color>]x{3}", BusinessManager.luckyStoreBaseData.listLogs[ i ].strTime, CommonText.strTextColors[ 3 ], BusinessManager.luckyStoreBaseData.listLogs[ i ].strCostPropsName, BusinessManager.luckyStoreBaseData.listLogs[ i ].iCostPropsNum );
					}
					GUI.Label(new Rect(guiRes.rects[ 73 ].x + fCalX, guiRes.rects[ 73 ].y + fCalY, guiRes.rects[ 73 ].width, guiRes.rects[ 73 ].height), strTime, CommonText.str16leftStyles[ 10 ]);
					MyGUI.Label(new Rect(guiRes.rects[ 79 ].x + fCalX, guiRes.rects[ 79 ].y + fCalY, guiRes.rects[ 79 ].width, guiRes.rects[ 79 ].height), string.Format("恭喜你！圣兽为你夺得了：{0}", strNameNum), CommonText.str18leftStyles[ 4 ]);
				}
				else
				{
				strTime = BusinessManager.luckyStoreBaseData.listLogs[ i ].strTime;
				GUI.Label(new Rect(guiRes.rects[ 73 ].x + fCalX, guiRes.rects[ 73 ].y + fCalY, guiRes.rects[ 73 ].width, guiRes.rects[ 73 ].height), strTime, CommonText.str16leftStyles[ 10 ]);
					MyGUI.Label(new Rect(guiRes.rects[ 79 ].x + fCalX, guiRes.rects[ 79 ].y + fCalY, guiRes.rects[ 79 ].width, guiRes.rects[ 79 ].height), string.Format("你激动的打开了幸运宝箱，获得：{0}", strNameNum), CommonText.str18leftStyles[ 4 ]);
			}
			}
			GUI.EndGroup();
			GUI.EndGroup();
			// Drawn after the groups close, so it overlays the list at a fixed position regardless
			// of scroll.
			GUI.DrawTexture( guiRes.rects[ 36 ], guiRes.images[ 36 ] );
			if( sliderControl != null && sliderControl.IsNeedDrawBar )
			{
				MyGUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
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
			Control.guiManager.CloseGUI(GUIDef.GUI_LuckyLogGUI);
			break;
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
	/// Sets the content height to the log count times the row height, and builds a new slider over
	/// the list area in screen coordinates, replacing any existing one. It does nothing while the
	/// logs are missing.
	/// </summary>
	public void CalculateSliderHeight()
	{
		if( BusinessManager.luckyStoreBaseData != null && BusinessManager.luckyStoreBaseData.listLogs != null )
		{
			fTotalHeight = BusinessManager.luckyStoreBaseData.listLogs.Count * guiRes.rects[ 82 ].height;
			rectSlider = new Rect(gdata.x + guiRes.rects[ 72 ].x, gdata.y + guiRes.rects[ 72 ].y, guiRes.rects[ 72 ].width, guiRes.rects[ 72 ].height);
			sliderControl = new SliderControl( rectSlider, Control.inputManager, gdata, guiRes.rects[ 10 ].width);
		}
	}
}
