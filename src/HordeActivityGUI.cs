/*
 * Shows the horde activities as a scrolling list inside the child area of HordeMainGUI, one row
 * per activity with icon, open time, description and action buttons. Init asks the horde manager
 * for the list, and InitData later reads the reply into activitys, loads each icon and sets
 * totalHeight. Each frame, Action passes totalHeight to the slider to get the scroll offset y, and
 * Window uses y to place the rows. Row buttons store their row in currentSelectActivity before
 * calling GUIEvent, which reads that field to open an explanation window, the task window or a
 * "not yet open" tip. Close releases the resource pack, the icons and the list.
 */
using UnityEngine;

public class HordeActivityGUI : IGUI
{
	/// <summary>
	/// These values match the id read from the server in InitData. Window and GUIEvent cast that id
	/// to this enum, so an id outside 1 to 4 gets no action button.
	/// </summary>
	enum HordeActivityType {
		rewardTask = 1,		//悬赏任务
		goldMountain = 2,	//金银山
		fingerGuessing=3,	//猜拳
		topBattle = 4		//敢死队擂台
	}
	
	private GUIResource guiRes=null;//GUI资源包
	private GuiData gdata =null;
	
	private HordeMainGUI hordeMainGUI = null;
	/// <summary>
	/// Stays null until InitData gets a reply whose count is above 0.
	/// </summary>
	private HordeManager.HordeActivity[] activitys = null;
	/// <summary>
	/// Every row button sets this before calling GUIEvent, because GUIEvent reads the id, name and
	/// context from here and does not take the row as an argument.
	/// </summary>
	private HordeManager.HordeActivity currentSelectActivity = null;
	private SliderControl slider = null;
	/// <summary>
	/// Height of all rows together; the slider uses it to know how far the content can move.
	/// </summary>
	private float totalHeight = 0;
	
	/// <summary>
	/// Scroll offset returned by the slider. Window uses it as the top of the scrolling group.
	/// </summary>
	private float y = 0f;
	
	/// <summary>
	/// Screen origin of the child area: the parent window position plus the SonGUIRect offset. Only
	/// the slider rect adds it, since rects[47] is relative to the child area.
	/// </summary>
	private int TEMP_X = 0;//阵营基础界面X
	private int TEMP_Y = 0;//阵营基础界面Y
	
	/// <summary>
	/// Init reads the parent's window position and SonGUIRect, so the parent must be set first.
	/// </summary>
	public HordeActivityGUI(HordeMainGUI horde){
		this.hordeMainGUI = horde;
	}
	
	//设置GUI资源列表
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	//初始化 ID
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_HordeActivityGUI;
		
		// Passing 0,0 uses the resource offsets and does not centre the window, because
		// HordeMainGUI draws this window inside its own child-area group.
		guiRes = new GUIResource("HordeActivityGUI", true , 0, 0);
		
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		
		// Needs the parent's gdata and guiRes to exist already. HordeMainGUI.Init creates both
		// before it calls OpenSonGUI.
		TEMP_X = (int)hordeMainGUI.GetGUIData().x + (int)this.hordeMainGUI.SonGUIRect.x;
		TEMP_Y = (int)hordeMainGUI.GetGUIData().y + (int)this.hordeMainGUI.SonGUIRect.y;
		
		// totalHeight is set here if activitys is already filled, and again by InitData when the
		// reply arrives. Each row is rects[48].height tall, so 5 activities at 80 each give 400.
		Control.hordeManager.HandleHordeActivityInit(true , null);
		if(activitys != null){
			this.totalHeight = activitys.Length*guiRes.rects[48].height;
		}
		// The slider gets screen-space bounds (rects[47] shifted by TEMP_X and TEMP_Y), while the
		// list itself is drawn in group-relative coordinates.
		slider = new SliderControl(new Rect(guiRes.rects[47].x+TEMP_X, guiRes.rects[47].y + TEMP_Y, this.guiRes.rects[47].width, this.guiRes.rects[47].height), Control.inputManager, null);
		
		Debuger.Log("打开阵营活动界面");
	}
	//释放GUI中所有Texture
	private void Free()
	{
		if(guiRes != null){
			guiRes.Free();
			guiRes = null;
		}
		
		gdata = null;
		// Must run before activitys is cleared, because FreeIcon walks the array to release each
		// icon_file.
		FreeIcon();
		activitys = null;
		currentSelectActivity = null;
		slider = null;
	}
	
	//设置UI状态，打开
	public void Open()
	{
		gdata.isShow = true;
	}
	
	//设置UI状态，关闭
	public void Close()
	{
		Free();
	}
	
	//执行，每一帧
	public void Action()
	{
		// Scrolling is read only while the window is shown and focused; at other times y keeps its
		// last value.
		if(gdata != null && gdata.isShow==true && gdata.isFocus==true)
		{
			if(this.slider != null)
			{
				this.y = this.slider.SliderUpDown(this.totalHeight, 0, false);
			}
		}
	}
	
	//绘画，每一帧
	public void Draw()
	{
		if(gdata != null && gdata.isShow==true)
		{
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			
			Window(gdata.id);
			
			GUI.EndGroup(); 
		}
	}
	
	//窗体界面
	void Window(int id)
	{
		GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
		if(activitys != null && activitys.Length > 0)
		{
			// The outer group clips to the visible list area. The inner group is moved by y and is
			// tall enough for every row, so rows outside rects[47] are cut off.
			GUI.BeginGroup(this.guiRes.rects[47]);
			
			//滑动区域开始
			GUI.BeginGroup(new Rect(0,this.y, this.guiRes.rects[47].width, guiRes.rects[47].height + this.totalHeight));
			for(int i = 0; i < activitys.Length; i++){
				// Row rects in the resource are given in window coordinates for the first row.
				// Subtracting the origin of rects[47] moves them into the clip group, and row i
				// moves down by i times rects[48].height. Example: with a height of 80, row i = 2
				// is drawn 160 below row 0.
				float x = -guiRes.rects[47].x;
				float height = -guiRes.rects[47].y + i*guiRes.rects[48].height;
				GUI.DrawTexture(new Rect(guiRes.rects[35].x + x, guiRes.rects[35].y + height, guiRes.rects[35].width, guiRes.rects[35].height), guiRes.images[35]);
				if (activitys[i].icon != null)
				{
					GUI.DrawTexture(new Rect(guiRes.rects[20].x + x, guiRes.rects[20].y + height, guiRes.rects[20].width, guiRes.rects[20].height), activitys[i].icon);
				}
				GUI.DrawTexture(Utils.OffsetRect(guiRes.rects[27], x, height), guiRes.images[27]);
				GUI.Label(new Rect(guiRes.rects[17].x + x, guiRes.rects[17].y + height, guiRes.rects[17].width, guiRes.rects[17].height) , activitys[i].openTime,CommonText.str20leftStyles[2]);
				GUI.Label(new Rect(guiRes.rects[13].x + x, guiRes.rects[13].y + height, guiRes.rects[13].width, guiRes.rects[13].height),activitys[i].desc,CommonText.str22upperleftStyles[0]);
				// An id not in the enum matches no case, so that row shows no action button but
				// still has the details button.
				switch((HordeActivityType)activitys[i].id){
				case HordeActivityType.goldMountain:
					if(MyGUI.Button(new Rect(guiRes.rects[21].x + x, guiRes.rects[21].y + height, guiRes.rects[21].width, guiRes.rects[21].height), "发起", CommonStyle.buttonStyle))
					{
						this.currentSelectActivity = activitys[i];
						this.GUIEvent(3);
					}
					if(MyGUI.Button(new Rect(guiRes.rects[18].x + x, guiRes.rects[18].y + height, guiRes.rects[18].width, guiRes.rects[18].height), "参战", CommonStyle.buttonStyle))
					{
						this.currentSelectActivity = activitys[i];
						this.GUIEvent(4);
					}
					
					break;
				case HordeActivityType.rewardTask:
					if(MyGUI.Button(new Rect(guiRes.rects[18].x + x, guiRes.rects[18].y + height, guiRes.rects[18].width, guiRes.rects[18].height), "参与", CommonStyle.buttonStyle))
					{
						this.currentSelectActivity = activitys[i];
						this.GUIEvent(4);
					}
					break;
				case HordeActivityType.fingerGuessing:
				case HordeActivityType.topBattle:
					if(MyGUI.Button(new Rect(guiRes.rects[18].x + x, guiRes.rects[18].y + height, guiRes.rects[18].width, guiRes.rects[18].height), "参战", CommonStyle.buttonStyle))
					{
						this.currentSelectActivity = activitys[i];
						this.GUIEvent(4);
					}
					break;
				}
				
				// This transparent button covers the whole row. It opens the details only when the
				// slider also reports IsClick.
				if(GUI.Button(Utils.OffsetRect(guiRes.rects[25],x, height), string.Empty , CommonStyle.rectEmptyButtonStyle) && this.slider.IsClick)
				{
					this.currentSelectActivity = activitys[i];
					this.GUIEvent(2);
				}
			}
			GUI.EndGroup();
			//滑动区域结束
		
			GUI.EndGroup();
		}
	}
	
	//GUI事件接口
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		// The event type is recorded even when the event is then ignored because the window has no
		// focus or input is off.
		if(gdata.isFocus==false || Control.inputManager.GetState()==false)
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji");
		
		if(eventType == 0)//GUI关闭
		{
			
		}
		else if(eventType == 2)//详情explain
		{
			// Event 2 opens an explanation window with the selected activity's context as the body
			// and its name as the title.
			Control.guiManager.OpenGUI(new ExplainGUI(currentSelectActivity.context , currentSelectActivity.name));
		}
		else if(eventType == 3) {
			// Only goldMountain rows have the "发起" button, so only that id is handled for event 3.
			switch((HordeActivityType)currentSelectActivity.id){
			case HordeActivityType.goldMountain:
				Control.guiManager.OpenGUI(new TipsInfoGUI (2, "暂未开放，敬请期待！", false));
				break;
			default:
				break;
			}
		}
		else if(eventType == 4){
			switch((HordeActivityType)currentSelectActivity.id){
			case HordeActivityType.rewardTask:
				Control.guiManager.OpenGUI(new TaskGUI(2));
				break;
			case HordeActivityType.goldMountain:
			case HordeActivityType.fingerGuessing:
			case HordeActivityType.topBattle:
				Control.guiManager.OpenGUI(new TipsInfoGUI (2, "暂未开放，敬请期待！", false));
				break;
			default:
				break;
			}
		}
	}
	
	//界面是否获得焦点
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if(this.slider != null)
		{
			this.slider.SetFoucs(ok);
		}
	}
	
	//Tips询问
	public int CurrentClickButton()
	{
		return 0;
	}
	
	//绘制新手引导提示框
	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
		return;
	}
	
	//获取GUIdata
	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	//GUIMange调用赋值活动
	public void InitData(Message reMsg){
		// Reply layout, read in this exact order: a short count, then for each activity an int id,
		// the name and icon file strings, three shorts, then the open time, description and
		// context strings.
		short size = reMsg.GetShort();
		if(size > 0){
			activitys = new HordeManager.HordeActivity[size];
			for(int i = 0; i < size; i++){
				HordeManager.HordeActivity activity = new HordeManager.HordeActivity();
				activity.id = reMsg.GetInt();
				activity.name = reMsg.GetString();
				activity.icon_file = reMsg.GetString();
				activity.xuqiu_dengji = reMsg.GetShort();
				activity.xuqiu_zhongcheng = reMsg.GetShort();
				activity.openWeek = reMsg.GetShort();
				activity.openTime = reMsg.GetString();
				Debuger.LogError("活动时间： " + activity.openTime);
				activity.desc = reMsg.GetString();
				activity.context = reMsg.GetString();
				this.activitys[i] = activity;
			}
			// Recomputed here because the reply can arrive after Init has already run.
			this.totalHeight = activitys.Length*guiRes.rects[48].height;
		}
		// Runs even when the count is 0 or less. It returns at once if activitys is still null.
		LoadIcon();
	}
	
	//显示活动ICON
	private void LoadIcon(){
		if(this.activitys == null){
			return;
		}
		for(int i=0;i<this.activitys.Length;i++){
			if(this.activitys[i] == null){
				continue;
			}
			this.activitys[i].icon = Resource.GetIcon(this.activitys[i].icon_file);
		}
	}
	
	//释放ICON资源
	private void FreeIcon(){
		if(this.activitys == null){
			return;
		}
		for(int i=0;i<this.activitys.Length;i++){
			if(this.activitys[i] == null){
				continue;
			}
			// Releases by file name, the same key LoadIcon used to get the icon.
			Resource.FreeIcon(this.activitys[i].icon_file);
		}
	}
	
}
