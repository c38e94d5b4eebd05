/*
 * Client side of the mystery shop. Each operation is one method called twice: with isReq true it
 * sends a request and marks the reply id (the request id plus 10000) as pending, and with isReq
 * false it parses the server's reply from msg. Shop-wide settings are static and set by Init. The
 * item lists and the refresh countdown belong to the instance and are replaced by Refresh. BuyItem
 * marks an entry bought, and Reset unregisters the timer and drops the lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
public class MysteryShopManager
{
    /// <summary>
    /// The static fields from here to desc are written only by a successful Init reply; Refresh
    /// also rewrites leftRefreshTime and curRefreshCount.
    /// </summary>
    public static int leftRefreshTime;
    public static int curRefreshCount;
    public static int refreshCount;
    public static byte costType;
    public static int costCount;

    public static int discountCount;
    public static byte discountCostType;
    public static int discountCostCount;

    public static string desc;

    /// <summary>
    /// A successful Refresh fills these lists: entries with showFlag 1 go to showItemList and all
    /// others to buyItemList.
    /// </summary>
    public List<ShopItem> showItemList;
    public List<ShopItem> buyItemList;

    /// <summary>
    /// Countdown registered with Control.eventTimerManager; Refresh replaces it, and Reset
    /// unregisters it but keeps the reference.
    /// </summary>
    public MysteryShopTimer msTimer;

    public MysteryShopManager()
    {
    }

    #region public method

    /// <summary>
    /// After Reset, BuyItem replies can't be applied until a Refresh reply has rebuilt buyItemList.
    /// </summary>
    public void Reset()
    {
        if (msTimer != null)
        {
            Control.eventTimerManager.Del(msTimer);
        }

        if (showItemList != null)
        {
            showItemList.Clear();
            showItemList = null;
        }

        if (buyItemList != null)
        {
            buyItemList.Clear();
            buyItemList = null;
        }
    }

    public void Init(bool isReq, Message msg)
    {
        if (isReq)
        {
            Message pkgReq = new Message(6400);
            pkgReq.Send();
            pkgReq = null;
            MessageHandler.EnableSendingStatus(16400);
        }
        else
        {
            // Result 0 means success. Negative results only show an error tip and leave the stored
            // state as it was.
            short result = msg.GetShort();
            if (result == 0)
            {
                // The reads follow the reply layout: time, current and total refresh counts, cost
                // type and amount, then discount count, type and amount, then the description.
                // Init does not start a timer.
                leftRefreshTime = msg.GetInt();

                curRefreshCount = msg.GetInt();
                refreshCount = msg.GetInt();

                costType = msg.GetByte();
                costCount = msg.GetInt();

                discountCount = msg.GetInt();
                discountCostType = msg.GetByte();
                discountCostCount = msg.GetInt();

                desc = msg.GetString();
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "请求失败。", Color.red, false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "服务器错误。", Color.red, false));
            }
            else if(result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "活动已过期。", Color.red, false));
            }
        }
    }

    public void Refresh(bool isReq, int refreshType, Message msg = null)
    {
        if (isReq)
        {
            Message pkgReq = new Message(6401);
            pkgReq.PutInt(refreshType);
            pkgReq.Send();
            pkgReq = null;
            MessageHandler.EnableSendingStatus(16401);
        }
        else
        {
            // Reply codes -3 to -5 mean different things here than in Init and BuyItem; a non-zero
            // code not listed below is ignored.
            short result = msg.GetShort();
            if (result == 0)
            {
                leftRefreshTime = msg.GetInt();
                if (msTimer != null)
                {
                    Control.eventTimerManager.Del(msTimer);
                }
                // Any earlier timer is unregistered first, so only one countdown runs for this
                // instance.
                msTimer = new MysteryShopTimer(leftRefreshTime, true);
                Control.eventTimerManager.Add(msTimer);

                curRefreshCount = msg.GetInt();

                byte valueType = msg.GetByte();
                int value = msg.GetInt();
                // The server reports the cost, and the client deducts it locally; a value of 0
                // changes nothing.
                if (value > 0)
                {
                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)valueType, -value, 1);
                }

                short buyListCount = msg.GetShort();
                List<ShopItem> showItems = new List<ShopItem>();
                List<ShopItem> buyItems = new List<ShopItem>();
                for (int i = 0; i < buyListCount; i++)
                {
                    ShopItem shopItem = new ShopItem();
                    shopItem.id = msg.GetInt();
                    shopItem.itemId = msg.GetInt();
                    shopItem.count = msg.GetShort();
                    shopItem.strName = msg.GetString();
                    shopItem.icon = msg.GetString();
                    shopItem.quality = msg.GetByte();

                    shopItem.showFlag = msg.GetByte();//0:可购买 1:仅展示
                    shopItem.buyFlag = msg.GetByte();//0:未购买 1：已购买

                    shopItem.costType = msg.GetByte();
                    shopItem.costCount = msg.GetInt();
                    shopItem.propsTexture = Resource.GetIcon(shopItem.icon, 60,60,false,false);

                    // Any showFlag other than 1 is treated as buyable.
                    if (shopItem.showFlag == 1)
                    {
                        showItems.Add(shopItem);
                    }
                    else
                    {
                        buyItems.Add(shopItem);
                    }
                }   
                
                // Both lists are replaced whole, so old entries disappear even when the reply
                // brings fewer items.
                showItemList = null;
                showItemList = showItems;
                buyItemList = null;
                buyItemList = buyItems;

                // If the main activity GUI is open, its mystery shop view updates its slider for
                // the new lists.
                IGUI gui = Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);//首充双返主界面                
                if (gui != null)
                {
                    ((PayActivityMainGUI)gui).mysteryShopGUI.UpdateSliderControl();
                }
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "请求失败。", Color.red, false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "服务器错误。", Color.red, false));
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "代币不足。", Color.red, false));
            }
            else if (result == -4)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "离刷新时间少于一分钟，不能刷新。", Color.red, false));
            }
            else if (result == -5)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "刷新次数已经用完。", Color.red, false));
            }
        }
    }

    public void BuyItem(bool isReq, int buyItemId, Message msg)
    {
        if (isReq)
        {
            Message pkgReq = new Message(6402);
            pkgReq.PutInt(buyItemId);
            pkgReq.Send();
            pkgReq = null;
            MessageHandler.EnableSendingStatus(16402);
        }
        else
        {
            short result = msg.GetShort();
            if (result == 0)
            {
                // The reply identifies the bought entry by ShopItem.id, not by itemId.
                int itemId = msg.GetInt();
                byte valueType = msg.GetByte();
                int value = msg.GetInt();
                if (value > 0)
                {
                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)valueType, -value, 1);
                }
                // buyItemList must already exist from a successful Refresh; if no entry has a
                // matching id, nothing is marked.
                foreach (ShopItem shopItem in buyItemList)
                {
                    if (shopItem.id == itemId)
                    {
                        shopItem.buyFlag = 1;
                        break;
                    }
                }

                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "购买成功", false));
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "请求失败。", Color.red, false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "服务器错误。", Color.red, false));
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "代币不足。", Color.red, false));
            }
            else if(result == -4)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "背包已满。", Color.red, false));
            }
            else if (result == -5)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "物品已过期。", Color.red, false));
            }            
        }
    }
    #endregion
}

/// <summary>
/// One shop entry, read from a Refresh reply in field order; propsTexture is the icon loaded at
/// 60x60.
/// </summary>
public class ShopItem
{
    public int id;
    public int itemId;
    public short count;
    public string strName;
    public string icon;
    public Texture2D propsTexture;
    public byte quality;
    public byte showFlag;
    public byte buyFlag;
    public byte costType;
    public int costCount;
}
