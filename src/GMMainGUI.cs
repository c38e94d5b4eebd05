/*
 * Draws and drives an in-game panel for browsing and sending GM commands taken from the GM
 * object's groups. Init builds the layout, three scrolling areas and styles from the GUIResource.
 * Each frame, Action turns content heights into scroll offsets, and Draw renders the list area,
 * the search box and, once a command is picked, its description and one text field per parameter.
 * Buttons in Draw route through GUIEvent, which switches UI_FLAG between the category list and a
 * command list, fills searchDictionary, loads the chosen command's fields, or sends it through
 * GMSystemManager.IsGMInfo. Layout heights are recomputed lazily on the next Draw whenever
 * isNeedCalcHeight_1 or isNeedCalcHeight_2 is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GMMainGUI : IGUI
{
    /// <summary>
    /// Window data created in Init; Close sets it to null, which makes Action and Draw return
    /// early.
    /// </summary>
    private GuiData gdata;
    private GUIResource guiRes;

    /// <summary>
    /// Scroll controllers for the list area (rects[6]), the description area (rects[9]) and the
    /// parameter area (rects[13]), in that order.
    /// </summary>
    private SliderControl sliderControl_1;
    private SliderControl sliderControl_2;
    private SliderControl sliderControl_3;

    /// <summary>
    /// Current vertical scroll offsets from the sliders. Draw shifts each area's inner group by
    /// these, and GUIEvent resets them to 0 when the content changes.
    /// </summary>
    private float sliderY_1 = 0.0f;
    private float sliderY_2 = 0.0f;
    private float sliderY_3 = 0.0f;

    /// <summary>
    /// Total content heights of the three areas, passed to the sliders in Action so each knows how
    /// far it can scroll.
    /// </summary>
    private float sideHeight_1 = 0f;
    private float sideHeight_2 = 0f;
    private float sideHeight_3 = 0f;

    private string searchString = string.Empty;
    private int UI_FLAG = 1; // 界面标识： 1，指令分类列表 | 2，指令列表

    private GM gm;
    private GMSystemManager manager;

    /// <summary>
    /// Category name to group id, holding only groups that have at least one item.
    /// </summary>
    private Dictionary<string, int> groupDictionary;
    /// <summary>
    /// Entries shown in command-list mode, mapping item name_desc to item id. It is filled either
    /// by a text search or by opening one category.
    /// </summary>
    private Dictionary<string, int> searchDictionary;

    /// <summary>
    /// True once a command has been picked; it gates drawing of the description, the parameter
    /// fields and the send button.
    /// </summary>
    private bool isNeedDraw;

    private Texture2D redSquareTex;
    private Texture2D greenSquareTex;
    private Texture2D blueSquareTex;
    private Texture2D orangeSquareTex;

    private GUIStyle groupBtnStyle_1;
    private GUIStyle groupBtnStyle_2;
    private GUIStyle groupBtnStyle_3;
    private GUIStyle returnBtnStyle;
    private GUIStyle inputStrStyle;

    /// <summary>
    /// groupID is set when a category button is pressed and commandID when a command button is
    /// pressed; GUIEvent(4) reads whichever fits the current mode.
    /// </summary>
    private int groupID;
    private int commandID;
    private string commandName;
    private string commandName_desc;
    /// <summary>
    /// Holds '$' plus the command name, a space and the item's format. Draw splits it on spaces:
    /// the first part is the command itself and each later part labels one parameter field.
    /// </summary>
    private string formatStr;
    private string funcStr;
    private string paramStr;
    /// <summary>
    /// inputParams is rebuilt on every Draw from the trimmed field texts, while tempInput keeps the
    /// raw texts across frames, one slot per parameter field.
    /// </summary>
    private string[] inputParams;
    private string[] tempInput = new string[10];

    /// <summary>
    /// Set whenever the list or the chosen command changes, so that Draw recomputes sideHeight_1,
    /// or sideHeight_2 and sideHeight_3, once on its next call.
    /// </summary>
    private bool isNeedCalcHeight_1 = true;
    private bool isNeedCalcHeight_2 = true;

    private float labelWidth;
    private float fieldWidth;
    private float serialBtnWidth;
    private float itemBtnHeight;

    public GMMainGUI(GM gm, GMSystemManager manager)
    {
        this.gm = gm;
        this.manager = manager;

        groupDictionary = new Dictionary<string, int>();
        searchDictionary = new Dictionary<string, int>();

        // Only groups with items become category buttons. They are keyed by name, so
        // Dictionary.Add throws if two such groups share a name.
        for (int i = 0; i < gm.GMGroupList.Count; i++)
        {
            if (gm.GMGroupList[i].GMItemList.Count > 0)
            {
                groupDictionary.Add(gm.GMGroupList[i].name, gm.GMGroupList[i].id);
            }
        }
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_GMMainGUI;
        // Every position and image below comes from the numbered rects and images tables of this
        // GUIResource.
        this.guiRes = new GUIResource("GMMainGUI", true, 0, 0);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Slider areas are the layout rects offset by the window origin gdata.x and gdata.y, while
        // drawing uses the unshifted rects inside groups.
        sliderControl_1 = new SliderControl(new Rect((guiRes.rects[6].x + gdata.x), (guiRes.rects[6].y + gdata.y), guiRes.rects[6].width, guiRes.rects[6].height), Control.inputManager, gdata, guiRes.rects[76].width, 0);
        sliderControl_2 = new SliderControl(new Rect((guiRes.rects[9].x + gdata.x), (guiRes.rects[9].y + gdata.y), guiRes.rects[9].width, guiRes.rects[9].height), Control.inputManager, gdata, guiRes.rects[76].width, 0);
        sliderControl_3 = new SliderControl(new Rect((guiRes.rects[13].x + gdata.x), (guiRes.rects[13].y + gdata.y), guiRes.rects[13].width, guiRes.rects[13].height), Control.inputManager, gdata,guiRes.rects[76].width, 0);

        // Counts every group, empty ones too. Because isNeedCalcHeight_1 starts true, the first
        // Draw replaces this with the row count of non-empty groups.
        this.sideHeight_1 = guiRes.rects[76].height * gm.GMGroupList.Count;

        this.redSquareTex = (Texture2D)Resources.Load("UI/ui_lioatian_shurukuang", typeof(Texture2D));
        this.greenSquareTex = (Texture2D)Resources.Load("UI/ui_beibao_diese2", typeof(Texture2D));
        this.blueSquareTex = (Texture2D)Resources.Load("UI/ui_zhujiemian_sekuai1", typeof(Texture2D));
        this.orangeSquareTex = (Texture2D)Resources.Load("UI/ui_anniu11_down", typeof(Texture2D));

        groupBtnStyle_1 = new GUIStyle();
        groupBtnStyle_1.normal.textColor = Color.white;
        groupBtnStyle_1.normal.background = this.greenSquareTex;
        groupBtnStyle_1.active.background = this.blueSquareTex;
        groupBtnStyle_1.alignment = TextAnchor.MiddleCenter;
        groupBtnStyle_1.font = CommonFont.commonFont;
        groupBtnStyle_1.fontSize = CommonFont.Size22;

        groupBtnStyle_2 = new GUIStyle();
        groupBtnStyle_2.normal.textColor = Color.white;
        groupBtnStyle_2.normal.background = this.orangeSquareTex;
        groupBtnStyle_2.active.background = this.greenSquareTex;
        groupBtnStyle_2.alignment = TextAnchor.MiddleCenter;
        groupBtnStyle_2.font = CommonFont.commonFont;
        groupBtnStyle_2.fontSize = CommonFont.Size22;

        groupBtnStyle_3 = new GUIStyle();
        groupBtnStyle_3.normal.textColor = Color.white;
        groupBtnStyle_3.normal.background = this.greenSquareTex;
        groupBtnStyle_3.alignment = TextAnchor.MiddleRight;
        groupBtnStyle_3.font = CommonFont.commonFont;
        groupBtnStyle_3.fontSize = CommonFont.Size22;

        returnBtnStyle = new GUIStyle();
        returnBtnStyle.normal.textColor = Color.white;
        returnBtnStyle.normal.background = this.blueSquareTex;
        returnBtnStyle.active.background = this.orangeSquareTex;
        returnBtnStyle.alignment = TextAnchor.MiddleLeft;
        returnBtnStyle.fontSize = CommonFont.Size24;
        // Left padding of one row width keeps the return label clear of the row's left edge.
        returnBtnStyle.padding = new RectOffset((int)guiRes.rects[76].width, 0, 0, 0);

        inputStrStyle = new GUIStyle();
        inputStrStyle.normal.textColor = Color.white;
        inputStrStyle.normal.background = this.redSquareTex;
        inputStrStyle.alignment = TextAnchor.MiddleLeft;
        inputStrStyle.font = CommonFont.commonFont;
        inputStrStyle.fontSize = CommonFont.Size22;

        // Parameter rows are split two fifths label and three fifths field; a 500-wide area gives
        // 200 and 300.
        labelWidth = guiRes.rects[13].width * 2.0f / 5.0f;
        fieldWidth = guiRes.rects[13].width * 3.0f / 5.0f;
        serialBtnWidth = guiRes.rects[6].width;
        itemBtnHeight = guiRes.rects[76].height;
    }

    public void Open()
    {
        // Only makes the window visible; Init must have run first, because gdata is created there.
        gdata.isShow = true;
    }

    public void Close()
    {
        // Nulling gdata is what stops later Action and Draw calls. The four textures loaded with
        // Resources.Load in Init are unloaded below.
        gdata = null;
        if (this.guiRes!=null)
        {
            this.guiRes.Free();
            this.guiRes = null;
        }
        gm = null;
        manager = null;

        sliderControl_1 = null;
        sliderControl_2 = null;
        sliderControl_3 = null;

        groupDictionary.Clear();
        groupDictionary = null;
        searchDictionary.Clear();
        searchDictionary = null;

        searchString = null;

        Resources.UnloadAsset(this.redSquareTex);
        this.redSquareTex = null;

        Resources.UnloadAsset(this.greenSquareTex);
        this.greenSquareTex = null;

        Resources.UnloadAsset(this.blueSquareTex);
        this.blueSquareTex = null;

        Resources.UnloadAsset(this.orangeSquareTex);
        this.orangeSquareTex = null;

        groupBtnStyle_1 = null;
        groupBtnStyle_2 = null;
        groupBtnStyle_3 = null;
        returnBtnStyle = null;
        inputStrStyle = null;

        commandName = null;
        commandName_desc = null;
        formatStr = null;
        funcStr = null;
        paramStr=null;
        inputParams = null;
        tempInput = null;
    }

    public void Action()
    {
        if (gdata == null || !gdata.isShow)
        {
            return;
        }

        // Recomputed every frame from the current content heights; Draw reads these offsets.
        sliderY_1 = sliderControl_1.SliderUpDown(sideHeight_1, 0.0f, false);
        sliderY_2 = sliderControl_2.SliderUpDown(sideHeight_2, 0.0f, false);
        sliderY_3 = sliderControl_3.SliderUpDown(sideHeight_3, 0.0f, false);
    }

    public void Draw()
    {
        if(gdata == null || !gdata.isShow)
        {
            return;
        }

        GUI.BeginGroup(new Rect(0,0,gdata.width,gdata.height));
        GMInfo(gdata.id);
        GUI.EndGroup();
    }
    
    void GMInfo(int windowID)
    {
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
        if (UI_FLAG == 1)
        {
            GUI.Label(guiRes.rects[2], "指令分类列表", CommonText.str24middleStyles[0]);
        }
        else
        {
            GUI.Label(guiRes.rects[2], "指令列表", CommonText.str24middleStyles[0]);
        }

        GUI.DrawTexture(guiRes.rects[4], guiRes.images[10]);
        GUI.Label(guiRes.rects[4], "指令详细信息", CommonText.str24middleStyles[0]);

        // When the window is focused, event 1 closes the GUI. Draw returns right away either way.
        if (GUI.Button(guiRes.rects[3],string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(1);
            return;
        }

        GUI.BeginGroup(guiRes.rects[6]);
        // The outer group clips to the list area. The inner group is moved by sliderY_1 and made
        // taller by sideHeight_1, so the buttons scroll inside it.
        GUI.BeginGroup(new Rect(0, sliderY_1, guiRes.rects[6].width, guiRes.rects[6].height+sideHeight_1));
        if (isNeedCalcHeight_1)
        {
            isNeedCalcHeight_1 = false;
            if (UI_FLAG == 1)
            {
                sideHeight_1 = itemBtnHeight * this.groupDictionary.Count;
            }
            else if (UI_FLAG == 2)
            {
                // Adds one extra row for the return button at the top; 4 matches with
                // itemBtnHeight 50 give 250.
                sideHeight_1 = itemBtnHeight * (this.searchDictionary.Count + 1);
            }
        }

        int i = 0;
        if (UI_FLAG == 1)
        {
            foreach (KeyValuePair<String, int> pair in groupDictionary)
            {
                // A press counts only if sliderControl_1.IsClick is also true. Both groups are
                // ended before returning so that BeginGroup and EndGroup stay paired.
                if (GUI.Button(new Rect(0, i*itemBtnHeight, serialBtnWidth, itemBtnHeight), pair.Key, groupBtnStyle_1) && sliderControl_1.IsClick)
                {
                    this.groupID = pair.Value;
                    GUIEvent(4);
                    GUI.EndGroup();
                    GUI.EndGroup();
                    return;
                }
                i++;
            }
        }
        else if (UI_FLAG == 2)
        {
            // The return button takes row 0, so the command entries below are placed from row 1
            // on.
            if (GUI.Button(new Rect(0, 0, serialBtnWidth, itemBtnHeight), "返回到命令分类列表", returnBtnStyle))
            {
                GUIEvent(5);
                GUI.EndGroup();
                GUI.EndGroup();
                return;
            }

            foreach (KeyValuePair<String, int> pair in searchDictionary)
            {
                if (GUI.Button(new Rect(0, (i+1)*itemBtnHeight, serialBtnWidth, itemBtnHeight), pair.Key, groupBtnStyle_2) && sliderControl_1.IsClick)
                {
                    this.commandID = pair.Value;
                    GUIEvent(4);
                    GUI.EndGroup();
                    GUI.EndGroup();
                    return;
                }
                i++;
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);
        // The search text is edited in place and only searched when the button below is pressed.
        this.searchString = GUI.TextArea(guiRes.rects[18], this.searchString, 65535, CommonText.str24leftStyles[0]);

        if (GUI.Button(guiRes.rects[20], "搜索指令", CommonStyle.buttonStyle))
        {
            GUIEvent(2);
        }

        if (isNeedDraw)
        {
            // Worked example: format 'id count' for command give yields '$give id count', which is
            // three parts. That gives two fields labeled id and count on rows 1 and 2, with row 0
            // left empty.
            string[] formatParts = formatStr.Split(' ');
            this.inputParams = null;
            this.inputParams = new string[formatParts.Length - 1];

            if (isNeedCalcHeight_2)
            {
                isNeedCalcHeight_2 = false;
                // The description height is measured with the same style, text and width the label
                // below uses. The parameter area allows formatParts.Length + 1 rows.
                sideHeight_2 = CommonText.str24leftStyles[0].CalcHeight(new GUIContent(commandName_desc+"：$"+commandName+"\n\n"+funcStr), guiRes.rects[9].width);
                sideHeight_3 = itemBtnHeight * (formatParts.Length + 1);
            }

            GUI.BeginGroup(guiRes.rects[9]);
            GUI.BeginGroup(new Rect(0, sliderY_2, guiRes.rects[9].width, guiRes.rects[9].height + sideHeight_2));
            GUI.Label(new Rect(0, 0, guiRes.rects[9].width, sideHeight_2), commandName_desc+"：$"+commandName+"\n\n" +funcStr, CommonText.str24leftStyles[0]);
            GUI.EndGroup();
            GUI.EndGroup();

            GUI.BeginGroup(guiRes.rects[13]);
            GUI.BeginGroup(new Rect(0, sliderY_3, guiRes.rects[13].width, guiRes.rects[13].height + sideHeight_3));
            for (int t = 1; t < formatParts.Length; t++)
            {
                GUI.Label(new Rect(0, itemBtnHeight * t, labelWidth, itemBtnHeight), formatParts[t] + "：", groupBtnStyle_3);
                // A null slot shows as empty text. Each frame's edited text is stored back so
                // typing persists between frames.
                tempInput[t - 1] = GUI.TextArea(new Rect(labelWidth, itemBtnHeight * t, fieldWidth, itemBtnHeight), tempInput[t - 1] != null ? tempInput[t - 1] : string.Empty, 65535, inputStrStyle);
                this.inputParams[t - 1] = tempInput[t - 1].Trim();
            }
            GUI.EndGroup();
            GUI.EndGroup();

            if (GUI.Button(guiRes.rects[7], "发送指令", CommonStyle.buttonStyle))
            {
                GUIEvent(3);
                return;
            }
        }

        // Each scroll bar is drawn only when its slider reports that one is needed.
        if (sliderControl_1.IsNeedDrawBar)
        {
            GUI.Label(sliderControl_1.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }

        if (sliderControl_2.IsNeedDrawBar)
        {
            GUI.Label(sliderControl_2.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }

        if (sliderControl_3.IsNeedDrawBar)
        {
            GUI.Label(sliderControl_3.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }


        // Outlines the three scroll areas in red, green and blue.
        Graphics.DrawSinglePixelRect(guiRes.rects[6], Color.red);
        Graphics.DrawSinglePixelRect(guiRes.rects[9], Color.green);
        Graphics.DrawSinglePixelRect(guiRes.rects[13], Color.blue);
    }

    public int CurrentClickButton()
    {
        // Always returns 0.
        return 0;  
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    { }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// currentGUIEventType is recorded before the focus check, so it is set even when an unfocused
    /// window ignores the event.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus)
        {
            return;
        }

        if (eventType == 1)
        {
            Control.guiManager.CloseGUI();
        }
        else if (eventType == 2)
        {
            // Matches any command in any group whose name_desc contains searchString. An empty
            // search string matches every command, because string.Contains returns true for an
            // empty argument.
            searchDictionary.Clear();
            for (int i = 0; i < gm.GMGroupList.Count; i++)
            {
                GMGroup gmGroup = gm.GMGroupList[i];
                for (int j = 0; j < gmGroup.GMItemList.Count;j++)
                {
                    if (gmGroup.GMItemList[j].name_desc.Contains(searchString))
                    {
                        searchDictionary.Add(gmGroup.GMItemList[j].name_desc, gmGroup.GMItemList[j].id);
                    }
                }
            }

            // Every search refills the list, so the scroll and height are always reset.
            this.sliderY_1 = 0f;
            isNeedCalcHeight_1 = true;
            // A search from the category list switches to command-list mode; from command-list
            // mode it just replaces the list.
            if(UI_FLAG==1)
            {
                UI_FLAG = 2;
            }
        }
        else if (eventType == 3)
        {
            // A command with an empty param string is sent as just '$' plus its name.
            if (paramStr.Equals(string.Empty))
            {
                if (manager.IsGMInfo("$" + this.commandName, false))
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "命令发送成功！", Color.green, false));
                }
            }
            else
            {
                // The number of fields taken from the format must equal the number of
                // space-separated names in param. Otherwise a red tip is shown and nothing is
                // sent.
                if (inputParams.Length != paramStr.Split(new char[]{' '}).Length)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "输入参数个数不对！", Color.red, false));
                    return;
                }

                // The name and each parameter are joined with the U+001F unit separator, for
                // example $give, then 1001, then 5. The green tip appears only when IsGMInfo
                // returns true.
                if (manager.IsGMInfo("$" + this.commandName + '\u001F' + String.Join('\u001F'.ToString(), inputParams), false))
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "命令发送成功！", Color.green, false));
                }
            }
        }
        else if (eventType == 4)
        {
            // Event 4 means open a category in mode 1 and pick a command in mode 2.
            if (UI_FLAG == 1)
            {
                searchDictionary.Clear();
                for (int i=0;i<gm.GMGroupList.Count;i++)
                {
                    if(gm.GMGroupList[i].id==groupID)
                    {
                        // Lists every item of the first group whose id equals groupID.
                        for (int j = 0; j < gm.GMGroupList[i].GMItemList.Count;j++)
                        {
                            searchDictionary.Add(gm.GMGroupList[i].GMItemList[j].name_desc, gm.GMGroupList[i].GMItemList[j].id);
                        }
                        break;
                    }
                }

                this.sliderY_1 = 0f;
                UI_FLAG = 2;
                isNeedCalcHeight_1 = true;
            }
            else if (UI_FLAG == 2)
            {
                // Searches every group for commandID and copies that item's name, description,
                // format, func and param; isFind breaks the outer loop once the item is found.
                bool isFind = false;
                for (int i = 0; i < gm.GMGroupList.Count; i++)
                {
                    GMGroup gmGroup = gm.GMGroupList[i];
                    for (int j = 0; j < gmGroup.GMItemList.Count; j++)
                    {
                        if (gmGroup.GMItemList[j].id == commandID)
                        {
                            this.commandName = gmGroup.GMItemList[j].name;
                            commandName_desc = gmGroup.GMItemList[j].name_desc;
                            this.formatStr = "$" + this.commandName + " " + gmGroup.GMItemList[j].format;
                            funcStr = gmGroup.GMItemList[j].func;
                            paramStr = gmGroup.GMItemList[j].param;
                            isFind = true;
                            break;
                        }
                    }
                    if (isFind)
                    {
                        break;
                    }
                }

                // Drawing is switched on even when no item matched; in that case the previous
                // command's fields stay in place.
                this.isNeedDraw = true;
                isNeedCalcHeight_2 = true;
            }
        }
        else if (eventType == 5)
        {
            // Event 5 returns to category mode, clearing the search text, and also hides any open
            // command detail.
            if(UI_FLAG==2)
            {
                this.sliderY_1 = 0f;
                searchString = string.Empty;
                UI_FLAG = 1;
                isNeedCalcHeight_1 = true;
            }

            if(isNeedDraw)
            {
                isNeedDraw = false;
                this.sliderY_2 = 0.0f;
                this.sliderY_3 = 0.0f;

                // Clears every parameter slot so the next command starts with empty fields.
                for (int t = 0; t < tempInput.Length;t++ )
                {
                    tempInput[t] = string.Empty;
                }

                isNeedCalcHeight_2 = true;
            }
        }
    }

    public void SetFoucs(bool ok)
    {
        // Focus gates GUIEvent and is passed on to all three sliders.
        gdata.isFocus = ok;
        sliderControl_1.SetFoucs(ok);
        sliderControl_2.SetFoucs(ok);
        sliderControl_3.SetFoucs(ok);
    }
}
