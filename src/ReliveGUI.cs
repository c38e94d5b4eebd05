/*
 * Shows the revive panel after the player falls in a scene. It works out whether a revive item or
 * diamonds can pay for the next revive, lets the player pick one, and sends the revive, restart,
 * return-to-town or spectate request. Init builds the window data and calls GetReliveType, which
 * fills the flags and label strings that Window reads every frame. Clicks go through GUIEvent,
 * which changes the shared selection or calls the scene, package and player managers. Close
 * releases the resources and nulls gdata, so Init has to run again before the next Open.
 */
using UnityEngine;

public class ReliveGUI : IGUI
{
    GUIResource guiRes;
    GuiData gdata;

    //复活相关
    public static int iSelectReliveType = 1;//灰常重要的选择类型：0是道具，非0是钻石
    string strSupTime = string.Empty;
    int iPropId;
    string strPropIcon;
    Texture2D propTex;
    bool iCostType;
    int iCostValue;
    string strPropNumber = string.Empty;
    string strDiamondValue = string.Empty;
    int iHadPropCount;
    Texture2D costIcon;

    bool hadReliveTime = false;
    bool canPropRelive = false;
    bool canDiamondRelive = false;

    /// <summary>
    /// Count of revives already used, also static. GetReliveType prices revive number
    /// iCurrReliveTime + 1 and subtracts this count from the scene's maximum. This file only reads
    /// it.
    /// </summary>
    public static int iCurrReliveTime = 0;

    bool canStartAgain=false;

    public ReliveGUI()
    {
    }

    #region IGUI 成员
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ReliveGUI;

        guiRes = new GUIResource("ReliveGUI", true, -1, -1);
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        costIcon = CommonTexture2.EconomicIcon[11];

        // Flags and strings are computed only here. If the item count, diamonds or iCurrReliveTime
        // change, GetReliveType must be called again for the panel to show it.
        GetReliveType();
    }

    void Free()//销毁的时候要释放，用void是类里面调用的
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
    }
    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {

    }

    public void Draw()
    {
        // Close nulls gdata, so this check keeps Draw from touching a freed window.
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));

            Window(gdata.id);

            GUI.EndGroup();

        }
    }

    void Window(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);  //格子背景底框	 

        GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);  //提示
        
        // canStartAgain is true only in ECheckpoint scenes. Elsewhere the same button slot offers
        // spectating instead.
        if (canStartAgain)
        {
            if (MyGUI.Button(guiRes.rects[8], "重新来过", CommonStyle.buttonStyle35))
            {
                GUIEvent(1);
            }
        }
        else
        {
            if (MyGUI.Button(guiRes.rects[8], "分身观战", CommonStyle.buttonStyle35))
            {
                GUIEvent(7);
            }
        }
        
        if (MyGUI.Button(guiRes.rects[1], "回城", CommonStyle.buttonStyle))
        {
            GUIEvent(2);
        }

        GUI.Label(guiRes.rects[4], strSupTime, CommonText.str18middleStyles[0]);

        //道具
        GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[18]);
        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);

        if (propTex != null)
        {
            GUI.DrawTexture(guiRes.rects[18], propTex);
        }


        //钻石
        GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);
        GUI.DrawTexture(guiRes.rects[7], costIcon);
        GUI.DrawTexture(guiRes.rects[19], guiRes.images[15]);
        GUI.Label(guiRes.rects[9], strPropNumber, CommonText.str18middleStyles[0]);
        GUI.Label(guiRes.rects[10], strDiamondValue, CommonText.str18middleStyles[0]);
        // The highlight frame goes on the item slot when the selection is 0 and on the diamond
        // slot when it is 1. Any other value leaves both slots plain.
        if (iSelectReliveType == 0)
        {
            GUI.DrawTexture(guiRes.rects[18], guiRes.images[20]);
        }
        else if (iSelectReliveType == 1)
        {
            GUI.DrawTexture(guiRes.rects[7], guiRes.images[20]);
        }

        //消耗道具或者钻石复活
        if (canPropRelive)  //如果消耗道具复活
        {
            if (GUI.Button(guiRes.rects[18], string.Empty, GUIStyle.none))
            {
                GUIEvent(3);
            }
        }
        else
        {
            if (GUI.Button(guiRes.rects[18], string.Empty, GUIStyle.none))
            {
                GUIEvent(5);
            }
        }
        
        // The diamond slot only reacts when the player can afford the next revive, so an
        // unaffordable cost cannot be selected here.
        if (canDiamondRelive && GUI.Button(guiRes.rects[7], string.Empty, GUIStyle.none))//消耗钻石复活 
        {
            GUIEvent(4);
        }

        // The revive request goes out with whichever type is selected. Whether the player can pay
        // is not checked again at this point.
        if (MyGUI.Button(guiRes.rects[11], "原地复活", CommonStyle.buttonStyle35))
        {
            GUIEvent(6);
        }

    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public GuiData GetGUIData()
    {
        return gdata;
        
    }

    public void GUIEvent(int eventType)
    {
        // A filterEvent of -1 lets every event through. Any other value lets only that one event
        // type pass.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
        {
            return;
        }
        // The event type is recorded before the focus check, so the manager sees the click even
        // when the window is unfocused and nothing else happens.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus)
        {
            return;
        }

        switch (eventType)
        {
            case 1:
                FubenManager.HandleLoginCheckpoint(true, SceneManager.sceneCore.iBaseId);
                break;
            case 2:
                FubenManager.HandleExitCheckpoint(true);
                break;
            case 3:
                iSelectReliveType = 0;
                break;
            case 4:
                iSelectReliveType = 1;
                break;
            case 5:
                iSelectReliveType = 0;
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, iPropId);
                break;
            case 6:
                FubenManager.HandleRelive(true, (byte)iSelectReliveType);//点击复活
                break;
            case 7:
                // The window closes only when switching into the spectator state returns true.
                // Otherwise it stays open.
                if(Control.playerManager.EnterAvatarStatus())
                {
                    Control.guiManager.CloseGUI(gdata.id);
                }
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    public int GetReliveType(bool isNeedInitIcon=true)
    {
        // Diamonds are the default; the item branch below may switch the selection to 0.
        iSelectReliveType = 1;

        SceneManager.ReliveInfo reliveInfo = Control.sceneManager.curSceneReliveInfo;

        //判断是否可以重新来过，重来过的功能主要到主线副本和试练副本，其他副本都是挑战副本的形式（初中高副本除外）
        canStartAgain = (SceneManager.sceneCore.eSceneType==ComponentEngine.ESceneType.ECheckpoint);


        // On this early return, the payment flags, label strings and item icon keep whatever an
        // earlier call set.
        if(reliveInfo==null || reliveInfo.iMaxTimes < 1)//说明是不允许通过付钱来复活的
        {
            return iSelectReliveType;
        }
        else
        {
            // Price of the next revive: with two revives used, GetReliveCost(3) is asked for.
            iCostValue = reliveInfo.GetReliveCost(iCurrReliveTime + 1);
            iPropId = reliveInfo.iNeedPropsId;
            int skillNum = Control.packageManager.GetPropsNumByID(iPropId, 1); 	//可复活道具数量
            if(isNeedInitIcon)
            {
                propTex = Resource.GetIcon(reliveInfo.strNeedPropsIcon, 60, 60, false, false);
            }
            
            // With iMaxTimes 3 and iCurrReliveTime 3, this branch shows 0 in red. Both payment
            // flags stay as an earlier call left them.
            if (reliveInfo.iMaxTimes <= iCurrReliveTime)//如果已经没有可复活次数
            {
                hadReliveTime = false;
                strSupTime = string.Format("剩余复活次数<color=red>{0}</color>", reliveInfo.iMaxTimes - iCurrReliveTime);
            }
            else//如果依然有可复活次数可以选择消费
            {
                hadReliveTime = true;
                strSupTime = string.Format("剩余复活次数<color=yellow>{0}</color>", reliveInfo.iMaxTimes - iCurrReliveTime);
                // Holding at least one item makes item payment the preselected choice, overriding
                // the diamond default. The label reads like "2/1" in green, or "0/1" in red.
                if (skillNum >= 1)
                {
                    canPropRelive = true;
                    iSelectReliveType = 0;
                    strPropNumber = string.Format("<color=green>{0}</color>/1", skillNum);
                }
                else
                {
                    canPropRelive = false;
                    strPropNumber = string.Format("<color=red>{0}</color>/1", skillNum);
                }

                // Affordable means cost ≤ diamonds. A cost of 50 with 50 diamonds is green and
                // selectable; with 49 diamonds it is red.
                if (iCostValue <= PlayerManager.player.iDiamond)
                {
                    canDiamondRelive = true;
                    strDiamondValue = string.Format("<color=green>{0}</color>", iCostValue);
                }
                else
                {
                    canDiamondRelive = false;
                    strDiamondValue = string.Format("<color=red>{0}</color>", iCostValue);
                }
            }
        }

        return iSelectReliveType;
    }
    #endregion
}
