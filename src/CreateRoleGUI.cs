/*
 * Runs the role-creation screen: a scrollable list of creatable professions from
 * PlayerManager.CanCreateRoleList, the selected profession's description, a nickname field, and
 * buttons for a random name, creating the role and going back. Init must run before Open, because
 * it creates gdata, the per-row rectangles, the icons and the slider, and Open writes to gdata.
 * Open then has the player manager swap the shown 3D model to the current profession. Each frame,
 * Action handles scrolling, trims the name and lets the player drag to rotate the model, while
 * Draw renders the window and sends clicks to GUIEvent as numbered event types. curShowIndex and
 * wantoShowIndex link a list click to ChangeToShow, and Close frees the layout resource and the
 * icon textures.
 */
using UnityEngine;
using System;

public class CreateRoleGUI : IGUI
{
    /// <summary>
    /// Layout resource whose rects and images are read by fixed slot: 8 is the scrolling list
    /// viewport, 9 is the unselected row (its height is the row pitch), and 2, 7 and 24 are the row
    /// background, name and icon.
    /// </summary>
    GUIResource guiRes;
    GuiData gdata;
    string rolename = string.Empty;
    bool isNicknameTrue;

    /// <summary>
    /// One entry per role in CanCreateRoleList, in coordinates local to the list viewport, each
    /// stacked one row pitch below the one before.
    /// </summary>
    Rect[] rectSelect;
    Rect[] rectUnSelect;
    Rect[] rectName;
    Rect[] rectIcon;

    SliderControl slider;
    /// <summary>
    /// Vertical scroll offset from the slider, used as the y of the inner group in ShowWindow;
    /// fTotalHeight is the full content height it scrolls over.
    /// </summary>
    float fSliderY;
    float fTotalHeight;

    int curShowIndex = 0;//当前显示职业的下标
    int wantoShowIndex = 0;//想要显示的下标
    string usernameTips = "昵称长度不符或存在非法字符!";

    /// <summary>
    /// Accumulated yaw, in degrees, that is applied to the shown model while the player drags.
    /// </summary>
    float rotateY;
    bool guiEnable = true;
    bool isMouseInSliderArea;
    /// <summary>
    /// Time of the last rotation step; Action skips steps that come within 0.01 s of it.
    /// </summary>
    private float fMouseDownTimeStore = 0;

    /// <summary>
    /// Drag origin, moved to the current mouse position after each rotation step so that each step
    /// adds only the new movement.
    /// </summary>
    Vector2 posMouseDown;
    Rect rectSliderArea;
    InputManager inputManager = Control.inputManager;

    float lastSharkTime = 0;
    float sharkSpaceTime = 6;

    /// <summary>
    /// Camera position captured in Init and written back every Action frame, which keeps the main
    /// camera fixed.
    /// </summary>
    Vector3 cameraPos;
    /// <summary>
    /// Model name handed to StartToShow on Open as the model to swap out.
    /// </summary>
    string strCloseModel;

    public CreateRoleGUI(string strColseModel = null)
    {
        strCloseModel = strColseModel;
    }

    #region implemented abstract members of IGUI
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Open()
    {

        gdata.isShow = true;
        StartToShow(strCloseModel);
    }
    public void Close()
    {
        Free();
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_CreateRoleGUI;
        guiRes = new GUIResource("CreateRoleGUI", true, -1, -1);

        gdata.x = (int)guiRes.ox + 5;
        gdata.y = (int)guiRes.oy + 5;
        gdata.width = guiRes.width - 10;
        gdata.height = guiRes.height - 10;

        // A null class list counts as zero rows, so the row setup below is skipped.
        int len = PlayerManager.CanCreateRoleList != null ? PlayerManager.CanCreateRoleList.Count : 0;
        rectSelect = new Rect[len];
        rectUnSelect = new Rect[len];
        rectName = new Rect[len];
        rectIcon = new Rect[len];

        if (PlayerManager.CanCreateRoleList != null)
        {
            for (int i = 0; i < PlayerManager.CanCreateRoleList.Count; i++)
            {
                // Subtracting the viewport origin makes the rows viewport-local, and row i moves
                // down i row pitches; with a pitch of 80, row 2 starts 160 below row 0.
                float x = -guiRes.rects[8].x;
                float y = -guiRes.rects[8].y + i * guiRes.rects[9].height;
                rectSelect[i] = new Rect(guiRes.rects[2].x + x, guiRes.rects[2].y + y, guiRes.rects[2].width, guiRes.rects[2].height);
                rectUnSelect[i] = new Rect(guiRes.rects[9].x + x, guiRes.rects[9].y + y, guiRes.rects[9].width, guiRes.rects[9].height);
                rectName[i] = new Rect(guiRes.rects[7].x + x, guiRes.rects[7].y + y, guiRes.rects[7].width, guiRes.rects[7].height);
                rectIcon[i] = new Rect(guiRes.rects[24].x + x, guiRes.rects[24].y + y, guiRes.rects[24].width, guiRes.rects[24].height);
            }

        }
        
        // Icons and gray copies have to exist before the first Draw, which draws them straight
        // from each role.
        LoadOrFreeIcon(true);
        lastSharkTime = Time.time;

        if (Camera.main)
        {
            cameraPos = Camera.main.transform.position;
        }

        if (PlayerManager.CanCreateRoleList != null && PlayerManager.CanCreateRoleList.Count > 0)
        {
            // The first role's facing gives the starting yaw; StartToShow later replaces it with
            // PlayerManager.vectDir.y.
            rotateY = PlayerManager.CanCreateRoleList[0].dir.y;
        }
        rectSliderArea = new Rect(0, 0, Screen.width, Screen.width);
        // Content height is rows times pitch, so 5 roles with an 80-pixel pitch give 400.
        fTotalHeight = len * guiRes.rects[9].height;

        // The slider gets the viewport in screen space, offset by the window origin held in gdata.
        slider = new SliderControl(new Rect(gdata.x + guiRes.rects[8].x, gdata.y + guiRes.rects[8].y, guiRes.rects[8].width, guiRes.rects[8].height), Control.inputManager);

    }

    /// <summary>
    /// After this, gdata is null, so the null checks in Action and Draw turn both into no-ops.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;

        LoadOrFreeIcon(false);
        if (slider != null)
        {
            slider = null;
        }
    }

    /// <summary>
    /// Loading fills texPhoto and texPhotoGray only where they are null, so repeat calls reuse
    /// them. Freeing hands texPhoto back through Resource.FreeIcon but destroys the gray texture
    /// directly, since this method made it. Null role entries are skipped.
    /// </summary>
    private void LoadOrFreeIcon(bool isLoad)
    {
        if (PlayerManager.CanCreateRoleList == null || PlayerManager.CanCreateRoleList.Count <= 0)
        {
            return;
        }
        if (isLoad)
        {
            foreach (var role in PlayerManager.CanCreateRoleList)
            {
                if (role == null)
                {
                    continue;
                }
                if (role.texPhoto == null)
                {
                    role.texPhoto = Resource.GetIcon(role.strPhoto);
                }
                if (role.texPhotoGray == null)
                {
                    // The gray copy is made from texPhoto, so the color icon has to be loaded
                    // first.
                    role.texPhotoGray = Utils.Color2Gray(role.texPhoto);
                }
            }
        }
        else
        {

            foreach (var role in PlayerManager.CanCreateRoleList)
            {
                if (role == null)
                {
                    continue;
                }
                if (role.texPhoto != null)
                {
                    Resource.FreeIcon(role.strPhoto);
                    role.texPhoto = null;
                }
                if (role.texPhotoGray != null)
                {

                    GameObject.Destroy(role.texPhotoGray);
                    role.texPhotoGray = null;
                }
            }
        }
    }

    public void Action()
    {
        if (gdata == null || gdata.isShow == false || gdata.isFocus == false)
        {
            return;
        }

        if (PlayerManager.CanCreateRoleList == null || PlayerManager.CanCreateRoleList.Count <= 0)
        {
            return;
        }

        // The offset comes from the total content height and one row pitch, so it lines up with
        // the stacking set up in Init.
        fSliderY = slider.SliderUpDown(fTotalHeight, guiRes.rects[9].height, true);

        if (rolename != string.Empty)
        {
            // Trims the name to 12 each frame, alongside the 12-character limit on the TextArea in
            // ShowWindow.
            rolename = ChatSystemGUI.CutStringEN(rolename, 12);
        }

        if (PlayerManager.curShowRoleGameObj != null)
        {
            Vector2 posMouse = Control.inputManager.ScaledScreenMousePosition;
            //鼠标点击在区域内，并且鼠标按下时设置成true
            if (inputManager.GetMouseButtonDown(0) && rectSliderArea.Contains(posMouse))
            {
                isMouseInSliderArea = true;
                posMouseDown = posMouse;

            }
            else if (inputManager.GetMouseButtonUp(0))
            {
                if (isMouseInSliderArea)
                {
                    isMouseInSliderArea = false;
                }
            }
            else if (inputManager.GetMouseButton(0) && rectSliderArea.Contains(posMouse) && isMouseInSliderArea
                && Time.time - fMouseDownTimeStore > 0.01f)
            {
                // Rotation follows horizontal movement: going from x=100 to x=90 gives poss.x =
                // 10, so rotateY rises by 10 degrees.
                Vector2 poss = posMouseDown - posMouse;
                rotateY += poss.x;
                PlayerManager.curShowRoleGameObj.transform.rotation = Quaternion.Euler(new Vector3(0, rotateY, 0));
                fMouseDownTimeStore = Time.time;
                posMouseDown = posMouse;
            }
        }
        if (Camera.main)
        {
            Camera.main.transform.position = cameraPos;
        }

        // Once more than six seconds have passed the timer restarts; sharkSpaceTime is drawn from
        // Random.Range(int, int), whose upper bound is exclusive, so it is 4 to 9.
        if (Time.time - lastSharkTime > 6f)
        {
            float range = UnityEngine.Random.Range(0.2f, 0.4f);
            int times = UnityEngine.Random.Range(3, 7);
            float per_time = UnityEngine.Random.Range(0.06f, 0.1f);
            this.sharkSpaceTime = UnityEngine.Random.Range(4, 10);
            lastSharkTime = Time.time;
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // Centers the window on the screen using gdata's width and height.
            GUI.BeginGroup(new Rect((Screen.width - gdata.width) / 2, (Screen.height - gdata.height) / 2, gdata.width, gdata.height));
            ShowWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    private void ShowWindow(int windowID)
    {
        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
        GUI.Label(guiRes.rects[6], "新建角色", CommonText.str30middleStyles[4]);
        if (GUI.Button(guiRes.rects[16], string.Empty, CommonStyle.returnButtonStyle))
        {
            // Returns at once after the back event, so the rest of the window is not drawn this
            // frame.
            GUIEvent(2);
            return;
        }

        if (PlayerManager.CanCreateRoleList == null || PlayerManager.CanCreateRoleList.Count <= 0)
        {
            return;
        }
        GUI.BeginGroup(guiRes.rects[8]);
        // The inner group is the full content height, moved by fSliderY, so rows scroll while the
        // outer viewport group clips them.
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[8].width, fTotalHeight));

        for (int i = 0; i < PlayerManager.CanCreateRoleList.Count; i++)
        {
            if (PlayerManager.CanCreateRoleList[i] == null)
            {
                continue;
            }
            if (i == curShowIndex)
            {//选中状态
                GUI.DrawTexture(rectSelect[i], guiRes.images[2]);
                GUI.DrawTexture(rectIcon[i], PlayerManager.CanCreateRoleList[i].texPhoto);
                MyGUI.Label(rectName[i], PlayerManager.CanCreateRoleList[i].strProfessionName, CommonText.str20middleStyles[0]);
            }
            else
            {//未选中状态
                // A press changes the selection only when slider.IsClick also holds.
                if (GUI.Button(rectUnSelect[i], string.Empty, GUIStyle.none) && slider.IsClick)
                {
                    wantoShowIndex = i;
                    GUIEvent(1);
                }
                Graphics.DrawGrayTexture(rectSelect[i], guiRes.images[2]);
                GUI.DrawTexture(rectIcon[i], PlayerManager.CanCreateRoleList[i].texPhotoGray);
                MyGUI.Label(rectName[i], PlayerManager.CanCreateRoleList[i].strProfessionName, CommonText.str20middleStyles[10]);
            }

        }
        GUI.EndGroup();
        GUI.EndGroup();

        MyGUI.Label(guiRes.rects[27], "昵称", CommonText.str28middleStyles[10]);
        GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
        // curShowIndex is -1 when StartToShow found no list; the check then leaves out the
        // description.
        if (curShowIndex >= 0)
        {
            GUI.Label(guiRes.rects[26], PlayerManager.CanCreateRoleList[curShowIndex].strDes, CommonText.str20upperleftStyles[10]);
        }
        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        rolename = GUI.TextArea(guiRes.rects[28], rolename, 12, CommonText.str24middleStyles[0]);
        if (MyGUI.Button(guiRes.rects[18], "随", CommonStyle.buttonStyle34))
        {
            GUIEvent(3);
        }
        if (MyGUI.Button(guiRes.rects[19], "创建", CommonStyle.buttonStyle))
        {
            GUIEvent(4);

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
    /// <summary>
    /// Records the event type before the focus, input and guiEnable checks, so it is recorded even
    /// when the event is ignored. Codes: 1 switches profession, 2 goes back, 3 asks for a random
    /// name, 4 creates the role.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        if (gdata.isFocus == false || Control.inputManager.GetState() == false || guiEnable == false)
        {   
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji");

        if (eventType == 1)
        {
            ChangeToShow();
        }
        else if (eventType == 2)
        {
            // With no existing roles, back leaves the account; otherwise it reopens role selection
            // and passes in the current profession's name.
            if (PlayerManager.AlreadyCreateRoleList == null || PlayerManager.AlreadyCreateRoleList.Count == 0)
            {

                Control.actorManager.QuitAccountFreeData();
                //基本上不出现这种情况
            }
            else
            {
                String tempName = PlayerManager.CanCreateRoleList[curShowIndex].strProfessionName;

                Control.guiManager.CloseAllGUI();
                SelectRoleGUI aaGUI = new SelectRoleGUI(tempName);
                aaGUI.SetCurSelectRole(false, PlayerManager.lastLoginRole);
                Control.guiManager.OpenGUI(aaGUI);
            }
        }
        else if (eventType == 3)
        {
            Control.playerManager.RandomNickname(true, PlayerManager.CanCreateRoleList[curShowIndex].bSex);
        }
        else if (eventType == 4)
        {
            // A valid name triggers CreateRole with the profession id; an invalid one shows
            // usernameTips for 2 seconds.
            isNicknameTrue = Utils.CheckRoleName(rolename);
            if (isNicknameTrue)
            {
                Control.playerManager.CreateRole(true, rolename, PlayerManager.CanCreateRoleList[curShowIndex].iProfession);
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, usernameTips, CommonText.textColors[7], false));
            }  
        }

    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (slider != null)
        {
            slider.SetFoucs(ok);
        }
    }
    #endregion

    /// <summary>
    /// Replaces the typed name and checks it again with Utils.CheckRoleName.
    /// </summary>
    public void SetNickName(string randomName)
    {
        rolename = randomName;
        isNicknameTrue = Utils.CheckRoleName(rolename);
    }

    /// <summary>
    /// guiEnable gates GUIEvent; the network request overlay is shown only while the UI is
    /// disabled.
    /// </summary>
    public void SetUIEnable(bool isEnable)
    {
        guiEnable = isEnable;
        NetworkReqGUI.isShow = !isEnable;

        Debuger.Log("CreateRoleGUI+++++++++ isEnable :" + isEnable);
        if (isEnable)
        {
            Debuger.Log("fScale:" + 1 + ",金卡：" + 0 + ",强化：" + 0);
            AddWeapon();
        }
    }

    public void AddWeapon()
    {
        if (PlayerManager.CanCreateRoleList == null)
        {
            return;
        }
        Role ro = PlayerManager.CanCreateRoleList[curShowIndex];
    }

    /// <summary>
    /// Resets the yaw, then swaps the model from unShowName to the current profession and asks for
    /// a random name that matches its sex. With no list, it sets the index to -1 and turns the UI
    /// back on.
    /// </summary>
    public void StartToShow(string unShowName)
    {
        rotateY = PlayerManager.vectDir.y;
        if (PlayerManager.CanCreateRoleList == null)
        {
            curShowIndex = -1;
            SetUIEnable(true);
            return;
        }
        if (PlayerManager.CanCreateRoleList == null || PlayerManager.CanCreateRoleList[curShowIndex] == null)
        {
            return;
        }
        Control.playerManager.ChangeModelToShow(unShowName, PlayerManager.CanCreateRoleList[curShowIndex].strProfessionName, PlayerManager.CanCreateRoleList[curShowIndex].elements);
        Control.playerManager.RandomNickname(true, PlayerManager.CanCreateRoleList[curShowIndex].bSex);
    }

    /// <summary>
    /// Does nothing when the target is already shown. The old name is read before curShowIndex
    /// changes, so the player manager is told which model to swap out.
    /// </summary>
    private void ChangeToShow()
    {
        if (curShowIndex != wantoShowIndex)
        {
            string oldName = PlayerManager.CanCreateRoleList[curShowIndex].strProfessionName;
            curShowIndex = wantoShowIndex;
            string newName = PlayerManager.CanCreateRoleList[wantoShowIndex].strProfessionName;
            Control.playerManager.ChangeModelToShow(oldName, newName, PlayerManager.CanCreateRoleList[wantoShowIndex].elements);
            rotateY = PlayerManager.vectDir.y;
            Control.playerManager.RandomNickname(true, PlayerManager.CanCreateRoleList[curShowIndex].bSex);
        }
    }
}
