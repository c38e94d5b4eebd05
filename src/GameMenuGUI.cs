/*
 * Shows a popup list of buttons, one per entry of menu_item_names, in a vertically scrolling area
 * driven by a Slide. Init must run before SetGUIResourceList, Action, Draw or SetFoucs, because it
 * creates the layout and the Slide that they use. Clicking a row reports its name and index to the
 * callback, runs the matching code through GameMenuItem when codes were given, and closes the
 * menu. A left click outside the window also closes it, and Close releases the layout's textures.
 */
using UnityEngine;

public class GameMenuGUI : IGUI
{

    public delegate void OnCallBack(string menu_item, int item_index, object obj);

    private GuiData guiData;
    private GUIResource guiRes;
    private Slide slide;

    private Vector2 pos;
    private short[] menu_items;
    private string[] menu_item_names;
    private object obj;
    /// <summary>
    /// Set only by the first constructor. The second constructor leaves it null and uses menu_items
    /// instead, whose entries must line up with menu_item_names by index.
    /// </summary>
    private OnCallBack call_back;
    private GUIStyle button_sytle;
    public GameMenuGUI(Vector2 pos, object obj, OnCallBack call_back, params string[] menu_item_names)
    {
        this.pos = pos;
        this.menu_item_names = menu_item_names;
        this.obj = obj;
        this.call_back = call_back;
    }

    public GameMenuGUI(Vector2 pos, object obj, short[] menu_items, params string[] menu_item_names)
    {
        this.pos = pos;
        this.menu_item_names = menu_item_names;
        this.obj = obj;
        this.menu_items = menu_items;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiRes = new GUIResource("GameMenuGUI", true, -1, -1);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_GameMenuGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // The centered origin is replaced by the requested position, pulled left or up just enough
        // to keep the whole window on screen, e.g. x 1200 with width 300 on a 1280-wide screen
        // becomes 980.
        guiData.x = Mathf.Min(pos.x, Screen.width - guiData.width);
        guiData.y = Mathf.Min(pos.y, Screen.height - guiData.height);

        button_sytle = new GUIStyle(CommonStyle.buttonStyle);
        button_sytle.normal.background = guiRes.images[1];
        button_sytle.active.background = guiRes.images[5]; 

        slide = new Slide(OffsetRect(guiRes.rects[2], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000f);
        // The scroll range is one row height per item, e.g. 5 items with 60-high rows give 300.
        slide.MaxLength = guiRes.rects[4].height * menu_item_names.Length;
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    public void Close()
    {        
        guiData.isShow = false;

        guiRes.Free();
    }


    public void Action()
    {
        if (guiData.isFocus==false || guiData.isShow == false)
        {
            return;
        }

        // A left click outside the window closes the menu, and isTouchGUIButton is set before
        // closing.
        if (Control.inputManager.GetMouseButtonDown(MouseButton.Left)
          && !new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition))
        {
            SceneManager.isTouchGUIButton = true;

            Control.guiManager.CloseGUI(this);
            return;
        }
        slide.Update();
    }

    public void Draw()
    {
        GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
        DrawWindow(guiData.id);
        GUI.EndGroup();
    }


    public void DrawWindow(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 20);
        GUI.BeginGroup(guiRes.rects[2]);
        // Row rectangles from rects[1] are in window coordinates. Subtracting the list area's
        // origin converts them into the clipped group's coordinates, and the slide position
        // scrolls them.
        float x = -guiRes.rects[2].x;
        float y = slide.CurrSlidePos - guiRes.rects[2].y;

        for (int i = 0; i < menu_item_names.Length; ++i)
        {
            // A click acts only when the Slide reports it as a click and the menu has focus.
            if (MyGUI.Button(OffsetRect(guiRes.rects[1], x, y), menu_item_names[i], button_sytle) && slide.IsClick && guiData.isFocus==true)
            {
                if (call_back != null)
                {
                    call_back(menu_item_names[i], i, obj);
                }
                if (menu_items != null)
                {
                    GameMenuItem menu_item = new GameMenuItem();
                    menu_item.Call(menu_items[i]);
                }
                Control.guiManager.CloseGUI(this);
            }
            y += guiRes.rects[4].height;
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Rect is a struct, so only the copy moves and the stored layout rectangle stays unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y) 
    {
        src.x += x;
        src.y += y;
        return src;
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return this.guiData;
    }

    public void GUIEvent(int eventType)
    {
    }

    public void SetFoucs(bool ok)
    {
        // Focus also enables or disables scrolling.
        slide.Enable = guiData.isFocus = ok;
    }
}
