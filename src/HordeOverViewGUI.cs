/*
 * Shows a two-column overview of the two camps (horde ids 1 and 2) and a personal-info block for
 * the player's own camp. Each column has an activity bar, a reward-bonus line, up to three buff
 * icons and a scrollable list of managers. The constructor stores the parent window, and Init then
 * builds the layout, style and highlight material. RefreshData copies horde data from
 * Control.hordeManager, builds one slider per column and picks the transfer cost and activity
 * values for the player's camp. Each frame, Action animates the highlight and reads slider scroll
 * offsets, and Draw/Window render using those offsets. Buttons route through GUIEvent codes, and
 * Close frees resources, icons and the material.
 */
using System;
using UnityEngine;
public class HordeOverViewGUI : IGUI
{
//================================================================
//===========================data member==========================
//================================================================
	//父窗口
	private HordeMainGUI hordeMainGUI;

	//资源
	private GUIResource guiRes;

	//GUI中使用的一些公共数据
	private GuiData gdata;

	//=========
	//产出比例说明
	public string hordeDes;
	/// <summary>
	/// Holds the same array object as Control.hordeManager.hordes (RefreshData assigns the
	/// reference), so LoadIcon's writes to icon_tex land in the manager's data.
	/// </summary>
	public HordeManager.Horde[] hordes;
	public int joinDays;			//入派天数
	public int zhongchengLevel;		//忠诚等级
	public int leftDays;			//升级剩余天数
	public int rongyuValue;			//荣誉值

	/// <summary>
	/// Created by RefreshData only when a horde with id 1 exists; until then it stays null and
	/// Action skips it. Its return value becomes yLeft, the scroll offset Window applies to the
	/// left manager list.
	/// </summary>
	private SliderControl sliderLeft;
	/// <summary>
	/// Full height of the left list content: manager count times the row height rects[27].height,
	/// e.g. 6 managers of 50 px give 300. It is only updated when the list is non-empty.
	/// </summary>
	private float totalHeightLeft;
	private float yLeft;

	private SliderControl sliderRight;
	private float totalHeightRight;
	private float yRight;

	/// <summary>
	/// Diamond cost shown in the transfer confirmation; RefreshData copies it from the transCostNum
	/// of the player's own camp.
	/// </summary>
	public int transCost;
	private int jitianDiamond;
	private int yingtianDiamond;

	private string zhenyingNameLeft;
	private string zhenyingNameRight;

	//金坷垃增益，神马增益，幸运BUFF
	private Rect[] buffRectLeft;
	/// <summary>
	/// Three icon slots per column, filled in Init from the same rect indices Window uses for the
	/// buff background frames, so icons sit on those frames.
	/// </summary>
	private Rect[] buffRectRight;

	/// <summary>
	/// Activity fractions per camp and for the player's camp versus the other one. GUIEvent
	/// compares activePlayer with activeOpposite to choose which transfer warning text to show.
	/// </summary>
	private float activeJiTian;
	private float activeYingTian;
	private float activePlayer;
	private float activeOpposite;
	//记录一下模版窗口的位置
	private int TEMP_X;
	/// <summary>
	/// Screen offset of the parent's child area, added to list rects when building SliderControl so
	/// the sliders work in screen space while Window draws in group-local coordinates.
	/// </summary>
	private int TEMP_Y;

	//文本按钮下划线
	Material material;

    /// <summary>
    /// Style for the transfer button, built in Init with separate up/down textures and text colors.
    /// </summary>
    public GUIStyle buttonStyle11;

	/// <summary>
	/// Job title shown in the personal block; Window overwrites it when the player is found among
	/// their camp's managers, otherwise it keeps its last value.
	/// </summary>
	private string selfZhiwei = "成员";
	//================================================================
	//========================member function=========================
	//================================================================
    
	public HordeOverViewGUI(HordeMainGUI horde)
	{
		this.hordeMainGUI = horde;
	}
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	/// <summary>
	/// Order matters here. guiRes must exist before gdata takes its size, and the parent's GuiData
	/// and SonGUIRect are read for TEMP_X/TEMP_Y, so the parent must already be initialized.
	/// </summary>
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_HordeOverViewGUI;
		guiRes = new GUIResource("HordeOverViewGUI", true, 0, 0);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		Control.hordeManager.HandleInitHorde(true);
		// Window position plus the child-area offset inside it gives the screen origin of this
		// panel's contents.
		this.TEMP_X = (int)this.hordeMainGUI.GetGUIData().x + (int)this.hordeMainGUI.SonGUIRect.x;
		this.TEMP_Y = (int)this.hordeMainGUI.GetGUIData().y + (int)this.hordeMainGUI.SonGUIRect.y;

		buffRectLeft = new Rect[3];
		this.buffRectLeft[0] = guiRes.rects[54];//神马
		this.buffRectLeft[1] = guiRes.rects[24];//金坷垃
		this.buffRectLeft[2] = guiRes.rects[29];//幸运
		buffRectRight = new Rect[3];
		this.buffRectRight[0] = guiRes.rects[31];
		this.buffRectRight[1] = guiRes.rects[38];
		this.buffRectRight[2] = guiRes.rects[63];

		// The highlight material is animated by Action through _LightPos, drawn over the player's
		// camp emblem, and destroyed in Free.
		material = new Material(Shader.Find("TalraLia/UI Effect/HighLight"));
		material.SetFloat("_LightWidth", 0.1f);
		material.SetFloat("_LightPower", 1.5f);
		material.SetFloat("_LightAngel", 0.2f);

		Debuger.Log("玩家阵营： " + PlayerManager.player.bCamp);
		Debuger.Log("打开阵营总览界面");

        buttonStyle11 = new GUIStyle();
        buttonStyle11.normal.textColor = CommonText.textColors[0];
        buttonStyle11.normal.background = Resources.Load("UI/ui_anniu11_up", typeof(Texture2D)) as Texture2D;
        buttonStyle11.active.textColor = CommonText.textColors[12];
        buttonStyle11.active.background = Resources.Load("UI/ui_anniu11_down", typeof(Texture2D)) as Texture2D;
        buttonStyle11.alignment = TextAnchor.MiddleCenter;
        buttonStyle11.font = CommonFont.commonFont;
        buttonStyle11.fontSize = CommonFont.Size18;
	}

	//加载每個buff的图片
	private void LoadIcon()
	{
		if (this.hordes == null)
		{
			return;
		}
		if (this.hordes.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < this.hordes.Length; i++)
		{
			if (this.hordes[i].buffers == null)
			{
				continue;
			}
			if (this.hordes[i].buffers.Length > 0)
			{
				for (int j = 0; j < this.hordes[i].buffers.Length; j++)
				{
					if ((this.hordes[i].buffers[j] == null) || this.hordes[i].buffers[j].id<=0)
					{
						continue;
					}
					this.hordes[i].buffers[j].icon_tex = Resource.GetIcon(this.hordes[i].buffers[j].icon, 1, 1, false, false);
				}
			}
		}
	}

	//释放每個buff的图片
	private void FreeIcon()
	{
		if (this.hordes == null)
		{
			return;
		}
		if (this.hordes.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < this.hordes.Length; i++)
		{
			if (this.hordes[i].buffers == null)
			{
				continue;
			}
			if (this.hordes[i].buffers.Length > 0)
			{
				for (int j = 0; j < this.hordes[i].buffers.Length; j++)
				{
					if (this.hordes[i].buffers[j] == null)
					{
						continue;
					}
					Resource.FreeIcon(this.hordes[i].buffers[j].icon);
				}
			}
		}
	}

	/// <summary>
	/// FreeIcon runs before hordes is cleared because it walks hordes to find the icons. Clearing
	/// gdata makes Draw, and the slider part of Action, do nothing afterwards.
	/// </summary>
	private void Free()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		this.sliderLeft = null;
		this.sliderRight = null;
		this.FreeIcon();
		this.hordes = null;
		if (material != null)
		{
			UnityEngine.Object.DestroyImmediate(material);
		}
        if ( buttonStyle11 != null )
        {
            buttonStyle11 = null;
        }
	}

	/// <summary>
	/// Only flips visibility; the data comes from RefreshData.
	/// </summary>
	public void Open()
	{
		gdata.isShow = true;
	}

	public void Close()
	{
		Free();
	}

	/// <summary>
	/// Called each frame. _LightPos grows with time (at 10 s it is 4.0), which moves the highlight
	/// across the emblem. Scroll offsets are only recomputed while the panel is shown and focused.
	/// </summary>
	public void Action()
	{
		material.SetFloat("_LightPos", Time.time * 0.4f);

		if ((gdata != null) && (gdata.isShow == true)
			&& (gdata.isFocus == true))//界面被激活
		{
			if (this.sliderLeft != null)
			{
				yLeft = this.sliderLeft.SliderUpDown(totalHeightLeft, 0, false);
			}
			if (this.sliderRight != null)
			{
				yRight = this.sliderRight.SliderUpDown(totalHeightRight, 0, false);
			}
		}
	}

	/// <summary>
	/// The group makes every rect used in Window relative to gdata.x/gdata.y.
	/// </summary>
	public void Draw()
	{
		if ((gdata != null) && (gdata.isShow == true))
		{
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			Window(gdata.id);
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Draws the fixed frame first, then each horde's column by id (2 on the right, 1 on the left),
	/// then the emblems and personal block chosen by the player's bCamp.
	/// </summary>
	private void Window(int id)
	{
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 50);		//绘制整体背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[84], guiRes.images[3], 50);		//绘制背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[90], guiRes.images[3], 50);		//绘制背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[11], guiRes.images[3], 50);		//绘制背景

		GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);		//绘制标题
		GUI.DrawTexture(guiRes.rects[13], guiRes.images[4]);	//绘制标题
		MyGUI.Label(guiRes.rects[40], "阵营活跃度", CommonText.str22middleStyles[0]);
		MyGUI.Label(guiRes.rects[14], "个人信息", CommonText.str22middleStyles[0]);
        
		GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);		//绘制线条
		GUI.DrawTexture(guiRes.rects[92], guiRes.images[6]);		//绘制线条
		GUI.DrawTexture(guiRes.rects[23], guiRes.images[23]);	//绘制问题背景图片
		GUI.DrawTexture(guiRes.rects[39], guiRes.images[39]);	//绘制问题图标
		// An invisible button over the question icon turns a click into GUIEvent(1), which shows
		// hordeDes.
		if (GUI.Button(guiRes.rects[39], string.Empty, CommonStyle.rectEmptyButtonStyle))
		{
			GUIEvent(1);
		}
		GUI.DrawTexture(guiRes.rects[54], guiRes.images[54]);	//绘制buff背景
		GUI.DrawTexture(guiRes.rects[24], guiRes.images[54]);	//绘制buff背景
		GUI.DrawTexture(guiRes.rects[29], guiRes.images[54]);	//绘制buff背景
		GUI.DrawTexture(guiRes.rects[31], guiRes.images[54]);	//绘制buff背景
		GUI.DrawTexture(guiRes.rects[38], guiRes.images[54]);	//绘制buff背景
		GUI.DrawTexture(guiRes.rects[63], guiRes.images[54]);	//绘制buff背景

		if ((this.hordes != null)
			&& (this.hordes.Length > 0))
		{
			for (int i = 0; i < this.hordes.Length; i++)
			{
				if (this.hordes[i] == null)
				{
					continue;
				}

				// Horde id 2 is drawn in the right column; ids other than 1 and 2 draw no column.
				if (this.hordes[i].id == 2)
				{
					//右侧代码
					GUI.DrawTexture(guiRes.rects[43], guiRes.images[41]);		//绘制阵营活跃度进度条
					GUI.BeginGroup(guiRes.rects[44]);
					// The right bar keeps a full-size group and stretches the fill texture to
					// width times active, e.g. active 0.35 on a 200 px bar fills 70 px.
					GUI.DrawTexture(new Rect(0, 0, guiRes.rects[44].width * this.hordes[i].active, guiRes.rects[44].height), 
						guiRes.images[42]);
					GUI.EndGroup();
					// active is a fraction, shown times 100 with two decimals: 0.3512 becomes
					// "(35.12%)".
					GUI.Label(guiRes.rects[46], string.Format("({0:F2}%)", this.hordes[i].active * 100), CommonText.str16middleStyles[10]);		//阵营活跃度

					if (this.hordes[i].activeAward > 0)
					{
						// The bonus is shown as (activeAward + 1) × 100, so an award of 0.5 prints
						// "(150％)"; zero or less prints "无".
						GUI.Label(guiRes.rects[37], string.Format("{0} 阵营任务奖励加成", "(" + ((this.hordes[i].activeAward+1) * 100) + "％)"), CommonText.str16rightStyles[7]);
					}
					else
					{
						GUI.Label(guiRes.rects[37], "(无) 阵营任务奖励加成", CommonText.str16rightStyles[7]);
					}
					GUI.Label(guiRes.rects[68], "活跃度BUFF", CommonText.str16rightStyles[7]);
					if ((this.hordes[i].buffers != null)
						&& (this.hordes[i].buffers.Length > 0))
					{
						// Buff slot j draws into buffRectRight[j], which holds three rects; a horde
						// keeps at most three buffers.
						for (int j = 0; j < this.hordes[i].buffers.Length; j++)
						{
							if ((this.hordes[i].buffers[j] != null) 
                                && (this.hordes[i].buffers[j].id > 0))
							{
								GUI.DrawTexture(this.buffRectRight[j], this.hordes[i].buffers[j].icon_tex);
								if (GUI.Button(this.buffRectRight[j], string.Empty, CommonStyle.rectEmptyButtonStyle))
								{
									Control.guiManager.OpenGUI(new ExplainGUI(
										this.hordes[i].buffers[j].name, 
										this.hordes[i].buffers[j].des,
										1.0f));
								}
							}
							else
							{
								GUI.Label(this.buffRectRight[j], "无", CommonText.str16middleStyles[7]);
							}
						}
					}
					GUI.Label(guiRes.rects[85], string.Format("{0} 阵营平均等级", this.hordes[i].levelAverage), CommonText.str16rightStyles[7]);
					if ((this.hordes[i].managers != null) 
						&& (this.hordes[i].managers.Length > 0))
					{
						// The outer group clips to the list area rects[83]. The inner group is
						// shifted by the slider offset yRight and is as tall as all rows, so rows
						// outside the area are cut off.
						GUI.BeginGroup(guiRes.rects[83]);
						GUI.BeginGroup(new Rect(0, this.yRight, guiRes.rects[83].width, this.totalHeightRight));	//最大范围
						//每人要画的东西
						for (int j = 0; j < this.hordes[i].managers.Length; j++)
						{
							// Row rects are defined in window coordinates, so subtracting the list
							// origin makes them list-local. Row j is pushed down by j row heights,
							// e.g. row 2 with 50 px rows starts 100 px lower.
							float x = -guiRes.rects[83].x;
							float y = -guiRes.rects[83].y + j * guiRes.rects[82].height;
							if (this.hordes[i].managers[j] == null)
							{
								continue;
							}
							//xx.label,header,职业,vip,名称
							GUI.DrawTexture(new Rect(guiRes.rects[51].x  + x, guiRes.rects[51].y + y, guiRes.rects[51].width, guiRes.rects[51].height),
								guiRes.images[51]);

							//职位名称
							GUI.Label(new Rect(guiRes.rects[36].x + x, guiRes.rects[36].y + y, guiRes.rects[36].width, guiRes.rects[36].height),
								this.hordes[i].managers[j].zhiweiName, CommonText.str16middleStyles[5]);

							// A manager id of zero or less marks a vacant post: a default avatar
							// and "空缺" are shown, and no click button is drawn.
							if (this.hordes[i].managers[j].id <= 0)
							{
								GUI.DrawTexture(new Rect(guiRes.rects[48].x + x, guiRes.rects[48].y + y, guiRes.rects[48].width, guiRes.rects[48].height),
									guiRes.images[69]);//默认头像

								GUI.Label(new Rect(guiRes.rects[47].x + x, guiRes.rects[47].y + y, guiRes.rects[47].width, guiRes.rects[47].height),
									"空缺", CommonText.str18middleStyles[10]);
							}
							else
							{
								GUI.DrawTexture(new Rect(guiRes.rects[49].x + x, guiRes.rects[49].y + y, guiRes.rects[49].width, guiRes.rects[49].height),
									CommonIcon.ProfessorIcon[this.hordes[i].managers[j].zhiye]);//头像

								if (this.hordes[i].managers[j].vip > 0)
								{
									GUI.DrawTexture(new Rect(guiRes.rects[52].x + x, guiRes.rects[52].y + y, guiRes.rects[52].width, guiRes.rects[52].height),
									CommonTexture2.VipIcon[this.hordes[i].managers[j].vip]);//vip
								}

								GUI.Label(new Rect(guiRes.rects[47].x + x, guiRes.rects[47].y + y, guiRes.rects[47].width, guiRes.rects[47].height),
									this.hordes[i].managers[j].playerName, CommonText.str18middleStyles[10]);

								// A transparent button covers the whole row. The menu opens only
								// for other players and only when the slider reports IsClick.
								if (GUI.Button(new Rect(guiRes.rects[82].x + x, guiRes.rects[82].y + y, guiRes.rects[82].width, guiRes.rects[82].height),
									string.Empty, CommonStyle.rectEmptyButtonStyle))
								{
									if ((this.hordes[i].managers[j].id != PlayerManager.player.id)
									&& (this.sliderRight.IsClick == true))
									{
										// The manager object is handed to the menu and comes back
										// as obj in OnMenuCallBack; the item strings here must
										// match the case labels there exactly.
										Control.guiManager.OpenGUI(
											new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition,
											this.hordes[i].managers[j],
											new GameMenuGUI.OnCallBack(this.OnMenuCallBack),
											new string[] 
													{  
														"查看玩家",
														"聊天",
														"发送邮件", 
														"添加好友", 
														"加黑名单",
														"复制名称"
													}));
									}
								}
							}
						}
						// Closes the inner scroll group and then the outer clip group opened
						// above.
						GUI.EndGroup();
						GUI.EndGroup();
					}
				}
				else if (this.hordes[i].id == 1)
				{
					//左侧代码
					GUI.Label(guiRes.rects[35], string.Format("阵营平均等级：{0}", this.hordes[i].levelAverage), CommonText.str16leftStyles[2]);

					GUI.DrawTexture(guiRes.rects[41], guiRes.images[41]);		//绘制阵营活跃度进度条
					// Unlike the right bar, the left bar scales the clipping group by active and
					// draws the full-width texture inside it, so the fill is cut off rather than
					// stretched.
					GUI.BeginGroup(new Rect(guiRes.rects[42].x, guiRes.rects[42].y, guiRes.rects[42].width * this.hordes[i].active, guiRes.rects[42].height));
					GUI.DrawTexture(new Rect(0, 0, guiRes.rects[42].width, guiRes.rects[42].height), guiRes.images[42]);
					GUI.EndGroup();
					GUI.Label(guiRes.rects[45], string.Format("({0:F2}%)", this.hordes[i].active * 100), CommonText.str16middleStyles[10]);
					if (this.hordes[i].activeAward > 0)
					{
						GUI.Label(guiRes.rects[50], string.Format("阵营任务奖励加成 ({0})", ((this.hordes[i].activeAward+1) * 100) + "％"), CommonText.str16leftStyles[2]);
					}
					else
					{
						GUI.Label(guiRes.rects[50], "阵营任务奖励加成 (无)", CommonText.str16leftStyles[2]);
					}

					GUI.Label(guiRes.rects[53], "活跃度BUFF", CommonText.str16leftStyles[2]);
					if ((this.hordes[i].buffers != null)
						&& (this.hordes[i].buffers.Length > 0))
					{
						// Buff slot j draws into buffRectLeft[j], which holds three rects as well.
						for (int j = 0; j < this.hordes[i].buffers.Length; j++)
						{
							if ((this.hordes[i].buffers[j] != null) 
                                && (this.hordes[i].buffers[j].id > 0))
							{
								GUI.DrawTexture(this.buffRectLeft[j], this.hordes[i].buffers[j].icon_tex);
								if (GUI.Button(this.buffRectLeft[j], string.Empty, CommonStyle.rectEmptyButtonStyle))
								{
									Control.guiManager.OpenGUI(new ExplainGUI(
										this.hordes[i].buffers[j].name, 
										this.hordes[i].buffers[j].des,
										1.0f));
								}
							}
							else
							{
								GUI.Label(this.buffRectLeft[j], "无", CommonText.str16middleStyles[2]);
							}
						}
					}

					//人员,位置，阵位
					//xx.label,header,职业,vip,名称
					if ((this.hordes[i].managers != null) 
						&& (this.hordes[i].managers.Length > 0))
					{
						// Same two-group clip and scroll arrangement as the right list, using
						// rects[28], yLeft and totalHeightLeft.
						GUI.BeginGroup(guiRes.rects[28]);
						GUI.BeginGroup(new Rect(0, this.yLeft, guiRes.rects[28].width, this.totalHeightLeft));	//最大范围
						//每人要画的东西
						for (int j = 0; j < this.hordes[i].managers.Length; j++)
						{
							float x = -guiRes.rects[28].x;
							// Rows step by rects[27].height, the same height RefreshData uses for
							// totalHeightLeft, so scrolling covers exactly all rows.
							float y = -guiRes.rects[28].y + j * guiRes.rects[27].height;
							if (this.hordes[i].managers[j] == null)
							{
								continue;
							}
							//xx.label,header,职业,vip,名称
							GUI.DrawTexture(new Rect(guiRes.rects[32].x  + x, guiRes.rects[32].y + y, guiRes.rects[32].width, guiRes.rects[32].height),
								guiRes.images[32]);

							//职位名称
							GUI.Label(new Rect(guiRes.rects[25].x + x, guiRes.rects[25].y + y, guiRes.rects[25].width, guiRes.rects[25].height),
								this.hordes[i].managers[j].zhiweiName, CommonText.str16middleStyles[5]);

							if (this.hordes[i].managers[j].id <= 0)
							{
								GUI.DrawTexture(new Rect(guiRes.rects[69].x + x, guiRes.rects[69].y + y, guiRes.rects[69].width, guiRes.rects[69].height),
									guiRes.images[69]);//默认头像

								GUI.Label(new Rect(guiRes.rects[26].x + x, guiRes.rects[26].y + y, guiRes.rects[26].width, guiRes.rects[26].height),
									"空缺", CommonText.str18middleStyles[10]);
							}
							else
							{
								GUI.DrawTexture(new Rect(guiRes.rects[33].x + x, guiRes.rects[33].y + y, guiRes.rects[33].width, guiRes.rects[33].height),
									CommonIcon.ProfessorIcon[this.hordes[i].managers[j].zhiye]);//头像

								if (this.hordes[i].managers[j].vip > 0)
								{
									GUI.DrawTexture(new Rect(guiRes.rects[34].x + x, guiRes.rects[34].y + y, guiRes.rects[34].width, guiRes.rects[34].height),
									CommonTexture2.VipIcon[this.hordes[i].managers[j].vip]);//vip
								}

								GUI.Label(new Rect(guiRes.rects[26].x + x, guiRes.rects[26].y + y, guiRes.rects[26].width, guiRes.rects[26].height),
									this.hordes[i].managers[j].playerName, CommonText.str18middleStyles[10]);

								if (GUI.Button(new Rect(guiRes.rects[27].x + x, guiRes.rects[27].y + y, guiRes.rects[27].width, guiRes.rects[27].height),
									string.Empty, CommonStyle.rectEmptyButtonStyle))
								{
									if ((this.hordes[i].managers[j].id != PlayerManager.player.id)
									&& (this.sliderLeft.IsClick == true))
									{
										Control.guiManager.OpenGUI(
											new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition,
											this.hordes[i].managers[j],
											new GameMenuGUI.OnCallBack(this.OnMenuCallBack),
											new string[] 
													{  
														"查看玩家",
														"聊天",
														"发送邮件", 
														"添加好友", 
														"加黑名单",
														"复制名称"
													}));
									}
								}
							}
						}
						GUI.EndGroup();
						GUI.EndGroup();
					}
				}

				// This block is inside the horde loop, so it is drawn once for each non-null
				// horde, always at the same rects.
				if (PlayerManager.player.bCamp == 2)
				{
					// A camp 2 player's transfer button sends event 6, which asks to move to camp
					// 1; camp 1 uses event 4 for camp 2.
					if (MyGUI.Button(guiRes.rects[7], "转移", buttonStyle11))
					{
						GUIEvent(6);
					}
					GUI.Label(guiRes.rects[15], string.Format("当前阵营：<color={0}>极天斗府</color>", CommonText.strTextColors[2]), CommonText.str18leftStyles[16]);
					GUI.Label(guiRes.rects[16], string.Format("加入时间：<color={0}>{1}天</color>", CommonText.strTextColors[2], this.joinDays), CommonText.str18leftStyles[16]);
					GUI.Label(guiRes.rects[20], string.Format("忠诚等级：<color={0}>{1}级</color>(<color={0}>{2}天</color>后提升忠诚等级)", 
						CommonText.strTextColors[2], this.zhongchengLevel, this.leftDays), CommonText.str18leftStyles[16]);
					GUI.Label(guiRes.rects[30], "个人荣誉：", CommonText.str18leftStyles[16]);
					GUI.DrawTexture(guiRes.rects[9], guiRes.images[72]);	//绘制hot的背景图片
					GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);	//绘制图标
					GUI.Label(guiRes.rects[12], this.rongyuValue.ToString(), CommonText.str18leftStyles[0]);
					// "议事厅" sends event 2, which only shows a tips window.
					if (MyGUI.Button(guiRes.rects[18], "议事厅", CommonStyle.buttonStyle36))
					{
						GUIEvent(2);
					}
					
					if (MyGUI.Button(guiRes.rects[21], "盟主选拔", CommonStyle.buttonStyle))
					{
						GUIEvent(3);
					}
				}
				else if (PlayerManager.player.bCamp == 1)
				{
					if (MyGUI.Button(guiRes.rects[7], "转移", buttonStyle11))
					{
						GUIEvent(4);
					}
					GUI.Label(guiRes.rects[15], string.Format("当前阵营：<color={0}>应天学宫</color>", CommonText.strTextColors[2]), CommonText.str18leftStyles[16]);
					GUI.Label(guiRes.rects[16], string.Format("加入时间：<color={0}>{1}天</color>", CommonText.strTextColors[2], this.joinDays), CommonText.str18leftStyles[16]);
					GUI.Label(guiRes.rects[20], string.Format("忠诚等级：<color={0}>{1}级</color>(<color={0}>{2}天</color>后提升忠诚等级)",
						CommonText.strTextColors[2], this.zhongchengLevel, this.leftDays), CommonText.str18leftStyles[16]);
					GUI.Label(guiRes.rects[30], "个人荣誉：", CommonText.str18leftStyles[16]);
					GUI.DrawTexture(guiRes.rects[9], guiRes.images[72]);	//绘制hot的背景图片
					GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);	//绘制图标
					GUI.Label(guiRes.rects[12], this.rongyuValue.ToString(), CommonText.str18leftStyles[0]);
					if (MyGUI.Button(guiRes.rects[18], "议事厅", CommonStyle.buttonStyle36))
					{
						GUIEvent(2);
					}
					if (MyGUI.Button(guiRes.rects[21], "盟主选拔", CommonStyle.buttonStyle))
					{
						GUIEvent(3);
					}
				}
			}
		}

		// The player's own emblem is drawn normally with the animated highlight, and the other
		// camp's emblem is drawn gray; camp 2 below mirrors this with the rects swapped.
		if (PlayerManager.player.bCamp == 1)
		{
			GUI.DrawTexture(guiRes.rects[91], guiRes.images[91]);
			if (material != null)
			{
				Graphics.DrawTexture(guiRes.rects[5], guiRes.images[5], material);
			}
			Graphics.DrawGrayTexture(guiRes.rects[1], guiRes.images[1]);
			Graphics.DrawGrayTexture(guiRes.rects[2], guiRes.images[2]);

			GUI.DrawTexture(guiRes.rects[56], guiRes.images[32]);	//绘制小头衔固定背景
			GUI.DrawTexture(guiRes.rects[57], CommonIcon.ProfessorIcon[PlayerManager.player.iProfessionID]);		//绘制小头衔职业
			if (this.hordes != null)
			{
				for (int i = 0; i < this.hordes.Length; i++)
				{
					if ((this.hordes[i] == null))
					{
						continue;
					}
					if (this.hordes[i].id == 1)
					{
						// Searches the player's camp managers for the player's id. On a match the
						// job title replaces selfZhiwei; otherwise the previous value is shown.
						for (int j = 0; this.hordes[i].managers != null && j < this.hordes[i].managers.Length; j++)
						{
							if (hordes[i].managers[j] != null && hordes[i].managers[j].id == PlayerManager.player.id)
							{
								selfZhiwei = hordes[i].managers[j].zhiweiName;
								break;
							}
						}
						GUI.Label(guiRes.rects[58], selfZhiwei, CommonText.str18middleStyles[10]);
						GUI.Label(guiRes.rects[59], PlayerManager.player.strName, CommonText.str18middleStyles[10]);

					}
				}
			}
		}
		else if (PlayerManager.player.bCamp == 2)
		{
			GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
			if (material != null)
			{
				Graphics.DrawTexture(guiRes.rects[2], guiRes.images[2], material);
			}
			Graphics.DrawGrayTexture(guiRes.rects[91], guiRes.images[91]);
			Graphics.DrawGrayTexture(guiRes.rects[5], guiRes.images[5]);

			if (this.hordes != null)
			{
				for (int i = 0; i < this.hordes.Length; i++)
				{
					if ((this.hordes[i] == null))
					{
						continue;
					}
					if (this.hordes[i].id == 2)
					{
						GUI.DrawTexture(guiRes.rects[70], guiRes.images[51]);	//绘制小头衔固定背景
						GUI.DrawTexture(guiRes.rects[71], CommonIcon.ProfessorIcon[PlayerManager.player.iProfessionID]);		//绘制小头衔职业
						for (int j = 0; this.hordes[i].managers != null && j < this.hordes[i].managers.Length; j++)
						{
							if (hordes[i].managers[j] != null && hordes[i].managers[j].id == PlayerManager.player.id)
							{
								selfZhiwei = hordes[i].managers[j].zhiweiName;
								break;
							}
						}
						GUI.Label(guiRes.rects[73], selfZhiwei, CommonText.str18middleStyles[10]);
						GUI.Label(guiRes.rects[74], PlayerManager.player.strName, CommonText.str18middleStyles[10]);
					}
				}
			}
		}
	}

	/// <summary>
	/// obj is the manager passed to GameMenuGUI, so the cast holds for menus opened from the lists.
	/// Dispatch is on the item text, and an unmatched text does nothing.
	/// </summary>
	private void OnMenuCallBack(string item, int item_index, System.Object obj)
	{
		HordeManager.Horde.HordeManager tempData = (HordeManager.Horde.HordeManager)obj;
		switch (item)
		{
			case "查看玩家":
				Control.playerManager.RequestOtherPlayerData(true, tempData.id);
				break;
			case "聊天":
				ChatSystemGUI.SetToPrivateChat(tempData.id, tempData.playerName, (byte)tempData.zhiye);
				break;
			case "添加好友":
				// The last argument separates the two list kinds: 1 for adding a friend, 2 for the
				// blacklist below.
				SocialManager.Add(true, tempData.playerName, tempData.id, 1);
				break;
			case "加黑名单":
				SocialManager.Add(true, tempData.playerName, tempData.id, 2);
				break;
			case "发送邮件":
				SocialGUI.WriteMailToPlayer(tempData.id, tempData.playerName);
				break;

			case "复制名称":
				// Appends the name to whatever is already in the chat input, then opens the chat
				// window.
				ChatMainGUI.Instance.InputContent += tempData.playerName;
				Control.guiManager.OpenGUI(ChatMainGUI.Instance);
				break;
		}
	}

	/// <summary>
	/// The event type is recorded on guiManager before the focus and input checks, so it is stored
	/// even when the click is ignored.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;

		if ((gdata.isFocus == false) || (Control.inputManager.GetState() == false))
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji");
		if (eventType == 0)	//关闭按钮
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_HelperMainGUI);
		}
		else if (eventType == 1)	//绘制问题和绘制问题图标
		{
			Control.guiManager.OpenGUI(new ExplainGUI(hordeDes, "说明", 1.0f));
		}
		else if (eventType == 2)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "未开放！",false));
		}
		else if (eventType == 3)	//盟主选拔
		{
			Control.hordeManager.HandleVoteInit(true, null);
		}
		else if (eventType == 4)	//应天学宫转移
		{
			HordeTransQuestion ques = new HordeTransQuestion(2);
			// The warning depends on activity. If the player's camp is strictly more active, honor
			// is kept; otherwise it is halved. A tie such as 0.4 vs 0.4 shows the halving text.
			if (activePlayer > activeOpposite)
			{
				QuestionGUI qgui = new QuestionGUI(string.Format("是否确定转移阵营？\n<color={0}>需要花费（钻石{1}）</color>\n\n（转移后忠诚等级清0，荣誉值不变，请谨慎操作！）", CommonText.strTextColors[7], transCost), ques);
				Control.guiManager.OpenGUI(qgui);
			}
			else
			{
				QuestionGUI qgui = new QuestionGUI(string.Format("是否确定转移阵营？\n<color={0}>需要花费（钻石{1}）</color>\n\n（转移后忠诚等级清0，荣誉值将减半，请谨慎操作！）", CommonText.strTextColors[7], transCost), ques);
				Control.guiManager.OpenGUI(qgui);
			}
		}
		else if (eventType == 5)	//我要充荣誉值
		{
		}
		else if (eventType == 6)	//极天斗府转移
		{
			// The target id is the other camp: a camp 2 player moves to 1.
			HordeTransQuestion ques = new HordeTransQuestion(1);
			if (activePlayer > activeOpposite)
			{
				QuestionGUI qgui = new QuestionGUI(string.Format("是否确定转移阵营？\n<color={0}>需要花费（钻石{1}）</color>\n\n（转移后忠诚等级清0，荣誉值不变，请谨慎操作！）", CommonText.strTextColors[7], transCost), ques);
				Control.guiManager.OpenGUI(qgui);
			}
			else
			{
				QuestionGUI qgui = new QuestionGUI(string.Format("是否确定转移阵营？\n<color={0}>需要花费（钻石{1}）</color>\n\n（转移后忠诚等级清0，荣誉值将减半，请谨慎操作！）", CommonText.strTextColors[7], transCost), ques);
				Control.guiManager.OpenGUI(qgui);
			}
		}
	}

	/// <summary>
	/// Focus is passed to both sliders as well, since Action only scrolls while gdata.isFocus is
	/// true.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.sliderLeft != null)
		{
			this.sliderLeft.SetFoucs(ok);
		}
		if (this.sliderRight != null)
		{
			this.sliderRight.SetFoucs(ok);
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

	/// <summary>
	/// Personal fields are copied only when the manager's des is set. Sliders are rebuilt on every
	/// call, at screen positions made by adding TEMP_X/TEMP_Y to the list rects. Icons are loaded
	/// last, after hordes points at the new data.
	/// </summary>
	public void RefreshData()
	{
		if (Control.hordeManager.des != null)
		{
			this.hordeDes = Control.hordeManager.des;
			this.joinDays = Control.hordeManager.joinDays;
			this.zhongchengLevel = Control.hordeManager.zhongchengLevel;
			this.leftDays = Control.hordeManager.leftDays;
			this.rongyuValue = PlayerManager.player.iRongYu;
		}
		if ((Control.hordeManager.hordes != null) 
			&& (Control.hordeManager.hordes.Length > 0))
		{
			this.hordes = Control.hordeManager.hordes;
			for (int i = 0; i < this.hordes.Length; i++)
			{
				if (this.hordes[i].id == 2)
				{
					//右侧的信息
					this.sliderRight = new SliderControl(new Rect(guiRes.rects[83].x + TEMP_X, guiRes.rects[83].y + TEMP_Y, guiRes.rects[83].width, guiRes.rects[83].height), Control.inputManager, null);
					if ((this.hordes[i].managers != null) 
						&& (this.hordes[i].managers.Length > 0))
					{
						Debuger.Log("managers.Length: " + this.hordes[i].managers.Length);
						// Content height equals rows times row height; a list of 4 rows of 60 px
						// gives 240.
						this.totalHeightRight = this.hordes[i].managers.Length * guiRes.rects[82].height;
					}

					this.jitianDiamond = this.hordes[i].transCostNum;
					this.activeJiTian = this.hordes[i].active;

					// Camp display name looked up by horde id in EnumManager.strEnumCamp.
					this.zhenyingNameRight = EnumManager.strEnumCamp[this.hordes[i].id];
				}
				else if (this.hordes[i].id == 1)
				{
					//左侧的信息
					this.sliderLeft = new SliderControl(new Rect(guiRes.rects[28].x + TEMP_X, guiRes.rects[28].y + TEMP_Y, guiRes.rects[28].width, guiRes.rects[28].height), Control.inputManager, null);
					if ((this.hordes[i].managers != null) 
						&& (this.hordes[i].managers.Length > 0))
					{
						Debuger.Log("managers.Length: " + this.hordes[i].managers.Length);
						this.totalHeightLeft = this.hordes[i].managers.Length * guiRes.rects[27].height;
					}

					this.yingtianDiamond = this.hordes[i].transCostNum;
					this.activeYingTian = this.hordes[i].active;

					this.zhenyingNameLeft = EnumManager.strEnumCamp[this.hordes[i].id];
				}
			}
		}
        
        // Maps the per-camp values onto "player" and "opposite" for GUIEvent. If bCamp is neither
        // 1 nor 2, these keep their earlier values.
        if (PlayerManager.player.bCamp == 1)	//应天学宫
        {
            this.activePlayer = this.activeYingTian;
            Debuger.Log("应天学宫活跃度：" + activePlayer);
            this.activeOpposite = this.activeJiTian;
            this.transCost = this.yingtianDiamond;
        }
        else if (PlayerManager.player.bCamp == 2)//极天斗府
        {
            this.activePlayer = this.activeJiTian;
            Debuger.Log("极天斗府活跃度：" + activePlayer);
            this.activeOpposite = this.activeYingTian;
            this.transCost = this.jitianDiamond;
        }
        Debuger.Log("转移阵营所需钻石：" + this.transCost);
		LoadIcon();
	}

	/// <summary>
	/// Confirmation handler for a camp transfer. It holds the target camp id, sends the transfer
	/// request on OK, and closes the top GUI on either answer.
	/// </summary>
	public class HordeTransQuestion : IGUIEvent
	{
		private short id;
		/// <summary>
		/// hordeID is the camp to move to, not the current one: event 4 passes 2 and event 6 passes
		/// 1.
		/// </summary>
		public HordeTransQuestion(short hordeID)
		{
			id = hordeID;
		}

		public void ProcessOK()
		{
			Control.hordeManager.HandleTransferHorde(true, id);
			Control.guiManager.CloseGUI();
		}
		public void ProcessCancel()
		{
			Control.guiManager.CloseGUI();
		}
	}
}
