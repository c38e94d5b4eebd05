/*
 * Shows the camp-two reward task window. The left side is a scrolling list of camp tasks that have
 * not been accepted yet. The right side is a scrolling detail panel for the selected task, with
 * its objectives, a reward grid and an accept button. Init must run before Open, Action or Draw:
 * it loads the layout, builds the styles and calls UpdateTaskData, which fills campRewardTasks,
 * sizes the list and selects the first entry. Action reads the two sliders into sliderY1 and
 * sliderY2, and Draw uses them to shift the list and detail groups. Clicks go through GUIEvent;
 * Close frees everything, so Init must run again before the window is reused.
 */
using System.Collections.Generic;
using UnityEngine;

public class CampRewardTwoGUI : IGUI {
	private int currentclientbtnIndex = -1;
	/// <summary>
	/// Holds the id of the selected task, not a list index, and is -1 when nothing is selected.
	/// DrawTaskItemBtn compares it with each row's task id to choose the highlighted style.
	/// </summary>
	private int taskIndicator = -1;
	/// <summary>
	/// Spacing values scaled to the screen, where the name gives the unscaled size. For example,
	/// X_92 is the side of a reward cell.
	/// </summary>
	private float Y_12 = 12f * Utils.scaleY;
	private float Y_6 = 6f * Utils.scaleY;
	private float X_8 = 8f * Utils.scaleX;
	private float X_27 = 27f * Utils.scaleX;
	private float X_92 = 92f * Utils.scaleX;
	private float X_10 = 10f * Utils.scaleX;

	/// <summary>
	/// Number of reward cells per row in the detail grid. Both the row wrap in Window and the
	/// reward_lines count depend on it.
	/// </summary>
	private static int REWARD_COUNT_PER_LINE = 5;

	private GuiData gdata;
	private GUIResource guiRes;

	private SliderControl sliderControl1;
	private SliderControl sliderControl2;
	/// <summary>
	/// Scroll offsets read from the sliders in Action and applied as the y of the inner groups in
	/// Window.
	/// </summary>
	private float sliderY1;
	private float sliderY2;
	/// <summary>
	/// Full content heights passed to the sliders, never less than the visible panel height.
	/// </summary>
	private float sideHeight1;
	private float sideHeight2;
	/// <summary>
	/// Set by CalcContentHeight so that the next Draw measures the text and reward rows into
	/// height_1, height_2, height_3, reward_lines and sideHeight2. That Draw clears it at the end,
	/// so later frames reuse the cached values.
	/// </summary>
	private bool flagCalc;

	private List<int> campRewardTasks;

	private Texture2D itemTex_1;
	private Texture2D itemTex_2;

	private GUIStyle taskBtnStyle_1;
	private GUIStyle taskBtnStyle_2;
	/// <summary>
	/// Row counter for the list, reset on every Draw. Row 0 is the progress label and task rows
	/// start at 1.
	/// </summary>
	private int loopCount;
	/// <summary>
	/// Id of the task whose row was clicked, handed from DrawTaskItemBtn to GUIEvent.
	/// </summary>
	private int tempCount;

	private Task showTask;
	private GUIStyle segmentTitleStyle;
	private GUIStyle textInfoStyle;
	/// <summary>
	/// Row template rects stored relative to list panel rects[10]. Each is shifted down by row
	/// index times item_height when drawn.
	/// </summary>
	private Rect rect_1, rect_2, rect_3, rect_4, rect_5, rect_6;
	private float item_height;

	private Texture2D stateNoneTex;
	private Texture2D stateAcceptedTex;
	private Texture2D stateFinishedTex;
	private float height_1; 
	private float[] height_2;
	private float height_3;
	private int reward_lines;
	private float contWidth;

	public CampRewardTwoGUI () { }

	public void SetGUIResourceList () {
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init () {
		gdata = new GuiData();
		gdata.id = GUIDef.GUI_CampRewardTwoGUI;

		guiRes = new GUIResource("RewardGUI");
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		// Each rect becomes an offset from the list panel's corner, because rows are drawn inside
		// GUI.BeginGroup(rects[10]) where coordinates start at that corner.
		rect_1 = new Rect(guiRes.rects[17].x - guiRes.rects[10].x, guiRes.rects[17].y - guiRes.rects[10].y,
			guiRes.rects[17].width, guiRes.rects[17].height);
		rect_2 = new Rect(guiRes.rects[18].x - guiRes.rects[10].x, guiRes.rects[18].y - guiRes.rects[10].y,
			guiRes.rects[18].width, guiRes.rects[18].height);
		rect_3 = new Rect(guiRes.rects[6].x - guiRes.rects[10].x, guiRes.rects[6].y - guiRes.rects[10].y,
			guiRes.rects[6].width, guiRes.rects[6].height);
		rect_4 = new Rect(guiRes.rects[11].x - guiRes.rects[10].x, guiRes.rects[11].y - guiRes.rects[10].y,
			guiRes.rects[11].width, guiRes.rects[11].height);
		rect_5 = new Rect(guiRes.rects[7].x -  guiRes.rects[10].x, guiRes.rects[7].y - guiRes.rects[10].y,
			guiRes.rects[7].width, guiRes.rects[7].height);
		rect_6 = new Rect(guiRes.rects[29].x - guiRes.rects[10].x, guiRes.rects[29].y - guiRes.rects[10].y,
			guiRes.rects[29].width, guiRes.rects[29].height);
		// Row pitch of the task list: row n is drawn n times this value below its template rect.
		item_height = guiRes.rects[7].height;

		campRewardTasks = new List<int>();

		itemTex_1 = (Texture2D)UnityEngine.Resources.Load("UI/sys1_shurukuang", typeof(Texture2D));
		itemTex_2 = (Texture2D)UnityEngine.Resources.Load("UI/sys1_shurukuang_down", typeof(Texture2D));

		taskBtnStyle_1 = new GUIStyle();
		taskBtnStyle_1.normal.background = itemTex_1;
		taskBtnStyle_1.active.background = itemTex_2;

		// Backgrounds are swapped relative to taskBtnStyle_1, so the selected row shows the
		// pressed look while idle.
		taskBtnStyle_2 = new GUIStyle();
		taskBtnStyle_2.normal.background = itemTex_2;
		taskBtnStyle_2.active.background = itemTex_1;

		segmentTitleStyle = new GUIStyle();
		segmentTitleStyle.normal.textColor = new Color(0.5f, 0.34f, 0.14f);
		segmentTitleStyle.font = CommonFont.commonFont;
		segmentTitleStyle.fontSize = CommonFont.Size24;
		segmentTitleStyle.normal.background = guiRes.images[17];
		segmentTitleStyle.alignment = TextAnchor.MiddleCenter;
		segmentTitleStyle.fixedHeight = guiRes.rects[8].height;
		segmentTitleStyle.margin = new RectOffset(0, 0, 0, (int)Y_12);

		textInfoStyle = new GUIStyle();
		textInfoStyle.normal.textColor = Color.white;
		textInfoStyle.alignment = TextAnchor.MiddleLeft; 
		textInfoStyle.font = CommonFont.commonFont;
		textInfoStyle.fontSize = CommonFont.Size20;
		textInfoStyle.wordWrap = true;
		textInfoStyle.padding = new RectOffset((int)X_8, (int)X_8, (int)X_8, (int)X_8);
		textInfoStyle.margin = new RectOffset(0, 0, (int)Y_6, (int)Y_6);

		// Must run after campRewardTasks and item_height are set, since CalcTaskListHeight reads
		// both.
		UpdateTaskData();

		stateNoneTex = (Texture2D)UnityEngine.Resources.Load("UI/ui_hongbao_wenhao", typeof(Texture2D));
		stateAcceptedTex = (Texture2D)UnityEngine.Resources.Load("UI/ui_hongbao_wenhao", typeof(Texture2D));
		stateFinishedTex = (Texture2D)UnityEngine.Resources.Load("UI/ui_hongbao_wenhao", typeof(Texture2D));

		contWidth = guiRes.rects[16].width;

		// Slider areas add the window origin to get screen coordinates, because drawing happens
		// inside the window group. The bars drawn in Window subtract the origin again.
		sliderControl1 = new SliderControl(new Rect(guiRes.rects[10].x + gdata.x, guiRes.rects[10].y + gdata.y, guiRes.rects[10].width, guiRes.rects[10].height), 
			Control.inputManager, gdata, guiRes.rects[5].width, 0);
		sliderControl2 = new SliderControl(new Rect(guiRes.rects[16].x + gdata.x, guiRes.rects[16].y + gdata.y, guiRes.rects[16].width, guiRes.rects[16].height), 
			Control.inputManager, gdata, guiRes.rects[5].width, 0);
	}
		
	public void Open(){
		gdata.isShow = true;
	}

	/// <summary>
	/// Releases the layout and loaded textures and nulls the fields. Action and Draw see the null
	/// gdata and stop, but other members need Init to run again first.
	/// </summary>
	public void Close(){
		gdata = null;
		if (guiRes != null) {
			guiRes.Free();
			guiRes = null;
		}

		campRewardTasks.Clear();
		campRewardTasks = null;

		Resources.UnloadAsset(itemTex_1);
		itemTex_1 = null;
		Resources.UnloadAsset(itemTex_2);
		itemTex_2 = null;
		taskBtnStyle_1 = null;
		taskBtnStyle_2 = null;
		showTask = null;
		segmentTitleStyle = null;
		textInfoStyle = null;
		Resources.UnloadAsset(stateNoneTex);
		stateNoneTex = null;
		Resources.UnloadAsset(stateAcceptedTex);
		stateAcceptedTex = null;
		Resources.UnloadAsset(stateFinishedTex);
		stateFinishedTex = null;

		sliderControl1 = null;
		sliderControl2 = null;
	}

	public void Action(){
		if (gdata == null || !gdata.isShow)
			return;

		sliderY1 = sliderControl1.SliderUpDown(sideHeight1, 0, false);
		sliderY2 = sliderControl2.SliderUpDown(sideHeight2, 0, false);
	}
		
	/// <summary>
	/// Rebuilds the list from camp tasks still in STATE_NONE whose camp requirement is CAMP_TWO or
	/// CAMP_ALL. Tasks keep the order the manager's collection yields them. It then resets
	/// scrolling and selects the first task.
	/// </summary>
	public void UpdateTaskData () {
		campRewardTasks.Clear();
		foreach (Task tempTask in Control.taskManager.tasks.Values) { 
			if (tempTask.type == Task.TYPE_CAMP && tempTask.state == Task.STATE_NONE) {
				if (tempTask.xuqiu_zhenying == Task.CAMP_TWO || tempTask.xuqiu_zhenying == Task.CAMP_ALL)
					campRewardTasks.Add(tempTask.id);
			}
		}

		CalcTaskListHeight();
		SelectTask();
	}

	/// <summary>
	/// Counts one row per task plus one for the progress label, then raises the result to at least
	/// the visible panel height. With 3 tasks and item_height 80 the content is 320, so in a
	/// 400-high panel sideHeight1 becomes 400 and the list does not scroll.
	/// </summary>
	private void CalcTaskListHeight () {
		sliderY1 = 0;
		sliderY2 = 0;
		float height = 0f;
		height = (campRewardTasks.Count + 1) * item_height;
		if (height < guiRes.rects[10].height )
			sideHeight1 = guiRes.rects[10].height;
		else 
			sideHeight1 = height;
	}

	/// <summary>
	/// With an empty list taskIndicator stays -1. CalcContentHeight runs only when the id is found,
	/// because it reads showTask's events.
	/// </summary>
	private void SelectTask () {
		taskIndicator = -1;
		if (campRewardTasks.Count > 0)
			taskIndicator = campRewardTasks[0];
		
		if (Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask)) {
			CalcContentHeight();
		}
	}

	public void Draw () {
		if (gdata != null && gdata.isShow) {
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			Window(gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window (int windowID) {
		// Returns right after the close request, so nothing else is drawn in this pass.
		if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.returnButtonStyle)) {
			GUIEvent(1);
			return;
		}
			
		GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);

		GUI.Label(guiRes.rects[65], Task.CAMP_TYPE_NAMES[Task.CAMP_TWO], CommonText.str24middleStyles[0]);

		GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
		GUI.DrawTexture(guiRes.rects[2], guiRes.images[14]);
		GUI.BeginGroup(guiRes.rects[10]);
		{
			// The inner group is as tall as the panel plus sideHeight1 and is moved by sliderY1,
			// so the outer group clips it to the visible area.
			GUI.BeginGroup(new Rect(0f, sliderY1, guiRes.rects[10].width, guiRes.rects[10].height + sideHeight1));
			{
				loopCount = 0;
				// The progress label takes row 0 and shows the accepted count against the maximum
				// kept by the task manager.
				DrawTaskGroupLabel(string.Format("当前进度({0}/{1})", Control.taskManager.zhenying_accept, Control.taskManager.zhenying_max), loopCount++);

				foreach (int taskId in campRewardTasks) { 
					DrawTaskItemBtn(taskId, loopCount++);
				}
			}
			GUI.EndGroup();
		}
		GUI.EndGroup();

		// The detail panel is drawn only while a selected task was found.
		if (showTask != null) {
			GUI.BeginGroup(guiRes.rects[16]);
			{
				GUI.BeginGroup(new Rect(0f, sliderY2, guiRes.rects[16].width, guiRes.rects[16].height + sideHeight2));
				{
					float tempY = 0;
					string title_1 = "任务目标";
					// Measured only on the frame after a selection; later frames reuse height_1.
					if (flagCalc) 
						height_1 = segmentTitleStyle.CalcHeight(new GUIContent(title_1), contWidth);
					GUI.Label(new Rect(0, tempY, contWidth, height_1), title_1, segmentTitleStyle);
					// The divider lies along the bottom edge of the title.
					GUI.DrawTexture(new Rect(0f, tempY + height_1 - rect_2.height, contWidth, rect_2.height), guiRes.images[18]);
					tempY += height_1;

					// CalcContentHeight sized height_2 from this same showTask's event count, so
					// index i stays in range.
					for (int i = 0; i < showTask.task_event.Length; i++) {
						if (flagCalc) 
							height_2[i] = textInfoStyle.CalcHeight(new GUIContent(showTask.task_event[i].show_desc, null, null), contWidth);
						GUI.Label(new Rect(0, tempY, contWidth, height_2[i]), "<color=#327f91>" + showTask.task_event[i].show_desc + "</color>", textInfoStyle);
						tempY += height_2[i];
					}

					string title_2 = "任务奖励";
					if (flagCalc) 
						height_3 = segmentTitleStyle.CalcHeight(new GUIContent(title_2), contWidth);
					GUI.Label(new Rect(0, tempY, contWidth, height_3), title_2, segmentTitleStyle);
					GUI.DrawTexture(new Rect(0f, tempY + height_3 - rect_2.height, contWidth, rect_2.height), guiRes.images[18]);
					tempY += height_3;
						
					if (flagCalc)
						reward_lines = (showTask.jiangli_shuzhi.Length + showTask.jiangli_wupin.Length + showTask.gonghui_shuzhi.Length + showTask.gonghui_wupin.Length + REWARD_COUNT_PER_LINE) / REWARD_COUNT_PER_LINE;
					// All four reward loops share these counters. Rewards therefore flow into one
					// grid in order: numeric, items, guild numeric, then guild items.
					int lineIndex = 0;
					int columnIndex = 0;
					float columnX = X_27;
					float lineY = Y_12;
					for (int i = 0; i < showTask.jiangli_shuzhi.Length; i++) {
						// Cell x is columnX plus column times X_92, and y is the section start
						// plus lineY plus row times X_92. In this loop the third cell of a row has
						// columnIndex 2 and columnX = X_27 + 2 * X_10, so x = X_27 + 2 * X_10 + 2
						// * X_92.
						Rect lrect = new Rect(columnX + columnIndex * X_92, tempY + lineY + lineIndex * X_92, X_92, X_92);
						GUI.DrawTexture(lrect, CommonTexture2.PropsBGSquare);
						GUI.DrawTexture(lrect, CommonTexture2.EconomicIcon[showTask.jiangli_shuzhi[i].id]);
						GUI.Label(lrect, showTask.jiangli_shuzhi[i].iNum.ToString(), CommonText.str20lowerrightStyles[0]);
						columnX += X_10;
						columnIndex++;
						// After five cells the row wraps: the column and x start reset, and lineY
						// grows by Y_12 as the gap between rows.
						if (columnIndex >= REWARD_COUNT_PER_LINE) {
							lineIndex++;
							columnIndex = 0;
							columnX = X_27;
							lineY += Y_12;
						}
					}

					for (int i = 0; i < showTask.jiangli_wupin.Length; i++) {
						Rect lrect = new Rect(columnX + columnIndex * X_92, tempY + lineY + lineIndex * X_92, X_92, X_92);
						Graphics.DrawRewardInfo(lrect, showTask.jiangli_wupin[i], false);
						// Item cells also act as buttons that open the item's info window, but
						// only when sliderControl2.IsClick is true as well.
						if (GUI.Button(lrect, string.Empty, GUIStyle.none) && sliderControl2.IsClick) 
							Control.guiManager.OpenGUI(new PropsInfoGUI(Control.packageManager.GetPropsByID(showTask.jiangli_wupin[i].id)));
						columnIndex++;
						if (columnIndex >= REWARD_COUNT_PER_LINE) {
							lineIndex++;
							columnIndex = 0;
							columnX = X_27;
							lineY += Y_12;
						}
					}
						
					for (int i = 0; i < showTask.gonghui_shuzhi.Length; i++) {
						Rect lrect = new Rect(columnX + columnIndex * X_92, tempY + lineY + lineIndex * X_92, X_92, X_92);
						Graphics.DrawRewardInfo(lrect, showTask.gonghui_shuzhi[i], false);
						columnX += X_10;
						columnIndex++;
						if (columnIndex >= REWARD_COUNT_PER_LINE) {
							lineIndex++;
							columnIndex = 0;
							columnX = X_27;
							lineY += Y_12;
						}
					}
					for (int i = 0; i < showTask.gonghui_wupin.Length; i++) {
						Rect lrect = new Rect(columnX + columnIndex * X_92, tempY + lineY + lineIndex * X_92, X_92, X_92);
						Graphics.DrawRewardInfo(lrect, showTask.gonghui_wupin[i], false);
						if (GUI.Button(lrect, string.Empty, GUIStyle.none) && sliderControl2.IsClick) 
							Control.guiManager.OpenGUI(new PropsInfoGUI(Control.packageManager.GetPropsByID(showTask.gonghui_wupin[i].id)));
						columnIndex++;
						if (columnIndex >= REWARD_COUNT_PER_LINE) {
							lineIndex++;
							columnIndex = 0;
							columnX = X_27;
							lineY += Y_12;
						}
					}

					// Scroll height adds the reward lines, with their row spacing, to the title and
					// objective heights above.
					tempY += (X_92 + Y_12) * reward_lines;
					// Raised to at least the visible panel height, as in CalcTaskListHeight.
					if (flagCalc) {
						flagCalc = false;
						if (tempY < guiRes.rects[16].height)
							sideHeight2 = guiRes.rects[16].height;
						else 
							sideHeight2 = tempY;
					}
				}
				GUI.EndGroup();
			}
			GUI.EndGroup();

			// The accept button shows only while the task is still in STATE_NONE.
			if (showTask.state == Task.STATE_NONE) {
				if (GUI.Button(guiRes.rects[25], "接受", CommonStyle.buttonStyle)) 
					GUIEvent(4);
			} 

			// The bar rect comes from the slider in screen coordinates. The window origin is
			// subtracted because this draws inside the window group.
			if (sliderControl2.IsNeedDrawBar)
				GUI.Label(new Rect(sliderControl2.SliderBarRect().x - gdata.x, sliderControl2.SliderBarRect().y - gdata.y, sliderControl2.SliderBarRect().width, sliderControl2.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
		}

		if (sliderControl1.IsNeedDrawBar)
			GUI.Label(new Rect(sliderControl1.SliderBarRect().x - gdata.x, sliderControl1.SliderBarRect().y - gdata.y, sliderControl1.SliderBarRect().width, sliderControl1.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
	}

	/// <summary>
	/// Resets the cached measurements and sets flagCalc; the next Draw computes the real values.
	/// showTask must already be set, because height_2 is sized from its events.
	/// </summary>
	private void CalcContentHeight () {
		flagCalc = true;
		height_1 = 0f;
		height_2 = new float[showTask.task_event.Length];
		height_3 = 0f;
		reward_lines = 0;
	}

	/// <summary>
	/// Draws a header row at the given row index using the same template rects as task rows.
	/// </summary>
	private void DrawTaskGroupLabel (string showStr, int loopCount) {
		GUI.DrawTexture(new Rect(rect_1.x, rect_1.y + loopCount * item_height, rect_1.width, rect_1.height), guiRes.images[17]);
		GUI.DrawTexture(new Rect(rect_2.x, rect_2.y + loopCount * item_height, rect_2.width, rect_2.height), guiRes.images[18]);
		GUI.Label(new Rect(rect_3.x, rect_3.y + loopCount * item_height, rect_3.width, rect_3.height), showStr, CommonText.str24middleStyles[4]);
	}

	/// <summary>
	/// The first argument is a task id. An id missing from the task manager draws nothing, but the
	/// caller still advances the row, leaving it empty. Business and camp tasks get a type prefix;
	/// other types show no text.
	/// </summary>
	private void DrawTaskItemBtn (int i, int loopCount) {
		Task tempTask;
		if (Control.taskManager.tasks.TryGetValue(i, out tempTask)) {
			string str = string.Empty;
			if (tempTask.type == Task.TYPE_BUSINESS)
				str = "【商】" + tempTask.name;
			else if (tempTask.type == Task.TYPE_CAMP)
				str = "【阵】" + tempTask.name;

			// An unselected row raises event 2 to select its task. The selected row uses the
			// swapped style and raises event 3.
			if (taskIndicator != i) {
				DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), tempTask.state);
				if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_1) && sliderControl1.IsClick) {
					tempCount = i;
					GUIEvent(2);
				}
				GUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), str, CommonText.str22leftStyles[10]);
			} else {
				DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), tempTask.state);
				if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_2) && sliderControl1.IsClick) {
					tempCount = i;
					GUIEvent(3);
				}
				GUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), str, CommonText.str22leftStyles[10]);
			}
		}
	}

	/// <summary>
	/// States other than these three draw no icon.
	/// </summary>
	private void DrawStateIcon (Rect rect, byte state) {
		if (state == Task.STATE_NONE)
			GUI.DrawTexture(rect, stateNoneTex);
		else if (state == Task.STATE_ACCEPTED)
			GUI.DrawTexture(rect, stateAcceptedTex);
		else if (state == Task.STATE_FINISHED)
			GUI.DrawTexture(rect, stateFinishedTex);
	}

	public int CurrentClickButton () {
		return currentclientbtnIndex;
	}

	public void DrawHintBox (Rect targetposition, bool showme, HintType type) {}

	public GuiData GetGUIData () {
		return gdata;
	}

	/// <summary>
	/// Stores the event type on the manager before the focus check, so it is recorded even when
	/// this window ignores the event. Event 1 closes the window, 2 selects the clicked task and
	/// re-arms measurement, 3 does nothing, and 4 accepts the shown task.
	/// </summary>
	public void GUIEvent(int eventType){
		Control.guiManager.currentGUIEventType = eventType;

		if (!gdata.isFocus)
			return;

		switch (eventType) {
		case 1:
			Control.guiManager.CloseGUI(GUIDef.GUI_CampRewardTwoGUI);
			break;
		case 2:
			taskIndicator = tempCount;
			Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask);
			CalcContentHeight();
			break;
		case 3:
			break;
		case 4:
			Control.taskManager.AcceptTask(true, showTask.id);
			break;
		}
	}

	/// <summary>
	/// Focus is passed on to both sliders along with the window.
	/// </summary>
	public void SetFoucs(bool ok){
		gdata.isFocus = ok;
		sliderControl1.SetFoucs(ok);
		sliderControl2.SetFoucs(ok);
	}
}
