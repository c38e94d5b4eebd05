/*
 * Sends the dig activity's requests to the server and handles its replies, and holds two data
 * types for dig results. HandleInitDig and HandleDig each work in two modes. With isReq true they
 * build and send a request. Otherwise they read a short result code from reMsg and either pass the
 * rest of the message to relicDiggerGUI on the PayActivityMainGUI window or open a red tip with an
 * error text. Some HandleDig failures call HandleInitDig in request mode to load the state again.
 * DigNotice turns one player's dig result into tagged text for a MyTextView.
 */
using System;
using UnityEngine;

public class DigTreasureManager
{
    public DigTreasureManager()
    {
    }

    /// <summary>
    /// With isReq true, sends message 2700 with refresh as a single byte (1 or 0) and then calls
    /// EnableSendingStatus. With isReq false, refresh is ignored and only reMsg is handled.
    /// </summary>
    public void HandleInitDig(bool isReq, bool refresh, Message reMsg = null)
    {
        if (isReq)
        {
            Message req = new Message(2700);
            req.PutByte(refresh ? (byte)1 : (byte)0);
            req.Send();
            req = null;

            MessageHandler.EnableSendingStatus(12700);
		}
		else{
            if (reMsg == null) return;
            // The result short is read first, so InitDiggerData receives the message positioned
            // just after it.
            int result = reMsg.GetShort();
            string tipText = String.Empty;
            switch (result)
            {
                case 0:
                    {
                        PayActivityMainGUI gui = (PayActivityMainGUI)Control.guiManager.FindGUI((int)(GUIZindex.PayActivityMainGUI));
                        // If the window is not open, a success reply is dropped and no tip is
                        // shown.
                        if (gui != null)
                            gui.relicDiggerGUI.InitDiggerData(reMsg);
                    }
                    break;
                case -1:
                    tipText = "失败(错误码：-1)";
                    break;
                case -2:
                    tipText = "服务器错误(错误码：-2)";
                    break;
            }
            // Codes not listed leave tipText empty, so no tip is shown.
            if (tipText != String.Empty)
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, tipText, CommonText.textColors[7],false));
        }
    }

    public void HandleExitDig(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message req = new Message(2701);
            req.Send();
            req = null;
        }
    }

    /// <summary>
    /// The request body is iCurrRound as an int followed by type as a byte; this order must match
    /// the reply side.
    /// </summary>
    public void HandleDig(bool isReq, int iCurrRound, byte type, Message reMsg = null)
    {
        if (isReq)
        {
            Message req = new Message(2702);
            req.PutInt(iCurrRound);//挖宝的轮次
            req.PutByte(type);//挖几次
            req.Send();
            req = null;

            MessageHandler.EnableSendingStatus(12702);
            // Set before the reply arrives and reset to false only when a reply shows an error
            // tip. It stays true after success and after any code not listed below.
            PackageManager.isNextPackChangeNotPost = true;
		}
		else{
            if (reMsg == null) return;
            int result = reMsg.GetShort();
            string tipText = String.Empty;
            switch (result)
            {
                case 0:
                    {
                        PayActivityMainGUI gui = (PayActivityMainGUI)Control.guiManager.FindGUI((int)(GUIZindex.PayActivityMainGUI));
                        if (gui != null)
                            gui.relicDiggerGUI.RefreshDiggerInfo(reMsg);
                    }
                    break;
                case -1:
                    tipText = "请求错误(错误码：-1)";
                    break;
                case -2:
                    tipText = "服务器错误(错误码：-2)";
                    break;
                case -3:
                    tipText = "背包空间不足";
                    break;
                case -4:
                    tipText = "钻石不足";
                    break;
                // Codes -5, -6 and -7 also send a new init request with refresh true, so the
                // window reloads. Codes -1 to -4 and -8 only show the tip.
                case -5:
                    tipText = "活动未开始";
                    HandleInitDig(true, true, null);
                    break;
                case -6:
                    tipText = "轮次不匹配";
                    HandleInitDig(true, true, null);
                    break;
                case -7:
                    tipText = "挖宝剩余次数不足";
                    HandleInitDig(true, true, null);
                    break;
                case -8:
                    tipText = "宝物数量不足";
                    break;
            }
            if (tipText != String.Empty)
            {
                PackageManager.isNextPackChangeNotPost = false;
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, tipText, CommonText.textColors[7],false));
            }              
		}
    }
}

public class DigNotice
{
    public int roleID;
    public string roleName;
    //挖宝Flag 0：免费挖宝 1：一次挖宝 2：十次挖宝
    public byte digFlag;
    public int[] wupinId;//物品ID
    public byte[] wupinPinZhi;//物品品质
    public string[] wupinName;//物品名称
    public MyTextView textView;

    public DigNotice()
    { }

    /// <summary>
    /// Builds str from the role, the dig label and each item, then creates textView from it.
    /// </summary>
    public void BuildTextView(float fDigMsgWidth)
    {
        string str = string.Empty;
        // Tags have the form "<Attr e{id}C{colour}>text</Attr>", with the colour hex stripped of
        // '#'. For example, roleID 42 gives "<Attr e42C...>[roleName]</Attr>".
        str = "<Attr e" + roleID + "C" + CommonText.strTextColors[(int)ColorType.C10].Replace("#", string.Empty) + ">" + string.Format("[{0}]</Attr>", roleName);
        // Only 2 and 1 get their own labels; 0 and any other flag value get the free-dig label.
        if (digFlag == 2)
            str += string.Format("通过<Attr C{0}>[十次挖宝]</Attr>获得:", Utils.ColorToHex(CommonText.textColors[(int)ColorType.C10]).Replace("#", string.Empty));
        else if (digFlag == 1)
            str += string.Format("通过<Attr C{0}>[一次挖宝]</Attr>获得:", Utils.ColorToHex(CommonText.textColors[(int)ColorType.C10]).Replace("#", string.Empty));
        else
            str += string.Format("通过<Attr C{0}>[免费挖宝]</Attr>获得:", Utils.ColorToHex(CommonText.textColors[(int)ColorType.C10]).Replace("#", string.Empty));

        if (wupinId != null && wupinId.Length > 0)
        {
            try
            {
                for (int i = 0; i < wupinId.Length; i++)
                {
                    // wupinPinZhi and wupinName are read at the same index as wupinId, and each
                    // item is coloured by textColors at its quality byte. Items are joined with 、,
                    // so three items give two separators.
                    str += "<Attr e" + wupinId[i] + "C" + Utils.ColorToHex(CommonText.textColors[wupinPinZhi[i]]).Replace("#", string.Empty) + ">" + wupinName[i] + "</Attr>";
                    if (i != wupinId.Length - 1)
                        str += "、";
                }

                textView = new MyTextView(str, Color.white, fDigMsgWidth, -1, CommonFont.Size16);
            }
            catch (Exception)
            {
                textView = new MyTextView(str, Color.white, fDigMsgWidth - 1, CommonFont.Size16, -1);
            }
        }
        else
            Debuger.Log("wupinId=null || wupinId.Length <= 0");
    }
}








/// <summary>
/// Data for one dig reward. The constructor sets nothing, so the string fields and icon start as
/// null.
/// </summary>
public class DigWuPin
{
    //物品id
    public int iPropId;
    //物品品质
    public byte iPropQuality;
    //物品名称
    public string strPropName;
    //物品icon
    public string strIcon;
    public Texture2D icon;
    //是否显示传闻
    public bool isNonsuch;

    public DigWuPin()
    { }
}
