/*
 * Tower-defence stage selection screen. Stages sit side by side in a horizontally sliding strip
 * above a toolbar, with personal and server-wide best times and buttons for quick entry, forming a
 * team or viewing the best-pass players. Stage data and entry counters are static and shared by
 * all instances. InitAllTowerInfo fills them from a server message, the other static methods
 * change stage states and counters, and InitEnterTime derives the remaining counts from VIP
 * permissions. Init creates resources, requests data once if none has arrived, then builds the
 * toolbar and icons. Action turns the slide offset into the selected stage, which Draw and
 * GUIEvent use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TowerGUI : IGUI
{
    private GuiData gData;

    private GUIResource guiRes;
	
    private GUIStyle toolbarStyle;
    private Rect toolbarRect;
    private string[] toolbarLabel;

    private float fStartX = 0;

    private Slide towerSlide;

    /// <summary>
    /// Index into allTowers of the selected card. Action keeps it in range and Close resets it to
    /// 0.
    /// </summary>
    private static int iSelectTower = 0;

    /// <summary>
    /// Entries used and purchases made today, as sent by the server. iSurplusTime and
    /// iSurplusBuyTime are derived from these in InitEnterTime.
    /// </summary>
    private static int iHadEnterTime = 0;
    private static int iHadBuyTime = 0;
    private static int iSurplusTime = 5;
    public static int iIngotForBuy = 5;
    private static int iTimeByBuy = 0;
    private static int iSurplusBuyTime = 0;
    //==========================VIP===================
    public static int bTypeForBuyTime = 0;
    public static int iValueForBuyTime = 0;
    //==========================VIP===================

    private static int iCurrVipLevel = 0;

    static List<Crossing> allTowers = new List<Crossing>();
    /// <summary>
    /// Set by InitAllTowerInfo and cleared by ClearTowerInfo. Init requests data only while it is
    /// false.
    /// </summary>
    static bool hadGetData = false;

    /// <summary>
    /// False when the player was below level 25 at the last InitAllTowerInfo. The best-pass button
    /// then shows a level tip instead of the list.
    /// </summary>
    static bool isLevel = true;

    private Crossing crossing;

    //===========================================================
    public TowerGUI() { }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init()
    {
        gData = new GuiData();
        gData.isShow = false;
        gData.id = GUIDef.GUI_TowerGUI;
        gData.isSingleUI = true;

        guiRes = new GUIResource("TowerGUI", true, -1, -1);

        gData.x = (int)guiRes.ox;
        gData.y = (int)guiRes.oy;
        gData.width = guiRes.width;
        gData.height = guiRes.height;

        // The slide covers the card area and steps one card width at a time. Its offset drives
        // both the card positions and the selection in Action.
        towerSlide = new Slide(guiRes.rects[27], Control.inputManager, guiRes.rects[44].width, SlideType.LeftRight, 1000f);

        toolbarStyle = new GUIStyle();
        toolbarStyle.normal.textColor = new Color(223.0f / 255.0f, 189.0f / 255.0f, 91.0f / 255.0f, 1.0f);
        toolbarStyle.onNormal.textColor = Color.white;
        toolbarStyle.font = CommonFont.commonFont;
        toolbarStyle.fontSize = CommonFont.Size20;
        toolbarStyle.alignment = TextAnchor.MiddleCenter;
        toolbarStyle.normal.background = guiRes.images[21];
        toolbarStyle.onNormal.background = guiRes.images[25];

        // The request is made only once. InitTrialsInfo below works with whatever list is present
        // at this moment.
        if (!hadGetData)
            Control.towerManager.GetAllTowerInfoDate(true, null);

        InitTrialsInfo();
    }

    public void Open()
    {
        gData.isShow = true;
    }

    public void Close()
    {
        FreeIcons();
        gData.isShow = false;
        gData = null;
        toolbarStyle = null;
        guiRes.Free();
        // The selection is static, so it is reset here for the next opening.
        iSelectTower = 0;
    }

    public void Action()
    {
        if (gData == null || !gData.isShow || !gData.isFocus)
            return;

        if (allTowers != null && allTowers.Count > 0 && towerSlide != null)
        {
            float currX = towerSlide.Update();
            fStartX = currX + (guiRes.rects[44].x - guiRes.rects[27].x) + guiRes.rects[44].width;
            // With cards 300 wide, an offset of -650 selects card 2. The clamp keeps the index
            // inside the list even when the slide goes past either end.
            iSelectTower = (int)(Mathf.Abs(currX) / guiRes.rects[44].width);
            iSelectTower = Mathf.Clamp(iSelectTower, 0, allTowers.Count - 1);
        }
    }

    public void Draw()
    {
        if (gData != null && gData.isShow)
        {
            GUI.BeginGroup(new Rect(gData.x, gData.y, gData.width, gData.height));
            Window(gData.id);
            GUI.EndGroup();
        }
    }

    private void Window(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[9], guiRes.images[9], 10);

        // The return button closes the screen through GUIEvent and stops drawing for this frame.
        if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            this.GUIEvent(1);
            return;
        }

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
        GUI.Label(guiRes.rects[30], "塔 防", CommonText.str22middleStyles[0]);

        GUI.Label(guiRes.rects[11], "可购买次数：", CommonText.str22leftStyles[0]);
        GUI.Label(guiRes.rects[12], "今日剩余挑战次数：", CommonText.str22leftStyles[0]);

        GUI.Label(guiRes.rects[15], iSurplusBuyTime.ToString(), CommonText.str26leftStyles[4]);
        GUI.Label(guiRes.rects[16], iSurplusTime.ToString(), CommonText.str26leftStyles[4]);

        DrawCrossings();
    }

    private Rect OffsetRect(Rect rect,Vector2 pos)
    {
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }
    private void DrawCrossings()
    {
        if (allTowers == null || allTowers.Count < 1)
            return;

        // Offset for card 0. Each card's parts are template rectangles shifted by this offset,
        // which grows by one card width per stage.
        Vector2 pos = new Vector2(fStartX - guiRes.rects[44].x, -guiRes.rects[44].y);
        string des = string.Empty;
        GUI.BeginGroup(guiRes.rects[27]);
        for (int i = 0; i < allTowers.Count; i++)
        {
            GUI.Label(OffsetRect(guiRes.rects[50], pos), allTowers[i].strName, CommonText.str30middleStyles[4]);

            if (allTowers[i].icon)
                GUI.DrawTexture(OffsetRect(guiRes.rects[35], pos), allTowers[i].icon);

            // State 2 draws the card darkened with an overlay and without times or buttons. Other
            // states show best times and the best-pass names.
            if (allTowers[i].state == 2)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[35], pos), guiRes.images[38]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[52], pos), guiRes.images[52]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[34], pos), guiRes.images[34]);
            }
            else
            {
                //boss模型和信息的底图
                GUI.DrawTexture(OffsetRect(guiRes.rects[57], pos), guiRes.images[38]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[53], pos), guiRes.images[38]);

                GUI.DrawTexture(OffsetRect(guiRes.rects[34], pos), guiRes.images[34]);

                GUI.Label(OffsetRect(guiRes.rects[54], pos), "我的最快时间：", CommonText.str22leftStyles[0]);
                GUI.Label(OffsetRect(guiRes.rects[56], pos), allTowers[i].strSelfBest, CommonText.str22leftStyles[1]);

                GUI.Label(OffsetRect(guiRes.rects[46], pos), "全服最快：", CommonText.str22leftStyles[0]);
                GUI.Label(OffsetRect(guiRes.rects[47], pos), "通关时间：", CommonText.str22leftStyles[0]);
                GUI.Label(OffsetRect(guiRes.rects[45], pos), allTowers[i].strOtherBestTime, CommonText.str22leftStyles[5]);
                GUI.Label(OffsetRect(guiRes.rects[48], pos), allTowers[i].strBestFinishTime, CommonText.str22leftStyles[5]);
                GUI.Label(OffsetRect(guiRes.rects[49], pos), allTowers[i].strOtherBestRole, CommonText.str22middleStyles[4]);

                // Every card that is not selected gets a dark overlay. des is taken from the
                // selected card, so the description under the list describes the selected stage.
                if (iSelectTower != i)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[35], pos), guiRes.images[38]);
                }
                else
                    des = allTowers[i].strDes;

                // An invisible button over the best-pass names opens the list, but only when some
                // names were received.
                if (allTowers[i].strOtherBestRole != string.Empty && GUI.Button(OffsetRect(guiRes.rects[49], pos), string.Empty, UnityEngine.GUIStyle.none))
                {
                    this.GUIEvent(5);
                }
            }

            pos.x += guiRes.rects[44].width;
        }
        GUI.EndGroup();
        GUI.Label(guiRes.rects[26], des, CommonText.str24upperleftStyles[0]);

        // The toolbar's return value is not stored, so it only shows the selection and clicking it
        // does not change the stage.
        GUI.Toolbar(toolbarRect, iSelectTower, toolbarLabel, toolbarStyle);

        // Enter and team buttons act only when the selected stage is not in state 2. Otherwise
        // grey copies are drawn and their clicks are ignored.
        if (allTowers[iSelectTower].state != 2)
        {
            if (GUI.Button(guiRes.rects[6], "快速进入", CommonStyle.buttonStyle5))
            {
                this.GUIEvent(4);
                return;
            }

            if (GUI.Button(guiRes.rects[7], "组队", CommonStyle.buttonStyle))
            {
                this.GUIEvent(2);
            }
        }
        else
        {
            GUI.Button(guiRes.rects[6], "快速进入", CommonStyle.buttonGrayStyle);
            GUI.Button(guiRes.rects[7], "组队", CommonStyle.buttonGrayStyle);
        }
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return gData;
    }

    public void GUIEvent(int eventType)
    {
        // Every event is ignored while this GUI lacks focus or the input manager's state is false.
        if (!gData.isFocus || !Control.inputManager.GetState())
            return;

        switch (eventType)
        {
            case 1:
                {
                    Control.guiManager.CloseGUI();
                }
                break;
            case 2:
                {
                    if (iSelectTower < 0)
                        return;

                    // With no entries left, both team and quick entry lead to the purchase
                    // question.
                    if (iSurplusTime > 0)
                    {
                        Crossing crossing = allTowers[iSelectTower];
                        Control.guiManager.OpenGUI(TeamGUI.Instance().InitAttribute(crossing.strName, crossing.iCroID));
                    }
                    else
                    {
                        ShowBuyQuestion();
                    }
                }
                break;
            case 4:
                {
                    if (iSelectTower < 0)
                        return;

                    if (iSurplusTime > 0)
                    {
                        // Starts the selected stage directly, then closes this screen.
                        FubenManager.HandleLoginCheckpoint(true, allTowers[iSelectTower].iCroID, null);
                        Control.guiManager.CloseGUI();
                    }
                    else
                    {
                        ShowBuyQuestion();
                    }
                }
                break;
            case 5:
                {
                    if (iSelectTower < 0)
                        return;

                    if (isLevel)
                    {
                        Control.guiManager.OpenGUI(new AllServeFastestPassGUI(allTowers[iSelectTower]));
                    }
                    else
                        Control.guiManager.OpenGUI(new TipsInfoGUI(1, "你的等级太低！", false));
                }
                break;
        }

    }

    private void ShowBuyQuestion()
    {
        if (iSurplusBuyTime > 0)
        {
            // Builds the price from the server-sent value and the name of its currency type. When
            // no purchases remain, a tip that today's entries are used up is shown instead.
            string str = string.Format("是否需要花费<color=yellow>{0}{1}</color>购买1次进入次数?", iValueForBuyTime , EnumManager.strEnumEconomicValue[bTypeForBuyTime]);
            BuyEnterTimeQuestion question = new BuyEnterTimeQuestion(ComponentEngine.ESceneType.ETower, 1);
            QuestionGUI q = new QuestionGUI(str, question, false, -1, true);
            Control.guiManager.OpenGUI(q);
        }
        else
        {
            ShowInfoGUI gui = new ShowInfoGUI("今日进入次数已经用完,请明天再来！", null);
            Control.guiManager.OpenGUI(gui);
        }
    }

    public void SetFoucs(bool ok)
    {
        gData.isFocus = ok;
        towerSlide.Enable = ok;
    }

    //是否可以进入塔防关卡
    public static bool CanEnterCrossing(int crossing, bool showWrongTip)
    {
        if (allTowers == null || allTowers.Count < 0)
            return false;

        foreach (Crossing tower in allTowers)
        {
            if (tower.iCroID == crossing)
            {
                if (tower.state == 2)
                {
                    if (showWrongTip)
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "该关卡还未开启!"));

                    return false;
                }

                // Recomputes the counters first, so entries counted by ReduceEnterTime are taken
                // into account.
                InitEnterTime();
                if (iSurplusTime < 1)
                {
                    if (showWrongTip)
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "进入该关卡的次数已经用完!"));

                    return false;
                }

                return true;
            }
        }

        // An unknown crossing id is refused without a tip.
        return false;
    }

    /// <summary>
    /// Reads, in this order: entries used, purchases made, currency type, price and stage count.
    /// Then, per stage: id, name, icon name, required level, state, two times in milliseconds, the
    /// best-pass player list and a description. The list is replaced, not merged.
    /// </summary>
    public static void InitAllTowerInfo(Message msg, int result)
    {
        hadGetData = true;

        iHadEnterTime = msg.GetByte();
        iHadBuyTime = msg.GetByte();
        bTypeForBuyTime = msg.GetByte();
        iValueForBuyTime = msg.GetInt();
        int towerCount = msg.GetShort();

        allTowers = new List<Crossing>();

        for (int i = 0; i < towerCount; ++i)
        {
            Crossing tower = new Crossing();

            tower.iCroID = msg.GetInt();
            tower.strName = msg.GetString();
            tower.strIcon = msg.GetString();
            // An empty icon name falls back to a default name, so the icon lookup always has a
            // name.
            if (tower.strIcon == string.Empty)
                tower.strIcon = "_icon";
            tower.iLevel = msg.GetShort();
            tower.state = msg.GetByte();
            // Below level 25 every stage is forced to state 2 and isLevel is cleared. The same
            // player level is checked for each stage.
            if (PlayerManager.player.iLevel < 25)
            {
                isLevel = false;
                tower.state = 2;
            }
            else
                isLevel = true;
            // Integer division turns 65432 ms into 65 s. The property setters then fill the
            // display strings.
            tower.SelfBestTime = msg.GetInt() / 1000;
            tower.OtherBestTime = msg.GetInt() / 1000;

            int bestPassCount = msg.GetShort();
            tower.strOtherBestRole = string.Empty;
            tower.bpData = new BestPassData[bestPassCount];
            for (int j = 0; j < bestPassCount; ++j)
            {
                tower.bpData[j] = new BestPassData();
                tower.bpData[j].role_id = msg.GetInt();
                tower.bpData[j].role_name = msg.GetString();
                tower.bpData[j].iProfession = msg.GetInt();
                tower.bpData[j].role_level = msg.GetShort();
                tower.bpData[j].role_zhanli = msg.GetInt();
                tower.bpData[j].role_shijian = msg.GetString();
                // Each entry overwrites the finish time, so the last player's time is kept. Names
                // are joined, each followed by a space.
                tower.strBestFinishTime = tower.bpData[j].role_shijian;
                tower.strOtherBestRole += string.Format("{0} ", tower.bpData[j].role_name);
            }
            tower.strDes = msg.GetString();
            allTowers.Add(tower);
        }
    }

    //更新通关后获取的信息
    public static void ReduceEnterTime(int crossingID)
    {
        // Counts one entry for a known stage. Remaining entries are recomputed only when
        // InitEnterTime runs, for example through CanEnterCrossing or ModifyEnterTime.
        foreach (Crossing tower in allTowers)
        {
            if (tower.iCroID == crossingID)
            {
                iHadEnterTime++;
                break;
            }
        }
    }

    public static void ModifyEnterTime(int surTime, int surBuyTime)
    {
        // Counts one purchase and recomputes the remaining entry and purchase counts.
        iHadBuyTime++;
        InitEnterTime();
    }

    public static void ModifyCrossingState(int crossingID, byte app)
    {
        for (int i = 0; i < allTowers.Count; i++)
        {
            if (allTowers[i].iCroID == crossingID)
            {
                // A stage already in state 1 is left as it is. Otherwise it becomes 1, and the
                // next stage becomes 0 if it is in state 2 and the player's level meets its
                // requirement.
                if (allTowers[i].state != 1)
                {
                    allTowers[i].state = 1;
                    //处理下一个crossing
                    if (i + 1 < allTowers.Count && allTowers[i + 1] != null && allTowers[i + 1].state == 2 && PlayerManager.player.iLevel >= allTowers[i + 1].iLevel)
                    {
                        allTowers[i + 1].state = 0;
                    }
                }
                break;
            }

        }
    }

    public static void ChangeCrossingState(int crossingID, bool isOpen)
    {
        if (allTowers == null || allTowers.Count < 1)
            return;

        int iIndex = -1;
        for (int i = 0; i < allTowers.Count; i++)
        {
            if (allTowers[i].iCroID == crossingID)
            {
                iIndex = i;
                break;
            }
        }
        if (iIndex == -1) return;

        // Example with four stages and the id at index 2: opening sets stages 0 and 1 to 1 and
        // stage 2 to 0; closing sets stage 1 to 0 and stages 2 and 3 to 2. At index 0, closing
        // sets stage 0 to 0 and locks all later stages.
        if (isOpen)
        {
            for (int i = 0; i < iIndex; i++)
            {
                if (allTowers[i].state != 1)
                {
                    allTowers[i].state = 1;
                }
            }
            allTowers[iIndex].state = 0;
        }
        else
        {
            if (iIndex - 1 >= 0)
            {
                allTowers[iIndex - 1].state = 0;
            }
            else
            {
                allTowers[iIndex].state = 0;
                iIndex++;
            }

            for (int i = iIndex; i < allTowers.Count; i++)
            {
                if (allTowers[i].state != 2)
                    allTowers[i].state = 2;
            }
        }
    }

    public static void ClearTowerInfo()
    {
        hadGetData = false;
        allTowers.Clear();
    }

    private void LoadCrossingsIcons()
    {
        if (allTowers != null && allTowers.Count > 0)
        {
            // Icons are loaded at 60 × 60 by icon name and released by the same name in FreeIcons.
            for (int i = 0; i < allTowers.Count; ++i)
                allTowers[i].icon = Resource.GetIcon(allTowers[i].strIcon, 60, 60, false, false);           
        }
    }

    private void FreeIcons()
    {
        if (allTowers == null || allTowers.Count < 1)
            return;

        foreach (Crossing cross in allTowers)
        {
            if (cross.icon != null)
            {
                Resource.FreeIcon(cross.strIcon);
                cross.icon = null;
            }
        }
    }

    public void InitTrialsInfo()
    {
        if (allTowers != null)
        {
            toolbarLabel = new string[allTowers.Count];
            // Centres a toolbar one button width per stage. With 3 stages 100 wide on a 1280-pixel
            // screen, it starts at 490 and is 300 wide.
            toolbarRect = new Rect(Screen.width / 2 - guiRes.rects[21].width * toolbarLabel.Length / 2, guiRes.rects[21].y, guiRes.rects[21].width * toolbarLabel.Length, guiRes.rects[21].height);

            LoadCrossingsIcons();
            // The slide length is one card width more than the stages take.
            towerSlide.MaxLength = (allTowers.Count + 1) * guiRes.rects[44].width;
           
            CheckCrossingState();

            if (allTowers.Count > 0)
                iSelectTower = 0;
        }

        // Runs even without a list, so the counters still come from VIP data and the last server
        // values.
        InitEnterTime();
    }

    static void InitEnterTime()
    {
        int iBuyLimit = 0;

        VIPPermission permissionBuy = Control.vipManager.GetPermissonBuyEnum(EnumPermission.TaFangBuyTotalCount);
        if (permissionBuy != null)
        {
            iBuyLimit = permissionBuy.iTotalCount;
        }
        // Missing permissions count as zero.
        iBuyLimit = Mathf.Max(0, iBuyLimit);

        int iEnterTime = 0;

        VIPPermission Permission = Control.vipManager.GetPermissonBuyEnum(EnumPermission.TaFangFreeCount);
        if (Permission != null)
        {
            iEnterTime = Permission.iTotalCount;
        }
        iEnterTime = Mathf.Max(0, iEnterTime);

        // Remaining entries are free plus bought minus used: 3 free, 1 bought and 2 used give 2.
        // With a limit of 2 purchases and 1 made, 1 purchase remains. Both results are floored at
        // zero.
        iSurplusTime = iEnterTime + iHadBuyTime - iHadEnterTime;
        iSurplusBuyTime = iBuyLimit - iHadBuyTime;

        iSurplusTime = Mathf.Max(0, iSurplusTime);
        iSurplusBuyTime = Mathf.Max(0, iSurplusBuyTime);
    }

    public static void CheckCrossingState()
    {
        if (allTowers == null || allTowers.Count < 1)
            return;

        for (int i = 0; i < allTowers.Count; ++i)
        {
            if (allTowers[i] == null)
                continue;

            //处理下一个crossing
            if (allTowers[i].state == 1 &&
                i + 1 < allTowers.Count &&
                allTowers[i + 1] != null &&
                allTowers[i + 1].state == 2)
            {
                if (PlayerManager.player.iLevel >= allTowers[i + 1].iLevel)
                {
                    allTowers[i + 1].state = 0;
                }
                // Only the first state-1 stage followed by a state-2 stage is handled. The loop
                // stops there even when the level is too low, so later stages stay as they are.
                break;
            }
        }
    }
}

/// <summary>
/// One tower-defence stage as received from the server. Its display strings are filled by the time
/// setters, and its icon is loaded by the screen.
/// </summary>
public class Crossing
{
    public int iCroID;
    public string strName;

    public Texture2D icon;

    public Texture2D fubenIcon;

    public string strIcon;
    public string strFubenInfoIcon;

    public short iLevel;

    public string strSelfBest;
    public string strOtherBestTime;

    int self_shichang = 0;
    public int SelfBestTime
    {
        set
        {
            self_shichang = value;
            // Zero or less means no clear; other values are formatted by Utils.GetTime.
            if (self_shichang <= 0)
            {
                strSelfBest = "尚未通关";
            }
            else
                strSelfBest = Utils.GetTime(self_shichang);
        }
    }

    int best_shichang = 0;
    public int OtherBestTime
    {
        set
        {
            best_shichang = value;
            // Only the no-clear case sets the finish-time string. Otherwise InitAllTowerInfo fills
            // it from the best-pass list, which it reads after this setter runs.
            if (best_shichang <= 0)
            {
                strOtherBestTime = "尚未通关";
                strBestFinishTime = "--:--:--";
            }
            else
                strOtherBestTime = Utils.GetTimeFormat(best_shichang, 3);
        }
    }

    public string strDes;

    /// <summary>
    /// Starts as 2, the state drawn darkened and refused by CanEnterCrossing, until the server data
    /// or the state methods change it.
    /// </summary>
    public byte state = 2;
    public string strOtherBestRole = string.Empty;

    public string strBestFinishTime = string.Empty;

    public string strOpen = string.Empty;

    public BestPassData[] bpData;

    public bool isTeam;//是否组队

    public int blindFuben;

    public int iApp;
}

/// <summary>
/// One player in a stage's server-wide best-pass list. InitAllTowerInfo copies role_shijian into
/// the stage's finish time and role_name into its list of names.
/// </summary>
public class BestPassData
{
    public int iProfession = 1;
    public int role_id;
    public short role_level;
    public string role_name;
    public int role_zhanli;
    public string role_shijian;
}
