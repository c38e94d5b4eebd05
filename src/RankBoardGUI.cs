/*
 * Shows the leaderboard window: a two-level list of boards and their sub-boards on one side, and
 * the selected sub-board's ranking table on the other. Open asks RankManager for the boards.
 * Action builds the button list the first time RankManager.AllRankBoards is non-empty, and the
 * nested RankTwoLevelBtnEvent writes the chosen board back into the selection fields. Draw picks
 * the first board and first sub-board when nothing is selected yet. It requests rank data that is
 * not cached, then draws rows, the player's own rank and the sub-board description. Clicking a row
 * opens a context menu, whose choice OnMenuCallBack sends on to the social, chat and player
 * managers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RankBoardGUI : IGUI
{
	private GuiData guiData;
    private GUIResource guiRes;
    private Slide slide_items;
    /// <summary>
    /// The selected board and sub-board are set by RankTwoLevelBtnEvent, or by WindowFunc as a
    /// default; WindowFunc draws the table only when select_sub_rank_board is set.
    /// </summary>
    private RankBoard select_rank_board;
    private SubRankBoard select_sub_rank_board;
    private DrawTwoLevelBtnList draw_two_level_btn_list;

    public RankBoardGUI()
    {
    }

    // 载入GUIResource数据集
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    // 初始化对话框需用数据
    public void Init()
    {
        guiRes = new GUIResource("RankBoardGUI", true, -1, -1);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_RankBoardGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        // The window is drawn inside a group at guiData.x/y, but the Slide reads screen
        // coordinates, so its rect is shifted by the window origin.
        slide_items = new Slide(OffsetRect(guiRes.rects[26], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);        
    }

    // 打开对话框
    public void Open()
    {
        guiData.isShow = true;
        // The boards arrive later; Action and WindowFunc wait until RankManager.AllRankBoards has
        // entries.
        RankManager.InitRankBoards(true, null);
    }

    // 关闭对话框
    public void Close()
    {
        guiData.isShow = false;
        // Close frees guiRes, so Init has to run again before the window can be drawn once more.
        guiRes.Free();

        if (draw_two_level_btn_list != null)
        {
            draw_two_level_btn_list.Free();
            draw_two_level_btn_list = null;
        }       
    }

    public void Action()
    {
        if (!guiData.isFocus)
        {
            return;
        }

        slide_items.Update();

        // Built once. Until the boards arrive, Action returns here on every frame and WindowFunc
        // stops after the frame art.
        if (draw_two_level_btn_list == null)
        {
            if (RankManager.AllRankBoards.Count > 0)
            {
                List<TwoLevelBtn> temp_infos = new List<TwoLevelBtn>();
                for (int i = 0; i < RankManager.AllRankBoards.Count; ++i)
                {
                    RankBoard rb = RankManager.AllRankBoards[i];
                    TwoLevelBtn btn_info = new TwoLevelBtn();
                    btn_info.dicSecondLevelBtn = new Dictionary<int, string>();
                    for (int j = 0; j < rb.sub_rank_boards.Count; ++j)
                    {
                        btn_info.dicSecondLevelBtn.Add(rb.sub_rank_boards[j].id, rb.sub_rank_boards[j].name);
                    }
                    // The first-level ID is the board's index in AllRankBoards, which
                    // RankTwoLevelBtnEvent uses to look the board up again; second-level keys are
                    // sub-board ids.
                    btn_info.iFirstLevelID = i;
                    btn_info.strFirstLevelName = rb.name;
                    temp_infos.Add(btn_info);
                }
                draw_two_level_btn_list = new DrawTwoLevelBtnList(this, guiRes.rects[6], guiRes.rects[12], new RankTwoLevelBtnEvent(this), temp_infos, null, null, true);
            }
            else
            {
                return;
            }
        }
        draw_two_level_btn_list.Action();

        if (Input.GetKeyUp(KeyCode.T))
        {
            RankManager.InitRankActivity(true, null);
        }
        if (Input.GetKeyUp(KeyCode.L))
        {
            RankManager.CollectActivityReward(true, 1000001, null);
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();        
        }
        
    }

    private void WindowFunc(int id)
    {
        if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(0);
        }

        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[49], guiRes.images[49], 10);

        MyGUI.Label(guiRes.rects[65], "排行榜", CommonText.str30middleStyles[4], 1);

        if (draw_two_level_btn_list == null)
            return;
        draw_two_level_btn_list.Draw();

        // With nothing selected, the first board and its first sub-board are shown.
        if (select_rank_board == null && RankManager.AllRankBoards.Count > 0)
        {
            select_rank_board = RankManager.AllRankBoards[0];
        }
        if (select_sub_rank_board == null && select_rank_board != null && select_rank_board.sub_rank_boards.Count > 0)
        {
            select_sub_rank_board = select_rank_board.sub_rank_boards[0];
        }
        if (select_sub_rank_board == null)
        {
            return;
        }

        // 排行榜详细信息
        GUI.Label(guiRes.rects[75], select_sub_rank_board.col_names[0], CommonText.str22middleStyles[9]);
        GUI.Label(guiRes.rects[19], select_sub_rank_board.col_names[1], CommonText.str22middleStyles[9]);
        GUI.Label(guiRes.rects[23], select_sub_rank_board.col_names[2], CommonText.str22middleStyles[9]);
        GUI.Label(guiRes.rects[24], select_sub_rank_board.col_names[3], CommonText.str22middleStyles[9]);

        List<RankData> rank_datas = null;
        int my_rank = -1;
        int my_value = 0;
        // Rank data is cached per sub-board id. When it is missing, the request is sent and the
        // frame ends without the table; a later frame draws it once the cache holds the id.
        if (RankManager.AllRankDatas.ContainsKey(select_sub_rank_board.id))
        {
            rank_datas = RankManager.AllRankDatas[select_sub_rank_board.id];
        }
        else
        {
            RankManager.GetRankData(true, select_sub_rank_board.id, null);
            return;
        }

        int rank_index = 1;
        GUI.BeginGroup(guiRes.rects[26]);
        float offset_x = -guiRes.rects[26].x;
        float offset_y = -guiRes.rects[26].y + slide_items.CurrSlidePos;

        // The player's own row is the first row whose role_id matches the player's id; its 1-based
        // position becomes my_rank.
        for (int i = 0; i < rank_datas.Count; ++i)
        {
            if (my_rank == -1 && rank_datas[i].role_id == PlayerManager.player.id)
            {
                my_rank = i + 1;
                my_value = rank_datas[i].value;
            }

            // 名次
            rank_index = i + 1;
            Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[7], offset_x, offset_y), guiRes.images[49], 10);
            int color_idx = 9;
            // Rows 1 to 3 get medal images 8, 30 and 31 in place of a number, and only row 1
            // switches to text colour 5.
            if (rank_index == 1)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[8], offset_x, offset_y), guiRes.images[8]);
                color_idx = 5;
            }
            else if (rank_index == 2)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[8], offset_x, offset_y), guiRes.images[30]);
            }
            else if (rank_index == 3)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[8], offset_x, offset_y), guiRes.images[31]);
            }
            else
            {
                GUI.Label(OffsetRect(guiRes.rects[8], offset_x, offset_y), rank_index.ToString(), CommonText.str20middleStyles[9]);
            }

            // 详细信息
            DrawItem(select_rank_board.name, rank_datas[i], offset_x, offset_y, color_idx);

            offset_y += guiRes.rects[14].height;
        }
        // This subtracts the starting offset, leaving one row height per row; 20 rows of height 60
        // give 1200.
        slide_items.MaxLength = offset_y - (-guiRes.rects[26].y + slide_items.CurrSlidePos);

        GUI.EndGroup();

        // 我的排名
        if (my_rank == -1)
        {
            MyGUI.Label(guiRes.rects[27], "您尚未上榜,请多加努力!", CommonText.str18middleStyles[7], 1);
        }
        else if (my_rank < 4)
        {
            MyGUI.Label(guiRes.rects[25], string.Format("您的{0}:{1}", select_sub_rank_board.col_names[3], my_value), CommonText.str18middleStyles[5], 1);
            MyGUI.Label(guiRes.rects[27], "您的排名:" + my_rank, CommonText.str18middleStyles[5], 1);
        }
        else
        {
            MyGUI.Label(guiRes.rects[25], string.Format("您的{0}:{1}", select_sub_rank_board.col_names[3], my_value), CommonText.str18middleStyles[4], 1);
            MyGUI.Label(guiRes.rects[27], "您的排名:" + my_rank, CommonText.str18middleStyles[4], 1);
        }

        GUI.Label(guiRes.rects[18], select_sub_rank_board.desc, CommonText.str18leftStyles[0]);
        GUI.DrawTexture(guiRes.rects[30], guiRes.images[30]);
        GUI.DrawTexture(guiRes.rects[31], guiRes.images[31]);
    }

    private void DrawItem(string rankboard_name, RankData item, float x, float y, int color_idx)
    {
        GUI.Label(OffsetRect(guiRes.rects[21], x, y), item.value.ToString(), CommonText.str22middleStyles[color_idx]);
        // A row counts as clicked only when its button fired, the Slide saw a click rather than a
        // drag, and the window has focus.
        bool clicked = GUI.Button(OffsetRect(guiRes.rects[14], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle) && slide_items.IsClick && guiData.isFocus;

        // Matched by display name: the pet board puts the camp icon at rects[1] and shows
        // attach_str and the owner name, while every other board puts it at rects[11] and shows
        // name and profession. Camps other than 1 and 2 get no icon.
        switch (rankboard_name)
        {
            case "宠物榜":
                switch (item.role_camp)
                {
                    case 1:
                        GUI.DrawTexture(OffsetRect(guiRes.rects[1], x, y), guiRes.images[11]);
                        break;
                    case 2:
                        GUI.DrawTexture(OffsetRect(guiRes.rects[1], x, y), guiRes.images[1]);
                        break;
                }
                GUI.Label(OffsetRect(guiRes.rects[20], x, y), item.attach_str, CommonText.str20middleStyles[color_idx]);
                GUI.Label(OffsetRect(guiRes.rects[66], x, y), item.role_name, CommonText.str20middleStyles[color_idx]);

                if (clicked)
                {
                    Vector3 mouse_position = Input.mousePosition;
                    // Input.mousePosition counts from the bottom of the screen and GUI from the
                    // top, so Y is flipped before the menu is placed.
                    mouse_position.y = Screen.height - mouse_position.y;
                    // The RankData is handed to the menu as its object and comes back in
                    // OnMenuCallBack's obj.
                    Control.guiManager.OpenGUI(new GameMenuGUI(mouse_position, item,
                        new GameMenuGUI.OnCallBack(OnMenuCallBack), new string[] { "查看玩家", "查看宠物", "添加好友", "加黑名单" }));
                }
                break;
            default:
                switch (item.role_camp)
                {
                    case 1:
                        GUI.DrawTexture(OffsetRect(guiRes.rects[11], x, y), guiRes.images[11]);
                        break;
                    case 2:
                        GUI.DrawTexture(OffsetRect(guiRes.rects[11], x, y), guiRes.images[1]);
                        break;
                }
                GUI.Label(OffsetRect(guiRes.rects[20], x, y), item.role_name, CommonText.str20middleStyles[color_idx]);
                GUI.Label(OffsetRect(guiRes.rects[66], x, y), EnumManager.strEnumProfessor[item.role_profession], CommonText.str20middleStyles[color_idx]);

                if (clicked)
                {
                    Vector3 mouse_position = Input.mousePosition;
                    mouse_position.y = Screen.height - mouse_position.y;
                    Control.guiManager.OpenGUI(new GameMenuGUI(mouse_position, item,
                        new GameMenuGUI.OnCallBack(OnMenuCallBack), new string[] { "查看玩家", "聊天", "发送邮件", "添加好友", "加黑名单" }));
                }
                break;
        }
    }

    /// <summary>
    /// Dispatches on the menu label text, so these cases must match the strings passed to
    /// GameMenuGUI in DrawItem exactly.
    /// </summary>
    private void OnMenuCallBack(string item, int item_index, object obj)
    {        
        RankData rank_data = (RankData)obj;

        switch (item)
        {
            case "查看宠物":
                // attach_value identifies which pet to show.
                PlayerManager.petManager.HandleCheckPet(true, rank_data.role_id, rank_data.attach_value, null);
                break;
            case "查看玩家":
                Control.playerManager.RequestOtherPlayerData(true, rank_data.role_id, null);
                break;
            case "发送邮件":
                SocialGUI.WriteMailToPlayer(rank_data.role_id, rank_data.role_name, null);
                break;
            case "聊天":
                ChatSystemGUI.SetToPrivateChat(rank_data.role_id, rank_data.role_name, rank_data.role_profession);
                break;
            case "添加好友":
                // The fourth argument is 1 for the friend entry and 2 for the blacklist entry.
                SocialManager.Add(true, rank_data.role_name, rank_data.role_id, 1, null);
                break;
            case "加黑名单":
                SocialManager.Add(true, rank_data.role_name, rank_data.role_id, 2, null);
                break;
            default:
                break;
        }
	}

    private Rect OffsetRect(Rect rect, float x, float y)
    {
        rect.x += x;
        rect.y += y;
        return rect;
    }

    // 获取当前点击的按钮状态
    public int CurrentClickButton()
    {
    	return -1;
    }

    // 画提示框，在鼠标点到特殊物件时弹出
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    	
    }
            
    // 得到对话框的数据，以及状态
    public GuiData GetGUIData()
    {
        return guiData;
    }

    // 用户操作界面之后的返回信息
    public void GUIEvent(int eventType)
    {
        // The event type is recorded for the GUI manager even when the window lacks focus and the
        // event is ignored.
        Control.guiManager.currentGUIEventType = eventType;

        if (!guiData.isFocus)
        {
            return;
        }
                
        switch (eventType)
        {
            // Event 0 comes from the return button and closes this window through the GUI manager,
            // which calls Close.
            case 0:                
                Control.guiManager.CloseGUI(this);
                break;
            default:                
                break;
        }
    }

    // 设置焦点
    public void SetFoucs(bool ok)
    {
        // Focus also turns the Slide on or off, so an unfocused window does not scroll.
        slide_items.Enable = guiData.isFocus = ok;
    }

    /// <summary>
    /// Receives clicks from DrawTwoLevelBtnList and changes the outer GUI's selection fields
    /// directly.
    /// </summary>
    private class RankTwoLevelBtnEvent : ITwoLevelBtnEvent
    {
        private RankBoardGUI gui;
        public RankTwoLevelBtnEvent(RankBoardGUI gui)
        {
            this.gui = gui;
        }

        public void ClickFirstLevelBtn(int iFirstLevelBtnID)
        {
            if (iFirstLevelBtnID < 0 || iFirstLevelBtnID > RankManager.AllRankBoards.Count)
            {
                return;
            }
            // Selecting a board resets the sub-board to its first entry; a board with no
            // sub-boards keeps the previous sub-board.
            gui.select_rank_board = RankManager.AllRankBoards[iFirstLevelBtnID];
            if (gui.select_rank_board.sub_rank_boards.Count > 0)
            {
                gui.select_sub_rank_board = gui.select_rank_board.sub_rank_boards[0];
            }
        }

        public void ClickSecondLevelBtn(int iFirstLevelBtnID, int iSecondLevelBtnID)
        {
            if (iFirstLevelBtnID < 0 || iFirstLevelBtnID > RankManager.AllRankBoards.Count)
            {
                return;
            }
            gui.select_rank_board = RankManager.AllRankBoards[iFirstLevelBtnID];
            if (gui.select_rank_board.sub_rank_boards.Count > 0)
            {
                // Matches by sub-board id. If nothing matches, Find gives null and the next
                // WindowFunc falls back to the board's first sub-board.
                gui.select_sub_rank_board = gui.select_rank_board.sub_rank_boards.Find(item => item.id == iSecondLevelBtnID);
            }
        }
    }
}
