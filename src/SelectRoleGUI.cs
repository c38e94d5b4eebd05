/*
 * Runs the character select screen: a scrollable list of the account's existing roles plus empty
 * rows that open role creation, a 3D model of the highlighted role that turns when dragged, and
 * start, delete and back buttons. Init builds the layout, per-row rects and slider from the layout
 * resource and PlayerManager lists, and Open then picks the model to show through
 * ShowDefaultModel. Each frame Action scrolls the list, rotates the model and pins the camera,
 * while ShowWindow draws the rows and raises events. GUIEvent turns those events into model
 * changes, screen switches or entering the game. curShowIndex, wantoShowIndex and rotateY are
 * shared by these paths, and SetCurSelectRole lets other code move the selection after a delete or
 * create.
 */
using System;
using UnityEngine;

//选择角色界面
public class SelectRoleGUI : IGUI
{
    private GUIResource guiRes;         //GUI资源
    private GuiData gdata;              //GUI数据
    
    /// <summary>
    /// Index into AlreadyCreateRoleList of the shown, highlighted role; -1 when the list is empty.
    /// </summary>
    public int curShowIndex = 0;          //当前显示编号
    /// <summary>
    /// Row clicked in ShowWindow, set just before ShowRoleEvent so that GUIEvent can compare it
    /// with curShowIndex.
    /// </summary>
    private int wantoShowIndex = 0;       //想要显示的编号

    //选择角色底框样式
    private GUIStyle selectRoleBtnUpStyle, selectRoleBtnDownStyle;

    /// <summary>
    /// Number of list rows: three, or the role count when more than three roles exist.
    /// </summary>
    private int iRectLen;
    /// <summary>
    /// Per-row rects built in Init, indexed by row and positioned relative to the list group.
    /// </summary>
    private Rect[] rectBtn;
    private Rect[] rectBtnBg;
    private Rect[] rectIcon;
    private Rect[] rectLevel;
    private Rect[] rectName;
    private Rect[] rectAdd;

    //滑块
    private SliderControl sliderControl;
    /// <summary>
    /// Vertical scroll offset from the slider, used as the y of the inner list group.
    /// </summary>
    private float fSliderY;
    /// <summary>
    /// Full list height: iRectLen rows of rects[25] height.
    /// </summary>
    private float fTotalHeight;

    //左右滑动
    private float rotateY;
    private bool isMouseInSliderArea;//是否在滑块区域
    /// <summary>
    /// Time of the last applied rotation step; drag steps are applied only when more than 0.01
    /// seconds have passed since it.
    /// </summary>
    private float fMouseDownTimeStore;
    /// <summary>
    /// Last mouse position seen during a drag; each step rotates by the x change since this point
    /// and then moves the point to the current position.
    /// </summary>
    private Vector2 posMouseDown;
    /// <summary>
    /// Drag area in screen coordinates: rects[16] offset by the window origin.
    /// </summary>
    private Rect rectSliderArea;

    /// <summary>
    /// Cleared by SetUIEnable(false); while it is false, GUIEvent ignores every event.
    /// </summary>
    private bool guiEnable = true;

    //震动屏幕   
    private float lastSharkTime;
    private float sharkSpaceTime = 6;    //(6 +- sharkSpaceTime%4)秒震动一次
    /// <summary>
    /// Taken from Control.inputManager when the object is constructed.
    /// </summary>
    private InputManager inputManager = Control.inputManager;

    /// <summary>
    /// Camera position taken in Init and written back by every Action.
    /// </summary>
    private Vector3 cameraPos;  //相机位置

    private String strBeShowModel;
    /// <summary>
    /// Model name given to the constructor; Open passes it to ShowDefaultModel as the model to
    /// hide.
    /// </summary>
    private String strUnShowModel;

    public SelectRoleGUI(string unShowModel = null)
    {
        strUnShowModel = unShowModel;
    }

    /// <summary>
    /// 添加GUI资源
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 打开/显示角色界面
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;//设置界面 显示

        // Picks and shows the starting model every time the screen opens, which also resets
        // rotateY.
        ShowDefaultModel(strUnShowModel);
    }

    /// <summary>
    /// 关闭/隐藏角色界面
    /// </summary>
    public void Close()
    {
        // Closing only frees: gdata becomes null, so Draw and Action stop, and the object needs
        // Init before it can be used again.
        Free();
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    public void Init()
    {
        //初始化资源-角色界面资源
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_SelectRoleGUI;
        guiRes = new GUIResource(
            "SelectRoleGUI",
            true,
            -1,
            -1);
        //界面坐标
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.ForceShowScene = true;

        selectRoleBtnUpStyle = new GUIStyle();
        // These styles load their textures directly with Resources.Load, and Free unloads each one
        // by hand.
        selectRoleBtnUpStyle.normal.background = (Texture2D)UnityEngine.Resources.Load("UI/ui__dikuang20_hui", typeof(Texture2D));
        selectRoleBtnUpStyle.active.background = (Texture2D)UnityEngine.Resources.Load("UI/ui_guangxiao5", typeof(Texture2D));

        selectRoleBtnDownStyle = new GUIStyle();
        selectRoleBtnDownStyle.normal.background = (Texture2D)UnityEngine.Resources.Load("UI/ui__dikuang20", typeof(Texture2D));
        selectRoleBtnDownStyle.active.background = (Texture2D)UnityEngine.Resources.Load("UI/ui_guangxiao5", typeof(Texture2D));

        // Starting point of the interval between screen shakes that Action checks.
        lastSharkTime = UnityEngine.Time.time;
        if (UnityEngine.Camera.main)
        {
            // Kept so that Action can restore this position every frame.
            cameraPos = UnityEngine.Camera.main.transform.position;
        }

        //左右滑动--若curShowRole存在且是模型
        if (PlayerManager.CanCreateRoleList != null && PlayerManager.CanCreateRoleList.Count > 0)
        {
            // Starting yaw for dragging, copied from PlayerManager.vectDir.
            rotateY = PlayerManager.vectDir.y;
        }

        rectSliderArea = new Rect(gdata.x + guiRes.rects[16].x, gdata.y + guiRes.rects[16].y, guiRes.rects[16].width, guiRes.rects[16].height);
        //小界面
        iRectLen = 3;
        // A non-positive maxCreate is replaced with 3.
        if (PlayerManager.maxCreate <= 0)
        {
            PlayerManager.maxCreate = 3;
        }

        if (PlayerManager.AlreadyCreateRoleList != null && PlayerManager.AlreadyCreateRoleList.Count > iRectLen)
        {
            // At least three rows are always shown; more only if existing roles exceed three.
            // Empty rows become "create" buttons.
            iRectLen = PlayerManager.AlreadyCreateRoleList.Count;
        }
        rectBtn = new Rect[iRectLen];
        rectBtnBg = new Rect[iRectLen];
        rectIcon = new Rect[iRectLen];
        rectLevel = new Rect[iRectLen];
        rectName = new Rect[iRectLen];
        rectAdd = new Rect[iRectLen];
        for (int i = 0; i < iRectLen; i++)
        {
            float offsetX = -guiRes.rects[23].x;
            // Rows are stacked rects[25].height apart, and subtracting the origin of rects[23]
            // makes each rect relative to the list group drawn there; row 2, for example, sits two
            // row heights below row 0.
            float offsetY = i * guiRes.rects[25].height - guiRes.rects[23].y;
            // rectBtn and rectBtnBg hold identical rects: the background one carries the click
            // button, and the other carries the overlay textures.
            rectBtn[i] = new Rect(
                guiRes.rects[2].x + offsetX,
                guiRes.rects[2].y + offsetY,
                guiRes.rects[2].width,
                guiRes.rects[2].height);
            rectBtnBg[i] = new Rect(
                guiRes.rects[2].x + offsetX,
                guiRes.rects[2].y + offsetY,
                guiRes.rects[2].width,
                guiRes.rects[2].height);
            rectIcon[i] = new Rect(
                guiRes.rects[24].x + offsetX,
                guiRes.rects[24].y + offsetY,
                guiRes.rects[24].width,
                guiRes.rects[24].height);
            rectLevel[i] = new Rect(
                guiRes.rects[17].x + offsetX,
                guiRes.rects[17].y + offsetY,
                guiRes.rects[17].width,
                guiRes.rects[17].height);
            rectName[i] = new Rect(
                guiRes.rects[18].x + offsetX,
                guiRes.rects[18].y + offsetY,
                guiRes.rects[18].width,
                guiRes.rects[18].height);
            rectAdd[i] = new Rect(
                guiRes.rects[10].x + offsetX,
                guiRes.rects[10].y + offsetY,
                guiRes.rects[10].width,
                guiRes.rects[10].height);
        }
        // For example, 5 roles give 5 rows and a total of 5 row heights, while 1 role still gives
        // 3 rows, 2 of them create buttons.
        fTotalHeight = iRectLen * guiRes.rects[25].height;

        // The slider works on rects[23] in screen coordinates and supplies fSliderY in Action.
        sliderControl = new SliderControl(new Rect(gdata.x + guiRes.rects[23].x, gdata.y + guiRes.rects[23].y, guiRes.rects[23].width, guiRes.rects[23].height), Control.inputManager, null);
    }


    /// <summary>
    /// 界面释放
    /// </summary>
    private void Free()
    {
        // With gdata null, Draw and Action return at once from now on.
        gdata = null;

        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        sliderControl = null;

        //释放样式
        UnityEngine.Resources.UnloadAsset(selectRoleBtnUpStyle.normal.background);
        UnityEngine.Resources.UnloadAsset(selectRoleBtnUpStyle.active.background);
        selectRoleBtnUpStyle = null;

        UnityEngine.Resources.UnloadAsset(selectRoleBtnDownStyle.normal.background);
        UnityEngine.Resources.UnloadAsset(selectRoleBtnDownStyle.active.background);
        selectRoleBtnDownStyle = null;

        // Only rows backed by a role hold photos. Color photos go back through Resource.FreeIcon,
        // while the gray copies made by Utils.Color2Gray in ShowWindow are destroyed directly.
        for (int i = 0; i < iRectLen; i++)
        {
            if (PlayerManager.AlreadyCreateRoleList != null && i < PlayerManager.AlreadyCreateRoleList.Count)
            {
                if (PlayerManager.AlreadyCreateRoleList[i].texPhoto != null)
                {
                    Resource.FreeIcon(PlayerManager.AlreadyCreateRoleList[i].strPhoto);
                    PlayerManager.AlreadyCreateRoleList[i].texPhoto = null;
                }

                if (PlayerManager.AlreadyCreateRoleList[i].texPhotoGray != null)
                {
                    UnityEngine.Object.Destroy(PlayerManager.AlreadyCreateRoleList[i].texPhotoGray);
                    PlayerManager.AlreadyCreateRoleList[i].texPhotoGray = null;
                }
            }
        }
    }

    /// <summary>
    /// 界面动作
    /// </summary>
    public void Action()
    {
        //界面无效，不作行为处理
        if (this.gdata == null || !gdata.isShow)
        {
            return;
        }
        if (!gdata.isFocus)
        {
            return;
        }
        // Scrolling runs before the role-count check below, so an empty list still scrolls its
        // create rows.
        fSliderY = sliderControl.SliderUpDown(fTotalHeight, guiRes.rects[25].height, true);


        //左右滑动
        if (PlayerManager.AlreadyCreateRoleList == null || PlayerManager.AlreadyCreateRoleList.Count <= 0)
        {
            return;
        }
        // Rotation needs a shown model object. A press inside rectSliderArea starts a drag, a
        // release ends it, and holding inside the area rotates.
        if (PlayerManager.curShowRoleGameObj != null)
        {
            Vector2 v2 = Control.inputManager.ScaledScreenMousePosition;
            if (inputManager.GetMouseButtonDown(0) && rectSliderArea.Contains(v2))
            {
                isMouseInSliderArea = true;
                posMouseDown = v2;
            }
            else if (inputManager.GetMouseButtonUp(0))
            {
                if (isMouseInSliderArea == true)
                {
                    isMouseInSliderArea = false;
                }
            }
            else if (inputManager.GetMouseButton(0) && rectSliderArea.Contains(v2) && isMouseInSliderArea && (UnityEngine.Time.time - fMouseDownTimeStore > 0.01f))
            {
                // Turning is incremental: moving from x = 200 to x = 190 gives offset.x = 10, so
                // rotateY grows by 10 and the model is set to that yaw about the vertical axis.
                Vector2 offset = posMouseDown - v2;
                rotateY += offset.x;
                PlayerManager.curShowRoleGameObj.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, rotateY, 0));
                fMouseDownTimeStore = UnityEngine.Time.time;
                posMouseDown = v2;
            }
        }

        //此贞相机位置是变化的
        if (UnityEngine.Camera.main)
        {
            // The camera is put back at its Init position each frame, undoing any move made since
            // the last Action.
            UnityEngine.Camera.main.transform.position = cameraPos;
        }
        // Once the interval passes, random shake values are drawn, a new interval of 4 to 9 whole
        // seconds is picked, and the timer restarts.
        if (Time.time - lastSharkTime > sharkSpaceTime)
        {
            float sharkParam = UnityEngine.Random.Range(0.2f, 0.4f);
            int amplitude = UnityEngine.Random.Range(3, 7);
            float duration = UnityEngine.Random.Range(0.06f, 0.1f);
            sharkSpaceTime = UnityEngine.Random.Range(4, 10);

            lastSharkTime = Time.time;
        }
    }

    /// <summary>
    /// 界面绘制
    /// </summary>
    public void Draw()
    {
        //绘制窗口
        if (gdata != null && gdata.isShow)
        {
            // The window is centered on the screen instead of being placed at gdata.x and gdata.y.
            GUI.BeginGroup(new Rect((Screen.width - gdata.width) / 2f, (Screen.height - gdata.height) / 2f, gdata.width, gdata.height));

            ShowWindow(gdata.id);

            GUI.EndGroup();
        }
    }

    /// <summary>
    /// 显示这个窗口
    /// </summary>   
    private void ShowWindow(int windowID)
    {
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        GUI.Label(guiRes.rects[15], "选择角色", CommonText.str30middleStyles[4]);

        //列表
        GUI.BeginGroup(guiRes.rects[23]);
        // The inner group is shifted by fSliderY and is fTotalHeight tall so every row fits; the
        // outer rects[23] group clips it.
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[23].width, fTotalHeight));

        for (int i = 0; i < iRectLen; i++)
        {
            //角色信息页面
            if (PlayerManager.AlreadyCreateRoleList != null && i < PlayerManager.AlreadyCreateRoleList.Count)
            {
                //动态获取角色头像
                if (PlayerManager.AlreadyCreateRoleList[i].texPhoto == null)
                {
                    // Photos load lazily: the color one on the first frame a row is drawn, and the
                    // gray copy on a later frame once the color one exists.
                    PlayerManager.AlreadyCreateRoleList[i].texPhoto = Resource.GetIcon(PlayerManager.AlreadyCreateRoleList[i].strPhoto, 1, 1, false, false);
                }
                else if (PlayerManager.AlreadyCreateRoleList[i].texPhotoGray == null && PlayerManager.AlreadyCreateRoleList[i].texPhoto != null)
                {
                    PlayerManager.AlreadyCreateRoleList[i].texPhotoGray = Utils.Color2Gray(PlayerManager.AlreadyCreateRoleList[i].texPhoto);
                }

                // The shown role is drawn with the pressed style and the color photo and takes no
                // clicks; other roles use the gray look, and clicking one selects it.
                if (curShowIndex == i)
                {
                    GUI.Button(rectBtnBg[i], string.Empty, selectRoleBtnDownStyle);
                    GUI.DrawTexture(rectBtn[i], guiRes.images[26]);
                    GUI.DrawTexture(rectBtn[i], guiRes.images[2]);

                    if (PlayerManager.AlreadyCreateRoleList[i].texPhoto != null)
                    {
                        GUI.DrawTexture(rectIcon[i], PlayerManager.AlreadyCreateRoleList[i].texPhoto);
                    }
                    GUI.Label(rectLevel[i], PlayerManager.AlreadyCreateRoleList[i].iRoleLevel.ToString(), CommonText.str20middleStyles[10]);
                    GUI.Label(rectName[i], PlayerManager.AlreadyCreateRoleList[i].strNickName, CommonText.str22middleStyles[0]);
                }
                else
                {
                    //创建按钮区域，判定该区域是否被点击
                    if (GUI.Button(rectBtnBg[i], string.Empty, selectRoleBtnUpStyle) && sliderControl.IsClick)
                    {
                        // A click counts only when the slider reports IsClick, and the row index
                        // is stored before the event so that GUIEvent can read it.
                        wantoShowIndex = i;
                        GUIEvent((int)SelectRoleEventType.ShowRoleEvent);//发生事件-显示角色
                    }

                    GUI.DrawTexture(rectBtn[i], guiRes.images[3]);
                    if (PlayerManager.AlreadyCreateRoleList[i].texPhotoGray != null)
                    {
                        GUI.DrawTexture(rectIcon[i], PlayerManager.AlreadyCreateRoleList[i].texPhotoGray);
                    }
                    GUI.Label(rectLevel[i], PlayerManager.AlreadyCreateRoleList[i].iRoleLevel.ToString(), CommonText.str20middleStyles[9]);
                    GUI.Label(rectName[i], PlayerManager.AlreadyCreateRoleList[i].strNickName, CommonText.str22middleStyles[9]);
                }
            }
            //创建角色页面
            else
            {
                if (GUI.Button(rectBtnBg[i], string.Empty, selectRoleBtnUpStyle) && sliderControl.IsClick)
                {
                    GUIEvent((int)SelectRoleEventType.CreateRoleEvent);//请求创建角色
                    // Drawing stops for this frame once the create screen has been requested.
                    return;
                }

                GUI.DrawTexture(rectBtn[i], guiRes.images[3]);
                GUI.DrawTexture(rectAdd[i], guiRes.images[10]);
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();

        //绘制滑动块
        if (sliderControl != null)
        {
            sliderControl.DrawFlashingArrow(false);
        }

        if (GUI.Button(guiRes.rects[11], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)SelectRoleEventType.CancelEvent);
            return;
        }
        if (MyGUI.Button(guiRes.rects[13], "开始", CommonStyle.buttonStyle35))
        {
            GUIEvent((int)SelectRoleEventType.EnterGameEvent);
            return;
        }
        if (MyGUI.Button(guiRes.rects[12], "删除", CommonStyle.buttonStyle21))
        {
            GUIEvent((int)SelectRoleEventType.DeleteRoleEvent);
        }
    }

    //获取当前点击的按钮
    public int CurrentClickButton()
    {
        // Always 0; no clicked button is tracked.
        return 0;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    { }

    /// <summary>
    /// 获取界面数据
    /// </summary>
    /// <returns></returns>
    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// GUI事件
    /// </summary>
    /// <param name="eventType">操作事件类型</param>
    public void GUIEvent(int eventType)
    {
        // The type is recorded before the checks, so it is stored even when the event is then
        // ignored.
        Control.guiManager.currentGUIEventType = eventType;

        // Events are handled only with focus, a true GetState from the input manager, and
        // guiEnable set.
        if (!gdata.isFocus || !Control.inputManager.GetState() || !guiEnable)
        {
            return;
        }
        // The click sound plays for each event that passes the checks, including events that then
        // do nothing.
        Control.audioManager.PlaySound("yx_ui_dianji");
        //切换角色
        if (eventType == (int)SelectRoleEventType.ShowRoleEvent)
        {
            if (curShowIndex != wantoShowIndex)
            {
                // The old role's model name is read before curShowIndex changes, so
                // ChangeModelToShow gets both the model to drop and the one to show, with its
                // elements.
                string orginalModel = PlayerManager.AlreadyCreateRoleList[curShowIndex].strProfessionName;
                curShowIndex = wantoShowIndex;

                string changeModel = PlayerManager.AlreadyCreateRoleList[wantoShowIndex].strProfessionName;
                Control.playerManager.ChangeModelToShow(orginalModel, changeModel, PlayerManager.AlreadyCreateRoleList[wantoShowIndex].elements);

                // Dragging restarts from vectDir's yaw for the new model.
                rotateY = PlayerManager.vectDir.y;
            }
        }

        //创建角色
        else if (eventType == (int)SelectRoleEventType.CreateRoleEvent)
        {
            // With no roles there is no shown model, so null is passed to the create screen.
            string orginalModel = null;
            if (PlayerManager.AlreadyCreateRoleList != null && PlayerManager.AlreadyCreateRoleList.Count > 0)
            {
                orginalModel = PlayerManager.AlreadyCreateRoleList[curShowIndex].strProfessionName;
            }

            // All screens close before the create screen opens with the current model name.
            Control.guiManager.CloseAllGUI();
            CreateRoleGUI createRoleGUI = new CreateRoleGUI(orginalModel);
            Control.guiManager.OpenGUI(createRoleGUI);
        }

        //取消(返回登陆界面)
        else if (eventType == (int)SelectRoleEventType.CancelEvent)
        {
            Control.actorManager.QuitAccountFreeData();
        }

        //进入
        else if (eventType == (int)SelectRoleEventType.EnterGameEvent)
        {
            // Entering needs at least one role and a valid index; -1 is what ShowDefaultModel and
            // SetCurSelectRole set for an empty list.
            if (PlayerManager.AlreadyCreateRoleList == null || PlayerManager.AlreadyCreateRoleList.Count <= 0 || curShowIndex == -1)
            {
                return;
            }
            Debuger.LogError(PlayerManager.AlreadyCreateRoleList[curShowIndex].strNickName + "]请求进入游戏>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            // The chosen role's id and profession go to the player, its id also goes to
            // NetManager.roleid, and then the game starts.
            PlayerManager.player.id = PlayerManager.AlreadyCreateRoleList[curShowIndex].iRoleID;
            PlayerManager.player.iProfessionID = PlayerManager.AlreadyCreateRoleList[curShowIndex].iProfession;
            NetManager.roleid = PlayerManager.player.id;
            Control.playerManager.InitGame(true);
        }

        //删除角色
        else if (eventType == (int)SelectRoleEventType.DeleteRoleEvent)
        {
            if (PlayerManager.AlreadyCreateRoleList == null || PlayerManager.AlreadyCreateRoleList.Count <= 0 || curShowIndex == -1)
            {
                return;
            }
            // Deleting opens a separate DeleteRoleGUI.
            Control.guiManager.OpenGUI(new DeleteRoleGUI());
        }
    }

    public void SetFoucs(bool ok)
    {
        // gdata must exist here, while the slider may be null after Free and is then skipped.
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    /// <summary>
    /// 设置是否响应
    /// </summary>
    /// <param name="isEnable">是响应还是不响应</param>
    public void SetUIEnable(bool isEnable)
    {
        guiEnable = isEnable;
        // The NetworkReqGUI flag is set while responses are disabled and cleared when they are
        // enabled again.
        NetworkReqGUI.isShow = !isEnable;
        Debuger.Log("SelectRoleGUI---------isEnable-：" + isEnable);
    }

    /// <summary>
    /// 显示默认模型
    /// </summary>
    public void ShowDefaultModel(string unShowModel)
    {
        //左右滑动
        rotateY = PlayerManager.vectDir.y;
        //全局销毁当前角色
        if (unShowModel != null)
        {
            // A model passed in is removed before the default one is chosen.
            Control.playerManager.ChangeModelToShow(unShowModel, null, null);
        }

        if (PlayerManager.AlreadyCreateRoleList == null || PlayerManager.AlreadyCreateRoleList.Count == 0)
        {
            // With no roles, both indices become -1 and input is enabled again; no model is shown.
            curShowIndex = -1;
            wantoShowIndex = -1;

            SetUIEnable(true);
            return;
        }


        for (int i = 0; i < PlayerManager.AlreadyCreateRoleList.Count; i++)
        {
            // The last logged-in role is shown if it is found; if it is the role at index 2, for
            // example, both indices become 2.
            if (PlayerManager.AlreadyCreateRoleList[i].iRoleID == PlayerManager.lastLoginRole)
            {
                curShowIndex = i;
                wantoShowIndex = i;

                string orginalModel1 = PlayerManager.AlreadyCreateRoleList[i].strProfessionName;
                Control.playerManager.ChangeModelToShow(null, orginalModel1, PlayerManager.AlreadyCreateRoleList[i].elements);

                return;
            }
        }
        // If no role matches, the first role's model is shown, while curShowIndex and
        // wantoShowIndex keep their earlier values.
        Control.playerManager.ChangeModelToShow(null, PlayerManager.AlreadyCreateRoleList[0].strProfessionName, PlayerManager.AlreadyCreateRoleList[0].elements);
    }

    /// <summary>
    /// 是否删除当前选中角色
    /// </summary>
    public void SetCurSelectRole(bool isDeleteRole, int iCreatId = 0)
    {
        // After a delete the first role is selected, and after a create the role with iCreatId is
        // selected if found. An unmatched or non-positive id leaves the indices unchanged, and an
        // empty list sets both to -1. Only the indices change here; no model is switched.
        if (PlayerManager.AlreadyCreateRoleList == null || PlayerManager.AlreadyCreateRoleList.Count == 0)
        {
            curShowIndex = -1;
            wantoShowIndex = -1;
        }
        else
        {
            if (isDeleteRole == true)
            {
                curShowIndex = 0;
                wantoShowIndex = 0;
            }
            else
            {
                if (iCreatId > 0)
                {
                    for (int i = 0; i < PlayerManager.AlreadyCreateRoleList.Count; i++)
                    {
                        if (PlayerManager.AlreadyCreateRoleList[i].iRoleID == iCreatId)
                        {
                            curShowIndex = i;
                            wantoShowIndex = i;
                            break;
                        }
                    }
                }
            }
        }
    }
}
