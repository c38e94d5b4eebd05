/*
 * Provides a single, draggable screenshot panel with a hide-UI checkbox and a capture button.
 * Instance creates the object lazily, and Close drops the static reference so the next Instance
 * call builds a fresh one. Open makes sure the screenshot folder exists; if the folder cannot be
 * created, it shows a message and closes the panel. Action moves the panel when its title is
 * dragged, closes it on a focused click outside, and updates the rectangles that Draw and the hit
 * tests use. Capture hands the screen size and the hide-UI state to the input manager.
 */
using UnityEngine;
using ComponentEngine;
using System.IO;

public class PrintScreenGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	//提示文字一定要放在这里,因为要用到多语言的问题
	string strPath;
	//是否隐藏整个UI
	bool isHideUI;
	private Vector2 lastTouchPos;
	private bool isTouchRightRect;
	private bool isTouchMove;
	private Rect rightRect;
	private string strSavePath;

	private static PrintScreenGUI printScreenGUI;
	
	/// <summary>
	/// The constructor is private, so instances come only from Instance.
	/// </summary>
	private PrintScreenGUI()
	{
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public static PrintScreenGUI Instance()
	{
		if( null == printScreenGUI )
			printScreenGUI = new PrintScreenGUI();
		return printScreenGUI;
	}
	
	public void Open()
	{
		gdata.isShow = true;
		//如果文件夹不存在，则创建一个文件夹
		if(!Directory.Exists(Resource.I_DIR))
		{
			//用try是防止程序创建失败
			try
			{
				Directory.CreateDirectory(Resource.I_DIR);
			}
			catch
			{
				string strPName = Resource.I_DIR;
				// The message names the parent folder by removing the "/PrintScreen/" segment from
				// the path.
				strPName = strPName.Replace("/PrintScreen/",string.Empty);

				Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format("保存截图文件夹不存在且创建失败,请在{0}文件夹下手动创建PrintScreen文件夹",strPName), null));
				Control.guiManager.CloseGUI(GUIDef.GUI_PrintScreenGUI);
				
			}
		}
	}
	
	public void Close()
	{
		//防止点击X按钮关闭后UI状态不正常
		HideAllUI(false);
		Free();
		// Free has already nulled gdata and guiRes, so the singleton is dropped and the next
		// Instance call starts again from Init.
		printScreenGUI = null;
	}

	bool showFps;
	public void Init()
	{

		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_PrintScreenGUI;

		guiRes = new GUIResource("PrintScreenGUI", true, 0,0);

		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		//窗口内不允许重复打开
		gdata.isSingleUI = true;

		strPath = "拍照时此窗口自动隐藏！\n隐藏UI模式下摇杆将在拍照时自动隐藏！\n图片保存于";
		strPath += Resource.I_DIR;

		isHideUI = false;

		// This is the title rect in screen coordinates, used to start a drag; Action recomputes it
		// whenever the window moves.
		rightRect = guiRes.rects[156];
		rightRect.x = gdata.x + guiRes.rects[156].x;
		rightRect.y = gdata.y + guiRes.rects[156].y;

		rectClose = new Rect(gdata.x,gdata.y,gdata.width,gdata.height);

		// The FPS state is captured once, so HideAllUI only toggles FPS when it was shown at Init
		// and never turns it on if it was off.
		showFps = Control.fps.IsShowFPS;
	}
	
	private void Free()
	{
		if( null != guiRes )
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
	}
	
	public void Action()
	{
		if(gdata == null || gdata.isShow == false)
		{
			return;
		}
	
		//不用判断isFocus，因为此窗口左下部分可能被遮挡到
		Vector2 touchPos = Control.inputManager.ScaledScreenMousePosition;
		if ( Control.inputManager.GetMouseButtonDown(0))
		{
			// A press on the title starts a possible drag; a press elsewhere, while focused and
			// outside the window, closes the panel.
			if(rightRect.Contains(touchPos))
			{
				isTouchRightRect = true;
				lastTouchPos = touchPos;
			}
			else
			{
				isTouchRightRect = false;
				if(gdata.isFocus && !rectClose.Contains(touchPos))
				{
					GUIEvent(1);
					return;
				}
			}
			
		}
		else if(Control.inputManager.GetMouseButton(0))
		{
			//如果按在按钮上
			if(isTouchRightRect)
			{
				//如果有向左移动，则按在页卡上则认为是移动页卡
				if(Vector2.Distance(lastTouchPos,touchPos) > 20)
				{
					isTouchMove = true;

					gdata.x += (int)(touchPos.x - lastTouchPos.x);
					gdata.y += (int)(touchPos.y - lastTouchPos.y);
					
					// The clamp keeps the whole window on screen, with x between 0 and
					// Screen.width minus the window width.
					gdata.x = Mathf.Clamp(gdata.x,0,Screen.width - gdata.width);
					gdata.y = Mathf.Clamp(gdata.y,0,Screen.height - gdata.height);
					lastTouchPos = touchPos;

				}
			}
		}
		else if(Control.inputManager.GetMouseButtonUp(0) && isTouchMove)
		{
			isTouchRightRect = false;
			isTouchMove = false;
		}

		// This runs every frame, so Draw and the next hit test use the moved position.
		rightRect.x = gdata.x + guiRes.rects[156].x;
		rightRect.y = gdata.y + guiRes.rects[156].y;

		rectClose = new Rect(gdata.x,gdata.y,gdata.width,gdata.height);

	}

	Rect rectClose;
	public void Draw()
	{	
		if(gdata!= null && gdata.isShow)
		{
			GUI.BeginGroup(rectClose);
			MainWindow(gdata.id);
			GUI.EndGroup();
		}
	}
	
	private void MainWindow(int windowID)
	{
		//绘制背景
		Graphics.DrawTextureWithPixBorder(guiRes.rects[3],guiRes.images[3],30);
		
		//绘制标题
		GUI.DrawTexture(guiRes.rects[156],guiRes.images[156]);
		MyGUI.Label(guiRes.rects[5],"截屏",CommonText.str24middleStyles[0]);
		
		//绘制 隐藏UI
 		GUI.Label(guiRes.rects[4],"隐藏UI",CommonText.str22leftStyles[16]);
		GUI.DrawTexture(guiRes.rects[19],guiRes.images[19]);
		//如果勾选了
		if(isHideUI)
			GUI.DrawTexture(guiRes.rects[26],guiRes.images[26]);

		// This is an invisible button laid over the checkbox image; each click flips isHideUI and
		// applies it immediately.
		if( GUI.Button(guiRes.rects[19],string.Empty,UnityEngine.GUIStyle.none) )
		{	
			SceneManager.isTouchGUIButton = true;
			isHideUI = !isHideUI;
			if(isHideUI)
			{
				HideAllUI(true);
			}else
			{
				HideAllUI(false);
			}
		}

		if( MyGUI.Button(guiRes.rects[1],"截屏", CommonStyle.buttonStyle) )
		{
			SceneManager.isTouchGUIButton = true;
			GUIEvent(2);
		}

		GUI.Label(guiRes.rects[7],strPath,CommonText.str20middleStyles[16]);
	}

	void HideAllUI(bool ok)
	{
		Control.fightGUI.HideAllUI = ok;
		if(showFps)
		{
			// FPS is hidden while the UI is hidden, and shown again when ok is false.
			Control.fps.IsShowFPS = !ok;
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
	
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if(gdata.isFocus == false || !Control.inputManager.GetState())
			return;

		if(eventType == 1)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_PrintScreenGUI);
		}
		else if(eventType == 2)
		{
			Control.audioManager.PlaySound("yx_ui_dianji",0,0);
			//发送截图信号，让系统执行截图
				Control.inputManager.PrintScreen(Mathf.CeilToInt(Screen.width),Mathf.CeilToInt(Screen.height),0,0,isHideUI);
			
		}
	}
		

	
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
	
	public void SetActive(bool open)
	{
		gdata.isShow = open;
	}
}
