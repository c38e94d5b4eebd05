/*
 * Shows a centered first-recharge reward panel built from recharge activity 1, using the first
 * suit of its first pack. Init lays that suit's rewards and prizes out as a vertically scrolling
 * grid four cells wide and seeds the preview. Draw renders the grid, a preview area and a bottom
 * button whose look depends on whether the player has recharged and how many claims remain, and it
 * routes clicks through GUIEvent. Action closes the panel on outside clicks, scrolls the grid,
 * then compares model_file with pre_model_file to unload a stale preview model and request a new
 * one through ModelLoadReq. Close runs Free, which releases the icons, the texture, the loaded
 * model asset and the model view.
 */
using System;
using UnityEngine;

public class FirstChargeGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;

    private string showName = string.Empty;
    private string showDesc = string.Empty;

    private Texture2D image_1;
    private Texture2D image_2;
	private Texture2D tempImage;
    private string model_file;
    private string pre_model_file;
    private ModelView modelView;

    private Activity act;
    private Suit suit;
    private Rect oriRectWupin;
    private Rect oriRectName;
    private Rect oriRectShuliang;

    private float oriRectGap;
    private float oriRectGap2;
    private Rect rectClose;
    private Reward tempReward;
    private int selectedIndex;

    private SliderControl sliderControl;
    private float sliderY;
    private float sideHeight;

    private static int REWARD_COUNT_PER_LINE = 4;
    private int TEMP_X;
    private int TEMP_Y;

    private bool isModelLoaded;

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan");
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    /// <summary>
    /// Asset request whose callback instantiates the loaded model, hands it to the shared
    /// ModelView, applies the character skin shader and loops the daiji1 animation. A failed load
    /// does nothing, so the view keeps no model and Draw shows the icon instead.
    /// </summary>
    class ModelLoadReq : IAssetEvent
    {
        string dropProp;
        ModelView view;
        public ModelLoadReq(string dropProp,ModelView view)
            : base(dropProp)
        {
            this.view = view;
            this.dropProp = dropProp;
        }

        public override bool OnAssetLoad(Asset asset)
        {
            UnityEngine.GameObject model = (GameObject.Instantiate(asset.main_asset) as GameObject);
            view.SetModel(model);
            Utils.ChangeCharacterSkinShader(model);
            Utils.PlayAniamtion(model, "daiji1", WrapMode.Loop);
            return true;
        }
        public override void OnAssetLoadFailed(string error)
        {
            
        }
    }

    /// <summary>
    /// Builds every piece of state that Draw, Action and GUIEvent read, so it must run before any
    /// of them.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_FirstChargeGUI;

        guiRes = new GUIResource("FirstChargeGUI", true);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centers the panel on screen; for example, a 1280-wide screen and an 800-wide panel give
        // x = 240.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;

        // Activity key 1 is the one this panel shows. If it is missing or has no
        // packs, suit (and maybe act) stays null; the code below checks for that.
        if (Control.rechargeAwardsManager.acts.TryGetValue(1, out act))
        {
            image_1 = Resource.GetIcon(act.image_1_2);
            image_2 = Resource.GetIcon(act.image_2_2);

            if (act.packs != null && act.packs.Length > 0)
            {
                suit = act.packs[0].suits[0];
            }
        }

		tempImage = (Texture2D)Resources.Load(@"UI/ui_anniu41_up", typeof(Texture2D));

        // Covers the whole panel; Action closes the panel on any click outside this rect.
        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

        if (suit == null)
        {
            sideHeight = 0;
        }
        else if (suit.prizes != null)
        {
            // Integer ceiling division gives the grid's row count, which is then scaled by the
            // cell height. For example, 5 rewards and 2 prizes give (7 + 3) / 4 = 2 rows.
            sideHeight = (suit.pas.Length + suit.prizes.Length + REWARD_COUNT_PER_LINE - 1) / REWARD_COUNT_PER_LINE * guiRes.rects[11].height;
        }
        else
        {
            sideHeight = (suit.pas.Length  + REWARD_COUNT_PER_LINE - 1)/ REWARD_COUNT_PER_LINE * guiRes.rects[11].height;
        }
        
        sliderY = 0;
        // These offsets are taken relative to rects[21] because the grid is drawn inside a GUI
        // group whose origin is rects[21].
        oriRectWupin = new Rect(guiRes.rects[23].x - guiRes.rects[21].x, guiRes.rects[23].y - guiRes.rects[21].y, guiRes.rects[23].width, guiRes.rects[23].height);
        oriRectName = new Rect(guiRes.rects[12].x - guiRes.rects[21].x, guiRes.rects[12].y - guiRes.rects[21].y, guiRes.rects[12].width, guiRes.rects[12].height);
        oriRectShuliang = new Rect(guiRes.rects[13].x - guiRes.rects[21].x, guiRes.rects[13].y - guiRes.rects[21].y, guiRes.rects[13].width, guiRes.rects[13].height);
        // The grid step equals the cell size, so adjacent cells touch with no gap.
        oriRectGap = guiRes.rects[23].width;
        oriRectGap2 = guiRes.rects[23].height;


        // The slider and the model view work in screen coordinates, so the panel origin is added
        // to their layout rects.
        TEMP_X = (int)gdata.x;
        TEMP_Y = (int)gdata.y;
        sliderControl = new SliderControl(new Rect(guiRes.rects[21].x + TEMP_X, guiRes.rects[21].y + TEMP_Y, guiRes.rects[21].width, guiRes.rects[21].height),
            Control.inputManager, null);

        // The model renders off-screen into RenderTarget, which Draw then blits into rects[5].
        modelView = new ModelView(new Rect(guiRes.rects[5].x + TEMP_X, guiRes.rects[5].y + TEMP_Y, guiRes.rects[5].width, guiRes.rects[5].height), null, 0f, ViewMode.RenderBufferMode);

        // When the first reward has a model name longer than one character, its model becomes
        // pre_model_file so the next Action loads it. isModelLoaded is then set, and afterwards
        // VIEW clicks change only the name, description and icon, never the model.
        if (suit != null && suit.pas != null)
        {
            
            for (int i = 0; i < suit.pas.Length; i++)
            {
                if (suit.pas[0].strModel != null && suit.pas[0].strModel.Length > 1)
                {
                    showName = suit.pas[0].strName;
                    showDesc = suit.pas[0].strDes;
                    image_2 = suit.pas[0].texIcon;
                    pre_model_file = suit.pas[0].strModel;
                    isModelLoaded = true;
                    break;
                }
            }
            if (!isModelLoaded)
            {
                showName = suit.pas[0].strName;
                showDesc = suit.pas[0].strDes;
                image_2 = suit.pas[0].texIcon;
            }
        }

    }

    /// <summary>
    /// Releases what Init and Action acquired. Because gdata becomes null, Draw and Action skip
    /// their focused and visible work afterwards.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        gdata = null;
        sliderControl = null;

        if (act != null)
        {
            Resource.FreeIcon(act.image_1_2);
            Resource.FreeIcon(act.image_2_2);
        }
        image_1 = null;
        image_2 = null;

		if (tempImage != null)
		{
			Resources.UnloadAsset(tempImage);
			tempImage = null;
		}

        suit = null;
        act = null;

        // A non-null model_file means a load was requested. The instance is detached from the view
        // and destroyed before its asset is unloaded.
        if (model_file != null)
        {
            GameObject.DestroyImmediate(modelView.SetModel(null));
            AssetManager.Instance.UnLoadAsset(model_file, false);
            model_file = null;
        }
        modelView.Free();
    }


    /// <summary>
    /// Input handling runs only while the panel is initialized and focused, while the model sync
    /// below runs on every call.
    /// </summary>
    public void Action()
    {
        if (sliderControl != null && gdata != null && gdata.isFocus)
        {
            Vector2 point = Control.inputManager.ScaledScreenMousePosition;

            // The return skips the model sync and the view update for this call.
            if (Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(point))
            {
                GUIEvent((int)GUIEventCode.CLOSE);
                return;
            }

            // The result is used as the inner group's y offset in MainWindow, which scrolls the
            // grid.
            sliderY = sliderControl.SliderUpDown(sideHeight, 0, false);

        }

        // There are three cases. If nothing is loaded and a model is wanted, it is loaded. If a
        // model is loaded but none is wanted, it is destroyed and unloaded. If the loaded model
        // differs from the wanted one, it is swapped. Equal names do nothing.
        if (model_file == null)
        {
            if (pre_model_file != null)
            {
                model_file = pre_model_file;
                AssetManager.Instance.LoadAsset(new ModelLoadReq(model_file, modelView));
            }
        }
        else if (pre_model_file == null)
        {
            GameObject.DestroyImmediate(modelView.SetModel(null));
            AssetManager.Instance.UnLoadAsset(model_file, false);
            model_file = null;
        }
        else if (!model_file.Equals(pre_model_file))
        {
            GameObject.DestroyImmediate(modelView.SetModel(null));
            AssetManager.Instance.UnLoadAsset(model_file, false);
            model_file = pre_model_file;
            AssetManager.Instance.LoadAsset(new ModelLoadReq(model_file, modelView));
        }

        // Runs on every call that reaches this point so the off-screen model keeps rendering.
        modelView.Update();
    }


    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            MainWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Everything here is drawn inside the group opened by Draw, so the rects are relative to the
    /// panel.
    /// </summary>
    private void MainWindow(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[2], guiRes.images[2], 10);

        GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);
        MyGUI.Label(guiRes.rects[37], "首充好礼", CommonText.str26middleStyles[0], 1);

        // The outer group clips to the rects[21] viewport. The inner group is taller by sideHeight
        // and shifted by sliderY, which scrolls its content.
        GUI.BeginGroup(guiRes.rects[21]);

        GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[21].width, guiRes.rects[21].height + sideHeight));

        if (suit != null)
        {
            // The column i and row j carry over between both loops, so prizes continue the grid
            // after the rewards. For example, with 6 rewards the first prize lands at i = 2, j =
            // 1.
            int i = 0;
            int j = 0;

            if (suit.pas != null)
            {
                for (int k = 0; k < suit.pas.Length; k++)
                {
                    Rect tr = new Rect(i * oriRectGap + oriRectWupin.x, j * oriRectGap2 + oriRectWupin.y, oriRectWupin.width, oriRectWupin.height);
                    Graphics.DrawRewardInfo(tr, suit.pas[k], false);
                    // selectedIndex numbers the rewards first and then the prizes as one sequence,
                    // and the selected cell gets a frame.
                    if (k == selectedIndex)
                    {
                        GUI.DrawTexture(tr, CommonTexture2.SelectFrameSquare);
                    }
                    // An invisible button over the cell stores the clicked reward and raises VIEW,
                    // which updates the preview.
                    if (GUI.Button(tr, string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        selectedIndex = k;
                        tempReward = suit.pas[k];
                        GUIEvent((int)GUIEventCode.VIEW);
                    }
                    i++;
                    if (i >= REWARD_COUNT_PER_LINE)
                    {
                        j++;
                        i = 0;
                    }
                }
            }

            if (suit.prizes != null)
            {
                for (int k = 0; k < suit.prizes.Length; k++)
                {
                    Rect tr = new Rect(i * oriRectGap + oriRectWupin.x, j * oriRectGap2 + oriRectWupin.y, oriRectWupin.width, oriRectWupin.height);
                    Graphics.DrawRewardInfo(tr, suit.prizes[k], false);
                    if (suit.pas.Length + k == selectedIndex)
                    {
                        GUI.DrawTexture(tr, CommonTexture2.SelectFrameSquare);
                    }
                    if (GUI.Button(tr, string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        // Prizes take their name and icon from lookup tables indexed by the prize
                        // id. They clear the description and leave the model untouched.
                        selectedIndex = suit.pas.Length + k;
                        showName = EnumManager.strEnumEconomicValue[suit.prizes[k].id];
                        showDesc = string.Empty;
                        image_2 = CommonTexture2.EconomicIcon[suit.prizes[k].id];
                    }
                    i++;
                    if (i >= REWARD_COUNT_PER_LINE)
                    {
                        j++;
                        i = 0;
                    }
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        if (sliderControl != null)
        {
            sliderControl.DrawFlashingArrow();
        }

        GUI.DrawTexture(guiRes.rects[17], image_1);

        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        GUI.DrawTexture(guiRes.rects[36], guiRes.images[36]);

        // The rendered model is shown when one is present; otherwise the image_2 icon is drawn in
        // rects[6].
        if (modelView.Model() != null)
        {
            GUI.DrawTexture(guiRes.rects[5], modelView.RenderTarget);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[6], image_2);
        }
        
        if (showName != null)
        {
            MyGUI.Label(guiRes.rects[31], showName, CommonText.str26leftStyles[0], 1);
        }

        if (showDesc != null)
        {
            MyGUI.Label(guiRes.rects[3], showDesc, CommonText.str16leftStyles[0], 1);
        }

        // With nothing recharged, the button opens recharge. With claims remaining, it claims. At
        // zero claims, a grey button is drawn. The last branch is reached only for a suit with
        // negative times. The returns stop drawing once an event has fired.
        if (VIPManager.iRechargedIngot == 0)
        {
            if (GUI.Button(guiRes.rects[1], string.Empty, CommonStyle.rechargeBtnStyle))
            {
                GUIEvent((int)GUIEventCode.RECHARGE);
                return;
            }
        }
        else if (suit != null && act.packs[0].times > 0)
        {
            if (GUI.Button(guiRes.rects[1], string.Empty, CommonStyle.buttonStyle41))
            {
                GUIEvent((int)GUIEventCode.GETAWARD);
                return;
            }
            MyGUI.Label(guiRes.rects[1], "领取奖励", CommonText.str28middleStyles[0], 1);
        }
        else if (suit == null || act.packs[0].times == 0)
        {
			Graphics.DrawGrayTexture(guiRes.rects[1], tempImage);
            MyGUI.Label(guiRes.rects[1], "领取", CommonText.str28middleStyles[0], 1);
        }
        else
        {
            GUI.Button(guiRes.rects[1], string.Empty, CommonStyle.buttonStyle41);
            MyGUI.Label(guiRes.rects[1], "已领取", CommonText.str28middleStyles[0], 1);
        }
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

    /// <summary>
    /// The event type is recorded before the focus and input check, so it is stored even when the
    /// event is ignored.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState())
                return;

        if (eventType == (int)(GUIEventCode.CLOSE))
        {
            Control.guiManager.CloseGUI();
        }
        else if (eventType == (int)(GUIEventCode.RECHARGE))
        {
            Control.guiManager.CloseAllGUI();
            Control.playerManager.HandleRecharge();
        }
        else if (eventType == (int)(GUIEventCode.VIEW))
        {
            showName = tempReward.strName;
            showDesc = tempReward.strDes;
            image_2 = tempReward.texIcon;

            // The model changes only when Init found no model on the first reward.
            if(!isModelLoaded)
                pre_model_file = tempReward.strModel;
            Control.packageManager.ViewReward(tempReward);
        }
        else if (eventType == (int)(GUIEventCode.GETAWARD))
        {
            Control.audioManager.PlaySound("yx_ui_dianji");

            // Always claims suit 0 of pack 0 of this activity.
            Control.rechargeAwardsManager.GetAwards(true, act.id, act.packs[0].id, act.packs[0].suits[0].id, null);
        }
    }

    /// <summary>
    /// Passes focus to the slider so that it scrolls only while the panel is focused.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

}
