/*
 * Draws the first-pay tab inside a parent PayActivityMainGUI. It uses the parent's SonGUIRect as
 * its drawing area and places its horizontal slider in screen coordinates taken from the parent's
 * position. Init reads recharge activity 1 and starts on the first suit of its first pack. It
 * features that suit's first reward and puts the remaining rewards plus the prizes in a scrolling
 * row. A suit button cycles suitId through the pack's suits and recomputes the scroll width. The
 * claim button sends the activity, pack and suit ids through GUIEvent, and Action only updates the
 * scroll offset.
 */
using System;
using UnityEngine;

public class FirstPayGUI : IGUI
{
    private PayActivityMainGUI pam;

    private Activity act;

    private GUIResource guiRes;
    private GuiData gdata;

    private string actTimeDes = string.Empty;

    private Texture2D image_1;
    private Texture2D image_2;
    private Suit suit;

    private float widthSpace;
    private SliderControl sliderControl;
    private float sliderW;
    private float sideWidth;

    

    private int act_id;
    private int pack_id;
    private int set_id;
    private int suitId;

    private Reward selectReward;

    private float X_1;
    private float X_2;
    private float Y_1;
    private float Y_2;

    private int TEMP_X;
    private int TEMP_Y;

    /// <summary>
    /// Init reads the parent's GuiData and SonGUIRect, so the parent must be initialized before
    /// this tab.
    /// </summary>
    public FirstPayGUI(PayActivityMainGUI mainGUI)
    {
        pam = mainGUI;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_FirstPayGUI;

        guiRes = new GUIResource("FirstPayGUI", true);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // The tab starts on suit 0 of pack 0, which matches suitId's initial value of 0.
        if (Control.rechargeAwardsManager.acts.TryGetValue(1, out act))
        {
            image_1 = Resource.GetIcon(act.image_1);
            image_2 = Resource.GetIcon(act.image_2);

            if (act.packs != null && act.packs.Length > 0)
            {
                 suit = act.packs[0].suits[0];
            }
        }

        widthSpace = guiRes.rects[18].width;
        // The screen origin of the tab is the parent's position plus the child rect, and it is
        // used to place the slider in screen space.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
        sliderControl = new SliderControl(new Rect(guiRes.rects[9].x + TEMP_X, guiRes.rects[9].y + TEMP_Y, guiRes.rects[9].width, guiRes.rects[9].height), 
            Control.inputManager, pam.GetGUIData());

        SetSideWidth();

        sliderW = 0;

        // Builds a rich-text line with two color tags that holds the activity's start and end
        // times.
        actTimeDes = string.Format("<color={0}>活动时间：</color><color={1}>{2}至{3}</color>", CommonText.strTextColors[4], CommonText.strTextColors[1], act.start_time, act.end_time);

        X_1 = guiRes.rects[28].x - guiRes.rects[9].x;
        X_2 = guiRes.rects[27].x - guiRes.rects[9].x;
        Y_1 = guiRes.rects[28].y - guiRes.rects[9].y;
        Y_2 = guiRes.rects[27].y - guiRes.rects[9].y;
    }


    /// <summary>
    /// Sets the full width of the scrolling row: rewards after the first plus prizes, in cells of
    /// rects[18] width. For example, 3 rewards and 2 prizes give 4 cells.
    /// </summary>
    private void SetSideWidth()
    {
        if (suit == null)
            sideWidth = 0;
        else if (suit.prizes != null)
            sideWidth = (suit.pas.Length + suit.prizes.Length - 1) * guiRes.rects[18].width;
        else
            sideWidth = (suit.pas.Length - 1) * guiRes.rects[18].width;
    }

    /// <summary>
    /// Clears pam first, so Draw stops at once. It then frees the GUI resources and the activity
    /// icons.
    /// </summary>
    private void Free()
    {
        pam = null;

        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;

        Resource.FreeIcon(act.image_1);
        Resource.FreeIcon(act.image_2);
        image_1 = null;
        image_2 = null;
        act = null;
        actTimeDes = null;
        sliderControl = null;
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

    public void Action()
    {
        if (sliderControl != null && gdata != null && gdata.isFocus)
        {
            sliderW = sliderControl.SliderLeftRight(sideWidth, 0, false);
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow && pam != null)
        {
            // Draws in coordinates relative to the parent's child area; the slider arrow is drawn
            // after the group closes.
            GUI.BeginGroup(pam.SonGUIRect);
            ShowArea();
            GUI.EndGroup();
            if (sliderControl != null)
            {
                sliderControl.DrawFlashingArrow();
            }
        }
    }

    private void ShowArea()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 10);
        if (suit != null)
        {
            GUI.DrawTexture(guiRes.rects[6], image_1);
            GUI.DrawTexture(guiRes.rects[14], image_2);

            // The first reward is featured on its own, and clicking it opens its details.
            Graphics.DrawRewardInfo(guiRes.rects[20], suit.pas[0], false);
            if (GUI.Button(guiRes.rects[20], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                selectReward = suit.pas[0];
                GUIEvent((int)GUIEventCode.VIEW);
            }
            GUI.Label(guiRes.rects[16], suit.pas[0].strName, CommonText.str20middleStyles[4]);
            MyGUI.Label(guiRes.rects[8], act.packs[0].pack_value, CommonText.str22leftStyles[7], 1);
        }

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        GUI.Label(guiRes.rects[7], "首充", CommonText.str26middleStyles[4]);
        // Without a suit, only the background and the header are drawn.
        if (suit == null)
            return;

        GUI.BeginGroup(guiRes.rects[9]);
        // The inner group is wider than the viewport by sideWidth and shifted left by sliderW.
        GUI.BeginGroup(new Rect(sliderW, 0, sideWidth + guiRes.rects[9].width, guiRes.rects[9].height));
        int index = 0;
        if (suit.pas != null)
        {
            // This loop starts at 1 because pas[0] is featured above, and index counts placed
            // cells. With 3 rewards, index ends at 2, so the first prize sits at 2 * widthSpace.
            for (int i = 1; i < suit.pas.Length; i++)
            {
                Rect rectItem = new Rect(index * widthSpace, 0, guiRes.rects[27].width, guiRes.rects[27].height);
                Graphics.DrawRewardInfo(rectItem, suit.pas[i], false);
                if (GUI.Button(rectItem, string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    selectReward = suit.pas[i];
                    GUIEvent((int)GUIEventCode.VIEW);
                }

                index++;
            }
        }

        if (suit.prizes != null)
        {
            for (int i = 0; i < suit.prizes.Length; i++)
            {
                Rect rectItem = new Rect((index + i) * widthSpace, 0, guiRes.rects[27].width, guiRes.rects[27].height);
                Graphics.DrawRewardInfo(rectItem, suit.prizes[i], false);
                if (GUI.Button(rectItem, string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    selectReward = suit.prizes[i];
                    GUIEvent((int)GUIEventCode.VIEW);
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
        GUI.Label(guiRes.rects[29], string.Format("<color={0}>{1}</color>\n{2}", CommonText.strTextColors[10], act.des, actTimeDes), CommonText.str18leftStyles[0]);

        // With zero claims, a grey button is drawn. With negative claims, a grey button with a
        // different label is drawn. With positive claims, an active button shows the count. The
        // grey buttons' results are ignored.
        if (act.packs[0].times == 0)
        {
            MyGUI.Button(guiRes.rects[25], "领取", CommonStyle.buttonGrayStyle);
        }
        else if (act.packs[0].times < 0)
        {
            MyGUI.Button(guiRes.rects[25], "已领取", CommonStyle.buttonGrayStyle);
        }
        else if(MyGUI.Button(guiRes.rects[25], "领取(" + act.packs[0].times + ")", CommonStyle.buttonStyle))
        {
            // The ids are saved in fields because GUIEvent receives only the event code.
            act_id = act.id;
            pack_id = act.packs[0].id;
            set_id = act.packs[0].suits[suitId].id;
            GUIEvent((int)GUIEventCode.GETAWARD);
        }
        // The suit button is active only with two or more suits, and its label shows suitId + 1.
        if (act.packs[0].suits.Count <= 1)
        {
            MyGUI.Button(guiRes.rects[24], "套餐", CommonStyle.buttonGrayStyle);
        }
        else if (MyGUI.Button(guiRes.rects[24], "套餐(" + (suitId + 1) + ")", CommonStyle.buttonStyle))
        {
            GUIEvent((int)GUIEventCode.OTHER_SUIT);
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

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState())
                return;

        if (eventType == (int)(GUIEventCode.GETAWARD))
        {
            Control.rechargeAwardsManager.GetAwards(true, act_id, pack_id, set_id, null);
        }
        else if (eventType == (int)(GUIEventCode.OTHER_SUIT))
        {
            // Cycles to the next suit and wraps at the end, so with 3 suits the order is 0, 1, 2,
            // 0. With one suit, the result equals suitId and nothing changes.
            int newSuitId = suitId;
            if (newSuitId + 1 < act.packs[0].suits.Count)
            {
                newSuitId++;
            }
            else if (newSuitId + 1 == act.packs[0].suits.Count)
            {
                newSuitId = 0;
            }

            // A new suit gets a fresh scroll width, and the row scrolls back to its start.
            if (newSuitId != suitId)
            {
                suitId = newSuitId;
                suit = act.packs[0].suits[newSuitId];
                SetSideWidth();
                sliderW = 0;
            }
        }
        else if (eventType == (int)GUIEventCode.VIEW)
        {
            // Type 1 opens the reward view, type 2 opens a prop view by id, and other types do
            // nothing.
            if (selectReward.iType == 1)
            {
                Control.packageManager.ViewReward(selectReward);
            }
            else if (selectReward.iType == 2)
            {
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, selectReward.id, -1, null, new EnumMenu[] { });
             }
        }
    }

    /// <summary>
    /// Passes focus to the slider so it scrolls only while this tab is focused.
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
