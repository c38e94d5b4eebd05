/*
 * Plays a scripted story in one of three styles chosen by StoryInfo.storyType: narration lines
 * typed out one by one, a slideshow of captioned pictures that cross-fade, or a dialogue with
 * rendered models of the player and the current NPC beside a text box. The constructors build or
 * take the StoryInfo and, for dialogue, load face textures and swap the "Player"/"Target"
 * placeholders for real names. Init loads the layout and per-style state, Action advances the
 * timers each frame, and Draw renders through ShowMainWindow. Clicks and timers go through
 * GUIEvent, which steps the dialogue or closes the window; Close calls Free, which puts the
 * placeholders back so the same StoryInfo can be shown again.
 */
using UnityEngine;

public class GameStoryGUI:IGUI
{
	private GUIResource			guiRes;
	private GuiData				gdata;
	private int					initType;			//初始化类型 0：从剧情播放进入，1：从对话进入,2:剧情加对话的方式,3:切磋对话进入
	private int					iCurRow = 0;
	private Rect[]				rectWords;			//剧情文字显示的大小范围
	private GUIStyle			str22leftStyles;	
	private string				strBtnName = "跳过";		//下方button的名称
	//Dialog
	private float 	fPerDialogTime = 6;
	private int		iDialogIndex = 0;				//当前的对白
	private float	fDialogStartTime;				//每一句对白显示的开始时间
	
	private float facePicMoveTime = 3;				//表情图片的移动时间
	/// <summary>
	/// Set in Init to the height of layout rect 10; the face picture slides down by this distance
	/// over facePicMoveTime.
	/// </summary>
	private float facePicMoveLength;				//表情图片的移动长度
	private Color restoreColor;						//原始的颜色
	private Color currentColor;						//当前的颜色
	private bool  showFace = true;
    private float facePicMoveCurrentLength;
    private GameObject obj1;
    private GameObject obj2;
	
    private ModelView modelView_1;
    private ModelView modelView_2;
	
	private int	iCurPicIndex = 0;					//剧情播放中当前播放到了第几张图片
	private float fStorePicAppearTime;				//记录存储的时间
	private Color cStoreColor;						//进来后存储的颜色，用于还原
	private float fModifyAlphaTime = 1;				//渐隐的时间
	private float fTwoPicOverlappingTime = 1.5f;	//两张图片重叠的时间
	private float fPicAlphaRevertTime = 2;			//图片透明度还原时间
	/// <summary>
	/// Not assigned anywhere in this class, so it keeps the float default 0 and pictures start
	/// fully transparent before fading in.
	/// </summary>
	private float fPicInitialAlpha;					//图片初始的透明度（start值）
	
	private StoryInfo	storyInfo;
	
	/// <summary>
	/// A null story becomes an empty StoryInfo. Only dialogue stories are prepared here, with every
	/// entry passed through CheckContent.
	/// </summary>
	public GameStoryGUI(StoryInfo info,int type)
	{
		//初始化类型,判断剧情播放还是对话进来
		this.initType = type;
		if(info == null)
		{
			storyInfo = new StoryInfo();
		}
		else
		{
			storyInfo = info;
			if(storyInfo.storyType == EnumStoryType.Dialog)
			{
				if(storyInfo.dialogInfos != null)
				{
					for(int i = 0;i < storyInfo.dialogInfos.Length;i++)
					{
						CheckContent(storyInfo.dialogInfos[i]);
					}
				}
			}
		}
	}
	//对话直接进入的初始化方式
	public GameStoryGUI (int pos,string strFace,string strName,string strWords)
	{
		// Wraps one line as a one-entry dialogue story; initType 1 makes the continue click open
		// the NPC's function UI afterwards.
		this.initType = 1;
		storyInfo = new StoryInfo();
		storyInfo.storyType = EnumStoryType.Dialog;
		storyInfo.dialogInfos = new DialogInfo[1];
		storyInfo.dialogInfos[0] = new DialogInfo();
		storyInfo.dialogInfos[0].iPosition = pos;
		storyInfo.dialogInfos[0].strFace = strFace;
		storyInfo.dialogInfos[0].strName = strName;
		storyInfo.dialogInfos[0].strWords = strWords;
		
		CheckContent(storyInfo.dialogInfos[0]);
	}
	//切磋对话进入的初始化方式
	public GameStoryGUI(string  strWords)
	{
		// A face of "-1" makes CheckContent skip the texture load, position 1 puts the line on the
		// right beside the NPC model, and "Target" becomes the current NPC's name when one is set.
		this.initType = 3;
		storyInfo = new StoryInfo();
		storyInfo.storyType = EnumStoryType.Dialog;
		storyInfo.dialogInfos = new DialogInfo[1];
		storyInfo.dialogInfos[0] = new DialogInfo();
		storyInfo.dialogInfos[0].iPosition = 1;
		storyInfo.dialogInfos[0].strFace = "-1";
		storyInfo.dialogInfos[0].strName = "Target";
		storyInfo.dialogInfos[0].strWords = strWords;
		CheckContent(storyInfo.dialogInfos[0]);
	}
	
	public void SetGUIResourceList()
	{
		// guiRes is only created in Init, so this registration needs Init to have run first.
		Control.guiManager.guiResources.Add(guiRes);
	}
	/// <summary>
	/// Changes the DialogInfo in place, and ResetDialogInfo reverses it in Free. The name must
	/// equal "Player" or "Target" exactly after trimming, while in the words every occurrence of
	/// either substring is replaced.
	/// </summary>
	private void CheckContent(DialogInfo di)
	{
		if(di.strFace != "-1")
		{
			di.texFace = Resources.Load("UI/Face/"+di.strFace,typeof(Texture2D)) as Texture2D;
		}
		//设置名称和对白中的角色名称
		if(di.strName.Trim().Equals("Player"))
		{
			di.strName = PlayerManager.player.strName;
		}
		else if(di.strName.Trim().Equals("Target") && Control.npcManager.currentNPC!=null)
		{
			di.strName = Control.npcManager.currentNPC.name;
		}
		
		if(di.strWords.Contains("Player"))
		{
			di.strWords = di.strWords.Replace("Player",PlayerManager.player.strName);
		}
		if(di.strWords.Contains("Target"))
		{
			di.strWords = di.strWords.Replace ("Target",Control.npcManager.currentNPC.name);
		}
		
	}
	public void Open()
	{
		// Shows the window and hides the joystick and fight HUD; Close restores both.
		gdata.isShow = true;
		Control.inputManager.HideJoystickTex(true);
		Control.fightGUI.HideAllUI = true;
	}
	
	public void Close()
	{
		Control.inputManager.HideJoystickTex(false);
		Control.fightGUI.HideAllUI = false;
		Free();
		//在切磋的时候不显示聊天框
		ChatMiniGUI.isJustCloseNPCTalkGUI = true;	
	}
	
	public void Init()
	{
		
		// Starts hidden; Open sets isShow. Any story type other than the three handled here leaves
		// guiRes null.
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_GameStoryGUI;
		gdata.ForceShowScene = true;
		string strGUIName = string.Empty;
		if(storyInfo != null)
		{
			if(storyInfo.storyType == EnumStoryType.Words)			//如果播放剧情走这里
			{
				strGUIName = "GameStoryGUI_Words";
				guiRes = new GUIResource(strGUIName,true,-1,-1);
				gdata.x = (int)guiRes.ox;
				gdata.y = (int)guiRes.oy;
				gdata.width = guiRes.width;
				gdata.height = guiRes.height;
				
				// The seven narration rows take their positions from layout rects 1 to 7 but start
				// at zero width; Action widens them to reveal the text, so at most seven lines can
				// be shown.
				rectWords = new Rect[7];
				rectWords[0] = new Rect(guiRes.rects[1].x,guiRes.rects[1].y,0,guiRes.rects[1].height);
				rectWords[1] = new Rect(guiRes.rects[2].x,guiRes.rects[2].y,0,guiRes.rects[2].height);
				rectWords[2] = new Rect(guiRes.rects[3].x,guiRes.rects[3].y,0,guiRes.rects[3].height);
				rectWords[3] = new Rect(guiRes.rects[4].x,guiRes.rects[4].y,0,guiRes.rects[4].height);
				rectWords[4] = new Rect(guiRes.rects[5].x,guiRes.rects[5].y,0,guiRes.rects[5].height);
				rectWords[5] = new Rect(guiRes.rects[6].x,guiRes.rects[6].y,0,guiRes.rects[6].height);
				rectWords[6] = new Rect(guiRes.rects[7].x,guiRes.rects[7].y,0,guiRes.rects[7].height);
			}
			else if(storyInfo.storyType == EnumStoryType.Picture)	//如果播放图片和文字就走这里
			{
				strGUIName = "GameStoryGUI_Picture";
				guiRes = new GUIResource(strGUIName,true,-1,-1);
				gdata.x = (int)guiRes.ox;
				gdata.y = (int)guiRes.oy;
				gdata.width = guiRes.width;
				gdata.height = guiRes.height;
				if(storyInfo != null && storyInfo.picAndWordsInfos != null && storyInfo.picAndWordsInfos.Length > 0)
				{
					for(int i = 0;i < storyInfo.picAndWordsInfos.Length;i++)
					{
						if(storyInfo.picAndWordsInfos[i] == null) continue;
						// Each picture starts at the current GUI color with its alpha scaled by
						// fPicInitialAlpha, which Action then raises.
						storyInfo.picAndWordsInfos[i].cPicColor = new Color(GUI.color.r,GUI.color.g,GUI.color.b,GUI.color.a*fPicInitialAlpha);
						storyInfo.picAndWordsInfos[i].texPic = Resource.GetIcon(storyInfo.picAndWordsInfos[i].strPic,1,1,false,false);
					}
					iCurPicIndex = 0;
					// The display timer starts here, so the first picture's iTime counts from
					// Init.
					fStorePicAppearTime = Time.time;			//记录每一副图片显示的时间
					cStoreColor = GUI.color;					
					// Only the first picture is visible at the start; Action switches on each
					// later one when its turn comes.
					storyInfo.picAndWordsInfos[iCurPicIndex].isPicShow = true;
				}
			}
			else if(storyInfo.storyType == EnumStoryType.Dialog)		//如果播放对白的话走这里
			{
				strGUIName = "GameStoryGUI_Dialog";
				guiRes = new GUIResource(strGUIName,true,-1,-1);
				gdata.x = (int)guiRes.ox;
				gdata.y = (int)guiRes.oy;
				gdata.width = guiRes.width;
				gdata.height = guiRes.height;
				// Starting the line timer here drives both the auto-advance and the face slide for
				// the first line.
				fDialogStartTime = Time.time;
				facePicMoveLength = guiRes.rects[10].height;
				restoreColor = GUI.color;
				
				// The left view renders the player and the right view the NPC; DrawDialogs picks
				// one from the line's iPosition.
				modelView_1=new ModelView(guiRes.rects[1],null,0.5f,ViewMode.RenderBufferMode,0.7f,512,512);
				modelView_2=new ModelView(guiRes.rects[2],null,0.5f,ViewMode.RenderBufferMode,0.7f,512,512);
				
				// Clones of the player and the current NPC are posed in looping animations for the
				// model views; Free destroys both clones.
				obj1 = GameObject.Instantiate(PlayerManager.playerGameObject) as GameObject;
				Utils.PlayAniamtion( obj1, "daiji1", WrapMode.Loop);
				obj2 = GameObject.Instantiate(Control.npcManager.currentNPC.npcState.gameObject) as GameObject;
				Utils.PlayAniamtion(obj2,"jiaotan",WrapMode.Loop);
	            // Removing NPCState from the NPC clone leaves only its model and animation.
	            GameObject.Destroy(obj2.GetComponent<NPCState>());

	            Utils.ChangeCharacterSkinShader(obj2);
				modelView_1.SetModel(obj1);
				modelView_2.SetModel(obj2);
			}
		}
		
		// Left-aligned and not wrapping, so when DrawWords clips a label to its growing group rect
		// the text shows from left to right.
		str22leftStyles = new GUIStyle();
        str22leftStyles.font = CommonFont.commonFont;
		str22leftStyles.fontSize = CommonFont.Size24;
		str22leftStyles.alignment = TextAnchor.MiddleLeft;
		str22leftStyles.wordWrap = false;
		str22leftStyles.normal.textColor = Color.white;
		
		//如果在打开GameStoryGUI之前，正在移动的时候，突然选择了剧情播放，让遥感立刻复位
		if (InputManager.moveJoystick != null)
		{
			InputManager.moveJoystick.ResetJoystick();
		}
		if (InputManager.joySticks != null)
		{
			// The joysticks stay hidden while the story plays; Free turns them back on.
			InputManager.joySticks.SetActive(false);
		}
	}
	
	/// <summary>
	/// Releases the layout, then story-specific data: dialogue entries get their placeholders back
	/// and the model clones are destroyed, pictures have their icons freed by name. storyInfo is
	/// read without a null check, which holds because every constructor sets it.
	/// </summary>
	private void Free()
	{
		gdata = null;
		if(guiRes != null)
		{
			guiRes.Free ();
			guiRes = null;
		}
		str22leftStyles = null;
		
		//退出的时候一次性释放该剧情的所有图片
		if(storyInfo.storyType == EnumStoryType.Dialog)
		{
			if(storyInfo.dialogInfos != null){
			
				for(int i = 0;i < storyInfo.dialogInfos.Length;i++)
				{
					ResetDialogInfo(storyInfo.dialogInfos[i]);
				}
				
				if(obj1!=null){
					GameObject.DestroyImmediate(obj1);
				}
					
				if(obj2!=null){
					GameObject.DestroyImmediate(obj2);
				}
			}
		}
		else if(storyInfo.storyType == EnumStoryType.Picture)
		{
			if(storyInfo != null && storyInfo.picAndWordsInfos != null)
			{
				for(int i = 0;i < storyInfo.picAndWordsInfos.Length;i++)
				{
					if(storyInfo.picAndWordsInfos[i] == null) continue;
					Resource.FreeIcon(storyInfo.picAndWordsInfos[i].strPic);
				}
			}
		}
		if(modelView_1 != null)
		{
			modelView_1.Free();
		}
		if(modelView_2 != null)
		{
			modelView_2.Free();
		}
		if(InputManager.joySticks!=null)
		{
			InputManager.joySticks.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// Reverses CheckContent by turning real names back into "Player" and "Target". For example,
	/// with the player named "Hero", "Player, wait" became "Hero, wait" and returns to "Player,
	/// wait".
	/// </summary>
	private void ResetDialogInfo(DialogInfo di)
	{
		if(di.strFace != null)
		{
			Resources.UnloadAsset(di.texFace);
			di.texFace = null;
		}
		//把主角的名字还原
		if(di.strName.Equals(PlayerManager.player.strName))
		{
			di.strName = "Player";
		}
		else if(Control.npcManager.currentNPC != null && di.strName.Equals(Control.npcManager.currentNPC.name))
		{
			di.strName = "Target";
		}
		//把主角以及NPC的名字还原成占位符
		if(di.strWords.Contains(PlayerManager.player.strName))
		{
			di.strWords = di.strWords.Replace(PlayerManager.player.strName,"Player");
		}
		if(Control.npcManager.currentNPC != null && di.strWords.Contains(Control.npcManager.currentNPC.name))
		{
			di.strWords = di.strWords.Replace(Control.npcManager.currentNPC.name,"Target");
		}
	}
	
	public void Action()
	{
		// Called every frame; handles auto-advance first, then the animation for the current story
		// type.
		if(storyInfo == null) return;
		
		if(storyInfo.storyType == EnumStoryType.Dialog)
		{
			//每6秒会自动切换一次，如果是从对话进入的，不自动切换
			if(Time.time - fDialogStartTime > fPerDialogTime && iDialogIndex < storyInfo.dialogInfos.Length && initType == 0)
			{
				fDialogStartTime = Time.time;
				GUIEvent(1);
			}
		}
		
		// 剧情处理
		if(storyInfo.storyType == EnumStoryType.Words)
		{
			if(storyInfo.wordsInfos != null && iCurRow < storyInfo.wordsInfos.Length && iCurRow < rectWords.Length)
			{
				// Typing effect: the row widens by ten character widths per second until it
				// reaches Length × Size24, so a 20-character line is fully shown after about 2
				// seconds and the next row starts.
				if(rectWords[iCurRow].width < (storyInfo.wordsInfos[iCurRow].Length)*CommonFont.Size24)
				{
					rectWords[iCurRow].width += Time.deltaTime *CommonFont.Size24*10;
				}//一行剧情播放完毕
				else
				{
					rectWords[iCurRow].width = (storyInfo.wordsInfos[iCurRow].Length)*CommonFont.Size24;
					iCurRow++;
					// After the seventh row the button text changes from skip to start.
					if(iCurRow == rectWords.Length)			//剧情播放完毕后，下边变成开始按钮
					{
						strBtnName = "开始";
					}
				}
			}
		}
		else if(storyInfo.storyType == EnumStoryType.Picture)
		{
			// Stops once the index has passed the last picture.
			if(storyInfo.picAndWordsInfos == null || iCurPicIndex+1 > storyInfo.picAndWordsInfos.Length
				|| storyInfo.picAndWordsInfos[iCurPicIndex] == null) return;
			
			//这张图片是否显示完了
			if(Time.time - fStorePicAppearTime >= storyInfo.picAndWordsInfos[iCurPicIndex].iTime)
			{
				// The timer restarts every time iTime is reached; with iTime -1 this is every
				// frame, but the index does not move, so that picture stays.
				fStorePicAppearTime = Time.time;		//每图片播放结束时把播放的时间重置
				
				//如果时间是-1的话那么这张图片就不隐藏
				if(storyInfo.picAndWordsInfos[iCurPicIndex].iTime != -1)
				{
					iCurPicIndex++;		//切换到下一张图片
					
					if(iCurPicIndex < storyInfo.picAndWordsInfos.Length)
					{
						storyInfo.picAndWordsInfos[iCurPicIndex].isPicShow = true;		//将下一张图片的是否显示置为true
					}
					if(iCurPicIndex >= storyInfo.picAndWordsInfos.Length) return;
				}
			}
			
			//将要切换当前图片前判断是否需要渐隐图片
			if(storyInfo.picAndWordsInfos[iCurPicIndex].iTime -(Time.time-fStorePicAppearTime)<= fModifyAlphaTime
				&& storyInfo.picAndWordsInfos[iCurPicIndex].iTime != -1
				&& !storyInfo.picAndWordsInfos[iCurPicIndex].isModifyAlpha)
			{
				storyInfo.picAndWordsInfos[iCurPicIndex].isModifyAlpha = true;
			}
			
			//正常显示下一张图片
			if(storyInfo.picAndWordsInfos[iCurPicIndex].isPicShow && !storyInfo.picAndWordsInfos[iCurPicIndex].isModifyAlpha
				&& storyInfo.picAndWordsInfos[iCurPicIndex].cPicColor.a < 1)
			{
				// Alpha rises by (1 − fPicInitialAlpha) / fPicAlphaRevertTime per second; with 0
				// and 2 that is 0.5 per second, so the picture is opaque after 2 s.
				storyInfo.picAndWordsInfos[iCurPicIndex].cPicColor.a += Time.deltaTime*((1-fPicInitialAlpha)/fPicAlphaRevertTime);
			}
			
			//修改渐隐和制渐显的图片
			for(int i = 0;i < storyInfo.picAndWordsInfos.Length;i++)
			{
				if(storyInfo.picAndWordsInfos[i] == null || !storyInfo.picAndWordsInfos[i].isModifyAlpha) continue;
				
				if(storyInfo.picAndWordsInfos[i].cPicColor.a > 0)
				{
					storyInfo.picAndWordsInfos[i].cPicColor.a -= Time.deltaTime *(1/(fModifyAlphaTime+fTwoPicOverlappingTime));
				}
				else
				{
					storyInfo.picAndWordsInfos[i].cPicColor.a = 0;
					storyInfo.picAndWordsInfos[i].isModifyAlpha = false;
					storyInfo.picAndWordsInfos[i].isPicShow = false;
				}
			}
		}
		else if(storyInfo.storyType == EnumStoryType.Dialog)
		{
			// Seconds left of facePicMoveTime since the line started. At 1.5 s in, distance is
			// 1.5, so the face is at half alpha and has moved down half of facePicMoveLength;
			// after 3 s it is hidden until the next line sets showFace again.
			float distance = facePicMoveTime - Time.time + fDialogStartTime;
			if(distance > 0)
			{
				currentColor = new Color(restoreColor.r,restoreColor.g,restoreColor.b,restoreColor.a*(distance/(facePicMoveTime)));
				facePicMoveCurrentLength = facePicMoveLength *(1-(distance/facePicMoveTime));
			}
			else
			{
				if(showFace)
				{
					showFace = false;
					facePicMoveCurrentLength = 0;
				}
			}
			
			// The model views refresh every frame so the looping animations keep playing.
			if (modelView_1!=null){
				modelView_1.Update();
			}
			
			if (modelView_2!=null){
				modelView_2.Update();
			}
		}
	}
	
	public void Draw()
	{
		// Draws nothing before Open or after Close, since Free sets gdata to null.
		if(gdata != null && gdata.isShow)
		{
			ShowMainWindow(gdata.id);
		}
	}
	
	private void ShowMainWindow (int windowID) 
	{
		if(storyInfo == null) return;
		
		if(storyInfo.storyType == EnumStoryType.Words)
		{
			//背景
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),CommonTexture2.RGBTex[3]);
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			DrawWords();
			GUI.EndGroup();
		}
		else if(storyInfo.storyType == EnumStoryType.Picture)
		{
			//背景
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),CommonTexture2.RGBTex[3]);
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			DrawPictures();
			GUI.EndGroup();
		}
		else if(storyInfo.storyType == EnumStoryType.Dialog)
		{
			// The bottom-band image from layout rect 12 is stretched to screen width, and the
			// group is anchored to the bottom edge so the dialogue box sits at the bottom whatever
			// the layout y.
			GUI.DrawTexture(new Rect(0,Screen.height-guiRes.rects[12].height,Screen.width,guiRes.rects[12].height),guiRes.images[12]);
			GUI.BeginGroup(new Rect(gdata.x,Screen.height-gdata.height,gdata.width,gdata.height));
			DrawDialogs();
			GUI.EndGroup();
		}
	}
	
	//话外音剧情
	private void DrawWords()
	{
		//根据当前所播放到的行数，判断显示剧情文字是哪一行,如果不为空的话显示的文字为数据
		if(storyInfo.wordsInfos != null)
		{
			for(int i = 0;i < storyInfo.wordsInfos.Length;i++)
			{
				// Rows past the seventh are skipped.
				if(i >= rectWords.Length) continue;
				GUI.BeginGroup(rectWords[i]);
				GUI.Label(new Rect(0,0,rectWords[i].width,rectWords[i].height),storyInfo.wordsInfos[i],str22leftStyles);
				GUI.EndGroup();
			}
		}
		//右下角的跳过/开始按钮
		Graphics.DrawFlashTexture(guiRes.rects[9],guiRes.images[9]);
		GUI.Label(new Rect(guiRes.rects[9].x+1,guiRes.rects[9].y+1,guiRes.rects[9].width,guiRes.rects[9].height),strBtnName,CommonText.str22middleStyles[10]);
		GUI.Label(guiRes.rects[9],strBtnName,CommonText.str22middleStyles[2]);
		//剧情可点击跳过，对白中点击跳过是没有意义的
		if(GUI.Button(guiRes.rects[9],string.Empty,GUIStyle.none))
		{
			//点击右下角的跳过按钮
			GUIEvent(0);
			return;
		}
	}
	
	//带旁白和带按钮的剧情
	private void DrawPictures()
	{
		if(storyInfo.picAndWordsInfos == null) return;
		// Drawn from last to first, so lower indices are drawn later and on top; a picture fading
		// out therefore covers the next one fading in.
		for(int i = storyInfo.picAndWordsInfos.Length-1;i >= 0;i--)
		{
			if(storyInfo.picAndWordsInfos[i] == null || storyInfo.picAndWordsInfos[i].texPic == null
				|| !storyInfo.picAndWordsInfos[i].isPicShow) continue;
			
			//该段是游戏剧情显示的图片，说明字体在图片的上端
			if(i < storyInfo.picAndWordsInfos.Length-1)
			{
				// Every picture except the last draws its caption twice, a one-pixel-offset copy
				// in style 11 under the style 2 text, and offers a skip button at rect 50.
				GUI.color = storyInfo.picAndWordsInfos[i].cPicColor;
				if(storyInfo.picAndWordsInfos[i].texPic != null)
				{
					GUI.DrawTexture(guiRes.rects[3],storyInfo.picAndWordsInfos[i].texPic);
				}
				GUI.Label(new Rect(guiRes.rects[2].x+1,guiRes.rects[2].y+1,guiRes.rects[2].width,guiRes.rects[2].height),storyInfo.picAndWordsInfos[i].strWords,CommonText.str22middleStyles[11]);
				GUI.Label(guiRes.rects[2],storyInfo.picAndWordsInfos[i].strWords,CommonText.str22middleStyles[2]);
				GUI.color = cStoreColor;
				
				
				if(GUI.Button(guiRes.rects[50],"跳过",CommonStyle.buttonStyle))
				{
					GUIEvent(0);
					return;
				}
			}
			// The last picture shows a "征战" button over rect 9 in place of the skip button; both
			// send GUIEvent(0).
			if(i == storyInfo.picAndWordsInfos.Length-1)
			{
				GUI.color = storyInfo.picAndWordsInfos[i].cPicColor;
				if(storyInfo.picAndWordsInfos[i].texPic != null)
				{
					GUI.DrawTexture(guiRes.rects[3],storyInfo.picAndWordsInfos[i].texPic);
				}
				GUI.Label(new Rect(guiRes.rects[2].x+1,guiRes.rects[2].y+1,guiRes.rects[2].width,guiRes.rects[2].height),storyInfo.picAndWordsInfos[i].strWords,CommonText.str22middleStyles[11]);
				GUI.Label(guiRes.rects[2],storyInfo.picAndWordsInfos[i].strWords,CommonText.str22middleStyles[2]);
				Graphics.DrawFlashTexture(guiRes.rects[9],guiRes.images[9]);
				GUI.Label(new Rect(guiRes.rects[9].x+1,guiRes.rects[9].y+1,guiRes.rects[9].width,guiRes.rects[9].height),"征战",CommonText.str22middleStyles[11]);
				GUI.Label(guiRes.rects[9],"征战",CommonText.str22middleStyles[2]);
				if(GUI.Button(guiRes.rects[9],string.Empty,GUIStyle.none))
				{
					GUIEvent(0);
					return;
				}
				
				GUI.color = cStoreColor;

				
			}
		}
	}
	
	//对白
	private void DrawDialogs()
	{

		//人物名字和对白都放在图片上方
		if(storyInfo.dialogInfos != null && iDialogIndex < storyInfo.dialogInfos.Length && storyInfo.dialogInfos[iDialogIndex] != null)
		{
			//说话的目标角色显示在左边
			if(storyInfo.dialogInfos[iDialogIndex].iPosition == 0)
			{
				// Position 0 puts the player model on the left; only this branch draws the sliding
				// face.
				modelView_1.Show();
				if(modelView_1.RenderTarget)
				{
					GUI.DrawTexture(guiRes.rects[1],modelView_1.RenderTarget);
				}
				
				//如果说话的人是NPC的话显示NPC的表情,如果说话的是主角,需要显示表情动画
				if(storyInfo.dialogInfos[iDialogIndex].texFace != null && showFace)
				{
					// Tints the face with the fading color worked out in Action, then restores the
					// saved color for later drawing.
					GUI.color = currentColor;
					GUI.DrawTexture(new Rect(guiRes.rects[11].x,guiRes.rects[11].y+facePicMoveCurrentLength,
					                         guiRes.rects[11].width,guiRes.rects[11].height),storyInfo.dialogInfos[iDialogIndex].texFace);
					GUI.color = restoreColor;
				}
				//对话框的名字和文字
				MyGUI.Label(guiRes.rects[5],storyInfo.dialogInfos[iDialogIndex].strName,CommonText.str24leftStyles[0]);
				GUI.Label(guiRes.rects[3],storyInfo.dialogInfos[iDialogIndex].strWords,CommonText.str22leftStyles[0]);
			} 
			//对白对象显示在右边
			else
			{
				// Any other position shows the NPC model on the right, with no face picture.
				modelView_2.Show();
				if(modelView_2.RenderTarget)
				{
					GUI.DrawTexture(guiRes.rects[2],modelView_2.RenderTarget);
				}
				MyGUI.Label(guiRes.rects[5],storyInfo.dialogInfos[iDialogIndex].strName,CommonText.str24leftStyles[0]);
				GUI.Label(guiRes.rects[3],storyInfo.dialogInfos[iDialogIndex].strWords,CommonText.str22leftStyles[0]);
			}
		}
		//右下角的按钮
		Graphics.DrawFlashTexture(guiRes.rects[4],guiRes.images[4]);
		if(initType == 0)
		{
			// Countdown until auto-advance: 2.4 s after the line starts, (int)(6 + start − now)
			// shows 3.
			GUI.Label(guiRes.rects[9],string.Format("点击继续({0}s)",(int)(fPerDialogTime+fDialogStartTime-Time.time)),CommonText.str18leftStyles[10]);
		}
		else
		{
			GUI.Label(guiRes.rects[9],"点击继续",CommonText.str18leftStyles[10]);
		}
		// The whole bottom band (rect 12) is the click target for continue.
		if(GUI.Button(guiRes.rects[12],string.Empty,GUIStyle.none))
		{
			//点击继续
			GUIEvent(1);
			return;
		}
	}
	
	public void DrawHintBox(Rect targetposition, bool showme, HintType type) {}
	
	public GuiData GetGUIData()
	{
		return gdata;
	}

	public int CurrentClickButton()
	{
		return EnumEventType.NONE;
	}

	public void GUIEvent(int eventType)
	{
		// Records the event type, then acts only when the window has focus and the input manager's
		// state allows it; otherwise clicks and auto-advance have no effect.
		Control.guiManager.currentGUIEventType = eventType;
		if(gdata.isFocus && Control.inputManager.GetState ())
		{
			if(eventType == EnumEventType.CLOSE_WINDOW)
			{
				
			}
			else if(eventType == 1)			//右下角的继续/开始按钮
			{
				Control.audioManager.PlaySound("yx_ui_dianji",0,0);
				//对白
				if(initType == 0 || initType == 2)
				{
					// Steps to the next line; after the last one the window closes, and if a task
					// is active its talk requirement is reported and NPC tracking is reset.
					iDialogIndex++;
					fDialogStartTime = Time.time;
					if(iDialogIndex >= storyInfo.dialogInfos.Length)
					{
						Control.guiManager.CloseGUI(GUIDef.GUI_GameStoryGUI);
						//如果是从任务进来的对话的话，播放完成后完成任务
						if(Control.npcManager.taskid != -1)
						{
							Control.taskManager.TaskEventState(true,Control.npcManager.taskid,(byte)Control.npcManager.taskEventIndex,
								EnumTaskEventRequire.ETR_TALK,null);
							Control.npcManager.ResetTrackNPCFromTask();
						}
					}
					else
					{
						// For the next line the face is shown again and its slide starts over.
						showFace = true;
						facePicMoveCurrentLength = 0;
					}
				}
				//剧情直接进入NPCgui对话的话,进入NPC对话界面
				else if(initType == 1)
				{
					// Opens the current NPC's function UI, if one is set, before closing.
					if(Control.npcManager.currentNPC != null)
					{
						Control.npcManager.currentNPC.HandleFuncUI();
					}
					Control.guiManager.CloseGUI(GUIDef.GUI_GameStoryGUI);
				}
				//切磋直接进入战斗，不显示
				else if(initType == 3)
				{
					Control.guiManager.CloseGUI(GUIDef.GUI_GameStoryGUI);
				}
			}
		}
	}

	public void SetFoucs(bool ok)
	{
		// GUIEvent reads this flag, so it gates every event.
		gdata.isFocus = ok;
	}
}
