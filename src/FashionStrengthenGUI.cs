/*
 * Drives a three-tab fashion panel for one dress slot: an exchange list, a 江湖装 list with expiry
 * labels, and a strengthening view, switched through a selection grid. InitFashions, usually
 * reached through SetTargetFashion, loads icons for the slot's fashions, splits them by type into
 * two lists sorted by level, rebuilds the attribute rows and picks the selected row. Open then
 * builds the scroll slider and sizes the list. Each frame Action scrolls the list and Draw renders
 * the current tab; every button goes through GUIEvent, which records the event, plays a sound and
 * calls the fashion, package or GUI managers. Try-on edits a separate element dictionary that is
 * applied to the equipment preview model, and ResetWeartestFashion rebuilds it from the player's
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The tab index iCurSelectGrid drives every branch: 0 shows rightfashions (type 1, exchange), 1
/// shows leftfashions (type 0, 江湖装) and 2 shows strengthening for the slot's dress.
/// </summary>
public class FashionStrengthenGUI : IGUI
{
	/// <summary>
	/// Window state read by the GUI manager; it is null after Close, which makes Draw and Action do
	/// nothing.
	/// </summary>
	private GuiData gData;
	private GUIResource guiRes;
	/// <summary>
	/// Full-screen GUI whose x and y offset the slider's rectangle in InitSlider2.
	/// </summary>
	private FullScreenGUI fullGUI;
	
	/// <summary>
	/// Window origin passed to GUIResource in Init and set by the constructor.
	/// </summary>
	private int startpositionX;
	private int startpositionY;

	/// <summary>
	/// Slot data being shown; InitFashions replaces it and releases the icons of the slot it
	/// replaces.
	/// </summary>
	public FashionDress targetFashion;
	
	/// <summary>
	/// Material id of the shard icon last clicked on the exchange tab, handed to the package
	/// manager by the selectIconEvtType event.
	/// </summary>
	int iCurSelectSuiPianID=0;
	/// <summary>
	/// Id of the row at selectIndex in the shown list, refreshed on every Draw of tabs 0 and 1 and
	/// read by the equip, delete and exchange events.
	/// </summary>
	public int iCurSelectFashionID=0;

	/// <summary>
	/// Model name stored when try-on is pressed and read by the wearTestButtonEventType case
	/// together with wearTestPosition.
	/// </summary>
	private String wearTestModelName;
	/// <summary>
	/// Preview element map, a separate dictionary built from the player's elements in Init; try-on
	/// and reset edit this map and then apply it to PlayerEquipGUI.player.
	/// </summary>
	public Dictionary<String,CharacterElement> viewElememt;
	/// <summary>
	/// iCurSelectGrid is the tab in effect; iWantoSelectGrid is what the selection grid returned
	/// this frame. When they differ, Draw raises tagSwitch, which copies the wanted tab into the
	/// current one.
	/// </summary>
	int iCurSelectGrid = 0;
	int iWantoSelectGrid = 0;
	
	/// <summary>
	/// Parallel lists with one entry per attribute of targetFashion.fashoinProperty, filled by
	/// RefreshFashionsAttr and read with a shared index on the strengthen tab.
	/// </summary>
	List<string> listCurAttrName;
	List<string> listCurAttrValue;
	List<string> listNextAttrValue;
	
	/// <summary>
	/// Vertical tab labels; their order fixes the tab index used everywhere: 0 exchange, 1 江湖装, 2
	/// strengthen.
	/// </summary>
	string[] strGridName = new string[3]{"兑\n换","江\n湖\n装","强\n化"};
	
	/// <summary>
	/// Vertical title rebuilt each frame in FashionWindow from a tab prefix plus the slot's name.
	/// </summary>
	private string titleStr;

	/// <summary>
	/// leftfashions holds the type 0 fashions shown on tab 1, rightfashions the type 1 fashions
	/// shown on tab 0; RefreshFashionList keeps both sorted by level.
	/// </summary>
	private List<Fashions> leftfashions = new List<Fashions>();
	private List<Fashions> rightfashions = new List<Fashions>();

	/// <summary>
	/// Scroll slider for the list area, built in Open; fasionsListTotalHeight is rows times row
	/// spacing from CalcSlide, and fasionsListY is the offset Action gets from the slider and
	/// FashionWindow uses as the inner group's y.
	/// </summary>
	private SliderControl fasionsListSlider;
	private float fasionsListTotalHeight = 0;
	private float fasionsListY;
	/// <summary>
	/// Row index into the shown list; FashionWindow indexes the list with it directly, so it has to
	/// stay below that list's count. SetCurrentIndex and tab switches set it to a found index or 0.
	/// </summary>
	public int selectIndex = 0;
	private int wearTestPosition = -1;

	/// <summary>
	/// Gray placeholders for a slot without a dress, in the order hat, cloth, lucky cloud, weapon,
	/// wing that the switch in FashionWindow expects.
	/// </summary>
	private Texture2D[] fashionGrayTexture;
	/// <summary>
	/// Texture drawn in the strengthen tab's centre; it survives between frames, so a slot position
	/// the switch does not match keeps showing the last texture.
	/// </summary>
	private Texture2D currentFashionTexture;

	public FashionStrengthenGUI(bool isRight)
	{
		// isRight places the window at x 660, otherwise at 0; y is 0 in both branches because the
		// width unit is multiplied by 0.
		if(isRight)
		{
			startpositionX = 660;
			startpositionY = 0*UIAdapter.n60Width;
		}
		else
		{
			startpositionX = 0*UIAdapter.n60Width;
			startpositionY = 0*UIAdapter.n60Width;
		}
	}
	
	/// <summary>
	/// Adds guiRes to the manager's list; guiRes is only created in Init, so Init has to run first.
	/// </summary>
	public  void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	
	/// <summary>
	/// Builds window state and layout resources and starts on tab 0. A slot is loaded here only if
	/// targetFashion was assigned beforehand, and the preview map is taken fresh from the player's
	/// elements.
	/// </summary>
	public  void Init()
	{
		gData = new GuiData();
		gData.isShow = false;
		gData.id = (int)GuiEnum.FashionStrengthenGUI;

		// The window's position and size in gData are copied from the loaded layout, so they
		// follow the layout rather than the constructor alone.
		guiRes = new GUIResource("FashionStrengthenGUI", true, this.startpositionX, this.startpositionY);
		gData.x = (int)guiRes.ox;
		gData.y = (int)guiRes.oy;
		gData.width = guiRes.width;
		gData.height = guiRes.height;
		
		iCurSelectGrid = 0;
		iWantoSelectGrid = 0;

		// The array order has to match the FashionPositionEnum switch in FashionWindow; the image
		// indices are layout positions and are not in slot order.
		fashionGrayTexture = new Texture2D[5];
		fashionGrayTexture[0] = guiRes.images[91]; //头饰
		fashionGrayTexture[1] = guiRes.images[93]; //衣服
		fashionGrayTexture[2] = guiRes.images[94]; //幸运云
		fashionGrayTexture[3] = guiRes.images[92]; //武器
		fashionGrayTexture[4] = guiRes.images[85]; //翅膀

		// Passing targetFashion itself makes InitFashions release and then reload the icons of the
		// same object.
		if (targetFashion != null)
		{
			InitFashions(targetFashion);
		}
		viewElememt =  new Dictionary<String,CharacterElement>(PlayerManager.player.element);
	}
	
	//返回当前tab的标题
	public string GetCurTitle()
	{
	    // Any value other than 0 or 1 gives the strengthen title, matching the tab order in
	    // strGridName.
	    if(iCurSelectGrid == 0)
	    {
	        return "时装 · 兑换";
	    }
	    else if(iCurSelectGrid == 1)
	    {
	        return "时装 · 江湖";
	    }
	    else
	    {
	        return "时装 · 强化";
	    }
	    
	}
	
	/// <summary>
	/// Switches the panel to a slot in a fixed order: release the old icons, assign the new slot,
	/// load its icons, partition and sort the lists, rebuild attribute rows, then pick selectIndex,
	/// which searches the lists and so has to follow RefreshFashionList; last, the fashion manager
	/// checks the slot's fashions again.
	/// </summary>
	public void InitFashions(FashionDress show)
	{
		// A null slot leaves the current slot, its lists and its icons as they were.
		if (show ==null)
		{
			Debuger.LogError("—————————————Null");
			return;
		}

		// Icons of the outgoing slot go back through Resource.FreeIcon, while the gray copy, a
		// texture made by Utils.Color2Gray, is destroyed and its field cleared.
		if (targetFashion!=null && targetFashion.fashions!=null)
		{
			if (targetFashion.fashions.Count>0)
			{
                for (int i = 0; i < targetFashion.fashions.Count; i++)
				{
					Resource.FreeIcon( targetFashion.fashions[i].cailiao_icon);
					GameObject.Destroy( targetFashion.fashions[i].icon_graytex);
					targetFashion.fashions[i].icon_graytex = null;

                    Resource.FreeIcon(targetFashion.fashions[i].icon);
				}
			}
			targetFashion = null;
			
			leftfashions.Clear();
			rightfashions.Clear();
		}
		targetFashion = show;

		// Only a slot with a dress gets iconDress; the strengthen tab shows a gray placeholder
		// when the dress is missing, has id 0 or below, or has no icon.
		if (targetFashion.dress !=null)
		{
            targetFashion.dress.iconDress = Resource.GetIcon(targetFashion.dress.icon,1,1,false,false);
		}

		if (targetFashion.fashions != null)
		{
			foreach(Fashions f in targetFashion.fashions)
			{
		    	// Each fashion gets a colour icon, a gray version made from a second GetIcon call,
		    	// and its material icon; rows not yet exchanged draw the gray one.
		    	f.icon_shizhuang = Resource.GetIcon(f.icon,1,1,false,false);
			    f.icon_graytex = Utils.Color2Gray(Resource.GetIcon(f.icon,1,1,false,false));
			    f.icon_cailiao = Resource.GetIcon(f.cailiao_icon,1,1,false,false);
			}
		}
		
		RefreshFashionList();
		
		RefreshFashionsAttr();
		
		SetCurrentIndex();

		Control.fashionManager.IsHaveNeedFashion(targetFashion);

	}


	
	/// <summary>
	/// Turns each attribute of the slot into a name, current value and next-level value string.
	/// With no slot or no property map it returns before creating new lists, so the previous rows
	/// stay.
	/// </summary>
	public void RefreshFashionsAttr()
	{
		Debuger.Log("--->进入刷新属性");
		if (targetFashion == null)
		{
			return;
		}
		
		if (targetFashion.fashoinProperty == null)
		{
			return;
		}
		
		listCurAttrName = new List<string>();
		listCurAttrValue = new List<string>();
		listNextAttrValue = new List<string>();
		// Rows follow the dictionary's enumeration order, and each key adds one entry to all three
		// lists, so they always have the same count.
		foreach(KeyValuePair<int, FashionManager.FashoinProperty> kvp in targetFashion.fashoinProperty)
		{
			string name = string.Empty;
			// An attribute id without a display name still gets a row, with an empty name; a named
			// one gets a full-width colon appended.
			if (EnumManager.strEnumAttrName.ContainsKey(kvp.Key))
			{
				name = EnumManager.strEnumAttrName[kvp.Key] + "：";
			}
			string curValue = EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key,kvp.Value.curentValue);
			// The next-level value is built even at maximum strengthen level; the strengthen tab
			// shows a full-level label instead in that case.
			string nextValue = EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key,kvp.Value.nextLevelValue);
			
			listCurAttrName.Add(name);
			listCurAttrValue.Add(curValue);
			listNextAttrValue.Add(nextValue);
		}
	}
	
	/// <summary>
	/// Rebuilds both lists from targetFashion.fashions, so targetFashion has to be set. Clearing
	/// first keeps repeated calls from duplicating rows.
	/// </summary>
	public void RefreshFashionList()
	{
		//开始先清空数据，防止出现数据重复的问题
		if (leftfashions!=null)
		{
			leftfashions.Clear();
		}
		
		if (rightfashions!=null)
		{
			rightfashions.Clear();
		}
		
		if (targetFashion.fashions != null)
		{
			foreach(Fashions f in targetFashion.fashions)
			{
				// Fashions whose type is neither 0 nor 1 go into neither list. Sorting after each
				// insertion still leaves each list ordered by level, e.g. adding levels 3, 1, 2
				// ends as 1, 2, 3; List.Sort is not stable, so rows of equal level can end up in
				// any order.
				if (f.type==0)
				{
					leftfashions.Add(f);
					this.leftfashions.Sort(SortFashionList);
				}
				else if (f.type==1)
				{
					rightfashions.Add(f);
					this.rightfashions.Sort(SortFashionList);
	            }
			}
		}
	}
	
	/// <summary>
	/// Sets the scrollable height to row count times the itemSpace height for the current tab's
	/// list, e.g. 6 rows at a spacing of 80 give 480. On tab 2, or while guiRes is null, the
	/// previous height stays.
	/// </summary>
	public void CalcSlide()
	{
		Debuger.Log("计算时装列表的高度");
		
		if (guiRes != null)
		{
			if (iCurSelectGrid == 0)
			{
				fasionsListTotalHeight = rightfashions.Count * guiRes.rects[(int)FashionStrengthen.itemSpace].height;
			}
			else if (iCurSelectGrid == 1)
			{
				fasionsListTotalHeight = leftfashions.Count * guiRes.rects[(int)FashionStrengthen.itemSpace].height;
			}
		}
	}   
	
	/// <summary>
	/// selectIndex is set from the list shown by the current tab (owned list on the owned tab,
	/// otherwise the exchange list) when it holds the equipped id. If that list does not hold
	/// the id, selectIndex goes back to 0 and CalcSlide is not called.
	/// </summary>
	private void SetCurrentIndex()
	{
		// Without a slot selectIndex is left unchanged.
		if (targetFashion==null)
		{
			return ;
		}
		
		// No equipped dress (null, or id 0 or below) selects the first row and still resizes the
		// list.
		if (targetFashion.dress == null|| targetFashion.dress.id<=0)//无当前装备
		{
			selectIndex =0;
			CalcSlide();
			return;
		}
		
		// Tab 1 searches leftfashions and any other tab searches rightfashions; the first row
		// whose id equals the dress id is selected.
		if (leftfashions !=null &&leftfashions.Count>0 && iCurSelectGrid == 1)
		{
			for (int i = 0; i <leftfashions.Count ; i++)
			{
				if (leftfashions[i].id == targetFashion.dress.id)
				{
					selectIndex = i;
					CalcSlide();
					return;
				}
			}
		}
		
		if (rightfashions !=null && rightfashions.Count>0 && iCurSelectGrid != 1)
		{
			for (int i = 0; i <rightfashions.Count ; i++)
			{
				if (rightfashions[i].id == targetFashion.dress.id)
				{
					selectIndex = i;
					CalcSlide();
					return;
				}
			}
		}
		
		// An index kept from another list or slot may be past the end of the shown list.
		selectIndex = 0;
	}

	/// <summary>
	/// Comparison for List.Sort: null entries sort first, two nulls are equal, otherwise levels
	/// ascend, e.g. level 2 against level 5 gives a negative result so level 2 comes first.
	/// </summary>
	private static int SortFashionList(Fashions a,Fashions b)
	{
		if ( a==null)
		{
			if ( b==null)
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}
		if (b==null)
			return 1;

		int value = a.level.CompareTo(b.level);

		return value;
	}
	
	/// <summary>
	/// Shows the window, builds the list slider and sizes the list. Init has to have run because
	/// the slider rectangle comes from guiRes, and FashionWindow reads the slider directly, so Open
	/// has to come before the first Draw.
	/// </summary>
	public void Open()
	{
		gData.isShow = true;
		InitSlider2(iCurSelectGrid);
		CalcSlide();
	}
	
	private void InitSlider2(int iIndex)
	{
		// The slider rectangle is the layout's list area shifted by the full-screen GUI's x and y,
		// e.g. list x 40 with that GUI at x 100 gives 140, and its bar width comes from
		// sliderBarRect. If that GUI or its data is missing, fasionsListSlider keeps its previous
		// value.
		fullGUI = (FullScreenGUI) Control.guiManager.FindGUI((int)GuiEnum.FullScreenGUI);
		GuiData fullData = new GuiData();
		if (fullGUI != null)
		{
			if (fullGUI.GetGUIData() != null)
			{
				fullData = fullGUI.GetGUIData();
				if (fullData != null)
				{
					fasionsListSlider = new SliderControl(
						new Rect(guiRes.rects[(int)FashionStrengthen.fashionsListRect].x+fullData.x,
						         guiRes.rects[(int)FashionStrengthen.fashionsListRect].y+fullData.y,
						         guiRes.rects[(int)FashionStrengthen.fashionsListRect].width,
						         guiRes.rects[(int)FashionStrengthen.fashionsListRect].height),
						Control.inputManager, fullData, guiRes.rects[(int)FashionStrengthen.sliderBarRect].width, 0);
				}
			}
		}
		return;
	}

	
	
	/// <summary>
	/// Releases the window: with gData null, Draw and Action do nothing afterwards, and Init has to
	/// run again before the window can be shown.
	/// </summary>
	public  void Close()
	{
		gData.isShow = false;
		
		gData = null;
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}

		if (fasionsListSlider != null)
		{
			fasionsListSlider.Free();
			fasionsListSlider = null;
		}

		leftfashions = null;
		rightfashions = null;
		// The preview map is emptied; Init fills it again from the player's elements.
		viewElememt.Clear();

		Debuger.LogError("关闭时装界面");

	}
	
	/// <summary>
	/// Per-frame scrolling, done only when the window has focus and a list tab is shown; the slider
	/// turns input into the offset fasionsListY using the total list height from CalcSlide.
	/// </summary>
	public void Action()
	{
		if (fasionsListSlider != null)
		{
			if (gData != null)
			{
				if (gData.isFocus)
				{
					if (iCurSelectGrid == 0 || iCurSelectGrid == 1)
					{
						fasionsListY = fasionsListSlider.SliderUpDown(fasionsListTotalHeight, 0, false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Draws the backgrounds, the current tab through FashionWindow, then the tab grid.
	/// </summary>
	public  void Draw()
	{
		if (gData != null && gData.isShow)
		{
			GUI.DrawTexture( guiRes.rects[(int)FashionStrengthen.item1BgRect], guiRes.images[4] );
			GUI.DrawTexture( guiRes.rects[(int)FashionStrengthen.item2BgRect], guiRes.images[(int)FashionStrengthen.item2Bg] );
			
			FashionWindow();
			
			bool oldEnable = GUI.enabled;
			// The grid is disabled unless the window has focus and input is allowed; GUI.enabled
			// is put back right after, so controls drawn later keep their own state.
			GUI.enabled = oldEnable && gData.isFocus && Control.inputManager.GetState();
			iWantoSelectGrid = MyGUI.SelectionGrid( guiRes.rects[(int)FashionStrengthen.tagCoiceAreaRect],
			                                       iWantoSelectGrid,
			                                       strGridName, 1, CommonStyle.buttonStyle3);
			GUI.enabled = oldEnable;
			
			// A new grid choice is applied through GUIEvent, which ignores it without focus; the
			// choice then stays pending and is tried again each frame. Hint dots are only drawn on
			// frames with no pending switch.
			if (iCurSelectGrid != iWantoSelectGrid)
			{
				GUIEvent((int)FashionStrengthen.tagSwitch);
			}
			else
			{
				if (targetFashion!=null)
				{
					// Each hint dot reads a flag already stored on the slot data rather than
					// checking the fashions here.
					if (targetFashion.isCanHeCheng)
					{
						GUI.DrawTexture( guiRes.rects[(int)FashionStrengthen.rightRedPointTipRect], guiRes.images[(int)FashionStrengthen.redPointTip] );
					}
					
					if (targetFashion.isCanQiangHua)
					{
						GUI.DrawTexture( guiRes.rects[(int)FashionStrengthen.bottomRedPointTipRect], guiRes.images[(int)FashionStrengthen.redPointTip] );
					}
				}
			} 
		}
	}

	/// <summary>
	/// Draws the body of the current tab and its buttons, and nothing at all when no slot is
	/// loaded. Tabs 0 and 1 draw a scrolling row list in two nested groups and tab 2 the strengthen
	/// view; then come the title and slider decorations, and last the bottom buttons, which act on
	/// the row at selectIndex.
	/// </summary>
	private void FashionWindow()	//界面上的时装列表
	{
		if (targetFashion==null)
		{
			return;
		}
		
		if(iCurSelectGrid == 0)
		{
			titleStr = ("兑\n换\n·\n");
			if( rightfashions != null && rightfashions.Count > 0 )
			{
				// The outer group clips to the list area; the inner one is moved by the scroll
				// offset and is as tall as the whole list, so rows outside the area are clipped
				// away.
				GUI.BeginGroup(guiRes.rects[(int)FashionStrengthen.fashionsListRect]);
				GUI.BeginGroup(new Rect(0,fasionsListY, guiRes.rects[(int)FashionStrengthen.fashionsListRect].width, fasionsListTotalHeight));
				for(int i = 0;i < rightfashions.Count;i++)
				{
					// Layout rects are in window coordinates while group contents are relative, so
					// sX and sY subtract the list area's origin and add i row spacings. E.g. list
					// y 100, spacing 90, frame y 110: row 2 gets sY 80, and its frame lands at 190
					// inside the inner group.
					float sX = -guiRes.rects[(int)FashionStrengthen.fashionsListRect].x;
					float sY = -guiRes.rects[(int)FashionStrengthen.fashionsListRect].y+ i * guiRes.rects[(int)FashionStrengthen.itemSpace].height;
					
					GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemFrame].x + sX,
					                          guiRes.rects[(int)FashionStrengthen.itemFrame].y + sY,
					                          guiRes.rects[(int)FashionStrengthen.itemFrame].width,
					                          guiRes.rects[(int)FashionStrengthen.itemFrame].height), guiRes.images[(int)FashionStrengthen.itemFrame] );
					
					
					GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemIcon].x + sX,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].y + sY,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].width,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].height), guiRes.images[(int)FashionStrengthen.itemIcon] );
					
					GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemIconFrame].x + sX,
					                          guiRes.rects[(int)FashionStrengthen.itemIconFrame].y + sY,
					                          guiRes.rects[(int)FashionStrengthen.itemIconFrame].width,
					                          guiRes.rects[(int)FashionStrengthen.itemIconFrame].height), guiRes.images[(int)FashionStrengthen.itemIconFrame] );
					
					// The name is drawn twice: first one pixel right and down in a fixed style,
					// then in place in the style chosen by the quality pinzhi, which also indexes
					// the icon's background square.
					GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemNameRect].x + sX + 1, 
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].y + sY + 1, 
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].width,
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].height), 
					          rightfashions[i].name, CommonText.str22middleStyles[8]);
					
					GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemNameRect].x + sX, 
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].y + sY, 
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].width,
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].height), 
					          rightfashions[i].name, CommonText.str22middleStyles[rightfashions[i].pinzhi]);
					//该时装已合成
					if(rightfashions[i].hecheng_falg == (int)EnumManager.FashionHeChengFlag.isHeCheng ||
					   rightfashions[i].hecheng_falg == (int)EnumManager.FashionHeChengFlag.isEquiped)
					{
						// Exchanged or equipped rows show the colour icon on its quality square
						// and the level, plus the equipped label when the row's id equals the slot
						// dress's id.
						GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemIcon].x + sX,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].y + sY,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].width,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].height), CommonTexture2.PropsColorBGSquare[rightfashions[i].pinzhi] );
						
						GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemIcon].x + sX,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].y + sY,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].width,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].height), rightfashions[i].icon_shizhuang );

						if (rightfashions[i].id == targetFashion.dress.id)
						{
							GUI.Label( new Rect(guiRes.rects[(int)FashionStrengthen.itemHeChengTag].x + sX,
							                    guiRes.rects[(int)FashionStrengthen.itemHeChengTag].y + sY,
							                    guiRes.rects[(int)FashionStrengthen.itemHeChengTag].width,
							                    guiRes.rects[(int)FashionStrengthen.itemHeChengTag].height), "当前装备", CommonText.str20middleStyles[1]);
						}
						
						MyGUI.Label(new Rect( guiRes.rects[(int)FashionStrengthen.itemLevelTag].x + sX,
						                      guiRes.rects[(int)FashionStrengthen.itemLevelTag].y + sY,
						                      guiRes.rects[(int)FashionStrengthen.itemLevelTag].width,
						                      guiRes.rects[(int)FashionStrengthen.itemLevelTag].height),
						            String.Format("{0}级",rightfashions[i].level), CommonText.str20middleStyles[5],1);

					}
					//该时装未合成
					else if(rightfashions[i].hecheng_falg == (int)EnumManager.FashionHeChengFlag.noHeCheng)
					{
						// Rows not yet exchanged show the gray icon. If the player is below the
						// row's juese_dengji only the level requirement is shown, otherwise the
						// condition label, the shard icon and the owned/needed count.
						GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemIcon].x + sX,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].y + sY,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].width,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].height), CommonTexture2.PropsColorBGSquare[rightfashions[i].pinzhi]);
						
						GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemIcon].x + sX,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].y + sY,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].width,
						                          guiRes.rects[(int)FashionStrengthen.itemIcon].height), rightfashions[i].icon_graytex );

						//获得该时装角色等级小于所需等级
						if (rightfashions[i].juese_dengji > PlayerManager.player.iLevel)
						{
							GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemHeChengTag].x + sX,
					                   guiRes.rects[(int)FashionStrengthen.itemHeChengTag].y + sY,
					                   guiRes.rects[(int)FashionStrengthen.itemHeChengTag].width,
					                   guiRes.rects[(int)FashionStrengthen.itemHeChengTag].height), 
					          String.Format("需求角色达到<color={0}>{1}</color>级",CommonText.strTextColors[7], rightfashions[i].juese_dengji), CommonText.str20middleStyles[10]);
						}
						else
						{
							GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemConditionTag].x + sX,
							                   guiRes.rects[(int)FashionStrengthen.itemConditionTag].y + sY,
							                   guiRes.rects[(int)FashionStrengthen.itemConditionTag].width,
							                   guiRes.rects[(int)FashionStrengthen.itemConditionTag].height), 
							          "兑换条件: ", CommonText.str18middleStyles[16]);
						
						
							GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemShardIcon].x + sX,
							                          guiRes.rects[(int)FashionStrengthen.itemShardIcon].y + sY,
							                          guiRes.rects[(int)FashionStrengthen.itemShardIcon].width,
							                          guiRes.rects[(int)FashionStrengthen.itemShardIcon].height), CommonTexture2.PropsColorBGSquare[rightfashions[i].cailiao_pinzhi]);
							
							GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemShardIcon].x + sX,
							                          guiRes.rects[(int)FashionStrengthen.itemShardIcon].y + sY,
							                          guiRes.rects[(int)FashionStrengthen.itemShardIcon].width,
							                          guiRes.rects[(int)FashionStrengthen.itemShardIcon].height), rightfashions[i].icon_cailiao );
							
							// The shard icon is its own button, drawn before the row button; a
							// press opens the material's item view only when the slider reports
							// IsClick.
							if( GUI.Button( new Rect(guiRes.rects[(int)FashionStrengthen.itemShardIcon].x + sX,
							                         guiRes.rects[(int)FashionStrengthen.itemShardIcon].y + sY,
							                         guiRes.rects[(int)FashionStrengthen.itemShardIcon].width,
							                         guiRes.rects[(int)FashionStrengthen.itemShardIcon].height), string.Empty, CommonStyle.rectEmptyButtonStyle ) )
							{
								if (fasionsListSlider.IsClick)
								{
									iCurSelectSuiPianID = rightfashions[i].cailiao_id;
									GUIEvent((int)FashionStrengthen.selectIconEvtType);
								}
							}	
							
							// The count reads owned/needed, e.g. 3/10, in style 7 while owned is
							// below needed and in style 16 once it covers the need.
							if (rightfashions[i].cailiao_zongshuliang < rightfashions[i].cailiao_shuliang)
							{
								GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemShardCountTag].x + sX,
					                   guiRes.rects[(int)FashionStrengthen.itemShardCountTag].y + sY,
					                   guiRes.rects[(int)FashionStrengthen.itemShardCountTag].width,
					                   guiRes.rects[(int)FashionStrengthen.itemShardCountTag].height), 
					          String.Format("{0}/{1}",rightfashions[i].cailiao_zongshuliang, rightfashions[i].cailiao_shuliang), CommonText.str16middleStyles[7]);
							}
							else
							{
								GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemShardCountTag].x + sX,
					                   guiRes.rects[(int)FashionStrengthen.itemShardCountTag].y + sY,
					                   guiRes.rects[(int)FashionStrengthen.itemShardCountTag].width,
					                   guiRes.rects[(int)FashionStrengthen.itemShardCountTag].height), 
					          String.Format("{0}/{1}",rightfashions[i].cailiao_zongshuliang, rightfashions[i].cailiao_shuliang), CommonText.str16middleStyles[16]);
							}
						}
						
						// The ready badge needs all three: the isHaveNeedSZ flag, enough shards
						// and enough player level. It sits at the icon's top-right corner: x is
						// icon x plus icon width minus badge width, e.g. 80 + 64 − 24 = 120.
						if (rightfashions[i].isHaveNeedSZ &&
						    rightfashions[i].cailiao_zongshuliang >= rightfashions[i].cailiao_shuliang &&
						    PlayerManager.player.iLevel >= rightfashions[i].juese_dengji)
						{
							//可兑换
							GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemIcon].x + sX + guiRes.rects[(int)FashionStrengthen.itemIcon].width - guiRes.rects[(int)FashionStrengthen.itemHeCheng].width,
							                          guiRes.rects[(int)FashionStrengthen.itemIcon].y + sY,
							                          guiRes.rects[(int)FashionStrengthen.itemHeCheng].width,
							                          guiRes.rects[(int)FashionStrengthen.itemHeCheng].height), 
							          guiRes.images[(int)FashionStrengthen.itemHeCheng] );
						}
						
						MyGUI.Label(new Rect( guiRes.rects[(int)FashionStrengthen.itemLevelTag].x + sX,
						                      guiRes.rects[(int)FashionStrengthen.itemLevelTag].y + sY,
						                      guiRes.rects[(int)FashionStrengthen.itemLevelTag].width,
						                      guiRes.rects[(int)FashionStrengthen.itemLevelTag].height),
						            String.Format("{0}级", rightfashions[i].level), CommonText.str20middleStyles[5],1);
					}
					
					// Each row is covered by a transparent button; a press selects the row only
					// when the slider reports IsClick, and the selected row gets a bordered
					// highlight drawn on top.
					if( GUI.Button( new Rect(guiRes.rects[(int)FashionStrengthen.itemFrame].x + sX,
					                         guiRes.rects[(int)FashionStrengthen.itemFrame].y + sY,
					                         guiRes.rects[(int)FashionStrengthen.itemFrame].width,
					                         guiRes.rects[(int)FashionStrengthen.itemFrame].height), string.Empty, CommonStyle.rectEmptyButtonStyle ) )
					{
						if (fasionsListSlider.IsClick)
						{
							selectIndex = i;
						}
					}
					
					if (selectIndex !=-1)
					{
						if (selectIndex == i)
						{
							Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[(int)FashionStrengthen.itemFrame].x + sX,
							                                        guiRes.rects[(int)FashionStrengthen.itemFrame].y + sY,
							                                        guiRes.rects[(int)FashionStrengthen.itemFrame].width,
							                                        guiRes.rects[(int)FashionStrengthen.itemFrame].height), guiRes.images[(int)FashionStrengthen.itemFrameSelect], 10);
						}
					}
				}
				GUI.EndGroup();
				GUI.EndGroup();
				
				// The bottom shade is drawn after both groups end, so it uses window coordinates
				// and does not scroll.
				GUI.DrawTexture(guiRes.rects[(int)FashionStrengthen.listBottomShade], guiRes.images[(int)FashionStrengthen.listBottomShade]);
			}
			
		}
		else if(iCurSelectGrid == 1)
		{
			titleStr = ("江\n湖\n装\n·\n");
			// Same row layout as the exchange tab, but every row shows its colour icon and level,
			// with a validity label in place of exchange conditions.
			if( leftfashions != null && leftfashions.Count > 0 )
			{
				GUI.BeginGroup(guiRes.rects[(int)FashionStrengthen.fashionsListRect]);
				GUI.BeginGroup(new Rect(0,fasionsListY, guiRes.rects[(int)FashionStrengthen.fashionsListRect].width, fasionsListTotalHeight));
				for(int i = 0 ; i < leftfashions.Count ; i++)
				{
					float sX = -guiRes.rects[(int)FashionStrengthen.fashionsListRect].x;
					float sY = -guiRes.rects[(int)FashionStrengthen.fashionsListRect].y+ i * guiRes.rects[(int)FashionStrengthen.itemSpace].height;
					
					GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemFrame].x + sX,
					                          guiRes.rects[(int)FashionStrengthen.itemFrame].y + sY,
					                          guiRes.rects[(int)FashionStrengthen.itemFrame].width,
					                          guiRes.rects[(int)FashionStrengthen.itemFrame].height), guiRes.images[(int)FashionStrengthen.itemFrame] );
					
					
					GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemIcon].x + sX,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].y + sY,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].width,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].height), guiRes.images[(int)FashionStrengthen.itemIcon] );
					
					GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemIconFrame].x + sX,
					                          guiRes.rects[(int)FashionStrengthen.itemIconFrame].y + sY,
					                          guiRes.rects[(int)FashionStrengthen.itemIconFrame].width,
					                          guiRes.rects[(int)FashionStrengthen.itemIconFrame].height), guiRes.images[(int)FashionStrengthen.itemIconFrame] );
					
					GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemNameRect].x + sX + 1, 
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].y + sY + 1, 
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].width,
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].height), 
					          leftfashions[i].name, CommonText.str22middleStyles[8]);
					
					GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemNameRect].x + sX, 
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].y + sY, 
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].width,
					                   guiRes.rects[(int)FashionStrengthen.itemNameRect].height), 
					          leftfashions[i].name, CommonText.str22middleStyles[leftfashions[i].pinzhi]);
					
					GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemIcon].x + sX,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].y + sY,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].width,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].height), CommonTexture2.PropsColorBGSquare[leftfashions[i].pinzhi] );
					
					GUI.DrawTexture( new Rect(guiRes.rects[(int)FashionStrengthen.itemIcon].x + sX,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].y + sY,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].width,
					                          guiRes.rects[(int)FashionStrengthen.itemIcon].height), leftfashions[i].icon_shizhuang );
					
					MyGUI.Label(new Rect( guiRes.rects[(int)FashionStrengthen.itemLevelTag].x + sX,
					                      guiRes.rects[(int)FashionStrengthen.itemLevelTag].y + sY,
					                      guiRes.rects[(int)FashionStrengthen.itemLevelTag].width,
					                      guiRes.rects[(int)FashionStrengthen.itemLevelTag].height),
					            String.Format("{0}级",leftfashions[i].level), CommonText.str20middleStyles[5],1);

					//过期
					if(leftfashions[i].hecheng_falg == -1)
					{
						// Validity label, checked in order: flag −1 means expired, shengyu_time −1
						// means permanent, a limit timer with time left shows the remaining time
						// through Utils.GetTime2, and anything else, including a missing timer,
						// reads as expired.
						GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemHeChengTag].x + sX,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].y + sY,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].width,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].height),
				                  "已过期", CommonText.str20middleStyles[7]);
					}//永久
					else if (leftfashions[i].shengyu_time == -1)
					{
						GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemHeChengTag].x + sX,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].y + sY,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].width,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].height),
				                  "有效期: 永久", CommonText.str20middleStyles[4]);
					} //限时
					else if(leftfashions[i].limitTimeEvent != null && leftfashions[i].limitTimeEvent.GetSurplusTime() > 0)
					{
						GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemHeChengTag].x + sX,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].y + sY,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].width,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].height),
				                  "有效期:"+Utils.GetTime2(leftfashions[i].limitTimeEvent.GetSurplusTime()), CommonText.str20middleStyles[4]);
					}
					else
					{
						GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.itemHeChengTag].x + sX,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].y + sY,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].width,
				                           guiRes.rects[(int)FashionStrengthen.itemHeChengTag].height),
				                  "已过期", CommonText.str20middleStyles[7]);
					}
					
					if( GUI.Button( new Rect(guiRes.rects[(int)FashionStrengthen.itemFrame].x + sX,
					                         guiRes.rects[(int)FashionStrengthen.itemFrame].y + sY,
					                         guiRes.rects[(int)FashionStrengthen.itemFrame].width,
					                         guiRes.rects[(int)FashionStrengthen.itemFrame].height), string.Empty, CommonStyle.rectEmptyButtonStyle ) )
					{
						if (fasionsListSlider.IsClick)
						{
							selectIndex = i;
						}
					}

					if (selectIndex !=-1)
					{
						if (i == selectIndex)
						{
							Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[(int)FashionStrengthen.itemFrame].x + sX,
							                                           guiRes.rects[(int)FashionStrengthen.itemFrame].y + sY,
							                                           guiRes.rects[(int)FashionStrengthen.itemFrame].width,
							                                           guiRes.rects[(int)FashionStrengthen.itemFrame].height), guiRes.images[(int)FashionStrengthen.itemFrameSelect], 10);
						}
					}
				}
				GUI.EndGroup();
				GUI.EndGroup();
				
				GUI.DrawTexture(guiRes.rects[(int)FashionStrengthen.listBottomShade], guiRes.images[(int)FashionStrengthen.listBottomShade]);
			}
			else
			{
				// The empty-list message is only shown while input is allowed.
				if (Control.inputManager.GetState())
				{
					GUI.Label(guiRes.rects[(int)FashionStrengthen.fashionsListRect],
					          "你还没有这类时装\n\n(ㄒoㄒ)",
					          CommonText.str26middleStyles[10]);
				}
			}
		}
		else if(iCurSelectGrid == 2)
		{
			// Shows the attribute level, one row per attribute, the dress image and the strengthen
			// controls.
			titleStr = ("强\n化\n·\n");
			GUI.DrawTexture( guiRes.rects[(int)FashionStrengthen.middle1BgRect], guiRes.images[(int)FashionStrengthen.middle1Bg] );
			GUI.DrawTexture( guiRes.rects[(int)FashionStrengthen.middle2BgRect], guiRes.images[(int)FashionStrengthen.middle2Bg] );
			GUI.DrawTexture( guiRes.rects[(int)FashionStrengthen.middleAreaRect], guiRes.images[(int)FashionStrengthen.middleArea] );
			
			MyGUI.Label(guiRes.rects[(int)FashionStrengthen.activeLevelTagRect], 
			            String.Format("当前属性等级.{0}",targetFashion.activeLevel), CommonText.str18middleStyles[10], 1);
			
			if( listCurAttrName!=null && listCurAttrName.Count>0 )
			{
				for (int i = 0; i < listCurAttrName.Count; i++)
				{
					// Rows are spaced by the attrSpace height, and the three parallel lists share
					// index i, so a name and its two values stay on one line.
					float sY = i*guiRes.rects[(int)FashionStrengthen.attrSpace].height;
					
					GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.attrName].x,
					                   guiRes.rects[(int)FashionStrengthen.attrName].y+sY,
					                   guiRes.rects[(int)FashionStrengthen.attrName].width,
					                   guiRes.rects[(int)FashionStrengthen.attrName].height),
					          listCurAttrName[i],CommonText.str20leftStyles[14]);
					
					GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.growthLeftTag].x,
					                   guiRes.rects[(int)FashionStrengthen.growthLeftTag].y+sY,
					                   guiRes.rects[(int)FashionStrengthen.growthLeftTag].width,
					                   guiRes.rects[(int)FashionStrengthen.growthLeftTag].height),
					          listCurAttrValue[i],CommonText.str20leftStyles[9]);
					
					
					// The next-level column only appears for dresses that can be strengthened:
					// below maximum it shows the next value, at maximum a full-level label.
					if (targetFashion.dress.maxqianghua_dengji>0)
					{
						GUI.DrawTexture(new Rect(guiRes.rects[(int)FashionStrengthen.growthRightTag].x,
						                         guiRes.rects[(int)FashionStrengthen.growthRightTag].y+sY,
						                         guiRes.rects[(int)FashionStrengthen.growthRightTag].width,
						                         guiRes.rects[(int)FashionStrengthen.growthRightTag].height),guiRes.images[(int)FashionStrengthen.growthRightTag]);
						
						if (targetFashion.dress.qianghua_dengji < targetFashion.dress.maxqianghua_dengji)
						{
							GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.growthRightValue].x,
					                   guiRes.rects[(int)FashionStrengthen.growthRightValue].y+sY,
					                   guiRes.rects[(int)FashionStrengthen.growthRightValue].width,
					                   guiRes.rects[(int)FashionStrengthen.growthRightValue].height),
					          listNextAttrValue[i],CommonText.str20leftStyles[4]);
						}
						else
						{
							GUI.Label(new Rect(guiRes.rects[(int)FashionStrengthen.growthRightValue].x,
					                   guiRes.rects[(int)FashionStrengthen.growthRightValue].y+sY,
					                   guiRes.rects[(int)FashionStrengthen.growthRightValue].width,
					                   guiRes.rects[(int)FashionStrengthen.growthRightValue].height),
					          "已满级",CommonText.str20leftStyles[7]);
						}
					}
				}
			}
			else
			{
				GUI.Label(guiRes.rects[(int)FashionStrengthen.middleAreaRect],"该部位当前无属性！",CommonText.str22middleStyles[10]);
			}
			
			// The centre image is the dress icon when a dress with a positive id has one loaded;
			// otherwise it is the gray placeholder for the slot position.
			if (targetFashion.dress != null)
			{
			    if (targetFashion.dress.id>0 && targetFashion.dress.iconDress !=null )
			    {  
                    currentFashionTexture = targetFashion.dress.iconDress;
			    }
			    else
			    {
			        switch( (FashionManager.FashionPositionEnum)targetFashion.iPosition)
        			{
        		case FashionManager.FashionPositionEnum.hat:
        		    currentFashionTexture = fashionGrayTexture[0];
        			break;
        		case FashionManager.FashionPositionEnum.cloth:
        		    currentFashionTexture = fashionGrayTexture[1];
        			break;
        		case FashionManager.FashionPositionEnum.luckyCloud:
        		    currentFashionTexture = fashionGrayTexture[2];
        			break;
        		case FashionManager.FashionPositionEnum.weapon:
        		    currentFashionTexture = fashionGrayTexture[3];
        			break;
        		case FashionManager.FashionPositionEnum.wing:
        		    currentFashionTexture = fashionGrayTexture[4];
        			break;
        			}
			    }
                
                if (currentFashionTexture != null)
				{
                    GUI.DrawTexture(guiRes.rects[(int)FashionStrengthen.middleTag], currentFashionTexture);
				}
				
				// A maxqianghua_dengji of 0 or below marks a dress that cannot be strengthened;
				// the gray button drawn for it raises no event.
				if (targetFashion.dress.maxqianghua_dengji<=0)
				{
					MyGUI.Label(guiRes.rects[(int)FashionStrengthen.qianghuaLeveltTag],"该部位不可强化",CommonText.str20middleStyles[10],1);
					MyGUI.Button(guiRes.rects[(int)FashionStrengthen.qianghuaButton],"无法强化",CommonStyle.buttonGrayStyle);
				}
				else
				{
					MyGUI.Label(guiRes.rects[(int)FashionStrengthen.qianghuaLeveltTag],
			            String.Format("当前强化等级.{0}",targetFashion.dress.qianghua_dengji), CommonText.str20middleStyles[0], 1);
					
					if (targetFashion.dress.qianghua_dengji < targetFashion.dress.maxqianghua_dengji)
					{
						GUI.DrawTexture(guiRes.rects[(int)FashionStrengthen.consumeTipsTag],guiRes.images[(int)FashionStrengthen.consumeTipsTag]);
						// The cost is drawn in style 10 when the player's currency of type
						// xiaohao_type covers xiaohao_shuliang and in style 7 when it does not,
						// e.g. holding 500 against a cost of 800 gives style 7.
						if (PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)targetFashion.dress.xiaohao_type) >= targetFashion.dress.xiaohao_shuliang)
						{
							GUI.Label(guiRes.rects[(int)FashionStrengthen.consumeValue],targetFashion.dress.xiaohao_shuliang.ToString(), CommonText.str24rightStyles[10]);
						}
						else
						{
							GUI.Label(guiRes.rects[(int)FashionStrengthen.consumeValue],targetFashion.dress.xiaohao_shuliang.ToString(), CommonText.str24rightStyles[7]);
						}

                        // xiaohao_type also indexes the economic icon array, so it has to be a
                        // valid index there.
                        GUI.DrawTexture(guiRes.rects[(int)FashionStrengthen.consumeIcon], CommonTexture2.EconomicIcon[targetFashion.dress.xiaohao_type]);

						// With activeLevel 0 or below the strengthen button is gray and only
						// raises a tip; the real request is sent only from the active button.
						if (targetFashion.activeLevel <= 0)
						{
							if (MyGUI.Button(guiRes.rects[(int)FashionStrengthen.qianghuaButton],"强化",CommonStyle.buttonGrayStyle))
							{
								GUIEvent((int)FashionStrengthen.rightPasswordErrorEventType);
							}
						}
						else
						{
							if (MyGUI.Button(guiRes.rects[(int)FashionStrengthen.qianghuaButton],"强化",CommonStyle.buttonStyle))
							{
								GUIEvent((int)FashionStrengthen.qianghuaEventType);
							}
						}
					}
					else
					{
						// At maximum strengthen level the button is gray and raises the max-level
						// tip.
						if (MyGUI.Button(guiRes.rects[(int)FashionStrengthen.qianghuaButton],"强化",CommonStyle.buttonGrayStyle))
						{
							GUIEvent((int)FashionStrengthen.maxLevelEventType);
						}
					}
				}
			}
		}
		
		GUI.DrawTexture( guiRes.rects[(int)FashionStrengthen.titleBgRect], guiRes.images[(int)FashionStrengthen.titleBg] );

        {
            // The slot name is split on whitespace and joined with line breaks after the tab
            // prefix so the title reads top to bottom; e.g. a name of two words on tab 2 gives the
            // prefix, the first word, a break and the second word.
            string[] strs = EnumManager.strEnumFashionDress[targetFashion.iPosition].Split();
            for (int i = 0; i < strs.Length; i++)
            {
                if (i == strs.Length - 1)
                    titleStr += strs[i];
                else
                    titleStr +=  strs[i] + "\n";
            }
            MyGUI.Label(guiRes.rects[(int)FashionStrengthen.titleTag], titleStr, CommonText.str26middleStyles[10],1);
        }
		
		// The slider bar is drawn whenever the slider asks for it, while the top and bottom list
		// shades are limited to the two list tabs.
		if (fasionsListSlider.IsNeedDrawBar)
		{
			MyGUI.Label(fasionsListSlider.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
		}
		
		if(iCurSelectGrid == 0 || iCurSelectGrid == 1)
		{
			if(fasionsListSlider.isNeedDrawTopShade)
			{
				GUI.DrawTexture( guiRes.rects[(int)FashionStrengthen.switchListTopRect], guiRes.images[(int)FashionStrengthen.switchListTopShade] );
			}
			
			if(fasionsListSlider.isNeedDrawEndShade)
			{
				GUI.DrawTexture( guiRes.rects[(int)FashionStrengthen.switchListBottomRect], guiRes.images[(int)FashionStrengthen.switchListBottomShade] );
			}
		}
		
		// Bottom buttons for tab 0 act on rightfashions[selectIndex]; iCurSelectFashionID is
		// refreshed here every frame so the events send the shown row's id.
		if(iCurSelectGrid == 0)
		{
			if( rightfashions == null || rightfashions.Count <= 0 )
			{
				return;
			}
			
			
			iCurSelectFashionID = rightfashions[selectIndex].id;
			if(rightfashions[selectIndex].hecheng_falg == (int)EnumManager.FashionHeChengFlag.isHeCheng ||
			   rightfashions[selectIndex].hecheng_falg == (int)EnumManager.FashionHeChengFlag.isEquiped)
			{
				// The row that is the slot's current dress offers unequip, any other exchanged row
				// offers equip.
				if (iCurSelectFashionID == targetFashion.dress.id)
				{
					if(MyGUI.Button( guiRes.rects[(int)FashionStrengthen.bottomButtonFore],"卸下", CommonStyle.buttonStyle))
					{
						GUIEvent((int)FashionStrengthen.bottomButtonEvtType1);
					}
				}
				else
				{
					if(MyGUI.Button( guiRes.rects[(int)FashionStrengthen.bottomButtonFore],"装备", CommonStyle.buttonStyle35))
					{
						GUIEvent((int)FashionStrengthen.bottomButtonEvtType2);
					}	
				}
			}
			else if(rightfashions[selectIndex].hecheng_falg == (int)EnumManager.FashionHeChengFlag.noHeCheng)
			{
				// An exchangeable row gets the active exchange button. Otherwise one gray button
				// is drawn whose tip names the first failing condition in this order: missing
				// prerequisite, too few shards, level too low; when all pass the else-if chain
				// draws nothing more, so only one button takes the rect.
				if(rightfashions[selectIndex].cailiao_zongshuliang >= rightfashions[selectIndex].cailiao_shuliang &&
				   rightfashions[selectIndex].isHaveNeedSZ &&
				   PlayerManager.player.iLevel >= rightfashions[selectIndex].juese_dengji)
				{
					if(MyGUI.Button(guiRes.rects[(int)FashionStrengthen.bottomButtonFore],"兑换", CommonStyle.buttonStyle))
					{
						GUIEvent((int)FashionStrengthen.bottomButtonEvtType3);
					}
				}
				
				if (!rightfashions[selectIndex].isHaveNeedSZ)
				{
					if(MyGUI.Button(guiRes.rects[(int)FashionStrengthen.bottomButtonFore],"兑换", CommonStyle.buttonGrayStyle))
					{
						GUIEvent((int)FashionStrengthen.rightNameErrorEventType);
					}
				}				
				else if(rightfashions[selectIndex].cailiao_zongshuliang < rightfashions[selectIndex].cailiao_shuliang)
				{
					if(MyGUI.Button(guiRes.rects[(int)FashionStrengthen.bottomButtonFore],"兑换", CommonStyle.buttonGrayStyle))
					{
						GUIEvent((int)FashionStrengthen.rightFashionRecastEventType);
					}
				}
				else if(PlayerManager.player.iLevel < rightfashions[selectIndex].juese_dengji)
				{
					if(MyGUI.Button(guiRes.rects[(int)FashionStrengthen.bottomButtonFore],"兑换", CommonStyle.buttonGrayStyle))
					{
						GUIEvent((int)FashionStrengthen.rightsLevelEventType);
					}
				}	
			}

			
			// Reset restores the preview model from the player's current elements.
			if( MyGUI.Button(guiRes.rects[(int)FashionStrengthen.resetButton],"重置", CommonStyle.buttonStyle30))
			{
				GUIEvent((int)FashionStrengthen.resetButtonEventType);
			}
			
			
			// Below the row's level requirement, or for a row already equipped, try-on only opens
			// a tip; otherwise the row's model and the slot are stored first because the try-on
			// event reads those fields rather than the row.
			if(PlayerManager.player.iLevel >= rightfashions[selectIndex].juese_dengji)
			{
				if(rightfashions[selectIndex].hecheng_falg == (int)EnumManager.FashionHeChengFlag.isEquiped)
				{
					if( MyGUI.Button(guiRes.rects[(int)FashionStrengthen.wearTestButton],"试穿", CommonStyle.buttonStyle21))
					{
						Control.guiManager.OpenGUI(new TipsInfoGUI(2, "该时装已装备", false));
					}
				}else if( MyGUI.Button(guiRes.rects[(int)FashionStrengthen.wearTestButton],"试穿", CommonStyle.buttonStyle21))
				{
					wearTestModelName = rightfashions[selectIndex].model_name;
					wearTestPosition = targetFashion.iPosition;
					GUIEvent((int)FashionStrengthen.wearTestButtonEventType);
				}
			}
			else if( MyGUI.Button(guiRes.rects[(int)FashionStrengthen.wearTestButton],"试穿", CommonStyle.buttonStyle21))
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "等级不足，无法试穿", false));
			}
			
		}
		else if(iCurSelectGrid == 1)
		{
			if( leftfashions == null || leftfashions.Count <= 0 )
			{
				return;
			}
			
			
			// Bottom buttons for tab 1, acting on leftfashions[selectIndex].
			iCurSelectFashionID = leftfashions[selectIndex].id;
			// An expired row (flag −1) can be deleted but its equip button is gray with a tip;
			// exchanged or equipped rows get equip or unequip and a gray delete button with a tip.
			// Rows with other flags get no bottom buttons.
			if(leftfashions[selectIndex].hecheng_falg == -1)
			{
				if( MyGUI.Button(guiRes.rects[(int)FashionStrengthen.wearTestButton],"删除", CommonStyle.buttonStyle))
				{
					GUIEvent((int)FashionStrengthen.bottomButtonEvtType4);
				}
		        
		        if( MyGUI.Button(guiRes.rects[(int)FashionStrengthen.bottomButtonFore],"装备",CommonStyle.buttonStyle2Gray))
				{
					GUIEvent((int)FashionStrengthen.leftInformErrorEventType);
				}
			}
			else if(leftfashions[selectIndex].hecheng_falg == (int)EnumManager.FashionHeChengFlag.isHeCheng || leftfashions[selectIndex].hecheng_falg == (int)EnumManager.FashionHeChengFlag.isEquiped)
		    {
				if (iCurSelectFashionID == targetFashion.dress.id)
				{
					if(MyGUI.Button( guiRes.rects[(int)FashionStrengthen.bottomButtonFore],"卸下", CommonStyle.buttonStyle))
					{
						GUIEvent((int)FashionStrengthen.bottomButtonEvtType1);
					}
				}else
				{
					if(MyGUI.Button( guiRes.rects[(int)FashionStrengthen.bottomButtonFore],"装备", CommonStyle.buttonStyle35))
					{
						GUIEvent((int)FashionStrengthen.bottomButtonEvtType2);
					}	
				}

				if( MyGUI.Button(guiRes.rects[(int)FashionStrengthen.wearTestButton],"删除", CommonStyle.buttonGrayStyle))
				{
					GUIEvent((int)FashionStrengthen.leftPasswordErrorEventType);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns −1 for this window.
	/// </summary>
	public int CurrentClickButton()
	{
		return -1;
	}
	
	public void DrawHintBox(Rect targetposition,bool showme, HintType type)
	{
		
	}
	
	public GuiData GetGUIData()
	{
		return gData;
	}
	
	/// <summary>
	/// Handler for every button in this window. The event type is stored on the GUI manager before
	/// the focus check, so it is recorded even when the event is then ignored for lack of focus or
	/// disabled input.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;  
		if(!gData.isFocus || !Control.inputManager.GetState())
		{
			return;
		}  
		
		// Tab switches play a different sound from all other clicks.
		if(eventType == (int)FashionStrengthen.tagSwitch)
			Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
		else
			Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

		switch(eventType)
		{
		case (int)FashionStrengthen.close: Control.guiManager.CloseGUI(); break;
	
		case (int)FashionStrengthen.bottomButtonEvtType2:	//装备
				// Equip sends the slot position as a byte and the selected row's id; unequip
				// further down sends −1 as the id.
				Control.fashionManager.HandleChangeFashion(true,(byte)targetFashion.iPosition,iCurSelectFashionID,null);
				break;
				
			case (int)FashionStrengthen.bottomButtonEvtType4: //删除
				// Delete and exchange also use iCurSelectFashionID, set by the last Draw of the
				// list tab.
				Control.fashionManager.HandleDeleteFashion(true,(byte)targetFashion.iPosition,iCurSelectFashionID,null);
				break;
			case (int)FashionStrengthen.bottomButtonEvtType3:		//兑换
				Control.fashionManager.HandleCompositeFashion(true,iCurSelectFashionID,null);
				break;
			case (int)FashionStrengthen.qianghuaEventType:	//强化
				// Strengthening is requested for the slot position only; the dress being
				// strengthened is the slot's current one.
				Control.fashionManager.HandleStrengthenFashion(true,(byte)targetFashion.iPosition,null);
				break;
			case (int)FashionStrengthen.bottomButtonEvtType1:	//卸下
				Control.fashionManager.HandleChangeFashion(true,(byte)targetFashion.iPosition,-1,null);
				break;
			case (int)FashionStrengthen.selectIconEvtType:
				// Opens the item view for the shard id stored when its icon was clicked, offering
				// only the PropsDrop menu entry.
				Control.packageManager.InitSelectProps( PackageManager.EnumInitPropsType.ViewProps
				                                       ,true
				                                       ,-1
				                                       ,iCurSelectSuiPianID//道具id
				                                       ,-1
				                                       ,null
				                                       ,new EnumMenu[]{EnumMenu.PropsDrop} );
				break;
			// Commits the pending tab, selects the first row so the index fits the new list, and
			// resizes the list for it.
			case (int)FashionStrengthen.tagSwitch:
				iCurSelectGrid = iWantoSelectGrid;
				selectIndex = 0;
				CalcSlide();
				break;
			case (int)FashionStrengthen.wearTestButtonEventType://试穿
				// Try-on swaps the stored model into the preview map and reloads only that part of
				// PlayerEquipGUI.player, with the part key tb, yf, xy, wq or cb for the slot. Hat,
				// cloth and weapon pass an empty third argument to ModifyCharacterElement, while
				// lucky cloud and wing pass their part key. A position outside the five does
				// nothing.
				switch(wearTestPosition)
			  				{
							case (int)FashionManager.FashionPositionEnum.hat:
								CharacterDownloader.ModifyCharacterElement(ref viewElememt,wearTestModelName,string.Empty);
								CharacterDownloader.ChangeCharacterElement(new int[]{-1},new GameObject[]{PlayerEquipGUI.player},
							                                           viewElememt,"tb");
							break;
						case (int)FashionManager.FashionPositionEnum.cloth:
								CharacterDownloader.ModifyCharacterElement(ref viewElememt,wearTestModelName,string.Empty);
								CharacterDownloader.ChangeCharacterElement(new int[]{-1},new GameObject[]{PlayerEquipGUI.player},
							                                           viewElememt,"yf");
							break;
						case (int)FashionManager.FashionPositionEnum.luckyCloud:
								CharacterDownloader.ModifyCharacterElement(ref viewElememt,wearTestModelName,"xy");
								CharacterDownloader.ChangeCharacterElement(new int[]{-1},new GameObject[]{PlayerEquipGUI.player}, 
							                                           viewElememt,"xy");
							break;
						case (int)FashionManager.FashionPositionEnum.weapon:
								CharacterDownloader.ModifyCharacterElement(ref viewElememt,wearTestModelName,string.Empty);
								CharacterDownloader.ChangeCharacterElement(new int[]{-1},new GameObject[]{PlayerEquipGUI.player},
							                                           viewElememt,"wq");
							break;
						case (int)FashionManager.FashionPositionEnum.wing:
								CharacterDownloader.ModifyCharacterElement(ref viewElememt,wearTestModelName,"cb");
								CharacterDownloader.ChangeCharacterElement(new int[]{-1},new GameObject[]{PlayerEquipGUI.player},
								                                           viewElememt,"cb");
							break;
			  				}
				break;
			case (int)FashionStrengthen.resetButtonEventType://重置
				ResetWeartestFashion();
				break;
			
			// The remaining cases open tip boxes in text colour 7 explaining why a gray button
			// cannot act.
			case (int)FashionStrengthen.rightNameErrorEventType:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "上一级时装未兑换", CommonText.textColors[7], false));
				break;
			case (int)FashionStrengthen.rightFashionRecastEventType:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "碎片不足", CommonText.textColors[7], false));
				break;
			case (int)FashionStrengthen.leftPasswordErrorEventType:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "只有过期时装才能删除", CommonText.textColors[7], false));
				break;
			case (int)FashionStrengthen.leftInformErrorEventType:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "时装已过期，无法更换", CommonText.textColors[7], false));
				break;
			case (int)FashionStrengthen.rightPasswordErrorEventType:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "属性等级大于0才可以强化", CommonText.textColors[7], false));
				break;
			case (int)FashionStrengthen.rightsLevelEventType:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "角色等级不足", CommonText.textColors[7], false));
				break;	
				
			case (int)FashionStrengthen.maxLevelEventType:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "已强化至满级!", CommonText.textColors[7], false));
				break;
		}
	}
	
	/// <summary>
	/// Focus is passed on to the slider so that scrolling follows the window's focus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		gData.isFocus = ok;
		if (fasionsListSlider != null)
		{
			fasionsListSlider.SetFoucs(ok);
		}
	}
	
	/// <summary>
	/// Loads slot iIndex from FashionManager.fashionDress. If the first slot has no fashion list
	/// yet, the data is requested through HandleGetFashionInfo and this call returns without
	/// loading anything.
	/// </summary>
	public void SetTargetFashion(int iIndex)
	{
		if( FashionManager.fashionDress==null || FashionManager.fashionDress.Length<=0 ||FashionManager.fashionDress[0] == null)
		{
			return;
		}
		if(FashionManager.fashionDress[0].fashions == null)
		{
			Debuger.LogError("--->请求时装数据");
			Control.fashionManager.HandleGetFashionInfo( true,null);
			return;
		}
		
		// A slot that is empty or has no fashion list leaves the current slot shown.
		if(FashionManager.fashionDress[iIndex] == null || FashionManager.fashionDress[iIndex].fashions == null)
		{
			return;
		}
		
		InitFashions(FashionManager.fashionDress[iIndex]);
	}

	/// <summary>
	/// Undoes try-on: each part in the player's element map is written back into the preview map,
	/// the xy and cb parts get an empty material name when the player has none so a tried lucky
	/// cloud or wing goes away, and the whole preview model is rebuilt with the all key.
	/// </summary>
	public void ResetWeartestFashion()
	{
		if (PlayerManager.player.element != null)
		{
			foreach( KeyValuePair<string,CharacterElement> kvp in PlayerManager.player.element)
			{
				CharacterDownloader.ModifyCharacterElement(ref viewElememt, kvp.Value.strMaterialName, kvp.Key);
			}
			if (!PlayerManager.player.element.ContainsKey("xy"))
			{
				CharacterDownloader.ModifyCharacterElement(ref viewElememt, string.Empty, "xy");
			}
			if (!PlayerManager.player.element.ContainsKey("cb"))
			{
				CharacterDownloader.ModifyCharacterElement(ref viewElememt, string.Empty, "cb");
			}
		}
		// This rebuild also runs when the player has no element map, using the preview map as it
		// stands.
		CharacterDownloader.ChangeCharacterElement(new int[]{-1},new GameObject[]{PlayerEquipGUI.player},
		                                           viewElememt,"all");
	}
	
}
