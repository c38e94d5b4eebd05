/*
 * A MonoBehaviour overlay that polls MessageHandler.isHaveReq every frame. State 1 disables input
 * and draws a full-screen window with a rotating delay animation. State 0 re-enables input. State
 * -1 treats the pending protocol as failed, resets state through ProcessReqFail and opens a
 * message box. The static Show lets other code force the overlay on and set a centered info line.
 */
using UnityEngine;
public class NetworkReqGUI : MonoBehaviour
{
	private GUIStyle string22Style1;
	private GUIStyle string22Style2;

	public static bool isShow = false;
	public static string showInfo;
	
	private int req=-2;//协议请求状态，-2，未知状态，0,完成接受，-1没有接受，1无状态


	private void Start()
	{
		string22Style1=new GUIStyle();
		string22Style1.font=CommonFont.commonFont;
		string22Style1.fontSize=CommonFont.Size28;
		string22Style1.normal.textColor=Color.yellow;
		string22Style1.alignment=TextAnchor.MiddleCenter;
		string22Style2=new GUIStyle();
		string22Style2.font=CommonFont.commonFont;
		string22Style2.fontSize=CommonFont.Size28;
		string22Style2.normal.textColor=Color.black;
		string22Style2.alignment=TextAnchor.MiddleCenter;
	}
	
	private void Update()
	{
		req=MessageHandler.isHaveReq();
		if(req==1)
		{
			Control.inputManager.SetEnable(false);
		}
		else if(req==0)
		{
			Control.inputManager.SetEnable(true);
		}
		else if(req==-1)
		{
			int type=ProcessReqFail(MessageHandler.GetReqProtocol());
			if(type==11)
			{
				// Type 11 and the default type 10 show the same retry text. Type 12 has its own
				// recharge message.
				Control.guiManager.OpenGUI(new ShowInfoGUI("网络出现延时，请再试一次！",null));
			}
			else if(type==12)
			{
				Control.guiManager.OpenGUI(new ShowInfoGUI("网络出现延时，请稍后等待充值结果，或者重新登录刷新充值数据！",null));
			}
			else if(type==10)
			{
				Control.guiManager.OpenGUI(new ShowInfoGUI("网络出现延时，请再试一次！",null));
			}
			// Clears the info line after every failure.
			showInfo=null;
		}
	}

	private void OnGUI()
	{
		if(req==1 || isShow)
		{
			GUI.matrix=GUIManager.gui_matrix;
			// Fixed window id 999999, a very low depth and BringWindowToFront keep the overlay in
			// front of other GUI windows.
			GUI.depth=-1000000;
			GUI.Window(999999,new Rect(0f,0f,Screen.width,Screen.height),Draw,string.Empty,GUIStyle.none);
			GUI.BringWindowToFront(999999);
		}
	}

	private void Draw(int id)
	{
		if(Resource.delayAniTexture!=null)
		{
			Graphics.DrawRotateAni(-1,-1,Resource.delayAniTexture);
		}
		if(showInfo!=null)
		{
			// Width is estimated at 22 pixels per character, so a 10-character line is 220 wide
			// and centered horizontally, 44 pixels above the screen center.
			int len=showInfo.Length*22;
			int cx=(Screen.width-len)/2;
			int cy=(Screen.height-22)/2-44;
			// The black copy, offset by one pixel, is drawn first as a shadow under the yellow
			// text.
			GUI.Label(new Rect(cx+1,cy+1,len,22),showInfo,string22Style2);
			GUI.Label(new Rect(cx,cy,len,22),showInfo,string22Style1);
		}
	}
	/// <summary>
	/// Returns the message type: 11 or 12 for those two protocol IDs and 10 otherwise. A login
	/// failure sends the game back to the logo status, and ID 10600 returns to server selection.
	/// The guide is disabled in every case.
	/// </summary>
	private int ProcessReqFail(int id)
	{
		int type=10;
		if(id==MessageHandler.S2C_LOGIN)
		{
			//登陆
			Control.gameStatus=Control.STATUS_LOGO;
			Control.isLoginReturn=false;
		}
		else if(id==10600)
		{
			Control.actorManager.BackToSelectServer();
		}
		else if(id==11010)
		{
			type=11;
		}
		else if(id==11011)
		{
			type=12;
		}
		Control.guideManager.Disable();
		return type;
	}
	//显示等待
	public static void Show(string info,bool isshow)
	{
		isShow=isshow;
		showInfo=info;
	}
}
