/*
 * Shows a guild ranking window with two scrollable lists, one for each camp key (1 and 2) in
 * GuildManager.GuildsRanks, plus buttons to create a guild or respond to one. Init builds guiRes,
 * guiData and both Slide scrollers, so it must run before any other method that touches them. Open
 * requests the rankings and shows the window. Draw then rebuilds every row on each GUI pass from
 * GuildManager's current data, so the lists fill in as that data changes, and it sets each
 * scroller's MaxLength. Action feeds input to the scrollers. If op_btn is given, each row's apply
 * button is replaced by that label, and clicks go to onSelect instead of sending a join request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildRankGUI : IGUI
{
	/// <summary>
	/// Receives the id and name of the guild whose row button was clicked when a custom op_btn
	/// label is set.
	/// </summary>
	public delegate void OnSelectGuild(long guild_id, string guild_name);

	private GuiData guiData;

	private GUIResource guiRes;

	private Slide slide1;

	private Slide slide2;

	private string title;

	private string op_btn;

	/// <summary>
	/// When false, the respond button is drawn as a grayed label and cannot be clicked.
	/// </summary>
	private bool can_response = true;

	/// <summary>
	/// May be null, in which case clicks on the custom row button do nothing.
	/// </summary>
	private GuildRankGUI.OnSelectGuild onSelect;

	/// <summary>
	/// Every argument is optional; with the defaults the window shows the built-in title and the
	/// per-row apply buttons.
	/// </summary>
	public GuildRankGUI(string title = null, string op_btn = null, bool can_response = true, GuildRankGUI.OnSelectGuild onSelect = null)
	{
		this.title = title;
		this.op_btn = op_btn;
		this.can_response = can_response;
		this.onSelect = onSelect;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.guiRes = new GUIResource("GuildRankGUI", true, -1, -1);
		this.guiData = new GuiData();
		this.guiData.isShow = false;
		this.guiData.id = GUIDef.GUI_GuildRankGUI;
		this.guiData.x = guiRes.ox;
		this.guiData.y = guiRes.oy;
		this.guiData.width = guiRes.width;
		this.guiData.height = guiRes.height;
		// The list rects 101 and 36 are relative to the window, so they are offset by its origin
		// to give each Slide the same area the rows occupy on screen.
		this.slide1 = new Slide(this.OffsetRect(this.guiRes.rects[101], this.guiData.x, this.guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
		this.slide2 = new Slide(this.OffsetRect(this.guiRes.rects[36], this.guiData.x, this.guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
	}

	public void Open()
	{
		// Fetches ranking data; Draw reads GuildManager.GuildsRanks on every pass, so the lists
		// appear once entries arrive.
		GuildManager.GetGuildsRanks(true, null);
		this.guiData.isShow = true;
	}

	public void Close()
	{
		this.guiData.isShow = false;
		this.guiRes.Free();
	}

	public void Action()
	{
		// Scrolling only updates while the window is both shown and focused; SetFoucs also toggles
		// each Slide's Enable flag.
		if (this.guiData.isShow && this.guiData.isFocus)
		{
			this.slide1.Update();
			this.slide2.Update();
		}
	}

	public void Draw()
	{
		if (this.guiData != null && this.guiData.isShow)
		{
			GUI.BeginGroup(new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height));
			this.WindowFunc(this.guiData.id);
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Called by the name input box. An empty name only shows a red tip for 2 seconds and sends
	/// nothing; any other name is sent as a create request.
	/// </summary>
	private void OnInputNameCallBack(string str)
	{
		if (str.Length == 0)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "公会名称不能为空", Color.red, false));
		}
		else
		{
			GuildManager.CreateGuild(true, str, null);
		}
	}

	private void WindowFunc(int id)
	{
		if (GUI.Button(this.guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
		{
			Control.guiManager.CloseGUI(this);
		}
		GUI.DrawTexture(this.guiRes.rects[5], this.guiRes.images[5]);
		if (this.title == null)
		{
			MyGUI.Label(this.guiRes.rects[30], "公会排行榜", CommonText.str30middleStyles[4], 1f);
		}
		else
		{
			MyGUI.Label(this.guiRes.rects[30], this.title, CommonText.str30middleStyles[4], 1f);
		}
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[3], this.guiRes.images[3], 10);
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[26], this.guiRes.images[3], 10);
		// Create is clickable only when the player has neither a guild nor a responded-to guild;
		// otherwise a grayed label takes its place.
		if (GuildManager.PlayerGuild == null && GuildManager.ResponsedGuild == null)
		{
			if (MyGUI.Button(this.guiRes.rects[6], "创建公会", CommonStyle.buttonStyle))
			{
				// The tip text is built from GuildBaseData. The currency name is looked up by the
				// value type index, and the cost is formatted with ValueFormatToMillion. The level
				// and cost line uses textColors[2], and the responder-count notice uses
				// textColors[7].
				string moneyName = EnumManager.strEnumEconomicValue[GuildManager.GuildBaseData.create_guild_value_type_req];
				string costText = Utils.ValueFormatToMillion(GuildManager.GuildBaseData.create_guild_value_count_req);
				string tipText = string.Format("需求:角色等级达到{0}级,消耗{1}{2}.\n", GuildManager.GuildBaseData.create_guild_lv_req, costText, moneyName);
				tipText = ViewBlock.ColorText(tipText, CommonText.textColors[2]);
				tipText += ViewBlock.ColorText(string.Format("须知:申请创建24小时内,须有{0}个玩家响应才能创建成功,否则创建失败,资金将不予退还!", GuildManager.GuildBaseData.create_need_responders_num), CommonText.textColors[7]);
				Control.guiManager.OpenGUI(new InputBoxGUI(new InputBoxGUI.InputGUICallBack(this.OnInputNameCallBack), 12, "输入公会名称", tipText, false));
			}
		}
		else
		{
			MyGUI.Label(this.guiRes.rects[6], "创建公会", CommonStyle.buttonGrayStyle, 1f);
		}
		if (this.can_response)
		{
			if (MyGUI.Button(this.guiRes.rects[25], "响应公会", CommonStyle.buttonStyle))
			{
				Control.guiManager.OpenGUI(new GuildResponseGUI());
			}
		}
		else
		{
			MyGUI.Label(this.guiRes.rects[25], "响应公会", CommonStyle.buttonGrayStyle, 1f);
		}
		GUI.Label(this.guiRes.rects[4], "说明：必须加入阵营才可以创建公会，创建公会归属创建者所属的阵营", CommonText.str18leftStyles[10]);
		GUI.DrawTexture(this.guiRes.rects[11], this.guiRes.images[11]);
		GUI.DrawTexture(this.guiRes.rects[12], this.guiRes.images[11]);
		GUI.DrawTexture(this.guiRes.rects[10], this.guiRes.images[10]);
		GUI.DrawTexture(this.guiRes.rects[15], this.guiRes.images[15]);
		GUI.DrawTexture(this.guiRes.rects[1], this.guiRes.images[1]);
		GUI.DrawTexture(this.guiRes.rects[9], this.guiRes.images[9]);
		GUI.Label(this.guiRes.rects[19], "排名", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[20], "公会名称", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[21], "人数", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[22], "战力", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[23], "操作", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[37], "排名", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[38], "公会名称", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[39], "人数", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[40], "战力", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[41], "操作", CommonText.str22middleStyles[10]);
		// Camp 1 rows are drawn inside group rect 101 and scrolled by slide1. If the key is
		// missing nothing is drawn; if the list is empty a notice is shown instead.
		if (GuildManager.GuildsRanks.ContainsKey(1))
		{
			List<GuildInfo> list = GuildManager.GuildsRanks[1];
			if (list.Count > 0)
			{
				// The row template rects use window coordinates, so subtracting rect 100's origin
				// makes them local to the group. Adding CurrSlidePos scrolls them. For example,
				// with rect100.y = 120 and CurrSlidePos = -50, y is -170, so a template at y 120
				// lands at -50. Each later row moves down by rect 100's height.
				float x = -this.guiRes.rects[100].x;
				float y = this.slide1.CurrSlidePos - this.guiRes.rects[100].y;
				GUI.BeginGroup(this.guiRes.rects[101]);
				for (int i = 0; i < list.Count; i++)
				{
					GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[14], x, y), this.guiRes.images[14]);
					// The top three ranks get styles 5, 4 and 3; every other rank uses 9.
					int styleIndex = 9;
					switch (i)
					{
					case 0:
						styleIndex = 5;
						break;
					case 1:
						styleIndex = 4;
						break;
					case 2:
						styleIndex = 3;
						break;
					}
					GUI.Label(this.OffsetRect(this.guiRes.rects[24], x, y), (i + 1).ToString(), CommonText.str20middleStyles[styleIndex]);
					GUI.Label(this.OffsetRect(this.guiRes.rects[29], x, y), list[i].name, CommonText.str20middleStyles[styleIndex]);
					GUI.Label(this.OffsetRect(this.guiRes.rects[31], x, y), string.Format("{0}级\n{1}/{2}", list[i].level, list[i].current_members_num, list[i].totle_members_num), CommonText.str16middleStyles[styleIndex]);
					GUI.Label(this.OffsetRect(this.guiRes.rects[32], x, y), list[i].force_value.ToString(), CommonText.str20middleStyles[styleIndex]);
					if (GUI.Button(this.OffsetRect(this.guiRes.rects[33], x, y), string.Empty, CommonStyle.searchButtonStyle))
					{
						Control.guiManager.OpenGUI(new GuildViewGUI(list[i].id));
					}
					// In default mode, apply is offered only to a player with no guild and no
					// responded-to guild whose bCamp is 1. Guilds already applied to show a grayed
					// label instead of a button.
					if (this.op_btn == null)
					{
						if (GuildManager.PlayerGuild == null && GuildManager.ResponsedGuild == null && PlayerManager.player.bCamp == 1)
						{
							if (list[i].is_appled)
							{
								MyGUI.Label(this.OffsetRect(this.guiRes.rects[34], x, y), "已申请", CommonStyle.buttonGrayStyle, 1f);
							}
							else if (MyGUI.Button(this.OffsetRect(this.guiRes.rects[34], x, y), "申请", CommonStyle.buttonStyle))
							{
								GuildManager.ApplyJoinGuild(true, list[i].id, null);
							}
						}
						else
						{
							MyGUI.Label(this.OffsetRect(this.guiRes.rects[34], x, y), "申请", CommonStyle.buttonGrayStyle, 1f);
						}
					}
					else if (GuildManager.PlayerGuild == null || GuildManager.PlayerGuild.id != list[i].id)
					{
						if (MyGUI.Button(this.OffsetRect(this.guiRes.rects[34], x, y), this.op_btn, CommonStyle.buttonStyle))
						{
							if (this.onSelect != null)
							{
								this.onSelect(list[i].id, list[i].name);
							}
						}
					}
					else
					{
						MyGUI.Label(this.OffsetRect(this.guiRes.rects[34], x, y), this.op_btn, CommonStyle.buttonGrayStyle, 1f);
					}
					y += this.guiRes.rects[100].height;
				}
				// Content length is the row height times the row count, for example 8 rows of 60
				// give 480. It is set after drawing, so the next Action scrolls within the current
				// list size.
				this.slide1.MaxLength = this.guiRes.rects[100].height * list.Count;
				GUI.EndGroup();
			}
			else
			{
				GUI.Label(this.guiRes.rects[101], "该阵营没有公会上榜!", CommonText.str20middleStyles[9]);
			}
		}
		// Mirrors the camp 1 block, using slide2, group rect 36 and a bCamp check of 2.
		if (GuildManager.GuildsRanks.ContainsKey(2))
		{
			List<GuildInfo> list2 = GuildManager.GuildsRanks[2];
			if (list2.Count > 0)
			{
				float x2 = -this.guiRes.rects[100].x;
				float y2 = this.slide2.CurrSlidePos - this.guiRes.rects[100].y;
				GUI.BeginGroup(this.guiRes.rects[36]);
				for (int j = 0; j < list2.Count; j++)
				{
					GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[14], x2, y2), this.guiRes.images[14]);
					int styleIndex2 = 9;
					switch (j)
					{
					case 0:
						styleIndex2 = 5;
						break;
					case 1:
						styleIndex2 = 4;
						break;
					case 2:
						styleIndex2 = 3;
						break;
					}
					GUI.Label(this.OffsetRect(this.guiRes.rects[24], x2, y2), (j + 1).ToString(), CommonText.str20middleStyles[styleIndex2]);
					GUI.Label(this.OffsetRect(this.guiRes.rects[29], x2, y2), list2[j].name, CommonText.str20middleStyles[styleIndex2]);
					GUI.Label(this.OffsetRect(this.guiRes.rects[31], x2, y2), string.Format("{0}级\n{1}/{2}", list2[j].level, list2[j].current_members_num, list2[j].totle_members_num), CommonText.str16middleStyles[styleIndex2]);
					GUI.Label(this.OffsetRect(this.guiRes.rects[32], x2, y2), list2[j].force_value.ToString(), CommonText.str20middleStyles[styleIndex2]);
					if (GUI.Button(this.OffsetRect(this.guiRes.rects[33], x2, y2), string.Empty, CommonStyle.searchButtonStyle))
					{
						Control.guiManager.OpenGUI(new GuildViewGUI(list2[j].id));
					}
					if (this.op_btn == null)
					{
						if (GuildManager.PlayerGuild == null && GuildManager.ResponsedGuild == null && PlayerManager.player.bCamp == 2)
						{
							if (list2[j].is_appled)
							{
								MyGUI.Label(this.OffsetRect(this.guiRes.rects[34], x2, y2), "已申请", CommonStyle.buttonGrayStyle, 1f);
							}
							else if (MyGUI.Button(this.OffsetRect(this.guiRes.rects[34], x2, y2), "申请", CommonStyle.buttonStyle))
							{
								GuildManager.ApplyJoinGuild(true, list2[j].id, null);
							}
						}
						else
						{
							MyGUI.Label(this.OffsetRect(this.guiRes.rects[34], x2, y2), "申请", CommonStyle.buttonGrayStyle, 1f);
						}
					}
					else if (GuildManager.PlayerGuild == null || GuildManager.PlayerGuild.id != list2[j].id)
					{
						if (MyGUI.Button(this.OffsetRect(this.guiRes.rects[34], x2, y2), this.op_btn, CommonStyle.buttonStyle))
						{
							if (this.onSelect != null)
							{
								this.onSelect(list2[j].id, list2[j].name);
							}
						}
					}
					else
					{
						MyGUI.Label(this.OffsetRect(this.guiRes.rects[34], x2, y2), this.op_btn, CommonStyle.buttonGrayStyle, 1f);
					}
					y2 += this.guiRes.rects[100].height;
				}
				this.slide2.MaxLength = this.guiRes.rects[100].height * list2.Count;
				GUI.EndGroup();
			}
			else
			{
				GUI.Label(this.guiRes.rects[36], "该阵营没有公会上榜!", CommonText.str20middleStyles[9]);
			}
		}
	}

	/// <summary>
	/// Rect is a struct, so only the local copy is shifted and the caller's rect in guiRes.rects
	/// stays unchanged.
	/// </summary>
	private Rect OffsetRect(Rect src, float x, float y)
	{
		src.x += x;
		src.y += y;
		return src;
	}

	public int CurrentClickButton()
	{
		return -1;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData()
	{
		return this.guiData;
	}

	public void GUIEvent(int eventType)
	{
	}

	public void SetFoucs(bool ok)
	{
		// The chained assignment sets isFocus and enables or disables both scrollers with the same
		// value.
		bool enable = this.guiData.isFocus = ok;
		this.slide1.Enable = enable;
		this.slide2.Enable = enable;
	}
}
