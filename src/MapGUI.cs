/*
 * Draws a map window anchored to the bottom of the screen. It shows the current scene's map
 * picture, scrolled to keep the local player near the centre, with markers for path dots, jump
 * points, towers, collectables, NPCs, monsters and players. It also offers a legend mode, a
 * two-level target list and a rendered NPC model. The constructor copies scene and picture sizes
 * from the scene's MiniMap, and Init must run afterwards because it may rescale the picture size
 * and builds every resource the other methods read. During Draw, CalcDrawPos sets the offsets ox
 * and oy; Action uses them on the next click to turn a picture pixel back into a world point for
 * waypoint travel.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

public class MapGUI : IGUI
{
	/// <summary>
	/// Window state read by the GUI manager; Close sets it to null, which makes Action and Draw do
	/// nothing.
	/// </summary>
	private GuiData gdata;
    private GUIResource guiRes;
    private MiniMap minimap;
    /// <summary>
    /// Size of the map viewport, taken from rects[3] in Init; CalcDrawPos scrolls the picture
    /// inside it.
    /// </summary>
    private int displayWidth;
    private int displayHeight;
    private float sceneWidth;
    private float sceneHeight;
    /// <summary>
    /// Size in pixels at which the map picture is drawn, copied from the MiniMap and possibly
    /// enlarged by Init; every world-to-picture conversion divides by these.
    /// </summary>
    private float mapPicWidth;
    private float mapPicHeight;
    /// <summary>
    /// Offset of the map picture inside the viewport, written by CalcDrawPos during Draw; Action
    /// maps clicks with the value from the last drawn frame, and DrawObject adds it to every
    /// marker.
    /// </summary>
    private float ox;
    private float oy;
    /// <summary>
    /// Intermediate offsets worked out by CalcDrawPos before being copied into ox and oy.
    /// </summary>
    private float cx;
    private float cy;
    /// <summary>
    /// Local player's position on the map picture; it keeps the previous frame's value when the
    /// MiniMap has no player transform.
    /// </summary>
    private float px;
    private float py;
    /// <summary>
    /// Label offsets and width, scaled by Utils.fightGUIScale in Init.
    /// </summary>
    private float X_28;
    private float X_20;
    private float X_100;
    DrawTwoLevelBtnList dtlbl;
    /// <summary>
    /// When true the window shows the icon legend instead of the map, and clicks on the map area
    /// are ignored.
    /// </summary>
    private bool isShowDes = false;
    private GUIStyle guiStyle1;
    private GUIStyle guiStyle2;

    // 展示NPC的模型
    private ModelView modelView;
    /// <summary>
    /// model_file is the asset currently loaded into modelView and pre_model_file the one wanted;
    /// Action compares them each focused frame to load, swap or unload.
    /// </summary>
    private string model_file = null;
    private string pre_model_file = null;

    /// <summary>
    /// Reads the scene manager's current MiniMap, so the window has to be created after that
    /// MiniMap exists.
    /// </summary>
    public MapGUI()
    {
        minimap = Control.sceneManager.miniMap;
        sceneWidth = minimap.sceneWidth;
        sceneHeight = minimap.sceneHeight;
        mapPicWidth = minimap.mapPicWidth;
        mapPicHeight = minimap.mapPicHeight;
    }

    public void SetGUIResourceList()
    {
        // Registers the resource that Init creates, so Init must have run first.
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
		gdata = new GuiData();
        gdata.id = GUIDef.GUI_MapGUI;
        gdata.isShow = false;
        gdata.isShowBlack = true;
        guiRes = new GUIResource("MapGUI", true);
        gdata.x = (int)guiRes.ox;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Bottom-anchors the window: its top edge is the screen height minus the window height.
        gdata.y = Screen.height - gdata.height;
        displayWidth = (int)guiRes.rects[3].width;
        displayHeight = (int)guiRes.rects[3].height;
        // A viewport taller than the picture scales the picture up to the viewport height, keeping
        // its aspect ratio; a 600x400 picture in a 500-high viewport gets ratio 0.8 and becomes
        // 750x500.
        if (displayHeight > mapPicHeight)
        {
            float ratio = mapPicHeight / displayHeight;
            mapPicHeight = displayHeight;
            mapPicWidth = mapPicWidth / ratio;
        }
        X_28 = 28 * Utils.fightGUIScale;
        X_20 = 20 * Utils.fightGUIScale;
        X_100 = 100 * Utils.fightGUIScale;

        // The lists are built from the scene's data at Init time and are not refreshed later in
        // this class.
        List<TwoLevelBtn> list = GetFunctionBtns();
        // Two styles handed to the two-level list: one centred at size 24, one left-aligned at
        // size 20, each with its own normal and pressed backgrounds.
        guiStyle1 = new GUIStyle();
        guiStyle1.normal.textColor = CommonText.textColors[0];
        guiStyle1.normal.background = guiRes.images[4];
        guiStyle1.active.background = guiRes.images[5];
        guiStyle1.alignment = TextAnchor.MiddleCenter;
        guiStyle1.font = CommonFont.commonFont;
        guiStyle1.fontSize = CommonFont.Size24;

        guiStyle2 = new GUIStyle();
        guiStyle2.normal.textColor = CommonText.textColors[0];
        guiStyle2.normal.background = guiRes.images[7];
        guiStyle2.active.background = guiRes.images[6];
        guiStyle2.alignment = TextAnchor.MiddleLeft;
        guiStyle2.font = CommonFont.commonFont;
        guiStyle2.fontSize = CommonFont.Size20;

        dtlbl = new DrawTwoLevelBtnList(this, guiRes.rects[2], guiRes.rects[8],
            new MapTwoLevelBtnEvent(), list, guiStyle1, guiStyle2, false);

        // Model preview rendered into a 1024x1024 buffer and shown at rects[20] by Window.
        modelView = new ModelView(guiRes.rects[20], null, 0.5f, ViewMode.RenderBufferMode, 0.7f, 1024, 1024);
        // Only records the wanted model; the load itself happens in the first focused Action.
        pre_model_file = "npc_guanliyuan";
    }

	/// <summary>
	/// Top-level entries with IDs 1 to 4 for NPCs, docking points, jump points and monsters, each
	/// holding an id-to-name map of second-level entries.
	/// </summary>
	private List<TwoLevelBtn> GetFunctionBtns()
	{
		List<TwoLevelBtn> list = new List<TwoLevelBtn>();
		
		TwoLevelBtn btn = new TwoLevelBtn();
		btn.iFirstLevelID = 1;
		btn.strFirstLevelName = "NPC";
		btn.dicSecondLevelBtn = GetNPCs();
		list.Add(btn);
		
		TwoLevelBtn btn2 = new TwoLevelBtn();
		btn2.iFirstLevelID = 2;
		btn2.strFirstLevelName = "停泊点";
		btn2.dicSecondLevelBtn = GetFlightTransmitPoint();
		list.Add(btn2);
		
		TwoLevelBtn btn3 = new TwoLevelBtn();
		btn3.iFirstLevelID = 3;
		btn3.strFirstLevelName = "跳转点";
		btn3.dicSecondLevelBtn = GetJumpTransmitPoint();
		list.Add(btn3);
		
		TwoLevelBtn btn4 = new TwoLevelBtn();
		btn4.iFirstLevelID = 4;
		btn4.strFirstLevelName = "怪物";
		btn4.dicSecondLevelBtn = GetMonsters();
		list.Add(btn4);
		
		return list;
	}
	
	/// <summary>
	/// Every NPC known to the NPC manager, keyed by its id cast to int, with a full-width space
	/// before each name; Dictionary.Add throws if two NPCs share an id.
	/// </summary>
	private Dictionary<int, string> GetNPCs()
	{
		Dictionary<int, string> dic = new Dictionary<int, string>();
		foreach (NPCState ns in Control.npcManager.allNS.Values)
		{
			dic.Add((int)(ns.npc.id), "　" + ns.npc.name);
		}
		return dic;
	}
	
	/// <summary>
	/// Docking points of the scene with the current iBaseId; a null list from TransmitManager gives
	/// an empty map.
	/// </summary>
	private Dictionary<int, string> GetFlightTransmitPoint()
	{
		Dictionary<int, string> dic = new Dictionary<int, string>();
		List<TransmitPoint> list = TransmitManager.GetFlightTransmitPointInScene(SceneManager.sceneCore.iBaseId);
		if (null != list)
		{
			foreach (TransmitPoint tp in list)
			{
				dic.Add(tp.id, "　" + tp.name);
			}
		}
		return dic;
	}
	
	/// <summary>
	/// Same as the docking list, but for jump points.
	/// </summary>
	private Dictionary<int, string> GetJumpTransmitPoint()
	{
		Dictionary<int, string> dic = new Dictionary<int, string>();
		List<TransmitPoint> list = TransmitManager.GetJumpTransmitPointInScene(SceneManager.sceneCore.iBaseId);
		if (null != list)
		{
			foreach (TransmitPoint tp in list)
			{
				dic.Add(tp.id, "　" + tp.name);
			}
		}
		return dic;
	}
	
	/// <summary>
	/// Keeps only monster tracks whose guanqiaId matches the current scene's iBaseId.
	/// </summary>
	private Dictionary<int, string> GetMonsters()
	{
		Dictionary<int, string> dic = new Dictionary<int, string>();
		foreach (MonsterTrack tp in TransmitManager.monsterTracks.Values)
		{
			if (tp.guanqiaId == SceneManager.sceneCore.iBaseId)
				dic.Add(tp.id, "　" + tp.monsterName);
		}
		return dic;
	}

    /// <summary>
    /// Only makes the window visible; gdata must already exist from Init.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// Frees the resource, the list and any loaded model; gdata becomes null, so Action and Draw do
    /// nothing afterwards.
    /// </summary>
    public void Close()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        minimap = null;
        guiStyle1 = null;
        guiStyle2 = null;
        if (dtlbl != null)
        {
            dtlbl.Free();
            dtlbl = null;
        }
        if (model_file != null)
        {
            // Destroys the model instance returned by SetModel(null) and unloads its asset before
            // modelView itself is freed.
            GameObject.DestroyImmediate(modelView.SetModel(null));
            AssetManager.Instance.UnLoadAsset(model_file, false);
            model_file = null;
        }
        modelView.Free();
    }

    public void Action()
    {
        // Clicks, list input and model updates run only while the window is shown and has focus.
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
            if (!isShowDes && Control.inputManager.GetMouseButtonDown(0))
            {
                // Click position relative to the map area. The horizontal scroll offset ox and
                // the vertical offset oy are both subtracted.
                float mx = mousePos.x - gdata.x - guiRes.rects[3].x - ox;
                float my = mousePos.y - gdata.y - guiRes.rects[3].y - oy;
                // Only clicks inside the drawn picture count; with ox = -300, a click 100 px into
                // the viewport gives mx = 400 on the picture.
                if (mx > 0 && my > 0 && mx < mapPicWidth && my < mapPicHeight)
                {
                    float vx, vz;
                    // Turns the picture pixel back into world X and Z; the goal's height is left
                    // at 0.
                    GetImageXYReversion(mx, my, out vx, out vz);
                    Control.playerManager.WaypontToGoal(new Vector3(vx, 0, vz));
                }
            }

            if (dtlbl != null)
            {
                dtlbl.Action();
            }

            // If nothing is loaded and a model is requested, it loads; if the request is cleared,
            // the old model is unloaded; if a different name is requested, the old one is unloaded
            // and the new one loaded. Equal names leave the model alone.
            if (model_file == null)
            {
                if (pre_model_file != null)
                {
                    model_file = pre_model_file;
                    AssetManager.Instance.LoadAsset(new TransmitManager.LoadNPCForMap(model_file, modelView), null);
                }
            }
            else
            {
                if (pre_model_file == null)
                {
                    GameObject.DestroyImmediate(modelView.SetModel(null));
                    AssetManager.Instance.UnLoadAsset(model_file, false);
                    model_file = null;
                }
                else
                {
                    if (!model_file.Equals(pre_model_file))
                    {
                        GameObject.DestroyImmediate(modelView.SetModel(null));
                        AssetManager.Instance.UnLoadAsset(model_file, false);
                        model_file = pre_model_file;
                        AssetManager.Instance.LoadAsset(new TransmitManager.LoadNPCForMap(model_file, modelView), null);
                    }
                }
            }
            // Runs every focused frame, whether or not a model is loaded.
            modelView.Update();
        }
    }

    public void Draw()
    {
        if (null != gdata && gdata.isShow)
        {
            // The group makes every position in Window relative to the window's top-left corner.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

	private void Window(int windowID)
	{
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);

        // Legend mode replaces the map with each marker icon and its label.
        if (isShowDes)
        {
            GUI.DrawTexture(guiRes.rects[26], CommonTexture2.playerLogo);
            MyGUI.Label(guiRes.rects[29], "玩家", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[25], CommonTexture2.normalNpcLogo);
            MyGUI.Label(guiRes.rects[30], "NPC", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[13], CommonTexture2.eliteMonsterLogo);
            MyGUI.Label(guiRes.rects[31], "精英怪物", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[17], CommonTexture2.normalMonsterLogo);
            MyGUI.Label(guiRes.rects[32], "普通怪物", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[24], CommonTexture2.teamLogo);
            MyGUI.Label(guiRes.rects[33], "非敌方玩家、非敌对阵营", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[23], CommonTexture2.enemyLogo);
            MyGUI.Label(guiRes.rects[34], "敌方玩家、敌对阵营", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[11], CommonTexture2.bossLogo);
            MyGUI.Label(guiRes.rects[35], "BOSS", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[15], CommonTexture2.taskNpcLogo[0]);
            MyGUI.Label(guiRes.rects[36], "任务NPC", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[14], CommonTexture2.taskNpcLogo[1]);
            MyGUI.Label(guiRes.rects[37], "任务NPC", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[18], CommonTexture2.collectLogo);
            MyGUI.Label(guiRes.rects[38], "采集物", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[28], CommonTexture2.worldBossLogo);
            MyGUI.Label(guiRes.rects[39], "世界BOSS", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[16], CommonTexture2.migrateLogo);
            MyGUI.Label(guiRes.rects[40], "停泊点、跳转点", CommonText.str20leftStyles[0]);
			GUI.DrawTexture(guiRes.rects[27], CommonTexture2.towerLogo);
            MyGUI.Label(guiRes.rects[41], "防御塔", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[22], CommonTexture2.fishingSpotLogo);
            MyGUI.Label(guiRes.rects[42], "钓鱼点", CommonText.str20leftStyles[0]);
            MyGUI.Label(guiRes.rects[9], "领航员：", CommonText.str20uppercenterStyles[0]);
            GUI.Label(guiRes.rects[19], "这些就是地图上各种标识的含义，要记住哦！再次点击<color=yellow>[?]</color>可退出查看。", CommonText.str20upperleftStyles[0]);
        }
        else
        {
            // Offsets must be current before the picture and markers are drawn, since both use ox
            // and oy.
            CalcDrawPos();
            // This group clips the scrolled picture to the viewport and makes marker positions
            // relative to it.
            GUI.BeginGroup(guiRes.rects[3]);
            GUI.DrawTexture(new Rect(ox, oy, mapPicWidth, mapPicHeight), minimap.mapPicture);
            DrawObject();
            GUI.EndGroup();
            MyGUI.Label(guiRes.rects[9], "领航员：", CommonText.str20uppercenterStyles[0]);
            GUI.Label(guiRes.rects[19], "你可以点击展开右侧菜单，选择目标进行追踪；也可以直接点击地图上的位置进行追踪。", CommonText.str20upperleftStyles[0]);
        }
        // Returns at once, so nothing more is drawn in the frame the window closes.
        if (GUI.Button(guiRes.rects[46], string.Empty, CommonStyle.buttonStyle20))
        {
            GUIEvent((int)EGuiEvent.Close);
            return;
        }
        // The coordinate-sharing button appears only when PlayerManager.isInScene is set or the
        // scene is wild.
        if (PlayerManager.isInScene || SceneManager.sceneCore.eSceneType == ESceneType.EWild)
        {
            if (MyGUI.Button(guiRes.rects[44], "发送坐标", CommonStyle.buttonStyle11))
            {
                GUIEvent((int)EGuiEvent.Event3);
            }
        }
        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
        // Empty-styled button that toggles legend mode through Event2.
        if (MyGUI.Button(guiRes.rects[45], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent((int)EGuiEvent.Event2);
        }

        // The world button shows only in EScene and EWild scenes; it returns because Event1 closes
        // this window.
        if (SceneManager.sceneCore.eSceneType == ESceneType.EScene
            || SceneManager.sceneCore.eSceneType == ESceneType.EWild)
        {
            if (MyGUI.Button(guiRes.rects[21], "世界", CommonStyle.buttonStyle))
            {
                GUIEvent((int)EGuiEvent.Event1);
                return;
            }
        }

        if (dtlbl != null)
        {
            dtlbl.Draw();
        }

        // The preview is drawn only once the render target exists and a model has been set, so
        // nothing shows while it loads.
        if (modelView != null && modelView.RenderTarget != null && modelView.Model() != null)
        {
            GUI.DrawTexture(guiRes.rects[20], modelView.RenderTarget);
        }
	}

	public int CurrentClickButton()
	{
		return 0;
	}

    public void DrawHintBox(Rect targetposition, bool showme, HintType type){ }

	public GuiData GetGUIData()
	{
        return gdata;
	}

    /// <summary>
    /// A filterEvent of -1 lets every event through; any other value lets only that event pass. The
    /// event type is recorded on the manager even without focus, but only a focused window acts on
    /// it.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (gdata.filterEvent != -1 &&
            gdata.filterEvent != eventType)
            return;

        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus)
            return;

        switch ((EGuiEvent)eventType)
        {
            case EGuiEvent.Close:
                Control.guiManager.CloseGUI();
                break;
			case EGuiEvent.Event1:
	                // Replaces this map with a PilotGUI window.
	                Control.guiManager.CloseGUI(GUIDef.GUI_MapGUI);
	                Control.guiManager.OpenGUI(new PilotGUI(0, 0));
				break;
            case EGuiEvent.Event2:
                if (isShowDes)
                {
                    isShowDes = false;
                }
                else
                {
                    isShowDes = true;
                }
                break;
            // Converts the player's world X and Z with Utils.CoordinateConversion, puts a
            // coordinate entry for the current scene into the chat input, switches to the world
            // channel and opens the chat window.
            case EGuiEvent.Event3:
                float x, y;
                Utils.CoordinateConversion(PlayerManager.playerPos.CurrPosition.x,
                    PlayerManager.playerPos.CurrPosition.z, out x, out y);
                ChatMainGUI.Instance.InputContent =
                    ChatSystemGUI.RegistCoordInfo(SceneManager.sceneCore.iBaseId,
                    SceneManager.sceneCore.strName, new Vector3(x, 0, y));
                ChatMainGUI.Instance.SetChannel(ChatMessageChannel.EMSGTYPE_WORLD);
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
        }
    }

	public void SetFoucs(bool ok)
	{
        gdata.isFocus = ok;
	}

	/// <summary>
	/// Converts world X/Z to picture pixels, flipping Z because picture y grows downward. With a
	/// 1000x1000 scene and a 500x500 picture, world (200, 800) gives vy = 200 and the result (100,
	/// 100). The out parameters cx and cy shadow the fields of the same name, so only the caller's
	/// variables change.
	/// </summary>
	private void GetImageXY(float x, float y, out float cx, out float cy)
	{
        float vy = sceneHeight - y;
        cx = mapPicWidth / sceneWidth * x;
        cy = mapPicHeight / sceneHeight * vy;
	}

    /// <summary>
    /// Inverse of GetImageXY: in the same example, picture (100, 100) gives back world (200, 800).
    /// It also writes only its out parameters, not the fields.
    /// </summary>
    private void GetImageXYReversion(float x, float y, out float cx, out float cy)
    {
        cx = sceneWidth * x / mapPicWidth;
        cy = sceneHeight - sceneHeight * y / mapPicHeight;
    }

    /// <summary>
    /// Scrolls so the player sits at the viewport centre, clamped so no edge of the picture pulls
    /// inside the viewport. With displayWidth 400 and mapPicWidth 1000: px 100 gives cx 0, px 500
    /// gives -300 (player at 200, the centre), and px 900 gives -600 (right edges aligned).
    /// displayWidth / 2 is integer division.
    /// </summary>
    private void CalcDrawPos()
    {
        if (minimap.playerPos != null)
        {
            GetImageXY(minimap.playerPos.position.x, minimap.playerPos.position.z, out px, out py);
        }
        if (px <= displayWidth / 2)
        {
            cx = 0;
        }
        else if (px > displayWidth / 2 && px < mapPicWidth - displayWidth / 2)
        {
            cx = -(px - displayWidth / 2);
        }
        else
        {
            cx = -(mapPicWidth - displayWidth);
        }

        if (py <= displayHeight / 2)
        {
            cy = 0;
        }
        else if (py > displayHeight / 2 && py < mapPicHeight - displayHeight / 2)
        {
            cy = -(py - displayHeight / 2);
        }
        else
        {
            cy = -(mapPicHeight - displayHeight);
        }
        // A picture narrower or shorter than the viewport is centred instead, with a positive
        // offset that overrides the scroll above; 300 wide in 400 gives cx 50.
        if (displayWidth > mapPicWidth)
        {
            cx = (displayWidth - mapPicWidth) / 2;
        }
        if (displayHeight > mapPicHeight)
        {
            cy = (displayHeight - mapPicHeight) / 2;
        }
        ox = cx;
        oy = cy;
    }

    /// <summary>
    /// Draws each marker at its picture position plus ox/oy, centred on the point by subtracting
    /// half the texture size. Draw order sets stacking: path dots go first and the player arrow
    /// last, on top.
    /// </summary>
    private void DrawObject()
    {
        if (PlayerManager.playerState.CurrNavPathPoint != null)
        {
            foreach (Vector3 v in PlayerManager.playerState.CurrNavPathPoint)
            {
                float x, y;
                GetImageXY(v.x, v.z, out x, out y);
                x = ox + x;
                y = oy + y;
                GUI.DrawTexture(new Rect(x - CommonTexture2.pathDotWidth / 2,
                    y - CommonTexture2.pathDotHeight / 2,
                    CommonTexture2.pathDotWidth, CommonTexture2.pathDotHeight),
                        CommonTexture2.pathDotLogo);
            }
        }

        if (minimap.jumpPoints != null)
        {
            for (int i = 0; i < minimap.jumpPoints.Count; i++)
            {
                float x, y;
                GetImageXY(minimap.jumpPoints[i].x, minimap.jumpPoints[i].z, out x, out y);
                x = ox + x;
                y = oy + y;
                GUI.DrawTexture(new Rect(x - CommonTexture2.migrateLogoWidth / 2,
                    y - CommonTexture2.migrateLogoHeight / 2,
                    CommonTexture2.migrateLogoWidth, CommonTexture2.migrateLogoHeight),
                        CommonTexture2.migrateLogo);
            }
        }
		
		if (minimap.towers != null)
		{
			for (int i = 0; i < minimap.towers.Count; i++)
			{
				// Null entries and entries without a GameObject are skipped.
				GameObject go =  minimap.towers[i] != null ? minimap.towers[i].GameObject : null;
				if (go != null)
				{
	                float x, y;
	                GetImageXY(go.transform.position.x, go.transform.position.z, out x, out y);
	                x = ox + x;
	                y = oy + y;
	                GUI.DrawTexture(new Rect(x - CommonTexture2.towerLogoWidth / 2,
	                    y - CommonTexture2.towerLogoHeight / 2,
	                     CommonTexture2.towerLogoWidth, CommonTexture2.towerLogoHeight),
	                        CommonTexture2.towerLogo);
				}
			}
		}

        if (minimap.collects != null)
        {
            for (int i = 0; i < minimap.collects.Count; i++)
            {
                float x, y;
                GetImageXY(minimap.collects[i].x, minimap.collects[i].z, out x, out y);
                x = ox + x;
                y = oy + y;
                GUI.DrawTexture(new Rect(x - CommonTexture2.collectLogoWidth / 2,
                    y - CommonTexture2.collectLogoHeight / 2,
                     CommonTexture2.collectLogoWidth, CommonTexture2.collectLogoHeight),
                        CommonTexture2.collectLogo);
            }
        }

        if (minimap.npcs != null)
        {
            for (int i = 0; i < minimap.npcs.Count; i++)
            {
                NPCState ns = minimap.npcs[i];
                GameObject go = ns.gameObject;
                if (go != null)
                {
                    float x, y;
                    GetImageXY(go.transform.position.x, go.transform.position.z, out x, out y);
                    x += ox;
                    y += oy;

                    // A positive headTaskStatus picks taskNpcLogo[headTaskStatus - 1], so 1 uses
                    // index 0 and 2 uses index 1; this happens only when PlayerManager.isInScene
                    // is set.
                    if (minimap.npcs[i].npc.headTaskStatus > 0 && PlayerManager.isInScene)
                    {
                        int id = minimap.npcs[i].npc.headTaskStatus - 1;
                        GUI.DrawTexture(new Rect(x - CommonTexture2.taskNpcLogo[id].width / 2,
                            y - CommonTexture2.taskNpcLogo[id].height / 2,
                            CommonTexture2.taskNpcLogo[id].width, CommonTexture2.taskNpcLogo[id].height),
                            CommonTexture2.taskNpcLogo[id]);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(x - CommonTexture2.normalNpcLogoWidth / 2,
                            y - CommonTexture2.normalNpcLogoHeight / 2,
                            CommonTexture2.normalNpcLogoWidth, CommonTexture2.normalNpcLogoHeight),
                            CommonTexture2.normalNpcLogo);
                    }
                    
                    // The label is 18 px per character, centred on the icon and raised by X_28; a
                    // 4-character name gives 72 px starting 36 px left of the point.
                    int nwidth = ns.npc.name.Length * 18;
                    int swidth = nwidth / 2;
                    MyGUI.Label(new Rect(x - swidth, y - X_28, nwidth, X_20), ns.npc.name, CommonText.str14middleStyles[0]);
                }
            }
        }

        if (minimap.monsters != null)
        {
            for (int i = 0; i < minimap.monsters.Count; i++)
            {
				GameObject go = minimap.monsters[i] != null ? minimap.monsters[i].GameObject : null;
                if (go != null)
                {
                    float x, y;
                    GetImageXY(go.transform.position.x, go.transform.position.z, out x, out y);
                    x = ox + x;
                    y = oy + y;
                    // iSmallType 1 is normal, 2 elite, 3 boss and 4 world boss; any other value
                    // draws nothing. Both boss kinds also get a name label.
                    switch (minimap.monsters[i].iSmallType)
                    {
                        case 1:
                            GUI.DrawTexture(new Rect(x - CommonTexture2.normalMonsterLogoWidth / 2,
                                y - CommonTexture2.normalMonsterLogoHeight / 2,
                                CommonTexture2.normalMonsterLogoWidth, CommonTexture2.normalMonsterLogoHeight),
                                CommonTexture2.normalMonsterLogo);
                            break;
                        case 2:
                            GUI.DrawTexture(new Rect(x - CommonTexture2.eliteMonsterLogoWidth / 2,
                                y - CommonTexture2.eliteMonsterLogoHeight / 2,
                                CommonTexture2.eliteMonsterLogoWidth, CommonTexture2.eliteMonsterLogoHeight),
                                CommonTexture2.eliteMonsterLogo);
                            break;
                        case 3:
                            GUI.DrawTexture(new Rect(x - CommonTexture2.bossLogoWidth / 2,
                                y - CommonTexture2.bossLogoHeight / 2,
                                CommonTexture2.bossLogoWidth, CommonTexture2.bossLogoHeight),
                                CommonTexture2.bossLogo);
                            // The left edge is shifted by half of 18 px per character, while the
                            // label width is X_100.
                            int bnwidth = minimap.monsters[i].strName.Length * 18;
                            int bswidth = bnwidth / 2;
                            MyGUI.Label(new Rect(x - bswidth, y - X_20, X_100, X_20), minimap.monsters[i].strName, CommonText.str16middleStyles[0]);
                            break;
                        case 4:
                            GUI.DrawTexture(new Rect(x - CommonTexture2.worldBossLogoWidth / 2,
                                y - CommonTexture2.worldBossLogoHeight / 2,
                                CommonTexture2.worldBossLogoWidth, CommonTexture2.worldBossLogoHeight),
                                CommonTexture2.worldBossLogo);
                            int wnwidth = minimap.monsters[i].strName.Length * 18;
                            int wswidth = wnwidth / 2;
                            MyGUI.Label(new Rect(x - wswidth, y - X_20, X_100, X_20), minimap.monsters[i].strName, CommonText.str16middleStyles[0]);
                            break;
                    }
                }
            }
        }

        if (null != minimap.players)
        {
            for (int i = 0; i < minimap.players.Count; ++i)
            {
                DomeUnitCore ply = minimap.players[i];
                if (null == ply)
                    continue;

				GameObject go = ply.GameObject;
				if (go != null)
				{
	                float x, y;
	                GetImageXY(go.transform.position.x, go.transform.position.z, out x, out y);
	                x = ox + x;
	                y = oy + y;

                    // In wild scenes players are marked by camp: camp 0 is neutral, the local
                    // player's camp is friendly, any other is enemy. Elsewhere, with isInScene
                    // set, every player except the local one gets the other-player icon; otherwise
                    // team members get the team icon and the rest the enemy icon.
                    if (SceneManager.sceneCore.eSceneType == ESceneType.EWild)
                    {
                        short camp = minimap.players[i].bCamp;

                        if (0 == camp)
                        {
                            GUI.DrawTexture(new Rect(x - CommonTexture2.neutralLogoWidth / 2,
                                y - CommonTexture2.neutralLogoHeight / 2,
                                CommonTexture2.neutralLogoWidth, CommonTexture2.neutralLogoHeight),
                                CommonTexture2.neutralLogo);
                        }
                        else
                        {
                            if (PlayerManager.player.bCamp == minimap.players[i].bCamp)
                            {
                                GUI.DrawTexture(new Rect(x - CommonTexture2.campLogoWidth / 2,
                                y - CommonTexture2.campLogoHeight / 2,
                                CommonTexture2.campLogoWidth, CommonTexture2.campLogoHeight),
                                CommonTexture2.campLogo);
                            }
                            else
                            {
                                GUI.DrawTexture(new Rect(x - CommonTexture2.enemyCampLogoWidth / 2,
                                y - CommonTexture2.enemyCampLogoHeight / 2,
                                CommonTexture2.enemyCampLogoWidth, CommonTexture2.enemyCampLogoHeight),
                                CommonTexture2.enemyCampLogo);
                            }                            
                        }
                    }
                    else if (PlayerManager.isInScene)
                    {
                        if (minimap.players[i].iRealId != SceneManager.sceneCore.LocalPlayerId)
                        {
                            GUI.DrawTexture(new Rect(x - CommonTexture2.otherPlayerLogoWidth / 2,
                                y - CommonTexture2.otherPlayerLogoHeight / 2,
                                CommonTexture2.otherPlayerLogoWidth, CommonTexture2.otherPlayerLogoHeight),
                                CommonTexture2.otherPlayerLogo);
                        }
                    }
                    else if (minimap.players[i].iTeamId == PlayerManager.playerState.iTeamId)
                    {
                        GUI.DrawTexture(new Rect(x - CommonTexture2.teamLogoWidth / 2,
                            y - CommonTexture2.teamLogoHeight / 2,
                            CommonTexture2.teamLogoWidth, CommonTexture2.teamLogoHeight),
                            CommonTexture2.teamLogo);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(x - CommonTexture2.enemyLogoWidth / 2,
                            y - CommonTexture2.enemyLogoHeight / 2,
                            CommonTexture2.enemyLogoWidth, CommonTexture2.enemyLogoHeight),
                            CommonTexture2.enemyLogo);
                    }
                }
            }
        }

        // When there is a player transform, the arrow uses the last computed player pixel
        // position and rotates by the player's yaw.
        if (minimap.playerPos != null)
        {
        float vx = px + ox;
        float vy = py + oy;
        Graphics.DrawRotateTexture(new Rect(vx - CommonTexture2.playerLogoWidth / 2,
            vy - CommonTexture2.playerLogoHeight / 2,
            CommonTexture2.playerLogoWidth, CommonTexture2.playerLogoHeight),
            minimap.playerPos.eulerAngles.y, CommonTexture2.playerLogo);
        }
    }
}
