/*
 * Shows the warehouse as a scrollable grid of item slots, four per row. Init either asks the
 * package manager to load warehouse data or, when the data is present and not flagged for update,
 * calls InitToShow to size the grid. Until InitToShow runs, iTotalFrameCount stays 0 and no slots
 * are drawn. Action reads the slider offset each frame, and ShowWindow uses it to shift the grid.
 * Clicks on slots and on the arrange button go through GUIEvent, which opens item details,
 * requests an expansion or starts the arrange cooldown.
 */
using UnityEngine;

public class WareHouseGUI : IGUI {

	private GuiData gdata;
	private GUIResource guiRes; //UI图片资源
	//起始坐标点
	private int startpositionX;
	private int startpositionY;

	private int iTotalFrameCount;
	private Rect rectFirstFrame;
	private Rect rectFrameSpace;
	private Rect rectFirstNum;
	private bool isInLimitTime;
	private ArrangePackageTimeEvent arrangeWareHouseTimeEvent;
	private SliderControl sliderControl;
	private int iPerRow = 4;   //滚动条，可视部分横排的道具个数
	private float fSliderY;    //列表的y坐标
	private float fTotalHeight; //列表高度
	private int iSelectIndex = -1; //选中的道具索引
	private FullScreenGUI fullGUI;

	public WareHouseGUI(int x, int y)
	{
		startpositionX = x;
		startpositionY = y;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);			//添加UI资源
	}

	public void Open()
	{
		gdata.isShow = true;
		fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
		GuiData guiData = new GuiData();
		if(fullGUI != null && fullGUI.GetGUIData() != null)
		{
			guiData = fullGUI.GetGUIData();
		}
		// The slider area is rects[33] moved by the full-screen GUI's position, so it lines up
		// with where the list appears. guiRes must already exist here, so Init has to run before
		// Open.
		Rect posRect = new Rect(guiData.x + guiRes.rects[33].x, guiData.y + guiRes.rects[33].y, guiRes.rects[33].width, guiRes.rects[33].height);
		sliderControl = new SliderControl(posRect, Control.inputManager, guiData, guiRes.rects[4].width);
	}

	public void Close()
	{
		Free();
	}

	//初始化处理
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_WareHouseGUI;		

		//读取背景UI资源并初始化
		guiRes = new GUIResource("WareHouseGUI", true, startpositionX, startpositionY);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// The first slot, the first count label and the slot spacing are cached; every other slot
		// is placed from them by its row and column.
		rectFirstFrame = guiRes.rects[6];
		rectFirstNum = guiRes.rects[20];
		rectFrameSpace = guiRes.rects[31];
		isInLimitTime = false; 
		if(PackageManager.WarehouseProps == null || PackageManager.isNeedUpdateWareHouse)
		{
			Control.packageManager.InitPackageData(true, 2);
		}
		else
		{
			InitToShow();
		}
	}

	//释放资源处理
	private void Free()
	{
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		sliderControl = null;
		// Icons are released by picture name for each warehouse entry that still holds a texture;
		// the shared warehouse array itself is kept.
		if(PackageManager.WarehouseProps != null)
		{
			for(int i = 0; i < PackageManager.WarehouseProps.Length; i ++)
			{
				if(PackageManager.WarehouseProps[i] != null
					&& PackageManager.WarehouseProps[i].texPicture != null)
				{
					Resource.FreeIcon(PackageManager.WarehouseProps[i].strPictureName);
					PackageManager.WarehouseProps[i].texPicture = null;
				}
			}
		}
	}

	//响应用户事件
	public void Action()
	{
		if(gdata == null || !gdata.isFocus || sliderControl == null)
		{
			return;
		}
		// The slider turns the list height into a vertical offset, which ShowWindow applies as the
		// y of the inner group to scroll the grid.
		fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0);
	}

	//界面元素绘制处理
	public void Draw()
	{
		if(gdata != null && gdata.isShow == true)
		{
			ShowWindow(gdata.id);
		}	
	}
	
	private void ShowWindow(int WindowID)
	{
		GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
		GUI.DrawTexture(guiRes.rects[34], guiRes.images[34]);

		if(PackageManager.WarehouseProps == null)
		{
			return;
		}
		// The outer group clips drawing to the list area. The inner group is as tall as the whole
		// list and is shifted by fSliderY, so it scrolls. Slot rects are therefore made relative
		// to rects[33].
		GUI.BeginGroup(guiRes.rects[33]);
		GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[33].width, fTotalHeight));

		for(int i = 0; i < iTotalFrameCount; i ++)
		{
			// Slot i sits in column i % 4 and row i / 4. For i = 6 that is column 2, row 1: two
			// spacing widths right and one spacing height down from the first slot.
			float offsetX = i % iPerRow * rectFrameSpace.width;
			float offsetY = (i - i % iPerRow) / iPerRow * rectFrameSpace.height;
			Rect rectFrame = new Rect(rectFirstFrame.x - guiRes.rects[33].x + offsetX, rectFirstFrame.y - guiRes.rects[33].y + offsetY, rectFirstFrame.width, rectFirstFrame.height);
			Rect rectNum = new Rect(rectFirstNum.x - guiRes.rects[33].x + offsetX, rectFirstNum.y - guiRes.rects[33].y + offsetY, rectFirstNum.width, rectFirstNum.height);
			GUI.DrawTexture(rectFrame, CommonTexture2.PropsBGSquare);
			// Indexes inside the props array are owned slots, and slots past it up to
			// iTotalFrameCount are drawn locked. Owned slots with an id of 0 or less stay as empty
			// backgrounds and cannot be clicked.
			if(i < PackageManager.WarehouseProps.Length)
			{
				if(PackageManager.WarehouseProps[i].id <= 0)
				{
					continue;
				}
				Graphics.DrawPropsInfo(rectFrame, PackageManager.WarehouseProps[i], false);			
				// A slot click counts only when the slider reports IsClick and the window has
				// focus. The index is stored before GUIEvent(2), because that event opens the info
				// panel for WarehouseProps[iSelectIndex].
				if(GUI.Button(rectFrame, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick && gdata.isFocus)
				{
					iSelectIndex = i;
					GUIEvent(2);
				}
				if(i == iSelectIndex)
				{
					GUI.DrawTexture(rectFrame, CommonTexture2.SelectFrameSquare);
				}
			}
			else
			{
				GUI.DrawTexture(rectFrame, CommonTexture2.PropsBGLockSquare);
				if(GUI.Button(rectFrame, string.Empty, CommonStyle.rectEmptyButtonStyle))
				{
					// On a locked slot the selection is set even when IsClick is false, and every
					// locked slot up to and including the selected index is highlighted.
					iSelectIndex = i;
					if(sliderControl.IsClick)
					{
						GUIEvent(3);	
					}
				}
				if(i <= iSelectIndex)
				{
					GUI.DrawTexture(rectFrame, CommonTexture2.SelectFrameSquare);
				}
			}
		}

		GUI.EndGroup();
		GUI.EndGroup();
		GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
		if(sliderControl.IsNeedDrawBar)
		{
			GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
		}
		if(sliderControl.isNeedDrawTopShade)
		{
			GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
		}
		if(sliderControl.isNeedDrawEndShade)
		{
			GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);
		}
		// During the cooldown the arrange button is inert and shows the remaining time from the
		// timer event; otherwise clicking it raises event 1.
		if(isInLimitTime)
		{
			GUI.Button(guiRes.rects[37], string.Empty, CommonStyle.buttonStyle);
			if(arrangeWareHouseTimeEvent != null && arrangeWareHouseTimeEvent.GetSurplusTime() > 0)
			{			
				MyGUI.Label(guiRes.rects[37], "整理(" + arrangeWareHouseTimeEvent.GetSurplusTime() + ")", CommonText.str24middleStyles[1]);			
			}
		}
		else
		{
			if(MyGUI.Button(guiRes.rects[37], "整理", CommonStyle.buttonStyle))
			{
				GUIEvent(1);	
			}
		}
		GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
		MyGUI.Label(guiRes.rects[30], "随\n身\n仓\n库", CommonText.str26middleStyles[10]);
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
		// The event type is recorded on the GUI manager before the focus and input checks, so it
		// is set even when the event is then ignored.
		Control.guiManager.currentGUIEventType = eventType;
		if(!gdata.isFocus)
		{
			return;
		}
		
		if(!Control.inputManager.GetState())
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji");
		if(eventType == 1)
		{
			Control.packageManager.ArrangePackage(true, 2);
			// Arranging starts a timer event built with 10 and true and set to package type 2. The
			// arrange button stays locked until SetIsInLimitTime(false) is called.
			arrangeWareHouseTimeEvent = new ArrangePackageTimeEvent(10, true);
			arrangeWareHouseTimeEvent.SetPackageType(2);
			Control.eventTimerManager.Add(arrangeWareHouseTimeEvent);
			SetIsInLimitTime(true);
		}
		else if(eventType == 2)
		{
			//弹出道具信息面板
			Control.guiManager.OpenGUI(new PropsInfoGUI(PackageManager.WarehouseProps[iSelectIndex]));
		}
		else if(eventType == 3)
		{
			//点击扩充包裹
			int dif = iSelectIndex + 1;
			// For a locked slot the package manager receives the selected index plus one, so
			// selecting index 13 passes 14.
			Control.packageManager.HandleExpandPackage(EnumManager.iEnumPackage[2], dif);
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if(sliderControl != null)
		{
			sliderControl.SetFoucs(ok);
		}
	}

	public void SetIsInLimitTime(bool isIn)
	{
		isInLimitTime = isIn; 
	}

	//显示已有道具
	public void InitToShow()
	{
		int existFrameCount = PackageManager.WarehouseProps.Length;
		// The count is padded to the end of a row and then capped at WarehouseMaxSize. For 10
		// props, 10 % 4 = 2, so 2 empty slots are added to make 12. For 8 props, 8 % 4 = 0, so a
		// whole row of 4 is added to make 12.
		int emptyFrameInSpace = iPerRow - existFrameCount % iPerRow;
		existFrameCount += emptyFrameInSpace;
		iTotalFrameCount = existFrameCount < PackageManager.WarehouseMaxSize ? existFrameCount : PackageManager.WarehouseMaxSize;
		int iRow = 0;
		// The division is done in floating point so Ceil rounds up. 12 / 4 gives 3 rows, and a
		// count capped to 13 gives 4.
		iRow = (int)Mathf.Ceil((float)iTotalFrameCount / iPerRow);
		// The height covers all rows plus the gap between the list area's top and the first slot,
		// so the slider can reach the last row.
		fTotalHeight = rectFrameSpace.height * iRow + rectFirstFrame.y - guiRes.rects[33].y;
	}
}
