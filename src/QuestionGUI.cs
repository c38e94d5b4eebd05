/*
 * Shows a modal yes/no prompt and passes the player's choice to an IGUIEvent handler. Init loads
 * the layout. Draw renders the question, an optional "don't remind again" checkbox, an optional
 * countdown and two buttons. Every click and the timeout go through GUIEvent by number: 0 is
 * timeout, 1 is OK, 2 is cancel and 3 toggles the checkbox. Confirming with the checkbox ticked
 * stores the handler's ToString in Config.listWithOutQuestion, and Open checks that list so a
 * later prompt with the same string runs ProcessOK without showing. Close frees the resource and
 * nulls gdata, which Draw tolerates.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using System.Security.Cryptography;

public class QuestionGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	private IGUIEvent guievent;
	private string strQuestion;
	private string strCancelBtn;
	private string strOKBtn;
	private bool isShowNoticeBtn;
	private bool isSelectWithOutQuestion;
	/// <summary>
	/// Seconds left on the countdown; -1 means there is no countdown, and both Action and the two
	/// countdown labels treat it as off.
	/// </summary>
	private float limitTime = -1;
	/// <summary>
	/// When true, the timeout calls ProcessCancel and the countdown is drawn beside the cancel
	/// button; when false, it calls ProcessOK and the countdown sits beside the OK button.
	/// </summary>
	private bool isDefaultCancle = true;//是否默认执行取消
	
	public QuestionGUI(string question, IGUIEvent guievent, string okBtnName, string cancelBtnName = "取消", bool isShowNotice = false, float limitTime = -1, bool isDefaultCancle = true)
	{
		strQuestion = question;
		this.guievent = guievent;
		strCancelBtn = cancelBtnName;
		strOKBtn = okBtnName;
		isShowNoticeBtn = isShowNotice;
		this.limitTime = limitTime;
		this.isDefaultCancle = isDefaultCancle;
	}
	
	public QuestionGUI(string question, IGUIEvent guievent, bool isShowNotice = false, float limitTime = -1, bool isDefaultCancle = true)
	{
		strQuestion = question;
		this.guievent = guievent;
		strCancelBtn = "取消";
		strOKBtn = "确定";
		isShowNoticeBtn = isShowNotice;
		this.limitTime = limitTime;
		this.isDefaultCancle = isDefaultCancle;
	}
	
	#region GUI基本操作
	public void SetGUIResourceList()
	{
		// Adds guiRes as it currently is, so this must follow Init; before Init the field is null.
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_QuestionGUI;

		guiRes = new GUIResource("QuestionGUI",
			  true,-1, -1);
		gdata.x = guiRes.ox; gdata.y = guiRes.oy;gdata.width = guiRes.width; gdata.height = guiRes.height;
	}
	
	private void Free()
	{
		if(guiRes!=null){guiRes.Free();guiRes=null;}
		
		strQuestion = null;
		
		gdata = null;
		guievent = null;
		
	}
	
	public void Open()
	{
		if (guievent != null)
		{
			// A handler whose string was stored by an earlier prompt, confirmed with the checkbox
			// ticked, skips the dialog: ProcessOK runs at once and isShow stays false.
			if (Config.listWithOutQuestion.Contains(guievent.ToString()))
			{
				guievent.ProcessOK();
				return;
			}
		}
		
		gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou_xw", 0);
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Action()
	{
		if (limitTime != -1)
		{
			// Counts down by frame time, so a 5 s limit reaches zero after about 5 s of frames and
			// fires event 0, which then chooses OK or cancel by isDefaultCancle.
			limitTime -= Time.deltaTime;
			if (limitTime <= 0)//取消

			{
				GUIEvent(0);
				return;
			}
		}
	}
	
	public void Draw()
	{
		if (gdata != null)
		{
			if (gdata.isShow)
			{
				GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
				QuestionWindow(gdata.id);
				GUI.EndGroup();
			}
		}
	}
	
	private void QuestionWindow(int windowId)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);
		if (isShowNoticeBtn)
		{
			GUI.Label(guiRes.rects[6], strQuestion, CommonText.str24middleStyles[16]);
			
			GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);
			if (isSelectWithOutQuestion)
			{
				GUI.DrawTexture(guiRes.rects[26], guiRes.images[26]);
			}
			GUI.Label(guiRes.rects[4], "本次游戏不再提醒", CommonText.str22leftStyles[16]);
			if (GUI.Button(guiRes.rects[26], "", CommonStyle.rectEmptyButtonStyle))
			{
				GUIEvent(3);
			}
		}
		else
		{
			GUI.Label(guiRes.rects[5], strQuestion, CommonText.str24middleStyles[16]);
		}
		
		#region 倒计时
		// The (int) cast truncates, so 4.7 s left shows "(4s)" and anything under 1 s shows
		// "(0s)".
		if (limitTime > 0 && isDefaultCancle)
		{
			MyGUI.Label(guiRes.rects[7], string.Format("({0}s)", (int)limitTime), CommonText.str20middleStyles[11]);
		}
		#endregion
		
        if (MyGUI.Button(guiRes.rects[8], strCancelBtn, CommonStyle.buttonStyle35))
		{
			GUIEvent(2);
			// Returns at once because the handler may close this GUI and free guiRes before the
			// rest of the window would be drawn.
			return;
		}
		#region 倒计时
		if (limitTime > 0 && !isDefaultCancle)
		{
			MyGUI.Label(guiRes.rects[9], string.Format("({0}s)", (int)limitTime), CommonText.str20middleStyles[11]);
		}
		#endregion		
		if (MyGUI.Button(guiRes.rects[1], strOKBtn, CommonStyle.buttonStyle))
		{
			GUIEvent(1);
			return;
		}
	}
	
	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
		
	}
	
	#endregion
	
	public int CurrentClickButton()
	{
		return 0;
	}
	
	public GuiData GetGUIData()
	{
		return gdata;
		
	}


	public void GUIEvent(int eventType)
	{
		// A filterEvent other than -1 lets only that one event number through.
		if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
        {
            return;
        }
        // The event type is recorded before the focus check, so clicks that are then ignored still
        // update it.
        Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus)
			return;
		Control.audioManager.PlaySound("yx_ui_dianji", 0);
		
		if (eventType == 0)
		{
			// A timeout closes the dialog itself, while events 1 and 2 leave closing to the
			// handler, as JumpToLevel15PianZhang does.
			Control.guiManager.CloseGUI(this);
			if (guievent != null)
			{
				if (isDefaultCancle)
					guievent.ProcessCancel();
				else
					guievent.ProcessOK();
			}
			
		}
		else if (eventType == 1)
		{
			if (guievent != null)
			{
				guievent.ProcessOK();
				if (isSelectWithOutQuestion)
				{
					// The handler's ToString value is the key that Open looks up, and it is added
					// only once per string.
					string execState = guievent.ToString();
					if (!Config.listWithOutQuestion.Contains(execState))
					{
						Config.listWithOutQuestion.Add(execState);
					}
				}
			}
		}
		else if(eventType == 2)
		{
			if (guievent != null)
			{
				guievent.ProcessCancel();
			}
		}
		else if (eventType == 3)
		{
			// Toggles the checkbox, which can only be clicked when isShowNoticeBtn causes it to be
			// drawn.
			if (isSelectWithOutQuestion)
			{
				isSelectWithOutQuestion = false;
			}
			else
			{
				isSelectWithOutQuestion = true;
			}
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
}
