/*
 * Shows the faction leader election window: a scrolling candidate list with level, power, power
 * rank and support rate, plus a vote countdown. Each row has a vote button and a player menu. Init
 * centers the window and takes the vote object the horde manager holds. Each frame, Action closes
 * the window on an outside click, scrolls the list and counts leftTime down. Window draws one of
 * two layouts depending on whether the manager reports voting time. A vote click stores the
 * candidate, and GUIEvent(1) sends its id to the horde manager.
 */
using UnityEngine;

public class HordeVoteGUI:IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	/// <summary>
	/// Same object the horde manager holds, so the countdown in Action changes the manager's
	/// leftTime too.
	/// </summary>
	public HordeManager.Vote vote;
	/// <summary>
	/// Candidate whose vote button was clicked last. GUIEvent(1) reads its id.
	/// </summary>
	private HordeManager.Vote.Candidate selectCandidate;
	private SliderControl voteSlider;
	private float voteTotalHeight;
	private float voteY;
	public HordeVoteGUI()
	{
	}
	
	public void SetGUIResourceList ()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_HordeVoteGUI;

		guiRes = new GUIResource("HordeVoteGUI",true, -1, -1);
		this.gdata.width = guiRes.width;
		this.gdata.height = guiRes.height;
		// Centers the window. For example, a 1280-pixel-wide screen and an 800-pixel window give x
		// = 240.
		this.gdata.x = (Screen.width - this.gdata.width)/2f;
		this.gdata.y = (Screen.height - this.gdata.height)/2f;
		
		if(Control.hordeManager.vote!=null){
			vote = Control.hordeManager.vote;
			// Without candidates, the slider stays null and the list height stays 0. The early
			// return also skips the log line.
			if(vote.candidates == null){
				return;
			}
			this.voteSlider = new SliderControl(new Rect(guiRes.rects[10].x + this.gdata.x, 
				guiRes.rects[10].y + this.gdata.y, guiRes.rects[10].width, guiRes.rects[10].height),Control.inputManager,gdata, guiRes.rects[7].width);
			// List height is candidate count times row height (rect 9).
			this.voteTotalHeight = vote.candidates.Length*guiRes.rects[9].height;
		}
		Debuger.Log("打开阵营投票界面");
	}
	
	private void Free()
	{
		if (guiRes != null) {
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		voteSlider = null;
		vote = null;
		selectCandidate = null;
	}
	
	public void Open()
	{
		this.gdata.isShow = true;
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Action()
	{
		if (this.gdata != null && this.gdata.isShow && this.gdata.isFocus) {
			Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
			if (Control.inputManager.GetMouseButtonDown (0)) {
				if (!new Rect (gdata.x, gdata.y, gdata.width, gdata.height).Contains (pos)) {
					GUIEvent (0);
					// Returns right after closing, so the rest of the frame's work is skipped.
					return;
				} 
			}
			if (voteSlider != null) {
				voteY = voteSlider.SliderUpDown (voteTotalHeight, 0, false);
			}
			if(vote!=null){
				// leftTime drops by frame time and is clamped at 0, so the displayed countdown
				// never goes negative.
				vote.leftTime -= Time.deltaTime;
				if(vote.leftTime <=0 ){
					vote.leftTime =0;
				}
			}
		}
	}
	
	public void Draw()
	{
		if(this.gdata!=null && this.gdata.isShow){
			GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
			this.Window(this.gdata.id);
			GUI.EndGroup();
		}
	}
	
	private void Window(int id)
	{
		
		GUI.DrawTexture(guiRes.rects[44], guiRes.images[44]);
		GUI.DrawTexture(guiRes.rects[45], guiRes.images[45]);
		MyGUI.Label(guiRes.rects[103],"盟主选拔",CommonText.str28middleStyles[0]);
		GUI.DrawTexture(guiRes.rects[46], guiRes.images[46]);

		GUI.Label(guiRes.rects[2], "候选人",CommonText.str24middleStyles[10]);
		GUI.Label(guiRes.rects[19], "等级",CommonText.str24middleStyles[10]);
		GUI.Label(guiRes.rects[20], "战力",CommonText.str24middleStyles[10]);
		GUI.Label(guiRes.rects[21], "阵营战力榜",CommonText.str24middleStyles[10]);
		GUI.Label(guiRes.rects[18], "支持率",CommonText.str24middleStyles[10]);
		// In voting time the header shows the remaining time. Otherwise it shows the last round's
		// result label, and the rows use a second bar layout.
		if(Control.hordeManager.isInVoteTime){
			GUI.Label(guiRes.rects[1], "剩余投票时间：",CommonText.str16leftStyles[10]);
			GUI.Label(guiRes.rects[24],Utils.GetTime(vote.leftTime),CommonText.str16leftStyles[7]);
		}else{
			GUI.Label(guiRes.rects[1], "上轮投票结果",CommonText.str16leftStyles[7]);
		}
		GUI.Label(guiRes.rects[25], this.vote.des, CommonText.str16leftStyles[10]);

		if(vote.candidates!=null && vote.candidates.Length >0){
			GUI.BeginGroup (guiRes.rects[10]);
			GUI.BeginGroup (new Rect(0,voteY, guiRes.rects[10].width,voteTotalHeight));
			for(int i=0;i<vote.candidates.Length;i++)
			{
				// x and y undo the list rect's offset so window-relative layout rects land in the
				// group. Row i moves down by i row heights.
				float x = -guiRes.rects[10].x;
				float y = -guiRes.rects[10].y+i*guiRes.rects[9].height;
				// A null candidate is skipped but still keeps its row slot, because y comes from
				// i.
				if(vote.candidates[i]==null){
					continue;
				}
				GUI.DrawTexture(new Rect(guiRes.rects[8].x+x, guiRes.rects[8].y+y, guiRes.rects[8].width,guiRes.rects[8].height), guiRes.images[8]);
				GUI.DrawTexture(new Rect(guiRes.rects[17].x+x, guiRes.rects[17].y+y, guiRes.rects[17].width,guiRes.rects[17].height), guiRes.images[17]);
				GUI.DrawTexture(new Rect(guiRes.rects[29].x+x, guiRes.rects[29].y+y, guiRes.rects[29].width,guiRes.rects[29].height),
				                CommonIcon.ProfessorIcon[vote.candidates[i].zhiye]);
				// A vip value of 0 draws no badge. Larger values index the vip icon table.
				if (vote.candidates[i].vip > 0) 
				{ 
					GUI.DrawTexture(new Rect(guiRes.rects[15].x+x, guiRes.rects[15].y+y, guiRes.rects[15].width,guiRes.rects[15].height),CommonTexture2.VipIcon[vote.candidates[i].vip]);
				}
				GUI.Label(new Rect(guiRes.rects[14].x+x, guiRes.rects[14].y+y, guiRes.rects[14].width,guiRes.rects[14].height), vote.candidates[i].name, CommonText.str24middleStyles[10]);
				GUI.Label(new Rect(guiRes.rects[3].x+x, guiRes.rects[3].y+y, guiRes.rects[3].width,guiRes.rects[3].height), vote.candidates[i].level.ToString(), CommonText.str22middleStyles[10]);
				GUI.Label(new Rect(guiRes.rects[4].x+x, guiRes.rects[4].y+y, guiRes.rects[4].width,guiRes.rects[4].height), vote.candidates[i].zhanli.ToString(), CommonText.str22middleStyles[10]);
				GUI.Label(new Rect(guiRes.rects[5].x+x, guiRes.rects[5].y+y, guiRes.rects[5].width,guiRes.rects[5].height), vote.candidates[i].zhanliRank.ToString(), CommonText.str24leftStyles[5]);
				if(Control.hordeManager.isInVoteTime){
					GUI.DrawTexture(new Rect(guiRes.rects[26].x+x, guiRes.rects[26].y+y, guiRes.rects[26].width,guiRes.rects[26].height), guiRes.images[26]);
					// The fill bar's width scales with supportRate. A rate of 0.35 on a 200-pixel
					// bar fills 70 pixels, and the label reads "35.00%".
					GUI.DrawTexture(new Rect(guiRes.rects[27].x+x, guiRes.rects[27].y+y, guiRes.rects[27].width*vote.candidates[i].supportRate,guiRes.rects[27].height), guiRes.images[27]);
					GUI.Label(new Rect(guiRes.rects[23].x+x, guiRes.rects[23].y+y, guiRes.rects[23].width,guiRes.rects[23].height), string.Format("{0:F2}",vote.candidates[i].supportRate*100f)+"%", CommonText.str16middleStyles[10]);
					// Flag 0 allows voting only for players whose level is at or above the
					// manager's levelAver; others get a gray button. Flag 1 always shows gray. Any
					// other flag shows no button.
					if(this.vote.flag==0){
						if(PlayerManager.player.iLevel>= Control.hordeManager.levelAver){
							if(MyGUI.Button(new Rect(guiRes.rects[56].x+x, guiRes.rects[56].y+y, guiRes.rects[56].width,guiRes.rects[56].height), "投票",CommonStyle.buttonStyle11) && voteSlider.IsClick){
								selectCandidate = vote.candidates[i];
								GUIEvent(1);
							}
						}else{
							MyGUI.Button(new Rect(guiRes.rects[56].x+x, guiRes.rects[56].y+y, guiRes.rects[56].width,guiRes.rects[56].height), "投票",CommonStyle.buttonGrayStyle);
						}
					}else if(this.vote.flag==1){
						MyGUI.Button(new Rect(guiRes.rects[56].x+x, guiRes.rects[56].y+y, guiRes.rects[56].width,guiRes.rects[56].height), "投票",CommonStyle.buttonGrayStyle);
					}
				}else{
					GUI.DrawTexture(new Rect(guiRes.rects[12].x+x, guiRes.rects[12].y+y, guiRes.rects[12].width ,guiRes.rects[12].height), guiRes.images[26]);
					GUI.DrawTexture(new Rect(guiRes.rects[13].x+x, guiRes.rects[13].y+y, guiRes.rects[13].width * vote.candidates[i].supportRate ,guiRes.rects[13].height), guiRes.images[27]);
					GUI.Label(new Rect(guiRes.rects[16].x+x, guiRes.rects[16].y+y, guiRes.rects[16].width,guiRes.rects[16].height), string.Format("{0:F2}",vote.candidates[i].supportRate*100f)+"%", CommonText.str16middleStyles[10]);
				}
				// A row click opens the player menu, except on the player's own row. The candidate
				// object is passed as the menu's callback argument.
				if(GUI.Button(new Rect(guiRes.rects[9].x+x, guiRes.rects[9].y+y, guiRes.rects[9].width,guiRes.rects[9].height), "", CommonStyle.rectEmptyButtonStyle) && vote.candidates[i].id!=PlayerManager.player.id && this.voteSlider.IsClick){
					Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, vote.candidates[i], new GameMenuGUI.OnCallBack(this.OnMenuCallBack), new string[] { "查看玩家", "聊天", "发送邮件", "添加好友", "加黑名单", "复制名称" }));
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
		}
	}

	private void OnMenuCallBack(string item, int item_index, object obj)
	{
		// obj is the candidate passed to GameMenuGUI in Window. A menu text that matches no case
		// does nothing.
		HordeManager.Vote.Candidate can = (HordeManager.Vote.Candidate)obj;
		switch(item)
		{
		case "查看玩家":
			Control.playerManager.RequestOtherPlayerData(true, can.id,null);
			break;
		case "聊天":
			// The candidate's zhiye is narrowed to byte for the chat call.
			ChatSystemGUI.SetToPrivateChat(can.id, can.name, (byte)can.zhiye);
			break;
		case "添加好友":
			SocialManager.Add(true, can.name, can.id, 1,null);
			break;
		case "加黑名单":
			SocialManager.Add(true, can.name, can.id, 2,null);
			break;
		case "发送邮件":
			SocialGUI.WriteMailToPlayer(can.id, can.name,null);
			break;
		case "复制名称":
			ChatMainGUI.Instance.InputContent += can.name;
			Control.guiManager.OpenGUI(ChatMainGUI.Instance);
			break;
		}
		
	}

	public void GUIEvent(int eventType)
	{
		// Event 0 closes without a sound. Event 1 plays the click sound and sends the selected
		// candidate's id.
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
			return;
		if (eventType == 0){
			Control.guiManager.CloseGUI(GUIDef.GUI_HordeVoteGUI);
			return;
		}
		if (eventType == 1){
			Control.audioManager.PlaySound("yx_ui_dianji",0.0f, 0.0f);
			Control.hordeManager.HandleVote(true, selectCandidate.id, null);
			return;
		}
	}

    /// <summary>
    /// The slider gets the focus change only when it exists, since Init leaves it null when there
    /// are no candidates.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (voteSlider != null)
        {
            voteSlider.SetFoucs(ok);
        }
    }

	public int CurrentClickButton ()
	{
		return 0;
	}
	
	public void DrawHintBox (Rect targetposition, bool showme, HintType type)
	{
		return;
	}
	
	public GuiData GetGUIData ()
	{
		return gdata;
	}
}
