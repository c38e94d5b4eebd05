/*
 * Shows the full server list screen, with a horizontal strip of recently used servers and a
 * three-column scrolling grid of all servers. Init copies both lists from
 * MessageHandler.serverList, skipping null entries. It picks a default selection with the same
 * priority as ServerFirstChoiceGUI, measures the content and builds one slider control per list.
 * Every frame Action reads the scroll offsets from the sliders and Draw shifts the inner GUI
 * groups by them. Selecting a server takes two clicks: the first click on a tile highlights it and
 * sets selectServer, and a second click on the same tile connects. isLast and isAll tell GUIEvent
 * which list the pending click came from.
 */
using UnityEngine;
using System.Collections.Generic;
public class ServerSelectGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    /// <summary>
    /// Both lists are filled once in Init and hold only non-null entries.
    /// </summary>
    private List<ServerInfo> lAllServers;
    private List<ServerInfo> lastServers;

    #region 服务器列表相关
    //重新定义服务器列表
    private ServerInfo lastLoginServer;    
    private ServerInfo selectServer;
    /// <summary>
    /// Set in Draw when a tile is clicked and read by GUIEvent(3), which compares wantSelectIndex
    /// with the current highlight.
    /// </summary>
    private ServerInfo wantSelectServer;

    //全部服务器相关
    private SliderControl sliderControlALL = null;
    /// <summary>
    /// Vertical offset from sliderControlALL, applied as the y of the grid's inner group.
    /// </summary>
    private float fSliderYALL = 0f;
    /// <summary>
    /// Row count times the cell height rects[22].height; it is the scroll range of the grid.
    /// </summary>
    private float fTotalHeightALL = 0f;

    //最近登录
    private SliderControl sliderControlLast = null;
    /// <summary>
    /// Horizontal offset from sliderControlLast, applied as the x of the recent strip's inner
    /// group.
    /// </summary>
    private float fSliderXLast = 0f;
    private float fTotalWidthLast = 0f;

    private bool isLast = false;
    private bool isAll = false;
    private int wantSelectIndex = -1;
    /// <summary>
    /// Highlighted position in lastServers or lAllServers, or -1 for none; at most one of the two
    /// lists shows a highlight.
    /// </summary>
    private int indexLast = -1;
    private int indexAll = -1;
    private TipsInfoGUI tips_info_gui = null;
    #endregion

    

    public ServerSelectGUI()
    {

    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Open()
    {
        this.gdata.isShow = true;
        // Marks the game as being in the server-select state.
        Control.gameStatus = Control.STATUS_SELECT_SERVER;
    }

    public void Close()
    {        
        this.Free();
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_ServerSelectGUI;
        gdata.isShow = false;
        guiRes = new GUIResource("ServerSelectGUI", true, -1, -1);

        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.ForceShowScene = true;
        SetServerList(MessageHandler.serverList.GetAllServer(), MessageHandler.serverList.LastServerID());
        SetLastServerList(MessageHandler.serverList.GetLastServers());

        if (lAllServers != null)
        {
            float nServerCount = lAllServers.Count;
            // Three servers per row, rounded up. Example: 7 servers give ceil(7/3) = 3 rows, so
            // with a cell height of 80 the total is 240.
            fTotalHeightALL = (int)Mathf.Ceil(nServerCount / 3f) * guiRes.rects[22].height;
        }

        if (lastServers != null)
        {   
            // Each recent tile is rects[9].width wide, so 4 servers with a width of 200 give 800.
            fTotalWidthLast = lastServers.Count * guiRes.rects[9].width;
        }

        //全部
        sliderControlALL = new SliderControl(new Rect(gdata.x + guiRes.rects[64].x, gdata.y + guiRes.rects[64].y, guiRes.rects[64].width, guiRes.rects[64].height), Control.inputManager, gdata, guiRes.rects[17].width, 0);



        //最近登录
        sliderControlLast = new SliderControl(new Rect(gdata.x + guiRes.rects[6].x, gdata.y + guiRes.rects[6].y, guiRes.rects[6].width, guiRes.rects[6].height), Control.inputManager, null);

        // Finds the default selection's position in the filtered list so the grid highlights it.
        // Nulls were skipped, so this can differ from its index in the raw array. indexLast stays
        // -1.
        for (int i = 0; i < lAllServers.Count; i++)
        {
            if (selectServer.id == lAllServers[i].id)
            {
                indexAll = i;
            }
        }
    }

    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        // Drops the sliders together with the resource; after Free, the null gdata makes Action
        // and Draw return early.
        sliderControlALL = null;
        sliderControlLast = null;
    }

    public void Action()
    {
        if (gdata == null || !gdata.isShow || !gdata.isFocus)
        {
            return;
        }

        // Arguments are the content height, the visible height of rects[64] and true; the result
        // is the new vertical offset.
        fSliderYALL = sliderControlALL.SliderUpDown(fTotalHeightALL, guiRes.rects[64].height, true);

        // The content width and the width of one tile are passed; the result is the new horizontal
        // offset.
        fSliderXLast = sliderControlLast.SliderLeftRight(fTotalWidthLast, guiRes.rects[9].width, true);

    }

    public void Draw()
    {
        if (gdata != null)
        {

            if (gdata.isShow)
            {
                GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
                ServerMainWindow(gdata.id);
                GUI.EndGroup();
            }
        }
    }


    //绘制背景界面
    void ServerMainWindow(int windowID)
    {
        //绘背景界面
        Graphics.DrawTextureWithPixBorder(guiRes.rects[7], guiRes.images[7],80);

        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        MyGUI.Label(guiRes.rects[3], "服务器列表", CommonText.str30middleStyles[0], 1);
        
        //最近登录 
        GUI.DrawTexture(guiRes.rects[11], guiRes.images[11]);
        GUI.Label(guiRes.rects[43], "上次登录：",CommonText.str20middleStyles[10]);

        if (lastServers != null && lastServers.Count > 0)
        {

            // The outer group clips to the strip area rects[6]; the inner group spans the full
            // content width and is moved by fSliderXLast.
            GUI.BeginGroup(guiRes.rects[6]);
            GUI.BeginGroup(new Rect(fSliderXLast, 0, fTotalWidthLast, guiRes.rects[6].height));
            for( int i=0; i<lastServers.Count; i++)
            {
                if(lastServers[i] == null)
                {
                    continue;
                }

                // The tile rects are given in window coordinates, so subtracting rects[6].x and
                // rects[6].y moves them into the group, and i times the tile width steps each tile
                // right. Example: i = 2, a tile width of 200 and rects[6].x = 50 give x = 350.
                float x=i * guiRes.rects[9].width - guiRes.rects[6].x;
                float y = 0 - guiRes.rects[6].y;

                Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[1].x + x, guiRes.rects[1].y + y, guiRes.rects[1].width, guiRes.rects[1].height), guiRes.images[8],10); 

                //绘制最近登录服务器名字
                GUI.Label(new Rect(guiRes.rects[2].x + x, guiRes.rects[2].y + y,guiRes.rects[2].width,guiRes.rects[2].height),lastServers[i].name,CommonText.str18leftStyles[10]);

                //绘制服务器登录状态
                if (lastServers[i].status == 10)
                {
                    GUI.Label(new Rect(guiRes.rects[5].x + x, guiRes.rects[5].y + y, guiRes.rects[5].width, guiRes.rects[5].height), "(维护)", CommonText.str18leftStyles[9]);
                }
                else if (lastServers[i].status == 0)
                {
                    GUI.Label(new Rect(guiRes.rects[5].x + x, guiRes.rects[5].y + y, guiRes.rects[5].width, guiRes.rects[5].height), "(良好)", CommonText.str18leftStyles[10]);
                }
                else if (lastServers[i].status == 1)
                {
                    GUI.Label(new Rect(guiRes.rects[5].x + x, guiRes.rects[5].y + y, guiRes.rects[5].width, guiRes.rects[5].height), "(正常)", CommonText.str18leftStyles[14]);
                }
                else if (lastServers[i].status == 2)
                {
                    GUI.Label(new Rect(guiRes.rects[5].x + x, guiRes.rects[5].y + y, guiRes.rects[5].width, guiRes.rects[5].height), "(爆满)", CommonText.str18leftStyles[7]);
                }

                //绘制标记
                if(lastServers[i].type == 0)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[35].x + x, guiRes.rects[35].y + y, guiRes.rects[35].width, guiRes.rects[35].height), guiRes.images[33]); 
                }
                else if (lastServers[i].type == 1)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[35].x + x, guiRes.rects[35].y + y, guiRes.rects[35].width, guiRes.rects[35].height), guiRes.images[73]);
                }

                // A click selects only when the slider reports IsClick, so a drag across the strip
                // does not pick a server.
                if(GUI.Button(new Rect(guiRes.rects[1].x + x, guiRes.rects[1].y + y, guiRes.rects[1].width, guiRes.rects[1].height), string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControlLast.IsClick)
                {
                    isAll = false;
                    isLast = true;
                    // Clearing indexAll keeps the highlight to one list only, and it makes the
                    // next click in the other list select first.
                    indexAll = -1;
                    wantSelectIndex = i;
                    wantSelectServer = lastServers[i];
                    GUIEvent(3);
                    
                    //选中框,设置其他界面默认无选中

                }

                //选中框要后画

                if (indexLast>=0)
                {
                    //选中背景框
                    if ( indexLast == i)
                    {
                        // The highlight is drawn after the tile and its button, so it sits on top
                        // of them.
                        GUI.DrawTexture(new Rect(guiRes.rects[36].x + x, guiRes.rects[36].y + y, guiRes.rects[36].width, guiRes.rects[36].height), guiRes.images[12]);
                    }
                }

            }
            GUI.EndGroup();
            GUI.EndGroup();
        }

        if (lAllServers != null)
        {
            GUI.BeginGroup(guiRes.rects[64]);
            // The inner group is as tall as every row and is moved up by fSliderYALL inside the
            // clipping outer group.
            GUI.BeginGroup(new Rect(0, fSliderYALL, guiRes.rects[64].width, fTotalHeightALL));

            for (int i = 0; i < lAllServers.Count; i++)
            {
                if (lAllServers[i] == null)
                {
                    continue;
                }

                // Column is i % 3 and row is (i - i % 3) / 3. Example: i = 4 gives column 1 and
                // row 1, so x = one cell width - rects[64].x and y = one cell height -
                // rects[64].y.
                float x = i % 3 * guiRes.rects[22].width - guiRes.rects[64].x;
                float y = (i - i % 3) / 3 * guiRes.rects[22].height - guiRes.rects[64].y;

                //绘制背景
                Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[8].x + x, guiRes.rects[8].y + y, guiRes.rects[8].width, guiRes.rects[8].height), guiRes.images[8], 10);

                //绘制服务器名字
                GUI.Label(new Rect(guiRes.rects[15].x + x, guiRes.rects[15].y + y, guiRes.rects[15].width, guiRes.rects[15].height), lAllServers[i].name, CommonText.str18leftStyles[10]);
                //绘制服务器状态

                if (lAllServers[i].status == 10)
                {
                    GUI.Label(new Rect(guiRes.rects[32].x + x, guiRes.rects[32].y + y, guiRes.rects[32].width, guiRes.rects[32].height), "(维护)", CommonText.str18leftStyles[9]);  
                }
                else if (lAllServers[i].status == 0)
                {
                    GUI.Label(new Rect(guiRes.rects[32].x + x, guiRes.rects[32].y + y, guiRes.rects[32].width, guiRes.rects[32].height), "(良好)", CommonText.str18leftStyles[10]);
                }
                else if (lAllServers[i].status == 1)
                {
                    GUI.Label(new Rect(guiRes.rects[32].x + x, guiRes.rects[32].y + y, guiRes.rects[32].width, guiRes.rects[32].height), "(正常)", CommonText.str18leftStyles[14]);
                }
                else if (lAllServers[i].status == 2)
                {
                    GUI.Label(new Rect(guiRes.rects[32].x + x, guiRes.rects[32].y + y, guiRes.rects[32].width, guiRes.rects[32].height), "(爆满)", CommonText.str18leftStyles[7]);
                }
                
                
                
                
                //绘制标记
                if (lAllServers[i].type == 0)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[33].x + x, guiRes.rects[33].y + y, guiRes.rects[33].width, guiRes.rects[33].height), guiRes.images[33]);
                }
                else if (lAllServers[i].type == 1)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[73].x + x, guiRes.rects[73].y + y, guiRes.rects[73].width, guiRes.rects[73].height), guiRes.images[73]);
                }

                // The grid click is gated on sliderControlALL.IsClick, as the strip is.
                if (GUI.Button(new Rect(guiRes.rects[12].x + x, guiRes.rects[12].y + y, guiRes.rects[12].width, guiRes.rects[12].height), string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControlALL.IsClick)
                {
                    isAll = true;
                    isLast = false;
                    indexLast = -1;
                    wantSelectIndex = i;
                    wantSelectServer = lAllServers[i];
                    GUIEvent(3);                 
                }

                //放到最后绘制
                if (indexAll >= 0 )
                {
                    //选中背景框
                    if (indexAll == i)
                    {
                        // The grid highlight uses the tile's own rects[12] bounds and is drawn
                        // last for each tile.
                        GUI.DrawTexture(new Rect(guiRes.rects[12].x + x, guiRes.rects[12].y + y, guiRes.rects[12].width, guiRes.rects[12].height), guiRes.images[12]);
                    }
                }


            }
            GUI.EndGroup();
            GUI.EndGroup();
        }

        // The bar and its track are drawn only when the slider reports that the content is larger
        // than the view.
        if (sliderControlALL.IsNeedDrawBar)//如果需要显示滑动条
        {
            GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);
            MyGUI.Label(sliderControlALL.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle, 1);
        }


        //添加按钮
        if (MyGUI.Button(guiRes.rects[10], "进入游戏", CommonStyle.buttonStyle))
        {
            // Event 1 connects to selectServer, the default or the last tile chosen with a first
            // click.
            GUIEvent(1);
            return;
        }

        if (GUI.Button(guiRes.rects[16], string.Empty, CommonStyle.returnButtonStyle))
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
            // Goes back by closing everything and reopening the first-choice screen with false, so
            // the notice window is not reopened.
            Control.guiManager.CloseAllGUI();
            ServerFirstChoiceGUI gui = new ServerFirstChoiceGUI(false);
            Control.guiManager.OpenGUI(gui);
        }
        else if (eventType == 1)
        {
            if (selectServer != null)
            {
                tips_info_gui = new TipsInfoGUI(20.0f, "正在连接服务器...", true);
                Control.guiManager.OpenGUI(tips_info_gui);
                Control.netManager.ConnectServer(selectServer.ip, selectServer.port);
            }
        }
        else if (eventType == 3)
        {
            
            //点击自已需要进服
            if (isLast)
            {
                if(indexLast != wantSelectIndex)
                {
                    indexLast = wantSelectIndex;
                    selectServer = wantSelectServer;
                }
                else
                {
                    if (selectServer != null)
                    {
                        tips_info_gui = new TipsInfoGUI(20.0f, "正在连接服务器...", true);
                        Control.guiManager.OpenGUI(tips_info_gui);
                        Control.netManager.ConnectServer(selectServer.ip, selectServer.port);
                    }
                }
            }
            else if (isAll)
            {
                if(indexAll != wantSelectIndex)
                {
                    indexAll = wantSelectIndex;
                    selectServer = wantSelectServer;
                }
                else
                {
                    if (selectServer != null)
                    {
                        tips_info_gui = new TipsInfoGUI(20.0f, "正在连接服务器...", true);
                        Control.guiManager.OpenGUI(tips_info_gui);
                        Control.netManager.ConnectServer(selectServer.ip, selectServer.port);
                    }
                }
            }
                                                         
        }

    }

    public void SetFoucs(bool ok)
    {
        // Focus is passed on to both sliders, so scrolling stops along with clicks.
        this.gdata.isFocus = ok;

        if (sliderControlALL != null)
            sliderControlALL.SetFoucs(ok);
        if (sliderControlLast != null)
            sliderControlLast.SetFoucs(ok);
    }

    public void DrawServerLists(int i)
    {
    }

    private void SetServerList(ServerInfo[] allServer,int lastLoginID)
    {
        // lAllServers is always non-null after this call, and it stays empty when the input is
        // null.
        lAllServers = new List<ServerInfo>();
        if (allServer == null)
        {
            return;
        }

        for (int i = 0; i < allServer.Length; i++)
        {
            if(allServer[i] == null)
            {
                continue;
            }

            lAllServers.Add(allServer[i]);        
        }

        // The default is chosen from the raw array, not from the filtered list, with the same
        // priority as ServerFirstChoiceGUI.SetServerList.
        selectServer = null;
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

    private void SetLastServerList(ServerInfo[] lastServerList)
    {
        // Keeps only non-null entries, in their given order, and logs each kept name.
        lastServers = new List<ServerInfo>();
        if(lastServerList == null)
        {
            return;
        }

        for (int i = 0; i < lastServerList.Length; i++)
        {
            if (lastServerList[i] == null)
            {
                continue;
            }

            lastServers.Add(lastServerList[i]);
        }

        foreach(ServerInfo srv in lastServers)
        {
            Debuger.Log("--->最近登录服务器名称： " + srv.name);
        }
    }
}
