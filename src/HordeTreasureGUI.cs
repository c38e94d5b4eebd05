/*
 * Builds the faction treasury window: coin stocks, draw rate, draws left, a scrolling list of
 * treasure items and a scrolling log, with buttons to draw or to view an item. Init sets up the
 * layout and calls the horde manager for treasury data. InitData then parses the server reply into
 * hordeTreasure, sets the list height and loads the item icons. Each frame, Action closes the
 * window on an outside click and updates both scrollers, and Draw renders through Window. Clicks
 * go through GUIEvent, whose numeric codes choose close, draw, item view, tip or player menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class HordeTreasureGUI:IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	/// <summary>
	/// Stays null until InitData fills it. While it is null, Window draws zero placeholders and a
	/// gray button that does nothing.
	/// </summary>
	public HordeManager.HordeTreasure hordeTreasure;
	
	/// <summary>
	/// Width of the log area (rect 32) less 16 pixels, computed once in Init.
	/// </summary>
	public	float logWidth;
	/// <summary>
	/// Item whose row was clicked last. GUIEvent(5) reads its id, so Window sets it before raising
	/// that event.
	/// </summary>
	private HordeManager.HordeTreasure.TreasureProp selectProp;
	
	//list
	private SliderControl slider;
	/// <summary>
	/// Scrollable height of the item list, which is item count times row height (rect 26). For
	/// example, 5 items with 80-pixel rows give 400.
	/// </summary>
	private float totalHeight;
	/// <summary>
	/// Scroll offset that the slider returns each frame. Window uses it as the top of the shifted
	/// item group.
	/// </summary>
	private float y;
	
	//阵营日志滑动显示
	public Slide logSlide;
	/// <summary>
	/// Inputs for event codes 2 and 3: a prop id to view, or a player id with a click position and
	/// name for the player menu. A value of zero or less means nothing is selected.
	/// </summary>
	private int iClickPropId;
	private int iClickLogMsgEvent;
	private int iClickX;
	private int iClickY;
	private string strSelectedPlayer;

	public HordeTreasureGUI()
	{
	}
	
	public void SetGUIResourceList ()
	{
		// Adds this window's layout resource to the manager's shared resource list.
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		this.gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_HordeTreasureGUI;
		guiRes = new GUIResource("HordeTreasureGUI", true, -1, -1);
		
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		logWidth = guiRes.rects[32].width-16;
		
		// The treasury request goes out before totalHeight is computed. InitData recomputes
		// totalHeight when the reply arrives.
		Control.hordeManager.HandleHordeTreasureInit(true,null);
		// Guards against hordeTreasure or its props being null at this point, which leaves
		// totalHeight at 0.
		if(hordeTreasure!=null && hordeTreasure.props != null)
		{
			totalHeight = hordeTreasure.props.Count*guiRes.rects[26].height;
		}
		// Scroller rects are offset by the window origin into screen space, while Window draws the
		// same rects in group-local coordinates.
		slider = new SliderControl(new Rect(guiRes.rects[27].x+gdata.x, guiRes.rects[27].y+gdata.y, guiRes.rects[27].width, guiRes.rects[27].height),Control.inputManager,null);
		logSlide = new Slide(new Rect(guiRes.rects[32].x + gdata.x, guiRes.rects[32].y + gdata.y, guiRes.rects[32].width, guiRes.rects[32].height), Control.inputManager, -1, SlideType.UpDown, 1000);
	}
	
	/// <summary>
	/// Fetches one texture per item by its icon name and stores it on the item. Null entries are
	/// skipped. FreeIcon releases the same names.
	/// </summary>
	private void LoadIcon(){
		if(hordeTreasure==null){
			return;
		}
		if(hordeTreasure.props==null){
			return;
		}
		for(int i=0;i<hordeTreasure.props.Count;i++){
			if(hordeTreasure.props[i]==null){
				continue;
			}
			hordeTreasure.props[i].iconTex = Resource.GetIcon(
				hordeTreasure.props[i].icon, 1, 1);
		}
	}
	
	private void FreeIcon()
	{
		if(hordeTreasure==null){
			return;
		}
		if(hordeTreasure.props==null){
			return;
		}
		for(int i=0;i<hordeTreasure.props.Count;i++){
			if(hordeTreasure.props[i]==null){
				continue;
			}
			Resource.FreeIcon(hordeTreasure.props[i].icon);
		}
	}
	
	/// <summary>
	/// FreeIcon must run before hordeTreasure is cleared, because it walks the item list. After
	/// Free, gdata is null, so Open must not be called until Init runs again.
	/// </summary>
	private void Free()
	{
		if (guiRes != null) {
			guiRes.Free ();
			guiRes = null;
		}
		gdata = null;
		FreeIcon();
		hordeTreasure=null;
		
		slider=null;
	}
	
	public void Open()
	{
		gdata.isShow = true;
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Action()
	{
		if (this.gdata != null && this.gdata.isShow && this.gdata.isFocus) {
			if (Control.inputManager.GetMouseButtonDown (0)) {
				// A left click outside the window bounds raises event 0, which closes the window.
				if (!new Rect (gdata.x, gdata.y, gdata.width, gdata.height).Contains (Control.inputManager.ScaledScreenMousePosition)) {
					GUIEvent (0);
				} 
			}
			if (slider != null) {
				y = slider.SliderUpDown (totalHeight, 0, false);
			}
			logSlide.Update();
		}
	}
	
	public void Draw()
	{
		if(this.gdata!=null && this.gdata.isShow){
			GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
			Window(this.gdata.id);
			GUI.EndGroup();
		}
	}
	
	private void Window(int id)
	{
		// Every rect and image index below refers to an entry in the layout resource. Several
		// rects reuse images 46 and 11.
		GUI.DrawTexture(guiRes.rects[44], guiRes.images[44]);
		GUI.DrawTexture(guiRes.rects[45], guiRes.images[45]);
		MyGUI.Label(guiRes.rects[103], "阵营宝库",CommonText.str30middleStyles[0]);
		GUI.DrawTexture(guiRes.rects[46], guiRes.images[46]);
		GUI.DrawTexture(guiRes.rects[11], guiRes.images[11]);
		GUI.DrawTexture(guiRes.rects[54], guiRes.images[46]);
		GUI.DrawTexture(guiRes.rects[7], guiRes.images[11]);
		GUI.DrawTexture(guiRes.rects[6], guiRes.images[46]);
		GUI.DrawTexture(guiRes.rects[8], guiRes.images[11]);
		GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
		GUI.Label(guiRes.rects[3], "阵营银币库存：",CommonText.str22rightStyles[10]);
		GUI.Label(guiRes.rects[4], "阵营金币库存：",CommonText.str22rightStyles[10]);
		GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);
		GUI.DrawTexture(guiRes.rects[2],guiRes.images[2]);
		
		GUI.Label(guiRes.rects[30], "宝库24小时日志", CommonText.str22middleStyles[10]);
		
		GUI.Label(guiRes.rects[12], "抽到稀有物品概率：",CommonText.str18leftStyles[10]);
		GUI.Label(guiRes.rects[18], "剩余次数：",CommonText.str18leftStyles[10]);
		
		
		GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);
		if(hordeTreasure!=null){
			GUI.Label(guiRes.rects[17], hordeTreasure.jinbi.ToString(), CommonText.str20middleStyles[5]);
			GUI.Label(guiRes.rects[5], hordeTreasure.yinbi.ToString(), CommonText.str20middleStyles[5]);
			// The percent format multiplies by 100 and rounds, so a rate of 0.25 shows as "25%".
			GUI.Label(guiRes.rects[14], string.Format("{0:0%}", hordeTreasure.rate), CommonText.str18middleStyles[5]);
			GUI.Label(guiRes.rects[19], hordeTreasure.leftCount.ToString(), CommonText.str18middleStyles[5]);
			// Shows the draw cost over the player's current honor value.
			GUI.Label(guiRes.rects[51], hordeTreasure.costRongyu + "/" + PlayerManager.player.iRongYu, CommonText.str20middleStyles[5]);
			if(hordeTreasure.props!=null){
				GUI.BeginGroup(guiRes.rects[27]);
				// The inner group slides by the scroll offset y. Its height is extended by
				// totalHeight so that rows below the visible area still lay out.
				GUI.BeginGroup(new Rect(0,y, guiRes.rects[27].width,guiRes.rects[27].height + totalHeight));
				for(int i=0;i<hordeTreasure.props.Count;i++)
				{
					// x and tmpy cancel the list rect's own offset, so layout coordinates
					// (relative to the window) map into the group. Each row is then shifted by its
					// index times the row height. For example, with rect 27 at y=100 and 80-pixel
					// rows, row 2 gets tmpy = -100+160 = 60.
					float x = -guiRes.rects[27].x;
					float tmpy = -guiRes.rects[27].y+i*guiRes.rects[26].height;
					GUI.DrawTexture(new Rect(guiRes.rects[9].x+x, guiRes.rects[9].y+tmpy, guiRes.rects[9].width,guiRes.rects[9].height), guiRes.images[9]);
					GUI.DrawTexture(new Rect(guiRes.rects[22].x+x, guiRes.rects[22].y+tmpy, guiRes.rects[22].width,guiRes.rects[22].height), guiRes.images[22]);
					// pinzhi selects both the quality background here and the name style below.
					GUI.DrawTexture(new Rect(guiRes.rects[22].x+x, guiRes.rects[22].y+tmpy, guiRes.rects[22].width,guiRes.rects[22].height), CommonTexture2.PropsColorBGSquare[hordeTreasure.props[i].pinzhi]);
					if(hordeTreasure.props[i].iconTex!=null){
						GUI.DrawTexture(new Rect(guiRes.rects[22].x+x, guiRes.rects[22].y+tmpy, guiRes.rects[22].width,guiRes.rects[22].height), hordeTreasure.props[i].iconTex);
					}
					GUI.Label(new Rect(guiRes.rects[23].x+x, guiRes.rects[23].y+tmpy, guiRes.rects[23].width,guiRes.rects[23].height), hordeTreasure.props[i].name, CommonText.str22leftStyles[hordeTreasure.props[i].pinzhi]);
					GUI.Label(new Rect(guiRes.rects[24].x+x, guiRes.rects[24].y+tmpy, guiRes.rects[24].width,guiRes.rects[24].height), "剩余数量：", CommonText.str22leftStyles[10]);
					GUI.Label(new Rect(guiRes.rects[31].x+x, guiRes.rects[31].y+tmpy, guiRes.rects[31].width,guiRes.rects[31].height), hordeTreasure.props[i].count.ToString(), CommonText.str22leftStyles[10]);
					// Flag 1 and flag 2 get different tags. Any other flag value draws no tag.
					if(hordeTreasure.props[i].flag == 1){
						GUI.Label(new Rect(guiRes.rects[25].x+x, guiRes.rects[25].y+tmpy, guiRes.rects[25].width,guiRes.rects[25].height), "普通", CommonText.str26leftStyles[0]);
					}else if(hordeTreasure.props[i].flag == 2){
						GUI.Label(new Rect(guiRes.rects[25].x+x, guiRes.rects[25].y+tmpy, guiRes.rects[25].width,guiRes.rects[25].height), "稀有", CommonText.str26leftStyles[5]);
					}
					// A row click counts only when slider.IsClick also holds. It then stores the
					// item and raises event 5 to view it.
					if(GUI.Button(new Rect(guiRes.rects[26].x+x, guiRes.rects[26].y+tmpy, guiRes.rects[26].width,guiRes.rects[26].height), "", CommonStyle.rectEmptyButtonStyle) && this.slider.IsClick){
						this.selectProp = hordeTreasure.props[i];
						GUIEvent(5);
					}
				}
				GUI.EndGroup();
				GUI.EndGroup();
			}else{
				GUI.Label(guiRes.rects[27], "当前没有宝物信息！", CommonText.str28middleStyles[5]);
			}
			
			if(hordeTreasure.logs!=null && hordeTreasure.logs.Count > 0)
			{
				ShowTreasureLog();
			}else{
				GUI.Label(guiRes.rects[32], "当前没有日志信息！", CommonText.str28middleStyles[5]);
			}
			
			// With draws left, the button raises event 1, which requests a draw. Otherwise a gray
			// button raises event 4, which shows a tip.
			if(hordeTreasure.leftCount>0){
				if(MyGUI.Button(guiRes.rects[20], "抽奖", CommonStyle.buttonStyle)){
					GUIEvent(1);
				}
			}else{
				if(MyGUI.Button(guiRes.rects[20], "抽奖", CommonStyle.buttonGrayStyle)){
					GUIEvent(4);
				}
			}
		}else{
			// No data yet: fixed zeros stand in for every value, and the gray button's result is
			// ignored.
			GUI.Label(guiRes.rects[51], 0 + "/" + PlayerManager.player.iRongYu, CommonText.str20middleStyles[5]);
			GUI.Label(guiRes.rects[14], "0%", CommonText.str18middleStyles[5]);
			GUI.Label(guiRes.rects[19], "0", CommonText.str18middleStyles[5]);
			GUI.Label(guiRes.rects[17], "0", CommonText.str20middleStyles[5]);
			GUI.Label(guiRes.rects[5], "0", CommonText.str20middleStyles[5]);
			MyGUI.Button(guiRes.rects[20], "抽奖", CommonStyle.buttonGrayStyle);
		}
	}
	
	/// <summary>
	/// Stacks the log messages downward from the scroll position. posy is a message's top and
	/// totalposy its bottom. A message is drawn only if it overlaps the area. For example, at
	/// offset -50 with heights 30 and 40, message 0 spans -50..-20 and is skipped, while message 1
	/// spans -20..20 and is drawn.
	/// </summary>
	private void ShowTreasureLog(){
		if (hordeTreasure.logs.Count <= 0) {
			return;
		}
		GUI.BeginGroup(guiRes.rects[32]);
		float totalposy = this.logSlide.CurrSlidePos;
		float posy = this.logSlide.CurrSlidePos;
		for(int i = 0; i < hordeTreasure.logs.Count; i++)
		{
			MessageView divMessage = hordeTreasure.logs[i].View(guiRes.rects[32].width);
			totalposy += divMessage.maxHeight;
			if (totalposy >= 0 && posy <= guiRes.rects[32].height)
				divMessage.Draw(posy, totalposy);
			posy += divMessage.maxHeight;
		}
		// MaxLength becomes the summed height of all messages, which bounds how far the log can
		// scroll.
		logSlide.MaxLength = (posy - this.logSlide.CurrSlidePos);

		logSlide.DrawSlideBar(guiRes.rects[32], 10, null);

		GUI.EndGroup();
	}

	public void GUIEvent(int eventType)
	{
		// The event type is recorded even when the event is then ignored for lack of focus or
		// input state.
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
			return;
		Control.audioManager.PlaySound("yx_ui_dianji",0.0f, 0.0f);
		if (eventType == 0){
			Control.guiManager.CloseGUI(GUIDef.GUI_HordeTreasureGUI);
			return;
		}
		if (eventType == 1){
			Control.hordeManager.HandleSweepstake(true, null);
			return;
		}
		if (eventType == 2){
			// Only a positive prop id opens the item view.
			if(iClickPropId>0){
				Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, this.iClickPropId, -1, null);
			}
			return;
		}
		if (eventType == 3){
			if(iClickLogMsgEvent>0){
				// Clicking one's own name opens no menu.
				if(iClickLogMsgEvent==PlayerManager.player.id){
					return;
				}
				SocialBody player = new SocialBody();
				player.id = iClickLogMsgEvent;
				player.name = strSelectedPlayer;
				// These menu texts must match the case labels in OnMenuCallBack, which dispatches
				// on the text.
				string[] strArray = new string[6] { "查看玩家", "聊天", "发送邮件", "添加好友", "加黑名单", "复制名称" };
				Control.guiManager.OpenGUI(new GameMenuGUI(new Vector2(iClickX, iClickY), player, new GameMenuGUI.OnCallBack(this.OnMenuCallBack), strArray));
			}
			return;
		}
		if(eventType ==4){
			Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "今日抽奖次数已用完，请明日再来！", CommonText.textColors[7]));
		}
		if(eventType==5){
			// Relies on Window having set selectProp before it raised this event.
			Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, this.selectProp.id,-1, null);
		}
	}

    /// <summary>
    /// Focus also turns the log scroller on or off.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        logSlide.Enable = ok;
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

	/// <summary>
	/// obj is the SocialBody handed to GameMenuGUI in GUIEvent(3). A menu text that matches no case
	/// does nothing.
	/// </summary>
	private void OnMenuCallBack(string item, int item_index, object obj)
	{
		SocialBody player = (SocialBody)obj;
		switch(item)
		{
		case "查看玩家":
			Control.playerManager.RequestOtherPlayerData(true, player.id,null);
			break;
		case "聊天":
			ChatSystemGUI.SetToPrivateChat(player.id, player.name, player.profession);
			break;
		case "添加好友":
			SocialManager.Add(true, player.name, player.id, 1,null);
			break;
		case "加黑名单":
			SocialManager.Add(true, player.name, player.id, 2,null);
			break;
		case "发送邮件":
			SocialGUI.WriteMailToPlayer(player.id, player.name,null);
			break;
		case "复制名称":
			// Appends the name to the chat input, then opens the chat window.
			ChatMainGUI.Instance.InputContent += player.name;
			Control.guiManager.OpenGUI(ChatMainGUI.Instance);
			break;
		}
	}

	/// <summary>
	/// Reads the reply strictly in wire order: short draws left, int cost, float rate, int gold,
	/// int silver, then a short item count and items, then a short log count and logs. Reordering
	/// any read shifts every later field.
	/// </summary>
	public void InitData(Message reMsg)
	{
		hordeTreasure = null;
		hordeTreasure = new HordeManager.HordeTreasure();
		hordeTreasure.logs = new List<HordeManager.HordeTreasuryLog>();
		hordeTreasure.leftCount = reMsg.GetShort();
		hordeTreasure.costRongyu = reMsg.GetInt();
		hordeTreasure.rate = reMsg.GetFloat();
		Debuger.LogError("hordeTreasure.rate: "+hordeTreasure.rate);
		hordeTreasure.jinbi = reMsg.GetInt();
		hordeTreasure.yinbi = reMsg.GetInt();
		int count = reMsg.GetShort();
		// A count of zero or less leaves props null, so Window shows its no-treasure label.
		if(count>0){
			hordeTreasure.props = new List<HordeManager.HordeTreasure.TreasureProp>();
			for(int i=0;i<count;i++){
				HordeManager.HordeTreasure.TreasureProp treasureProp = new HordeManager.HordeTreasure.TreasureProp();
				treasureProp.id = reMsg.GetInt();
				treasureProp.name = reMsg.GetString();
				treasureProp.icon = reMsg.GetString();
				treasureProp.pinzhi = reMsg.GetByte();
				treasureProp.count = reMsg.GetInt();
				treasureProp.flag = reMsg.GetByte();
				Debuger.LogError("treasureProp.flag: "+treasureProp.flag);
				hordeTreasure.props.Add(treasureProp);
			}
		}
		int logCount = reMsg.GetShort();
		Debuger.LogError("logCount: " + logCount);
		if(logCount>0){
			for(int i=0;i<logCount;i++){
				HordeManager.HordeTreasuryLog log = new HordeManager.HordeTreasuryLog();
				log.flag = reMsg.GetByte();
				log.obj_id = reMsg.GetLong();
				log.obj_name = reMsg.GetString();
				// Log entries carry items without an icon string, so they read one field fewer
				// than the list items.
				int baowuCount = reMsg.GetShort();
				if(baowuCount>0){
					for(int j=0;j<baowuCount;j++){
						HordeManager.HordeTreasure.TreasureProp treasureProp = new HordeManager.HordeTreasure.TreasureProp();
						treasureProp.id = reMsg.GetInt();
						treasureProp.name = reMsg.GetString();
						treasureProp.pinzhi = reMsg.GetByte();
						treasureProp.count = reMsg.GetInt();
						treasureProp.flag = reMsg.GetByte();
						log.baowu.Add(treasureProp);
					}
				}
				hordeTreasure.logs.Add(log);
			}
			
		}
		// Recomputes the list height for the new item count and loads the new icons.
		totalHeight = hordeTreasure.props != null ? hordeTreasure.props.Count*guiRes.rects[26].height : 0;
		LoadIcon();
	}

	/// <summary>
	/// Treats item ids below 128 as currencies. It overwrites the gold or silver stock with amount
	/// when the id matches one of two economic value entries. Other ids change nothing.
	/// </summary>
	public void SetIconNum (HordeManager.HordeTreasure.TreasureProp treasureProp, int amount)
	{
		if (treasureProp.id < 128) {
			//金币
			if(treasureProp.id==EnumManager.iEnumEconomicValue[12]){
				this.hordeTreasure.jinbi=amount;
				//银币
			}else if(treasureProp.id==EnumManager.iEnumEconomicValue[13]){
				this.hordeTreasure.yinbi=amount;
			}
		}
	}
}
