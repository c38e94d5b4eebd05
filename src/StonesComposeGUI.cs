/*
 * Runs a gem-combining window with three input slots and one result slot. Stones enter the slots
 * through SetStones, through the one-click search or by direct assignment, and clicking a filled
 * slot empties it. The compose button sends the three stone ids to equipmentManager.StonesCompose
 * and clears three flags. ComposeSuccess or ComposeFailed later reports the reply. Action then
 * waits until fUIRotateTime has passed since the request before it clears the slots and shows a
 * tip for the result. While a request is pending, the compose button is grey and the result slot
 * is hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class StonesComposeGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    private int startpositionX;
    private int startpositionY;

    private float fUIRotateTime = 0.5f; // 显示该界面后，需要过多少秒后再新的结果
    /// <summary>
    /// Time.time when the last compose request was sent; Action measures the delay from it.
    /// </summary>
    private float fStorTime;
    /// <summary>
    /// These three flags are all true while idle. A compose request sets all three false. A reply
    /// sets isComposeSuccess, the delay sets isUIPlayOver, and Free3stones restores
    /// is3StoneBeClear.
    /// </summary>
    private bool isComposeSuccess = true;
    private bool isUIPlayOver = true;
    private bool is3StoneBeClear = true;

    /// <summary>
    /// Slots hold the package Props objects themselves; one Props can fill several slots when its
    /// stack is large enough.
    /// </summary>
    private Props stone_one;
    private Props stone_two;
    private Props stone_three;
    private Props stone_compose; //合成出来的宝石

    public StonesComposeGUI()
    {
        startpositionX = 0;
        startpositionY = 0;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Init must run first, and again after Close, because Close sets gdata to null.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_StonesComposeGUI;
        guiRes = new GUIResource("StonesComposeGUI", true, startpositionX, startpositionY);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
    }

    /// <summary>
    /// After this, Draw shows nothing, since gdata is null.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
    }

    public void Action()
    {
        // For example, a request at time 10.0 with the 0.5 delay sets isUIPlayOver at about 10.5
        // or later. This check has no isShow test, so it also runs while the window is hidden.
        if (Time.time - fStorTime > fUIRotateTime)
        {
            isUIPlayOver = true;
        }

        // ComposeFailed also sets isComposeSuccess, so the slots clear on failure too; FlyTips
        // then shows a tip only if a result is stored.
        if (isComposeSuccess && isUIPlayOver && !is3StoneBeClear)
        {
            Free3stones();
            FlyTips();
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            ShowMainWindow();
        }
    }

    /// <summary>
    /// 画显示窗口
    /// </summary>
    private void ShowMainWindow()
    {
        GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]); //MiniBackground
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);//背景框
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);

        if (stone_one != null)
        {
            // A missing icon is loaded on this frame and drawn from the next frame on.
            if (stone_one.texPicture != null)
            {
                GUI.DrawTexture(guiRes.rects[6], stone_one.texPicture);
            }
            else
            {
                stone_one.texPicture = Resource.GetIcon(stone_one.strPictureName);
            }
            MyGUI.Label(new Rect(guiRes.rects[6].x, guiRes.rects[6].y + guiRes.rects[6].height - 28 * Utils.scaleY, guiRes.rects[6].width, 20 * Utils.scaleY),
                stone_one.strName, CommonText.str16middleStyles[0], 1);
            if (GUI.Button(guiRes.rects[6], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {//取消宝石
                GUIEvent(3);
                // Returns right away so the rest of the window is not drawn against slots changed
                // mid-frame.
                return;
            }
        }

        // The second and third slots reuse images[6] as their empty frame.
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[6]);
        if (stone_two != null)
        {
            if (stone_two.texPicture != null)
            {
                GUI.DrawTexture(guiRes.rects[7], stone_two.texPicture);
            }
            else
            {
                stone_two.texPicture = Resource.GetIcon(stone_two.strPictureName);
            }
            MyGUI.Label(new Rect(guiRes.rects[7].x, guiRes.rects[7].y + guiRes.rects[7].height - 28 * Utils.scaleY, guiRes.rects[7].width, 20 * Utils.scaleY),
                stone_two.strName, CommonText.str16middleStyles[0], 1);
            if (GUI.Button(guiRes.rects[7], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {//取消宝石
                GUIEvent(4);
                return;
            }
        }

        GUI.DrawTexture(guiRes.rects[8], guiRes.images[6]);
        if (stone_three != null)
        {
            if (stone_three.texPicture != null)
            {
                GUI.DrawTexture(guiRes.rects[8], stone_three.texPicture);
            }
            else
            {
                stone_three.texPicture = Resource.GetIcon(stone_three.strPictureName);
            }
            MyGUI.Label(new Rect(guiRes.rects[8].x, guiRes.rects[8].y + guiRes.rects[8].height - 28 * Utils.scaleY, guiRes.rects[8].width, 20 * Utils.scaleY),
                stone_three.strName, CommonText.str16middleStyles[0], 1);
            if (GUI.Button(guiRes.rects[8], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {//取消宝石
                GUIEvent(5);
                return;
            }
        }

        GUI.DrawTexture(guiRes.rects[14], guiRes.images[6]);
        // The result's icon is loaded in ComposeSuccess, so there is no lazy load here. The slot
        // is hidden until Free3stones sets is3StoneBeClear.
        if (stone_compose != null && is3StoneBeClear)
        {
            if (stone_compose.texPicture != null)
            {
                GUI.DrawTexture(guiRes.rects[14], stone_compose.texPicture);
            }
            MyGUI.Label(new Rect(guiRes.rects[14].x, guiRes.rects[14].y + guiRes.rects[14].height - 28 * Utils.scaleY, guiRes.rects[14].width, 20 * Utils.scaleY),
                stone_compose.strName, CommonText.str16middleStyles[0], 1);
            if (GUI.Button(guiRes.rects[14], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent(6);
                return;
            }
        }

        GUI.Label(guiRes.rects[15], string.Format("提示：<color={0}>点击宝石放入合成框</color>，三颗同等级宝石可合成更高一级的宝石，颜色从三者中随机！",
            CommonText.strTextColors[4]), CommonText.str18leftStyles[0]);

        // Compose is active only with all three slots filled and no request pending; otherwise a
        // grey button is drawn and its click is ignored.
        if (stone_one != null && stone_two != null && stone_three != null && is3StoneBeClear)
        {
            if (MyGUI.Button(guiRes.rects[3], "合成", CommonStyle.buttonStyle))
            {//开始合成
                GUIEvent(1);
            }
        }
        else
        {
            MyGUI.Button(guiRes.rects[3], "合成", CommonStyle.buttonGrayStyle);
        }

        if (MyGUI.Button(guiRes.rects[2], "一键选择", CommonStyle.buttonStyle36))
        {//自动寻找合适的宝石合成
            GUIEvent(2);
        }
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    /// <summary>
    /// 得到界面参数
    /// </summary>
    /// <returns></returns>
    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// 调用界面事件
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        // The event type is recorded before the checks, so it is set even when the event is
        // ignored because focus or input state is off.
        Control.guiManager.currentGUIEventType = eventType;//返回触发的事件
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji");
        if (eventType == 1)
        {//合成——调用合成接口
            // Starts the pending state that Action ends. The same Props in two slots sends its id
            // twice.
            fStorTime = Time.time;
            isComposeSuccess = false;
            isUIPlayOver = false;
            is3StoneBeClear = false;

            Control.equipmentManager.StonesCompose(true, stone_one.id, stone_two.id, stone_three.id);
        }
        else if (eventType == 2)
        {//一键选择
            AoutoFoundComposeStones();
        }
        else if (eventType == 3)
        {//取消宝石
            stone_one = null;
        }
        else if (eventType == 4)
        {//取消宝石
            stone_two = null;
        }
        else if (eventType == 5)
        {//取消宝石
            stone_three = null;
        }
        else if (eventType == 6)
        {//取消合成出来的宝石
            stone_compose = null;
        }
    }

    /// <summary>
    /// 设置是否拥有焦点
    /// </summary>
    /// <param name="ok"></param>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    /// <summary>
    /// 一键选择最低等级合适的宝石
    /// </summary>
    private void AoutoFoundComposeStones()
    {
        if (PackageManager.PackageProps == null)
        {
            return;
        }

        // Clears the previous result so the result slot does not show beside new inputs.
        FreeComposeProps();

        List<Props> sameKindStions = new List<Props>();
        int iNeedCNT = 3, iHas = 0;
        // Starts at 1, so levels below 1 are never searched.
        int iMaxLv = 1;
        foreach (Props p in PackageManager.PackageProps)
        {
            if (p.iBigType == EnumManager.iEnumPropsBigType[2])
            {
                sameKindStions.Add(p);
                iHas += p.iCurStack;
                if (p.iPropsLevel > iMaxLv)
                {
                    iMaxLv = p.iPropsLevel;
                }
            }
        }
        // This total counts stacks across all levels, so passing here does not promise three
        // stones of one level.
        if (sameKindStions.Count <= 0 || iHas < iNeedCNT)
        {
            JumpToStoreQuestion joyes = new JumpToStoreQuestion();
            joyes.SetJumpType(BusinessManager.EnumStoreType.BaoShi);
            QuestionGUI q = new QuestionGUI("宝石数量不足，是否前往商城购买？", joyes);
            Control.guiManager.OpenGUI(q);
            return;
        }
        else
        {
            List<Props> didSt = new List<Props>();
            for (int i = 1; i <= iMaxLv; i++)
            {
                foreach (Props p in sameKindStions)
                {
                    if (p.iPropsLevel == i)
                    {
                        if (didSt.Count < iNeedCNT)
                        {
                            if (p.iCurStack >= 1)
                            {
                                didSt.Add(p);
                            }
                            if (didSt.Count < iNeedCNT)
                            {
                                if (p.iCurStack >= 2)
                                {
                                    didSt.Add(p);
                                }
                                if (didSt.Count < iNeedCNT)
                                {
                                    if (p.iCurStack >= 3)
                                    {
                                        didSt.Add(p);
                                    }
                                }
                            }
                            if (didSt.Count >= iNeedCNT)
                            {
                                break;
                            }
                        }
                    }
                }
                if (didSt.Count >= iNeedCNT)
                {
                    break;
                }
                else
                {
                    // Resets per level, so leftovers from a short level do not mix with the next
                    // one.
                    didSt = null;
                    didSt = new List<Props>();
                }
            }
            if (didSt.Count >= iNeedCNT)
            {
                stone_one = didSt[0];
                stone_two = didSt[1];
                stone_three = didSt[2];
            }
            else
            {
                JumpToStoreQuestion joyes = new JumpToStoreQuestion();
                joyes.SetJumpType(BusinessManager.EnumStoreType.BaoShi); //跳转到商城宝石界面
                QuestionGUI q = new QuestionGUI("未能找到可以进行合成的3个宝石！\n\n是否前往商城购买？", joyes);
                Control.guiManager.OpenGUI(q);
            }
        }
    }

    /// <summary>
    /// Adds a gem to empty slots only while copies of its stack remain unplaced. With isOnlyPutOne
    /// it fills the first empty slot. Otherwise it fills every empty slot it can, for example a
    /// stack of 5 with one copy already in slot one fills slots two and three. It shows a tip when
    /// every copy is already placed or when nothing fits.
    /// </summary>
    public void SetStones(Props stone, bool isOnlyPutOne = true)
    {
        if (stone == null || stone.iBigType != EnumManager.iEnumPropsBigType[2])
        {//不是宝石，跳过处理
            return;
        }

        FreeComposeProps();

        int iHasHere = 0;
        // Slots are matched by id, so a different Props with the same id also counts.
        if (stone_one != null && stone_one.id == stone.id)
        {
            iHasHere++;
        }
        if (stone_two != null && stone_two.id == stone.id)
        {
            iHasHere++;
        }
        if (stone_three != null && stone_three.id == stone.id)
        {
            iHasHere++;
        }
        // For example, a stack of 2 already sitting in two slots gives 2 >= 2 and stops here.
        if (iHasHere >= stone.iCurStack)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(3.0f, "该宝石已全部放入合成框！", CommonText.textColors[7]));
            return;
        }

        bool psh = false;
        if (isOnlyPutOne)
        {
            if (stone_one == null && !psh)
            {
                stone_one = stone;
                psh = true;
            }
            if (stone_two == null && !psh)
            {
                stone_two = stone;
                psh = true;
            }
            if (stone_three == null && !psh)
            {
                stone_three = stone;
                psh = true;
            }
        }
        else
        {
            int iStStackHere = stone.iCurStack - iHasHere;
            if (stone_one == null && iStStackHere > 0)
            {
                stone_one = stone;
                iStStackHere--;
            }
            if (stone_two == null && iStStackHere > 0)
            {
                stone_two = stone;
                iStStackHere--;
            }
            if (stone_three == null && iStStackHere > 0)
            {
                stone_three = stone;
                iStStackHere--;
            }
            // True when at least one slot was filled in this call.
            if (iStStackHere != stone.iCurStack - iHasHere)
            {
                psh = true;
            }
        }
        if (!psh)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(3.0f, "合成框已满，请先移除一颗宝石！", CommonText.textColors[7]));
            return;
        }
    }

    /// <summary>
    /// Builds a display-only Props from the reply and loads its icon now, because the result slot
    /// does not load icons lazily.
    /// </summary>
    public void ComposeSuccess(long guid, string strIcon, int iQuality, string strName)
    {
        isComposeSuccess = true;
        stone_compose = new Props();
        stone_compose.strPictureName = strIcon;
        stone_compose.iQuality = iQuality;
        stone_compose.strName = strName;
        stone_compose.texPicture = Resource.GetIcon(stone_compose.strPictureName);
    }

    /// <summary>
    /// Marks the reply as received so Action can clear the slots; no result is stored.
    /// </summary>
    public void ComposeFailed()
    {
        isComposeSuccess = true;
    }

    private void FlyTips()
    {
        if (stone_compose != null)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "获得：" + stone_compose.strName, false));
        }
    }

    /// <summary>
    /// Releases the result's icon by name if it was loaded, then drops the result.
    /// </summary>
    private void FreeComposeProps()
    {
        if (stone_compose == null)
        {
            return;
        }
        if (stone_compose.texPicture != null)
        {
            Resource.FreeIcon(stone_compose.strPictureName);
            stone_compose.texPicture = null;
        }
        stone_compose = null;
    }

    /// <summary>
    /// Restoring is3StoneBeClear re-enables the compose button and shows the result slot again.
    /// </summary>
    public void Free3stones()
    {
        is3StoneBeClear = true;
        stone_one = null;
        stone_two = null;
        stone_three = null;
    }
}
