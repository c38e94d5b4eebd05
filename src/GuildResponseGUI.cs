/*
 * Lists pending guild creation requests from GuildManager.GuildCreateEvents in a scrollable
 * window. From it a player can respond to one request, or post a chat call for the request they
 * have already responded to. Open fetches the events and shows the window, and Draw rebuilds the
 * rows on every pass. Action scrolls the list and closes the window on a mouse press outside its
 * bounds. A response is sent only after the player confirms in a QuestionGUI, whose handler is
 * AskResponseEvent.
 */
using System;
using UnityEngine;

public class GuildResponseGUI : IGUI
{
	/// <summary>
	/// Confirmation handler for one creation request. OK sends the response for the stored guild id
	/// and then calls the manager's argument-less CloseGUI; Cancel only makes that close call.
	/// </summary>
	public class AskResponseEvent : IGUIEvent
	{
		private long guild_id = -1L;

		public AskResponseEvent(long guild_id)
		{
			this.guild_id = guild_id;
		}

		public void ProcessOK()
		{
			GuildManager.ResponseGuildCreateEvent(true, this.guild_id, null);
			Control.guiManager.CloseGUI();
		}

		public void ProcessCancel()
		{
			Control.guiManager.CloseGUI();
		}
	}

	private GuiData guiData;

	private GUIResource guiRes;

	private Slide slide;

	public GuildResponseGUI()
	{
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.guiRes = new GUIResource("GuildResponseGUI", true, -1, -1);
		this.guiData = new GuiData();
		this.guiData.isShow = false;
		this.guiData.id = GUIDef.GUI_GuildResponseGUI;
		this.guiData.x = guiRes.ox;
		this.guiData.y = guiRes.oy;
		this.guiData.width = guiRes.width;
		this.guiData.height = guiRes.height;
		// Rect 10 is offset by the window origin so the Slide covers the list area as drawn on
		// screen.
		this.slide = new Slide(this.OffsetRect(this.guiRes.rects[10], this.guiData.x, this.guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
	}

	public void Open()
	{
		GuildManager.GetGuildCreateEvents(true, null);
		this.guiData.isShow = true;
	}

	public void Close()
	{
		this.guiData.isShow = false;
		this.guiRes.Free();
	}

	public void Action()
	{
		if (this.guiData.isShow && this.guiData.isFocus)
		{
			this.slide.Update();
			// A mouse-down outside the window rectangle sets SceneManager.isTouchGUIButton and
			// then closes this window.
			if (Control.inputManager.GetMouseButtonDown(0) && !new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition))
			{
				SceneManager.isTouchGUIButton = true;
				Control.guiManager.CloseGUI(this);
			}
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

	private void WindowFunc(int id)
	{
		GUI.DrawTexture(this.guiRes.rects[44], this.guiRes.images[44]);
		GUI.DrawTexture(this.guiRes.rects[45], this.guiRes.images[45]);
		MyGUI.Label(this.guiRes.rects[103], "响应公会", CommonText.str30middleStyles[0], 1f);
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[46], this.guiRes.images[46], 10);
		GUI.DrawTexture(this.guiRes.rects[11], this.guiRes.images[11]);
		GUI.Label(this.guiRes.rects[2], "公会名称", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[19], "创建人", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[20], "响应人数", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[21], "剩余时间", CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[23], "操作", CommonText.str22middleStyles[10]);
		if (GuildManager.GuildCreateEvents.Count > 0)
		{
			GUI.BeginGroup(this.guiRes.rects[10]);
			// Same group-local offset as the ranking lists: subtracting rect 10's origin and
			// adding the scroll position; each row then moves down by rect 9's height.
			float x = -this.guiRes.rects[10].x;
			float y = this.slide.CurrSlidePos - this.guiRes.rects[10].y;
			for (int i = 0; i < GuildManager.GuildCreateEvents.Count; i++)
			{
				Graphics.DrawTextureWithPixBorder(this.OffsetRect(this.guiRes.rects[8], x, y), this.guiRes.images[8], 10);
				GUI.Label(this.OffsetRect(this.guiRes.rects[14], x, y), GuildManager.GuildCreateEvents[i].name, CommonText.str20middleStyles[0]);
				GUI.Label(this.OffsetRect(this.guiRes.rects[3], x, y), GuildManager.GuildCreateEvents[i].creator_name, CommonText.str20middleStyles[0]);
				GUI.Label(this.OffsetRect(this.guiRes.rects[4], x, y), string.Format("{0}/{1}", GuildManager.GuildCreateEvents[i].current_responders_num, GuildManager.GuildCreateEvents[i].need_responders_num), CommonText.str20middleStyles[0]);
				// Remaining time is create_deadline minus the seconds elapsed since the data was
				// received, measured with truncated Time.time. For example, a deadline of 3600
				// fetched at 100 and drawn at 400 shows 3300.
				GUI.Label(this.OffsetRect(this.guiRes.rects[5], x, y), Utils.TimeFormateToSMHDSimple(GuildManager.GuildCreateEvents[i].create_deadline - ((int)Time.time - GuildManager.GuildCreateEvents[i].get_data_time)), CommonText.str20middleStyles[0]);
				// Each row has one of three states: respond, for a player with no guild and no
				// responded-to guild; call, on the request this player responded to; otherwise a
				// grayed respond label.
				if (GuildManager.ResponsedGuild == null && GuildManager.PlayerGuild == null)
				{
					if (MyGUI.Button(this.OffsetRect(this.guiRes.rects[56], x, y), "响应", CommonStyle.buttonStyle))
					{
						Control.guiManager.OpenGUI(new QuestionGUI("确定响应该公会?\n(一旦响应将无法再响应其他公会)", new GuildResponseGUI.AskResponseEvent(GuildManager.GuildCreateEvents[i].id), false, -1f, true));
					}
				}
				else if (GuildManager.ResponsedGuild != null && GuildManager.ResponsedGuild.id == GuildManager.GuildCreateEvents[i].id)
				{
					if (MyGUI.Button(this.OffsetRect(this.guiRes.rects[56], x, y), "号召", CommonStyle.buttonStyle))
					{
						// Fills the chat input with a recruiting message. The creator is shown as
						// the self text if it is this player, otherwise as a registered player
						// link, followed by guild and response links. It then switches chat to the
						// camp channel and opens it.
						ChatMainGUI.Instance.InputContent = string.Format("{0}正在申请创建公会{1},还未加入公会的玩家快来响应吧!{2}", (GuildManager.ResponsedGuild.creator_id == PlayerManager.player.id) ? "本人" : ChatSystemGUI.RegistPlayerInfo(GuildManager.ResponsedGuild.creator_id, GuildManager.ResponsedGuild.creator_name), ChatSystemGUI.RegistGuildInfo(GuildManager.ResponsedGuild.id, GuildManager.ResponsedGuild.name), ChatSystemGUI.RegistGuildRespInfo(GuildManager.ResponsedGuild.id));
						ChatMainGUI.Instance.SetChannel(ChatMessageChannel.EMSGTYPE_CAMP);
						Control.guiManager.OpenGUI(ChatMainGUI.Instance);
					}
				}
				else
				{
					MyGUI.Label(this.OffsetRect(this.guiRes.rects[56], x, y), "响应", CommonStyle.buttonGrayStyle, 1f);
				}
				y += this.guiRes.rects[9].height;
			}
			GUI.EndGroup();
			// The scroll length uses rect 9's height, the same step used between rows, so the last
			// row can be scrolled into view.
			this.slide.MaxLength = GuildManager.GuildCreateEvents.Count * this.guiRes.rects[9].height;
		}
		else
		{
			GUI.Label(this.guiRes.rects[10], "当前没有可响应的公会!", CommonText.str20middleStyles[9]);
		}
	}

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
		// Sets isFocus and the scroller's Enable flag in one assignment.
		this.slide.Enable = (this.guiData.isFocus = ok);
	}
}
