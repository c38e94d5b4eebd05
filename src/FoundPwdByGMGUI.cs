/*
 * Shows contact details for the current channel. Init reads contact records from
 * ti_kefu_lianxi.dat and keeps the first one whose channel ID equals Config.CHANNEL_ID. Window
 * draws the fixed labels, and draws the values only if a record matched. The only interaction is
 * closing the window by clicking outside it.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
/// <summary>
/// 找回密码的游戏管理员界面 
/// </summary>
public class FoundPwdByGMGUI : IGUI
{
    //界面数据
    GuiData gdata;
    GUIResource guiRes;
    //当前渠道的客服信息
    KeFuLianxi currentKeFu;

    /// <summary>
    /// All records read from the file, in file order.
    /// </summary>
    List<KeFuLianxi> kefuList = new List<KeFuLianxi>();

    public FoundPwdByGMGUI()
    {
    }
    public void Init()
    {
        //界面数据
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_FoundPwdByGMGUI;
        //读取xml文件中为data.guiResource赋值，
        guiRes = new GUIResource("FoundPwdByGMGUI", true, 0, 0);
        //设置界面坐标，大小
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (Screen.width - gdata.width) / 2f;
        gdata.y = (Screen.height - gdata.height) / 2f;

        // The file is read during Init, so every newly built window reads it again.
        LoadGMData();
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 弹出界面
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close()
    {
        // Once gdata is null, Action and Draw stop. The resource is freed once and then nulled.
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }

    /// <summary>
    /// 逻辑处理
    /// </summary>
    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            //点界面外关闭
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                // A left click outside the window's rectangle counts as event 1, which closes it.
                if (!new Rect(gdata.x, gdata.y, gdata.width, gdata.height).Contains(mousePos))
                {
                    GUIEvent(1);
                }
            }
        }
    }
    /// <summary>
    /// 绘制界面
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            GUI.BeginGroup(new Rect((Screen.width - gdata.width) / 2f, (Screen.height - gdata.height) / 2f, gdata.width, gdata.height));

            Window(gdata.id);

            GUI.EndGroup();
        }
    }

    void Window(int windowID)
    {
        //标题背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 10);
        //关闭按钮
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);

        GUI.Label(guiRes.rects[10], "温馨提示：如有疑问或问题，请通过以上渠道与工作人员联系。", CommonText.str22leftStyles[10]);

        //联系客服
        MyGUI.Label(guiRes.rects[103], "联系客服", CommonText.str30middleStyles[0]);
        //客服QQ
        GUI.Label(guiRes.rects[9], "客服QQ：", CommonText.str22leftStyles[10]);
        GUI.Label(guiRes.rects[5], "玩家QQ群：", CommonText.str22leftStyles[10]);
        GUI.Label(guiRes.rects[12], "微信公众号：", CommonText.str22leftStyles[10]);
        GUI.Label(guiRes.rects[6], "客服电话：", CommonText.str22leftStyles[10]);
        GUI.Label(guiRes.rects[8], "官方论坛：", CommonText.str22leftStyles[10]);
        // If no record matched the channel, only the labels are drawn.
        if (currentKeFu != null)
        {
            GUI.Label(guiRes.rects[13], currentKeFu.kefuQQ, CommonText.str22leftStyles[0]);
            GUI.Label(guiRes.rects[14], currentKeFu.wanjiaQun, CommonText.str22leftStyles[0]);
            GUI.Label(guiRes.rects[15], currentKeFu.weixinNum, CommonText.str22leftStyles[0]);
            GUI.Label(guiRes.rects[16], currentKeFu.telphone, CommonText.str22leftStyles[0]);
            GUI.Label(guiRes.rects[17], currentKeFu.lunTan, CommonText.str22leftStyles[0]);
        }
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
    //取得当前界面数据
    public GuiData GetGUIData()
    {
        return gdata;
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    /// <summary>
    /// 响应事件
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (gdata.isFocus == false || Control.inputManager.GetState() == false)
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji");
        switch (eventType)
        {
            case 1:
                {
                    Control.guiManager.CloseGUI(GUIDef.GUI_FoundPwdByGMGUI);
                    break;
                }
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    /// <summary>
    /// File layout: a short record count, then for each record an int channel ID followed by five
    /// strings. If an exception is thrown mid-read, loading stops and the records already added are
    /// kept.
    /// </summary>
    private void LoadGMData()
    {
        FileIO ios = new FileIO("ti_kefu_lianxi.dat", true);
        if (ios.CheckFile())
        {
            try
            {
                int len = ios.GetShort();
                // A count of 0 or less leaves the list as it was.
                if (len > 0)
                {
                    // Cleared first so that a second load does not duplicate records.
                    kefuList.Clear();
                    for (int i = 0; i < len; ++i)
                    {
                        KeFuLianxi keFu = new KeFuLianxi();
                        keFu.channelID = ios.GetInt();
                        keFu.kefuQQ = ios.GetString();
                        keFu.wanjiaQun = ios.GetString();
                        keFu.weixinNum = ios.GetString();
                        keFu.telphone = ios.GetString();
                        keFu.lunTan = ios.GetString();
                        kefuList.Add(keFu);
                    }
                }
            }
            catch (System.Exception)
            { }
        }
        // Closed whether or not the file was found or read.
        ios.Close();

        if (kefuList != null)
        {
            foreach (KeFuLianxi kefu in kefuList)
            {
                // The first matching record wins, and later records with the same channel ID are
                // ignored.
                if (kefu.channelID == Config.CHANNEL_ID)
                {
                    currentKeFu = kefu;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// One contact record, with the fields in the same order they are read from the file.
    /// </summary>
    class KeFuLianxi
    {
        public int channelID;
        public string kefuQQ;
        public string wanjiaQun;
        public string weixinNum;
        public string telphone;
        public string lunTan;
    }
}
