/*
 * Shows the preparation window for a team battle described by a BattleConfigEvent: title, state
 * and timer, rule text, a four-column grid for each team, a join or leave button and a chat
 * button. The event object supplies all data on every draw and receives user actions through its
 * OnClick callbacks and OnOpenGUI and OnCloseGUI. The window keeps only layout and three scroll
 * sliders. Action updates the sliders, and Draw reads their positions to offset the rule text and
 * both grids, setting the grid sliders' lengths as it draws.
 */
using UnityEngine;
using System.Collections.Generic;
public class BattleConfigGUI : IGUI
{
    /// <summary>
    /// Header text for each state. Draw looks it up with the indexer, so every state the event can
    /// report needs an entry here.
    /// </summary>
    public static readonly Dictionary<BattleState, string> state_tips = new Dictionary<BattleState, string>() { 
       {BattleState.Prepare,"战斗准备中..."},
       {BattleState.SystemPrepare,"系统准备中..."},
       {BattleState.Fighting,"战斗进行中..."},
       {BattleState.Ended,"战斗已结束"},
    };

    private GuiData guiData;
    private GUIResource guiRes;
    private Slide sf_team_slider;
    private Slide em_team_slider;
    private Slide rule_desc_slider;
    private string title = "战斗准备";

    private BattleConfigEvent battle_event;
    /// <summary>
    /// The event may be null. Init, Open, Close and Draw all check for that case, and Draw then
    /// shows only the return button.
    /// </summary>
    public BattleConfigGUI(BattleConfigEvent battle_event) {
        this.battle_event=battle_event;
    }

    public BattleConfigEvent BattleEvent { get { return battle_event; } }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiRes = new GUIResource("BattleConfigGUI");
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_BattleConfigGUI;

        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        // Sliders take screen-space rectangles, so the window origin is added to each layout
        // rectangle, while drawing below uses group-local rectangles.
        sf_team_slider = new Slide(new Rect(guiData.x + guiRes.rects[7].x, guiData.y + guiRes.rects[7].y, guiRes.rects[7].width, guiRes.rects[7].height )
            , Control.inputManager, -1, SlideType.UpDown, 1000);

        em_team_slider = new Slide(new Rect(guiData.x + guiRes.rects[29].x , guiData.y + guiRes.rects[29].y , guiRes.rects[29].width , guiRes.rects[29].height)
       , Control.inputManager, -1, SlideType.UpDown, 1000);

        rule_desc_slider = new Slide(new Rect(guiData.x+guiRes.rects[10].x, guiData.y + guiRes.rects[10].y, guiRes.rects[10].width, guiRes.rects[10].height)
       , Control.inputManager, -1, SlideType.UpDown, 1000);
        if (battle_event != null) {
            // The rule text is measured once, at the width and style Draw uses, to give the scroll
            // length; later changes to rule_desc are not measured again.
            rule_desc_slider.MaxLength = CommonText.str18upperleftStyles[10].CalcHeight(new GUIContent(battle_event.rule_desc), guiRes.rects[10].width);
        }
    }

    public void Open()
    {
        if (battle_event != null)
        {
            // The event is notified before the window becomes visible.
            battle_event.OnOpenGUI();
        }
        guiData.isShow = true;
    }

    public void Close()
    {
        // Close only hides the window and then notifies the event; resources are kept.
        guiData.isShow = false;
        if (battle_event != null)
        {
            battle_event.OnCloseGUI();
        }
    }

    public void Action()
    {
        // Sliders scroll only while the window is both shown and focused.
        if (!guiData.isFocus || !guiData.isShow)
        {
            return;
        }

        sf_team_slider.Update();
        em_team_slider.Update();
        rule_desc_slider.Update();
    }

    /// <summary>
    /// Rect is a struct, so a shifted copy is returned and the layout rectangle itself stays
    /// unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y) {
        src.x += x;
        src.y += y;
        return src;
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
        // While the player is in a team, the return button only shows a tip; otherwise the window
        // closes itself through the GUI manager.
        if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            if (battle_event != null && battle_event.is_self_joined)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3, "您当前已加入队伍中,不能离开", Color.red, false));
            }
            else
            {
                Control.guiManager.CloseGUI(this);
            }
        }
        if (battle_event == null) { return; }
        MyGUI.Label(guiRes.rects[1], battle_event.gui_title, CommonText.str30leftStyles[4]);

        GUI.DrawTexture(guiRes.rects[24], guiRes.images[24]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[3], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[26], guiRes.images[3], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[12], guiRes.images[3], 10);

        GUI.DrawTexture(guiRes.rects[22], guiRes.images[22]);
        GUI.DrawTexture(guiRes.rects[8], guiRes.images[22]);

        GUI.Label(guiRes.rects[14], battle_event.self_title, CommonText.str26middleStyles[5]);
        GUI.Label(guiRes.rects[15], battle_event.enemy_title, CommonText.str26middleStyles[5]);
        GUI.Label(guiRes.rects[16], state_tips[battle_event.state], CommonText.str26middleStyles[4]);

        switch (battle_event.state)
        {
            case BattleState.Prepare:
                GUI.Label(guiRes.rects[17], "距战斗打响还有:", CommonText.str20leftStyles[10]);
                GUI.Label(guiRes.rects[18], Utils.TimeFormate((int)battle_event.left_start_time, false), CommonText.str20middleStyles[7]);
                break;
            case BattleState.SystemPrepare:
                GUI.Label(guiRes.rects[17], "距战斗打响还有:", CommonText.str20leftStyles[10]);
                GUI.Label(guiRes.rects[18], "请等待...", CommonText.str20middleStyles[7]);
                break;
            case BattleState.Fighting:
                GUI.Label(guiRes.rects[17], "战斗已开始:", CommonText.str20leftStyles[10]);
                GUI.Label(guiRes.rects[18], Utils.TimeFormate((int)battle_event.fight_tick_count, false), CommonText.str20middleStyles[7]);
                break;
            case BattleState.Ended:
                break;
        }

        // The rule text is drawn at the slider position inside a clipped group, with the label as
        // tall as the measured text.
        GUI.BeginGroup(guiRes.rects[10]);
        GUI.Label(new Rect(0, rule_desc_slider.CurrSlidePos, guiRes.rects[10].width, rule_desc_slider.MaxLength), battle_event.rule_desc, CommonText.str18upperleftStyles[10]);
        GUI.EndGroup();


        GUI.BeginGroup(guiRes.rects[7]);

        // Cells go four per row: slot i lands in column i % 4 and row i / 4, so slot 5 is in
        // column 1, row 1. Layout rectangles are in window coordinates, so the group origin
        // rects[7] is subtracted. Every slot up to team_max_player gets an empty frame; player
        // details and the click button appear only for filled slots.
        for (int i = 0; i < battle_event.team_max_player; i++)
        {
            float x = -guiRes.rects[7].x + guiRes.rects[6].width * (i % 4);
            float y = sf_team_slider.CurrSlidePos - guiRes.rects[7].y + guiRes.rects[6].height * (i / 4);
            GUI.DrawTexture(OffsetRect(guiRes.rects[5], x, y), guiRes.images[5]);
            GUI.DrawTexture(OffsetRect(guiRes.rects[25], x, y), guiRes.images[25]);
            if (i >= battle_event.self_team.Count) { continue; }

            GUI.DrawTexture(OffsetRect(guiRes.rects[28], x, y), CommonIcon.ProfessorIcon[battle_event.self_team[i].profession]);
            GUI.DrawTexture(OffsetRect(guiRes.rects[9], x, y), guiRes.images[9]);
            GUI.Label(OffsetRect(guiRes.rects[20], x, y), string.Format("Lv.{0}", battle_event.self_team[i].level), CommonText.str14middleStyles[0]);
            GUI.Label(OffsetRect(guiRes.rects[21], x, y), battle_event.self_team[i].name, CommonText.str14middleStyles[14]);

            if (GUI.Button(OffsetRect(guiRes.rects[5], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle)) {
                battle_event.OnClickPlayer(battle_event.self_team[i],false);
            }

        }
        // Rows are team_max_player / 4 plus one for a partial row, since Clamp01 of the remainder
        // is 0 or 1. For example, 10 players give 2 + 1 = 3 rows.
        sf_team_slider.MaxLength = (battle_event.team_max_player / 4 +Mathf.Clamp01(battle_event.team_max_player % 4)) * guiRes.rects[6].height;
        GUI.EndGroup();

        // The enemy team is hidden behind a placeholder while it is null or the battle is still in
        // Prepare.
        if (battle_event.enemy_team == null || battle_event.state == BattleState.Prepare)
        {
            GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);
            GUI.Label(guiRes.rects[23], "备战中", CommonText.str30middleStyles[4]);
        }
        else
        {
            GUI.BeginGroup(guiRes.rects[29]);
            float x = -guiRes.rects[7].x;
            float y = em_team_slider.CurrSlidePos - guiRes.rects[7].y;
            for (int i = 0; i < battle_event.team_max_player; i++)
            {
                x = -guiRes.rects[7].x + guiRes.rects[6].width * (i % 4);
                y = em_team_slider.CurrSlidePos - guiRes.rects[7].y + guiRes.rects[6].height * (i / 4);
                GUI.DrawTexture(OffsetRect(guiRes.rects[5], x, y), guiRes.images[5]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[25], x, y), guiRes.images[25]);
                if (i >= battle_event.enemy_team.Count) { continue; }

                GUI.DrawTexture(OffsetRect(guiRes.rects[28], x, y), CommonIcon.ProfessorIcon[battle_event.enemy_team[i].profession]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[9], x, y), guiRes.images[9]);
                GUI.Label(OffsetRect(guiRes.rects[20], x, y), string.Format("Lv.{0}", battle_event.enemy_team[i].level), CommonText.str14middleStyles[0]);
                GUI.Label(OffsetRect(guiRes.rects[21], x, y), battle_event.enemy_team[i].name, CommonText.str14middleStyles[14]);

                if (GUI.Button(OffsetRect(guiRes.rects[5], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle)) {
                    // Passes true here and false for the self team, so the event can tell which
                    // grid was clicked.
                    battle_event.OnClickPlayer(battle_event.enemy_team[i],true);
                }

            }
            em_team_slider.MaxLength = (battle_event.team_max_player / 4 + Mathf.Clamp01(battle_event.team_max_player % 4)) * guiRes.rects[6].height;
            GUI.EndGroup();

        }

        // Join and leave can be clicked only during Prepare; in other states the same text is
        // drawn as a gray label.
        if (battle_event.is_self_joined)
        {
            if (battle_event.state == BattleState.Prepare)
            {
                if (MyGUI.Button(guiRes.rects[11], "离开队伍", CommonStyle.buttonStyle))
                {
                    battle_event.OnClickLeaveBattle();
                }
            }
            else
            {
                MyGUI.Label(guiRes.rects[11], "离开队伍", CommonStyle.buttonGrayStyle);
            }
        }
        else {
            if (battle_event.state == BattleState.Prepare)
            {
                if (MyGUI.Button(guiRes.rects[11], "加入战斗", CommonStyle.buttonStyle))
                {
                    battle_event.OnClickJoinBattle();
                }
            }
            else
            {
                MyGUI.Label(guiRes.rects[11], "加入战斗", CommonStyle.buttonGrayStyle);
            }
        }

        GUI.DrawTexture(guiRes.rects[27], guiRes.images[27]);
        // An invisible button over the chat image makes the image clickable.
        if (GUI.Button(guiRes.rects[27], string.Empty, GUIStyle.none))
        {
            battle_event.OnClickChat();
        }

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
        return guiData;
    }

    public void GUIEvent(int eventType)
    {

    }

    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
        // All three sliders follow the window's focus, so none of them can scroll while another
        // window has focus.
        em_team_slider.Enable = sf_team_slider.Enable = rule_desc_slider.Enable = ok;
    }
}
