/*
 * Shows a texture from the UI resources folder, chosen by the name given to the constructor, at
 * screen-scaled size in the middle of the screen. A click anywhere on it closes the window. Init
 * loads and sizes the image, Window draws it under a transparent full-size button, and Close
 * unloads it.
 */
using UnityEngine;


/// <summary>
/// 显示图片信息提示界面
/// </summary>
public class ShowImageGUI : IGUI
{
    private const int EVENT_ALL = -1;
    private const int EVENT_CLOSE = 0;

    private GuiData gdata;

    private Texture2D image;
    private string name;


    public ShowImageGUI(string name)
    {
        this.name = name;
    }

    public void SetGUIResourceList()
    {
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ShowImageGUI;

        // Init needs this texture to load, because its width and height are read right away.
        image = Resources.Load("UI/" + name, typeof(Texture2D)) as Texture2D;
        gdata.width = (int)(image.width * Utils.scaleX);
        gdata.height = (int)(image.height * Utils.scaleY);
        // Centers the window on the screen. Example: a 200-pixel image at scaleX 1.5 becomes 300
        // wide, and on a 1280-wide screen x = (1280 - 300) / 2 = 490.
        gdata.x = (Screen.width - gdata.width) / 2f;
        gdata.y = (Screen.height - gdata.height) / 2f;
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        gdata = null;
        Resources.UnloadAsset(image);
        image = null;
    }

    public void Action()
    {
    }

    public void Draw()
    {
        if (gdata == null || !gdata.isShow)
            return;
        GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
        Window(gdata.id);
        GUI.EndGroup();
    }

    private void Window(int windowID)
    {
        if (gdata == null)
            return;
        //图片，尺寸已经用scale缩放过
        GUI.DrawTexture(new Rect(0, 0, gdata.width, gdata.height), image);
        if (GUI.Button(new Rect(0, 0, gdata.width, gdata.height), string.Empty, GUIStyle.none))
        {
            GUIEvent(EVENT_CLOSE);
        }
    }


    /// <summary>
    /// Any event that passes the filter closes the window.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (gdata.filterEvent != EVENT_ALL && gdata.filterEvent != eventType)
            return;
        Control.guiManager.currentGUIEventType = eventType;
        Control.guiManager.CloseGUI();
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        return;
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }
}
