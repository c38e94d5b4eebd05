/*
 * Loads the purchasable recharge items, requests a payment order for one of them and applies the
 * diamonds the server reports afterwards. The GetRechargeList reply rebuilds rechargeItems and
 * reopens the recharge window. The GetRechargeOrder reply hands the order to the device payment
 * interface. The SyncDiamond reply credits diamonds, records statistics against the matching item,
 * and triggers a fresh recharge list and an activity-button Notify request. isReviceMsg is cleared
 * on every GetRechargeOrder call and set only when a diamond sync succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

public class RechargeManager
{
	/// <summary>
	/// Each item's icon texture is loaded through Resource.GetIcon when the item is read, and this
	/// manager frees it in Reset.
	/// </summary>
	public List<RechargeItem> rechargeItems;
	public bool isReviceMsg;
	
	public RechargeManager()
	{
		rechargeItems = new List<RechargeItem>();
	}

	public void Reset()
	{
		// Each icon name is released through Resource.FreeIcon before the list is emptied,
		// matching the GetIcon call made when the item was read.
		for (int i = 0; i < rechargeItems.Count; ++i)
		{
			Resource.FreeIcon(rechargeItems[i].icon);
			rechargeItems[i].iconTex = null;
		}

		rechargeItems.Clear();
	}

	/// <summary>
	/// 提交请求获取充值列表
	/// </summary>
	public void GetRechargeList(bool isReq, Message msg)
	{
		if(isReq)
		{
			Message message = new Message(1009);
			message.Send();
			message = null;

			// The status id passed here belongs to the recharge list exchange; the order and sync
			// requests below pass their own.
			MessageHandler.EnableSendingStatus(11009);
		}
		else
		{
			short result = msg.GetShort();
			if(result == 0)
			{
				// Reset runs only on success, so a failed reply keeps the old items and their
				// icons.
				Reset();

				short count = msg.GetShort();
				for (int i = 0; i < count; ++i)
				{
					RechargeItem items = new RechargeItem();
					items.id = msg.GetInt();
					items.name = msg.GetString();
					items.icon = msg.GetString();
					items.iconTex = Resource.GetIcon(items.icon, 1, 1);
					items.desc = msg.GetString();
					items.tishi = msg.GetString();
					items.flag = msg.GetByte();
					items.type = msg.GetByte();
					items.state = msg.GetByte();
					items.currencyName = msg.GetString();
					items.amount = msg.GetFloat();
					rechargeItems.Add(items);
				}

				// Any open recharge window is closed before a new one opens, so the new window is
				// built from the fresh list.
				if (Control.guiManager.FindGUI(GUIDef.GUI_RechargeGUI) != null)
				{
					Control.guiManager.CloseGUI(GUIDef.GUI_RechargeGUI);
				}

				Control.guiManager.OpenGUI(new RechargeGUI());
			}
			else if(result == -1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取充值列表请求失败！（错误码：-1）", Color.red));
            }
			else if(result == -2)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取充值列表服务器错误！（错误码：-2）", Color.red));
            }
		}
	}

	/// <summary>
	/// 提交请求获取充值订单号
	/// </summary>
	public void GetRechargeOrder(bool isreq, int id, Message msg)
	{
		// Cleared at the start of both request and reply handling, before any message is sent or
		// read.
		isReviceMsg = false;

		if(isreq)
		{
			Message message = new Message(1010);
			message.PutInt(id);
			// Besides the item id, the request carries a JSON string with the channel id and empty
			// amount and platform fields.
			Dictionary<string,object> paraJson = new Dictionary<string,object>();
			paraJson["channel"] = Config.CHANNEL_ID;
			paraJson["amount"] = string.Empty;
			paraJson["platform"] = string.Empty;

			string paraStr = LitJson.JsonMapper.ToJson(paraJson);
			message.PutString(paraStr);
			message.Send();
			message = null;

			MessageHandler.EnableSendingStatus(11010);
		}
		else
		{
			int result = msg.GetShort();
			if(result == 0)
			{
				// Reply layout: item id, amount as a float, order id, and an extra string passed
				// on with the order.
				int itemid = msg.GetInt();
				float amount = msg.GetFloat();
				string orderid = msg.GetString();
                string _ext = msg.GetString();

                if (!Config.enableLogin)
                {
                }
                else
                {
                    if (Config.enableAnySDK)
                    {
                        Dictionary<string, string> payParams = new Dictionary<string, string>();
                        // 商品价格　单位：元
                        payParams.Add("Product_Price", "0.1");
                        // 商品ID　选填
                        payParams.Add("Product_Id", "");
                        // 商品名称
                        payParams.Add("Product_Name", "钻石");
                        // 区服ID
                        payParams.Add("Server_Id", "1");
                        // 商品数量
                        payParams.Add("Product_Count", ((int)amount*10).ToString());

                        // 角色、帐号信息
                        payParams.Add("Role_Id", NetManager.userid.ToString());
                        payParams.Add("Role_Name", PlayerManager.player.strName);
                        payParams.Add("Role_Grade", PlayerManager.player.iLevel.ToString());
                        payParams.Add("Role_Balance", "1");
                        // 透传信息：合作商订单号 支付成功后和支付结果一起传给游戏
                        payParams.Add("EXT", orderid);
                    }
                    else
                    {
                        // Amount, order id, extra string and player id are passed to
                        // DeviceInterface.Pay as strings, with the amount formatted by
                        // float.ToString.
                        DeviceInterface.Pay(amount.ToString(), orderid, _ext, PlayerManager.player.id.ToString(), string.Empty, string.Empty);
                    }
                }
			}
			else if(result == -1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请求充值订单请求失败！(错误码：-1)", Color.red));
            }
			else if(result == -2)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请求充值订单服务器错误！(错误码：-2)", Color.red));
            }
			else if(result == -3)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "没有此充值项！(错误码：-3)", Color.red));
            }
		}
	}

	/// <summary>
	/// 提交请求充值
	/// </summary>
	public void SyncDiamond(bool isReq, Message msg)
	{
		if (isReq)
		{
			Message message = new Message(1011);
            message.Send();
			message = null;

			MessageHandler.EnableSendingStatus(11011);
		}
		else
		{
			short result = msg.GetShort();
			if(result == 0)
			{
				byte isrecharge = msg.GetByte();
				int diamond = msg.GetInt();
                int productid = msg.GetInt();
				// isrecharge 1 marks a completed purchase: diamonds are credited through
				// RechargeDiamond, the list is requested again, and a success window is shown. Any
				// other value just adds the diamonds as an economic value.
				if(isrecharge == 1)
				{
                    PlayerManager.player.RechargeDiamond(diamond);
                    Control.rechargeManager.GetRechargeList(true, null);

                    Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format("充值成功！恭喜您获得 {0} 钻石！", diamond)));

                    // Statistics are recorded for the first item whose id matches productid. Every
                    // match logs a general recharge, type 1 also logs a record labelled with the
                    // diamond amount, and type 2 logs one more fixed label. The list scanned is
                    // the one already held, since the refreshed list arrives later.
                    for(int _index = 0; _index < rechargeItems.Count;_index ++)
                    {
                        if(rechargeItems[_index].id  == productid)
                        {
                            Statistics.UseCoins("充值", 1, "钻石", diamond);
							if(rechargeItems[_index].type == 1)
							{
								Statistics.UseCoins(string.Format("优惠卡[{0}]", diamond), 1, "钻石", diamond);
							}
							else if(rechargeItems[_index].type == 2)
							{
								Statistics.UseCoins("投资卡", 1, "钻石", diamond);
							}
                            break;
                        }
                    }
				}
				else
				{
					PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, diamond, 3);
				}
                // Set after either branch, and followed by a Notify request so activity buttons
                // and their counts refresh after the diamonds change.
                isReviceMsg = true;
                Control.rechargeAwardsManager.Notify(true, null);
			}
			else if(result == -1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "钻石同步失败！（错误码：-1）", Color.red));
            }
			else if(result == -2)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "钻石同步服务器错误！（错误码：-2）", Color.red));
            }
			else if(result == -3)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, "钻石同步，没有此充值项！（错误码：-3）", Color.red));
            }
		}
	}
}

/// <summary>
/// One recharge list entry in reply order; SyncDiamond checks type for values 1 and 2 to choose
/// extra statistics records.
/// </summary>
public class RechargeItem
{
	public int id;
	public string name;
	public string icon;
	public Texture2D iconTex;
	public string desc;
	public string tishi;
	public byte flag;
	public byte type;
	public byte state;
	public string currencyName;
	public float amount;
}
