/*
 * Per-window GUI data: id, position, size, display flags, movement values and a small fade state
 * machine. Each OnStatus call advances that machine one step: NOSHOW goes to OPEN, OPEN raises
 * alpha in 0.05 steps and applies it to GUI.color until SHOW, SHOW leaves everything as is, and
 * CLOSE lowers alpha step by step until NOSHOW. CLOSE is never entered here; it must be set on
 * status from outside.
 */
using UnityEngine;

/**
 * 游戏框数据 
 */
public class GuiData
{
    public static int STATUS_NOSHOW = 0;
    public static int STATUS_OPEN = 1;
    public static int STATUS_SHOW = 2;
    public static int STATUS_CLOSE = 3;

    public static int ANI_MODE1 = 1;
    public static int ANI_MODE2 = 2;

    public int id;
    public long guid;

    public float x;
    public float y;
    public float width;
    public float height;
    public bool ForceShowScene;
    public bool isShowBlack;

    public int status;
    public bool isCloseLastGUI;     // 当前ui关闭时是否关闭上一个界面.默认为true,部分界面需要设置为false.
    public bool isFocus;
    public bool isShow;     // 判断当前gui是否是显示状态.

    public int filterEvent = -1; // 区别gui界面处理事件，当为-1时不做任何处理.

    public float moveTime;
    public float startMoveTime;
    public float fMoveDistance;
    public float fMoveSpeed;

    public bool isSingleUI; //是否单例UI（2015/7/15代码审查后增加，否则每次打开Split模式面板会清除好友列表界面）

    public GuiData()
    {
        status = STATUS_NOSHOW;
        filterEvent = -1;
    }

    /**
     * 根据GUI状态做显示
     */
    Color guiColor = new Color(1, 1, 1, 0);
    /// <summary>
    /// Alpha starts at 0, so opening takes about 20 calls of +0.05 before it reaches 1, is pinned
    /// to exactly 1 and status turns SHOW. Closing likewise takes about 20 calls down to 0.
    /// GUI.color is set before each increment, so each call applies the value from the previous
    /// step, and neither SHOW nor NOSHOW touches GUI.color. A close begins from whatever alpha
    /// remains, so one started mid-fade takes fewer steps.
    /// </summary>
    public int OnStatus()
    {
        if (status == GuiData.STATUS_NOSHOW)
        {
            status = GuiData.STATUS_OPEN;
        }
        else if (status == GuiData.STATUS_OPEN)
        {
            if (guiColor.a >= 1f)
            {
                guiColor.a = 1;
                status = GuiData.STATUS_SHOW;
            }
            else
            {
                GUI.color = guiColor;
                guiColor.a += 0.05f;
            }
        }
        else if (status == GuiData.STATUS_SHOW)
        {
        }
        else if (status == GuiData.STATUS_CLOSE)
        {
            if (guiColor.a <= 0f)
            {
                guiColor.a = 0;
                status = GuiData.STATUS_NOSHOW;
            }
            else
            {
                GUI.color = guiColor;
                guiColor.a -= 0.05f;
            }
        }
        return status;
    }
}
