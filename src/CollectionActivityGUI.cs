/*
 * Shows a collection-exchange activity inside a child area of a PayActivityMainGUI window. The
 * view is a scrolling list of collections, each with an icon, the items it requires with
 * owned/needed counts, and a claim button. Init loads the layout and asks the activity manager to
 * initialize the collection data. UpdateData then copies that data in, loads icon textures and
 * sets drawFlag, and only after that does Draw render anything. Action scrolls the list and counts
 * down the activity's remaining time while the panel is shown and focused. Clicks in Window store
 * the chosen collection or requirement in fields and raise GUIEvent, which forwards them to the
 * activity, package or GUI managers.
 */
using UnityEngine;

public class CollectionActivityGUI : IGUI
{
    /// <summary>
    /// Event codes dispatched by GUIEvent; Window raises the award, reward and item-info codes from
    /// its buttons.
    /// </summary>
    private const int Event_Close          = 0;
    private const int Event_Get_Award      = 1;
    private const int Event_View_Reward    = 2;
    private const int Event_View_Item_Info = 3;

    /// <summary>
    /// Layout loaded in Init whose numbered rects and images give every position and picture used
    /// in Window; Free sets it to null.
    /// </summary>
    private GUIResource        guiRes;                //圖形資源
    private GuiData            gdata;

    /// <summary>
    /// Taken from the activity manager by UpdateData. While it is null, Window draws only the
    /// static frame and labels, and Action stops right after updating the slider.
    /// </summary>
    public CollectionActivity collectionActivity;

    /// <summary>
    /// Set by Window just before it raises Event_Get_Award or Event_View_Item_Info, so GUIEvent
    /// knows which collection the click belonged to.
    /// </summary>
    public CollectionActivity.Collection selectCollection;

    /// <summary>
    /// Written by Window when a requirement slot is clicked and read by GUIEvent for
    /// Event_View_Reward.
    /// </summary>
    private Reward             curSelectReward;       //當前選中的Reward

    private SliderControl sliderControl;
    /// <summary>
    /// Returned by SliderUpDown in Action and used in Window as the y origin of the group that
    /// holds the rows.
    /// </summary>
    private float fSliderY;                           //滑动杆的位置
    /// <summary>
    /// Height of the whole list, one rects[25] row height per collection; for example, 5
    /// collections with 120-pixel rows give 600. Set in UpdateData and handed to the slider.
    /// </summary>
    private float fTotalHeight;
    private PayActivityMainGUI pam;
    /// <summary>
    /// Offset of the child area, computed in Init; only the slider's rectangle is shifted by it.
    /// </summary>
    private int TEMP_X;
    private int TEMP_Y;
    /// <summary>
    /// Only stores the parent. Init later reads the parent's GUI data and SonGUIRect, so the parent
    /// must provide both by then.
    /// </summary>
    public CollectionActivityGUI(PayActivityMainGUI pam)
    {
        this.pam = pam;
    }
    
    /// <summary>
    /// Registers the layout with the GUI manager; guiRes is assigned in Init.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes); 
    }
    
    /// <summary>
    /// False from Init until UpdateData finds activity data; Draw renders nothing while it is
    /// false.
    /// </summary>
    public bool drawFlag;  
    #region IGUI成员
    /// <summary>
    /// Builds the panel's hidden GuiData from the layout and creates the slider over the list area
    /// rects[27]. It then asks the activity manager to initialize the collection data, which
    /// UpdateData reads later.
    /// </summary>
    public void Init()
    {
        drawFlag = false;
        gdata          = new GuiData();
        gdata.isShow   = false;
        gdata.id       = (int)GuiIconId.CollectionActivity;               
        this.guiRes    = new GUIResource("CollectionActivityGUI", true);
        gdata.width    = guiRes.width;
        gdata.height   = guiRes.height;
        gdata.x        = guiRes.ox;
        gdata.y        = guiRes.oy;

        // Parent window position plus the SonGUIRect origin. The slider gets rects[27] moved by
        // this amount, while Window draws rects[27] relative to the SonGUIRect group.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
        this.sliderControl  = new SliderControl(new Rect(guiRes.rects[27].x + TEMP_X, guiRes.rects[27].y + TEMP_Y, guiRes.rects[27].width, guiRes.rects[27].height), Control.inputManager, pam.GetGUIData());
        Control.prerogativeActivityManager.HandleCollectionInit(true, null);
    }

    /// <summary>
    /// Does nothing until the activity manager holds collection data. Then it takes that data,
    /// recomputes the list height, loads icons and enables drawing. If collections is null,
    /// fTotalHeight keeps its previous value.
    /// </summary>
    public void UpdateData()
    {
        if (Control.prerogativeActivityManager.collectionActivi != null)
        {
            collectionActivity = Control.prerogativeActivityManager.collectionActivi;
            
            if (collectionActivity.collections != null)
            {
                this.fTotalHeight = guiRes.rects[25].height * collectionActivity.collections.Length;
            }
            LoadIcon();
            drawFlag = true;
        }
    }

    /// <summary>
    /// Loads a texture for each collection's icon and for each of its requirement icons, storing
    /// them on the data objects that Window draws. Null collections and null requirements are
    /// skipped.
    /// </summary>
    private void LoadIcon()
    {
        if (collectionActivity == null)
        {
            return;
        }

        if (collectionActivity.collections != null
            && collectionActivity.collections.Length > 0)
        {
            for (int i = 0; i < collectionActivity.collections.Length; i++)
            {
                if (collectionActivity.collections[i] == null)
                {
                    continue;
                }

                collectionActivity.collections[i].iconTex = Resource.GetIcon(collectionActivity.collections[i].icon, 1, 1);  
                if (collectionActivity.collections[i].collectNeeds != null
                    && collectionActivity.collections[i].collectNeeds.Length > 0)
                {
                    for (int j = 0; j < collectionActivity.collections[i].collectNeeds.Length; j++)
                    {
                        if (collectionActivity.collections[i].collectNeeds[j] == null)
                        {
                            continue;
                        }

                        collectionActivity.collections[i].collectNeeds[j].texIcon = Resource.GetIcon(collectionActivity.collections[i].collectNeeds[j].strIcon, 1, 1);  
                    }
                }
            }
        }
    }

    /// <summary>
    /// Releases, by name, the icons LoadIcon loaded, walking the data with the same null checks.
    /// </summary>
    private void FreeIcon()
    {
        if (collectionActivity == null)
        {
            return;
        }

        if (collectionActivity.collections != null
            && collectionActivity.collections.Length > 0)
        {
            for (int i = 0; i < collectionActivity.collections.Length; i++)
            {
                if (collectionActivity.collections[i] == null)
                {
                    continue;
                }

                Resource.FreeIcon(collectionActivity.collections[i].icon);
                if (collectionActivity.collections[i].collectNeeds != null
                    && collectionActivity.collections[i].collectNeeds.Length > 0)
                {
                    for (int j = 0; j < collectionActivity.collections[i].collectNeeds.Length; j++)
                    {
                        if (collectionActivity.collections[i].collectNeeds[j] == null)
                        {
                            continue;
                        }

                        Resource.FreeIcon(collectionActivity.collections[i].collectNeeds[j].strIcon);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drops the layout, GUI data, slider and parent reference; afterwards Draw and Action do
    /// nothing because gdata and pam are null.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata   = null;
        sliderControl = null;
        // Still reaches the icons after gdata is cleared, because it only reads
        // collectionActivity, which Free leaves set.
        FreeIcon();
        pam     = null;
    }

    /// <summary>
    /// Plays the tab-switch sound and sets isShow, which both Action and Draw check.
    /// </summary>
    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan");      
        gdata.isShow = true;
    }

    public void Close()
    {
        this.Free();
    }

    /// <summary>
    /// Runs only when the panel is shown and focused. The slider is updated first, so scrolling
    /// works even before data arrives; then the activity's leftTime is reduced by the frame time.
    /// </summary>
    public void Action()
    {
        if (gdata != null && gdata.isShow)
        {
            if (gdata != null
                && gdata.isFocus)
            {
                if (this.sliderControl != null)
                {
                    fSliderY = this.sliderControl.SliderUpDown(this.fTotalHeight, 0);
                }

                if (collectionActivity == null)
                {
                    return;
                }

                if (collectionActivity.leftTime > 0)
                {
                    collectionActivity.leftTime -= Time.deltaTime;
                    // The clamp keeps the time at zero or above. For example, 0.01 left with a
                    // 0.016 frame gives -0.006, which is stored as 0, and the > 0 check then stops
                    // further counting.
                    collectionActivity.leftTime = Mathf.Clamp(collectionActivity.leftTime, 0f, 10000000f);
                }
            }
        }
    }

    /// <summary>
    /// Draws nothing until the panel is shown, data is loaded and the parent is present. Window
    /// runs inside a group at the parent's SonGUIRect, so its rects are relative to that area.
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow && drawFlag && pam != null)
        {
            GUI.BeginGroup(pam.SonGUIRect);
            Window();
            GUI.EndGroup();
            if (this.sliderControl != null)
            {
                // Drawn after EndGroup, so the arrow uses the parent's coordinates rather than the
                // child area's.
                this.sliderControl.DrawFlashingArrow();
            }
        }
    }

    /// <summary>
    /// Draws the frame, activity time and description, then one row per collection in a scrolled,
    /// clipped list, and finally the header on top.
    /// </summary>
    private void Window()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[18], guiRes.images[18], 10);// 背景 
        GUI.DrawTexture (guiRes.rects[17], guiRes.images[17]);
        GUI.DrawTexture (guiRes.rects[1], guiRes.images[1]);
        
        MyGUI.Label (guiRes.rects[9],"活动时间:", CommonText.str18leftStyles [4], 1);
        MyGUI.Label (guiRes.rects[6],"活动说明:", CommonText.str18leftStyles [4], 1);

        if (collectionActivity != null)
        {
            MyGUI.Label (guiRes.rects[7],collectionActivity.activityTime, CommonText.str18leftStyles [11], 1);
            MyGUI.Label (guiRes.rects[8],collectionActivity.activityDesc, CommonText.str18leftStyles [10], 1);
   
            if (collectionActivity.collections != null
            && collectionActivity.collections.Length > 0)
            {
                // The outer group clips to the list area rects[27]. The inner group is moved by
                // fSliderY and is tall enough for all rows, which produces the scrolling.
                GUI.BeginGroup(this.guiRes.rects[27]);
                GUI.BeginGroup(new Rect(0, this.fSliderY, this.guiRes.rects[27].width, this.fTotalHeight));
                for (int i = 0; i < collectionActivity.collections.Length; i++)
                {
                    // Row rects are laid out in child-area space, so subtracting rects[27]'s
                    // origin maps them into the list group, and each row moves down one rects[25]
                    // height. With rects[27].y = 100, a row height of 120 and i = 2, tOffsetY is
                    // 140, so a rect at y 110 draws at 250.
                    float tOffsetX = -this.guiRes.rects[27].x;
                    float tOffsetY = -this.guiRes.rects[27].y + i * this.guiRes.rects[25].height;
                    Graphics.DrawTextureWithPixBorder(new Rect(this.guiRes.rects[25].x + tOffsetX, this.guiRes.rects[25].y + tOffsetY, this.guiRes.rects[25].width, this.guiRes.rects[25].height), this.guiRes.images[18], 10);// 背景 
                    GUI.Label(new Rect(this.guiRes.rects[10].x + tOffsetX, this.guiRes.rects[10].y + tOffsetY, this.guiRes.rects[10].width, this.guiRes.rects[10].height),collectionActivity.collections[i].title, CommonText.str18middleStyles [10]);
                    // The frame image comes first, then the collection's icon is drawn over it in
                    // the same rect.
                    GUI.DrawTexture(new Rect(this.guiRes.rects[4].x + tOffsetX, this.guiRes.rects[4].y + tOffsetY, this.guiRes.rects[4].width, this.guiRes.rects[4].height), this.guiRes.images[4]);
                    GUI.DrawTexture(new Rect(this.guiRes.rects[4].x + tOffsetX, this.guiRes.rects[4].y + tOffsetY, this.guiRes.rects[4].width, this.guiRes.rects[4].height), collectionActivity.collections[i].iconTex);
                    // Invisible button over the icon. A press counts only when the slider also
                    // reports IsClick; it then opens the collection's reward list through
                    // GUIEvent.
                    if (GUI.Button(new Rect(this.guiRes.rects[4].x + tOffsetX, this.guiRes.rects[4].y + tOffsetY, this.guiRes.rects[4].width, this.guiRes.rects[4].height),
                        string.Empty, CommonStyle.rectEmptyButtonStyle)
                        && this.sliderControl.IsClick)
                    {
                            selectCollection = collectionActivity.collections[i];
                            GUIEvent(Event_View_Item_Info);
                        }
                        // Types 1 and 2 each overlay their own marker image; other types draw
                        // none.
                        if (collectionActivity.collections[i].type == 1)
                        {
                            GUI.DrawTexture(new Rect(this.guiRes.rects[35].x + tOffsetX, this.guiRes.rects[35].y + tOffsetY, this.guiRes.rects[35].width, this.guiRes.rects[35].height), this.guiRes.images[35]);
                        }
                        else if (collectionActivity.collections[i].type == 2)
                        {
                            GUI.DrawTexture(new Rect(this.guiRes.rects[53].x + tOffsetX, this.guiRes.rects[53].y + tOffsetY, this.guiRes.rects[53].width, this.guiRes.rects[53].height), this.guiRes.images[53]);
                        }
                        GUI.DrawTexture(new Rect(this.guiRes.rects[34].x + tOffsetX, this.guiRes.rects[34].y + tOffsetY, this.guiRes.rects[34].width, this.guiRes.rects[34].height), this.guiRes.images[34]);
                        GUI.Label(new Rect(this.guiRes.rects[36].x + tOffsetX, this.guiRes.rects[36].y + tOffsetY, this.guiRes.rects[36].width, this.guiRes.rects[36].height), "x1", CommonText.str16middleStyles [10]);
                        GUI.Label(new Rect(this.guiRes.rects[11].x + tOffsetX, this.guiRes.rects[11].y + tOffsetY, this.guiRes.rects[11].width, this.guiRes.rects[11].height), "所需条件:", CommonText.str18leftStyles [9]);

                        // The requirement slots, counters and claim button all sit inside this
                        // check, so a collection with no requirements shows only its icon row.
                        if (collectionActivity.collections[i].collectNeeds != null
                            && collectionActivity.collections[i].collectNeeds.Length > 0)
                        {
                            // Requirements sit in their own group at rects[39], and each slot
                            // moves right by one rects[40] width; for example, j = 2 with a width
                            // of 80 adds 160.
                            GUI.BeginGroup(new Rect(this.guiRes.rects[39].x + tOffsetX, this.guiRes.rects[39].y + tOffsetY, this.guiRes.rects[39].width, this.guiRes.rects[39].height));
                            for (int j = 0; j < collectionActivity.collections[i].collectNeeds.Length; j++)
                            {
                                float factorOffsetX = -this.guiRes.rects[39].x + j * this.guiRes.rects[40].width;
                                float factorOffsetY = -this.guiRes.rects[39].y;
                                // The slot background is picked by the requirement's quality, used
                                // directly as an index into PropsColorBGSquare.
                                GUI.DrawTexture(new Rect(this.guiRes.rects[12].x + factorOffsetX, this.guiRes.rects[12].y + factorOffsetY, this.guiRes.rects[12].width, this.guiRes.rects[12].height),
                                    CommonTexture2.PropsColorBGSquare[collectionActivity.collections[i].collectNeeds[j].iQuality]);
                                GUI.DrawTexture(new Rect(this.guiRes.rects[12].x + factorOffsetX, this.guiRes.rects[12].y + factorOffsetY, this.guiRes.rects[12].width, this.guiRes.rects[12].height),
                                    collectionActivity.collections[i].collectNeeds[j].texIcon);
                                GUI.DrawTexture(new Rect(this.guiRes.rects[37].x + factorOffsetX, this.guiRes.rects[37].y + factorOffsetY, this.guiRes.rects[37].width, this.guiRes.rects[37].height), this.guiRes.images[34]);
                                GUI.Label(new Rect(this.guiRes.rects[38].x + factorOffsetX, this.guiRes.rects[38].y + factorOffsetY, this.guiRes.rects[38].width, this.guiRes.rects[38].height),
                                     collectionActivity.collections[i].collectNeeds[j].strName, CommonText.str16middleStyles [10]);

                                // Owned count from the package, shown in style 1 when it meets the
                                // needed count and in style 7 otherwise. For example, 3 owned of 5
                                // needed shows (3/5) in style 7.
                                int iNum = Control.packageManager.GetPropsNumByID(collectionActivity.collections[i].collectNeeds[j].id);
                                if (iNum >= collectionActivity.collections[i].collectNeeds[j].iNum)
                                {
                                    GUI.Label(new Rect(this.guiRes.rects[26].x + factorOffsetX, this.guiRes.rects[26].y + factorOffsetY, this.guiRes.rects[26].width, this.guiRes.rects[26].height),
                                                string.Format("({0}/{1})", iNum, collectionActivity.collections[i].collectNeeds[j].iNum), CommonText.str18middleStyles[1]);
                                }
                                else
                                {
                                    GUI.Label(new Rect(this.guiRes.rects[26].x + factorOffsetX, this.guiRes.rects[26].y + factorOffsetY, this.guiRes.rects[26].width, this.guiRes.rects[26].height),
                                                string.Format("({0}/{1})", iNum, collectionActivity.collections[i].collectNeeds[j].iNum), CommonText.str18middleStyles[7]);
                                }

                                // Clicking a slot stores that requirement and raises
                                // Event_View_Reward, again only when the slider reports IsClick.
                                if (GUI.Button(new Rect(this.guiRes.rects[12].x + factorOffsetX, this.guiRes.rects[12].y + factorOffsetY, this.guiRes.rects[12].width, this.guiRes.rects[12].height),
                                    string.Empty,
                                    CommonStyle.rectEmptyButtonStyle)
                                    && this.sliderControl.IsClick)
                                {
                                    curSelectReward = collectionActivity.collections[i].collectNeeds[j];
                                    GUIEvent(Event_View_Reward);
                                }
                            }
                            GUI.EndGroup();

                            // serverLeftCount selects the limit mode. A positive value shows the
                            // server-wide remainder, a negative value shows the per-day counter,
                            // and zero draws neither label nor claim button.
                            if (collectionActivity.collections[i].serverLeftCount > 0)
                            {
                                GUI.Label(new Rect(this.guiRes.rects[13].x + tOffsetX, this.guiRes.rects[13].y + tOffsetY, this.guiRes.rects[13].width, this.guiRes.rects[13].height),"全服:", CommonText.str18leftStyles [10]);
                                GUI.Label(new Rect(this.guiRes.rects[14].x + tOffsetX, this.guiRes.rects[14].y + tOffsetY, this.guiRes.rects[14].width, this.guiRes.rects[14].height), collectionActivity.collections[i].serverLeftCount.ToString(), CommonText.str18rightStyles [1]);

                                // The claim button is active only when IsCanGet confirms the
                                // requirements are owned. Otherwise a gray button is drawn and its
                                // result is ignored.
                                if (IsCanGet(collectionActivity.collections[i]))
                                {
                                    if (MyGUI.Button (new Rect (this.guiRes.rects [5].x + tOffsetX, this.guiRes.rects [5].y + tOffsetY, this.guiRes.rects [5].width, this.guiRes.rects [5].height), "领取", CommonStyle.buttonStyle35) && this.sliderControl.IsClick) {
                                        selectCollection = collectionActivity.collections [i];
                                        GUIEvent (Event_Get_Award);
                                    }
                                }
                                else
                                {
                                    MyGUI.Button (new Rect (this.guiRes.rects [5].x + tOffsetX, this.guiRes.rects [5].y + tOffsetY, this.guiRes.rects [5].width, this.guiRes.rects [5].height), "领取", CommonStyle.buttonGrayStyle);
                                }
                            }
                            else if (collectionActivity.collections[i].serverLeftCount < 0)
                            {
                                GUI.Label(new Rect(this.guiRes.rects[23].x + tOffsetX, this.guiRes.rects[23].y + tOffsetY, this.guiRes.rects[23].width, this.guiRes.rects[23].height), "每天:", CommonText.str18leftStyles [10]);
                                // The per-day counter shows leftCount/totalCount, in style 1 while
                                // claims remain and in style 7 at zero or below.
                                if (collectionActivity.collections[i].leftCount > 0)
                                {
                                    GUI.Label(new Rect(this.guiRes.rects[24].x + tOffsetX, this.guiRes.rects[24].y + tOffsetY, this.guiRes.rects[24].width, this.guiRes.rects[24].height), 
                                        string.Format("({0}/{1})", collectionActivity.collections[i].leftCount, collectionActivity.collections[i].totalCount), CommonText.str18rightStyles [1]);
                                }
                                else
                                {
                                    GUI.Label(new Rect(this.guiRes.rects[24].x + tOffsetX, this.guiRes.rects[24].y + tOffsetY, this.guiRes.rects[24].width, this.guiRes.rects[24].height),
                                        string.Format("({0}/{1})", collectionActivity.collections[i].leftCount, collectionActivity.collections[i].totalCount), CommonText.str18rightStyles [7]);
                                }

                                // In per-day mode, only the value -1 can enable claiming, and only
                                // with leftCount above zero and the requirements owned. Any other
                                // negative value always shows the gray button.
                                if (collectionActivity.collections[i].serverLeftCount == -1)
                                {
                                    if (collectionActivity.collections[i].leftCount > 0 && IsCanGet(collectionActivity.collections[i]))
                                    {
                                        if (MyGUI.Button (new Rect (this.guiRes.rects [5].x + tOffsetX, this.guiRes.rects [5].y + tOffsetY, this.guiRes.rects [5].width, this.guiRes.rects [5].height), "领取", CommonStyle.buttonStyle35) && this.sliderControl.IsClick) {
                                            selectCollection = collectionActivity.collections [i];
                                            GUIEvent (Event_Get_Award);
                                        }
                                    }
                                    else
                                    {
                                        MyGUI.Button (new Rect (this.guiRes.rects [5].x + tOffsetX, this.guiRes.rects [5].y + tOffsetY, this.guiRes.rects [5].width, this.guiRes.rects [5].height), "领取", CommonStyle.buttonGrayStyle);
                                    }
                                }
                                else
                                {
                                    MyGUI.Button (new Rect (this.guiRes.rects [5].x + tOffsetX, this.guiRes.rects [5].y + tOffsetY, this.guiRes.rects [5].width, this.guiRes.rects [5].height), "领取", CommonStyle.buttonGrayStyle);
                                }
                            }
                        }
                    }
                    GUI.EndGroup();
                    GUI.EndGroup();
                }
            }
            // The header image and title are drawn last, so they sit above the list.
            GUI.DrawTexture(guiRes.rects[32], guiRes.images[32]);
            GUI.Label(guiRes.rects[33], "奖励兑换", CommonText.str26middleStyles [10]);
    }

    /// <summary>
    /// Returns false for a null collection, a null requirement array or an empty array. Otherwise
    /// it returns true unless some non-null requirement has fewer items in the package than its
    /// iNum, so an array holding only nulls counts as satisfied.
    /// </summary>
    private bool IsCanGet(CollectionActivity.Collection collection)
    {
        if (collection == null)
        {
            return false;
        }

        if (collection.collectNeeds == null)
        {
            return false;
        }

        if (collection.collectNeeds.Length > 0)
        {
            for (int i = 0; i < collection.collectNeeds.Length; i++)
            {
                if (collection.collectNeeds[i] == null)
                {
                    continue;
                }

                if (Control.packageManager.GetPropsNumByID(collection.collectNeeds[i].id) < collection.collectNeeds[i].iNum)
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Records the event type with the GUI manager on every call. It acts only when the panel has
    /// focus and the input manager's GetState returns true; it then plays the click sound and
    /// dispatches.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (gdata.isFocus && Control.inputManager.GetState())
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
            switch (eventType)
            {
                case Event_Close:
                    Control.guiManager.CloseGUI((int)GuiIconId.CollectionActivity);
                    break;

                case Event_Get_Award://领取奖励
                    // Sends the claim request for the collection stored in selectCollection by
                    // Window, identified by its id.
                    Control.prerogativeActivityManager.HandleGetAwards(true, 2, selectCollection.id);
                    break;

                case Event_View_Reward://查看奖励
                    Control.packageManager.ViewReward(curSelectReward);
                    break;

                case Event_View_Item_Info:// 查看物品详细内容
                    // Opens a separate reward window for the collection's award list, titled with
                    // the collection title followed by the reward suffix.
                    Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(selectCollection.award, this.selectCollection.title + "奖励"));
                    break;
            }
        }
    }

    /// <summary>
    /// Passes focus to the slider too, so scrolling follows the panel's focus; it reads gdata,
    /// which Close sets to null.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (this.sliderControl != null)
        {
            this.sliderControl.SetFoucs(ok);
        }
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    /// <summary>
    /// Returns null after Close has run.
    /// </summary>
    public GuiData GetGUIData()
    {
        return gdata;
    }
    #endregion
}
