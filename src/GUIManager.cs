using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理: the open windows as a stack, the last opened on top. Only the top window has focus
/// (the fight HUD has it while no window is open); each frame every window runs Action, and
/// OnGUI draws the HUD, Control's start-up and loading screens, then the windows bottom to top,
/// each unfocused one with GUI disabled so that a click reaches only the top window.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public delegate void GUIEventCallBack(IGUI gui);
	/// <summary>
	/// Raised after a window is closed and taken off the stack.
	/// </summary>
	public event GUIEventCallBack OnGUIClosed;

	// Windows lay out against 1280 x 720 and GUIResource / Utils scale their rects to screen
	// pixels, so the GUI matrix stays at gui_scale 1.
	public static Vector2 gui_scale = new Vector2(1f, 1f);
	public static Matrix4x4 gui_matrix = Matrix4x4.identity;
	/// <summary>
	/// Set by Config: on screens of ratio 1.5 or less windows use a 15:9 area of guiWidth x
	/// guiHeight.
	/// </summary>
	public static bool is43Screen;
	public static float guiWidth = 1280;
	public static float guiHeight = 720;
	/// <summary>
	/// The last scale a GUIResource computed.
	/// </summary>
	public static float scaleUIX = 1f;
	public static float scaleUIY = 1f;
	/// <summary>
	/// Origin of the window being stepped or drawn, for mouse tests in its own space.
	/// </summary>
	public static float currShowUIox;
	public static float currShowUIoy;

	/// <summary>
	/// The layouts of the top window, added by its SetGUIResourceList; the guide points into them.
	/// </summary>
	public List<GUIResource> guiResources = new List<GUIResource>();
	// The last event a window handled, and the guide's filter: only event currentGUIFilterEventType
	// of window currentGUIType passes.
	public int currentGUIEventType = -1;
	public int currentGUIFilterEventType = -1;
	public int currentGUIType = -1;
	public int currentEventType = -1;
	/// <summary>
	/// A task guide held back while windows are open (isNeedCheckGuide) or while out of the
	/// scene (isNeedCheckGuide2); it starts when that has passed.
	/// </summary>
	public bool isNeedCheckGuide;
	public bool isNeedCheckGuide2;

	private List<IGUI> guiList = new List<IGUI>();
	private Control control;
	// The window whose Draw is running, and whether it has closed (itself) meanwhile: windows go on
	// drawing after that, so its Close, which frees its layout, waits until the Draw returns.
	private IGUI drawingGUI;
	private bool drawingClosed;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void SetControlObject(Control control)
	{
		this.control = control;
	}

	void Update()
	{
		foreach (IGUI gui in guiList.ToArray())
		{
			// A window closed by an earlier one this frame is skipped.
			if (guiList.Contains(gui))
			{
				SetShowOrigin(gui.GetGUIData());
				gui.Action();
			}
		}
		// The banner of a newly opened system stands outside the window stack.
		if (Control.gameStatus == Control.STATUS_GAMELOOP)
		{
			OpenNewSystemGUI.Instance.Action();
		}
		if (isNeedCheckGuide2 && guiList.Count == 0 && PlayerManager.isInScene)
		{
			isNeedCheckGuide2 = false;
			Control.taskManager.CheckGuideTask2();
		}
	}

	void OnGUI()
	{
		GUI.matrix = gui_matrix;
		if (Control.gameStatus == Control.STATUS_GAMELOOP && Control.fightGUI != null)
		{
			// The item-use prompt lies over the HUD's buttons: it takes a tap before them and is
			// painted after them.
			bool repaint = Event.current.type == EventType.Repaint;
			if (!repaint)
			{
				UsePropsGUI.Instance.Draw();
			}
			GUI.enabled = guiList.Count == 0;
			Control.fightGUI.Draw();
			GUI.enabled = true;
			OpenNewSystemGUI.Instance.Draw();
			if (repaint)
			{
				UsePropsGUI.Instance.Draw();
			}
		}
		if (control != null)
		{
			control.DrawUI();
		}
		foreach (IGUI gui in guiList.ToArray())
		{
			GuiData data = gui.GetGUIData();
			if (data != null && guiList.Contains(gui))
			{
				SetShowOrigin(data);
				GUI.enabled = data.isFocus;
				drawingGUI = gui;
				gui.Draw();
				GUI.enabled = true;
				FinishDrawClose();
			}
		}
		// The guides draw over every window: the task guide's arrow, the story guide's mask.
		if (Control.gameStatus == Control.STATUS_GAMELOOP)
		{
			Control.guideManager.Draw();
			Control.myGuideManager.Draw();
		}
		Graphics.DrawMission();
	}

	/// <summary>
	/// The drawn window's Draw has returned (or it opens again): the Close it waits for runs now.
	/// </summary>
	void FinishDrawClose()
	{
		IGUI gui = drawingGUI;
		drawingGUI = null;
		if (drawingClosed)
		{
			drawingClosed = false;
			Closed(gui);
		}
	}

	static void SetShowOrigin(GuiData data)
	{
		if (data != null)
		{
			currShowUIox = data.x;
			currShowUIoy = data.y;
		}
	}

	/// <summary>
	/// Init, SetGUIResourceList, Open, then focus to the new window (a window that closed itself
	/// in Open is not focused). A window already open is closed first, and a single-instance
	/// window replaces an open one with its id.
	/// </summary>
	public void OpenGUI(IGUI gui)
	{
		if (gui == null)
		{
			return;
		}
		// A window opening again in its own Draw closes at once, before its Init.
		if (gui == drawingGUI)
		{
			FinishDrawClose();
		}
		if (guiList.Contains(gui))
		{
			CloseGUI(gui);
		}
		gui.Init();
		GuiData data = gui.GetGUIData();
		if (data.isSingleUI)
		{
			IGUI old = FindGUI(data.id);
			if (old != null)
			{
				CloseGUI(old);
			}
		}
		if (data.id == currentGUIType && currentGUIFilterEventType != -1)
		{
			data.filterEvent = currentGUIFilterEventType;
		}
		guiList.Add(gui);
		guiResources.Clear();
		gui.SetGUIResourceList();
		gui.Open();
		if (guiList.Contains(gui))
		{
			SetFocus(false);
		}
	}

	/// <summary>
	/// Focus to the top window only, or to the HUD when none is open; loadResources refills
	/// guiResources with the top window's layouts.
	/// </summary>
	private void SetFocus(bool loadResources)
	{
		for (int i = 0; i < guiList.Count; i++)
		{
			guiList[i].SetFoucs(i == guiList.Count - 1);
		}
		if (Control.fightGUI != null)
		{
			Control.fightGUI.SetFoucs(guiList.Count == 0);
		}
		if (loadResources)
		{
			guiResources.Clear();
			if (guiList.Count > 0)
			{
				guiList[guiList.Count - 1].SetGUIResourceList();
			}
		}
	}

	public void CloseGUI(IGUI gui)
	{
		int index = guiList.IndexOf(gui);
		if (index < 0)
		{
			return;
		}
		guiList.RemoveAt(index);
		if (index == guiList.Count)
		{
			SetFocus(true);
		}
		Closed(gui);
	}

	/// <summary>
	/// Closes the topmost window with this id.
	/// </summary>
	public void CloseGUI(int id)
	{
		CloseGUI(FindGUI(id));
	}

	/// <summary>
	/// Closes the top window.
	/// </summary>
	public void CloseGUI()
	{
		CloseGUI(GetCurrentGUI());
	}

	public void CloseAllGUI()
	{
		IGUI[] list = guiList.ToArray();
		guiList.Clear();
		SetFocus(true);
		for (int i = list.Length - 1; i >= 0; i--)
		{
			Closed(list[i]);
		}
	}

	/// <summary>
	/// Close and the closed event of a window taken off the stack; for the window being drawn both
	/// wait until its Draw returns (FinishDrawClose).
	/// </summary>
	private void Closed(IGUI gui)
	{
		if (gui == drawingGUI)
		{
			drawingClosed = true;
			return;
		}
		gui.Close();
		if (OnGUIClosed != null)
		{
			OnGUIClosed(gui);
		}
		if (isNeedCheckGuide && guiList.Count == 0)
		{
			isNeedCheckGuide = false;
			Control.taskManager.CheckGuideTask2();
		}
	}

	/// <summary>
	/// The topmost open window whose gdata.id is id, or null.
	/// </summary>
	public IGUI FindGUI(int id)
	{
		for (int i = guiList.Count - 1; i >= 0; i--)
		{
			GuiData data = guiList[i].GetGUIData();
			if (data != null && data.id == id)
			{
				return guiList[i];
			}
		}
		return null;
	}

	public IGUI GetCurrentGUI()
	{
		return guiList.Count > 0 ? guiList[guiList.Count - 1] : null;
	}

	public bool IsHaveOpenGUI()
	{
		return guiList.Count > 0;
	}

	public bool IsHasOpenGUI(IGUI gui)
	{
		return guiList.Contains(gui);
	}

	public int GetGUICount()
	{
		return guiList.Count;
	}

	/// <summary>
	/// The top window's screen rect.
	/// </summary>
	public Rect GetGUIRect()
	{
		IGUI gui = GetCurrentGUI();
		GuiData data = gui != null ? gui.GetGUIData() : null;
		return data != null ? new Rect(data.x, data.y, data.width, data.height) : new Rect(0, 0, 0, 0);
	}

	/// <summary>
	/// The guide's filter: window guiID (the HUD for GUIDef.GUI_FightGUI) lets only eventID
	/// through; a window with that id opened later gets it too.
	/// </summary>
	public void SetFilterEvent(int guiID, int eventID)
	{
		currentGUIType = guiID;
		currentGUIFilterEventType = eventID;
		IGUI gui = FindGUI(guiID);
		if (gui != null)
		{
			gui.GetGUIData().filterEvent = eventID;
		}
		else if (guiID == GUIDef.GUI_FightGUI && Control.fightGUI != null)
		{
			Control.fightGUI.GetGUIData().filterEvent = eventID;
		}
	}

	/// <summary>
	/// Lifts the guide's filter from every open window.
	/// </summary>
	public void RestoreAllGUI()
	{
		foreach (IGUI gui in guiList)
		{
			GuiData data = gui.GetGUIData();
			if (data != null)
			{
				data.filterEvent = -1;
			}
		}
	}

	/// <summary>
	/// A new window for a function id (a GUIDef id) as NPC functions, item jumps and guides name
	/// them; param picks its page. null when the window cannot open now (no equipment worn for
	/// the equipment pages) or the id names no window that opens this way.
	/// </summary>
	public IGUI GetGUIFromID(int id, string param, string name = null)
	{
		int page;
		int.TryParse(param, out page);
		if (id == GUIDef.GUI_EquipStrengthenGUI)
		{
			PlayerEquipGUI equipGUI = new PlayerEquipGUI(0, 0);
			Props equip = equipGUI.FundAndSelectOneDressEquip();
			if (equip == null)
			{
				return null;
			}
			EquipStrengthenGUI strengthenGUI = new EquipStrengthenGUI(true, equip);
			strengthenGUI.iStoreSelectGrid = page;
			return new FullScreenGUI(equipGUI, strengthenGUI);
		}
		if (id == GUIDef.GUI_FashionStrengthenGUI)
		{
			PlayerEquipGUI equipGUI = new PlayerEquipGUI(0, 0);
			equipGUI.isShowEquipWindow = false;
			equipGUI.iSelectIndex = page;
			FashionStrengthenGUI fashionGUI = new FashionStrengthenGUI(true);
			fashionGUI.SetTargetFashion(page);
			return new FullScreenGUI(equipGUI, fashionGUI);
		}
		if (id == GUIDef.GUI_MapGUI)
		{
			return new MapGUI();
		}
		if (id == GUIDef.GUI_NPCBusinessGUI)
		{
			// NPC function 商店: param is the shop's NPC id.
			return new NPCBusinessGUI(page, name);
		}
		return null;
	}
}
