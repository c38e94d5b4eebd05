/*
 * Lists the downloadable resource packs as a scrolling column, one row per entry in the user
 * manager's resRewards dictionary. Each row shows a chest image, level and size text, and a claim
 * or download button chosen by the entry's status. Init lays out the rows relative to the scroll
 * area and loads the chest and progress textures. Action moves the scroll offset while focused,
 * and ShowArea draws the rows shifted by that offset. A click stores the row's entry in
 * tempResReward and then calls GUIEvent, which starts a download, requests the reward, shows its
 * contents or opens the explanation window. Close unloads the loaded textures and nulls gdata.
 */
using UnityEngine;
using System.Collections.Generic;
public class ResourceGUI : IGUI
{
    #region IGUI 成员
    GuiData gdata;
    GUIResource guiRes;
    GuiData mainGUIdata;
    SliderControl sliderControl;
    float sliderY;
    float sideHeight;

    Rect rewardRect;
    Rect levelDescRect;
    Rect sizeDescRect;
    Rect btnRect;
    Texture2D[] boxTexs;
    Texture2D progressBG;
    ResReward tempResReward;
    /// <summary>
    /// main is the parent window's data. Init reads its position only once, so later moves of the
    /// parent do not reach the slider.
    /// </summary>
    public ResourceGUI(GuiData main)
    {
        mainGUIdata = main;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ResourceGUI;

        guiRes = new GUIResource("ResourceGUI", true, 0, 0);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;



        // The slider gets rects[6] shifted by the parent window position, while rows are drawn in
        // local coordinates. With the parent at (100, 50) and rects[6] at (20, 30), the slider
        // area starts at (120, 80).
        sliderControl = new SliderControl(new Rect(guiRes.rects[6].x + mainGUIdata.x, guiRes.rects[6].y + mainGUIdata.y, guiRes.rects[6].width, guiRes.rects[6].height),
            Control.inputManager, gdata, 1.0f);
        SetSideHeight();

        // These four rects are made relative to rects[6] because ShowArea draws rows inside a
        // group that starts there. A button at x 300 with rects[6] at x 20 is placed at 280.
        rewardRect = new Rect(guiRes.rects[12].x - guiRes.rects[6].x, guiRes.rects[12].y - guiRes.rects[6].y, guiRes.rects[12].width, guiRes.rects[12].height);
        levelDescRect = new Rect(guiRes.rects[13].x - guiRes.rects[6].x, guiRes.rects[13].y - guiRes.rects[6].y, guiRes.rects[13].width, guiRes.rects[13].height);
        sizeDescRect = new Rect(guiRes.rects[14].x - guiRes.rects[6].x, guiRes.rects[14].y - guiRes.rects[6].y, guiRes.rects[14].width, guiRes.rects[14].height);
        btnRect = new Rect(guiRes.rects[38].x - guiRes.rects[6].x, guiRes.rects[38].y - guiRes.rects[6].y, guiRes.rects[38].width, guiRes.rects[38].height);
        // Index 0 is drawn for status 0, index 2 for status 1, and index 1 for statuses 2 and 3.
        boxTexs = new Texture2D[3];
        boxTexs[0] = Resources.Load("UI/ui_baoxiang_guan", typeof(Texture2D)) as Texture2D;
        boxTexs[1] = Resources.Load("UI/ui_baoxiang_kai", typeof(Texture2D)) as Texture2D;
        boxTexs[2] = Resources.Load("UI/ui_baoxiang_hui", typeof(Texture2D)) as Texture2D;
        progressBG = Resources.Load("UI/ui_heisediejia", typeof(Texture2D)) as Texture2D;

    }

    /// <summary>
    /// The scroll range is entry count times row height, so 5 entries with a row height of 80 give
    /// 400. It also resets the scroll to the top, and needs calling again whenever the entry count
    /// changes.
    /// </summary>
    public void SetSideHeight()
    {
        sideHeight = Control.usrManager.resRewards.Count * guiRes.rects[7].height;
        sliderY = 0;
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        // Textures from Resources.Load are unloaded here. Since gdata and guiRes are null
        // afterwards, Init must run again before the window is reused.
        for (int i = 0; i < boxTexs.Length; ++i)
        {
            if (boxTexs[i] != null)
            {
                Resources.UnloadAsset(boxTexs[i]);
                boxTexs[i] = null;
            }
        }
        if (progressBG != null)
        {
            Resources.UnloadAsset(progressBG);
            progressBG = null;
        }
        sliderControl = null;
    }

    public void Action()
    {
        // Scrolling only updates while the window is shown and focused. sideHeight bounds how far
        // the slider can move.
        if (gdata != null && gdata.isShow)
        {
            if (gdata.isFocus)
            {
                sliderY = sliderControl.SliderUpDown(sideHeight, 0);
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            ShowArea();
        }
    }

    void ShowArea()
    {
        GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
        // The outer group clips to the visible area. The inner group, offset by sliderY and
        // extended by sideHeight, lets rows below the visible area scroll into view.
        GUI.BeginGroup(guiRes.rects[6]);
        GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[6].width, guiRes.rects[6].height + sideHeight));
        ResReward resReward;
        // Keys are copied into a list so rows can be indexed by position. Row i sits at i times
        // the row height, in the dictionary's key enumeration order.
        List<int> keys = new List<int>(Control.usrManager.resRewards.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            if (Control.usrManager.resRewards.TryGetValue(keys[i], out resReward))
            {
                // 如果资源包更新存储已经计算出来了
                if (UpdateSectionResourceManager.currentDownloadFilelevel == resReward.level && Control.usrManager.fileSize != 0)
                {
                    // The fileSize check prevents division by zero. The bar width is the
                    // downloaded fraction of the row width, so 25 MB of 100 MB on a 400-wide row
                    // gives 100. The texture is then drawn over the green fill at the same size.
                    Graphics.DrawSinglePixelRect(new Rect(0, guiRes.rects[7].height * i, (float)Control.usrManager.fileCurrentSize / Control.usrManager.fileSize * guiRes.rects[7].width, guiRes.rects[7].height), Color.green);
                    GUI.DrawTexture(new Rect(0, guiRes.rects[7].height * i, (float)Control.usrManager.fileCurrentSize / Control.usrManager.fileSize * guiRes.rects[7].width, guiRes.rects[7].height), progressBG);
                }

                // Status 0 offers a claim button that sends event 2.
                if (resReward.status == 0)
                {
                    GUI.DrawTexture(new Rect(rewardRect.x, rewardRect.y + guiRes.rects[7].height * i, rewardRect.width, rewardRect.height), boxTexs[0]);
                    if (MyGUI.Button(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), "领取", CommonStyle.buttonStyle))
                    {
                        tempResReward = resReward;
                        GUIEvent(2);
                    }

                }
                else if (resReward.status == 1)
                {
                    GUI.DrawTexture(new Rect(rewardRect.x, rewardRect.y + guiRes.rects[7].height * i, rewardRect.width, rewardRect.height), boxTexs[2]);
                    // Only one pack downloads at a time. While currentDownloadFilelevel is not -1,
                    // every download button is drawn gray and its click result is ignored.
                    if (UpdateSectionResourceManager.currentDownloadFilelevel == -1)
                    {
                        if (MyGUI.Button(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), "下载", CommonStyle.buttonStyle))
                        {
                            tempResReward = resReward;
                            GUIEvent(1);
                        }
                    }
                    else
                    {
                        MyGUI.Button(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), "下载", CommonStyle.buttonGrayStyle);
                    }
                }
                else if (resReward.status == 2)
                {
                    GUI.DrawTexture(new Rect(rewardRect.x, rewardRect.y + guiRes.rects[7].height * i, rewardRect.width, rewardRect.height), boxTexs[1]);
                    // Status 2 only shows a gray claimed button whose click does nothing.
                    MyGUI.Button(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), "已领取", CommonStyle.buttonGrayStyle);
                }
                else if (resReward.status == 3)
                {
                    GUI.DrawTexture(new Rect(rewardRect.x, rewardRect.y + guiRes.rects[7].height * i, rewardRect.width, rewardRect.height), boxTexs[1]);
                    if (UpdateSectionResourceManager.currentDownloadFilelevel == -1)
                    {
                        if (MyGUI.Button(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), "下载", CommonStyle.buttonStyle))
                        {
                            tempResReward = resReward;
                            GUIEvent(1);
                        }
                    }
                    else
                    {
                        MyGUI.Button(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), "下载", CommonStyle.buttonGrayStyle);
                    }
                }
                
                // An invisible button over the chest opens the reward preview for that row,
                // whatever its status.
                if (GUI.Button(new Rect(rewardRect.x, rewardRect.y + guiRes.rects[7].height * i, rewardRect.width, rewardRect.height), string.Empty, GUIStyle.none))
                {
                    tempResReward = resReward;
                    GUIEvent(3);
                }

                MyGUI.Label(new Rect(levelDescRect.x, levelDescRect.y + guiRes.rects[7].height * i, levelDescRect.width, levelDescRect.height), resReward.level_desc, CommonText.str20leftStyles[0]);
                // While this row's level downloads, the size text shows progress in megabytes with
                // two decimals. For example, 5242880 of 10485760 bytes reads "5.00M/10.00M".
                // Otherwise the row shows size_desc.
                if (UpdateSectionResourceManager.currentDownloadFilelevel == resReward.level && Control.usrManager.fileSize != 0)
                {
                    MyGUI.Label(new Rect(sizeDescRect.x, sizeDescRect.y + guiRes.rects[7].height * i, sizeDescRect.width, sizeDescRect.height), 
                        string.Format("{0}M/{1}M", (Control.usrManager.fileCurrentSize / (1024f * 1024f)).ToString("f2"), (Control.usrManager.fileSize / (1024f * 1024f)).ToString("f2")),
                        CommonText.str20leftStyles[0]);
                }
                else
                {
                    MyGUI.Label(new Rect(sizeDescRect.x, sizeDescRect.y + guiRes.rects[7].height * i, sizeDescRect.width, sizeDescRect.height), resReward.size_desc, CommonText.str20leftStyles[0]);
                }

            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
        if (GUI.Button(guiRes.rects[29], string.Empty, CommonStyle.rectEmptyButtonStyle))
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

    public void GUIEvent(int eventType)
    {
        // A filterEvent of -1 lets every event through; any other value passes only that one event
        // type.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
        {
            return;
        }
        // The event type is recorded even when the unfocused check below stops the handling.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus)
        {
            return;
        }
        // Events 1 to 3 use tempResReward, which the row click sets just before calling GUIEvent.
        // It keeps the last clicked entry.
        switch (eventType)
        {
            case 0:
                Control.guiManager.CloseGUI(GUIDef.GUI_ResourceGUI);
                break;
            case 1:
                // If another pack is still downloading, a tip naming that level is shown instead
                // of starting a second download.
                if (UpdateSectionResourceManager.currentDownloadFilelevel != -1)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("请等待【{0}】级资源下载完毕再试！", UpdateSectionResourceManager.currentDownloadFilelevel), Color.red, false));
                }
                else
                {
                    Control.usrManager.DownloadSectionResource(tempResReward.level);
                }
                break;
            //从服务器请求领取资源奖励
            case 2:
                UpdateSectionResourceManager.rewardLevel = tempResReward.level;
                Control.usrManager.ReceiveReward(true, tempResReward.id);
                break;
            // 现实奖励详情
            case 3:
                Control.dailyLoginManager.GetRewardsShowInfo(true, EnumExItemType.ItemBase, tempResReward.reward, null);
                break;
            case 4:
                Control.guiManager.OpenGUI(new ExplainGUI("金光提供说明", "说明", 1f));
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        // The slider is null after Close, so it is only given the window's focus state when it
        // still exists.
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }
    #endregion
}
