/*
 * Draws and drives a single-instance team panel for one dungeon checkpoint. The static name and
 * checkpoint id set through InitAttribute feed the title label and every create, join, enter and
 * recruit request. Init must run before Draw or Action, because it builds the layout rects from
 * the GUIResource. Draw renders the frame, the buttons and up to three member slots. Each button,
 * and Action's outside-click check, goes through GUIEvent by integer code, which hands the work to
 * TeamManager, FubenManager, the chat window or a SocialMiniGUI. OnSelectPlayer receives the
 * player picked in that popup.
 */
using System;
using UnityEngine;

public class TeamGUI : IGUI
{

	GuiData guiData;
	GUIResource guiRes;
	/// <summary>
	/// Shared instance returned by Instance and InitAttribute. Close clears it, so the next
	/// Instance call builds a fresh object that needs Init again.
	/// </summary>
	static TeamGUI teamGUI;
	#region UI properties
	int iSelectedFriend;
	bool isInviting;
	bool isInvitingAi;
	/// <summary>
	/// Per-slot rects for the three member slots. Init fills each from one template rect and shifts
	/// the copies into a two-column grid.
	/// </summary>
	private Rect[] teamNamesRect;
	private Rect[] teamLvelRect;
	private Rect[] teamIconRect;
	private Rect[] teamFightingRect;
	private Rect[] teamAiTagRect;
	private Rect[] teamActionRect;
	private Rect[] teamAddRect;
	private Rect outRect;
	/// <summary>
	/// Role id of the member whose action button was clicked; GUIEvent case 3 passes it to the kick
	/// request.
	/// </summary>
	private int iSelectedMemeber;
	/// <summary>
	/// Group-local centre of the empty slot whose add button was clicked, used as the anchor for
	/// the SocialMiniGUI opened by events 4 and 11.
	/// </summary>
	private Vector2 clickPos;
	GUIStyle chatStyle;
	GUIStyle aiInviStyle;
	#endregion

	//add fuben name info
	static string strFubenName;
	/// <summary>
	/// Static, so they survive Close and are shared by whichever instance is current.
	/// </summary>
	static int iCheckpointId;
	private TeamGUI()
	{
	}
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public static TeamGUI Instance()
	{
		if (teamGUI == null)
		{
			teamGUI = new TeamGUI();
		}
		return teamGUI;
	}
	/// <summary>
	/// Stores the dungeon name and checkpoint id, then returns the static field rather than this;
	/// that field is null until Instance has run.
	/// </summary>
	public TeamGUI InitAttribute(string name, int sceneId)
	{
		strFubenName = name;
		iCheckpointId = sceneId;
		return teamGUI;
	}

	public void Init()
	{
		guiData = new GuiData();
		guiData.isShow = false;
		guiData.id = GUIDef.GUI_TeamGUI;
		guiData.isSingleUI = true;

		guiRes = new GUIResource("TeamGUI", true);
		guiData.x = (int)guiRes.ox;
		guiData.y = (int)guiRes.oy;
		guiData.width = guiRes.width;
		guiData.height = guiRes.height;

		// outRect is moved into screen coordinates by adding the window origin. Action compares it
		// with the scaled screen mouse position, while drawing uses group-local rects.
		outRect  = guiRes.rects[80];
		outRect.x += guiData.x;
		outRect.y += guiData.y;

		teamNamesRect = new Rect[3];
		teamLvelRect = new Rect[3];
		teamFightingRect = new Rect[3];
		teamAiTagRect = new Rect[3];
		teamActionRect = new Rect[3];
		teamIconRect = new Rect[3];
		teamAddRect = new Rect[3];

		// Slot spacing is measured from the first slot's icon (84) to the icon to its right (88)
		// and the icon below it (89).
		float distanceY = guiRes.rects[89].y - guiRes.rects[84].y;
		float distanceX = guiRes.rects[88].x - guiRes.rects[84].x;

		// i % 2 picks the column and i / 2 the row. Slot 0 stays at the template position, slot 1
		// moves right by distanceX, and slot 2 moves down by distanceY into the left column.
		for (int i = 0; i < 3; i++)
		{
			teamNamesRect[i] = guiRes.rects[96];
			teamNamesRect[i].x += (i % 2) * distanceX;
			teamNamesRect[i].y += (i / 2) * distanceY;

			teamLvelRect[i] = guiRes.rects[98];
			teamLvelRect[i].x += (i % 2) * distanceX;
			teamLvelRect[i].y += (i / 2) * distanceY;

			teamFightingRect[i] = guiRes.rects[97];
			teamFightingRect[i].x += (i % 2) * distanceX;
			teamFightingRect[i].y += (i / 2) * distanceY;

			teamAiTagRect[i] = guiRes.rects[1];
			teamAiTagRect[i].x += (i % 2) * distanceX;
			teamAiTagRect[i].y += (i / 2) * distanceY;

			teamActionRect[i] = guiRes.rects[2];
			teamActionRect[i].x += (i % 2) * distanceX;
			teamActionRect[i].y += (i / 2) * distanceY;

			teamIconRect[i] = guiRes.rects[84];
			teamIconRect[i].x += (i % 2) * distanceX;
			teamIconRect[i].y += (i / 2) * distanceY;

			teamAddRect[i] = guiRes.rects[39];
			teamAddRect[i].x += (i % 2) * distanceX;
			teamAddRect[i].y += (i / 2) * distanceY;
		}


		chatStyle = new GUIStyle();
		chatStyle.normal.background = (Texture2D)Resources.Load("UI/ui_fuben_liaotian", typeof(Texture2D));
		chatStyle.active.background = (Texture2D)Resources.Load("UI/ui_fuben_liaotian2", typeof(Texture2D));

		aiInviStyle = new GUIStyle();
		aiInviStyle.normal.background = (Texture2D)Resources.Load("UI/ui_fuben_yaoqinhaoyou", typeof(Texture2D));
		aiInviStyle.active.background = (Texture2D)Resources.Load("UI/ui_fuben_yaoqinhaoyou2", typeof(Texture2D));
	}

	public void Open()
	{

		guiData.isShow = true;


	}

	/// <summary>
	/// Hides the panel, drops the shared instance and the GuiData, and frees the resource;
	/// afterwards Draw and Action do nothing because guiData is null.
	/// </summary>
	public void Close()
	{
		guiData.isShow = false;
		teamGUI = null;
		guiData = null;
		guiRes.Free();
	}

	public void Action()
	{
		if (guiData == null || !guiData.isShow || !guiData.isFocus)
			return;
		if (Control.inputManager.GetMouseButtonDown(0))
		{
			Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
			// A click outside the panel while not in a team counts as leaving (event 1), which
			// also closes the panel; inside a team, outside clicks are ignored.
			if (!outRect.Contains(pos) && !TeamManager.isInATeam)
			{
				GUIEvent(1);
			}
		}
	}

	public void Draw()
	{

		if (guiData != null && guiData.isShow)
		{
			// Everything inside Window is drawn relative to the panel origin because of this
			// group.
			GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
			Window(guiData.id);
			GUI.EndGroup();
		}
	}

	void Window(int windowId)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[80],guiRes.images[110],30);
		GUI.DrawTexture(guiRes.rects[77], guiRes.images[77]);
		GUI.DrawTexture(guiRes.rects[81], guiRes.images[81]);
		GUI.DrawTexture(guiRes.rects[93], guiRes.images[93]);
		GUI.Label(guiRes.rects[95], strFubenName, CommonText.str28middleStyles[0]);
		GUI.DrawTexture(guiRes.rects[87], guiRes.images[109]);
		GUI.DrawTexture(guiRes.rects[86], guiRes.images[109]);
		GUI.DrawTexture(guiRes.rects[85], guiRes.images[109]);
		GUI.DrawTexture(guiRes.rects[84], guiRes.images[111]);
		GUI.DrawTexture(guiRes.rects[88], guiRes.images[111]);
		GUI.DrawTexture(guiRes.rects[89], guiRes.images[111]);

		DrawMemebers(TeamManager.members, TeamManager.IsLocalPlayerLeader());
		// In a team, only the leader's enter button acts; other members see it gray and its click
		// result is ignored. Outside a team, recruiting is grayed out and entering is allowed.
		if (TeamManager.isInATeam)
		{
			if (MyGUI.Button(guiRes.rects[101], "离开队伍", CommonStyle.buttonStyle36))
			{
				GUIEvent(8);
			}
			if (MyGUI.Button(guiRes.rects[103], "全服招募", CommonStyle.buttonStyle32))
			{
				GUIEvent(9);
			}
			if (TeamManager.IsLocalPlayerLeader())
			{
				if (MyGUI.Button(guiRes.rects[104], "进入副本", CommonStyle.buttonStyle32))
				{
					GUIEvent(5);
				}
			}
			else
			{
				MyGUI.Button(guiRes.rects[104], "进入副本", CommonStyle.buttonGrayStyle);
			}
		}
		else
		{
            if (MyGUI.Button(guiRes.rects[101], "创建队伍", CommonStyle.buttonStyle36))
			{
				GUIEvent(7);
			}
			MyGUI.Button(guiRes.rects[103], "全服招募", CommonStyle.buttonGrayStyle);
			if (MyGUI.Button(guiRes.rects[104], "进入副本", CommonStyle.buttonStyle32))
			{
				GUIEvent(5);
			}
		}
		// Invisible button over the chat icon drawn at rect 93; clicking it raises event 2, which
		// opens the chat window.
		if (GUI.Button(guiRes.rects[93], string.Empty, GUIStyle.none))
		{
			GUIEvent(2);
		}
		if (MyGUI.Button(guiRes.rects[102], "快速加入", CommonStyle.buttonStyle32))
		{
			GUIEvent(6);
		}
		
	}
	/// <summary>
	/// Draws the invite button and the member slots. myMembers must have at most three entries,
	/// because the slot rect arrays hold three.
	/// </summary>
	private void DrawMemebers(MemberData[] myMembers, bool isLeader)
	{
		bool save = GUI.enabled;
		// With no member array the invite button is drawn gray and no slots are drawn. A full team
		// also grays it; otherwise it is clickable and raises event 11.
		if (myMembers == null)
		{
			Graphics.DrawGrayTexture(guiRes.rects[92], guiRes.images[92]);
			return;
		}
		else
		{
			if (TeamManager.IsTeamFull())
				Graphics.DrawGrayTexture(guiRes.rects[92], guiRes.images[92]);
			else
			{
				GUI.DrawTexture(guiRes.rects[92], guiRes.images[92]);
				if (GUI.Button(guiRes.rects[92], string.Empty, GUIStyle.none))
				{
					GUIEvent(11);
				}
			}
		}
		// Leaders also see the assisted-player tag and, for every filled slot except slot 0, a
		// kick button. Slot 0 never gets a kick or add button in either branch.
		if (isLeader)
		{
			for (int i = 0; i < myMembers.Length; ++i)
			{
				if (myMembers[i] != null)
				{
					GUI.Label(teamNamesRect[i], myMembers[i].strName, CommonText.str16leftStyles[0]);
					GUI.Label(teamLvelRect[i], myMembers[i].strLevel, CommonText.str16leftStyles[1]);
					GUI.Label(teamFightingRect[i], myMembers[i].strFighting, CommonText.str16leftStyles[0]);
					GUI.DrawTexture(teamIconRect[i], CommonIcon.ProfessorIcon[myMembers[i].iProfession]);
					if (myMembers[i].isAiPlayer)
					{
						GUI.DrawTexture(teamAiTagRect[i], guiRes.images[1]);
					}
					if (i != 0)
					{
						GUI.DrawTexture(teamActionRect[i], guiRes.images[2]);
						if (GUI.Button(teamActionRect[i], string.Empty, GUIStyle.none))
						{
							iSelectedMemeber = myMembers[i].lRoleId;
							GUIEvent(3);
						}
					}
				}
				else
				{
					if (i != 0)
					{
						if (GUI.Button(teamAddRect[i], string.Empty, CommonStyle.addButtonCircleStyle))
						{
							// The centre of the slot's icon rect becomes the popup anchor; for
							// example, an icon at (100, 40) sized 60x60 gives clickPos (130, 70).
							clickPos = new Vector2(teamIconRect[i].x + teamIconRect[i].width * 0.5f, teamIconRect[i].y + teamIconRect[i].height * 0.5f);
							GUIEvent(4);
						}

					}
				}
			}
		}
		else
		{
			// Non-leaders see names, levels, fighting values and icons only, with the fighting
			// value in the larger 20 style.
			for (int i = 0; i < myMembers.Length; ++i)
			{
				if (myMembers[i] != null)
				{
					GUI.Label(teamNamesRect[i], myMembers[i].strName, CommonText.str16leftStyles[0]);
					GUI.Label(teamLvelRect[i], myMembers[i].strLevel, CommonText.str16leftStyles[1]);
					GUI.Label(teamFightingRect[i], myMembers[i].strFighting, CommonText.str20leftStyles[0]);
					GUI.DrawTexture(teamIconRect[i], CommonIcon.ProfessorIcon[myMembers[i].iProfession]);

				}
				else
				{
					if (i != 0)
					{
						if (GUI.Button(teamAddRect[i], string.Empty, CommonStyle.addButtonCircleStyle))
						{
							clickPos = new Vector2(teamIconRect[i].x + teamIconRect[i].width * 0.5f, teamIconRect[i].y + teamIconRect[i].height * 0.5f);
							GUIEvent(4);
						}
					}
				}
			}
		}
		GUI.enabled = save;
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
		return guiData;
	}

	/// <summary>
	/// When filterEvent is anything other than -1, only that event code gets through. The code is
	/// stored on the GUI manager before the focus and input checks, so it is recorded even when the
	/// event is then dropped.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		if (guiData.filterEvent != -1 && guiData.filterEvent != eventType)
			return;
		Control.guiManager.currentGUIEventType = eventType;
		if (!guiData.isFocus || !Control.inputManager.GetState())
			return;
		switch (eventType)
		{
			case 1:
				{
					TeamManager.HandleExitTeam(true);
					Control.guiManager.CloseGUI(guiData.id);
					break;
				}
			case 2:
				{
					Control.guiManager.OpenGUI(ChatMainGUI.Instance);
					break;
				}
			case 3:
				{
					TeamManager.HandleEnforceExitTeam(true, iSelectedMemeber);
					break;
				}
			case 4:
				{
					isInviting = true;
					// If another window is on top, it is closed first so the social popup opens
					// over this panel.
					if (Control.guiManager.GetCurrentGUI().GetGUIData().id != guiData.id)
					{
						Control.guiManager.CloseGUI();
					}
					// Requests the assisted-invite data before the popup opens;
					// ShowExtraInfoDelegate reads it through GetInviteNeed to show costs.
					TeamManager.HandleGetAiTeamInfo(true);
					Control.guiManager.OpenGUI(new SocialMiniGUI(new Vector2(clickPos.x, clickPos.y), new OnSelectSocialBodyCallBack(OnSelectPlayer), new SocialFilter[] { 
					new SocialFilter(SocialType.Friend, "好友", true, false, null),
					new SocialFilter (SocialType.Friend,"最近组队",false,false,null),
					new SocialFilter (SocialType.Friend,"附近",false,false,null),
					new SocialFilter(SocialType.Friend,"最近联系",false,false,null),
					new SocialFilter (SocialType.Friend,"好友助战",true,true,ShowExtraInfoDelegate) }));
					break;

				}
			case 5:
				{
					// Before entering, every other non-null member is added through
					// SocialManager.Add with type 5, skipping empty slots and the local player.
					// The checkpoint entry request is then sent.
					if(TeamManager.members!=null && TeamManager.members.Length>0)
						foreach (var m in TeamManager.members)
						{
							if (m == null)
							{
								continue;
							}
							if (m.lRoleId != PlayerManager.player.id)
								SocialManager.Add(true,m.strName,m.lRoleId,5,null);
						}
					FubenManager.HandleLoginCheckpoint(true, iCheckpointId);
					break;

				}
			case 6:
				{
					TeamManager.HandleQucikJoinTeam(true, iCheckpointId);

					break;
				}
			case 7:
				{
					TeamManager.HandleCreateTeam(true, iCheckpointId);

					break;
				}
			case 8:
				{
					TeamManager.HandleExitTeam(true);
					break;
				}
			case 9:
				{
					// Recruiting needs a team id of at least 1; otherwise a tip is shown and
					// nothing is posted. The world-chat text combines the coloured dungeon name
					// with a clickable team link built from the team and checkpoint ids.
					if (TeamManager.iTeamId < 1)
					{
						Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请先创建个队伍!!", false));
						return;
					}
					ChatMainGUI.Instance.InputContent = string.Format("{0}寻求队友!{1}", ChatSystemGUI.RegistColorInfo(strFubenName, 4292833279u), ChatSystemGUI.RegistTeamInfo(TeamManager.iTeamId, iCheckpointId, "点击加入"));
					ChatMainGUI.Instance.SetChannel(ChatMessageChannel.EMSGTYPE_WORLD);
					Control.guiManager.OpenGUI(ChatMainGUI.Instance);
					break;
				}
			case 10:
				{
					break;
				}
			case 11:
				{
					isInviting = true;
					if (Control.guiManager.GetCurrentGUI().GetGUIData().id != guiData.id)
					{
						Control.guiManager.CloseGUI();
					}
					TeamManager.HandleGetAiTeamInfo(true);
					// Same flow as event 4, but the assisted-help filter is listed first, and
					// clickPos keeps whatever value the last add-slot click left.
					Control.guiManager.OpenGUI(new SocialMiniGUI(
					  new Vector2(clickPos.x, clickPos.y), new OnSelectSocialBodyCallBack(OnSelectPlayer)
					  , new SocialFilter[] { 
					  new SocialFilter(SocialType.Friend, "好友助战", true, true,  ShowExtraInfoDelegate),
					new SocialFilter(SocialType.Friend, "好友", false, false, null),
				  new SocialFilter(SocialType.Friend, "最近组队", false, false, null),
				  new SocialFilter(SocialType.Friend, "附近", false, false, null),
				  new SocialFilter(SocialType.Friend, "最近联系", false, false, null) }));
					break;
				}
			default:
				{
					break;
				}
		}
	}
	public void SetFoucs(bool ok)
	{
		guiData.isFocus = ok;
	}

	/// <summary>
	/// Draws the cost column for a row of the assisted-help filter. No entry, or a need of zero or
	/// less, shows the free label. Otherwise the currency icon sits at the row's bottom-left and
	/// the amount to its right at the row's top.
	/// </summary>
	private void ShowExtraInfoDelegate(SocialBody role, SocialFilter filter, Rect rect)
	{
		if (role == null || filter == null)
		{
			return;
		}
		AiInviteNeed need = TeamManager.GetInviteNeed(role.id);
		if (need == null || need.iNeed <= 0)
		{
			GUI.Label(rect, "免费", CommonText.str20middleStyles[4]);
		}
		else
		{
			Rect economicRect = guiRes.rects[6];
			economicRect.x = rect.x;
			economicRect.y = rect.y + rect.height - economicRect.height;
			Rect numRect = guiRes.rects[36];
			numRect.y = rect.y;
			numRect.x = economicRect.x + economicRect.width;
			GUI.DrawTexture(economicRect, CommonTexture2.EconomicIcon[need.iType]);
			GUI.Label(numRect, need.iNeed.ToString(), CommonText.str20leftStyles[4]);
		}
	}
	/// <summary>
	/// Handles a pick from the social popup, and rejects anyone already in the team with a tip. For
	/// the assisted-help tag, a positive cost asks for confirmation through QuestionGUI, while a
	/// free one invites at once with a cost argument of 0. Other tags need the player to be online
	/// before a normal invite is sent. Paths that reach the end clear the invite flags.
	/// </summary>
	private void OnSelectPlayer(SocialBody role, SocialType type, string tag_name)
	{
		if (TeamManager.IsInTeam(role.id))
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2, "邀请对象已经在队伍中了", false));
			return;
		}
		iSelectedFriend = role.id;
		if (isInviting && iSelectedFriend != 0)
		{
			if (tag_name == "好友助战")
			{
				AiInviteNeed need = TeamManager.GetInviteNeed(iSelectedFriend);
				if (need != null && need.iNeed > 0)
				{
					string sNeedInfo = string.Format("邀请好友助战将消耗<color=yellow>{0}X{1}</color>,确定邀请?", EnumManager.strEnumEconomicValue[need.iType], need.iNeed);
					QuestionGUI gui = new QuestionGUI(sNeedInfo, new TeamInvitationAiQuestion(iSelectedFriend, iCheckpointId), false);
					Control.guiManager.OpenGUI(gui);
				}
				else
				{
					TeamManager.HandleTeamAIInvite(true, iSelectedFriend, iCheckpointId, 0);
				}
			}
			else
			{
				if (!role.online)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, "无法邀请不在线的玩家!", false));
					return;
				}
				TeamManager.HandleTeamInvite(true, iSelectedFriend, iCheckpointId);
			}
		}
		isInviting = false;
		isInvitingAi = false;
	}

}
