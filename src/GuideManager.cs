/*
 * Runs a step-by-step tutorial guide. StartGuide reads a guide file into up to three groups of
 * GuideData steps, then ChangeStatusStep picks one group and Enable starts its first step. Each
 * step routes GUI events through a filter and may lock player input. A step advances when
 * CheckEventActive sees the step's event type, or when message 1 reaches HandlerGuiderMessage;
 * per-step isStop and isPause flags each hold that advance back for one extra call. Draw renders
 * the current step using the bubble and arrow positions that CalcPositions stores in static
 * fields, and Disable restores input and GUI filters when the guide ends or is reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GuideManager
{
	private bool isShowSkipBtn;
	/// <summary>
	/// Seconds a step must stay on screen before Draw raises the skip-button flag.
	/// </summary>
	public static int SKIP_GUIDE_TIME = 10;
	private static int ANI_TYPE_ARROW = 1;
	private static int ANI_TYPE_ANI = 2;
	private static int ANI_TYPE_UI = 3;
	/// <summary>
	/// Pixel offset for the blinking arrow, scaled by Utils.fightGUIScale once, when the class is
	/// first initialised.
	/// </summary>
	private static float SHIFT_10 = 10.0f * Utils.fightGUIScale;
	public static List<Vector2> positionList = new List<Vector2>();
	private GuideData[] currentGuideData;
	private GuideData[] guideData1;
	private GuideData[] guideData2;
	private GuideData[] guideData3;
	private int size, size1, size2, size3;
	/// <summary>
	/// Index of the active step in currentGuideData.
	/// </summary>
	private int statusStep;
	private bool isEnable;
	/// <summary>
	/// Gate flags used by NextGuide: while set, Draw shows nothing and CheckEventActive ignores
	/// events.
	/// </summary>
	private bool isPause;
	private bool isStop;
	private float startTime;
	private int timeShow;
	public static int draw_type;
	/// <summary>
	/// Shared between CalcPositions, which writes these values, and DrawArrowGuide, which reads
	/// them.
	/// </summary>
	public static float bg_x, bg_y;
	public static float arrow_x, arrow_y;
	public void ChangeStatusStep (int eventIndex)
	{
		// Starting paused means step 0 is set up by DoGuide but not drawn; the first NextGuide
		// call clears the pause and moves straight on to step 1, unless step 0 is itself flagged
		// isStop.
		statusStep = 0;
		isPause = true;
		isStop = false;

		if (eventIndex == 0) {
			currentGuideData = this.guideData1;
		} else if (eventIndex == 1) {
			currentGuideData = this.guideData2;
		} else if (eventIndex == 2) {
			currentGuideData = this.guideData3;
		}
		// A group with no records was left null by StartGuide, so choosing it ends the guide
		// instead of indexing a null array.
		if (currentGuideData == null) {
			Disable ();
			return;
		}
		Enable (0);
	}
	public void StartGuide (string name, int eventIndex)
	{

		size = 0;
		size1 = 0;
		size2 = 0;
		size3 = 0;
		// Clearing every group first means a missing file leaves nothing from an earlier guide
		// behind.
		currentGuideData = null;
		guideData1 = null;
		guideData2 = null;
		guideData3 = null;
	
		FileIO file = new FileIO (name, true);
		if (file.CheckFile ()) {

			// The header string holds the three group sizes separated by '|'. TryParse writes 0
			// for a missing or malformed part, so that group is skipped, and any parts beyond the
			// third are ignored.
			string[] line = file.GetString ().Split('|');
			for (int i = 0; i < line.Length; i++) {
				if (i == 0)
					int.TryParse(line [i], out size1);
				else if (i == 1)
					int.TryParse(line [i], out size2);
				else if (i == 2)
					int.TryParse(line [i], out size3);				
			}
			//从引导文件中读取说明数
			size = file.GetInt ();

			// Logs through the error channel either way: a warning when the stored total differs
			// from the three sizes, otherwise just the file name.
			Debuger.LogError (size != size1 + size2 + size3?"------------------------引导文件["+name+"]错误！ ":name);

			// Records are read one after another, so the file must store group 1, then group 2,
			// then group 3.
			if (size1 > 0) {
				guideData1 = new GuideData[size1];
				for (int i = 0; i < size1; i++) {
					guideData1 [i] = GetGuideData (file);
				}
			}
			if (size2 > 0) {
				guideData2 = new GuideData[size2];
				for (int i = 0; i < size2; i++) {
					guideData2 [i] = GetGuideData (file);
				}
			}
			if (size3 > 0) {
				guideData3 = new GuideData[size3];
				for (int i = 0; i < size3; i++) {
					guideData3 [i] = GetGuideData (file);
				}
			}
		} else {
			return;
		}
		
		file.Close ();
		file = null;
		ChangeStatusStep (eventIndex);
	}


	/// <summary>
	/// Reads one step record in this order: short guiID, short eventID, byte aniType, byte
	/// rectType, two target strings, a "menu1|menu2" string, info text, an int delay and a
	/// "control|pause|stop" string. int.Parse throws on malformed numbers, and a string with too
	/// few parts throws on indexing.
	/// </summary>
	private GuideData GetGuideData (FileIO file)
	{
		GuideData data = new GuideData ();
		data.guiID = file.GetShort ();
		data.eventID = file.GetShort ();
		data.aniType = file.GetByte ();
		data.rectType = file.GetByte ();
		// rectType 0 stores "resourceIndex,rectIndex" pairs that are resolved against the live GUI
		// later; any other value stores absolute "x,y,w,h" rectangles.
		if (data.rectType == 0) {
			string[] line = file.GetString ().Split (',');	
			data.resIndex1 = int.Parse (line [0]);
			data.rectID1 = int.Parse (line [1]);
			line = file.GetString ().Split (',');
			data.resIndex2 = int.Parse (line [0]);
			data.rectID2 = int.Parse (line [1]);
		} else {
			string[] line = file.GetString ().Split (',');
			data.rect1 = new Rect (int.Parse (line [0]), int.Parse (line [1]), int.Parse (line [2]), int.Parse (line [3]));
			line = file.GetString ().Split (',');	
			data.rect2 = new Rect (int.Parse (line [0]), int.Parse (line [1]), int.Parse (line [2]), int.Parse (line [3]));
		}
		string tmpStr = file.GetString ();
		
		string[] line1 = tmpStr.Split ('|');
		data.openMenu_1 = int.Parse (line1 [0]);
		data.openMenu_2 = int.Parse (line1 [1]);
		data.info = file.GetString ();
		data.delayTime = file.GetInt ();
		string tmpStr1 = file.GetString ();
		string[] line11 = tmpStr1.Split ('|');
		// Only the exact text "1" counts as true.
		data.isPlayerControl = line11 [0].Equals ("1") ? true : false;
		data.isPause = line11 [1].Equals ("1") ? true : false;
		data.isStop = line11 [2].Equals ("1") ? true : false;
		// Runtime flag that stops Draw from opening the same UI step's image more than once.
		data.isOpenGUI = false;
		return data;
	}
	public bool GetState ()
	{
		return isEnable;
	}
	public void Enable (int step)
	{
		isEnable = true;
		// Clearing the last recorded event means CheckEventActive cannot complete the new step
		// until a fresh event arrives.
		Control.guiManager.currentGUIEventType = -1;
		statusStep = step;
		
		// Precondition: currentGuideData is non-null and step is within its bounds.
		if (currentGuideData [statusStep].openMenu_1 == 1) {
			
			Control.fightGUI.OpenMenu_1 ();
		}
		if (currentGuideData [statusStep].openMenu_2 == 1) {
			
			Control.fightGUI.OpenMenu_2 ();
		}
		DoGuide (statusStep);
	}

	public void Disable ()
	{
		// Does nothing when the guide is already off. The loaded groups are kept, so
		// ChangeStatusStep can start another group later without rereading the file.
		if (isEnable) {
			isEnable = false;
			isPause = false;
			isStop = false;
			isShowSkipBtn = false;
			statusStep = 0;
			Control.inputManager.SetEnable (true);
			GuiData data = Control.fightGUI.GetGUIData ();
			data.filterEvent = -1;
			Control.guiManager.currentGUIFilterEventType = -1;
			Control.guiManager.RestoreAllGUI ();
			currentGuideData = null;
		}
	}

	public void ResetGuide ()
	{
		// Only disables when a non-empty group is active.
		if (currentGuideData != null && currentGuideData.Length > 0) {
			Disable ();
		}
	}
	public void HandlerGuiderMessage (int message)
	{
		if (!isEnable) {
			return;
		}
		// Only message 1 is handled; it forces the same advance as the step's event being seen.
		switch (message) {
		case 1:
			ProcessGuide ();
			break;
		}
	}
	private void DoGuide (int step)
	{
		// A step with no GUI or no event to wait for is passed over at once. A run of such steps
		// chains through NextGuide and DoGuide recursively, though a step flagged isStop or
		// isPause still halts the chain.
		if (currentGuideData [step].guiID == -1 || currentGuideData [step].eventID == -1) {
			NextGuide ();
			return;
		}

		if (currentGuideData [step].aniType == ANI_TYPE_ARROW) {
			if (currentGuideData [step].rectType == 0) {
				// The target rectangle is the resource rect offset by the current GUI's position,
				// so the arrow follows the window wherever it is placed.
				GUIResource _r = Control.guiManager.guiResources [currentGuideData [step].resIndex1];
				int _id = currentGuideData [step].rectID1;
				IGUI gui = Control.guiManager.GetCurrentGUI ();
				GuiData data = gui.GetGUIData ();
				CalcPositions (new Rect (data.x + _r.rects [_id].x, data.y + _r.rects [_id].y, _r.rects [_id].width, _r.rects [_id].height));
	
			} else {
				CalcPositions (currentGuideData [step].rect1);			
			}
			
		} else if (currentGuideData [step].aniType == ANI_TYPE_ANI) {
			if (currentGuideData [step].rectType == 0) {
				GUIResource _r = Control.guiManager.guiResources [currentGuideData [step].resIndex1];
				
				int _id = currentGuideData [step].rectID1;
				GUIResource _r2 = Control.guiManager.guiResources [currentGuideData [step].resIndex2];				
				int _id2 = currentGuideData [step].rectID2;
				IGUI gui = Control.guiManager.GetCurrentGUI ();
				GuiData data = gui.GetGUIData ();
				Vector2 p1 = new Vector2 (data.x + _r.rects [_id].x + _r.rects [_id].width / 2.0f, data.y + _r.rects [_id].y + _r.rects [_id].height / 2.0f);
				Vector2 p2 = new Vector2 (data.x + _r2.rects [_id2].x+_r2.rects [_id2].width / 2.0f, data.y + _r2.rects [_id2].y+_r2.rects [_id2].height / 2.0f);
			} else {
				Vector2 p1 = new Vector2 (currentGuideData [step].rect1.x + currentGuideData [step].rect1.width / 2.0f, currentGuideData [step].rect1.y + currentGuideData [step].rect1.height / 2.0f);
				Vector2 p2 = new Vector2 (currentGuideData [step].rect2.x + currentGuideData [step].rect2.width / 2.0f, currentGuideData [step].rect2.y + currentGuideData [step].rect2.height / 2.0f);
				
			}
		
		}
		// Applied after any skip above, so the filter and input lock always belong to a step that
		// waits for an event.
		Control.guiManager.SetFilterEvent (currentGuideData [step].guiID, currentGuideData [step].eventID);
		Control.inputManager.SetEnable (currentGuideData [step].isPlayerControl);
		// Restarts the delay and skip countdown that Draw measures.
		startTime = Time.realtimeSinceStartup;
		isShowSkipBtn = false;
	}
	private void NextGuide ()
	{ 
		// Two-phase gates: a step flagged isStop first returns input to the player and clears the
		// filter, and only the next call proceeds. Likewise, isPause costs one more call. A step
		// flagged both therefore needs three calls to advance: set stop, then clear stop and set
		// pause, then clear pause and advance.
		if (!isStop) {
			if (currentGuideData [statusStep].isStop) {
				
				Control.inputManager.SetEnable (true);
				
				GuiData data = Control.fightGUI.GetGUIData ();
				data.filterEvent = -1;
				isStop = true;
				return;
			}
		} else {
			isStop = false;
		}
		
		if (!isPause) {
			if (currentGuideData [statusStep].isPause) {
				isPause = true;
				return;
			}
		} else {
			isPause = false;
		}
		statusStep++;
		// Passing the last step ends the guide.
		if (statusStep >= currentGuideData.Length) {
			Disable ();
		} else { 
			if (currentGuideData [statusStep].openMenu_1 == 1) {
				Control.fightGUI.OpenMenu_1 ();
			}
			if (currentGuideData [statusStep].openMenu_2 == 1) {
				Control.fightGUI.OpenMenu_2 ();
				
			}
			DoGuide (statusStep);
		}

	}
	public void ProcessGuide ()
	{
		if (isEnable) {
			NextGuide ();
		}
		
	}

	public void Draw ()
	{
		if (!isEnable || currentGuideData == null) {
			return;
		}
		if (isPause) {	
			return;
		}	
		// delayTime is in seconds, measured from DoGuide's startTime with real time, so it keeps
		// running even when game time is paused.
		if (Time.realtimeSinceStartup - startTime < currentGuideData [statusStep].delayTime) {//延迟执行步骤
			return;
		}
		if (isStop) {
			return;
		}
		// Example: 3.7 s elapsed gives timeShow = 10 - 3 = 7; from 10 s onward the skip flag is
		// raised and timeShow stays 0.
		if (Time.realtimeSinceStartup - startTime >= SKIP_GUIDE_TIME) {
			isShowSkipBtn = true;	
			timeShow = 0;
		} else {
			timeShow = SKIP_GUIDE_TIME - (int)(Time.realtimeSinceStartup - startTime);
		}
		if (currentGuideData [statusStep].aniType == ANI_TYPE_ARROW) {
			DrawArrowGuide ();
		} else if (currentGuideData [statusStep].aniType == ANI_TYPE_ANI) {			
			
		} else if (currentGuideData [statusStep].aniType == ANI_TYPE_UI) {
			if (!currentGuideData [statusStep].isOpenGUI) {
				currentGuideData [statusStep].isOpenGUI = true;
				Control.guiManager.OpenGUI (new ShowImageGUI (currentGuideData [statusStep].info));
			}		
		}
		
		// Checks the event recorded by the GUI manager on every draw, so a matching event advances
		// the step on the next call.
		CheckEventActive (Control.guiManager.currentGUIEventType);


	}

	public void CalcPositions (Rect rect)
	{
		// Horizontal room needed beside the target: bubble width plus arrow width. The arrow is
		// texture 2 for the left side and texture 1 for the right.
		float left_right = CommonTexture2.guideVects [0].x + CommonTexture2.guideVects [2].x;
		float up_down = CommonTexture2.guideVects [0].x + CommonTexture2.guideVects [1].x;
		
		// Vertical room needed above or below the target: bubble height plus arrow height. The
		// arrow is texture 4 for the top and texture 3 for the bottom.
		float maxVerticalHeight = CommonTexture2.guideVects [0].y + CommonTexture2.guideVects [4].y;
		float maxVerticalWidth = CommonTexture2.guideVects [0].y + CommonTexture2.guideVects [3].y;
		
		float leftSpace = rect.x - left_right;
		float rightSpace = Screen.width - (rect.x + rect.width) - up_down;
		float topSpace = rect.y - maxVerticalHeight;
		float bottomSpace = Screen.height - (rect.y + rect.height) - maxVerticalWidth;
		
		
		// Picks the side with the most free space; ties go to the earlier branch (left, right,
		// top, bottom). Example: rect (400,300,100,50) on a 1280x720 screen with a 200x80 bubble
		// and 40x40 arrows gives spaces 160, 540, 180 and 250, so the right side wins with bubble
		// at (540,285) and arrow at (500,305).
		if (leftSpace >= rightSpace && leftSpace >= topSpace && leftSpace >= bottomSpace) {//左
			bg_x = rect.x - left_right;
			bg_y = rect.y + rect.height / 2 - CommonTexture2.guideVects [0].y / 2;
			// The arrow sits against the target's edge and the bubble sits beyond the arrow, both
			// centred on the target's middle.
			arrow_x = rect.x - CommonTexture2.guideVects [2].x;
			arrow_y = rect.y + rect.height / 2 - CommonTexture2.guideVects [2].y / 2;
			draw_type = 0;
		} else if (rightSpace >= leftSpace && rightSpace >= topSpace && rightSpace >= bottomSpace) {//右
			bg_x = rect.x + rect.width + CommonTexture2.guideVects [1].x;
			bg_y = rect.y + rect.height / 2 - CommonTexture2.guideVects [0].y / 2;
			arrow_x = rect.x + rect.width;
			arrow_y = rect.y + rect.height / 2 - CommonTexture2.guideVects [1].y / 2;
			draw_type = 1;
		} else if (topSpace >= leftSpace && topSpace >= rightSpace && topSpace >= bottomSpace) {//顶
			bg_x = rect.x + rect.width / 2 - CommonTexture2.guideVects [0].x / 2;
			bg_y = rect.y - maxVerticalHeight;
			arrow_x = rect.x + rect.width / 2 - CommonTexture2.guideVects [4].x / 2;
			arrow_y = rect.y - CommonTexture2.guideVects [4].y;
			draw_type = 2;
		} else if (bottomSpace >= leftSpace && bottomSpace >= rightSpace && bottomSpace >= topSpace) {//底
			bg_x = rect.x + rect.width / 2 - CommonTexture2.guideVects [0].x / 2;
			bg_y = rect.y + rect.height + CommonTexture2.guideVects [3].y;
			arrow_x = rect.x + rect.width / 2 - CommonTexture2.guideVects [3].x / 2;
			arrow_y = rect.y + rect.height;
			draw_type = 3;
		}
		
	}

	//绘制新手引导
	public void DrawArrowGuide ()
	{
		float shift = 0f;
		// Alternates every 250 ms between the offset and none, so the guide bobs away from the
		// target and back.
		if (Utils.GetSystemMillisecond () % 500 < 250) {
			shift = SHIFT_10;
		} else {
			shift = 0;
		}
		
		// Left and right placements bob horizontally; top and bottom placements bob vertically.
		// The text label moves with the bubble.
		if (draw_type == 0) {
			GUI.DrawTexture (new Rect (bg_x + shift, bg_y, CommonTexture2.guideVects [0].x, CommonTexture2.guideVects [0].y), CommonTexture2.guideTexture [0]);
			GUI.DrawTexture (new Rect (arrow_x + shift, arrow_y, CommonTexture2.guideVects [2].x, CommonTexture2.guideVects [2].y), CommonTexture2.guideTexture [2]);
			MyGUI.Label (new Rect (bg_x + shift, bg_y, CommonTexture2.guideVects [0].x, CommonTexture2.guideVects [0].y), currentGuideData [statusStep].info, CommonText.str30middleStyles [0], 1f);
		} else if (draw_type == 1) {
			GUI.DrawTexture (new Rect (bg_x + shift, bg_y, CommonTexture2.guideVects [0].x, CommonTexture2.guideVects [0].y), CommonTexture2.guideTexture [0]);
			GUI.DrawTexture (new Rect (arrow_x + shift, arrow_y, CommonTexture2.guideVects [1].x, CommonTexture2.guideVects [1].y), CommonTexture2.guideTexture [1]);
			MyGUI.Label (new Rect (bg_x + shift, bg_y, CommonTexture2.guideVects [0].x, CommonTexture2.guideVects [0].y), currentGuideData [statusStep].info, CommonText.str30middleStyles [0], 1f);
		} else if (draw_type == 2) {
			GUI.DrawTexture (new Rect (bg_x, bg_y + shift, CommonTexture2.guideVects [0].x, CommonTexture2.guideVects [0].y), CommonTexture2.guideTexture [0]);
			GUI.DrawTexture (new Rect (arrow_x, arrow_y + shift, CommonTexture2.guideVects [4].x, CommonTexture2.guideVects [4].y), CommonTexture2.guideTexture [4]);
			MyGUI.Label (new Rect (bg_x, bg_y + shift, CommonTexture2.guideVects [0].x, CommonTexture2.guideVects [0].y), currentGuideData [statusStep].info, CommonText.str30middleStyles [0], 1f);
		} else if (draw_type == 3) {
			GUI.DrawTexture (new Rect (bg_x, bg_y + shift, CommonTexture2.guideVects [0].x, CommonTexture2.guideVects [0].y), CommonTexture2.guideTexture [0]);
			GUI.DrawTexture (new Rect (arrow_x, arrow_y + shift, CommonTexture2.guideVects [3].x, CommonTexture2.guideVects [3].y), CommonTexture2.guideTexture [3]);
			MyGUI.Label (new Rect (bg_x, bg_y + shift, CommonTexture2.guideVects [0].x, CommonTexture2.guideVects [0].y), currentGuideData [statusStep].info, CommonText.str30middleStyles [0], 1f);
		}
	}

	public void CheckEventActive (int eventtype)
	{
		// Clearing the GUI manager's event state after a match stops the same event from
		// satisfying the following step too.
		if (currentGuideData != null && !isPause && !isStop && currentGuideData [statusStep].eventID == eventtype) {
			Control.guiManager.currentGUIEventType = -1;
			Control.guiManager.currentGUIType = -1;
			Control.guiManager.currentEventType = -1;
			Control.guiManager.currentGUIFilterEventType = -1;
			NextGuide ();
		}
	}
}

public class GuideData
{
	/// <summary>
	/// 1 draws an arrow bubble, 2 is the two-point type, and 3 opens an image window with info.
	/// </summary>
	public int aniType;
	public int guiID;
	/// <summary>
	/// 0 means resIndex/rectID pairs into GUI resources; otherwise rect1 and rect2 are absolute.
	/// </summary>
	public int rectType;
	public int resIndex1, resIndex2;
	public int rectID1, rectID2;
	public Rect rect1, rect2;
	/// <summary>
	/// A value of 1 opens the matching fight menu before the step runs.
	/// </summary>
	public int openMenu_1;
	public int openMenu_2;
	public int eventID;
	public string info;
	public string picture;
	/// <summary>
	/// Seconds after the step starts before anything is drawn.
	/// </summary>
	public float delayTime;
	/// <summary>
	/// Whether player input stays enabled while the step waits.
	/// </summary>
	public bool isPlayerControl;
	public bool isPause;
	public bool isStop;
	public bool isOpenGUI;
}
