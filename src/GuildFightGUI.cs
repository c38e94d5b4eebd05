/*
 * Shows two panels during a guild fight, one for the player's side and one for the enemy, each a
 * grid of member names with health bars. It is a single shared instance reached through Instance.
 * SetData hands it the two BattlePlayer lists and optional titles, and Open builds the resources
 * on first use or after Close has released them. Action refreshes health from the scene units
 * about once a second and writes it into those list entries, and Draw renders the entries as they
 * stand.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildFightGUI  
{
    private GuiData guiData = null;
    private GUIResource guiRes = null;
    private List<BattlePlayer> self_team = null;
    private List<BattlePlayer> enemy_team = null;
    /// <summary>
    /// Time.time of the last health refresh, used to keep refreshes at least 1 second apart.
    /// </summary>
    private float last_collect_time = 0;

    /// <summary>
    /// Default titles; SetData replaces them only when given a non-null string.
    /// </summary>
    private string self_title = "我方成员列表";
    private string enemy_title = "敌方成员列表";

    private GuildFightGUI() { }
    private static GuildFightGUI instance = null;
    public static GuildFightGUI Instance
    {
        get {
            if (instance == null)
            {
                instance = new GuildFightGUI();
            }
            return instance;
        }
    }
    public void Init()
    {
        guiRes = new GUIResource("GuildFightGUI", true,-1,-1);

        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_GuildFightGUI;
        guiData.ForceShowScene = true;

        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.x = guiRes.ox;
        // y is fixed at 0 rather than guiRes.oy, so the window sits at the top edge and takes only
        // its x position from guiRes.ox.
        guiData.y = 0;
    }

    public void SetData(List<BattlePlayer> self_team, List<BattlePlayer> enemy_team,string self_title = null , string enemy_title = null)
    {
        this.self_team = self_team;
        this.enemy_team = enemy_team;
        // A null title keeps whatever title was set before, which is not necessarily the default.
        if (self_title != null)
        {
            this.self_title = self_title;
        }
        if (enemy_title != null)
        {
            this.enemy_title = enemy_title;
        }
    }

    public void Open() {
        // Close sets guiRes to null, so this check rebuilds the resources and guiData when the
        // window is opened again.
        if (guiRes == null)
        {
            Init();
        }
        guiData.isShow = true;
        guiData.isFocus = true;
    }
    public void Close() 
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        guiData.isShow = false;
        guiData.isFocus = false;
       
    }
    public void Action() 
    {
        if (!guiData.isShow || !guiData.isFocus)
        {
            return;
        }

        // Refreshes at most once per second: e.g. at Time.time 3.4 with the last refresh at 2.6
        // nothing happens; at 3.6 the refresh runs and records 3.6.
        if ( Time.time - last_collect_time>=1.0f  )
        {
            if (this.self_team != null)
            {
                for (int i = 0; i < this.self_team.Count; ++i)
                {
                    ComponentEngine.DomeUnitCore unit = ComponentEngine.DomeSceneCore.Instance.GetUnitByKeyid(this.self_team[i].id);
                    // Members with no matching scene unit keep their last hp and full_hp.
                    if (unit)
                    {
                        this.self_team[i].hp = unit.CombatPart.iCurrHp;
                        this.self_team[i].full_hp = unit.CombatPart.iMaxHp;
                    }
                }
            }

            if (this.enemy_team != null)
            {
                for (int i = 0; i < this.enemy_team.Count; ++i)
                {
                    ComponentEngine.DomeUnitCore unit = ComponentEngine.DomeSceneCore.Instance.GetUnitByKeyid(this.enemy_team[i].id);
                    if (unit)
                    {
                        this.enemy_team[i].hp = unit.CombatPart.iCurrHp;
                        this.enemy_team[i].full_hp = unit.CombatPart.iMaxHp;
                    }
                }
            }

            last_collect_time = Time.time;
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
        bool repaint = (Event.current.type == EventType.Repaint);

        MyGUI.Label(guiRes.rects[31], enemy_title, CommonText.str24middleStyles[7]);
        MyGUI.Label(guiRes.rects[32], self_title, CommonText.str24middleStyles[4]);

        Color color = GUI.color;
        // Everything after the two titles is drawn at half alpha; the saved colour is restored at
        // the end of the method.
        GUI.color = new Color(1, 1, 1, 0.5f);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1],10);
        //成员列表
        if (this.self_team != null)
        {

            float x = 0;
            float y = 0;
            GUI.BeginGroup(guiRes.rects[100]);
            for (int i = 0; i < this.self_team.Count; ++i)
            {
                // Members fill a three-column grid row by row: index 4 gives column 4 % 3 = 1 and
                // row 4 / 3 = 1, each step one rects[99] cell, minus rects[99]'s corner so the
                // grid fits the group.
                x = guiRes.rects[99].width*(i % 3) - guiRes.rects[99].x;
                y = guiRes.rects[99].height*(i / 3)  - guiRes.rects[99].y;

                GUI.DrawTexture(OffsetRect(guiRes.rects[2], x, y), guiRes.images[2]);

                Rect rect = OffsetRect(guiRes.rects[95], x, y);
                // The bar width is scaled by hp / full_hp, e.g. a 100-pixel bar at 30 of 60 hp
                // draws 50 pixels; with full_hp at 0 or below the full-width bar is drawn, which
                // also avoids dividing by zero.
                if (this.self_team[i].full_hp > 0)
                {
                    rect = new Rect(rect.x, rect.y, rect.width * this.self_team[i].hp / this.self_team[i].full_hp, rect.height);
                    GUI.DrawTexture(rect, guiRes.images[95]);
                }
                else
                {
                    GUI.DrawTexture(rect, guiRes.images[95]);
                }

                GUI.Label(OffsetRect(guiRes.rects[98], x, y), this.self_team[i].name, CommonText.str14middleStyles[0]);
            }
            GUI.EndGroup();
            
        }

        if (this.enemy_team != null)
        {
            float x = 0;
            float y = 0;
            GUI.BeginGroup(guiRes.rects[110]);
            for (int i = 0; i < this.enemy_team.Count; ++i)
            {
                // Same three-column layout as the player's own team, placed in the rects[110]
                // group instead of rects[100].
                x = guiRes.rects[99].width * (i % 3) - guiRes.rects[99].x;
                y = guiRes.rects[99].height * (i / 3) - guiRes.rects[99].y;

                GUI.DrawTexture(OffsetRect(guiRes.rects[2], x, y), guiRes.images[2]);
                Rect rect = OffsetRect(guiRes.rects[95], x, y);
                if (this.enemy_team[i].full_hp > 0)
                {
                    rect = new Rect(rect.x, rect.y, rect.width * this.enemy_team[i].hp / this.enemy_team[i].full_hp, rect.height);
                    GUI.DrawTexture(rect, guiRes.images[95]);
                }
                else
                {
                    GUI.DrawTexture(rect, guiRes.images[95]);
                }
                GUI.Label(OffsetRect(guiRes.rects[98], x, y), this.enemy_team[i].name, CommonText.str14middleStyles[0]);
            }
            GUI.EndGroup();
        }
        GUI.color = color;
    }


    /// <summary>
    /// Returns a moved copy of src; the stored layout rect is left unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }
}
