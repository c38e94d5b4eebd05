/*
 * Shows one ranking activity inside the child area of a PayActivityMainGUI: its banner,
 * background, time, rule, the player's rank with a claim button, and a scrolling list of reward
 * tiers. The constructor stores the parent's screen offset in static fields, and Init uses that
 * offset to place the Slide in screen coordinates. InitRankActivityStr has to run before Init,
 * because Init looks up the banner and background textures in its two maps. Draw runs every frame
 * and hands claims to RankManager. Close releases the reward icons and the loaded textures.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankActivityGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData guiData;
    private Slide slide;
    private PayActivityMainGUI pam;
    private RankActivity rank_activity;
    
    /// <summary>
    /// Maps an activity type to the banner texture name under Resources/UI; allRankActivityBgStr
    /// maps the same keys to background textures. Types with no entry fall back to a text name and
    /// the default background.
    /// </summary>
    private Dictionary<short, string> allRankActivityStr = new Dictionary<short, string>();
    private Dictionary<short, string> allRankActivityBgStr = new Dictionary<short, string>();
    /// <summary>
    /// Static, so every instance shares the screen offset of the most recently constructed instance
    /// whose parent was not null.
    /// </summary>
    private static int TEMP_X;
    private static int TEMP_Y;
    Texture2D showTex;
    Texture2D showBG;

    // 构造函数
    public RankActivityGUI(RankActivity rank_activity, PayActivityMainGUI _pam)
    {
        this.rank_activity = rank_activity;
        this.pam = _pam;

        // With no parent the offset stays as before, and Draw returns early anyway.
        if (pam != null)
        {
            TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
            TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
        }
    }

    // 载入GUIResource数据集
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    

    // 类型 和 图片名字对应表
    public void InitRankActivityStr()
    {
        allRankActivityStr.Add(50, "ui_zhanlidiantan");
        allRankActivityStr.Add(51, "ui_wangmingchongji");
        allRankActivityStr.Add(52, "ui_zhuangbiejinsai");
        allRankActivityStr.Add(53, "ui_yingzaishengchon");
        allRankActivityStr.Add(54, "ui_Weiwangshentan");
        allRankActivityStr.Add(55, "ui_wangzheguishu");

        allRankActivityStr.Add(58, "ui_leirenlingdi");
        allRankActivityStr.Add(59, "ui_tulongjuming");
        allRankActivityStr.Add(60, "ui_yongwushenhua");


        allRankActivityBgStr.Add(50, "ui_ditu104");
        allRankActivityBgStr.Add(51, "ui_ditu104");
        allRankActivityBgStr.Add(52, "ui_ditu104");
        allRankActivityBgStr.Add(53, "ui_ditu105");
        allRankActivityBgStr.Add(54, "ui_ditu103");
        allRankActivityBgStr.Add(55, "ui_ditu105");

        allRankActivityBgStr.Add(58, "ui_ditu102");
        allRankActivityBgStr.Add(59, "ui_ditu102");
        allRankActivityBgStr.Add(60, "ui_ditu104");
    }

    // 初始化对话框需用数据
    public void Init()
    {
        guiRes = new GUIResource("RankActivityGUI", true, 0, 0);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_RankActivityGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // 滑动条
        slide = new Slide(OffsetRect(guiRes.rects[38], TEMP_X, TEMP_Y), Control.inputManager, -1f, SlideType.UpDown, 1000f);

        string path;
        if (allRankActivityStr.TryGetValue(rank_activity.type, out path))
        {
            showTex = (Texture2D)Resources.Load("UI/" + path, typeof(Texture2D));
        }

        if (allRankActivityBgStr.TryGetValue(rank_activity.type, out path))
        {
            showBG = (Texture2D)Resources.Load("UI/"+path, typeof(Texture2D));
        }
       
    }

    // 打开对话框
    public void Open()
    {
        guiData.isShow = true;
    }

    // 关闭对话框
    public void Close()
    {
    	guiData.isShow = false;

        // 释放图片缓存
        for (int i = 0; i < rank_activity.reward.Count; ++i)
        {
            for (int j = 0; j < rank_activity.reward[i].rewards.Count; ++j)
            {
                Resource.FreeIcon(rank_activity.reward[i].rewards[j].strIcon);
            }
        }

        allRankActivityStr.Clear();
        allRankActivityStr = null;

        allRankActivityBgStr.Clear();
        allRankActivityBgStr = null;

        if (showTex != null)
        {
            Resources.UnloadAsset(showTex);
            showTex = null;
        }

        if (showBG != null)
        {
            Resources.UnloadAsset(showBG);
            showBG = null;
        }

    }

    public void Action()
    {
        if (guiData.isShow && guiData.isFocus)
        {
            slide.Update();
        }
    }

    public void Draw()
    {
        if (guiData == null || !guiData.isShow || pam == null)
        {
            return;
        }

        // 创建个窗体
        GUI.BeginGroup(pam.SonGUIRect);
        // 中间窗体
        ShowWindow();
        
        GUI.EndGroup();
    }

    // 显示窗口
    private void ShowWindow()
    {
        // 背景
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        if (showBG != null)
        {
            GUI.DrawTexture(guiRes.rects[1], showBG);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
        }

        // 活动名字
        if (showTex != null)
        {
            GUI.DrawTexture(guiRes.rects[9], showTex);
        }
        else
        {
            MyGUI.Label(guiRes.rects[9], rank_activity.name, CommonText.str30middleStyles[5], 1);
        }

        // 时间
        MyGUI.Label(guiRes.rects[12], string.Format("<color=#{0}>活动时间：</color>", CommonText.strTextColors[4]), CommonText.str22leftStyles[0], 1);
        MyGUI.Label(guiRes.rects[4], ViewBlock.ColorText(rank_activity.time, CommonText.textColors[1]), CommonText.str22leftStyles[0], 1);

        // 规则
        MyGUI.Label(guiRes.rects[20], string.Format("<color=#{0}>活动规则：</color>", CommonText.strTextColors[4]), CommonText.str22leftStyles[0], 1);
        MyGUI.Label(guiRes.rects[7], ViewBlock.ColorText(rank_activity.rule, CommonText.textColors[10]), CommonText.str22leftStyles[0], 1);

        // 领取奖励
        MyGUI.Label(guiRes.rects[65], "活动奖励：", CommonText.str30leftStyles[4], 1);

        // A player_rank of -1 means the player is not on the board; the grey button then has no
        // handler, so clicking it does nothing.
        if (rank_activity.player_rank == -1)
        {
            MyGUI.Label(guiRes.rects[8], "您未上榜,请继续努力", CommonText.str24rightStyles[10], 1);
            MyGUI.Button(guiRes.rects[36], "领取", CommonStyle.buttonGrayStyle);
        }
        else
        {
            MyGUI.Label(guiRes.rects[8], string.Format("您的排名：{0}", rank_activity.player_rank), CommonText.str24rightStyles[4], 1);
            // 领取
            if (rank_activity.collected_reward == false)
            {
                if (MyGUI.Button(guiRes.rects[36], "领取", CommonStyle.buttonStyle))
                {
                    // Claiming only sends the request; the button stays active until
                    // collected_reward turns true.
                    RankManager.CollectActivityReward(true, rank_activity.id, null);
                }
            }
            else
            {
                MyGUI.Button(guiRes.rects[36], "已领取", CommonStyle.buttonGrayStyle);
            }
        }
        
        // 奖励列表
        float tempX = -guiRes.rects[38].x;
        float tempY = slide.CurrSlidePos - guiRes.rects[38].y;

        GUI.BeginGroup(guiRes.rects[38]);
        for (int i = 0; i < rank_activity.reward.Count; ++i)
        {
            // 背景
            GUI.DrawTexture(OffsetRect(guiRes.rects[40], tempX, tempY), guiRes.images[5]);

            // 标题
            RankReward oneReward = rank_activity.reward[i];
            // For example, min_rank 4 and max_rank 10 gives "第4-10名"; min_rank 1 and max_rank 2
            // fails the test and shows only "第1名".
            if (oneReward.max_rank > oneReward.min_rank + 1)
            {
                GUI.Label(OffsetRect(guiRes.rects[2], tempX, tempY),
                    string.Format("第{0}-{1}名", oneReward.min_rank, oneReward.max_rank), CommonText.str22leftStyles[5]);
            }
            else
            {
                GUI.Label(OffsetRect(guiRes.rects[2], tempX, tempY),
                    string.Format("第{0}名", oneReward.min_rank), CommonText.str22leftStyles[5]);
            }

            // 奖励格子
            float tempX2 = -guiRes.rects[40].x;

            for (int j = 0; j < oneReward.rewards.Count; ++j)
            {
                Graphics.DrawRewardInfo(OffsetRect(guiRes.rects[55], tempX2, tempY), oneReward.rewards[j], false);
                // The cell button exists only when the Slide reports a click rather than a drag,
                // so scrolling over a cell does not open the reward view.
                if (slide.IsClick)
                {
                    if (GUI.Button(OffsetRect(guiRes.rects[55], tempX2, tempY), string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        Control.packageManager.ViewReward(oneReward.rewards[j]);
                    }
                }

                tempX2 += guiRes.rects[6].width;
            }

            // 偏移
            tempY += guiRes.rects[40].height;
        }

        // The scroll length is one row height per reward tier; five tiers with 100-high rows give
        // 500.
        slide.MaxLength = guiRes.rects[40].height * rank_activity.reward.Count;
        slide.DrawSlideBar(guiRes.rects[38], 10, null);

        GUI.EndGroup();

        // 右上角x
        GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
        if (GUI.Button(guiRes.rects[29], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(1);
        }
    }

    /// <summary>
    /// Rect is a struct, so this shifts a copy and leaves the stored layout rects unchanged.
    /// </summary>
    private Rect OffsetRect(Rect rc, float x, float y)
    {
        rc.x += x;
        rc.y += y;
        return rc;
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
        // Event 1 is the only event handled; any other value is ignored.
        switch (eventType)
        {
            case 1:
                Control.guiManager.OpenGUI(new ExplainGUI(rank_activity.desc, "活动说明", 1f));
                break;

            default:
                break;
        }
    }

    // 设置焦点
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
    }
}
