/*
 * Loads a window layout from a binary file under "Layout/": the window width and height, a
 * count-prefixed list of rectangles keyed by id, and a count-prefixed list of texture names keyed
 * by id. The three-argument constructor scales everything against a 1280 by 720 design size and
 * places the window, while the one-argument constructor keeps the file values as they are. A
 * texture is taken from Resource.uibaseTextureDict when that dictionary holds its name, and is
 * otherwise loaded from Resources, with freeFlag recording which ones this instance loaded. Scale,
 * Replace and the two Free methods then adjust or release that data.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIResource
{
    /// <summary>
    /// Control rectangles keyed by the id read from the layout file; if an id repeats, the last
    /// rectangle read wins.
    /// </summary>
    public Dictionary<int, Rect> rects;
    public Dictionary<int, Texture2D> images;

    public Texture2D[] images2;
    /// <summary>
    /// True where the texture at the same index of images2 was loaded by this instance, so Free
    /// must unload it; false where it came from the shared dictionary.
    /// </summary>
    public bool[] freeFlag;
    public float width;
    public float height;
    /// <summary>
    /// Window origin on screen. Load either centers the window or scales a given offset; the
    /// one-argument constructor leaves both at 0.
    /// </summary>
    public float ox;
    public float oy;

    public float scale_x = 1;   //1280 × 720
    public float scale_y = 1;

    public int iBaseWidth = 1280;
    public int iBaseHight = 720;

    /// <summary>
    /// Set by Load only for the fixed list of layout names below; those layouts get the window
    /// origin added to every rectangle.
    /// </summary>
    private bool isNeedSet = false;

    public GUIResource(string file, bool auto, int x = -1, int y = -1)
    {
        Load(file, auto, x, y);
    }

    public GUIResource(string file)
    {
        // Unscaled load: rectangles keep their file values, and textures come from the UI3 folder
        // rather than UI.
        ReadFile rf = new ReadFile("Layout/" + file);

        width = rf.GetInt();
        // A layout one pixel narrower than the screen is widened to the full width, e.g. 1279 on a
        // 1280-wide screen becomes 1280.
        if (Screen.width - width == 1)
        {
            width = Screen.width;
        }
        height = rf.GetInt();
        short ct = rf.GetShort();
        rects = new Dictionary<int, Rect>();
        for (int i = 0; i < ct; ++i)
        {
            int id = rf.GetInt();
            int x = rf.GetInt();
            int y = rf.GetInt();
            int w = rf.GetInt();
            int h = rf.GetInt();
            rects[id] = new Rect(x, y, w, h);
        }
        ct = rf.GetShort();
        images = new Dictionary<int, Texture2D>();
        images2 = new Texture2D[ct];
        freeFlag = new bool[ct];
        for (int i = 0; i < ct; ++i)
        {
            int id = rf.GetInt();
            string tex = rf.GetString();
            if (!Resource.uibaseTextureDict.ContainsKey(tex))
            {
                images2[i] = (Texture2D)Resources.Load("UI3/" + tex, typeof(Texture2D));
                freeFlag[i] = true;
            }
            else
            {
                images2[i] = Resource.uibaseTextureDict[tex];
            }
            images[id] = images2[i];
        }
        rf.Close();
        rf = null;
    }


    private void Load(string file, bool auto, int ox, int oy)
    {
        ReadFile rf = new ReadFile("Layout/" + file);

        width = rf.GetInt();
        if (Screen.width - width == 1)
        {
            width = Screen.width;
        }
        height = rf.GetInt();
        short ct = rf.GetShort();
        rects = new Dictionary<int, Rect>();

        int guiWidth = 0, guiHeight = 0;

        if (auto)
        {

            // On 4:3 screens the target size comes from GUIManager. The exception is
            // NPCFunctionGUI when its layout is narrower than 1080 and at least 720 high: it gets
            // a 15:9 area as tall as the screen, and integer division rounds down, so a 768-high
            // screen gives 768 / 9 * 15 = 1275.
            if (GUIManager.is43Screen)
            {
                if (this.width < iBaseWidth - 200 && this.height >= iBaseHight && file.Equals("NPCFunctionGUI"))
                {
                    guiWidth = Screen.height / 9 * 15;
                    guiHeight = Screen.height;
                }
                else
                {
                    guiWidth = (int)GUIManager.guiWidth;
                    guiHeight = (int)GUIManager.guiHeight;
                }

            }
            else
            {
                guiWidth = Screen.width;
                guiHeight = Screen.height;

            }

            // Both arguments are int, so this calls the overload that only computes the ratios and
            // publishes them to GUIManager. It does not run Action, so the rectangles are scaled
            // below as they are read.
            Scale(guiWidth, guiHeight);
            // Adding 0.5 before the int cast rounds to the nearest value, e.g. 800 at scale 1.5
            // gives 1200.
            this.width = (int)(this.width * scale_x + 0.5f);
            this.height = (int)(this.height * scale_y + 0.5f);
          
        }

        // A -1 in either coordinate centers the window. A pair with any nonzero value is scaled
        // like the layout, and exactly 0,0 leaves the origin at 0.
        if (ox == -1 || oy == -1)
        {
            this.ox = (Screen.width - width) / 2;
            this.oy = (Screen.height - height) / 2;
        }
        else if (ox != 0 || oy != 0)
        {
            this.ox = ox * scale_x;
            this.oy = oy * scale_y;
        }
        float replaceOx = 0;
        float replaceOy = 0;

        isNeedSet = file.Equals("PackageGUI") || file.Equals("PlayerAttributeGUI") || file.Equals("PlayerAttributeGUI_SW")|| file.Equals("PlayerAttributeGUI_CH") || file.Equals("UnionPayGUI") || file.Equals("AliPayGUI")
                    || file.Equals("ShenzhouPayGUI") || file.Equals("OtherPlayerAttributeGUI") || file.Equals("PlayerOfficerGUI") || file.Equals("EquipStrengthenGUI")
                    || file.Equals("EquipHitStarsGUI") || file.Equals("EquipFengLingGUI") || file.Equals("EquipStonesGUI") || file.Equals("FashionStrengthenGUI");

        // For the listed layouts the rectangles are stored in screen coordinates; for all others
        // they stay relative to the window.
        if (isNeedSet)
        {
            replaceOx = this.ox;
            replaceOy = this.oy;
        }

        for (int i = 0; i < ct; ++i)
        {
            int id = rf.GetInt();
            int x = rf.GetInt();
            int y = rf.GetInt();
            int w = rf.GetInt();
            int h = rf.GetInt();
            // e.g. x 100 at scale 1.5 with origin 40 becomes 190 for a listed layout and 150
            // otherwise.
            rects[id] = new Rect(x * scale_x + replaceOx, y * scale_y + replaceOy, w * scale_x, h * scale_y);
        }
        ct = rf.GetShort();
        images = new Dictionary<int, Texture2D>();
        images2 = new Texture2D[ct];
        freeFlag = new bool[ct];

        for (int i = 0; i < ct; ++i)
        {
            int id = rf.GetInt();
            string tex = rf.GetString();

            // Shared textures keep freeFlag false, so Free leaves them loaded.
            if (!Resource.uibaseTextureDict.ContainsKey(tex))
            {
                images2[i] = (Texture2D)Resources.Load("UI/" + tex, typeof(Texture2D));
                freeFlag[i] = true;
            }
            else
            {
                images2[i] = Resource.uibaseTextureDict[tex];
            }
            images[id] = images2[i];
        }
        rf.Close();
        rf = null;
    }

    /// <summary>
    /// Sets the factors directly and applies them at once through Action, which multiplies the
    /// current rectangles; calling this twice compounds the factors.
    /// </summary>
    public void Scale(float x, float y)
    {
        scale_x = x;
        scale_y = y;
        Action();
    }

    /// <summary>
    /// Ratio of the target size to the 1280 by 720 design size, e.g. 1920 by 1080 gives 1.5 on both
    /// axes.
    /// </summary>
    public void Scale(int screenw, int screenh)
    {
        scale_x = screenw / 1280f;
        scale_y = screenh / 720f;
        GUIManager.scaleUIX = scale_x;
        GUIManager.scaleUIY = scale_y;
    }

    public void GetScale(out float x, out float y)
    {
        x = scale_x;
        y = scale_y;
    }

    /// <summary>
    /// Keys are copied to a list first so the loop writes into the dictionary without also
    /// enumerating it. The window keeps its center: a 400-wide window at scale 0.5 becomes 200 wide
    /// and ox moves right by 100.
    /// </summary>
    private void Action()
    {
        List<int> list = new List<int>(rects.Keys);
        foreach (int i in list)
        {
            Rect rc = rects[i];
            rects[i] = new Rect(rc.x * scale_x, rc.y * scale_y, rc.width * scale_x, rc.height * scale_y);
        }
        float x = width * scale_x;
        float y = height * scale_y;
        ox += (width - x) * 0.5f;
        oy += (height - y) * 0.5f;
        width = x;
        height = y;
    }

    #region 设置偏移

    /// <summary>
    /// Moves every rectangle by (x, y). The offset is multiplied by the current scale when ok is
    /// true and used as is otherwise, e.g. x 10 at scale 1.5 shifts by 15 with ok and by 10
    /// without.
    /// </summary>
    public void Replace(bool ok, float x, float y)
    {
        Debuger.Log("Replace"); Debuger.Log("x=" + x); Debuger.Log("y=" + y);

        float scaleX = 0;
        float scaleY = 0;

        if (ok)
        {
            scaleX = scale_x;
            scaleY = scale_y;
        }
        else
        { scaleX = 1; scaleY = 1; }


        int[] arr = new int[rects.Count];
        int index = 0;

        foreach (int i in rects.Keys)
        {
            arr[index++] = i;
        }

        for (int i = 0; i < arr.Length; ++i)
        {
            Rect rc = rects[arr[i]];
            rc.x += x * scaleX;
            rc.y += y * scaleY;
            rects[arr[i]] = new Rect(rc.x, rc.y, rc.width, rc.height);
        }
    }

    #endregion

    /// <summary>
    /// Unloads only the textures this instance loaded, then drops all texture references and
    /// empties rects. images and images2 are null afterwards, so Free or Free2 can run only once
    /// per load.
    /// </summary>
    public void Free()
    {
        for (int i = 0; i < images2.Length; ++i)
        {
            if (freeFlag[i])
            {
                Resources.UnloadAsset(images2[i]);
                images2[i] = null;
            }
        }
        images2 = null;
        images.Clear();
        images = null;
        rects.Clear();
    }

    //所有控件共享一张贴图，不需要卸载
    public void Free2()
    {
        // Same clearing as Free, but without UnloadAsset, so the textures stay loaded.
        for (int i = 0; i < images2.Length; ++i)
        {
            if (freeFlag[i])
            {
                images2[i] = null;
            }
        }
        images2 = null;
        images.Clear();
        images = null;
        rects.Clear();
    }
}
