/*
 * Shows a fixed arena inspire panel. Init builds the GuiData and loads the GUIResource layout,
 * SetGUIResourceList registers that resource with the GUI manager, Open sets the show flag, and
 * Draw renders the panel each GUI pass while it is shown. Every texture and label comes from fixed
 * resource indices and literal strings. The four inspire buttons and the close button all route
 * into GUIEvent with codes 2 to 5 and 1. Close releases the resource and nulls both fields, so
 * Init must run again before Open or SetFoucs, which read gdata without a null check.
 */
using System;
using UnityEngine;


public class ArenaInspireGUI:IGUI
{
	/// <summary>
	/// Holds position, size, id and the show and focus flags; it is null before Init and after
	/// Close, which Draw checks but Open, SetFoucs and GUIEvent do not.
	/// </summary>
	private GuiData gdata;
	/// <summary>
	/// Supplies the panel's origin and size plus the rect and image arrays that Window reads by
	/// fixed index.
	/// </summary>
	private GUIResource guiRes;
	
	
	
	
	public ArenaInspireGUI()
	{
	
	}
	
	
	
	public void Init()
	{
		gdata = new GuiData();

		gdata.isShow = false;
		gdata.id = GUIDef.GUI_ArenaInspire;
		// Position and size come from the resource's stored origin and dimensions, not from the
		// screen size.
		guiRes = new GUIResource("ArenaInspireGUI",true);
		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height =guiRes.height;
		
		
	}

	public void SetGUIResourceList()
	{
		// Must run after Init, because guiRes is null until then.
		Control.guiManager.guiResources.Add(guiRes);
	}


	public void Close()
	{
		// Nulling gdata makes Draw skip this panel at once; calling Open or SetFoucs after this
		// throws until Init runs again.
		gdata = null;
		
		
		
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
	}
	


	
	public void Action()
	{
		
	}
	public void Draw()
	{
		if (gdata!=null&&gdata.isShow)
		{
			// The group makes every rect in Window relative to the panel's top-left corner at
			// gdata.x, gdata.y.
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			Window(gdata.id);		
			GUI.EndGroup();
		}
	}
	
	
	
	
	private void Window(int windowID)
	{
        // Background and frame pieces; some rects reuse one texture, e.g. rects 7 to 10 all draw
        // images[7].
        GUI.DrawTexture(guiRes.rects[62], guiRes.images[62]);
		GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
		GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
		GUI.DrawTexture(guiRes.rects[8], guiRes.images[7]);
		GUI.DrawTexture(guiRes.rects[9], guiRes.images[7]);
		GUI.DrawTexture(guiRes.rects[10], guiRes.images[7]);
		GUI.DrawTexture(guiRes.rects[11], guiRes.images[11]);
		GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
		GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
		GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);

		// Rects 3 to 6 all share images[3].
		GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
		GUI.DrawTexture(guiRes.rects[4], guiRes.images[3]);
		GUI.DrawTexture(guiRes.rects[5], guiRes.images[3]);
		GUI.DrawTexture(guiRes.rects[6], guiRes.images[3]);

		// Textures 19, 20 and 21 repeat in that order across four rows of three rects each.
		GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);
		GUI.DrawTexture(guiRes.rects[20], guiRes.images[20]);
		GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);
		GUI.DrawTexture(guiRes.rects[22], guiRes.images[19]);
		GUI.DrawTexture(guiRes.rects[23], guiRes.images[20]);
		GUI.DrawTexture(guiRes.rects[24], guiRes.images[21]);
		GUI.DrawTexture(guiRes.rects[25], guiRes.images[19]);
		GUI.DrawTexture(guiRes.rects[26], guiRes.images[20]);
		GUI.DrawTexture(guiRes.rects[27], guiRes.images[21]);
		GUI.DrawTexture(guiRes.rects[29], guiRes.images[19]);
		GUI.DrawTexture(guiRes.rects[31], guiRes.images[20]);
		GUI.DrawTexture(guiRes.rects[32], guiRes.images[21]);




		// Headings, per-tier effects, cost captions and cost figures are literal text; no value
		// here is read from data.
		GUI.Label(guiRes.rects[30], "鼓舞", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[33], "战力", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[34], "小补给", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[35], "中补给", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[36], "大补给", CommonText.str20middleStyles[0]);

		GUI.Label(guiRes.rects[37], "随机强化战力", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[38], "恢复10%生命值", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[39], "恢复20%生命值", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[40], "恢复30%生命值", CommonText.str20middleStyles[0]);

		GUI.Label(guiRes.rects[41], "消耗", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[42], "消耗", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[43], "消耗", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[44], "消耗", CommonText.str20middleStyles[0]);

		GUI.Label(guiRes.rects[45], "1000", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[46], "10000", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[47], "100000", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[48], "1000", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[49], "10000", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[50], "100000", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[51], "1000", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[52], "10000", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[53], "100000", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[54], "1000", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[55], "10000", CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[56], "100000", CommonText.str20middleStyles[0]);
		// Rects 15 to 18 send codes 2 to 5 in order, and rect 61 sends 1 to close.
		if(GUI.Button(guiRes.rects[15],"鼓舞",CommonStyle.buttonStyle))//战力鼓舞
		{
			GUIEvent(2);
		}
		if(GUI.Button(guiRes.rects[16],"鼓舞",CommonStyle.buttonStyle))//小补给
		{
			GUIEvent(3);
		}
		if(GUI.Button(guiRes.rects[17],"鼓舞",CommonStyle.buttonStyle))//中补给
		{
			GUIEvent(4);
		}
		if(GUI.Button(guiRes.rects[18],"鼓舞",CommonStyle.buttonStyle))//大补给
		{
			GUIEvent(5);
		}
		if(GUI.Button(guiRes.rects[61],string.Empty,CommonStyle.returnButtonStyle))//关闭
		{
			GUIEvent(1);
		}
	}
	
	public void GUIEvent(int eventType)//与moudle中的指令对应
	{
		
		// Set before the focus check, so the manager sees the event type even when the click is
		// then ignored.
		Control.guiManager.currentGUIEventType = eventType;//此处不要删除
		
		// The click is dropped, with no sound, unless this panel has focus and the input manager's
		// state check passes.
		if(!gdata.isFocus||!Control.inputManager.GetState()) return;
		
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		// Only code 1 changes anything, closing this panel through the manager; codes 2 to 5 only
		// write a log line.
		if(eventType == 1)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_ArenaInspire);
		}
        else if (eventType == 2)
        {
            Debuger.Log("战力鼓舞！");
        }
        else if (eventType == 3)
		{
            Debuger.Log("小补给鼓舞！");
		}
        else if (eventType == 4)
		{
            Debuger.Log("中补给鼓舞！");
		}
        else if (eventType == 5)
		{
            Debuger.Log("大补给鼓舞！");
		}
	}
	
	public void Open()
	{
		// Throws if called before Init or after Close, since gdata is null then.
		gdata.isShow = true;
	}
	public int CurrentClickButton()
	{
		return 0;
	}
	
	public void DrawHintBox(Rect targetposition,bool showme,HintType type)
	{
		
	}




	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}


}
