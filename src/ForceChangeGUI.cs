/*
 * Shows a popup when the player's combat power has changed. CheckPlayerZhanLiChange takes the
 * difference between total and stored power and opens the popup if it is nonzero. Draw counts the
 * shown number up from 0 to the size of that difference over fCalculateTime seconds. It then
 * copies the total into the stored value and closes after fDrawTime more seconds. Gains and losses
 * use different images and number styles. Action is empty, so all timing happens in Draw.
 */
using UnityEngine;

/// <summary>
/// 玩家战力信息变动界面
/// </summary>
public class ForceChangeGUI
{
    GUIResource guiRes;
    //界面数据
    GuiData gdata;
    //是否显示战力改变
    private bool isShowZhanLiChange = false;
    //改变的战力值
    private int iStoreZhanLiChange;
    //战力改变的临时变量
    private float fZhanLiChange = 0;
    //战力信息显示时间
    private float fZhanLiShowTime = 0f;
	//显示持续时间
	float fDrawTime = 4f;
	//从0计算到战力显示的时间
	float fCalculateTime = 2f;

    /// <summary>
    /// Calls Init here, so the object Instance returns is already laid out.
    /// </summary>
    public ForceChangeGUI()
    {
        Init();		
    }

    private static ForceChangeGUI instance = null;

    /// <summary>
    /// Created lazily. Close does not clear it, so the same object is reused.
    /// </summary>
    public static ForceChangeGUI Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new ForceChangeGUI();
            }
            return ForceChangeGUI.instance; 
        }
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
        gdata.id = GUIDef.GUI_ForceChangeGUI;
        //读取xml文件中为data.guiResource赋值，
        guiRes = new GUIResource("ForceChangeGUI", true, 0, 0);
        //设置界面坐标，大小
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (Screen.width - gdata.width) * 0.5f;
        // Centred horizontally and raised two heights above the vertical centre. With a screen
        // height of 720 and a popup height of 60: (720 − 60) / 2 − 120 = 210.
        gdata.y = (Screen.height - gdata.height) * 0.5f - 2 * gdata.height;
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
        gdata.isShow = false;
        isShowZhanLiChange = false;
        // Cleared so that no stale difference is drawn if the popup is shown again.
        iStoreZhanLiChange = 0;
    }
    /// <summary>
    /// 逻辑处理
    /// </summary>
    public void Action()
    {

    }

    /// <summary>
    /// 绘制界面
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));

            DrawPlayerZhanLiChange(gdata.id);

            GUI.EndGroup();
        }
    }

    private void DrawPlayerZhanLiChange(int id)
    {
        if (isShowZhanLiChange == false)
        {
            return;
        }
        GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
        if (iStoreZhanLiChange > 0)
        {
            if (fZhanLiChange < iStoreZhanLiChange)
            {
                // Grows by the change divided by fCalculateTime per second. A change of 500 over 2
                // s adds 250 per second.
                fZhanLiChange += Time.deltaTime * iStoreZhanLiChange / fCalculateTime;
            }
            else
            {
                // Once the count has finished, stored power is synced to total so the next check
                // measures from here. The hold timer only starts now, so a popup lasts about
                // fCalculateTime + fDrawTime seconds.
                fZhanLiChange = iStoreZhanLiChange;
                //战力赋值
                PlayerManager.player.iPlayerStoreZhanLi = PlayerManager.player.iPlayerTotalZhanLi;
                //显示时间开始++
                fZhanLiShowTime += Time.deltaTime;
            }
            if (fZhanLiShowTime >= fDrawTime)
            {
                isShowZhanLiChange = false;
                this.Close();
                return;
            }
            GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
            GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
            // The start x is shifted right by the digit count times the digit width. The value
            // 1234 with 20-wide digits shifts by 80.
            float fLen = ((int)fZhanLiChange).ToString().Length * guiRes.rects[3].width;
            Graphics.DrawBattleNumber((int)fZhanLiChange, 1f, guiRes.rects[3].x + fLen, guiRes.rects[3].y, guiRes.rects[3].width, guiRes.rects[3].height, CommonTexture2.NumberStyle7);
        }
        else if (iStoreZhanLiChange < 0)
        {
            // A loss counts toward the absolute value, so the number shown is positive. The
            // decrease is shown by images 1 and 8 and NumberStyle6.
            if (fZhanLiChange < Mathf.Abs(iStoreZhanLiChange))
            {
                fZhanLiChange += Time.deltaTime * Mathf.Abs(iStoreZhanLiChange) / fCalculateTime;
            }
            else
            {
                fZhanLiChange = Mathf.Abs(iStoreZhanLiChange);
                //战力赋值
                PlayerManager.player.iPlayerStoreZhanLi = PlayerManager.player.iPlayerTotalZhanLi;
                //显示时间开始++
                fZhanLiShowTime += Time.deltaTime;
            }
            if (fZhanLiShowTime >= fDrawTime)
            {
                isShowZhanLiChange = false;
                this.Close();
                return;
            }
            GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
            GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
            float fLen = ((int)fZhanLiChange).ToString().Length * guiRes.rects[3].width;
            Graphics.DrawBattleNumber((int)fZhanLiChange, 1f, guiRes.rects[3].x + fLen, guiRes.rects[3].y, guiRes.rects[3].width, guiRes.rects[3].height, CommonTexture2.NumberStyle6);
        }
        else if (iStoreZhanLiChange == 0)
        {
            // With no change, the text is shown for half of fDrawTime.
            fZhanLiShowTime += Time.deltaTime;
            if (fZhanLiShowTime >= fDrawTime / 2f)
            {
                isShowZhanLiChange = false;
                this.Close();
                return;
            }
            MyGUI.Label(guiRes.rects[9], "战力无变化", CommonText.str30middleStyles[0]);
        }
    }

    /// <summary>
    /// 检查战力是否会有改变
    /// </summary>
    public bool CheckPlayerZhanLiChange()
    {
        // Resets the animation state on every call before measuring the difference.
        this.isShowZhanLiChange = false;
        iStoreZhanLiChange = PlayerManager.player.iPlayerTotalZhanLi - PlayerManager.player.iPlayerStoreZhanLi;
        fZhanLiChange = 0;
        fZhanLiShowTime = 0;
        if (iStoreZhanLiChange != 0)
        {
            isShowZhanLiChange = true;
            this.Open();
        }
        return isShowZhanLiChange;
    }
    //响应事件
    public void GUIEvent(int eventType)
    {
        // Event 0 hides the popup and asks the manager to close it.
        if (eventType == 0)
        {
            this.isShowZhanLiChange = false;
            Control.guiManager.CloseGUI(GUIDef.GUI_ForceChangeGUI);
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    //当前点击的按钮
    public int CurrentClickButton()
    {
        return 0;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    //取得当前界面数据
    public GuiData GetGUIData()
    {
        return gdata;
    }
}
