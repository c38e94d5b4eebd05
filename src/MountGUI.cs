/*
 * Runs a two-tab mount window: a training tab for picking a mount, strengthening it with gold or
 * props, choosing its form and riding it, and an evolution tab that shows up to three forms of the
 * selected mount and sends evolution requests. Instance keeps a single object and stores the
 * requested mount id and tab in static fields. Init must run before Draw, Action or GUIEvent,
 * because it builds the layout, the model views and the first selection. Each frame, Draw renders
 * the active tab, and every button calls GUIEvent with a numeric code; GUIEvent acts only while
 * the window has focus and input is enabled. The selection fields selectMount,
 * iSelectedMountIndex, selectVisualize and iSelectMv are shared between the draw code and the
 * event handler. Close runs Free, which releases the resources and clears the singleton, so
 * reopening needs a new Instance and Init.
 */
using UnityEngine;

public class MountGUI : IGUI {
    /// <summary>
    /// Holds the window origin, size, visibility and focus flag; Draw, ShowMainWindow, GUIEvent and
    /// Action all read it.
    /// </summary>
    private GuiData guiData;
    // 0 进化 1 培养
    private string[] strGridName = {"进\n化", "培\n养"};
    /// <summary>
    /// Tab that is actually drawn (0 or 1, as the strings below are ordered). It changes only
    /// through event 6.
    /// </summary>
    private int iCurSelectGrid;
    /// <summary>
    /// Tab asked for by Instance or by the selection grid. When it differs from iCurSelectGrid,
    /// ShowMainWindow raises event 6 to switch tabs.
    /// </summary>
    private static int iWantoSelectGrid;
    /// <summary>
    /// Renders the selected mount's model into a 512x512 render buffer, which the training tab
    /// draws as a texture.
    /// </summary>
    private ModelView modelView;
    private GUIResource guiRes;
    /// <summary>
    /// Four slot rects for one page of the mount list, taken from resource rects 9 to 12.
    /// </summary>
    private Rect[] mountRects;
    /// <summary>
    /// Index in allMount of the first mount on the current page. Events 12 and 13 move it in steps
    /// of four.
    /// </summary>
    private int iStartMount;
    private Mount selectMount;
    /// <summary>
    /// List index of the selected mount; it is used for the highlight frame and to filter SetModel
    /// calls.
    /// </summary>
    private int iSelectedMountIndex;
    /// <summary>
    /// Index of the form currently applied to the selected mount's model in the training tab.
    /// </summary>
    private int iSelectedVisualizeIndex;
    /// <summary>
    /// Form whose iLevel is sent with the ride request (event 7).
    /// </summary>
    private MountVisualize currVisualize;
    /// <summary>
    /// The draw code writes this just before raising event 5, so the handler knows which list entry
    /// was clicked.
    /// </summary>
    private int iClickMountIndex;
    /// <summary>
    /// Written just before event 8 with the clicked form slot (0 to 2).
    /// </summary>
    private int iClickVisualizeIndex;
    /// <summary>
    /// Form icon slots in the training tab, taken from resource rects 32, 4 and 5 in that order.
    /// </summary>
    private Rect[] visualRects;
    /// <summary>
    /// Mount id passed to Instance. InitMountInfo turns it into a list index and then writes back
    /// the real id of the mount it found.
    /// </summary>
    private static int iSelectedGuid;
    /// <summary>
    /// Number of gold strengthenings per request. InitMountInfo sets it to 1 or 0, and SetStrenTime
    /// sets it from the number pad.
    /// </summary>
    private int iMoneyStrenTime = 1;
    /// <summary>
    /// Number of prop strengthenings per request, set the same way as the gold count.
    /// </summary>
    private int iPropsStrenTime = 1;
    private string strStrenTips;   //强化说明

    /// <summary>
    /// Per-slot rects for the three evolution form columns. Each is copied from one template rect
    /// and shifted sideways in Init.
    /// </summary>
    private Rect[] visNameRect;
    private Rect[] visModelRect;
    private Rect[] visSelectedRect;
    private Rect[] visBgRect;
    private Rect[] visSkillRect;
    private Rect[] visSurTimeRect;
    private GUIResource evolutionRes;
    
    /// <summary>
    /// One model view per evolution form column. SetSelectMount loads them and Action updates them
    /// while the evolution tab is active.
    /// </summary>
    private ModelView[] visualizeModelView;
    /// <summary>
    /// Form targeted by the evolution panel. Its needs and remaining time fill DrawSelectVisualize.
    /// </summary>
    private MountVisualize selectVisualize;
    /// <summary>
    /// Prop id shown by event 55 when a cost icon is clicked.
    /// </summary>
    private int iSelectedPropId;
    private string strEvolutionTips;   //进化说明

    private bool selectForeverE;            //是否选择永久进化
    private byte iClickMv = 0;              //选择可进化的形态
    private int iSelectMv = -1;

    /// <summary>
    /// Skill name, description and icon are copied from the clicked form just before event 54 opens
    /// the skill description window.
    /// </summary>
    private string strSkillName;
    private string strSkillDes;
    private Texture2D skillIcon;

    /// <summary>
    /// Private, so objects are created only through Instance.
    /// </summary>
    private MountGUI() { }
    /// <summary>
    /// Registers both layout resources with the GUI manager. guiRes and evolutionRes are assigned
    /// only in Init, so call this after Init.
    /// </summary>
    public void SetGUIResourceList(){
        Control.guiManager.guiResources.Add(guiRes);
        Control.guiManager.guiResources.Add(evolutionRes);
    }

	/// <summary>
	/// Single shared object. Free sets it back to null, so the next Instance call builds a new one.
	/// </summary>
	private static MountGUI mountGUI;
	
	/// <summary>
	/// Creates the object on first use. Every call overwrites the requested mount id and tab, even
	/// when an existing object is returned. For example, Instance(5, 0) stores id 5 and tab 0; on
	/// the next draw the tab differs from the initial 1, so event 6 switches to the evolution tab.
	/// </summary>
	public static MountGUI Instance(int select = 0, int tag = 1) {
		if (mountGUI == null){
			mountGUI = new MountGUI();
		}
        iSelectedGuid = select;
        iWantoSelectGrid = tag;
        return mountGUI;
	}

    /// <summary>
    /// Rect is a struct, so src is a copy: the shifted rect is returned and the caller's rect is
    /// left unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }
 
	/// <summary>
	/// Builds both layouts, the slot rect arrays and the four model views, and loads mount data or
	/// requests it. It must run once after Instance and before any draw or event.
	/// </summary>
	public void Init() {
        guiRes = new GUIResource("MountMainGUI", true, -1, -1);
      
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_MountGUI;
		// The window origin and size come from the layout resource. Draw opens a group there, so
		// the resource rects are relative to this origin.
		guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.isSingleUI = true;
        // The window always starts on tab 1. A different tab requested through Instance is applied
        // on the first draw through event 6.
        iCurSelectGrid = 1;

        visualRects = new Rect[3];
        visualRects[0] = guiRes.rects[32];
        visualRects[1] = guiRes.rects[4];
        visualRects[2] = guiRes.rects[5];

        mountRects = new Rect[4];
        mountRects[0] = guiRes.rects[9];
        mountRects[1] = guiRes.rects[10];
        mountRects[2] = guiRes.rects[11];
        mountRects[3] = guiRes.rects[12];
        iStartMount = 0;
        // The model view receives rects[7] shifted by the window origin. The draw code uses the
        // unshifted rects[7] inside the group.
        Rect modelRect = guiRes.rects[7];
        modelRect.x += guiData.x;
        modelRect.y += guiData.y;

        modelView = new ModelView(modelRect, null, 2f, ViewMode.RenderBufferMode, 0.7f, 512, 512);
        // When mount info is already loaded, icons, models and prop counts are prepared and the
        // selection is filled now. Otherwise a request is sent and InitMountInfo is not run here,
        // so selectMount stays null and the draw code shows the empty state.
        if (MountManager.hadGetInfo)
        {
            PlayerManager.mountManager.LoadIcons();
            PlayerManager.mountManager.LoadModels();
            PlayerManager.mountManager.ModifyAllPropCount();
            InitMountInfo();
        }
        else
        {
            //发包获取玩家已有坐骑
            PlayerManager.mountManager.HandleInitMountInfo(true, null);
        }
        // Help text for the training tab, opened by event 11.
        strStrenTips ="1)坐骑有永久坐骑、限时坐骑两种;\n2)坐骑具有等级强化与形态进化两种培养方式;\n"
                        +"3)使用金币或者坐骑强化丹可对坐骑进行强化，提高角色的属性;\n4)坐骑具有强化上限，收集更多的"
                        +"永久坐骑可提高强化等级上限;\n5)限时坐骑于限定时间内提高角色属性，不提高强化等级上限;\n"
                        +"6)坐骑速度取拥有坐骑中的最大速度;\n7)角色不能拥有多个同种坐骑，永久坐骑不能舍弃，限时坐骑过期自动离去;\n"
                        +"8)坐骑进化可改变坐骑的形象，同时角色于骑乘进化形态时将赋予角色特殊的技能;\n"
                        +"9)永久坐骑才能进化，限时坐骑无法进化;";

        //进化界面
        evolutionRes = new GUIResource("MountEvolutionGUI", true, -1, -1);
        // Help text for the evolution tab, opened by event 51.
        strEvolutionTips = "1.骑乘进化后的形态将能获得特殊技能\n2.永久进化需要永久拥有上阶形态，限时进化无该要求\n3.限时坐骑不可进化";
        visNameRect = new Rect[3];
        visModelRect = new Rect[3];
        visSelectedRect = new Rect[3];
        visBgRect = new Rect[3];
        visSkillRect = new Rect[3];
        visSurTimeRect = new Rect[3];
        visualizeModelView = new ModelView[3];
        // Column pitch is the x distance between two template rects. Column i sits at template x
        // plus i times the pitch. For example, if rects[29].x is 100 and rects[41].x is 300,
        // column 2 is shifted by 400.
        float offsetX = evolutionRes.rects[41].x - evolutionRes.rects[29].x;
        // All six rect kinds use the same pitch, so each column's background, name, highlight,
        // model, skill icon and time label stay aligned.
        for (int i = 0; i < 3; i++){
            visNameRect[i] = evolutionRes.rects[55];
            visNameRect[i].x += offsetX * i;

            visSelectedRect[i] = evolutionRes.rects[29];
            visSelectedRect[i].x += offsetX * i;

            visBgRect[i] = evolutionRes.rects[4];
            visBgRect[i].x += offsetX * i;

            visModelRect[i] = evolutionRes.rects[46];
            visModelRect[i].x += offsetX * i;

            visSkillRect[i] = evolutionRes.rects[45];
            visSkillRect[i].x += offsetX * i;

            visSurTimeRect[i] = evolutionRes.rects[25];
            visSurTimeRect[i].x += offsetX * i;

            // Unlike the main view, these model rects are not shifted by the window origin.
            visualizeModelView[i] = new ModelView(visModelRect[i], null, 2f, ViewMode.RenderBufferMode, 0.7f, 512, 512);
        }

        if (iWantoSelectGrid != iCurSelectGrid && iCurSelectGrid == 0 ){
            SetSelectMount(selectMount);
        }
	}
	
	/// <summary>
	/// Releases the model views, both layouts and the manager's icons and models, records the
	/// remaining times and clears the singleton. The object and guiData remain, but the next
	/// Instance call returns a new object that needs Init.
	/// </summary>
	public void Free() {
        modelView.Free();
        guiRes.Free();
        PlayerManager.mountManager.FreeIcons();
        PlayerManager.mountManager.FreeModels();
        mountGUI = null;
        PlayerManager.mountManager.RecordMountSurTime();
        if (visualizeModelView != null){
            for (int i = 0; i < visualizeModelView.Length; i++){
                if (visualizeModelView[i] != null){
                    visualizeModelView[i].Free();
                    // Entries are set to null after freeing, so a later pass over this array skips
                    // them.
                    visualizeModelView[i] = null;
                }
            }
        }
        evolutionRes.Free();
	}
	
	/// <summary>
	/// Only makes the window visible. guiData must already exist from Init.
	/// </summary>
	public void Open() {
        guiData.isShow = true;
	}
	
	/// <summary>
	/// Prop counts are refreshed before the window hides. Free then drops the singleton, so this
	/// object is not meant to be opened again.
	/// </summary>
	public void Close() {
        PlayerManager.mountManager.ModifyAllPropCount();
		guiData.isShow = false;
        Free();
	}
	
	/// <summary>
	/// Draws only while visible. The group makes every layout rect relative to the window origin.
	/// </summary>
	public void Draw() {
		if(guiData!= null && guiData.isShow) {
			GUI.BeginGroup(new Rect(guiData.x,guiData.y,guiData.width,guiData.height));
			ShowMainWindow();
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Draws the title, the tab grid, the mount list, the active tab and the return button, in that
	/// order.
	/// </summary>
	private void ShowMainWindow() {
        GUI.Label(guiRes.rects[42], "坐骑", CommonText.str30leftStyles[4]);
        GUI.DrawTexture(guiRes.rects[28], guiRes.images[28]);
        bool wasEnabled = GUI.enabled;
        // The tab grid accepts clicks only while the window has focus and input is enabled. The
        // previous enabled state is restored right after, so other controls are unaffected.
        GUI.enabled = wasEnabled && guiData.isFocus && Control.inputManager.GetState();
        iWantoSelectGrid = GUI.SelectionGrid(guiRes.rects[62], iWantoSelectGrid, strGridName, 1, CommonStyle.buttonStyle50);
        GUI.enabled = wasEnabled;
        // On a tab change nothing else is drawn this frame. If GUIEvent ignores event 6 because
        // focus or input is off, the request stays pending and is raised again each frame.
        if (iCurSelectGrid != iWantoSelectGrid){
            GUIEvent(6);
            return;
        }
        // The mount list appears on both tabs, so picking a mount (event 5) works from either tab.
        DrawAllMounts(PlayerManager.mountManager.allMount);
        if (iCurSelectGrid == 0){
            DrawEvolution();
        }
        else
        {
            DrawPeiYang();
        }

        if (GUI.Button(guiRes.rects[2], "", CommonStyle.returnButtonStyle))
        {
            GUIEvent(0);
        }
	}
    
    /// <summary>
    /// Draws the evolution tab: a frame, three form columns (empty columns for forms that are
    /// missing), the panel for the targeted form, and a help button.
    /// </summary>
    private void DrawEvolution()
    {
        Graphics.DrawTextureWithPixBorder(evolutionRes.rects[15], evolutionRes.images[15], 10);
        GUI.DrawTexture(evolutionRes.rects[36], evolutionRes.images[36]);
        GUI.DrawTexture(evolutionRes.rects[35], evolutionRes.images[36]);
        GUI.DrawTexture(evolutionRes.rects[37], evolutionRes.images[36]);
        GUI.DrawTexture(evolutionRes.rects[38], evolutionRes.images[38]);
        GUI.DrawTexture(evolutionRes.rects[39], evolutionRes.images[38]);
        GUI.DrawTexture(evolutionRes.rects[40], evolutionRes.images[38]);

        // Each column gets the form at its index, or null when the array is shorter. For example,
        // with two forms, columns 0 and 1 show real forms and column 2 shows the "no form" label.
        if (selectMount != null){
            if (selectMount.visualize != null){
                if (selectMount.visualize.Length > 0){
                    DrawVisualize(selectMount.visualize[0], 0);
                }
                else
                {
                    DrawVisualize(null, 0);
                }
                if (selectMount.visualize.Length > 1){
                    DrawVisualize(selectMount.visualize[1], 1);
                }
                else
                {
                    DrawVisualize(null, 1);
                }
                if (selectMount.visualize.Length > 2){
                    DrawVisualize(selectMount.visualize[2], 2);
                }
                else
                {
                    DrawVisualize(null, 2);
                }
            }
        }
        else
        {
            DrawVisualize(null, 0);
            DrawVisualize(null, 1);
            DrawVisualize(null, 2);
        }

        DrawSelectVisualize();
        GUI.DrawTexture(evolutionRes.rects[13], guiRes.images[13]);
        // The help icon texture is drawn first and then covered by a borderless button that raises
        // event 51.
        if (GUI.Button(evolutionRes.rects[13], "", CommonStyle.circleEmptyButtonStyle))
        {
            GUIEvent(51);
        }
    }

    /// <summary>
    /// Draws one form column: the background, a highlight when this column is the evolution target,
    /// then the name, skill, time and model of a non-null form. Clicking the model raises event 56,
    /// which retargets the evolution panel.
    /// </summary>
    private void DrawVisualize(MountVisualize vis, int index)
    {
        Graphics.DrawTextureWithPixBorder(visBgRect[index], evolutionRes.images[4], 10);
        if (iSelectMv == index)
        {
            Graphics.DrawTextureWithPixBorder(visSelectedRect[index], evolutionRes.images[47], 10);
        }
        if (vis == null){
            GUI.Label(visNameRect[index], "不存在进化形态", CommonText.str22middleStyles[4]);
        }
        else
        {
            GUI.Label(visNameRect[index], vis.strName, CommonText.str22middleStyles[4]);
            // A skill icon appears only for a skill id above 0. Clicking it stores that form's
            // skill info in fields before event 54 reads them.
            if (vis.iSkillId > 0)
            {
                if (vis.skillTex)
                {
                    GUI.DrawTexture(visSkillRect[index], vis.skillTex);
                }

                if (GUI.Button(visSkillRect[index], "", GUIStyle.none))
                {
                    strSkillName = vis.strSkillName;
                    strSkillDes = vis.strSkillDes;
                    skillIcon = vis.icon;
                    GUIEvent(54);
                }
            }
            if (vis.isHad)
            {
                // fSurTime of -1 is shown as permanent; any other value is formatted as remaining
                // seconds after truncation to int.
                if (vis.fSurTime != -1f)
                {
                    GUI.Label(visSurTimeRect[index], string.Format("使用期限:<color={0}>{1}</color>", CommonText.strTextColors[4], Utils.TimeFormate((int)vis.fSurTime, false)), CommonText.str18leftStyles[0]);
                }
                else
                {
                    GUI.Label(visSurTimeRect[index], string.Format("使用期限:<color={0}>永久</color>", CommonText.strTextColors[4]), CommonText.str18leftStyles[0]);
                }
            }
            else
            {
                GUI.Label(visSurTimeRect[index], string.Format("尚未拥有该形态"), CommonText.str18leftStyles[4]);
            }
            // The model texture and click area are drawn only for real forms; null columns show
            // only the label.
            if (visualizeModelView[index] != null)
            {
                GUI.DrawTexture(visModelRect[index], visualizeModelView[index].RenderTarget);
            }
            if (GUI.Button(visModelRect[index], "", GUIStyle.none))
            {
                iClickMv = (byte)index;
                GUIEvent(56);
            }
        }
    }

    /// <summary>
    /// When no form is targeted, or the target is already permanent, only a message is shown.
    /// Otherwise a panel shows a permanent or limited-time mode switch, the needed item with held
    /// and needed counts, and the evolve button (event 53).
    /// </summary>
    private void DrawSelectVisualize()
    {
        if (selectVisualize == null || selectVisualize.fSurTime == -1)
        {
            GUI.Label(evolutionRes.rects[33], "永久拥有,无须进化", CommonText.str26middleStyles[4]);
        }
        else
        {
            GUI.DrawTexture(evolutionRes.rects[8], evolutionRes.images[8]);

            // Each mode puts its clickable toggle on a different rect (14 in permanent mode, 16 in
            // limited mode). Only that one rect responds, and event 52 flips the mode.
            if (selectForeverE)
            {
                GUI.Label(evolutionRes.rects[17], "永久进化", CommonText.str20leftStyles[0]);
                GUI.Label(evolutionRes.rects[18], "限时进化", CommonText.str20leftStyles[10]);
                GUI.DrawTexture(evolutionRes.rects[14], evolutionRes.images[14]);
                GUI.DrawTexture(evolutionRes.rects[16], evolutionRes.images[14]);
                GUI.DrawTexture(evolutionRes.rects[26], evolutionRes.images[26]);
                if (GUI.Button(evolutionRes.rects[14], "", GUIStyle.none))
                {
                    GUIEvent(52);
                }

                // Without a permanent cost entry, the evolve button is drawn gray and its click
                // result is ignored.
                if (selectVisualize.foreverNeed != null)
                {
                    if (selectVisualize.foreverNeed.icon)
                    {
                        GUI.DrawTexture(evolutionRes.rects[8], selectVisualize.foreverNeed.icon);
                    }
                    if (GUI.Button(evolutionRes.rects[8], "", GUIStyle.none))
                    {
                        iSelectedPropId = selectVisualize.foreverNeed.iProp;
                        GUIEvent(55);
                    }
                    // The label style index comes from the need's iCountColor, so the count colour
                    // follows the need data.
                    GUI.Label(evolutionRes.rects[22], string.Format("{0}/{1}", selectVisualize.foreverNeed.HadCount, selectVisualize.foreverNeed.iNeedCount), CommonText.str20middleStyles[selectVisualize.foreverNeed.iCountColor]);
                    if(GUI.Button(evolutionRes.rects[19], "进化", CommonStyle.buttonStyle))
                    {
                        GUIEvent(53);
                    }
                }
                else
                {
                    GUI.Button(evolutionRes.rects[19], "进化", CommonStyle.buttonGrayStyle);
                }
            }
            else
            {
                GUI.Label(evolutionRes.rects[17], "永久进化", CommonText.str20leftStyles[10]);
                GUI.Label(evolutionRes.rects[18], "限时进化", CommonText.str20leftStyles[0]);
                GUI.DrawTexture(evolutionRes.rects[14], evolutionRes.images[14]);
                GUI.DrawTexture(evolutionRes.rects[16], evolutionRes.images[14]);
                GUI.DrawTexture(evolutionRes.rects[34], evolutionRes.images[26]);
                GUI.Label(evolutionRes.rects[21], "进化后可使用期限：", CommonText.str16middleStyles[0]);

                if (GUI.Button(evolutionRes.rects[16], "", GUIStyle.none))
                {
                    GUIEvent(52);
                }

                bool wasEnabled = GUI.enabled;
                // In limited mode, every control below is disabled when the target form is already
                // owned. The previous state is restored at the end of this branch.
                GUI.enabled = !selectVisualize.isHad;
                if (selectVisualize.limitTimeNeed != null)
                {
                    if (selectVisualize.limitTimeNeed.icon)
                    {
                        GUI.DrawTexture(evolutionRes.rects[8], selectVisualize.limitTimeNeed.icon);
                    }
                    if (GUI.Button(evolutionRes.rects[8], "", GUIStyle.none))
                    {
                        iSelectedPropId = selectVisualize.limitTimeNeed.iProp;
                        GUIEvent(55);
                    }
                    GUI.Label(evolutionRes.rects[22], string.Format("{0}/{1}", selectVisualize.limitTimeNeed.HadCount, selectVisualize.limitTimeNeed.iNeedCount), CommonText.str20middleStyles[selectVisualize.limitTimeNeed.iCountColor]);
                    // Shows the target form's fSurTime in the time slot, after the label about how
                    // long the form can be used after evolving.
                    GUI.Label(evolutionRes.rects[32], Utils.TimeFormate((int)(selectVisualize.fSurTime), false), CommonText.str20middleStyles[selectVisualize.limitTimeNeed.iCountColor]);
                    if (GUI.Button(evolutionRes.rects[19], "进化", CommonStyle.buttonStyle))
                    {
                        GUIEvent(53);
                    }
                }
                else
                {
                    GUI.Button(evolutionRes.rects[19], "进化", CommonStyle.buttonGrayStyle);
                }
                GUI.enabled = wasEnabled;
            }
            
        }
    }

    /// <summary>
    /// Draws the training tab: the frame, the attributes and strengthen controls, the selected
    /// mount panel, the rendered model and the help button.
    /// </summary>
    private void DrawPeiYang()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 10);
        DrawMountAttribute();
        DrawSelectMount();
        if (modelView != null)
        {
            GUI.DrawTexture(guiRes.rects[7], modelView.RenderTarget);
        }
       
        // The help button is drawn before its icon, so the icon texture appears on top of the
        // button.
        if (GUI.Button(guiRes.rects[13], "", CommonStyle.circleEmptyButtonStyle))
        {
            GUIEvent(11);
        }
        GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);

    }

    /// <summary>
    /// All values are read from the mount manager on every draw, so the labels follow server
    /// updates without any local caching.
    /// </summary>
    private void DrawMountAttribute()
    {
        GUI.DrawTexture(guiRes.rects[46], guiRes.images[46]);
        GUI.Label(guiRes.rects[31], "限时加成：", CommonText.str20leftStyles[12]);
        GUI.Label(guiRes.rects[33], "当前属性：", CommonText.str20leftStyles[12]);
        GUI.Label(guiRes.rects[35], "下级属性：", CommonText.str20leftStyles[12]);
        GUI.Label(guiRes.rects[36], "强化等级：", CommonText.str20leftStyles[12]);
        GUI.Label(guiRes.rects[37], "强化经验：", CommonText.str22leftStyles[12]);
        GUI.Label(guiRes.rects[58], "移动速度：", CommonText.str20leftStyles[12]);
        // Shown gold cost equals cost per strengthening times the chosen count. For example, 500 ×
        // 3 shows 1500.
        GUI.Label(guiRes.rects[59], string.Format("消耗<color={0}>{1}金币</color>",
                    CommonText.strTextColors[4],
                    PlayerManager.mountManager.iStrengthenMoney * iMoneyStrenTime), CommonText.str18middleStyles[0]);
        GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);
        GUI.DrawTexture(guiRes.rects[24], guiRes.images[17]);

        // Opens the number pad for the gold count (event 14).
        if (GUI.Button(guiRes.rects[22], "", CommonStyle.addButtonCircleStyle))
        {
            GUIEvent(14);
        }

        GUI.Label(guiRes.rects[34], string.Format("<color={0}>单次强化获得：</color><color={1}>{2}经验</color>", CommonText.strTextColors[10], CommonText.strTextColors[4],
            PlayerManager.mountManager.iStrengthenMoneyExp), CommonText.str16middleStyles[0]);

        GUI.Label(guiRes.rects[51], string.Format("血量{0}", PlayerManager.mountManager.fTemporaryHP), CommonText.str20leftStyles[12]);
        GUI.Label(guiRes.rects[18], string.Format("{0}次", iMoneyStrenTime), CommonText.str24middleStyles[12]);
        GUI.Label(guiRes.rects[40], string.Format("攻击{0}", PlayerManager.mountManager.fTemporaryAttack), CommonText.str20leftStyles[12]);
        GUI.Label(guiRes.rects[44], string.Format("血量{0}", PlayerManager.mountManager.fCurrHP), CommonText.str20leftStyles[12]);
        GUI.Label(guiRes.rects[48], string.Format("攻击{0}", PlayerManager.mountManager.fCurrAttack), CommonText.str20leftStyles[12]);
        GUI.Label(guiRes.rects[50], string.Format("血量{0}", PlayerManager.mountManager.fNextHP), CommonText.str20leftStyles[12]);
        GUI.Label(guiRes.rects[52], string.Format("攻击{0}", PlayerManager.mountManager.fNextAttack), CommonText.str20leftStyles[12]); 
        GUI.Label(guiRes.rects[56], string.Format("{0}/{1}", PlayerManager.mountManager.iLevel, PlayerManager.mountManager.iMaxLevel), CommonText.str20leftStyles[12]);
        GUI.Label(guiRes.rects[57], PlayerManager.mountManager.fSpeed.ToString(), CommonText.str20leftStyles[12]);
        // The progress bar clips the full texture with a group whose width is the bar width scaled
        // by current/needed exp. For example, 30/120 with a 200 px bar shows 50 px. The > 0 check
        // keeps the division from running on a zero requirement.
        if (PlayerManager.mountManager.iUpdateExpe > 0)
        {
            GUI.BeginGroup(new Rect(guiRes.rects[16].x, guiRes.rects[16].y, PlayerManager.mountManager.iCurExpe * 1.0f / PlayerManager.mountManager.iUpdateExpe * guiRes.rects[14].width, guiRes.rects[16].height));
            GUI.DrawTexture(new Rect(0, 0, guiRes.rects[14].width, guiRes.rects[16].height), guiRes.images[16]);
            GUI.EndGroup();
            GUI.Label(guiRes.rects[14], string.Format("{0} / {1}", PlayerManager.mountManager.iCurExpe, PlayerManager.mountManager.iUpdateExpe), CommonText.str16middleStyles[0]);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[14], guiRes.images[16]);
            GUI.Label(guiRes.rects[14], "0/0", CommonText.str16middleStyles[0]);
        }
        // Both strengthen buttons are active only while current exp is below the requirement and
        // their own count is above 0. For example, at 120/120 exp both are gray.
        bool hadMount = PlayerManager.mountManager.iCurExpe < PlayerManager.mountManager.iUpdateExpe; 
        if (hadMount && iMoneyStrenTime > 0)
        {
            if (GUI.Button(guiRes.rects[66], "金币强化", CommonStyle.buttonStyle))
            {
                GUIEvent(1);
            }
        }
        else
        {
            // The gray button is drawn but its return value is ignored, so a click does nothing.
            GUI.Button(guiRes.rects[66], "金币强化", CommonStyle.buttonGrayStyle);
        }

        // The prop controls need a strengthen item. Without one, placeholders, a zero count and
        // gray buttons are drawn instead.
        if (PlayerManager.mountManager.strengthenNeed != null)
        {
            if (PlayerManager.mountManager.strengthenNeed.icon)
            {
                GUI.DrawTexture(guiRes.rects[27], PlayerManager.mountManager.strengthenNeed.icon);
            }
            if (GUI.Button(guiRes.rects[30], "", CommonStyle.addButtonCircleStyle))
            {
                GUIEvent(15);
            }
            GUI.Label(guiRes.rects[26], string.Format("{0}次", iPropsStrenTime), CommonText.str24middleStyles[5]);
            // Shown prop cost equals items per strengthening times the chosen prop count.
            GUI.Label(guiRes.rects[60], string.Format("消耗<color={0}>{1}个{2}</color>", CommonText.strTextColors[4],
            PlayerManager.mountManager.strengthenNeed.iNeedCount * iPropsStrenTime,
            PlayerManager.mountManager.strengthenNeed.strName), CommonText.str18middleStyles[0]);
            if (hadMount && iPropsStrenTime > 0)
            {
                if (GUI.Button(guiRes.rects[29], "道具强化", CommonStyle.buttonStyle))
                {
                    GUIEvent(2);
                }
            }
            else
            {
                GUI.Button(guiRes.rects[29], "道具强化", CommonStyle.buttonGrayStyle);
            }
        }
        else
        {
            GUI.Button(guiRes.rects[30], "", CommonStyle.addButtonCircleStyle);
            GUI.Label(guiRes.rects[26], "0次", CommonText.str24middleStyles[12]);
            GUI.Button(guiRes.rects[29], "道具强化", CommonStyle.buttonGrayStyle);
            GUI.Label(guiRes.rects[60], string.Format("消耗?个???"), CommonText.str18middleStyles[4]);
        }
    }


	/// <summary>
	/// Draws one page of up to four mount icons with paging buttons. A click stores the list index
	/// and raises event 5.
	/// </summary>
	private void DrawAllMounts(System.Collections.Generic.List<Mount> allMounts) {
        GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);
        GUI.DrawTexture(guiRes.rects[10], guiRes.images[9]);
        GUI.DrawTexture(guiRes.rects[11], guiRes.images[9]);
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[9]);
        bool wasEnabled = GUI.enabled;
        // With no mount list, both paging buttons are drawn disabled and nothing else is drawn.
        if (allMounts == null){
            GUI.enabled = false;
            GUI.Button(guiRes.rects[6], "", CommonStyle.leftPageButtonStyle);
            GUI.Button(guiRes.rects[19], "", CommonStyle.rightPageButtonStyle);
            GUI.enabled = wasEnabled;
            return;
        }
        if (selectMount != null)
        {
            GUI.Label(guiRes.rects[47], selectMount.strName, CommonText.str26middleStyles[10]);
        }
        int index = 0;
        // Null entries are skipped without using a slot. For example, with iStartMount 0 and entry
        // 1 null, the slots show entries 0, 2, 3 and 4.
        for (int i = iStartMount; i < allMounts.Count; i++)
        {
            if(index >= mountRects.Length){
                break;
            }
            if (allMounts[i] == null){
                continue;
            }
            // The highlight compares list indexes, so the selected mount is framed only on the
            // page where it appears.
            if (iSelectedMountIndex == i){
                GUI.DrawTexture(mountRects[index], CommonTexture2.SelectFrameSquare);
            }
            // The button is drawn under the icon. It records the list index i, not the slot index.
            if (GUI.Button(mountRects[index], "", CommonStyle.rectEmptyButtonStyle)){
                iClickMountIndex = i;
                GUIEvent(5);
            }
            if (allMounts[i].tex)
            {
                GUI.DrawTexture(mountRects[index], allMounts[i].tex);
            }
            index++;
        }
        // Paging left is enabled only when the page does not start at 0.
        GUI.enabled = iStartMount > 0;
        if (GUI.Button(guiRes.rects[6], "", CommonStyle.leftPageButtonStyle))
        {
            GUIEvent(12);
        }
        // Paging right is enabled while entries remain past this page. For example, with 9 mounts
        // and iStartMount 4, 8 < 9 enables it.
        GUI.enabled = iStartMount + 4 < allMounts.Count;
        if (GUI.Button(guiRes.rects[19], "", CommonStyle.rightPageButtonStyle))
        {
            GUIEvent(13);
        }
        GUI.enabled = wasEnabled;
	}

    /// <summary>
    /// Draws the selected mount panel: form icons, lock overlays and the ride button.
    /// </summary>
    private void DrawSelectMount()
    {
        GUI.DrawTexture(guiRes.rects[54], guiRes.images[54]);
        GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[32]);
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[32]);
        GUI.DrawTexture(guiRes.rects[32], guiRes.images[32]);

        if (selectMount != null){
            GUI.DrawTexture(guiRes.rects[25], guiRes.images[25]);
            // A limited-time mount shows its remaining time and only form 0, highlighted and not
            // clickable. A permanent mount shows clickable form icons instead (event 8).
            if (selectMount.fSurTime != -1)
            {
                GUI.Label(guiRes.rects[41], string.Format("剩余时间：{0}", Utils.TimeFormate((int)selectMount.fSurTime, false)), CommonText.str16leftStyles[11]);
                if (selectMount.visualize != null && selectMount.visualize.Length > 0)
                {
                    MountVisualize vis = selectMount.visualize[0];
                    if (vis != null)
                    {
                        GUI.DrawTexture(guiRes.rects[4], CommonTexture2.SelectFrameSquare);
                        if (vis.icon)
                        {
                            GUI.DrawTexture(guiRes.rects[4], vis.icon);
                        }
                    }
                }
            }
            else if (selectMount.visualize != null)
            {
                // The loop stops at the shorter of the three slots and the mount's forms.
                for (int i = 0; i < visualRects.Length; i++){
                    if(i >= selectMount.visualize.Length){
                        break;
                    }
                    if (iSelectedVisualizeIndex == i){
                        GUI.DrawTexture(visualRects[i], CommonTexture2.SelectFrameSquare);
                    }

                    if (GUI.Button(visualRects[i], "", CommonStyle.rectEmptyButtonStyle)) {
                        iClickVisualizeIndex = i;
                        GUIEvent(8);
                    }
                    if(selectMount.visualize[i].icon){
                        GUI.DrawTexture(visualRects[i], selectMount.visualize[i].icon);
                    }
                    // Forms not owned are covered with the lock image, but they can still be
                    // clicked.
                    if(!selectMount.visualize[i].isHad){
                        GUI.DrawTexture(visualRects[i], guiRes.images[39]);
                    }
                }
            }
            // The ride button raises event 7, which also needs a current form.
            if (GUI.Button(guiRes.rects[3], "骑乘", CommonStyle.buttonStyle32)){
                GUIEvent(7);
            }
        }
        else
        {
            // With no mount, all three form slots show the lock image and the ride button is gray.
            GUI.DrawTexture(guiRes.rects[4], guiRes.images[39]);
            GUI.DrawTexture(guiRes.rects[5], guiRes.images[39]);
            GUI.DrawTexture(guiRes.rects[32], guiRes.images[39]);
            GUI.Button(guiRes.rects[3], "骑乘", CommonStyle.buttonGrayStyle);
        }
    }

    /// <summary>
    /// A model is applied only when its index matches the selected mount. For example, index 2 with
    /// index 0 selected is ignored.
    /// </summary>
    public void SetModel(int index, GameObject model)
    {
        if(index == iSelectedMountIndex){
            modelView.SetModel(model);
        }
    }

	/// <summary>
	/// Pushes the main view and all three form views to their displays. The views exist only after
	/// Init.
	/// </summary>
	public void UpdateModelView(){
        modelView.UpdateToView();
        for (int i = 0; i < visualizeModelView.Length; i++){
            visualizeModelView[i].UpdateToView();
        }
    }

    /// <summary>
    /// Resolves the selected mount from iSelectedGuid and fills the model, the current form and the
    /// evolution target. reset clears the id first; otherwise the strengthen counts are recomputed
    /// first.
    /// </summary>
    public void InitMountInfo(bool reset = false)
    {
        if (reset)
        {
            iSelectedGuid = 0;
        }
        else
        {

            if (PlayerManager.mountManager.strengthenNeed != null)
            {
                // The prop count defaults to 1 when at least one prop is held, otherwise 0. It is
                // left as is when there is no strengthen item.
                if (PlayerManager.mountManager.strengthenNeed.HadCount > 0)
                {
                    iPropsStrenTime = 1;
                }
                else
                {
                    iPropsStrenTime = 0;
                }
            }
            // The comparison is strict. For example, with a cost of 500 and 500 gold the gold
            // count becomes 0.
            if (PlayerManager.player.iJinBi > PlayerManager.mountManager.iStrengthenMoney)
            {
                iMoneyStrenTime = 1;
            }
            else
            {
                iMoneyStrenTime = 0;
            }
        }
        iSelectedMountIndex = PlayerManager.mountManager.GetCurrSelectedIndex(iSelectedGuid);
        selectMount = PlayerManager.mountManager.GetMount(iSelectedMountIndex);
        if (selectMount != null)
        {
            // Writes back the real id of the mount found, so the stored id matches the selection.
            iSelectedGuid = selectMount.iRealId;
            modelView.SetModel(selectMount.modelShow);
            iSelectedVisualizeIndex = selectMount.iCurrVisualize;
            if (selectMount.visualize != null && selectMount.visualize.Length > 0)
            {
                // The evolution target defaults to form 0 and then moves to the first non-null
                // form not yet owned. For example, ownership [yes, yes, no] gives target 2.
                iSelectMv = 0;
                selectVisualize = selectMount.visualize[0];
                currVisualize = selectMount.visualize[iSelectedVisualizeIndex];
                for (int i = 0; i < selectMount.visualize.Length; i++)
                {
                    if (selectMount.visualize[i] == null) continue;
                    if (!selectMount.visualize[i].isHad)
                    {
                        iSelectMv = i;
                        selectVisualize = selectMount.visualize[i];
                        break;
                    }
                }
            }
        }
        // Runs whether or not a mount was found.
        PlayerManager.mountManager.ComputeMountSurTime();
    }

    private void SetMountModel(GameObject ob, MountVisualize mv)
    {
       
    }

    /// <summary>
    /// Sets the selected mount and loads its form models into the three column views. Only indexes
    /// below both 3 and visualizeModel's length are set; other views are not touched.
    /// </summary>
    private void SetSelectMount(Mount mount)
    {
        selectMount = mount; 
        if (selectMount != null && selectMount.visualize != null)
        {
            for (int i = 0; i < visualizeModelView.Length; i++)
            {
                if (i >= selectMount.visualizeModel.Length)
                {
                    break;
                }
                visualizeModelView[i].SetModel(selectMount.visualizeModel[i]);
            }
        }
    }

    /// <summary>
    /// Type 0 sets the gold count and any other type sets the prop count. InputStrenTime.ProcessOK
    /// calls this with the number entered.
    /// </summary>
    public void SetStrenTime(int type, int num){
        if (type == 0){
            iMoneyStrenTime = num;
        }
        else
        {
            iPropsStrenTime = num;
        }
    }
    
    public GuiData GetGUIData (){
        return guiData;
    }
	
    /// <summary>
    /// Records the event type first, even when the event is then ignored because the window lacks
    /// focus or input is off.
    /// </summary>
    public void GUIEvent(int eventType) {
        Control.guiManager.currentGUIEventType = eventType;
        if (!guiData.isFocus || !Control.inputManager.GetState()) {
            return;
        }
        switch (eventType) {
            //返回主界面
            case 0:
                Control.guiManager.CloseGUI();
                break;
            // 使用金币强化
            case 1:
                // Sends a gold strengthen request with the chosen count narrowed to short.
                PlayerManager.mountManager.HandleTrain(true, (int)EnumStrengthen.Money, (short)iMoneyStrenTime, null);
                break;
            // 使用道具强化
            case 2:
                PlayerManager.mountManager.HandleTrain(true, (int)EnumStrengthen.Prop, (short)iPropsStrenTime, null);
                break;
            // 选择坐骑
            case 5:
                // A click on the already selected mount does nothing. Otherwise the model, current
                // form and evolution target are chosen as in InitMountInfo, then the column models
                // are loaded.
                if (iClickMountIndex != iSelectedMountIndex)
                {
                    selectMount = PlayerManager.mountManager.allMount[iClickMountIndex];
                    iSelectedMountIndex = iClickMountIndex;
                    modelView.SetModel(selectMount.modelShow);
                    iSelectedVisualizeIndex = selectMount.iCurrVisualize;
                    if (selectMount.visualize != null && selectMount.visualize.Length > 0)
                    {
                        currVisualize = selectMount.visualize[iSelectedVisualizeIndex];
                        iSelectMv = 0;
                        selectVisualize = selectMount.visualize[0];
                        for (int i = 0; i < selectMount.visualize.Length; i++)
                        {
                            if (selectMount.visualize[i] == null) continue;
                            if (!selectMount.visualize[i].isHad)
                            {
                                iSelectMv = i;
                                selectVisualize = selectMount.visualize[i];
                                break;
                            }
                        }
                    }
                    SetSelectMount(selectMount);
                }
                break;
            case 6:
                // Commits the tab change. Entering tab 0 loads the form models of the current
                // mount into the column views.
                iCurSelectGrid = iWantoSelectGrid;
                if (iCurSelectGrid == 0)
                {
                    SetSelectMount(selectMount);
                }
                break;
            case 7:
                // Riding needs both a mount and a current form. The form's iLevel is sent with the
                // mount's real id.
                if (selectMount != null && currVisualize != null)
                {
                    PlayerManager.mountManager.HandleSummon(true, selectMount.iRealId, currVisualize.iLevel, (int)EnumSummonType.Sit, null);
                }
                break;
            case 8:
                if (selectMount != null)
                {
                    // Clicking the form already in use does nothing. Otherwise the form is
                    // recorded and applied to the shown model's transform.
                    if (iSelectedVisualizeIndex == iClickVisualizeIndex) {
                        return;
                    }
                    currVisualize = selectMount.visualize[iClickVisualizeIndex];
                    iSelectedVisualizeIndex = iClickVisualizeIndex;
                    MountManager.SetModelVisualize(selectMount.modelShow.transform, currVisualize);
                }
                break;
            case 9:
                // Opens the prop view for the strengthen item, but only when such an item exists.
                if (PlayerManager.mountManager.strengthenNeed != null)
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, PlayerManager.mountManager.strengthenNeed.iProp, -1, null, new EnumMenu[] { EnumMenu.PropsDrop });
                }
                break;
            case 10:
                //图鉴系统
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "TODO：打开图鉴系统", false));
                break;
            case 11:
                //强化说明
                Control.guiManager.OpenGUI(new ExplainGUI(strStrenTips, "说明", 1f));
                break;
            case 12:
                // Paging moves by one page of four. DrawAllMounts enables these buttons only while
                // the move stays within the list.
                iStartMount -= 4;
                break;
            case 13:
                iStartMount += 4;
                break;
            case 14:
                // A cost that is zero or less returns early, so the number pad is never built with
                // a zero divisor.
                if (PlayerManager.mountManager.iStrengthenMoney <= 0)
                {
                    return;
                }
                // The number pad limit becomes held gold divided by gold per strengthening.
                NumberPadGUI numberPad = new NumberPadGUI(new InputStrenTime((int)EnumStrengthen.Money, -1, PlayerManager.mountManager.iStrengthenMoney, this), "请输入金币强化次数");
                Control.guiManager.OpenGUI(numberPad);
                break;
            case 15:
                // Same as the gold number pad, but limited by how many of the strengthen item are
                // held, divided by the items needed each time.
                NumberPadGUI pnumberPad = new NumberPadGUI(new InputStrenTime((int)EnumStrengthen.Prop, PlayerManager.mountManager.strengthenNeed.iProp, PlayerManager.mountManager.strengthenNeed.iNeedCount, this), "请输入道具强化次数");
                Control.guiManager.OpenGUI(pnumberPad);
                break;
            case 51:
                Control.guiManager.OpenGUI(new ExplainGUI(strEvolutionTips, "说明", 1f));
                break;
            case 52:
                // Flips between permanent and limited-time evolution. DrawSelectVisualize uses
                // this to choose which need and labels to show.
                selectForeverE = !selectForeverE;
                break;
            case 53:
                // Evolution needs a target form. Both modes send the same request, with a final
                // byte of 1 for permanent and 0 for limited.
                if (selectVisualize != null && iSelectMv >= 0 )
                {
                    if (selectForeverE)
                    {
                        // A permanent evolution of form n is blocked while form n-1 is owned only
                        // for a time. The check uses iSelectMv, the same target the request sends.
                        if (iSelectMv != 0){ 
                            // For example, with target 2 and form 1 having fSurTime 3600, the tip
                            // is shown and no request is sent.
                            if(selectMount.visualize != null && selectMount.visualize.Length > iSelectMv - 1 && selectMount.visualize[iSelectMv - 1].fSurTime != -1)
                            {
                                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "请先永久拥有上一形态!", false));
                                return;
                            }
                        }
                        PlayerManager.mountManager.HandleEvolution( true, selectMount.iRealId, (byte)iSelectMv,(byte)(selectForeverE ? 1 : 0), null);
                    }
                    else
                    {
                        PlayerManager.mountManager.HandleEvolution( true, selectMount.iRealId, (byte)iSelectMv, (byte)(selectForeverE ? 1 : 0), null);
                    }
                }
                break;
            case 54:
                // Opens the description using the skill fields filled by DrawVisualize's click.
                Control.guiManager.OpenGUI(new ShowSkillDesGUI(strSkillName, strSkillDes, 1, skillIcon));
                break;
            case 55:
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, iSelectedPropId, -1, null, new EnumMenu[] { EnumMenu.PropsDrop });
                break;
            case 56:
                // Clicking the column already targeted does nothing. Otherwise that form becomes
                // the evolution target.
                if (iClickMv != iSelectMv && selectMount != null){
                    selectVisualize = selectMount.visualize[iClickMv];
                    iSelectMv = iClickMv;
                }
                break;
            default:
                break;
        }
    }
	
	/// <summary>
	/// The focus flag gates GUIEvent, the tab grid and Action.
	/// </summary>
	public void SetFoucs (bool ok){
		guiData.isFocus = ok;
	}



    /// <summary>
    /// Per-frame update, run only with focus. The evolution tab updates the three column views; the
    /// training tab updates remaining times and the main view.
    /// </summary>
    public void Action() 
    {
        if(guiData == null || !guiData.isFocus){
			return;
		}
        if (iCurSelectGrid == 0)
        {
            for (int i = 0; i < visualizeModelView.Length; i++){
                visualizeModelView[i].Update();
            }
        }
        else
        {
            PlayerManager.mountManager.UpdateMountSurTime();
            if (modelView != null)
            {
                modelView.Update();
            }
        }
	}

    /// <summary>
    /// Always returns -1.
    /// </summary>
    public int CurrentClickButton()
    {
        return -1;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
       
    }

    /// <summary>
    /// Refreshes only the main model view; the three form views are left as they are.
    /// </summary>
    public void ModifySelectedMount()
    {
        if (modelView != null)
        {
            modelView.UpdateToView();
        }
    }

    /// <summary>
    /// Number pad bounds for a strengthen count: the holding divided by the cost per strengthening,
    /// capped at 99. OK applies the number to the owning window.
    /// </summary>
    public class InputStrenTime : INumPadEvent
    {
        private int iType;

        private int iMax;

        private MountGUI mountGUI;

        public InputStrenTime(int type, int prop, int count, MountGUI gui)
        {
            iType = type;
            // Gold is the default holding. A prop id above 0 switches to the package count of that
            // prop.
            int haveCount = PlayerManager.player.iJinBi;
            if (prop > 0)
            {
                haveCount = Control.packageManager.GetPropsNumByID(prop, 1);
            }
            mountGUI = gui;
            // Integer division rounds down. For example, 2300 gold at 500 each gives a maximum of
            // 4.
            iMax = haveCount / count;
        }
        public int CalculationMax()
        {
            // The pad maximum never exceeds 99, whatever the holding.
            if (iMax > 99)
            {
                return 99;
            }
            return iMax;
        }
        public int CalculationMin()
        {
            // The minimum is 1 only when more than one strengthening is possible. A maximum of
            // exactly 1 gives a minimum of 0.
            if (iMax > 1)
            {
                return 1;
            }
            return 0;
        }


        public void ProcessOK(int inputNum)
        {
            // Only a positive number updates the count. The pad closes either way.
            if (inputNum > 0 && mountGUI != null)
            {
                mountGUI.SetStrenTime(iType, inputNum);
            }
            Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
        }
        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
        }
    }


}
