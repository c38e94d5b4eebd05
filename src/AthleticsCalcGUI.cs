/*
 * Shows a team arena result screen. Init copies the outcome, the own team id, the teams and the
 * awards from the athletics team manager, sizes two scrollable member lists, and builds a slider
 * for each. While the panel is shown and focused, Action turns slider input into vertical offsets.
 * Draw uses those offsets to scroll the own team in the left list and any other team in the right
 * one, with the award row under the own team. The confirm button sends code 2 to GUIEvent, which
 * leaves the checkpoint or closes the panel depending on whether the player is in a scene. Init
 * must run before Open, Action and Draw.
 */
using System;
using UnityEngine;


public class AthleticsCalcGUI:IGUI
{
	private GuiData gdata;
	private GUIResource guiRes;
	private Rect leftTeamNameRect;//我方队伍名字Rect
	private Rect leftTeamExpRect;//我方队伍积分Rect
	private Rect leftGroupRecf;//我方团队队员面板Rect
	private SliderControl leftSlide;//左边滑动条 
	/// <summary>
	/// Vertical offset from leftSlide; Window uses it as the y of the inner group, so the member
	/// rows move inside the clipped list area.
	/// </summary>
	private float leftSliderY1;//左边的滑动参数 
	/// <summary>
	/// Total height of the left list: member count times the row height rects[69].height, e.g. 5
	/// members with 40-pixel rows give 200.
	/// </summary>
	private float leftSideHeight1;//左边能活动的框框总体高度
	
	private Rect rightTeamNameRect;//敌方队伍名字Rect
	private Rect rightTeamExpRect;//敌方队伍积分Rect
	private Rect rightGroupRecf;//敌方团队队员面板Rect
	private SliderControl rightSlide;//右边滑动条 
	private float rightSliderY1;//右边的滑动参数 
	private float rightSideHeight1;//右边能活动的框框总体高度
	
	
	/// <summary>
	/// Init stores the manager's array references here.
	/// </summary>
	public AthleticsTeam[] athleticsTeams;//竞技场团队信息
	public AthleticsAwards[] athleticsAwards;//竞技场团队奖励信息
	/// <summary>
	/// Splits the display: the team whose teamID equals this value goes on the left, and every
	/// other team goes on the right.
	/// </summary>
	public long selfTeamID;//自己的团队ID
	public bool isWin;//自己的团队是否获胜
	
	
	public AthleticsCalcGUI()
	{
	
	}
	
	
	
	public void Init()
	{
		gdata = new GuiData();

		gdata.isShow = false;
		gdata.id = GUIDef.GUI_AthleticsCalcGUI;
		guiRes = new GUIResource("AthleticsCalcGUI",true);
		
		gdata.width = guiRes.width;
		gdata.height =guiRes.height;
		gdata.x= guiRes.ox;
		gdata.y= guiRes.oy;
		
		selfTeamID = Control.athleticsTeamManager.selfTeamID;
		// The manager reports the outcome as an int; only the value 1 counts as a win.
		isWin = Control.athleticsTeamManager.isWin == 1?true:false;
		
		// A null array from the manager leaves the field's previous value in place.
		if (Control.athleticsTeamManager.athleticsAwards !=null)
		{
			athleticsAwards = Control.athleticsTeamManager.athleticsAwards;
		}
		
		if(Control.athleticsTeamManager.athleticsTeams != null)
		{
			athleticsTeams = Control.athleticsTeamManager.athleticsTeams;
			for(int i = 0; i < athleticsTeams.Length; i++)
			{
				// Entries with no member array add no height; if no matching team is found, that
				// side's height stays 0.
				if(athleticsTeams[i] == null || athleticsTeams[i].teamMembers == null)continue;
				
				if(selfTeamID == athleticsTeams[i].teamID)
				{
					// With several non-own teams, each assignment to rightSideHeight1 overwrites
					// the last, so the final such team's height is kept.
					leftSideHeight1 = athleticsTeams[i].teamMembers.Length * guiRes.rects[69].height;
				}
				else
				{
					rightSideHeight1 = athleticsTeams[i].teamMembers.Length * guiRes.rects[69].height;
				}
			}
		}
		
		leftTeamNameRect = guiRes.rects[47];
		leftTeamExpRect = guiRes.rects[46];
		leftGroupRecf = guiRes.rects[67];
		// The slider needs screen coordinates, so the panel origin is added to the group-relative
		// rects[67]; this is computed once, from gdata.x and gdata.y as set above.
		leftSlide = new SliderControl(new Rect(guiRes.rects[67].x + gdata.x, guiRes.rects[67].y + gdata.y,guiRes.rects[67].width,guiRes.rects[67].height) , Control.inputManager, null) ;
		
		rightTeamNameRect = guiRes.rects[31];
		rightTeamExpRect = guiRes.rects[32];
		rightGroupRecf = guiRes.rects[68];
		rightSlide = new SliderControl(new Rect(guiRes.rects[68].x + gdata.x, guiRes.rects[68].y + gdata.y,guiRes.rects[68].width,guiRes.rects[68].height) , Control.inputManager, null) ;
		
		
		
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}


	public void Close()
	{
		// Free nulls gdata and releases the resource; the sliders and the team fields stay set.
		Free();
	}
	
	private void Free()
	{
		gdata = null;
		if (guiRes!=null)
		{
			guiRes.Free();
			guiRes = null;
		}
	}
	


	
	public void Action()
	{
		// Sliders only read input while the panel is shown and focused; otherwise both offsets
		// keep their last values.
		if (gdata != null && gdata.isShow && gdata.isFocus)
		{
			if (leftSlide != null)
			{
				// Returns the current offset for a content height of leftSideHeight1; Window
				// applies it as the inner group's y.
				leftSliderY1 = leftSlide.SliderUpDown(leftSideHeight1, 0, false);
			}
			if(rightSlide != null)
			{
				rightSliderY1 = rightSlide.SliderUpDown(rightSideHeight1, 0, false);
			}
		}
		
	}
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			gdata.OnStatus();
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			Window(gdata.id);		
			GUI.EndGroup();
		}
	}
	
	
	
	
	private void Window(int windowID)
	{
		GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
		GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
		GUI.DrawTexture(guiRes.rects[13], guiRes.images[12]);
		
		GUI.Label(guiRes.rects[41],"角色", CommonText.str22middleStyles[9]);
		GUI.Label(guiRes.rects[33],"段位", CommonText.str22middleStyles[9]);
		GUI.Label(guiRes.rects[34],"伤害量", CommonText.str22middleStyles[9]);
		GUI.Label(guiRes.rects[64],"角色", CommonText.str22middleStyles[9]);
		GUI.Label(guiRes.rects[65],"段位", CommonText.str22middleStyles[9]);
		GUI.Label(guiRes.rects[66],"伤害量", CommonText.str22middleStyles[9]);
		MyGUI.Label(guiRes.rects[56],"奖励：",CommonText.str24middleStyles[1],1);
		
		
		// A win and a loss draw from different rect and texture indices, 11 or 71.
		if (isWin)
		{
			GUI.DrawTexture(guiRes.rects[11], guiRes.images[11]);
		}
		else
		{
			GUI.DrawTexture(guiRes.rects[71], guiRes.images[71]);
		}
		//绘制团队文本信息
		if(athleticsTeams != null)
		{
			
			for (int i = 0; i < athleticsTeams.Length; i++)
			{
				// The own team uses the left rects and styles; any other team is drawn into the
				// shared right rects.
				if (selfTeamID ==athleticsTeams[i].teamID)
				{
					MyGUI.Label(leftTeamNameRect, athleticsTeams[i].teamName, CommonText.str26middleStyles[1],1);
					// Only positive scores get an explicit plus sign, e.g. 15 shows "+15", while 0
					// and -3 print as "0" and "-3".
					if (athleticsTeams[i].teamExp>0)
					{
						GUI.Label(leftTeamExpRect, "+" + athleticsTeams[i].teamExp, CommonText.str24leftStyles[10]);
					}	
					else
					{
						GUI.Label(leftTeamExpRect, athleticsTeams[i].teamExp.ToString(), CommonText.str24leftStyles[10]);
					}
					// The outer group clips to the list area. The inner group is shifted by the
					// slider offset and is as tall as all the rows, so rows outside the area are
					// cut off.
					GUI.BeginGroup(leftGroupRecf);
					GUI.BeginGroup(new Rect(0,leftSliderY1,leftGroupRecf.width, leftSideHeight1));
					
					if (athleticsTeams[i].teamMembers != null&&athleticsTeams[i].teamMembers.Length>0)
					{
						for(int j = 0; j < athleticsTeams[i].teamMembers.Length; j++)
						{
							if(athleticsTeams[i].teamMembers == null)continue;
							
							// Resource rects are panel-relative, so the group origin is subtracted
							// to bring them into group space. Each row then moves down by j row
							// heights, e.g. row 2 sits 2 * rects[69].height below row 0.
							float x1 = -leftGroupRecf.x;
							float y1 = -leftGroupRecf.y + j * guiRes.rects[69].height;
							
							GUI.Label(new Rect(guiRes.rects[51].x + x1, guiRes.rects[51].y + y1, guiRes.rects[51].width, guiRes.rects[51].height) ,athleticsTeams[i].teamMembers[j].name, CommonText.str20middleStyles[2]);
							GUI.Label(new Rect(guiRes.rects[55].x + x1, guiRes.rects[55].y + y1, guiRes.rects[55].width, guiRes.rects[55].height) ,athleticsTeams[i].teamMembers[j].duanwei + string.Empty, CommonText.str20middleStyles[9]);
							GUI.Label(new Rect(guiRes.rects[53].x + x1, guiRes.rects[53].y + y1, guiRes.rects[53].width, guiRes.rects[53].height) ,athleticsTeams[i].teamMembers[j].outPut.ToString(), CommonText.str20middleStyles[9]);
							GUI.DrawTexture(new Rect(guiRes.rects[5].x + x1, guiRes.rects[5].y + y1, guiRes.rects[5].width, guiRes.rects[5].height) ,guiRes.images[5]);
						}
					}
					GUI.EndGroup();
					GUI.EndGroup();
					
					// Awards are read straight from the manager, not from the athleticsAwards
					// field, and they are drawn only with the own team.
					if(Control.athleticsTeamManager.athleticsAwards != null && Control.athleticsTeamManager.athleticsAwards.Length > 0)
					{
						GUI.BeginGroup(guiRes.rects[59]);
						for (int k = 0; k < Control.athleticsTeamManager.athleticsAwards.Length; k++)
						{
							// Inside the rects[59] group, each award shifts right by k widths of
							// rects[60], with the group origin subtracted as for member rows.
							float x2 = -guiRes.rects[59].x + k * guiRes.rects[60].width;
							float y2 = -guiRes.rects[59].y;
							
							// The award type indexes the economic icon table, so it must be a
							// valid index into that table.
							GUI.DrawTexture(new Rect(guiRes.rects[29].x + x2, guiRes.rects[29].y + y2, guiRes.rects[29].width, guiRes.rects[29].height),CommonTexture2.EconomicIcon[Control.athleticsTeamManager.athleticsAwards[k].type]);
							GUI.Label(new Rect(guiRes.rects[30].x + x2, guiRes.rects[30].y + y2, guiRes.rects[30].width, guiRes.rects[30].height),Control.athleticsTeamManager.athleticsAwards[k].count.ToString(),CommonText.str22leftStyles[10]);	
						}
						GUI.EndGroup();
					}
				}
				else
				{
					// The right side always prefixes the score with a plus sign, unlike the left
					// side.
					MyGUI.Label(rightTeamNameRect, athleticsTeams[i].teamName, CommonText.str26middleStyles[10],1);
					GUI.Label(rightTeamExpRect, "+"+athleticsTeams[i].teamExp, CommonText.str24leftStyles[10]);
					GUI.BeginGroup(rightGroupRecf);
					GUI.BeginGroup(new Rect(0,rightSliderY1,rightGroupRecf.width, rightSideHeight1));
					if (athleticsTeams[i].teamMembers != null&&athleticsTeams[i].teamMembers.Length>0)
					{
						for(int j = 0; j < athleticsTeams[i].teamMembers.Length; j++)
						{
							if(athleticsTeams[i].teamMembers == null)continue;
							
							float x1 = -rightGroupRecf.x;
							float y1 = -rightGroupRecf.y + j * guiRes.rects[69].height;
							
							
							GUI.Label(new Rect(guiRes.rects[42].x + x1, guiRes.rects[42].y + y1, guiRes.rects[42].width, guiRes.rects[42].height) ,athleticsTeams[i].teamMembers[j].name, CommonText.str20middleStyles[7]);
							GUI.Label(new Rect(guiRes.rects[44].x + x1, guiRes.rects[44].y + y1, guiRes.rects[44].width, guiRes.rects[44].height) ,athleticsTeams[i].teamMembers[j].duanwei+ string.Empty, CommonText.str20middleStyles[9]);
							GUI.Label(new Rect(guiRes.rects[43].x + x1, guiRes.rects[43].y + y1, guiRes.rects[43].width, guiRes.rects[43].height) ,athleticsTeams[i].teamMembers[j].outPut.ToString(), CommonText.str20middleStyles[9]);
							GUI.DrawTexture(new Rect(guiRes.rects[8].x + x1, guiRes.rects[8].y + y1, guiRes.rects[8].width, guiRes.rects[8].height) ,guiRes.images[5]);
						}
					}
					GUI.EndGroup();
					GUI.EndGroup();
				}
			}
		}
		
		
		if(MyGUI.Button(guiRes.rects[22],"确定",CommonStyle.buttonStyle))//确定
		{
			GUIEvent(2);
		}
	}
	
	public void GUIEvent(int eventType)//与moudle中的指令对应
	{
		
		// Set before the focus check, so the manager sees the event type even when the click is
		// then ignored.
		Control.guiManager.currentGUIEventType = eventType;//此处不要删除
		
		if(!gdata.isFocus||!Control.inputManager.GetState()) return;
		
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		if(eventType == 1)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_AthleticsCalcGUI);
		}
		else if(eventType == 2)
		{
			// Outside a scene, confirming sets the manager's static open flag and exits the
			// checkpoint, and returns without closing this panel.
			if (!PlayerManager.isInScene) //当前不在场景中  
			{
                AthleticsTeamManager.isOpenAthleticsGUI = true;
				FubenManager.HandleExitCheckpoint(true);
				return;
			}
			else
			{
				// Inside a scene, confirming only closes this panel.
				Control.guiManager.CloseGUI(GUIDef.GUI_AthleticsCalcGUI);	
			}
			
		}
	}
	
	public void Open()
	{
		gdata.isShow = true;
	}
	public int CurrentClickButton()
	{
		return 0;
	}
	
	public void DrawHintBox(Rect targetposition,bool showme,HintType type)
	{
		
	}




	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	public void SetFoucs(bool ok)
	{
		// Focus is passed on to both sliders, so they gain or lose input together with the panel.
		gdata.isFocus = ok;
		
		if(leftSlide != null)
		{
			leftSlide.SetFoucs(ok);
		}
		if(rightSlide != null)
		{
			rightSlide.SetFoucs(ok);
		}
		
	}
	
	
	
}
