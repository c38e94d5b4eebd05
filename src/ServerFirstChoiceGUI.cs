/*
 * Shows one preselected server on the login stage, with buttons to enter it, switch to the full
 * server list, read the notice or go back. Init picks the server from MessageHandler.serverList,
 * and Open saves the login details and can stack the notice window on top. Each frame Draw runs
 * ServerMainWindow, which turns button clicks into event numbers for GUIEvent. GUIEvent drops a
 * click when the window lacks focus, when the input manager's state is off, or while the
 * connecting tip it opened is still open.
 */
using UnityEngine;
public class ServerFirstChoiceGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;

    #region 服务器列表相关
    //重新定义服务器列表
    private ServerInfo selectServer;
    /// <summary>
    /// When true, Open also opens the notice window; ServerSelectGUI passes false when it sends the
    /// player back here.
    /// </summary>
    private bool isNeedOpenPostGUI = false;
    /// <summary>
    /// Tip opened when a connection starts; while it is still open, GUIEvent ignores every further
    /// click.
    /// </summary>
    private TipsInfoGUI tips_info_gui = null;
    #endregion

    /// <summary>
    /// Defaults to true, so callers that pass nothing get the notice window on Open.
    /// </summary>
    public ServerFirstChoiceGUI(bool isNeedPost=true)
    {
        isNeedOpenPostGUI = isNeedPost;
    }
    /// <summary>
    /// Reads guiRes, which exists only after Init, so this must be called after Init.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Open()
    {
        this.gdata.isShow = true;
        // The username is always stored, but the password is stored only with the remember flag
        // set; otherwise any stored password for this account is removed.
        Config.SaveUsername(PlayerManager.strLoginAccount);
        if (Config.GetRememberPwdFlag())
        {
           Config.SavePassword(PlayerManager.strLoginAccount, PlayerManager.strLoginPwd);
        }
        else
        {
            Config.UnSavePassword(PlayerManager.strLoginAccount);
        }
        Control.gameStatus = Control.STATUS_LOGIN;
        if (isNeedOpenPostGUI)
        {
            Control.guiManager.OpenGUI(new ServerSelectPostGUI());
        }        
    }

    public void Close()
    {
        this.Free();
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_ServerFirstChoiceGUI;
        gdata.isShow = false;
        // The window's position and size are copied from the loaded resource's origin and size.
        guiRes = new GUIResource("ServerFirstChoiceGUI", true, -1, -1);

        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.ForceShowScene = true;
        // The server is chosen once here, so later changes to the server list need a new instance
        // to take effect.
        SetServerList(MessageHandler.serverList.GetAllServer() , MessageHandler.serverList.LastServerID());
    }

    private void Free()
    {
        // With gdata null, Draw does nothing and GetGUIData returns null.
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
        if (gdata != null)
        {
            if (gdata.isShow)
            {
                // Inside the group, every guiRes rect is relative to the window origin.
                GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
                ServerMainWindow(gdata.id);
                GUI.EndGroup();
            }
        }
    }

    //绘制背景界面
    void ServerMainWindow(int windowID)
    {

        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);

        if (selectServer != null)
        {           
            // The selected server's name, with a badge texture for type 0 or type 1; other types
            // get no badge.
            GUI.Label(guiRes.rects[15], selectServer.name, CommonText.str22leftStyles[10]);
            // 服务器标记
            if (selectServer.type == 0)
            {
                GUI.DrawTexture(guiRes.rects[33], guiRes.images[33]);
            }
            else if (selectServer.type == 1)
            {
               GUI.DrawTexture(guiRes.rects[73], guiRes.images[73]);
            }

            GUI.Label(guiRes.rects[7], "点击换区", CommonText.str20middleStyles[4]);
            // This invisible button covers rects[1], the same rect as the background texture, so a
            // click anywhere on that panel raises event 3.
            if (GUI.Button(guiRes.rects[1], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent(3);
                // Returning right after raising an event skips the rest of this frame's drawing.
                return;
            }
            if (MyGUI.Button(guiRes.rects[10], "进入游戏", CommonStyle.buttonStyle))
            {
                GUIEvent(1);
                return;
            }
        }
        else
        {
            // With no server selected, a maintenance message is shown and the gray button's result
            // is not read, so it does nothing.
            GUI.Label(guiRes.rects[1], "服务器维护中.请留意公告", CommonText.str18middleStyles[7]);
            GUI.Button(guiRes.rects[10], "进入游戏", CommonStyle.buttonGrayStyle);
        }

        //背景微云状态
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        string versionStr = string.Format("游戏版本：{0}", Config.ver);
        GUI.Label(guiRes.rects[30],versionStr,CommonText.str20leftStyles[10]);
        string resVersionStr = string.Format("资源版本：{0}",Config.resourceVer);
        GUI.Label(guiRes.rects[38],resVersionStr,CommonText.str20leftStyles[10]);


        if (MyGUI.Button(guiRes.rects[4], "公告", CommonStyle.buttonStyle21))
        {
            GUIEvent(2);
            return;
        }
        if (GUI.Button(guiRes.rects[6], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(0);
            return;
        }       

        
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    /// <summary>
    /// The event type is recorded before the checks, so the manager sees the click even when it is
    /// dropped.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        if (tips_info_gui != null && Control.guiManager.IsHasOpenGUI(tips_info_gui))
        {
            return;
        }

        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);

        Camera cam = Control.sceneManager.GetCamera();

        if (eventType == 0)
        {
            // Back: every GUI is closed before the next state is opened.
            Control.guiManager.CloseAllGUI();
            // With the channel sign-in (enableLogin) the game goes back to the logo status instead of
            // reopening its own login screen.
            if (!Config.enableLogin)
            {
                //退出观察者模式
                Control.gameStatus = Control.STATUS_LOGIN;
                Control.guiManager.OpenGUI(new UserLoginGUI());
            }
            else
            {
                Control.gameStatus = Control.STATUS_LOGO;
            }
        }
        else if (eventType == 1)
        {
            if (selectServer != null)
            {
                // The tip takes a 20.0f value and a "connecting to server" message, then the
                // socket connect is started with the selected server's ip and port.
                tips_info_gui = new TipsInfoGUI(20.0f, "正在连接服务器...", true);
                Control.guiManager.OpenGUI(tips_info_gui);
                Control.netManager.ConnectServer(selectServer.ip, selectServer.port);
            }
        }
        else if (eventType == 2)
        {
            // The notice opens on top of this screen without closing it.
            Control.guiManager.OpenGUI(new ServerSelectPostGUI());
        }
        else if (eventType == 3)
        {
            // Everything is closed and replaced by the full server list screen.
            Control.guiManager.CloseAllGUI();           
            ServerSelectGUI gui = new ServerSelectGUI();
            Control.guiManager.OpenGUI(gui);
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }           

    /// <summary>
    /// Priority is the last-login id, then the first type 0 server, then the first type 1 server,
    /// then the first entry. Example: for [{id 5, type 1}, {id 7, type 0}] and last id 9, there is
    /// no id match and id 7 wins; with last id 5, id 5 wins. A null or empty array leaves
    /// selectServer null.
    /// </summary>
    private void SetServerList(ServerInfo[] allServer,int lastLoginID)
    {        
        selectServer = null;//新添加,如果是维护则是空选中
        //优先选择 最近登录的服务器
        if (lastLoginID != -1 && allServer != null && allServer.Length > 0)
        {
            foreach (ServerInfo server in allServer)
            {
                if (server.id == lastLoginID)
                {
                    selectServer = server;
                    return;
                }
            }
        }
        
        // Any id match has already returned, so selectServer is always null when this point is
        // reached.
        if (selectServer == null && allServer != null && allServer.Length > 0)
        {
            foreach (ServerInfo server in allServer)
            {
                if (server.type == 0)
                {
                    selectServer = server;
                    return;
                }
            }

            foreach (ServerInfo server in allServer)
            {
                if (server.type == 1)
                {
                    selectServer = server;
                    return;
                }
            }

            selectServer = allServer[0];
        }
    }

}
