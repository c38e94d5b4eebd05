/*
 * Keeps the latest boss damage ranking in static state and draws it as an immediate-mode GUI
 * panel. HandleBossRank rebuilds the list from a server message, sorts it by rank, records the
 * local player's own rank and damage, and loads the panel resource. DrawRank draws only while that
 * resource is loaded. Once the data is more than 60 seconds old, DrawRank calls Clear. Clear frees
 * the resource, so the panel stays hidden until the next message arrives.
 */
using UnityEngine;
using flatmsg.battlemsg;
using System.Collections.Generic;

public static class BossRank
{

    public static List<BossPlayer> rank_list = new List<BossPlayer>();
    public static short self_rank = -1;
    public static float self_damage = -1;
    public static float last_syn_time = 0;
    public static string rank_title = string.Empty;
    public static GUIResource guiRes = null;

    public static void HandleBossRank(FrameUpdateResRank res)
    {
        if (res == null) return;

        // Clear also frees guiRes, so the resource is created again further down on every message.
        Clear();
        bool is_rank = false;
        rank_title = res.RankTitle;
        for (int i = 0, count = res.RankLength; i < count; i++)
        {
            FrameUpdateResRankRank r = res.GetRank(i);
            BossPlayer player = new BossPlayer();
            player.rank = r.Rank;
            player.name = r.RoleName;
            player.damage = r.Output;
            // The local player is matched by name. After the first match, any later entry with the
            // same name is skipped and does not appear in the list.
            if (player.name == PlayerManager.player.strName)
            {
                if (is_rank) continue;
                self_rank = player.rank;
                self_damage = player.damage;
                is_rank = true;
            }
            rank_list.Add(player);
        }
        // Sorts by ascending rank, so rank 1 is drawn at the top.
        rank_list.Sort(delegate(BossPlayer player1, BossPlayer player2)
            {
                return player1.rank.CompareTo(player2.rank);
            });

        if (guiRes == null)
        {
            guiRes = new GUIResource("BossRankGUI");
        }
        // This timestamp drives the 60-second expiry check in DrawRank.
        last_syn_time = Time.time;
    }

    public static void DrawRank(Vector2 pos)
    {
        if (guiRes == null) return;
        GUI.BeginGroup(new Rect(pos.x, pos.y, guiRes.width, guiRes.height));
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);

        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);

        GUI.Label(guiRes.rects[11],rank_title, CommonText.str18middleStyles[12]);

        float space = 0;
        // Each row is moved down by the height of rect 23, so row i sits i row-heights below the
        // first row.
        for (int i = 0; i < rank_list.Count; i++)
        {
            Rect rect = new Rect(guiRes.rects[3]);
            rect.y += space;
            GUI.DrawTexture(rect, guiRes.images[3]);
            rect = new Rect(guiRes.rects[23]);
            rect.y += space;
            GUI.Label(rect, rank_list[i].rank + "." + rank_list[i].name, CommonText.str14leftStyles[2]);
            // damage is shown as a fraction times 100, so 0.1234 is printed as "12.34%".
            GUI.Label(rect,(rank_list[i].damage * 100f).ToString("#0.00")+"%", CommonText.str14rightStyles[1]);
            space += guiRes.rects[23].height;
        }
        GUI.Label(guiRes.rects[10], self_rank + "." + PlayerManager.player.strName, CommonText.str14leftStyles[5]);
        GUI.Label(guiRes.rects[10],(self_damage*100f).ToString("#0.00")+"%", CommonText.str14rightStyles[1]);

        // Clear frees guiRes partway through drawing. EndGroup still runs after it to close the
        // group begun above.
        if (Time.time - last_syn_time > 60)
        {
            Clear();
        }
        GUI.EndGroup();
    }

    public static void Clear()
    {
        rank_title = string.Empty;
        rank_list.Clear();
        self_rank = -1;
        self_damage = -1;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }
}
