/*
 * Shows a short text tip near the top of the screen that slides upward at first and, when it has a
 * duration, closes itself through the GUI manager. A constructor stores the text, colour and
 * duration. Init must run next: it builds the two label styles from that colour, strips markup for
 * the shadow copy, sizes the box from the measured text and starts the timer. Action advances the
 * timer and the slide each frame. Draw renders the background and the coloured text over two black
 * offset copies. Close nulls the data and styles, so later Draw and Action calls find a null
 * gdata.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;
public class TipsInfoGUI : IGUI
{
    private GuiData gdata;
    GUIStyle strMiddleStyle;
    GUIStyle strMiddleBlackStyle;
    private Color descColor;
    private string content;
    string contentToBlack;
    private float startTime;
    /// <summary>
    /// Width of the text column. The box is this plus 20 scaled pixels, and the measured text width
    /// is divided by it to estimate the line count.
    /// </summary>
    private float fDefaultLen = 400*Utils.scaleX;
    private float fDefaultMoveDis = 50 * Utils.scaleY;
    private float fDefaultMoveTime = 0.3f;
    private bool isShowLeftTime;
    private float leftTime;
	private float time;//显示时间
    public  TipsInfoGUI(float time, string content, bool isShowLeftTime = false)
    {
        this.isShowLeftTime = isShowLeftTime;
        this.content = content;
        this.descColor= CommonText.textColors[10];
        
        this.time=time;
        // A zero or negative duration falls back to three seconds, so a timed tip still closes on
        // its own.
        if (this.time<=0) { this.time=3;}
        
    }
	public  TipsInfoGUI(float time, string content, Color color, bool isShowLeftTime = false)
	{
		this.isShowLeftTime = isShowLeftTime;
		this.content = content;
		this.descColor= color;
		
		this.time=time;
		if (this.time<=0) { this.time=3;}
		
	}
	public TipsInfoGUI(string content)
	{
       isShowLeftTime = false;
		this.content = content;
		this.descColor= CommonText.textColors[10];

        // -1 marks a tip with no timer. Action then skips both the close check and the countdown,
        // so the tip stays until something else closes it.
        time=-1;
	}
    public void SetGUIResourceList()
    {	
    }
	
	public void Init()
	{
		gdata=new GuiData();
        gdata.isShow=false;
        gdata.id = GUIDef.GUI_TipsInfoGUI;
		
        strMiddleStyle=new GUIStyle();
        strMiddleStyle.font = CommonFont.commonFont;
        strMiddleStyle.fontSize = CommonFont.Size22;
        // The colour is copied from descColor here, so it must be set by the constructor before
        // Init runs.
        strMiddleStyle.normal.textColor  = descColor;
        strMiddleStyle.alignment = TextAnchor.MiddleCenter;
        strMiddleStyle.wordWrap=true;

        strMiddleBlackStyle = new GUIStyle();
        strMiddleBlackStyle.normal.textColor = Color.black;
        strMiddleBlackStyle.alignment = TextAnchor.MiddleCenter;
        strMiddleBlackStyle.font = CommonFont.commonFont;
        strMiddleBlackStyle.fontSize = CommonFont.Size22;
        strMiddleBlackStyle.wordWrap = true;

        // Removes anything between angle brackets, such as rich-text colour tags. The black shadow
        // labels then draw plain text, while the top label keeps the markup.
        contentToBlack = Regex.Replace(content, "<[^>]+>", string.Empty);
		
		Vector2 size= strMiddleStyle.CalcSize(new GUIContent(content));
		
		  // Estimated wrapped lines. With scaleX 1, a measured width of 900 against the 400 column
		  // gives ceil(2.25) = 3. More than one line switches both styles to left alignment.
		  int contentLine=(int)Mathf.Ceil(size.x / fDefaultLen);
		
		if (contentLine> 1)
        {
			strMiddleStyle.alignment = TextAnchor.MiddleLeft;
			strMiddleBlackStyle.alignment = TextAnchor.MiddleLeft;
		}

        int newLineCount = Regex.Matches(content, "\\n").Count;
        if (newLineCount > 0)
        {
            // Explicit line breaks add their count plus one, and the increment below adds one more
            // line of padding. With 3 wrapped lines and two breaks the total is 3 + 3 + 1 = 7.
            contentLine += (newLineCount + 1);
        }

		contentLine++;

        // Height is lines times font size plus 5 scaled pixels between lines. For 7 lines that is
        // 7 × fontSize + 6 × 5 × scaleY.
        gdata.width = fDefaultLen + 20 * Utils.scaleX;

        //高度需要加上空行高度
        gdata.height = contentLine * strMiddleStyle.fontSize + (contentLine-1 )* 5 * Utils.scaleY;
		
		gdata.x =(Screen.width - gdata.width) * 0.5f;
		
	 	gdata.y = 300*Utils.scaleY;
        // Both the display timer and the slide-in animation count from Init, not from Open.
        startTime = Time.time;
	}

    private void Free()
    {
        gdata=null;
		content=null;
        strMiddleStyle = null;
        strMiddleBlackStyle = null;
    }
	
	public void Open()
	{
		gdata.isShow=true;
	}
	
	public void Close()
	{
        Free();   
    }
	
	public void Action()
	{
       // The else below pairs with the inner if. With time == -1 neither the close nor the
       // countdown runs, and leftTime stays 0.
       if(time!=-1)
	 	if(Time.time-startTime>=time)
		{
		 	startTime=Time.time;
		  	// Asks the manager to close this tip by its id. Close then runs Free, which nulls
		  	// gdata.
		  	GUIEvent(0);
		  	return;//防止Free后报错
	 	}
        else
        {
            leftTime = time - (Time.time - startTime);
        }

        //显示动画
	   if(gdata!=null)
        if (Time.time - startTime <= fDefaultMoveTime)
        {
            // Moves up at fDefaultMoveDis / fDefaultMoveTime per second for the first 0.3 s, which
            // is about 50 × scaleY pixels in total.
            gdata.y -= fDefaultMoveDis / fDefaultMoveTime * Time.deltaTime;
        }
	}
	
    public void Draw()
    {     
        if (gdata == null)
            return;

        if(gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
		    StringWindow(gdata.id);
            GUI.EndGroup();
        }
    }
	
	void StringWindow(int id)
	{
        if (gdata == null)
            return;

        if (CommonTexture2.TipsInfoBG != null)
        {
            Graphics.DrawTextureWithPixBorder(new Rect(0, 0, gdata.width, gdata.height), CommonTexture2.TipsInfoBG, 20);
        }
        if (isShowLeftTime)
        {
            // Two black copies offset one pixel up-left and down-right form an outline behind the
            // coloured text. The remaining seconds are truncated, so 2.7 shows as (2).
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2 - 1, -1, fDefaultLen, gdata.height), contentToBlack + "(" + (int)leftTime + ")", strMiddleBlackStyle);
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2 + 1, 1, fDefaultLen, gdata.height), contentToBlack + "(" + (int)leftTime + ")", strMiddleBlackStyle);
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2, 0, fDefaultLen, gdata.height), content + "(" + (int)leftTime + ")", strMiddleStyle);
        }
        else
        {
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2 - 1, -1, fDefaultLen, gdata.height), contentToBlack, strMiddleBlackStyle);
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2 + 1, 1, fDefaultLen, gdata.height), contentToBlack, strMiddleBlackStyle);
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2, 0, fDefaultLen, gdata.height), content, strMiddleStyle);
        }
		
	}
    public void GUIEvent(int eventType)
    {
        // Records the event type on the manager first; only type 0 closes the tip.
        Control.guiManager.currentGUIEventType = eventType;

        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_TipsInfoGUI);
        }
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
        
    }
	
	public GuiData GetGUIData()
    {
        return gdata;
    }
}
