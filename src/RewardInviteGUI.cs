/*
 * Shows a panel of invite rewards and invited friends, read from static DailyLoginManager data,
 * and sends the player's clicks to the managers that act on them. Init builds the layout and the
 * two scroll controls. InitToShow loads the reward icons, reorders the rewards and sizes both
 * lists. Action and Draw then run each frame, and Close frees the icons and layout. Action writes
 * the scroll offsets that ShowArea uses to place rows, and every button routes through GUIEvent,
 * which acts only while the panel has focus.
 */
using UnityEngine;

public class RewardInviteGUI : IGUI
{
	/// <summary>
	/// Event ids passed to GUIEvent, which also copies them into guiManager.currentGUIEventType.
	/// </summary>
	private class EventType
	{
		public const int GetReward = 0;
		public const int SelectRewardItem = 1;
		public const int GetInviteReward = 2;
		public const int AcceptInvite = 3;
		public const int InviteFriend = 4;
		public const int CopyCode = 5;
		public const int InvitePengyouquan = 6;
		public const int InviteWeixinFriend = 7;
		public const int SelectFriend = 10;
	}

	GUIResource guiRes;
	GuiData gdata;
	GuiData mainGUIdata;

	/// <summary>
	/// Public flag for the share overlay. While it is true, the panel behind is disabled and
	/// neither list scrolls; Action clears it on any click outside rectCloseDes.
	/// </summary>
	public bool isShowDes = false;
	Rect rectCloseDes;

	/// <summary>
	/// Set by a row's item button just before GUIEvent, which reads it for SelectRewardItem.
	/// </summary>
	Reward selectReward;
	int iSelectBianHao = 0;
	SliderControl sliderControl_Reward;
	Rect rectSlider_Reward;
	/// <summary>
	/// Scroll offset written by Action and used by ShowArea as the y of the inner group, so the
	/// rows move with the slider.
	/// </summary>
	float fSliderY_Reward;
	/// <summary>
	/// Full height of the reward list, row count times the row height from rects[36]; set in
	/// InitToShow.
	/// </summary>
	float fTotalHeight_Reward;

	SliderControl sliderControl_Friend;
	Rect rectSlider_Friend;
	float fSliderY_Friend;
	float fTotalHeight_Friend;
	/// <summary>
	/// Player id of the friend row last clicked, read by GUIEvent for SelectFriend.
	/// </summary>
	int iSelectFriendID = 0;

	/// <summary>
	/// Typed invite code, limited to 12 characters by the TextArea in ShowArea; an empty value
	/// makes AcceptInvite show a tip and skip the request.
	/// </summary>
	string strInputCode = string.Empty;
	public RewardInviteGUI(GuiData main)
	{
		this.mainGUIdata = main;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add (guiRes);
	}

	/// <summary>
	/// Has to run before InitToShow and Draw, since both read guiRes.rects and guiRes.images.
	/// </summary>
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_RewardInviteGUI;
		guiRes = new GUIResource ("RewardInviteGUI", true, 0, 0);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		// The layout rects are relative to the panel, so mainGUIdata.x/y is added to put these hit
		// and slider areas in screen space. Drawing inside the panel still uses the unshifted
		// rects.
		rectCloseDes = new Rect (mainGUIdata.x+guiRes.rects[24].x, mainGUIdata.y+guiRes.rects[24].y, guiRes.rects[24].width, guiRes.rects[24].height);
		rectSlider_Reward = new Rect (mainGUIdata.x+guiRes.rects[37].x, mainGUIdata.y+guiRes.rects[37].y, guiRes.rects[37].width, guiRes.rects[37].height);
		// The scroll control gets the width of rects[7], the track texture that ShowArea draws
		// beside the reward list.
		sliderControl_Reward = new SliderControl (rectSlider_Reward, Control.inputManager, mainGUIdata, guiRes.rects[7].width, 0);

		rectSlider_Friend = new Rect (mainGUIdata.x+guiRes.rects[38].x, mainGUIdata.y+guiRes.rects[38].y, guiRes.rects[38].width, guiRes.rects[38].height);
		sliderControl_Friend = new SliderControl (rectSlider_Friend, Control.inputManager, mainGUIdata, guiRes.rects[13].width, 0);
	}

	/// <summary>
	/// Undoes InitToShow's icon loading. It frees only entries whose texIcon is set and then clears
	/// texIcon, so a later InitToShow loads them again. Clearing gdata makes Action and Draw return
	/// at once.
	/// </summary>
	private void Free()
	{
		if (guiRes != null) 
		{
			guiRes.Free();
			guiRes = null;	
		}
		gdata = null;

		if (DailyLoginManager.aInviteReward != null) 
		{
			for (int i = 0; i < DailyLoginManager.aInviteReward.Length; i++) 
			{
				if(DailyLoginManager.aInviteReward[i] == null ||
					DailyLoginManager.aInviteReward[i].aRewards == null)
					continue;
				for (int j = 0; j < DailyLoginManager.aInviteReward[i].aRewards.Length; j++) 
				{
					if(DailyLoginManager.aInviteReward[i].aRewards[j] == null ||
					  DailyLoginManager.aInviteReward[i].aRewards[j].texIcon == null)
						continue;
					Resource.FreeIcon(DailyLoginManager.aInviteReward[i].aRewards[j].strIcon);
					DailyLoginManager.aInviteReward[i].aRewards[j].texIcon = null;
				}
			}
		}
	}

	/// <summary>
	/// Prepares the shared reward and friend data each time the panel is about to be shown.
	/// </summary>
	public void InitToShow()
	{
		int iRewardCount = 0;
		if (DailyLoginManager.aInviteReward != null) 
		{
			iRewardCount = DailyLoginManager.aInviteReward.Length;
		}
		// For example, 4 rewards with a row height of 120 give 480, which SliderUpDown uses as the
		// scrollable content height.
		fTotalHeight_Reward = iRewardCount*guiRes.rects[36].height;

		if (DailyLoginManager.aInviteReward != null) 
		{
			for (int i = 0; i < DailyLoginManager.aInviteReward.Length; i++) 
			{
				if(DailyLoginManager.aInviteReward[i] == null ||
				   DailyLoginManager.aInviteReward[i].aRewards == null)
					continue;
				for (int j = 0; j < DailyLoginManager.aInviteReward[i].aRewards.Length; j++) 
				{
					if(DailyLoginManager.aInviteReward[i].aRewards[j] == null ||
					   DailyLoginManager.aInviteReward[i].aRewards[j].texIcon != null)
						continue;
					// Loads an icon only where texIcon is still null, so icons already held are
					// not loaded twice. Free releases the same set.
					DailyLoginManager.aInviteReward[i].aRewards[j].texIcon = Resource.GetIcon(DailyLoginManager.aInviteReward[i].aRewards[j].strIcon, 1, 1, false, false);
				}
			}

			// Moves rewards with iFlag 1 to the front. For each slot i, any later flag-1 entry is
			// swapped into i. Flags [0,1,2,1] become [1,0,2,1] after i=0 and [1,1,2,0] after i=1.
			// The order of the other entries is not kept.
			for (int i = 0; i < DailyLoginManager.aInviteReward.Length; i++) 
			{
				for (int j = i; j < DailyLoginManager.aInviteReward.Length; j++) 
				{
					if(DailyLoginManager.aInviteReward[j].iFlag == 1)
					{
						DailyLoginManager.InviteRewards temp1 = new DailyLoginManager.InviteRewards();
						temp1 = DailyLoginManager.aInviteReward[j];
						DailyLoginManager.aInviteReward[j] = DailyLoginManager.aInviteReward[i];
						DailyLoginManager.aInviteReward[i] = temp1;
					}
				}
			}
		}

		int iFriendCount = 0;
		if (DailyLoginManager.listInviteFriends != null) 
		{
			iFriendCount = DailyLoginManager.listInviteFriends.Count;
		}
		fTotalHeight_Friend = iFriendCount*guiRes.rects[18].height;
		Debuger.LogError ("fTotalHeight_Reward =  "+fTotalHeight_Reward+", fTotalHeight_Friend = "+fTotalHeight_Friend);
	}

	public void Open()
	{
		gdata.isShow = true;
	}

	public void Close()
	{
		Free();
	}

	/// <summary>
	/// Runs each frame while the panel is shown and focused, and updates both scroll offsets before
	/// Draw uses them.
	/// </summary>
	public void Action()
	{
		if (gdata == null || !gdata.isFocus || !gdata.isShow)
			return;

		if (Control.inputManager.GetMouseButtonDown (0)) 
		{
			Vector2 p = Control.inputManager.ScaledScreenMousePosition;
			// Any press outside rectCloseDes closes the overlay, and a press inside leaves it as
			// it is.
			if(!rectCloseDes.Contains(p))
			{
				isShowDes = false;
			}
		}

		if (sliderControl_Reward != null && !isShowDes) 
		{
			fSliderY_Reward = sliderControl_Reward.SliderUpDown (fTotalHeight_Reward, 0, false);
		}

		if (sliderControl_Friend != null && !isShowDes) 
		{
			fSliderY_Friend = sliderControl_Friend.SliderUpDown (fTotalHeight_Friend, 0, false);
		}
	}

	public void Draw()
	{
		if (gdata == null || !gdata.isShow)
			return;
		ShowArea ();
	}

	/// <summary>
	/// Draws in three parts: the scrolling reward list, the fixed invite-code sections, and the
	/// scrolling friend list. The overlay comes last.
	/// </summary>
	void ShowArea()
	{
		bool bEnabled = GUI.enabled;
		// Keeps the caller's GUI.enabled value, so the restore before the overlay does not enable
		// controls that were disabled outside this panel.
		GUI.enabled = bEnabled && !isShowDes;

		Graphics.DrawTextureWithPixBorder (guiRes.rects [6], guiRes.images [6], 50);

		// The outer group clips to the visible list area and the inner group shifts by
		// fSliderY_Reward, so rows outside the viewport are cut off.
		GUI.BeginGroup (guiRes.rects [37]);
		GUI.BeginGroup (new Rect (0, fSliderY_Reward, guiRes.rects [37].width, fTotalHeight_Reward));

		if (DailyLoginManager.aInviteReward != null) 
		{
			for (int i = 0; i < DailyLoginManager.aInviteReward.Length; i++) 
			{
				// The rects are in panel coordinates, so subtracting the viewport origin rects[37]
				// puts them in group coordinates. Row i also moves down i row heights, so row 2
				// with a height of 120 gets 240 minus rects[37].y.
				float fOffsetX = -guiRes.rects [37].x;
				float fOffsetY = i * guiRes.rects [36].height - guiRes.rects [37].y;
				if (DailyLoginManager.aInviteReward [i] == null)
					continue;
				Graphics.DrawTextureWithPixBorder (new Rect (guiRes.rects [52].x + fOffsetX, guiRes.rects [52].y + fOffsetY, guiRes.rects [52].width, guiRes.rects [52].height), guiRes.images [6], 40);
				GUI.DrawTexture (new Rect (guiRes.rects [55].x + fOffsetX, guiRes.rects [55].y + fOffsetY, guiRes.rects [55].width, guiRes.rects [55].height), guiRes.images [55]);
				MyGUI.Label (new Rect (guiRes.rects [25].x + fOffsetX, guiRes.rects [25].y + fOffsetY, guiRes.rects [25].width, guiRes.rects [25].height), DailyLoginManager.aInviteReward [i].strTitle, CommonText.str24leftStyles [10], 1f);
				string progressText = string.Empty;
				// Once the count reaches the goal, need/need is shown in colour 1. Current 5 with
				// need 3 gives 3/3, so the text never goes past the goal.
				if (DailyLoginManager.aInviteReward [i].iCurComplete >= DailyLoginManager.aInviteReward [i].iNeedComplete) {
					progressText = string.Format ("进度：<color={0}>{1}/{2}</color>", CommonText.strTextColors [1], DailyLoginManager.aInviteReward [i].iNeedComplete, DailyLoginManager.aInviteReward [i].iNeedComplete);
				} else {
					progressText = string.Format ("进度：<color={0}>{1}/{2}</color>", CommonText.strTextColors [7], DailyLoginManager.aInviteReward [i].iCurComplete, DailyLoginManager.aInviteReward [i].iNeedComplete);
				}
				GUI.Label (new Rect (guiRes.rects [29].x + fOffsetX, guiRes.rects [29].y + fOffsetY, guiRes.rects [29].width, guiRes.rects [29].height), progressText, CommonText.str20middleStyles [0]);

				Rect itemsRect = new Rect (guiRes.rects [48].x + fOffsetX, guiRes.rects [48].y + fOffsetY, guiRes.rects [48].width, guiRes.rects [48].height);
				Rect btnRect = new Rect (guiRes.rects [12].x + fOffsetX, guiRes.rects [12].y + fOffsetY, guiRes.rects [12].width, guiRes.rects [12].height);
				if (DailyLoginManager.aInviteReward [i].aRewards != null && DailyLoginManager.aInviteReward [i].aRewards.Length > 0) {
					for (int j = 0; j < DailyLoginManager.aInviteReward [i].aRewards.Length; j++) {
						if (DailyLoginManager.aInviteReward [i].aRewards [j] == null)
							continue;
						// Items are laid out left to right, one rects[19] width apart.
						float x = j * guiRes.rects [19].width;
						Graphics.DrawRewardInfo (new Rect (itemsRect.x + x, itemsRect.y, itemsRect.width, itemsRect.height), DailyLoginManager.aInviteReward [i].aRewards [j], false);


						if (GUI.Button (new Rect (itemsRect.x + x, itemsRect.y, itemsRect.width, itemsRect.height), string.Empty, CommonStyle.rectEmptyButtonStyle)) {
							// Clicks count only when the slider reports IsClick, so a press used
							// for scrolling does not also open an item.
							if (sliderControl_Reward.IsClick) {
								this.selectReward = DailyLoginManager.aInviteReward [i].aRewards [j];
								GUIEvent (EventType.SelectRewardItem);
							}
						}
					}
					// iFlag chooses the claim button. 0 and 2 draw grey buttons whose result is
					// ignored, and only 1 draws an active button that sends GetReward with this
					// row's iBianHao.
					if (DailyLoginManager.aInviteReward [i].iFlag == 0) {
						MyGUI.Button (new Rect (guiRes.rects [53].x + fOffsetX, guiRes.rects [53].y + fOffsetY, guiRes.rects [53].width, guiRes.rects [53].height), "已领取", CommonStyle.buttonGrayStyle);
					} else if (DailyLoginManager.aInviteReward [i].iFlag == 1) {
						if (MyGUI.Button (new Rect (guiRes.rects [53].x + fOffsetX, guiRes.rects [53].y + fOffsetY, guiRes.rects [53].width, guiRes.rects [53].height), "领取", CommonStyle.buttonStyle)) {
							if (sliderControl_Reward.IsClick) {
								this.iSelectBianHao = DailyLoginManager.aInviteReward [i].iBianHao;
								GUIEvent (EventType.GetReward);
							}
						}
					} else if (DailyLoginManager.aInviteReward [i].iFlag == 2) {
						MyGUI.Button (new Rect (guiRes.rects [53].x + fOffsetX, guiRes.rects [53].y + fOffsetY, guiRes.rects [53].width, guiRes.rects [53].height), "领取", CommonStyle.buttonGrayStyle);
					}
				}
			}
		}

		GUI.EndGroup ();
		GUI.EndGroup ();

		// The scroll track and bar are drawn after the groups close, so they use panel coordinates
		// and are not clipped.
		GUI.DrawTexture (guiRes.rects [7], guiRes.images [7]);
		if (sliderControl_Reward.IsNeedDrawBar) 
		{
			GUI.Label(sliderControl_Reward.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
		}

		// The invite-code section appears only while InputCodeReward has iFlag 1 and the player's
		// level is at or below iLimitInviteLevel.
		if (DailyLoginManager.InputCodeReward != null &&
		    DailyLoginManager.InputCodeReward.iFlag == 1 &&
		    PlayerManager.player.iLevel <= DailyLoginManager.iLimitInviteLevel) {
			
			GUI.DrawTexture (guiRes.rects [20], guiRes.images [48]);
			Graphics.DrawShockTexture(guiRes.rects[21], guiRes.images [21],1.5f,10f);
			if (GUI.Button (guiRes.rects [20], string.Empty, CommonStyle.rectEmptyButtonStyle)) {
				GUIEvent (EventType.GetInviteReward);
			}
			MyGUI.Label (guiRes.rects [26], "受邀奖励", CommonText.str20leftStyles [10],1f);

			Graphics.DrawTextureWithPixBorder (guiRes.rects [15], guiRes.images [15], 10);

			// Placeholder hint, drawn under the text field only while nothing has been typed.
			if(strInputCode == string.Empty)
			{
				GUI.Label(guiRes.rects[27],"输入好友邀请码",CommonText.str18middleStyles[9]);
			}
			// The text field is editable only while the panel has focus. Otherwise the code is
			// shown as a plain label.
			if(gdata.isFocus)
			{
				strInputCode = GUI.TextArea(guiRes.rects[27], strInputCode, 12, CommonText.str18middleStyles[0]);
			}
			else 
			{
				GUI.Label(guiRes.rects[27], strInputCode, CommonText.str18middleStyles[0]);
			}

			if (MyGUI.Button (guiRes.rects [17], "接受邀请", CommonStyle.buttonStyle36)) {
				GUIEvent (EventType.AcceptInvite);
			}
		}

		Graphics.DrawTextureWithPixBorder (guiRes.rects [23], guiRes.images [6], 30);
		GUI.DrawTexture (guiRes.rects [40], guiRes.images [55]);
		MyGUI.Label (guiRes.rects [28], "我的邀请码", CommonText.str24middleStyles [10], 1f);
		Graphics.DrawTextureWithPixBorder (guiRes.rects [156], guiRes.images [15], 10);
		GUI.Label(guiRes.rects[30], ""+DailyLoginManager.strMyInviteCode, CommonText.str18middleStyles[1]);
		if (MyGUI.Button (guiRes.rects [42], "邀请好友", CommonStyle.buttonStyle36)) {
			GUIEvent (EventType.InviteFriend);
		}

		Graphics.DrawTextureWithPixBorder (guiRes.rects [22], guiRes.images [6], 50);
		GUI.DrawTexture (guiRes.rects [1], guiRes.images [55]);
		MyGUI.Label (guiRes.rects [32], "已邀请的好友", CommonText.str24middleStyles [10], 1f);

		// The friend list is drawn with the same two-group scheme as the reward list, using
		// viewport rects[38] and row height rects[18].
		if (DailyLoginManager.listInviteFriends != null) 
		{
			GUI.BeginGroup (guiRes.rects [38]);
			GUI.BeginGroup (new Rect (0, fSliderY_Friend, guiRes.rects [38].width, fTotalHeight_Friend));

			for (int i = 0; i < DailyLoginManager.listInviteFriends.Count; i++) 
			{
				float fOffsetX = -guiRes.rects [38].x;
				float fOffsetY = i * guiRes.rects [18].height - guiRes.rects [38].y;
				if (DailyLoginManager.listInviteFriends [i] == null)
					continue;
				GUI.DrawTexture (new Rect (guiRes.rects [43].x + fOffsetX, guiRes.rects [43].y + fOffsetY, guiRes.rects [43].width, guiRes.rects [43].height), guiRes.images [43]);
				// The profession value indexes CommonIcon.ProfessorIcon directly.
				int iProfession = DailyLoginManager.listInviteFriends [i].iPropfession;
				GUI.DrawTexture (new Rect (guiRes.rects [14].x + fOffsetX, guiRes.rects [14].y + fOffsetY, guiRes.rects [14].width, guiRes.rects [14].height), CommonIcon.ProfessorIcon [iProfession]);
				GUI.Label (new Rect (guiRes.rects [33].x + fOffsetX, guiRes.rects [33].y + fOffsetY, guiRes.rects [33].width, guiRes.rects [33].height), DailyLoginManager.listInviteFriends [i].strName, CommonText.str20middleStyles [10]);
				GUI.Label (new Rect (guiRes.rects [34].x + fOffsetX, guiRes.rects [34].y + fOffsetY, guiRes.rects [34].width, guiRes.rects [34].height), "Lv." + DailyLoginManager.listInviteFriends [i].iLevel, CommonText.str16middleStyles [10]);


				if (GUI.Button (new Rect (guiRes.rects [43].x + fOffsetX, guiRes.rects [43].y + fOffsetY, guiRes.rects [43].width, guiRes.rects [43].height), string.Empty, CommonStyle.rectEmptyButtonStyle)) {
					if (sliderControl_Friend.IsClick) {
						iSelectFriendID = DailyLoginManager.listInviteFriends [i].iPlayerId;
						GUIEvent (EventType.SelectFriend);
					}
				}
			}

			GUI.EndGroup ();
			GUI.EndGroup ();


			GUI.DrawTexture (guiRes.rects [13], guiRes.images [7]);
			if (sliderControl_Friend.IsNeedDrawBar) {
				GUI.Label (sliderControl_Friend.SliderBarRect (), string.Empty, CommonStyle.sliderBarStyle);
			}
		}

		// Restored before the overlay, so the overlay's buttons stay active while the panel behind
		// stays disabled.
		GUI.enabled = bEnabled;

		if (isShowDes) 
		{
			Graphics.DrawTextureWithPixBorder (guiRes.rects [24], guiRes.images [24], 80);
			GUI.DrawTexture (guiRes.rects [35], guiRes.images [35]);
			GUI.Label (guiRes.rects [39], "邀请好友", CommonText.str24middleStyles [0]);

			GUI.DrawTexture (guiRes.rects [56], guiRes.images [6]);
			GUI.DrawTexture (guiRes.rects [44], guiRes.images [44]);
			if (GUI.Button (guiRes.rects [56], string.Empty, CommonStyle.rectEmptyButtonStyle)) {
				GUIEvent (EventType.CopyCode);
			}

			GUI.DrawTexture (guiRes.rects [57], guiRes.images [6]);
			GUI.DrawTexture (guiRes.rects [50], guiRes.images [50]);
			if (GUI.Button (guiRes.rects [57], string.Empty, CommonStyle.rectEmptyButtonStyle)) {
				GUIEvent (EventType.InvitePengyouquan);
			}

			
			GUI.DrawTexture (guiRes.rects [58], guiRes.images [6]);
			GUI.DrawTexture (guiRes.rects [51], guiRes.images [51]);
			if (GUI.Button (guiRes.rects [58], string.Empty, CommonStyle.rectEmptyButtonStyle)) {
				GUIEvent (EventType.InviteWeixinFriend);
			}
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
	/// The event type is recorded before the focus and input checks, so it is stored even when the
	/// handler then returns without acting.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;	
		if(!gdata.isFocus || !Control.inputManager.GetState())
			return;

		Control.audioManager.PlaySound ("yx_ui_dianji", 0f, 0f);

		if (eventType == EventType.GetReward) {
			// Passes the iBianHao that the claim button stored just before this call.
			Control.dailyLoginManager.GetInviteReward (true, iSelectBianHao, null);
		} else if (eventType == EventType.SelectRewardItem) {
			Control.packageManager.ViewReward (selectReward);
		} else if (eventType == EventType.GetInviteReward) {
			if (DailyLoginManager.InputCodeReward != null && DailyLoginManager.InputCodeReward.aRewards != null) {
				Control.guiManager.OpenGUI (new ViewMultipleRewardGUI (DailyLoginManager.InputCodeReward.aRewards, "接受邀请奖励"));
			}
		} else if (eventType == EventType.AcceptInvite) {

			if (strInputCode == string.Empty) {
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "请输入好友的邀请码！", CommonText.textColors[7], false));
			} 
			else 
			{
				Control.dailyLoginManager.InputInviteCode (true, strInputCode, null);
			}
		} else if (eventType == EventType.InviteFriend) {
			// Closes every open GUI before capturing the full screen, so the capture is taken with
			// the panels closed.
			Control.guiManager.CloseAllGUI ();
			Control.inputManager.PrintScreen(Screen.width,Screen.height,0,0,true, true);
		} else if (eventType == EventType.SelectFriend) {
			Control.playerManager.RequestOtherPlayerData (true, iSelectFriendID, null);
		}
	}

	/// <summary>
	/// Focus is passed to both scroll controls, so neither scrolls while the panel is out of focus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;	
		if (sliderControl_Reward != null) 
		{
			sliderControl_Reward.SetFoucs(ok);
		}
		if (sliderControl_Friend != null) 
		{
			sliderControl_Friend.SetFoucs(ok);
		}
	}

	/// <summary>
	/// True as soon as any non-null reward has iFlag 1, the state that ShowArea draws as an active
	/// claim button. False if the array is null or has no such entry.
	/// </summary>
	public bool IsHaveRewardToGet()
	{
		if (DailyLoginManager.aInviteReward != null) 
		{
			for (int i = 0; i < DailyLoginManager.aInviteReward.Length; i++) 
			{
				if(DailyLoginManager.aInviteReward [i] != null &&DailyLoginManager.aInviteReward [i].iFlag == 1)
				{
					return true;
				}
			}
		}
		return false;
	}
}
