/*
 * Shows an NPC dialog window with the NPC's name and talk text, a scrollable vertical list of
 * function buttons built from the NPC's function IDs, and a live 3D preview of a copy of the NPC
 * model. Init must run before Open, Action or Draw, because it builds gdata, the resource rects,
 * the slider and the model view, and Window uses them without null checks. Each frame, Action
 * reads the scroll offset from the slider and updates the model view, and Draw renders the window
 * at that offset. A click outside the window or on a function button goes through GUIEvent, which
 * closes the GUI, opens another GUI or raises an NPC event. Open hides the mini chat window and
 * Close reopens it after freeing everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCFunctionGUI : IGUI
{
	private GuiData gdata;
	private GUIResource guiRes;
	private NPC npc;
	/// <summary>
	/// Clones of the manager's template buttons, in the order the IDs appear in npc.functionIDS;
	/// Close clears this list and sets it to null.
	/// </summary>
	private List<FunctionBtn> fbs=new List<FunctionBtn>();
	private SliderControl sliderControl;
	/// <summary>
	/// Vertical offset of the inner button group in Window, refreshed by Action from the slider.
	/// </summary>
	private float sliderY;
	/// <summary>
	/// Scrollable extent: button count times the row height of rects[4], so 5 buttons in 60-unit
	/// rows give 300.
	/// </summary>
	private float sideHeight;
	private float x_1;
	private float y_1;
	private Rect rectClose;
	private GameObject obj1;
	private ModelView modelView_1=null;


	/// <summary>
	/// Set in Window when a button is pressed and read by GUIEvent case 1.
	/// </summary>
	private FunctionBtn selectedFB;
	//构造函数
	public NPCFunctionGUI(NPC npc)
	{
		this.npc=npc;
	}
	//方法

	//设置界面资源列表.
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	//初始化界面数据
	public void Init()	
	{
		gdata=new GuiData();
		gdata.id=GUIDef.GUI_NPCFunctionGUI;
		gdata.ForceShowScene=true;
		guiRes = new GUIResource("NPCFunctionGUI",true,0,0);
		gdata.x=(int)guiRes.ox;
		gdata.y=(int)guiRes.oy;
		gdata.width=guiRes.width;
		gdata.height=guiRes.height;

		InitUIIDS();

		// The slider covers rects[9], moved into screen space by adding the window origin.
		sliderControl=new SliderControl(new Rect(guiRes.rects[9].x+gdata.x, guiRes.rects[9].y+gdata.y, guiRes.rects[9].width, guiRes.rects[9].height),Control.inputManager,gdata,1f, SliderControl.SLIDER_DIRECTION.VERTICAL);
		// Must follow InitUIIDS so fbs.Count is already final.
		sideHeight=fbs.Count*guiRes.rects[4].height;
		sliderY=0;

		// Offset of the button rect (rects[8]) inside a row rect (rects[4]); every row reuses it.
		x_1=guiRes.rects[8].x-guiRes.rects[4].x;
		y_1=guiRes.rects[8].y-guiRes.rects[4].y;

		rectClose=new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
		modelView_1=new ModelView(guiRes.rects[2],null,0.5f, ViewMode.RenderBufferMode,0.7f,512,512);
		// The NPC object is instantiated, so the preview plays its own loop animation on the copy.
		obj1=Object.Instantiate(npc.npcState.gameObject) as GameObject;
		//播放简状态
		Utils.PlayAniamtion(obj1,"jiaotan",WrapMode.Loop);

		// Object.Destroy only removes the component at the end of the frame.
		Object.Destroy(obj1.GetComponent<NPCState>());

		Utils.ChangeCharacterSkinShader(obj1);
		modelView_1.SetModel(obj1);
	}

	/// <summary>
	/// For each ID found in btnDic, the shared template is overwritten with this NPC's name and
	/// param and then cloned. IDs missing from the dictionary are skipped. functionNames and
	/// functionParams use the same index, so they must be at least as long as functionIDS.
	/// </summary>
	private void InitUIIDS()
	{
		if(npc!=null)
		{
			if(npc.functionIDS!=null)
			{
				FunctionBtn fb;
				for(int i=0;i<npc.functionIDS.Length;i++)
				{
					if(Control.npcManager.btnDic.TryGetValue(npc.functionIDS[i],out fb))
					{
						fb.name=npc.functionNames[i];
						fb.param=npc.functionParams[i];
						fbs.Add(fb.Clone() as FunctionBtn);
					}
				}
			}
		}

	}
	
	
	
	//打开界面
	public void Open()	
	{
		ChatMiniGUI.Instance.Close();
		gdata.isShow=true;
	}
	
	//关闭界面
	public void Close()	
	{
		// Once gdata is null, Action and Draw do nothing.
		gdata=null;
		if(guiRes!=null)
		{
			guiRes.Free();
			guiRes=null;
		}
		fbs.Clear();
		fbs=null;

		sliderControl=null;
		npc=null;
		if(obj1!=null)
			GameObject.DestroyImmediate(obj1);
		modelView_1.Free();
		ChatMiniGUI.Instance.Open();
	}
	
	//动作
	public void Action()	
	{
		if(gdata!=null&&gdata.isShow&&gdata.isFocus)
		{
			Vector2 pos=Control.inputManager.ScaledScreenMousePosition;
			// A left press outside the window sends event 0, which closes the GUI, and skips the
			// slider and model update for this frame.
			if(Control.inputManager.GetMouseButtonDown(0)&&!rectClose.Contains(pos))
			{
				GUIEvent(0);
				return;
			}
			if(sliderControl!=null)
				sliderY=sliderControl.SliderUpDown(sideHeight,0f,false);
			if(modelView_1!=null)
				modelView_1.Update();

		}
	}
	
	//画
	public void Draw()	
	{
		if(gdata!=null && gdata.isShow)
		{
			Window(gdata.id);
		}
	}
	//------------------------------------
	private void Window(int windowID)
	{
		GUI.DrawTexture(guiRes.rects[21],guiRes.images[21]);
		GUI.Label(guiRes.rects[65],npc.name,CommonText.str30leftStyles[0]);
		GUI.Label(guiRes.rects[1],npc.talk,CommonText.str24leftStyles[10]);

		GUI.BeginGroup(guiRes.rects[9]);
		// Shifted by sliderY and enlarged by sideHeight so that rows below the visible area can
		// scroll into the outer group's clip.
		GUI.BeginGroup(new Rect(0,sliderY, guiRes.rects[9].width, guiRes.rects[9].height+sideHeight));
		for(int i=0;i<fbs.Count;i++)
		{
			// Row i sits at y_1 + i × row height. A press only counts while sliderControl.IsClick
			// is true.
			if(MyGUI.Button(new Rect(x_1,y_1+guiRes.rects[4].height*i,guiRes.rects[8].width,guiRes.rects[8].height),fbs[i].name,CommonStyle.buttonStyle24) && sliderControl.IsClick)
			{
				selectedFB=fbs[i];
				GUIEvent(1);
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();



		modelView_1.Show();
		// The render texture is drawn only once the model view has one.
		if(modelView_1.RenderTarget)
			GUI.DrawTexture(guiRes.rects[2],modelView_1.RenderTarget);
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
		// A filterEvent of -1 lets every event through; any other value lets only that event
		// through. The event type is recorded even when the window is unfocused.
		if((gdata.filterEvent!=-1 && gdata.filterEvent!=eventType))
			return;
		Control.guiManager.currentGUIEventType=eventType;
		if(!gdata.isFocus)
			return;
		switch(eventType)
		{
		case 0:
			Control.guiManager.CloseGUI();
			break;
		case 1:
			// UI buttons open the GUI built from the button's id, param and name. Event buttons go
			// to the NPC manager. Other types do nothing.
			if(selectedFB.type==FunctionBtnType.UI)
				Control.guiManager.OpenGUI(Control.guiManager.GetGUIFromID(selectedFB.functionId,selectedFB.param,selectedFB.name));
			else if(selectedFB.type==FunctionBtnType.Event)
				Control.npcManager.HandleFunctionEvent(selectedFB.functionId,selectedFB.param);
			break;
		default:
			break;
		}
	}
	public void SetFoucs(bool ok)
	{
		// Focus is passed on to the slider as well.
		gdata.isFocus=ok;
		if(sliderControl!=null)
			sliderControl.SetFoucs(ok);
	}
}
