/*
 * Draws a small clickable box pinned to the bottom of the screen, but only while the game is
 * loading data or installing. Clicking the closed box plays a sound, marks it open and picks a
 * random money or face icon with a matching chat line. The icon is queued to fly through
 * Graphics.AddIconReadyToFly. Draw shows the chat text until the flight plus arrival wait has
 * passed, then closes the box again. Instance lazily creates one shared object, and Free releases
 * the resource and the flying icons.
 */
using UnityEngine;

public class ClickBoxGUI {
	private GUIResource guiRes;
	private GuiData gdata;

	private bool isBoxOpen = false;

	/// <summary>
	/// Time of the last click; with fFlyTime and fArriveWaitTime (0.2 + 0.3 = 0.5 s) it sets how
	/// long the box stays open.
	/// </summary>
	private float fStoreTime;
	private float fFlyTime = 0.2f;
	private float fArriveWaitTime = 0.3f;

	//聊天文字库
	private string[] aStrFaceChats;
	private string[] aStrMoneyChats;
	private string[] aStrMoneyNames;

	private string strChat = string.Empty;
	private string strTips = "呦~点我，点我!";

	//笑脸图标的编号上限
	private int iMaxFaceBianHao = 51;
	//出现钱钱的权重
	private int iMoneyQuanZhi = 10;

	public ClickBoxGUI()
	{
		// The constructor runs Init, so the object Instance returns is ready to draw.
		Init ();
	}

	private static ClickBoxGUI instance = null;
	public static ClickBoxGUI Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new ClickBoxGUI();
			}
			return instance;
		}
	}

	public void Init()
	{
		gdata = new GuiData ();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_MainMenuGUI;
		
		guiRes = new GUIResource ("ClickBoxGUI",true,0,0);
		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		
		fStoreTime = Time.time;

		//笑脸库
		aStrFaceChats = new string[]
		{
			"呦呦~",
			"来打我呀！",
			"来追我呀！",
			"嘿嘿嘿",
			"来呀~",
			"爱我~",
			"气死你~",
			"哈哈哈",
			"不错哦~",
			"破手机~",
			"好腻害~",
			"Hello World~",
			"你不懂~",
			"缺心眼儿~",
			"可爱的小尸兵~",
			"打倒土豪！",
			"五毛党",
			"策划是SB",
			"程序是SB",
			"美术是SB",
			"我是SB",
			"来打我呀！",
			"好牛B的样子",
			"放学别走~",
			"点你妹儿",
			"我在装逼",
			"斯...斯国一",
			"什么鬼！",
			"憋说话~吻我",
			"能骗到我？",
			"猴赛雷！",
			"炖母鸡~",
			"我要打八杆",
			"萌萌哒",
			"整个人都不好了",
			"画面太美不敢看",
			"现在问题来了",
			"只想安静地做个美男子",
			"你家里人知道吗?",
			"挖掘机技术哪家强",
			"蛮拼的",
			"一百块钱都不给我",
			"然并卵",
			"城会玩",
			"上交给国家",
			"小伙伴们都惊呆了~",
			"感觉不会再爱了",
			"不明觉厉",
			"火钳刘明",
			"人艰不拆",
			"喜大普奔",
			"累觉不爱",
			"我选择狗带~",
			"怪我咯",
			"吓死宝宝了！"
		};

		//钱币库
		aStrMoneyChats = new string[]{
			"发财了~",
			"我要当土豪~",
			"喔~斯国一",
			"求包养~",
			"拿去花~",
			"咱有钱",
			"今晚跟我睡",
			"游戏币也是钱",
			"有钱任性"
		};

		//钱币资源名称库
		aStrMoneyNames = new string[]{"ui_huobi_jinbi","ui_huobi_yinbi","ui_huobi_zuanshi"};
	}

	public void Free()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;

		Graphics.FreeFlyIconAndString ();
	}

	public void Update()
	{
	}

	public void Draw()
	{
		// Any status other than loading data or installing hides the box.
		if(Control.gameStatus != Control.STATUS_LOADING_DATA && Control.gameStatus != Control.STATUS_INSTALL){
			return;//不是(下载/游戏中)的其他任何状态该组件都可以消失
		}
		
		//停下时间过了则 清空聊天内容 打开框标识符
		if (Time.time - fStoreTime >= fFlyTime + fArriveWaitTime && isBoxOpen)
		{
			strChat = string.Empty;
			isBoxOpen = false;
		}

		// The group's top is Screen.height minus its height, keeping it at the bottom edge; its x
		// is fixed at 0 rather than gdata.x.
		GUI.BeginGroup(new Rect(0, Screen.height - gdata.height, gdata.width, gdata.height));

		if (isBoxOpen)
		{
			GUI.DrawTexture(guiRes.rects[32], guiRes.images[32]);
		}
		else
		{
			GUI.DrawTexture(guiRes.rects[70], guiRes.images[70]);
		}

		Graphics.DrawTextureWithPixBorder(guiRes.rects[6], guiRes.images[6], 14);
		MyGUI.Label(guiRes.rects[8], strTips, CommonText.str20middleStyles[0]);
		
		//按钮
		if (GUI.Button(guiRes.rects[70], string.Empty, GUIStyle.none))
		{
			GUIEvent(0);
		}

		MyGUI.Label(guiRes.rects[3], strChat, CommonText.str18middleStyles[0]);


		//绘制飞行物品图标
		Graphics.DrawFlyIcon();

		GUI.EndGroup();
	}

	/// <summary>
	/// Draws the HintBo.
	/// </summary>
	/// <param name="targetposition">Targetposition.</param>
	/// <param name="showme">If set to <c>true</c> showme.</param>
	/// <param name="type">Type.</param>
	public void DrawHintBox(Rect targetposition,bool showme,HintType type)
	{
	}
	
	public void GUIEvent(int eventType)
	{
		//界面的触发事件
		if (eventType == 0 && (!isBoxOpen))
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0.0f, 0.0f);

			isBoxOpen = true;
			fStoreTime = Time.time;
			
			//生成爆炸表情图标
			RandomIcon();
		}
		
	}

	/// <summary>
	/// Randoms the icon.
	/// </summary>
	private void RandomIcon()
	{
		//产生钱币比例
		int iValue = Random.Range(1, 101);
		Texture2D texture = null;
		if (iValue <= iMoneyQuanZhi)
		{
			//钱币随机图标
			int iTextureIndex = Random.Range(0, aStrMoneyNames.Length);
			texture = (Texture2D)Resources.Load("UI/" + aStrMoneyNames[iTextureIndex], typeof(Texture2D));

			//钱币飞行说话
			int iStr = Random.Range(0, aStrMoneyChats.Length);
			strChat = aStrMoneyChats[iStr];
		}
		else
		{
			//随机图标
			int iBianHao = Random.Range(1, iMaxFaceBianHao);
			// Single-digit numbers get a leading zero, so 7 loads "UI/Face/07" and 23 loads
			// "UI/Face/23".
			if (iBianHao < 10)
			{
				texture = (Texture2D)Resources.Load("UI/Face/0" + iBianHao, typeof(Texture2D));
			}
			else
			{
				texture = (Texture2D)Resources.Load("UI/Face/" + iBianHao, typeof(Texture2D));
			}
			
			//飞行说话
			int iStr = Random.Range(0, aStrFaceChats.Length);
			strChat = aStrFaceChats[iStr];
		}
		
		//产生飞行物品
		Graphics.AddIconReadyToFly(guiRes.rects[1], guiRes.rects[2], null, texture, 0.1f, fFlyTime, fArriveWaitTime, 1.3f);		
	}

	/// <summary>
	/// Sets the foucs.
	/// </summary>
	/// <param name="ok">If set to <c>true</c> ok.</param>
	public void SetFoucs(bool ok)
	{
	}
	
	public int CurrentClickButton()
	{
		return 0;
	}
	
}
