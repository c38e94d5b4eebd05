/*
 * Lets the player bet on which guild wins a guild match event. It lists the event's guilds in a
 * scrollable panel, lets the player pick one, sets a stake from
 * GuildManager.GuildBaseData.bet_levels and sends the bet through GuildManager.BetGuildMatch. The
 * match event comes in through the constructor, and Open fills objects with its guild list and any
 * existing bet before Draw walks that list. The chosen guild and the stake index stay in
 * selected_obj and selected_bet_level across frames. The confirm button becomes a grey label once
 * the event records a bet.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildBetGUI : IGUI 
{
    private GuiData guiData = null;
    private GUIResource guiRes = null;
    private Slide slide = null;
    private GuildMatchEvent match_event = null;
    private List<MatchObjectBase> objects = null;
    private MatchObjectBase selected_obj = null;
    /// <summary>
    /// Index into GuildManager.GuildBaseData.bet_levels; the add and reduce buttons clamp it to the
    /// range 0 to Count - 1.
    /// </summary>
    private int selected_bet_level = 0;

    public GuildBetGUI(GuildMatchEvent match_event) 
    {
        this.match_event = match_event;
    }
    public void SetGUIResourceList() 
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init() 
    {
        guiRes = new GUIResource("GuildBetGUI", true, -1, -1);

        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_GuildBetGUI;


        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;


        // The Slide takes the list area in window-absolute coordinates, rects[10] moved by the
        // window origin.
        slide = new Slide(new Rect(guiData.x + guiRes.rects[10].x, guiData.y + guiRes.rects[10].y, guiRes.rects[10].width, guiRes.rects[10].height),
            Control.inputManager, -1, SlideType.UpDown, 1000);

    }
    public void Open() 
    {
        if (match_event != null)
        {
            objects = match_event.EnumObjects();
            // Starts the selection at the guild already bet on, so an earlier bet shows
            // highlighted; with no bet placed yet, bet_object is null and nothing is preselected.
            this.selected_obj = match_event.bet_object; 
        }
       
        guiData.isShow = true;
    }
    public void Close() 
    {
        guiData.isShow = false;
        guiRes.Free();
    }
    public void Action() 
    {
        if (guiData.isShow && guiData.isFocus) 
        {
            if (Control.inputManager.GetMouseButtonDown(0)) 
            {
                if (!new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition)) 
                {

                    SceneManager.isTouchGUIButton = true;

                    Control.guiManager.CloseGUI(this);
                    // Returns right after closing so the Slide is not updated for a window that
                    // has just closed.
                    return;
                }
           }
            slide.Update();
        }
    }
    public void Draw() 
    {
        if (guiData != null && guiData.isShow) 
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }
    private void WindowFunc(int id) 
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[44], guiRes.images[44],30);
        //滚动条
        GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
        //竞猜
        MyGUI.Label(guiRes.rects[103], "冠军竞猜", CommonText.str28middleStyles[0]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[29], guiRes.images[29],10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[46], guiRes.images[46],10);

        GUI.Label(guiRes.rects[15], "公会", CommonText.str20middleStyles[4]);
        GUI.Label(guiRes.rects[2], "会长", CommonText.str20middleStyles[4]);
        GUI.Label(guiRes.rects[3], "战力", CommonText.str20middleStyles[4]);
        GUI.Label(guiRes.rects[11], "竞猜", CommonText.str20middleStyles[4]);

        GUI.BeginGroup(guiRes.rects[10]);

        // Shifts the row rects by minus rects[9]'s corner and adds the Slide position to y, which
        // places the rows relative to the rects[10] group as it scrolls.
        float x = -guiRes.rects[9].x;
        float y = slide.CurrSlidePos - guiRes.rects[9].y;
        for (int i = 0; i < objects.Count; ++i)
        {
            GuildMatchObject guild = (GuildMatchObject)objects[i];

            int style_id = 0;
            // The player's own guild, when they have one with a matching id, is drawn in text
            // style 4 instead of 0.
            if (GuildManager.PlayerGuild && guild.id == GuildManager.PlayerGuild.id)
            {
                style_id = 4;
            }

            Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[8], x, y), guiRes.images[46],10);

            GUI.Label(OffsetRect(guiRes.rects[20], x, y), guild.name, CommonText.str18middleStyles[style_id]);
            GUI.Label(OffsetRect(guiRes.rects[4], x, y), guild.leader_name, CommonText.str18middleStyles[style_id]);
            GUI.Label(OffsetRect(guiRes.rects[5], x, y), guild.force.ToString(), CommonText.str18middleStyles[style_id]);

            // A row press selects the guild only when slide.IsClick is also true.
            if (GUI.Button(OffsetRect(guiRes.rects[8], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle) && slide.IsClick)
            {
                selected_obj = objects[i];
            }

            if (selected_obj == objects[i])
            {
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[8], x, y), CommonTexture2.SelectFrameWidth,10);
            }

            y += guiRes.rects[9].height;
        }
           
        // The scroll length grows with the row count, e.g. 6 guilds with a 50-pixel rects[9] give
        // 300.
        slide.MaxLength = objects.Count * guiRes.rects[9].height;

        GUI.EndGroup();

        GUI.Label(guiRes.rects[12], "选中公会:", CommonText.str18leftStyles[0]);
        if (selected_obj != null) 
        {
            GUI.Label(guiRes.rects[14], selected_obj.name, CommonText.str18middleStyles[5]);
        }
        else
        {
            GUI.Label(guiRes.rects[14], "未选择", CommonText.str18middleStyles[9]);
        }

        GUI.Label(guiRes.rects[16], string.Format("竞猜{0}:",EnumManager.strEnumEconomicValue[(int)GuildManager.GuildBaseData.bet_value_type]), CommonText.str18leftStyles[5]);
        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);

        // A JinBi stake uses images[18] as the currency icon; any other currency type uses
        // images[1].
        if (GuildManager.GuildBaseData.bet_value_type == EnumManager.EnumEconomicValue.JinBi)
        {
            GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);
        }
        else 
        {
            GUI.DrawTexture(guiRes.rects[18], guiRes.images[1]);
        }
        GUI.Label(guiRes.rects[98], GuildManager.GuildBaseData.bet_levels[selected_bet_level].bet_value_count.ToString(), CommonText.str18middleStyles[5]);

        if (GUI.Button(guiRes.rects[37], string.Empty, CommonStyle.reduceButtonRect2Style)) 
        {
            // Decrements and then clamps, so pressing reduce at index 0 stays at 0.
            selected_bet_level--;
            selected_bet_level = Mathf.Clamp(selected_bet_level, 0, GuildManager.GuildBaseData.bet_levels.Count - 1);
        }

        if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.addButtonRect2Style)) 
        {
            // temp holds the old index to fall back on when the new level's role_level_req is
            // above the player's level. E.g. going from index 0 to 1 with a requirement of 30 and
            // a level-20 player opens a tip and sets the index back to 0. At the last index the
            // clamp keeps the index in place and the check runs on that same level.
            int temp = selected_bet_level;
            selected_bet_level++;
            selected_bet_level = Mathf.Clamp(selected_bet_level, 0, GuildManager.GuildBaseData.bet_levels.Count - 1);

            if (GuildManager.GuildBaseData.bet_levels[selected_bet_level].role_level_req > PlayerManager.player.iLevel) 
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3, string.Format("角色需要达到{0}级,才能竞猜更多金额!", GuildManager.GuildBaseData.bet_levels[selected_bet_level].role_level_req), false));
                selected_bet_level = temp;
            }
        }

        // An existing bet on the event takes priority over any selection: the button becomes a
        // grey label and no second bet can be sent.
        if (match_event.bet_object != null)
        {
            MyGUI.Label(guiRes.rects[30], "已竞猜", CommonStyle.buttonGrayStyle);
        }
        else if(selected_obj != null)
        {
            if (MyGUI.Button(guiRes.rects[30], "确定竞猜", CommonStyle.buttonStyle35))
            {
                // Sends the chosen guild's id and the bet_value_count of the current stake level.
                GuildManager.BetGuildMatch(true, selected_obj.id, GuildManager.GuildBaseData.bet_levels[selected_bet_level].bet_value_count, null);
            }
        }
        else
        {
            MyGUI.Label(guiRes.rects[30], "确定竞猜", CommonStyle.buttonGrayStyle);
        }

        GUI.Label(guiRes.rects[19], "角色等级越高可竞猜金额越大", CommonText.str16middleStyles[0]);
    }

    /// <summary>
    /// Returns a moved copy of src; the Rect stored in guiRes is left unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y) 
    {
        src.x += x;
        src.y += y;
        return src;
    }
    public int CurrentClickButton() { return -1; }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type) { }
    public GuiData GetGUIData() { return this.guiData; }
    public void GUIEvent(int eventType) { }
    public void SetFoucs(bool ok) 
    {
        // Focus and the Slide's Enable flag are set to the same value.
        slide.Enable = guiData.isFocus = ok;
    }
}
