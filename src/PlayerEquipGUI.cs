/*
 * Draws the player's character panel as an IMGUI window. The panel shows layered backgrounds, a
 * live render of a cloned player model, the player's camp, guild, name, level and combat power,
 * and either an eight-slot equipment grid or a five-slot fashion grid. Init builds the GuiData,
 * loads two layout resources and the tab textures, and precomputes every slot rectangle. Open
 * shows the window, finds the full-screen host and builds the model view. Close frees all of it.
 * Clicks go through GUIEvent, which either switches grids or asks the host to swap its right-hand
 * panel. Init must run before Open, because Open writes to gdata and uses the layouts.
 */
using UnityEngine;

public class PlayerEquipGUI : IGUI
{
    /// <summary>
    /// Equipment page layout. Its rects and images arrays are read by fixed index throughout, and
    /// it also supplies the window's own position and size.
    /// </summary>
    GUIResource guiEquipRes;//装备GUI资源
    GUIResource guiFashionRes;//时装GUI资源
    /// <summary>
    /// Offsets passed unchanged to both GUIResource constructors in Init.
    /// </summary>
    int startX, startY;

    //主窗口
    GuiData gdata = null;

    /// <summary>
    /// Host window, cached in Open. It is used to swap the right-hand panel and to offset the model
    /// view's rectangle.
    /// </summary>
    FullScreenGUI fullGUI;//整个画面的G
    GuiData fullGuiData;

    /// <summary>
    /// ID taken from the GUI given to SetRelationGUI. Only the value 201 changes behaviour.
    /// </summary>
    int RelationGUIID = 0;//与当前GUI 联系的 页面
    /// <summary>
    /// When true, the button at rects[11] draws with PackageBtnStyle and fires event 4. Otherwise
    /// it draws with AttrBtnStyle and fires event 3.
    /// </summary>
    bool isOpenAttribute = false;//是否紧紧是角色属性面板

    //声明按钮
    GUIStyle EquipBtnStyle = null;//装备页面标签按钮
    GUIStyle FashionBtnStyle = null;//时装页面标签按钮
    GUIStyle AttrBtnStyle = null;//角色属性按钮
    GUIStyle PackageBtnStyle = null;//背包页面标签按钮

    /// <summary>
    /// Selects ShowEquipWindow or ShowFashionWindow and which tab button is drawn. SelectOnFashion
    /// does nothing while this is true.
    /// </summary>
    public bool isShowEquipWindow = true;//默认 进来 是默认装备界面
    /// <summary>
    /// Index into the slot arrays of whichever grid is shown. A value of -1 means no slot is
    /// selected; events 3 and 4 set that value.
    /// </summary>
    public int iSelectIndex = -1;//当前选择的装备位置

    //模型 展示
    ModelView modelView = null;
    /// <summary>
    /// Static. It holds the clone made in InitModelView, which FreeModelView destroys.
    /// </summary>
    public static GameObject player = null;

    //装备底板 
    Rect[] EquipRects = null;
    /// <summary>
    /// One placeholder image per equipment slot, drawn when the slot is empty.
    /// </summary>
    Texture2D[] EquipGrayTexture = null;
    /// <summary>
    /// Rectangles for the per-slot notice icon, offset from the slot rectangles in the same way.
    /// </summary>
    Rect[] EquipNoticeRect = null;
    /// <summary>
    /// Four gem rectangles for each of the eight equipment slots.
    /// </summary>
    Rect[][] EquipStonesRect = null;

    //时装底板
    Rect[] FashionRects = null;
    /// <summary>
    /// One placeholder per fashion slot, indexed like FashionRects.
    /// </summary>
    Texture2D[] FashionGrayTexture = null;
    /// <summary>
    /// Per-slot notice rectangles for the fashion grid.
    /// </summary>
    Rect[] FashionNoticeRect = null;

    /// <summary>
    /// Both coordinates default to 0 and are only stored here; Init passes them to the layout
    /// loaders.
    /// </summary>
    public PlayerEquipGUI(int x = 0, int y = 0)
    {
        startX = x;
        startY = y;
    }
    /// <summary>
    /// Adds both layouts to the GUI manager. Call it after Init, because before Init both fields
    /// are null.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiEquipRes);
        Control.guiManager.guiResources.Add(this.guiFashionRes);
    }

    /// <summary>
    /// 打开
    /// </summary>
    public void Open()
    {
        // gdata is created by Init, so Open must follow Init.
        gdata.isShow = true;

        // The host is looked up once, on the first Open, and then reused.
        if (fullGUI == null)
        {
            fullGUI = (FullScreenGUI)(Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI));
        }
        // The host's data is read on every Open, so the model view offset follows the host's
        // current position.
        if (fullGUI != null)
        {
            fullGuiData = fullGUI.GetGUIData();
        }

        // Runs after fullGuiData is set, because InitModelView adds the host's x and y to its
        // rectangle.
        InitModelView();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        // Free also nulls gdata, so after Close both Draw and Action skip this window until Init
        // runs again.
        Free();
    }

    /// <summary>
    ///加载装备GUI资源
    /// </summary>
    public void Init()
    {
        // The window starts hidden; Open makes it visible.
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_PlayerEquipGUI;

        this.guiEquipRes = new GUIResource("PlayerEquipGUI", true, startX, startY);
        // The window's bounds come from the equipment layout only. The fashion layout is loaded
        // with the same start offsets.
        gdata.x = (int)this.guiEquipRes.ox; gdata.y = (int)this.guiEquipRes.oy;
        gdata.width = this.guiEquipRes.width; gdata.height = this.guiEquipRes.height;

        this.guiFashionRes = new GUIResource("PlayerFashionGUI", true, startX, startY);

        //声明所有button
        EquipBtnStyle = new GUIStyle();
        // Each tab style gets an up texture and a down texture from Resources. Free unloads these
        // same textures.
        EquipBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_renwu_zhuangbei_up", typeof(Texture2D));
        EquipBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_renwu_zhuangbei_down", typeof(Texture2D));
        FashionBtnStyle = new GUIStyle();
        FashionBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_renwu_shizhuang_up", typeof(Texture2D));
        FashionBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_renwu_shizhuang_down", typeof(Texture2D));
        AttrBtnStyle = new GUIStyle();
        AttrBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_renwu_shuxing_up", typeof(Texture2D));
        AttrBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_renwu_shuxing_down", typeof(Texture2D));
        PackageBtnStyle = new GUIStyle();
        PackageBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_renwu_beibao_up", typeof(Texture2D));
        PackageBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_renwu_beibao_down", typeof(Texture2D));

        //声明 区域
        EquipRects = new Rect[8];
        EquipGrayTexture = new Texture2D[8];
        EquipNoticeRect = new Rect[8];
        EquipStonesRect = new Rect[8][];

        // Slots go two per row: column i % 2 and row (i - i % 2) / 2, spaced by the width and
        // height of rects[44]. For example, i = 5 gives column 1 and row 2, so x = rects[44].width
        // and y = 2 * rects[44].height. The slot, notice and four gem rectangles of a slot all
        // take this same offset from their template rects.
        for (int i = 0; i < 8; i++)
        {
            float x = (i % 2) * this.guiEquipRes.rects[44].width;
            float y = ((i - (i % 2)) / 2) * this.guiEquipRes.rects[44].height;
            EquipRects[i] = new Rect(this.guiEquipRes.rects[5].x + x,
                                     this.guiEquipRes.rects[5].y + y,
                                     this.guiEquipRes.rects[5].width,
                                     this.guiEquipRes.rects[5].height);
            EquipNoticeRect[i] = new Rect(this.guiEquipRes.rects[4].x + x,
                                          this.guiEquipRes.rects[4].y + y,
                                          this.guiEquipRes.rects[4].width,
                                          this.guiEquipRes.rects[4].height);
            EquipStonesRect[i] = new Rect[4];
            EquipStonesRect[i][0] = new Rect(this.guiEquipRes.rects[29].x + x,
                                             this.guiEquipRes.rects[29].y + y,
                                             this.guiEquipRes.rects[29].width,
                                             this.guiEquipRes.rects[29].height);
            EquipStonesRect[i][1] = new Rect(this.guiEquipRes.rects[30].x + x,
                                             this.guiEquipRes.rects[30].y + y,
                                             this.guiEquipRes.rects[30].width,
                                             this.guiEquipRes.rects[30].height); ;
            EquipStonesRect[i][2] = new Rect(this.guiEquipRes.rects[32].x + x,
                                             this.guiEquipRes.rects[32].y + y,
                                             this.guiEquipRes.rects[32].width,
                                             this.guiEquipRes.rects[32].height); ;
            EquipStonesRect[i][3] = new Rect(this.guiEquipRes.rects[33].x + x,
                                             this.guiEquipRes.rects[33].y + y,
                                             this.guiEquipRes.rects[33].width,
                                             this.guiEquipRes.rects[33].height); ;
        }
        // The image index for each slot is fixed per position and does not follow slot order.
        EquipGrayTexture[0] = this.guiEquipRes.images[5];
        EquipGrayTexture[1] = this.guiEquipRes.images[7];
        EquipGrayTexture[2] = this.guiEquipRes.images[8];
        EquipGrayTexture[3] = this.guiEquipRes.images[9];
        EquipGrayTexture[4] = this.guiEquipRes.images[13];
        EquipGrayTexture[5] = this.guiEquipRes.images[6];
        EquipGrayTexture[6] = this.guiEquipRes.images[10];
        EquipGrayTexture[7] = this.guiEquipRes.images[22];

        //声明 时装 区域
        FashionRects = new Rect[5];
        FashionNoticeRect = new Rect[5];

        FashionGrayTexture = new Texture2D[5];
        // The fashion placeholders likewise come from fixed, non-sequential image indexes.
        FashionGrayTexture[0] = this.guiFashionRes.images[21];
        FashionGrayTexture[1] = this.guiFashionRes.images[24];
        FashionGrayTexture[2] = this.guiFashionRes.images[23];
        FashionGrayTexture[3] = this.guiFashionRes.images[22];
        FashionGrayTexture[4] = this.guiFashionRes.images[20];

        // Uses the same two-column layout as the equipment grid. With five slots, i = 4 sits alone
        // at column 0, row 2.
        for (int i = 0; i < 5; i++)
        {
            float x = (i % 2) * this.guiFashionRes.rects[44].width;
            float y = ((i - (i % 2)) / 2) * this.guiFashionRes.rects[44].height;

            FashionRects[i] = new Rect(this.guiFashionRes.rects[4].x + x,
                                     this.guiFashionRes.rects[4].y + y,
                                     this.guiFashionRes.rects[4].width,
                                     this.guiFashionRes.rects[4].height);

            FashionNoticeRect[i] = new Rect(this.guiFashionRes.rects[19].x + x,
                                      this.guiFashionRes.rects[19].y + y,
                                      this.guiFashionRes.rects[19].width,
                                      this.guiFashionRes.rects[19].height);
        }

        // Called once per Init, after all rectangles are built.
        Control.equipmentManager.CheckWitchCanDevelop();//检查能否进阶 强化等
    }
    private void InitModelView()
    {
        // Clones the player's current GameObject, so the preview can animate on its own.
        player = Object.Instantiate(PlayerManager.playerState.GameObject) as GameObject;

        // A player with wings loops a different idle clip from one without.
        if (PlayerManager.playerState.HasWing)
        {
            Utils.PlayAniamtion(player, "cbdj", WrapMode.Loop);
        }
        else
        {
            Utils.PlayAniamtion(player, "daiji1", WrapMode.Loop);
        }

        // The model view's rectangle is rects[3], shifted by the host's x and y when host data
        // exists. ShowMainWindow draws the render target at the unshifted rects[3].
        float fx = guiEquipRes.rects[3].x;
        float fy = guiEquipRes.rects[3].y;
        if (fullGuiData != null)
        {
            fx += fullGuiData.x;
            fy += fullGuiData.y;
        }
        // The view renders the clone into a buffer, and ShowMainWindow draws that buffer as
        // RenderTarget.
        modelView = new ModelView(new Rect(fx, fy, guiEquipRes.rects[3].width, guiEquipRes.rects[3].height), player, 1.3f, ViewMode.RenderBufferMode, 0.7f, 1024, 1024);
    }
    /// <summary>
    /// The clone is destroyed only together with an existing model view.
    /// </summary>
    private void FreeModelView()
    {
        if (modelView != null)
        {
            modelView.Free();
            Object.Destroy(player);
        }
    }
    /// <summary>
    /// 释放资源
    /// </summary>
    private void Free()
    {
        // gdata is cleared first, so Draw, Action and GUIEvent-driven drawing stop touching this
        // window.
        this.gdata = null;

        // Each layout is freed and then set to null, so a second Free skips it.
        if (this.guiEquipRes != null)
        {
            guiEquipRes.Free();
            guiEquipRes = null;
        }
        if (guiFashionRes != null)
        {
            guiFashionRes.Free();
            guiFashionRes = null;
        }

        //销毁button
        if (EquipBtnStyle != null)
        {
            // Unloads the textures loaded in Init. The style objects themselves stay assigned.
            Resources.UnloadAsset(EquipBtnStyle.normal.background);
            Resources.UnloadAsset(EquipBtnStyle.active.background);
        }
        if (FashionBtnStyle != null)
        {
            Resources.UnloadAsset(FashionBtnStyle.normal.background);
            Resources.UnloadAsset(FashionBtnStyle.active.background);
        }
        if (AttrBtnStyle != null)
        {
            Resources.UnloadAsset(AttrBtnStyle.normal.background);
            Resources.UnloadAsset(AttrBtnStyle.active.background);
        }
        if (PackageBtnStyle != null)
        {
            Resources.UnloadAsset(PackageBtnStyle.normal.background);
            Resources.UnloadAsset(PackageBtnStyle.active.background);
        }

        // The model view and its clone are released last.
        FreeModelView();
    }

    /// <summary>
    /// 逻辑(为绘制GUI做准备)
    /// </summary>
    public void Action()
    {
        // The model only updates while the window has focus. Draw, by contrast, runs whenever the
        // window is shown.
        if (gdata != null && gdata.isFocus && modelView != null)
        {
            modelView.Update();
        }
    }

    /// <summary>
    /// 绘制GUI
    /// </summary>
    public void Draw()
    {
        // All drawing for the window happens in ShowMainWindow.
        if (gdata != null && gdata.isShow)
        {
            ShowMainWindow();
        }
    }

    /// <summary>
    /// 显示主窗口
    /// </summary>
    private void ShowMainWindow()
    {
        // 背景底板
        GUI.DrawTexture(this.guiEquipRes.rects[37], this.guiEquipRes.images[37]);

        // IMGUI paints later calls on top of earlier ones. The order of these background draws
        // therefore sets their layering, with rects[37] at the bottom.
        GUI.DrawTexture(this.guiEquipRes.rects[2], this.guiEquipRes.images[2]);

        GUI.DrawTexture(this.guiEquipRes.rects[36], this.guiEquipRes.images[36]);

        //显示模型
        if (modelView != null)
        {
            // Show runs before RenderTarget is read. The texture is drawn only when the render
            // target exists.
            modelView.Show();
            if (modelView.RenderTarget)
            {
                GUI.DrawTexture(this.guiEquipRes.rects[3], modelView.RenderTarget);
            }
        }

        //阵营
        GUI.DrawTexture(this.guiEquipRes.rects[38],
                        this.guiEquipRes.images[39]);

        // The camp text is looked up in strEnumCamp using the player's bCamp value.
        GUI.Label(this.guiEquipRes.rects[23],
                    string.Format("<color={0}>阵营：</color>{1}", CommonText.strTextColors[12],
                                    EnumManager.strEnumCamp[PlayerManager.player.bCamp]),
                    CommonText.str22leftStyles[0]);
        //公会
        GUI.DrawTexture(this.guiEquipRes.rects[39],
                        this.guiEquipRes.images[39]);
        // This literal is shown when the player has no guild.
        string guildName = "无";
        if(GuildManager.PlayerGuild!=null)//有公会
        {
            guildName = GuildManager.PlayerGuild.name;
        }
        GUI.Label(this.guiEquipRes.rects[24],
                    string.Format("<color={0}>公会：</color>{1}", CommonText.strTextColors[12],
                                    guildName),
                    CommonText.str22leftStyles[0]);

        //等级背景
        GUI.DrawTexture(this.guiEquipRes.rects[34],
                        this.guiEquipRes.images[34]);

        //姓名
        MyGUI.Label(this.guiEquipRes.rects[25], 
                    PlayerManager.player.strName,
                   CommonText.str30middleStyles[10],
                   1f);

        //等级
        MyGUI.Label(this.guiEquipRes.rects[35],
                    "Lv." + PlayerManager.player.iLevel,
                    CommonText.str24middleStyles[5],
                    1f);

        //战力
        GUI.DrawTexture(this.guiEquipRes.rects[26], this.guiEquipRes.images[26]);

        GUI.DrawTexture(this.guiEquipRes.rects[27], this.guiEquipRes.images[27]);

        // Concatenating with an empty string turns the combat power number into label text.
        MyGUI.Label(this.guiEquipRes.rects[28],
                    "" + PlayerManager.player.iPlayerTotalZhanLi,
                    CommonText.str28leftStyles[4],
                    1f);

        // 替身娃娃生效
        if (PlayerManager.player.iTiShenLeftDay > 0)
        {
            // This line is drawn only while the day count is above zero.
            MyGUI.Label(this.guiEquipRes.rects[31],
                string.Format("替身娃娃效果：<color={0}>{1}</color> 天", CommonText.strTextColors[1],
                PlayerManager.player.iTiShenLeftDay),
                CommonText.str20middleStyles[0],
                1f);
        }

        //装备 或 时装 底板
        if (this.isShowEquipWindow)
        {
            // Only one grid is drawn each frame, chosen by isShowEquipWindow.
            ShowEquipWindow();
        }
        else
        {
            ShowFashionWindow();
        }

        //页签按钮
        if (this.isShowEquipWindow)
        {
            //时装页签按钮
            if (GUI.Button(this.guiEquipRes.rects[12], string.Empty, this.FashionBtnStyle))
            {
                // Returns right after a tab click. The badge and the attribute/package button are
                // then not drawn for the rest of this frame.
                this.GUIEvent(2);
                return;
            }
            // On the equipment page, the badge shows the fashion side's count, because it sits on
            // the fashion tab.
            if (FashionManager.iCanDevelopCount > 0)
            {
                GUI.DrawTexture(this.guiEquipRes.rects[40],
                                this.guiEquipRes.images[4]);
            }
        }
        else
        {
            //装备页签按钮
            if (GUI.Button(this.guiEquipRes.rects[12], string.Empty, this.EquipBtnStyle))
            {
                this.GUIEvent(5);
                return;
            }
            // On the fashion page, the same badge spot shows the equipment side's count.
            if (EquipmentManager.iCanDevelopCount > 0)
            {
                GUI.DrawTexture(this.guiEquipRes.rects[40],
                                this.guiEquipRes.images[4]);
            }
        }

        //属性按钮
        if (isOpenAttribute == true)
        {
            //背包按钮
            if (GUI.Button(this.guiEquipRes.rects[11], string.Empty, this.PackageBtnStyle))
            {
                // Unlike the tab buttons, this does not return, so the frame finishes as normal.
                this.GUIEvent(4);
            }
        }
        else
        {
            //属性按钮
            if (GUI.Button(this.guiEquipRes.rects[11], string.Empty, this.AttrBtnStyle))
            {
                // Event 3 replaces the host's right panel with the attribute view.
                this.GUIEvent(3);
            }
        }


    }

    /// <summary>
    /// 显示装备窗口
    /// </summary>
    private void ShowEquipWindow()
    {
        // All eight base images are drawn first, whatever the equipment data holds.
        for (int i = 0; i < this.EquipRects.Length; i++)//装备底板
        {
            GUI.DrawTexture(this.EquipRects[i], this.guiEquipRes.images[14]);//底板特效
        }
        // DressEquip's index is also used for EquipRects, EquipGrayTexture and EquipStonesRect, so
        // its length must not exceed eight.
        if (EquipmentManager.DressEquip != null)
        {
            for (int i = 0; i < EquipmentManager.DressEquip.Length; i++)
            {
                // A null entry skips the whole iteration, including its button, so that slot
                // cannot be clicked.
                if (EquipmentManager.DressEquip[i] == null)
                {
                    continue;
                }
                // An id of 0 or less marks an empty slot, which shows its placeholder.
                if (EquipmentManager.DressEquip[i].id <= 0)//没有装备
                {
                    GUI.DrawTexture(this.EquipRects[i], EquipGrayTexture[i]);
                    if (i == this.iSelectIndex)
                    {
                        GUI.DrawTexture(this.EquipRects[i], CommonTexture2.SelectFrameSquare);
                    }
                }
                else
                {
                    // The item's iQuality value picks the coloured background.
                    GUI.DrawTexture(this.EquipRects[i], CommonTexture2.PropsColorBGSquare[EquipmentManager.DressEquip[i].iQuality]);
                    // The icon is fetched lazily. On the frame that loads it, no icon is drawn; it
                    // appears from the next frame on.
                    if (EquipmentManager.DressEquip[i].texPicture == null)
                    {
                        EquipmentManager.DressEquip[i].texPicture = Resource.GetIcon(EquipmentManager.DressEquip[i].strPictureName, 1, 1, false, false);
                    }
                    else
                    {
                        GUI.DrawTexture(this.EquipRects[i], EquipmentManager.DressEquip[i].texPicture);
                    }
                    if (i == this.iSelectIndex)
                    {
                        GUI.DrawTexture(this.EquipRects[i], CommonTexture2.SelectFrameSquare);
                    }

                    // All four gem backgrounds are drawn for every occupied slot before any gems.
                    for (int index = 0; index < EquipStonesRect[i].Length; index++)
                    {
                        GUI.DrawTexture(EquipStonesRect[i][index], this.guiEquipRes.images[29]);
                    }
                    if (EquipmentManager.DressEquipDevelop != null && EquipmentManager.DressEquipDevelop[i] != null)
                    {
                        if (EquipmentManager.DressEquipDevelop[i].aStones != null)
                        {
                            int count = EquipmentManager.DressEquipDevelop[i].aStones.Length;
                            for (int index = 0; index < count; index++)
                            {
                                // Skips empty gem entries and any gems beyond the four available
                                // rectangles.
                                if (EquipmentManager.DressEquipDevelop[i].aStones[index].iPropsId <= 0 ||
                                    index >= EquipStonesRect[i].Length)
                                {
                                    continue;
                                }
                                // A gem is drawn only if its icon is already loaded; this method
                                // never loads gem icons.
                                if (EquipmentManager.DressEquipDevelop[i].aStones[index].texIcon != null)
                                {
                                    GUI.DrawTexture(EquipStonesRect[i][index], EquipmentManager.DressEquipDevelop[i].aStones[index].texIcon);
                                   
                                }
                            }
                        }

                        if (EquipmentManager.DressEquip[i].id > 0)
                        {
                            // The notice icon appears if any one of the four development flags is
                            // set.
                            if (EquipmentManager.DressEquipDevelop[i].isCanFengLingNow || //是否可以封灵
                             EquipmentManager.DressEquipDevelop[i].isCanHitStarsNow || //镶嵌
                             EquipmentManager.DressEquipDevelop[i].isCanInsertNow ||//洗炼
                             EquipmentManager.DressEquipDevelop[i].isCanStrengNow)//强化
                            {
                                GUI.DrawTexture(EquipNoticeRect[i], this.guiEquipRes.images[4]);
                            }
                        }
                    }
                }

                //按钮 点击 后选择不同装备 并 右边GUI显示
                if (GUI.Button(EquipRects[i], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    // The index is stored before GUIEvent(1), because that event reads
                    // iSelectIndex.
                    this.iSelectIndex = i;
                    this.GUIEvent(1);
                }
            }
        }
    }

    /// <summary>
    /// 显示时装窗口
    /// </summary>
    private void ShowFashionWindow()
    {
        // Unlike the equipment grid, base images are drawn only for entries that are not null.
        if (FashionManager.fashionDress != null)
        {
            for (int i = 0; i < FashionManager.fashionDress.Length; i++)
            {
                if (FashionManager.fashionDress[i] == null)
                {
                    continue;
                }
                // fashionDress's index also indexes FashionRects and FashionGrayTexture, so its
                // length must not exceed five.
                GUI.DrawTexture(this.FashionRects[i], this.guiFashionRes.images[4]);//底板特效
                // A dress id of 0 or less marks an empty fashion slot.
                if (FashionManager.fashionDress[i].dress.id <= 0)//没有装备
                {
                    GUI.DrawTexture(this.FashionRects[i], FashionGrayTexture[i]);
                }
                else
                {
                    // The dress's pinzhi value picks the coloured background.
                    GUI.DrawTexture(this.FashionRects[i], CommonTexture2.PropsColorBGSquare[FashionManager.fashionDress[i].dress.pinzhi]);
                    // The icon is loaded lazily and logged once fetched, and drawn from the next
                    // frame on.
                    if (FashionManager.fashionDress[i].dress.iconDress == null)
                    {
                        FashionManager.fashionDress[i].dress.iconDress = Resource.GetIcon(FashionManager.fashionDress[i].dress.icon, 1, 1, false, false);
                        Debuger.Log("身着的时装图标: --->获取" + FashionManager.fashionDress[i].dress.icon);
                    }
                    else
                    {
                        GUI.DrawTexture(this.FashionRects[i], FashionManager.fashionDress[i].dress.iconDress);
                    }
                }

                //按钮 点击 后选择不同装备 并 右边GUI显示
                if (GUI.Button(this.FashionRects[i], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    this.iSelectIndex = i;
                    this.GUIEvent(7);
                }
                // The selection frame is drawn after the button, so it appears on top.
                if (i == this.iSelectIndex)
                {
                    GUI.DrawTexture(this.FashionRects[i], CommonTexture2.SelectFrameSquare);
                }

                // The notice icon appears when isCanHeCheng or isCanQiangHua is set.
                if (FashionManager.fashionDress[i].isCanHeCheng || FashionManager.fashionDress[i].isCanQiangHua)
                {
                    GUI.DrawTexture(FashionNoticeRect[i], this.guiFashionRes.images[19]);
                }

            }
        }
    }

    /// <summary>
    /// 返回当前点击的点击按钮类型
    /// </summary>
    public int CurrentClickButton()
    {
        // Always returns 0.
        return 0;
    }
    /// <summary>
    /// 绘制窗口，该窗口有需要特殊处理的
    /// </summary>
    /// <param name="targetposition"></param>
    /// <param name="showme"></param>
    /// <param name="type"></param>
    public void DrawHintBox(Rect targetposition, bool showme, HintType type) { }
    /// <summary>
    /// 返回GUI自身数据
    /// </summary>
    public GuiData GetGUIData() { return this.gdata; }
    /// <summary>
    /// 响应GUI事件
    /// </summary>
    /// <param name="eventType">事件类型</param>
    public void GUIEvent(int eventType)
    {
        // The event type is recorded before any checks, so it is stored even when the click is
        // then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        // Acts only while the window has focus and the input manager's GetState returns true.
        if (this.gdata.isFocus && Control.inputManager.GetState())
        {
            // The guide manager can veto the event, and then no sound plays.
            if (!Control.myGuideManager.CanTriggerUiEvent())
            {
                return;
            }

            // Plays for every accepted event, including types that the switch ignores.
            Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
            switch (eventType)
            {
                case 5://装备页签
                    {
                        // Switching to the equipment tab selects slot 0. It passes false so that
                        // an empty slot shows no tip.
                        this.iSelectIndex = 0;
                        this.isShowEquipWindow = true;
                        SelectOnEuquip(this.iSelectIndex, false);
                    }
                    break;
                case 1://选择装备
                    {
                        // Runs with the index that the slot button stored just before.
                        this.SelectOnEuquip(this.iSelectIndex);
                    }
                    break;
                case 2://时装页签
                    {
                        this.iSelectIndex = 0;
                        // The flag is cleared before SelectOnFashion is called, because that
                        // method returns early while the flag is true.
                        this.isShowEquipWindow = false;
                        this.SelectOnFashion(this.iSelectIndex);
                    }
                    break;
                case 7://选择时装
                    {
                        this.SelectOnFashion(this.iSelectIndex);
                    }
                    break;
                case 3://属性
                    {
                        // The selection is cleared even when there is no host. isOpenAttribute
                        // changes only when a host exists.
                        this.iSelectIndex = -1;
                        if (fullGUI != null)
                        {
                            fullGUI.SetRightGUI(new PlayerAttributeGUI(true));
                            this.isOpenAttribute = true;
                        }
                    }
                    break;
                case 4://背包
                    {
                        this.iSelectIndex = -1;
                        if (fullGUI != null)
                        {
                            // The package panel opened here gets 2 as its second argument, while
                            // SelectOnEuquip uses 1.
                            fullGUI.SetRightGUI(new PackageGUI(true, 2));
                            this.isOpenAttribute = false;
                        }

                    }
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 设置焦点
    /// </summary>
    /// <param name="ok"></param>
    public void SetFoucs(bool ok) { this.gdata.isFocus = ok; }

    //选择某一个装备
    private void SelectOnEuquip(int iSelectIndex,bool isNeedTips=true)
    {
        // Without a host, selecting a slot has no effect.
        if (fullGUI != null)
        {
            EquipStrengthenGUI gui = (EquipStrengthenGUI)fullGUI.GetGUIByID(152);
            PackageGUI pGUI = fullGUI.GetPackageGUI();

            // An occupied slot opens the strengthen panel, or retargets an existing one, passing
            // -1 as the second argument.
            if (EquipmentManager.DressEquip[iSelectIndex].id > 0)
            {
                if (gui == null)
                {
                    fullGUI.SetRightGUI(new EquipStrengthenGUI(true, EquipmentManager.DressEquip[iSelectIndex]));
                }
                else
                {
                    gui.SetTargetEquip(EquipmentManager.DressEquip[iSelectIndex], -1);
                }
            }
            else
            {
                if (isNeedTips)//当对某个装备进行操作时，该装备不存在 需要提示
                {
                    // The position name is read at iSelectIndex + 1, so slot 0 reads entry 1.
                    string strEquipPositionName = EnumManager.strEnumEquipPosition[iSelectIndex + 1];
                    string strContent = string.Format("装备<color={0}>{1}</color>后才可以进行强化等操作", CommonText.strTextColors[4], strEquipPositionName);
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strContent, false));
                }
                // An empty slot opens a package panel with argument 1, or makes an existing one
                // call GetPropsByType(1).
                if (pGUI == null)
                {
                    fullGUI.SetRightGUI(new PackageGUI(true, 1));
                }
                else
                {
                    pGUI.GetPropsByType(1);
                }
            }
        }
    }

    /// <summary>
    /// Scans from slot 0 and selects the first occupied slot. If no slot is occupied, it returns
    /// null and leaves iSelectIndex unchanged.
    /// </summary>
    public Props FundAndSelectOneDressEquip()
    {
        if (EquipmentManager.DressEquip != null)
        {
            for (int i = 0; i < EquipmentManager.DressEquip.Length; ++i)
            {
                if (EquipmentManager.DressEquip[i] != null && EquipmentManager.DressEquip[i].id > 0)
                {
                    iSelectIndex = i;
                    return EquipmentManager.DressEquip[i];
                }
            }
        }
        return null;
    }

    //选择某一个时装
    public void SelectOnFashion(int iIndex)
    {
        // Ignored while the equipment grid is shown.
        if (this.isShowEquipWindow)
        {
            return;
        }
        this.iSelectIndex = iIndex;
        if (fullGUI != null)
        {
            FashionStrengthenGUI gui = (FashionStrengthenGUI)fullGUI.GetGUIByID(156);
            if (gui == null)
            {
                // The new panel gets its target before it is handed to the host.
                FashionStrengthenGUI fshGUI = new FashionStrengthenGUI(true);
                fshGUI.SetTargetFashion(this.iSelectIndex);
                fullGUI.SetRightGUI(fshGUI);
            }
            else
            {
                gui.SetTargetFashion(this.iSelectIndex);
            }

        }
    }
    /// <summary>
    /// 设置关联GUI
    /// </summary>
    /// <param name="relation">关联GUI</param>
    public void SetRelationGUI(IGUI relation)
    {
        // A null relation leaves both RelationGUIID and isOpenAttribute as they were.
        if (relation == null)
        {
            return;
        }
        // If the relation has no data, RelationGUIID keeps its old value, and the flag below is
        // recomputed from that old ID.
        if (relation.GetGUIData() != null)
        {
            this.RelationGUIID = relation.GetGUIData().id;
        }

        // With ID 201 the button shows the package variant; any other ID shows the attribute
        // variant.
        if (RelationGUIID == 201)//从整理界面切换来时 需要属性界面按钮隐藏
        {
            isOpenAttribute = true;
        }
        else//否则显示属性按钮
        {
            isOpenAttribute = false;
        }
    }

}
