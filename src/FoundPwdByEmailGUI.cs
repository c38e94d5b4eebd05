/*
 * A password-recovery form that takes an account name and an email address. Action re-checks both
 * each frame with the Utils validators. Draw shows a tick or a cross next to each field based on
 * those checks. Confirm sends FindPassword only when both checks pass, and shows a tip otherwise.
 * Clicking outside the window closes it.
 */
using UnityEngine;

public class FoundPwdByEmailGUI : IGUI
{
    //界面数据
    GuiData gdata;
    GUIResource guiRes;
    /// <summary>
    /// Validity flags refreshed every frame by Action and read by Draw and by the confirm event.
    /// </summary>
    bool isUsernameTrue = false;
    string username = string.Empty;
    bool isEmailTrue = false;
    string email = string.Empty;

    public FoundPwdByEmailGUI()
    {
    }

    /// <summary>
    /// 加载相关的资源文件
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// 初始化界面，可以用来初始化文件
    /// </summary>
    public void Init()
    {
        //界面数据
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_FoundPwdByEmailGUI;

        //读取xml文件中为data.guiResource赋值，
        guiRes = new GUIResource("FoundPwdByEmailGUI", true, 0, 0);
        //设置界面坐标，大小
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centred on the screen. Action uses this rectangle for its outside-click test.
        gdata.x = (Screen.width - gdata.width) / 2f;
        gdata.y = (Screen.height - gdata.height) / 2f;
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
        // Validation and the outside-click test run only while the window is shown and focused.
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            isUsernameTrue = Utils.CheckUserName(username);
            isEmailTrue = Utils.CheckEamil(email);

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
            // Draw recomputes the centre from the current screen size each frame instead of
            // reading gdata.x and gdata.y.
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
        //邮箱找回
        MyGUI.Label(guiRes.rects[103], "邮箱找回", CommonText.str30middleStyles[0]);
        //输入框
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[5]);
        //账号
        GUI.Label(guiRes.rects[9], "账号：", CommonText.str24rightStyles[10]);
        //输入框
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        if (gdata != null && gdata.isFocus)
        {
            // The field can only be edited while the window has focus, and accepts at most 12
            // characters.
            username = GUI.TextArea(guiRes.rects[18], username, 12, CommonText.str22leftStyles[0]);
        }
        // An empty field shows a placeholder. Otherwise image 13 or 14 is shown, based on the flag
        // that Action computed.
        if (username.Length == 0)
        {
            GUI.Label(guiRes.rects[18], "请输入账号", CommonText.str22leftStyles[10]);
        }
        else if (isUsernameTrue)
        {
            GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[13], guiRes.images[14]);
        }
        //邮箱
        GUI.Label(guiRes.rects[12], "邮箱：", CommonText.str24rightStyles[10]);
        //输入框
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[5]);
        if (gdata != null && gdata.isFocus)
        {
            // The email field accepts at most 20 characters.
            email = GUI.TextArea(guiRes.rects[10], email, 20, CommonText.str22leftStyles[10]);
        }
        if (email.Length == 0)
        {
            GUI.Label(guiRes.rects[10], "请输入绑定的邮箱", CommonText.str22leftStyles[10]);
        }
        else if (isEmailTrue)
        {
            GUI.DrawTexture(guiRes.rects[14], guiRes.images[13]);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
        }

        if (MyGUI.Button(guiRes.rects[7], "确定", CommonStyle.buttonStyle))
        {
            GUIEvent(2);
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

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        // Events are ignored unless the window has focus and input is enabled. The click sound
        // plays only after this check passes.
        if (gdata.isFocus == false || Control.inputManager.GetState() == false)
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji");
        switch (eventType)
        {
            case 1:
                {
                    Control.guiManager.CloseGUI(GUIDef.GUI_FoundPwdByEmailGUI);
                    break;
                }
            case 2:
                {
                    // Uses the flags cached by Action, so the request goes out only when both
                    // fields passed their last check.
                    if (isEmailTrue && isUsernameTrue)
                    {
                        Control.messageHandler.FindPassword(username, email);
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "信息填写不正确！", CommonText.textColors[7], false));
                    }
                    break;
                }
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}
