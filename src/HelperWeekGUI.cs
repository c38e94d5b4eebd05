/*
 * Shows a weekly schedule grid: one row per distinct start time and one column per weekday, with
 * each scheduled entry's name placed in the cells of the days it runs. Init reads the shared
 * schedule list, builds the sorted row keys, sizes the scrollable content and loads icons. Action
 * turns slider input into a vertical offset that Draw applies to the grid, so Init must run before
 * either. Clicking a cell stores that entry and opens a detail view through GUIEvent. Close
 * releases resources and nulls gdata, which turns Draw and Action into no-ops.
 */
using UnityEngine;

public class HelperWeekGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	private HelperMainGUI helperMainGUI;

	private SliderControl sliderControl1;

	private float sliderY1;

	private float sideHeight1;

	/// <summary>
	/// Same list object as Control.scheduleHelperManager.schedulePs, not a copy, so the icon
	/// textures written into its entries are visible to other holders of the list.
	/// </summary>
	private System.Collections.Generic.List<ScheduleHelperManager.ScheduleP> scheduleps;

	private ScheduleHelperManager.ScheduleP selectScheduleP;

	/// <summary>
	/// Screen offset of the parent window's child area, so the slider's hit rect lines up with
	/// where this window is actually drawn.
	/// </summary>
	private int TEMP_X;

	private int TEMP_Y;

	/// <summary>
	/// Distinct "HH:mm" start times, sorted ascending; its count is the number of grid rows.
	/// </summary>
	private System.Collections.Generic.List<string> startTimeList = new System.Collections.Generic.List<string>();

	public HelperWeekGUI(HelperMainGUI mainGUI)
	{
		this.helperMainGUI = mainGUI;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_HelperWeekGUI;
		this.guiRes = new GUIResource("HelperWeekGUI", true, 0, 0);
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.TEMP_X = (int)this.helperMainGUI.GetGUIData().x + (int)this.helperMainGUI.SonGUIRect.x;
		this.TEMP_Y = (int)this.helperMainGUI.GetGUIData().y + (int)this.helperMainGUI.SonGUIRect.y;
		this.scheduleps = Control.scheduleHelperManager.schedulePs;
		this.InitTimeList();
		// The slider rect is the clip area rects[5] shifted by TEMP_X/TEMP_Y, because input is
		// tested in screen space while drawing is group-relative.
		this.sliderControl1 = new SliderControl(new Rect(this.guiRes.rects[5].x + TEMP_X, this.guiRes.rects[5].y + TEMP_Y, this.guiRes.rects[5].width, this.guiRes.rects[5].height), Control.inputManager, null);
		// Total scrollable height, computed after InitTimeList has filled the rows; for example, 4
		// start times with a row height of 40 give 160.
		this.sideHeight1 = startTimeList.Count * this.guiRes.rects[3].height;
		this.LoadAwardIcon();
		Debuger.Log("startTimeList.Count：" + this.startTimeList.Count);
		Debuger.Log("guiRes.rects[3].height：" + this.guiRes.rects[3].height);
		Debuger.Log("sideHeight1：" + this.sideHeight1);
		Debuger.Log("打开小助手周历界面");
	}

	/// <summary>
	/// Loads a texture for every non-null award icon name into the matching slot of awardIconTexs,
	/// so that array must be at least as long as awardIconNames.
	/// </summary>
	private void LoadAwardIcon()
	{
		if (this.scheduleps != null && this.scheduleps.Count > 0)
		{
			for (int i = 0; i < this.scheduleps.Count; i++)
			{
				if (this.scheduleps[i].awardIconNames != null && this.scheduleps[i].awardIconNames.Length > 0)
				{
					for (int j = 0; j < this.scheduleps[i].awardIconNames.Length; j++)
					{
						if (this.scheduleps[i].awardIconNames[j] != null)
						{
							this.scheduleps[i].awardIconTexs[j] = Resource.GetIcon(this.scheduleps[i].awardIconNames[j], 1, 1, false, false);
						}
					}
				}
				if (this.scheduleps[i].iconName != null)
				{
					Debuger.Log("scheduleps[i].iconName: " + this.scheduleps[i].iconName);
					this.scheduleps[i].iconTex = Resource.GetIcon(this.scheduleps[i].iconName, 1, 1, false, false);
				}
			}
		}
	}

	/// <summary>
	/// Frees icons by the same names LoadAwardIcon used, so each load is paired with one free.
	/// </summary>
	private void FreeAwardIcon()
	{
		if (this.scheduleps != null && this.scheduleps.Count > 0)
		{
			for (int i = 0; i < this.scheduleps.Count; i++)
			{
				if (this.scheduleps[i].awardIconNames != null && this.scheduleps[i].awardIconNames.Length > 0)
				{
					for (int j = 0; j < this.scheduleps[i].awardIconNames.Length; j++)
					{
						if (this.scheduleps[i].awardIconNames[j] != null)
						{
							Resource.FreeIcon(this.scheduleps[i].awardIconNames[j]);
						}
					}
				}
				if (this.scheduleps[i].iconName != null)
				{
					Resource.FreeIcon(this.scheduleps[i].iconName);
				}
			}
		}
	}

	/// <summary>
	/// gdata is nulled here, so Draw and Action stop doing anything after Close.
	/// </summary>
	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		this.sliderControl1 = null;
		this.FreeAwardIcon();
	}

	public void Open()
	{
		this.gdata.isShow = true;
	}

	public void Close()
	{
		this.Free();
	}

	public void Action()
	{
		// Scrolling only reacts while this window has focus.
		if (this.gdata == null || !this.gdata.isFocus)
		{
			return;
		}
		if (this.sliderControl1 == null)
		{
			return;
		}
		if (this.sliderControl1 != null)
		{
			// The returned offset becomes the y of the inner group in Window, shifting every row
			// together.
			this.sliderY1 = this.sliderControl1.SliderUpDown(this.sideHeight1, 0f, false);
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			this.Window(this.gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int id)
	{
		GUI.DrawTexture(this.guiRes.rects[9], this.guiRes.images[9]);
		GUI.Label(this.guiRes.rects[88], "日", CommonText.str24middleStyles[10]);
		GUI.Label(this.guiRes.rects[89], "一", CommonText.str24middleStyles[10]);
		GUI.Label(this.guiRes.rects[90], "二", CommonText.str24middleStyles[10]);
		GUI.Label(this.guiRes.rects[91], "三", CommonText.str24middleStyles[10]);
		GUI.Label(this.guiRes.rects[92], "四", CommonText.str24middleStyles[10]);
		GUI.Label(this.guiRes.rects[93], "五", CommonText.str24middleStyles[10]);
		GUI.Label(this.guiRes.rects[94], "六", CommonText.str24middleStyles[10]);
		GUI.Label(this.guiRes.rects[6], "开启时间", CommonText.str24middleStyles[10]);
		if (this.scheduleps != null && this.scheduleps.Count > 0)
		{
			// The outer group clips to the list area, and the inner group is moved by sliderY1 so
			// rows scroll inside it.
			GUI.BeginGroup(this.guiRes.rects[5]);
			GUI.BeginGroup(new Rect(0f, this.sliderY1, this.guiRes.rects[5].width, this.sideHeight1));
			for (int i = 0; i < this.startTimeList.Count; i++)
			{
				// Resource rects are in window coordinates; subtracting the group origin converts
				// them to group-local positions.
				float groupX = -this.guiRes.rects[5].x;
				if (i % 2 == 0)
				{
					// Even rows use the rects[54]/rects[10] background; row i sits i row-heights
					// below the first.
					float rowY = -this.guiRes.rects[5].y + i * this.guiRes.rects[3].height;
					GUI.DrawTexture(new Rect(this.guiRes.rects[54].x + groupX, this.guiRes.rects[54].y + rowY, this.guiRes.rects[54].width, this.guiRes.rects[54].height), this.guiRes.images[10]);
					for (int j = 1; j < 8; j++)
					{
						// The column matching today gets images[60] in place of the normal cell
						// image.
						if (j == this.GetWeekTime(System.DateTime.Today))
						{
							GUI.DrawTexture(new Rect(this.guiRes.rects[10].x + groupX + (j - 1) * this.guiRes.rects[10].width, this.guiRes.rects[10].y + rowY, this.guiRes.rects[10].width, this.guiRes.rects[10].height), this.guiRes.images[60]);
						}
						else
						{
							GUI.DrawTexture(new Rect(this.guiRes.rects[10].x + groupX + (j - 1) * this.guiRes.rects[10].width, this.guiRes.rects[10].y + rowY, this.guiRes.rects[10].width, this.guiRes.rects[10].height), this.guiRes.images[10]);
						}
					}
				}
				else if (i % 2 != 0)
				{
					// Odd rows are offset from the previous even row (i - 1), so their extra
					// downward step comes from where rects[57] and rects[22] sit.
					float oddRowY = -this.guiRes.rects[5].y + (i - 1) * this.guiRes.rects[3].height;
					GUI.DrawTexture(new Rect(this.guiRes.rects[57].x + groupX, this.guiRes.rects[57].y + oddRowY, this.guiRes.rects[57].width, this.guiRes.rects[57].height), this.guiRes.images[22]);
					for (int k = 1; k < 8; k++)
					{
						if (k == this.GetWeekTime(System.DateTime.Today))
						{
							GUI.DrawTexture(new Rect(this.guiRes.rects[22].x + groupX + (k - 1) * this.guiRes.rects[22].width, this.guiRes.rects[22].y + oddRowY, this.guiRes.rects[22].width, this.guiRes.rects[22].height), this.guiRes.images[60]);
						}
						else
						{
							GUI.DrawTexture(new Rect(this.guiRes.rects[22].x + groupX + (k - 1) * this.guiRes.rects[22].width, this.guiRes.rects[22].y + oddRowY, this.guiRes.rects[22].width, this.guiRes.rects[22].height), this.guiRes.images[22]);
						}
					}
				}
				GUI.Label(new Rect(this.guiRes.rects[39].x + groupX, this.guiRes.rects[39].y + -this.guiRes.rects[5].y + i * this.guiRes.rects[3].height, this.guiRes.rects[39].width, this.guiRes.rects[39].height), this.startTimeList[i], CommonText.str24middleStyles[10]);
				GUI.DrawTexture(new Rect(this.guiRes.rects[43].x + groupX, this.guiRes.rects[43].y + -this.guiRes.rects[5].y + i * this.guiRes.rects[3].height, this.guiRes.rects[43].width, this.guiRes.rects[43].height), this.guiRes.images[43]);
				for (int l = 0; l < this.scheduleps.Count; l++)
				{
					// The entry belongs in this row when the time part after the first space, cut
					// to 5 characters, equals the row key; e.g. "d 19:30:00" gives "19:30".
					if (this.scheduleps[l].startTime.Split(new char[]
					{
						' '
					})[1].Substring(0, 5) == this.startTimeList[i])
					{
						// Day numbers separated by '|', with 1 to 7 meaning Monday to Sunday; for
						// example "1|3|7" puts the name in columns 0, 2 and 6. A non-numeric part
						// makes Convert.ToInt32 throw.
						string[] activityDays = this.scheduleps[l].huodongDate.Split(new char[]
						{
							'|'
						});
						for (int m = 0; m < activityDays.Length; m++)
						{
							// Entries on today's column are labelled with style 4, all others with
							// style 10.
							if (System.Convert.ToInt32(activityDays[m]) == this.GetWeekTime(System.DateTime.Today))
							{
								GUI.Label(new Rect(this.guiRes.rects[68].x + groupX + (System.Convert.ToInt32(activityDays[m]) - 1) * this.guiRes.rects[10].width, this.guiRes.rects[68].y - this.guiRes.rects[5].y + i * this.guiRes.rects[3].height, this.guiRes.rects[68].width, this.guiRes.rects[68].height), this.scheduleps[l].name, CommonText.str20middleStyles[4]);
							}
							else
							{
								GUI.Label(new Rect(this.guiRes.rects[68].x + groupX + (System.Convert.ToInt32(activityDays[m]) - 1) * this.guiRes.rects[10].width, this.guiRes.rects[68].y - this.guiRes.rects[5].y + i * this.guiRes.rects[3].height, this.guiRes.rects[68].width, this.guiRes.rects[68].height), this.scheduleps[l].name, CommonText.str20middleStyles[10]);
							}
							// An invisible button covers the cell, and a click counts only when
							// the slider also reports IsClick.
							if (GUI.Button(new Rect(this.guiRes.rects[10].x + groupX + (System.Convert.ToInt32(activityDays[m]) - 1) * this.guiRes.rects[10].width, this.guiRes.rects[10].y - this.guiRes.rects[5].y + i * this.guiRes.rects[3].height, this.guiRes.rects[10].width, this.guiRes.rects[10].height), string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl1.IsClick)
							{
								this.selectScheduleP = this.scheduleps[l];
								this.GUIEvent(2);
							}
						}
					}
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
		}
		// These overlays are drawn after the scrolled groups are closed, so they stay fixed above
		// the grid.
		GUI.DrawTexture(this.guiRes.rects[8], this.guiRes.images[8]);
		GUI.DrawTexture(this.guiRes.rects[48], this.guiRes.images[8]);
		GUI.DrawTexture(this.guiRes.rects[49], this.guiRes.images[8]);
		GUI.DrawTexture(this.guiRes.rects[50], this.guiRes.images[8]);
		GUI.DrawTexture(this.guiRes.rects[51], this.guiRes.images[8]);
		GUI.DrawTexture(this.guiRes.rects[52], this.guiRes.images[8]);
		GUI.DrawTexture(this.guiRes.rects[53], this.guiRes.images[8]);
	}

	public void GUIEvent(int eventType)
	{
		// The event type is recorded on the manager even when the focus or input check below drops
		// the event.
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		// Every non-zero event plays the click sound; only type 2 has further handling.
		if (eventType != 0)
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		}
		if (eventType != 0)
		{
			if (eventType != 1)
			{
				if (eventType == 2)
				{
					// Opens the detail view for the entry chosen by the last clicked cell.
					Control.guiManager.OpenGUI(new HelperWeekDetailGUI(this.selectScheduleP));
				}
			}
		}
	}

	/// <summary>
	/// Focus is passed on to the slider so scrolling and the IsClick check follow this window's
	/// focus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.sliderControl1 != null)
		{
			this.sliderControl1.SetFoucs(ok);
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
		return this.gdata;
	}

	/// <summary>
	/// DayOfWeek counts Sunday as 0, and this moves it to 7, so Monday to Sunday map to 1 to 7,
	/// matching the grid columns and the day numbers in huodongDate.
	/// </summary>
	private int GetWeekTime(System.DateTime date)
	{
		int weekDay = System.Convert.ToInt32(date.DayOfWeek);
		if (weekDay == 0)
		{
			weekDay = 7;
		}
		return weekDay;
	}

	/// <summary>
	/// Collects each distinct start time once, so several entries at the same time share one row.
	/// </summary>
	private void InitTimeList()
	{
		this.startTimeList.Clear();
		foreach (ScheduleHelperManager.ScheduleP current in this.scheduleps)
		{
			string timeKey = current.startTime.Split(new char[]
			{
				' '
			})[1].Substring(0, 5);
			if (!this.startTimeList.Contains(timeKey))
			{
				this.startTimeList.Add(timeKey);
			}
		}
		// Zero-padded "HH:mm" keys sort in time order as strings, so "09:00" comes before "19:30".
		this.startTimeList.Sort(new System.Comparison<string>(HelperWeekGUI.SortTimeList));
		foreach (string current2 in this.startTimeList)
		{
			Debuger.Log("-->startTime: " + current2);
		}
	}

	/// <summary>
	/// Null keys sort before all non-null ones, and non-null keys fall back to string comparison.
	/// </summary>
	private static int SortTimeList(string a, string b)
	{
		if (a == null)
		{
			if (b == null)
			{
				return 0;
			}
			return -1;
		}
		else
		{
			if (b == null)
			{
				return 1;
			}
			int comparison = a.CompareTo(b);
			if (comparison != 0)
			{
				return comparison;
			}
			return a.CompareTo(b);
		}
	}
}
