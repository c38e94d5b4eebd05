/*
 * Shows a centred, scrollable window with the game's terms-of-service text and a confirm button.
 * Init builds hidden window data centred on screen, loads the text, measures its height and
 * creates a SliderControl over the text area; Open makes it visible, Action reads the scroll
 * offset each frame while focused, and Draw renders the text at that offset. The confirm button
 * goes through GUIEvent to the GUI manager's CloseGUI, and Close calls Free, which drops the
 * resources and window data so Draw and Action do nothing afterwards.
 */
using UnityEngine;

public class QuabeVelServiceGUI : IGUI 
{
	GUIResource guiRes;//资源
	GuiData gdata;//数据

	string strQuabeVelService;//服务条款文本
	SliderControl sliderControl;//滑块数据
	Rect rectSlider;//创建滑块的矩形区域
	float fSliderY;//滑块的坐标Y
	float fTotalHeight;//窗口外面的高度
	//设置资源列表
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	//初始化
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_QuabeVelServiceGUI;
		guiRes = new GUIResource("QuabeVelServiceGUI",true,-1,-1);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// Centres the window; for example a 1280-wide screen and an 800-wide window give x = 240.
		gdata.x = (Screen.width - gdata.width)/2f;
		gdata.y = (Screen.height - gdata.height)/2f;
		SetEZPlayerServive();
	}
	//释放内存
	void Free()
	{
		if(guiRes!=null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		strQuabeVelService = null;
	}
	public void Open()
	{
		gdata.isShow = true;
	}
	//关闭窗口
	public void Close()
	{
		Free();
	}
	//窗口逻辑
	public void Action()
	{
		if(gdata!=null && gdata.isShow && gdata.isFocus && sliderControl!=null)
		{
			fSliderY = sliderControl.SliderUpDown(fTotalHeight,0,false);
		}
	}
	//窗口绘制
	public void Draw()
	{
		if(gdata!=null && gdata.isShow)
		{			
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));//主窗口
			QuestionWindow(gdata.id);
			GUI.EndGroup();//主窗口
		}
	}
	//绘制窗口
	private void QuestionWindow(int windowId)
	{		
		//边框		
		GUI.DrawTexture(guiRes.rects[3],guiRes.images[3]);
		//界面
		GUI.DrawTexture(guiRes.rects[5],guiRes.images[5]);
		//按钮条
		GUI.DrawTexture(guiRes.rects[4],guiRes.images[4]);
		//标题
		MyGUI.Label(guiRes.rects[103],"游戏服务条款",CommonText.str30middleStyles[0],1f);
		//服务条款文字
		GUI.BeginGroup(guiRes.rects[7]);
		// The label is placed relative to the text group, moved down by fSliderY and given the
		// full measured height, so the whole text scrolls under the group's clip.
		GUI.Label(new Rect(guiRes.rects[9].x-guiRes.rects[7].x,fSliderY,guiRes.rects[9].width,fTotalHeight),strQuabeVelService,CommonText.str20upperleftStyles[10]);
		GUI.EndGroup();
		//线
		GUI.DrawTexture(guiRes.rects[18],guiRes.images[18]);
		//滑块
		if(sliderControl.IsNeedDrawBar)
		{
			MyGUI.Label(sliderControl.SliderBarRect(),string.Empty, CommonStyle.sliderBarStyle,1f);
		}
		//完成
		if(MyGUI.Button(guiRes.rects[8],"确定",CommonStyle.buttonStyle))
		{
			GUIEvent(0);
			return;
		}
	}

	public int CurrentClickButton()
	{
		return 0;
	}

	public void DrawHintBox(Rect targetposition, bool showme,HintType type)
	{

	}

	public GuiData GetGUIData()
	{
		return gdata;
	}
	//窗口事件
	public void GUIEvent(int eventType)
	{
		// The event type is recorded before the focus check, so it is stored even for clicks that
		// are then ignored.
		Control.guiManager.currentGUIEventType = eventType;
		if(!gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji",0,0);
		if(eventType==0)
		{		
			Control.guiManager.CloseGUI(GUIDef.GUI_QuabeVelServiceGUI);
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if(sliderControl!=null)
		{
			sliderControl.SetFoucs(ok);
		}
	}
	//设置服务条款信息
	private void SetEZPlayerServive()
	{
		strQuabeVelService = string.Empty;
		TextAsset text = (TextAsset)Resources.Load("QuabeVelService",typeof(TextAsset));
		// The text is read into the field before the asset is unloaded on the next line.
		strQuabeVelService = text.text;
		Resources.UnloadAsset(text);
		text = null;
		// Measured with the same style and width used when drawing, so the scroll range matches
		// the rendered text.
		fTotalHeight = CommonText.str20upperleftStyles[10].CalcHeight(new GUIContent(strQuabeVelService),guiRes.rects[9].width);
		// The slider area is the text group converted to screen coordinates by adding the window
		// position.
		rectSlider = new Rect(gdata.x+guiRes.rects[7].x,gdata.y+guiRes.rects[7].y,guiRes.rects[7].width,guiRes.rects[7].height);
		sliderControl = new SliderControl(rectSlider, Control.inputManager,gdata,guiRes.rects[6].width,0);
	}
}
