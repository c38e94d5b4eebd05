/*
 * A lazily created singleton banner that announces a newly opened game system described by a
 * NoviceGuideManager.GuidSysTem entry. SetGuidData stores the entry and opens the banner, which
 * restarts the display timer. For entries whose func is not jineng, Action closes the banner after
 * fShowTime seconds. Jineng entries show a view button instead, which selects a skill, switches
 * the fight GUI module and closes. Draw renders only when no other GUI is open, data is not
 * loading, input is enabled and the player is in the scene. The timer keeps running while the
 * banner is hidden.
 */
using UnityEngine;

public class OpenNewSystemGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	
	private NoviceGuideManager.GuidSysTem curGuidSystem;
	private float  fOpenTimeStore;
	private float fShowTime = 2f;

	/// <summary>
	/// The constructor runs Init, so the instance is usable without a separate Init call.
	/// </summary>
	public OpenNewSystemGUI()
	{
		Init();
	}

	private static OpenNewSystemGUI instance = null;
	public static OpenNewSystemGUI Instance
	{
		get
		{
			if(instance==null)
				instance = new OpenNewSystemGUI();
			return instance;
		}
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	//初始化界面数据
	public void Init()	
	{
		gdata=new GuiData();
		gdata.isShow=false;
		gdata.id=GUIDef.GUI_OpenNewSystemGUI;
		guiRes = new GUIResource("OpenNewSystemGUI",true,0,0);
		gdata.width=guiRes.width;
		gdata.height=guiRes.height;
		gdata.x=(Screen.width-gdata.width)/2f;
		// Centred horizontally and raised half its height above the vertical centre. On a 720-high
		// screen with a 200-high banner, y = 260 − 100 = 160.
		gdata.y=(Screen.height-gdata.height)/2f-gdata.height/2f;

	}

	public void SetGuidData(NoviceGuideManager.GuidSysTem guidSystem)
	{
		curGuidSystem = guidSystem;
		Open();
	}

	public void SetParticle(GameObject obj)
	{
	}

	/// <summary>
	/// Asset-load callback that instantiates the loaded main asset and passes the object to
	/// SetParticle.
	/// </summary>
	private class ModelLoadReq : IAssetEvent
	{
		private string loadObj;
		private OpenNewSystemGUI openGUI;
		public ModelLoadReq(string loadObj,OpenNewSystemGUI openGUI):base(loadObj)
		{
			this.loadObj = loadObj;
			this.openGUI = openGUI;
		}
		
		public override bool OnAssetLoad(Asset asset)
		{
			GameObject obj = Object.Instantiate(asset.main_asset) as GameObject;
			openGUI.SetParticle(obj);
			return true;
		}
		
		public override void OnAssetLoadFailed(string error)
		{
		
		}
	}

	//打开界面
	public void Open()	
	{
		// The guide open trigger fires only on the hidden-to-shown change, so a repeated
		// SetGuidData restarts the timer without firing it again.
		if (!gdata.isShow)
		{
			Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.EOpenGUI, gdata.id.ToString());
		}
		gdata.isShow=true;
		fOpenTimeStore = Time.time;
	}
	
	//关闭界面
	public void Close()	
	{
		// Likewise, the close trigger fires only if the banner was shown.
		if (gdata.isShow)
		{
			Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.ECloseGUI,gdata.id.ToString());
		}
		gdata.isShow=false;
		if(curGuidSystem!=null)
		{
			curGuidSystem = null;
		}
	}
	
	//动作
	public void Action()
	{
		if(curGuidSystem!=null && curGuidSystem.func != BtnFunc.jineng)
		{
			// Opened at t=10 with fShowTime 2, the banner closes on the first Action at t≥12.
			if(Time.time-fOpenTimeStore>=fShowTime)
			{
				fOpenTimeStore = Time.time;
				GUIEvent(0);
				return ;
			}
		}
	}
	
	//画
	public void Draw()	
	{
		if(gdata!=null && gdata.isShow && !Control.guiManager.IsHaveOpenGUI() && Control.gameStatus != Control.STATUS_LOADING_DATA && Control.inputManager.GetState() && PlayerManager.isInScene)
		{
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			DrawTips();
			GUI.EndGroup();
		}
	}
	
	private void DrawTips()
	{
		if(curGuidSystem==null)
			return ;

		Graphics.DrawTextureWithPixBorder(guiRes.rects[2],guiRes.images[2],10);
		if(curGuidSystem.texIcon!=null)
			GUI.DrawTexture(guiRes.rects[1],curGuidSystem.texIcon);
		// The frame index advances by 80 per second of game time.
		Graphics.DrawFrameTexture(guiRes.rects[1],CommonTexture2.frameTex,8,8,(int)(Time.time*80),Graphics.addtiveTextureMaterial);
		GUI.Label(guiRes.rects[5],curGuidSystem.strTitle,CommonText.str22middleStyles[0]);

		if(curGuidSystem.func==BtnFunc.jineng)
		{
			if (MyGUI.Button(guiRes.rects[4],"查看",CommonStyle.buttonStyle35))
			{
				GUIEvent(1);
			}
		}
	}


	//返回当前单击的按钮ID,确认返回GUIDefineManager.buttonxxx
	public int CurrentClickButton()
	{
		return 0;
	}

	public void DrawHintBox(Rect targetposition,bool showme,HintType type)
	{
		
	}
	//获取当前界面的数据结构
	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	//通知界面发生了事件
	public void GUIEvent(int eventType)
	{
		// The click sound plays even when the guide manager blocks the event.
		Control.audioManager.PlaySound("yx_ui_dianji",0,0);
		if(!Control.myGuideManager.CanTriggerUiEvent())
			return ;
		if(eventType==0)
		{
			Close();	
		}
		else if(eventType == 1)
		{
			// A nonzero iPram is used as the default selected skill before the module switch.
			if (curGuidSystem.func == BtnFunc.jineng && curGuidSystem.iPram != 0)
			{
				HeroSoulManager.iDefaultSelectSkillID = curGuidSystem.iPram;
			}
			// The func enum value is passed as the module number.
			Control.fightGUI.SwitchModule((int)curGuidSystem.func);
			Close();
		}
	}
	public void SetFoucs(bool ok)
	{
		gdata.isFocus=ok;
	}
}
