/*
 * Holds one shared font and a set of font sizes; Load(true) fetches the font from Resources and
 * rescales the sizes by Utils.scaleX, while Load(false) drops the font.
 */
using UnityEngine;

public class CommonFont 
{
    public static Font commonFont;
    //字体大小

   

    public static int Size30 = 30;
    public static int Size28 = 28;
    public static int Size26 = 26;
    public static int Size24 = 24;
    public static int Size22 = 22;
    public static int Size20 = 20;
    public static int Size18 = 18;
    public static int Size16 = 16;
    public static int Size14 = 14;
    // 小号 2，不随屏幕缩放（MyTextView 的参数）
    public static int Small2 = 2;

  

    public static void Load(bool isLoad)
    {
        if (isLoad)
        {
            // Loads only when no font is held, so repeated calls keep the same instance.
            if (!commonFont)
                commonFont = (Font)Resources.Load("Font/Font", typeof(Font));

            // Scales the current value in place and truncates: with scaleX 0.75, 26 becomes 19,
            // and another Load(true) scales 19 again.
            Size30 = (int)(Utils.scaleX * Size30);
            Size28 = (int)(Utils.scaleX * Size28);
            Size26 = (int)(Utils.scaleX * Size26);
            Size24 = (int)(Utils.scaleX * Size24);
            Size22 = (int)(Utils.scaleX * Size22);
            Size20 = (int)(Utils.scaleX * Size20);
            Size18 = (int)(Utils.scaleX * Size18);
            Size16 = (int)(Utils.scaleX * Size16);
            Size14 = (int)(Utils.scaleX * Size14);
            Debuger.Log("Size30:" + Size30 + ",Size28:" + Size28 + ",Size26:" + Size26 + ",Size24： " + Size24 + ",Size22:" + Size22 +",Size20:" + Size20 + 
                ",Size18:" + Size18 + ",Size16:" + Size16 + ",Size14:" + Size14);
        }
        else
        {
            // The sizes keep their scaled values.
            commonFont = null;
        }
    }
}
