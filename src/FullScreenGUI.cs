/*
 * Hosts two child windows side by side under a shared title and a return button. Init, Open,
 * Action, Draw and SetFoucs forward to whichever children are non-null, and Close closes both
 * children and drops them. SetLeftIGUI and SetRightGUI swap in a child, initialise, open and focus
 * it, and relink the two sides through SetRelationGUI. They also update isNeedBackToEandP, which
 * decides whether the return button closes the window or restores the equipment and package pair.
 */
using UnityEngine;

public class FullScreenGUI : IGUI
{
	GUIResource guiRes=null;
	GuiData gdata=null;
	
	IGUI LeftGUI=null;
	IGUI RightGUI=null;
	
	/// <summary>
	/// Becomes true when a left child other than the equipment window, or a right child other than
	/// the package window, is swapped in. GUIEvent resets it after restoring the pair.
	/// </summary>
	private bool isNeedBackToEandP=false; 
	
	public FullScreenGUI(IGUI leftGUI,IGUI rightGUI)
	{
		LeftGUI=leftGUI;
		RightGUI=rightGUI;
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Open()
	{
		gdata.isShow = true;
		if(LeftGUI!=null)
		{
			LeftGUI.Open();
		}
		if(RightGUI!=null)
		{
			RightGUI.Open();
		}
		
	}
	
	
	public void Close()
	{
		Free();
	}
	
	public void Init()
	{
		gdata=new GuiData();
		gdata.isShow=false;
		gdata.id=GUIDef.GUI_FullScreenGUI;
		
		guiRes=new GUIResource("FullScreenGUI",true,-1,-1);
		
		gdata.x=(int)guiRes.ox;
		gdata.y=(int)guiRes.oy;
		gdata.width=guiRes.width;
		gdata.height=guiRes.height;
		
		
		
		
		if(LeftGUI!=null)
		{
			LeftGUI.Init ();
		}
		if(RightGUI!=null)
		{
			RightGUI.Init ();
		}
		// Runs after both children are initialised, because it reads their GuiData ids.
		SetRelationGUI();
	}
	
	
	void Free()
	{
		if(LeftGUI!=null)
		{
			LeftGUI.Close ();
		}
		if(RightGUI!=null)
		{
			RightGUI.Close ();
		}
		LeftGUI=null;
		RightGUI=null;
		gdata=null;
		
		
		// Also clears the shared flying icons and strings when the window goes away.
		Graphics.FreeFlyIconAndString();

	}
	
	
	
	public void Action()
	{

		if(LeftGUI!=null)
		{
			LeftGUI.Action ();
		}
		if(RightGUI!=null)
		{
			RightGUI.Action ();
		}
		
	}
	
	public void Draw()
	{
		if(gdata!=null&&gdata.isShow==true)
		{
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			ShowFullWindow(gdata.id);
			GUI.EndGroup();
		}
	}
	
	void ShowFullWindow(int iWindowID)
	{
		
		MyGUI.Label(guiRes.rects[14],GetTtile(),CommonText.str30leftStyles[4]);
		// Both branches raise EEvent_Close. GUIEvent decides from isNeedBackToEandP whether to
		// close the window or restore the pair.
		if(isNeedBackToEandP)
		{
			if(GUI.Button(guiRes.rects[2],string.Empty,CommonStyle.returnButtonStyle))
			{
				GUIEvent((int)EEvent.EEvent_Close);
				// Stops drawing here, because the event may have closed or replaced the children
				// during this frame.
				return;
			}
		}else
		{
			if(GUI.Button(guiRes.rects[2],string.Empty,CommonStyle.returnButtonStyle))
			{
				GUIEvent((int)EEvent.EEvent_Close);
				return;
			}
		}
		
		
		//左边窗口
		if(LeftGUI!=null)
		{
			LeftGUI.Draw ();
		}
		//右边窗口
		if(RightGUI!=null)
		{
			RightGUI.Draw ();
		}

	}
	
	/// <summary>
	/// Checks the left child first (warehouse, gem), then the right child, which may supply its own
	/// title, and falls back to a default label.
	/// </summary>
	string GetTtile()
	{
		if(LeftGUI!=null && LeftGUI.GetGUIData()!= null)
		{
			if(LeftGUI.GetGUIData().id == (int)EGUIWindow.EWarehouseEquip)
			{
				return "仓库";
			}else if(LeftGUI.GetGUIData().id == (int)EGUIWindow.EWindow_XiangQian)
			{
				return "宝石合成";
			}
		}
		if(RightGUI!=null && RightGUI.GetGUIData()!= null)
		{
			if(RightGUI.GetGUIData().id == (int)EGUIWindow.EWindow_Package)
			{
				return "背包";
			}
			if(RightGUI.GetGUIData().id == (int)EGUIWindow.EWindow_Strengthen)
			{
				return (RightGUI as EquipStrengthenGUI).GetCurTitle();
			}else if(RightGUI.GetGUIData().id == (int)EGUIWindow.EWindow_Character_2)
			{
				return (RightGUI as PlayerAttributeGUI).GetCurTitle();
			}else if(RightGUI.GetGUIData().id == (int)EGUIWindow.Econ_FashionStrengthen)
			{
				return (RightGUI as FashionStrengthenGUI).GetCurTitle();
			}else if(RightGUI.GetGUIData().id == (int)EGUIWindow.of_GuildOtherPlayerInfo)
			{
				return "查看玩家";
			}
		}
		
		return "标题";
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
		if(gdata.isFocus && Control.inputManager.GetState())
		{
			if(Control.myGuideManager.CanTriggerUiEvent() == false)
			{
				return;
			}
			if(eventType == (int)EEvent.EEvent_Close)
			{
				// Restores the equipment window on the left and the package window on the right.
				// When the left is XiangQian and the right is Strengthen, only the left is
				// replaced and the strengthen window stays.
				if(isNeedBackToEandP)
				{
					Control.audioManager.PlaySound ("yx_ui_dianji");
					bool isZhuLong = false;
					if((LeftGUI.GetGUIData().id == (int)EGUIWindow.EWindow_XiangQian && RightGUI.GetGUIData().id == (int)EGUIWindow.EWindow_Strengthen))
						isZhuLong = true;
					if(LeftGUI.GetGUIData().id != (int)EGUIWindow.EWindow_Equip)
					{
						SetLeftIGUI(new PlayerEquipGUI(0,0));
					}
					if(RightGUI.GetGUIData().id != (int)EGUIWindow.EWindow_Package && !isZhuLong)
					{
						SetRightGUI(new PackageGUI(true,2));
					}
					// Needed because SetLeftIGUI leaves the flag true when the right side is not
					// the package window, as in the XiangQian case.
					isNeedBackToEandP =  false;
				}else
				{
					Control.guiManager.CloseGUI(gdata.id);
				}
			}
		}
	}
	public void SetFoucs(bool ok)
	{
		gdata.isFocus=ok;
		
		if(LeftGUI!=null)
		{
			LeftGUI.SetFoucs(ok);
		}
		if(RightGUI!=null)
		{
			RightGUI.SetFoucs(ok);
		} 
		
	}
	
	/// <summary>
	/// Closes the old child before initialising the new one. The flag becomes true for any left
	/// child other than equipment, becomes false for equipment only when the right side is the
	/// package window, and is otherwise left unchanged.
	/// </summary>
	public void SetLeftIGUI(IGUI newGUI)
	{
		if(LeftGUI!=null)
		{
			LeftGUI.Close();
			LeftGUI=null;
		}
		
		LeftGUI=newGUI;

		if(LeftGUI!=null )
		{
			LeftGUI.Init();
			
			LeftGUI.Open();
			
			LeftGUI.SetFoucs(true);
			SetRelationGUI();
			if(LeftGUI.GetGUIData().id != (int)EGUIWindow.EWindow_Equip)
			{
				isNeedBackToEandP = true;
			}else if(RightGUI != null && RightGUI.GetGUIData()!= null && RightGUI.GetGUIData().id == (int)EGUIWindow.EWindow_Package )
			{
				isNeedBackToEandP = false;
			}
			
		}
	}
	/// <summary>
	/// Mirrors SetLeftIGUI, with the package window playing the role of the equipment window.
	/// </summary>
	public void SetRightGUI(IGUI newGUI)
	{
		if(RightGUI!=null)
		{
			RightGUI.Close();
			RightGUI=null;
		}
		RightGUI=newGUI;
		
		if(RightGUI!=null )
		{
			RightGUI.Init();
			
			RightGUI.Open();

			RightGUI.SetFoucs(true);
			SetRelationGUI();
			if(RightGUI.GetGUIData().id != (int)EGUIWindow.EWindow_Package)
			{
				isNeedBackToEandP = true;
			}else if(LeftGUI != null && LeftGUI.GetGUIData() != null && LeftGUI.GetGUIData().id == (int)EGUIWindow.EWindow_Equip)
			{
				isNeedBackToEandP = false;
			}
		}
	}
	
	public IGUI GetLeftGUI()
	{
		return LeftGUI;
	}
	public IGUI GetRightGUI()
	{
		return RightGUI;
	}
	
	public int GetLeftGUIID()
	{
		if(LeftGUI!= null && LeftGUI.GetGUIData()!= null)
		{
			return LeftGUI.GetGUIData().id;
		}
		return -1;
	}
	public int GetRightGUIID()
	{
		if(RightGUI!= null && RightGUI.GetGUIData()!= null)
		{
			return RightGUI.GetGUIData().id;
		}
		return -1;
	}
	
	/// <summary>
	/// For the package, equipment and strengthen windows, the side that holds one is linked to the
	/// opposite side. The left side is checked first in each pair.
	/// </summary>
	private void SetRelationGUI()
	{
		if(GetLeftGUIID() == (int)EGUIWindow.EWindow_Package)
		{
			(GetLeftGUI() as PackageGUI).SetRelationGUI(RightGUI);
		}else if(GetRightGUIID() == (int)EGUIWindow.EWindow_Package)
		{
			(GetRightGUI() as PackageGUI).SetRelationGUI(LeftGUI);
		}
		
		if(GetLeftGUIID() == (int)EGUIWindow.EWindow_Equip)
		{
			(GetLeftGUI() as PlayerEquipGUI).SetRelationGUI(RightGUI);
		}else if(GetRightGUIID() == (int)EGUIWindow.EWindow_Equip)
		{
			(GetRightGUI() as PlayerEquipGUI).SetRelationGUI(LeftGUI);
		}
		
		if(GetLeftGUIID() == (int)EGUIWindow.EWindow_Strengthen)
		{
			(GetLeftGUI() as EquipStrengthenGUI).SetRelationGUI(RightGUI);
		}else if(GetRightGUIID() == (int)EGUIWindow.EWindow_Strengthen)
		{
			(GetRightGUI() as EquipStrengthenGUI).SetRelationGUI(LeftGUI);
		}
	}
	
	/// <summary>
	/// Checks the right side first; GetWareHouseGUI and GetGUIByID check the left side first.
	/// </summary>
	public PackageGUI GetPackageGUI()
	{
		if(RightGUI!= null && RightGUI.GetGUIData()!=null  && RightGUI.GetGUIData().id== (int)EGUIWindow.EWindow_Package)
		{
			return RightGUI as PackageGUI;
		}else if(LeftGUI!= null && LeftGUI.GetGUIData()!=null  && LeftGUI.GetGUIData().id== (int)EGUIWindow.EWindow_Package)
		{
			return LeftGUI as PackageGUI;
		}
		return null;
	}
	
	public WareHouseGUI GetWareHouseGUI()
	{
		if(LeftGUI!= null && LeftGUI.GetGUIData()!=null && LeftGUI.GetGUIData().id == (int)EGUIWindow.EWarehouseEquip)
		{
			return LeftGUI as WareHouseGUI;
		}else if(RightGUI!= null && RightGUI.GetGUIData()!=null  && RightGUI.GetGUIData().id == (int)EGUIWindow.EWarehouseEquip)
		{
			return RightGUI as WareHouseGUI;
		}
		return null;
	}
	
	/// <summary>
	/// Returns null when neither child exists or when neither child's id matches.
	/// </summary>
	public IGUI GetGUIByID(int guiID)
	{
		if(LeftGUI != null && LeftGUI.GetGUIData()!= null && LeftGUI.GetGUIData().id == guiID)
		{
			return LeftGUI;
		}
		if(RightGUI != null && RightGUI.GetGUIData() != null && RightGUI.GetGUIData().id == guiID)
		{
			return RightGUI;
		}
		return null;
	}
	
	
}
