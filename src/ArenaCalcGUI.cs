/*
 * Shows the arena result panel, with one of two images chosen by the static isWiner flag. isWiner
 * is set before opening and reset to false on Close. The confirm button leaves the checkpoint
 * through FubenManager when the current scene is an arena, and otherwise just closes the panel.
 * Action does no work.
 */
using ComponentEngine;
using UnityEngine;

public class ArenaCalcGUI : IGUI
{
    GuiData gdata;
    GUIResource guiRes;

    public ArenaCalcGUI()
    {

    }
    /// <summary>
    /// Static, so it must be set before the panel is drawn. Close clears it for the next result.
    /// </summary>
    public static bool isWiner = false;
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ArenaCalcGUI;
        guiRes = new GUIResource("ArenaCalcGUI");
        // Centers the panel: a screen 1280 wide with a panel 400 wide gives x = 440.
        gdata.x = (int)(Screen.width * 0.5f - guiRes.width * 0.5f);
        gdata.y = (int)(Screen.height * 0.5f - guiRes.height * 0.5f);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Close()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        isWiner = false;
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // Called on every drawn frame before the group is opened.
            gdata.OnStatus();
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));

            Window(gdata.id);

            GUI.EndGroup();
        }
    }

    void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1], 10);
        if (isWiner)
        {
            GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[2], guiRes.images[6]);
        }
        GUI.Label(guiRes.rects[34], "擂台奖励将在擂台比赛结束后统一发放", CommonText.str24middleStyles[16]);
        if (MyGUI.Button(guiRes.rects[4], "确定", CommonStyle.buttonStyle))
        {
            GUIEvent((int)OnCalc.ExitCalc);
        }
    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        // Clicks are ignored without focus or when the input manager's state check fails. The
        // event type is still recorded above.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
        if (eventType == (int)OnCalc.CloseWindow)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_ArenaCalcGUI);
        }
        else if (eventType == (int)OnCalc.ExitCalc)
        {
            // In an arena scene, confirming leaves the checkpoint. In other scenes it only closes
            // this panel.
            if (SceneManager.sceneCore.eSceneType == ESceneType.EArena)
            {
                FubenManager.HandleExitCheckpoint();
            }
            else
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_ArenaCalcGUI);
            }


        }
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public int CurrentClickButton()
    {
        // Reports CloseWindow as the current button, which GUIEvent treats as closing the panel.
        return (int)OnCalc.CloseWindow;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}
