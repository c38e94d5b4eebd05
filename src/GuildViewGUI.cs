/*
 * Shows the member list of the guild whose id is given at construction, with each member's
 * profession, VIP level, name, level, duty and rank. Open requests that guild's members.
 * WindowFunc draws rows only once GuildsMemberCache holds an entry for the id, so until then only
 * the headers appear. Clicking another member's row opens a menu, and OnMenuCallBack maps the
 * chosen label to viewing, mailing, befriending or pasting the name into chat. Action scrolls the
 * list and closes the window on a click outside it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildViewGUI : IGUI
{
    /// <summary>
    /// Key into GuildManager.GuildsMemberCache for both the request and the drawing.
    /// </summary>
    private long guild_id;

    private GuiData guiData;

    private GUIResource guiRes;

    private Slide slide;

    /// <summary>
    /// Menu label to case number map, built on first use and shared by every instance.
    /// </summary>
    private static Dictionary<string, int> rt;

    public GuildViewGUI(long guild_id)
    {
        this.guild_id = guild_id;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }

    public void Init()
    {
        this.guiRes = new GUIResource("GuildViewGUI", true, -1, -1);
        this.guiData = new GuiData();
        this.guiData.isShow = false;
        this.guiData.id = GUIDef.GUI_GuildViewGUI;
        this.guiData.x = this.guiRes.ox;
        this.guiData.y = this.guiRes.oy;
        this.guiData.width = this.guiRes.width;
        this.guiData.height = this.guiRes.height;
        // The slider rect is shifted into screen coordinates by the window origin.
        this.slide = new Slide(this.OffsetRect(this.guiRes.rects[10], this.guiData.x, this.guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
    }

    public void Open()
    {
        GuildManager.GetGuildMembers(true, this.guild_id, null);
        this.guiData.isShow = true;
    }

    public void Close()
    {
        this.guiData.isShow = false;
        this.guiRes.Free();
    }

    public void Action()
    {
        if (this.guiData.isShow && this.guiData.isFocus)
        {
            this.slide.Update();
            if (Control.inputManager.GetMouseButtonDown(0) && !new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                // Sets SceneManager.isTouchGUIButton before the window closes on an outside click.
                SceneManager.isTouchGUIButton = true;
                Control.guiManager.CloseGUI(this);
            }
        }
    }

    public void Draw()
    {
        if (this.guiData != null && this.guiData.isShow)
        {
            GUI.BeginGroup(new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height));
            this.WindowFunc(this.guiData.id);
            GUI.EndGroup();
        }
    }

    private void WindowFunc(int id)
    {
        GUI.DrawTexture(this.guiRes.rects[44], this.guiRes.images[44]);
        GUI.DrawTexture(this.guiRes.rects[45], this.guiRes.images[45]);
        MyGUI.Label(this.guiRes.rects[103], "公会信息", CommonText.str30middleStyles[0], 1f);
        GUI.DrawTexture(this.guiRes.rects[46], this.guiRes.images[46]);
        GUI.DrawTexture(this.guiRes.rects[11], this.guiRes.images[11]);
        GUI.Label(this.guiRes.rects[19], "成员列表", CommonText.str22middleStyles[9]);
        GUI.Label(this.guiRes.rects[20], "等级", CommonText.str22middleStyles[9]);
        GUI.Label(this.guiRes.rects[21], "职务", CommonText.str22middleStyles[9]);
        GUI.Label(this.guiRes.rects[23], "阵营战力排名", CommonText.str22middleStyles[9]);
        // Returning here skips BeginGroup, so there is no EndGroup to balance.
        if (!GuildManager.GuildsMemberCache.ContainsKey(this.guild_id))
        {
            return;
        }
        GUI.BeginGroup(this.guiRes.rects[10]);
        // Same offset scheme as the treasury list: cancel the panel origin, then add the scroll
        // position.
        float offsetX = -this.guiRes.rects[10].x;
        float offsetY = this.slide.CurrSlidePos - this.guiRes.rects[10].y;
        List<GuildMember> list = GuildManager.GuildsMemberCache[this.guild_id];
        for (int i = 0; i < list.Count; i++)
        {
            GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[8], offsetX, offsetY), this.guiRes.images[8]);
            GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[17], offsetX, offsetY), this.guiRes.images[17]);
            GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[29], offsetX, offsetY), CommonIcon.ProfessorIcon[(int)list[i].profession]);
            // The VIP icon is drawn only for levels above 0, and the level indexes
            // CommonTexture2.VipIcon.
            if (list[i].vip_lv > 0)
            {
                GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[2], offsetX, offsetY), CommonTexture2.VipIcon[(int)list[i].vip_lv]);
            }
            // Members with the HuiZhang duty get text style 5 across their row; everyone else gets
            // style 0.
            int styleIndex = 0;
            if (list[i].duty_type == GuildDutyType.HuiZhang)
            {
                styleIndex = 5;
            }
            GUI.Label(this.OffsetRect(this.guiRes.rects[3], offsetX, offsetY), list[i].name, CommonText.str20middleStyles[styleIndex]);
            GUI.Label(this.OffsetRect(this.guiRes.rects[4], offsetX, offsetY), list[i].level.ToString(), CommonText.str20middleStyles[styleIndex]);
            // The duty name is looked up by duty_type in GuildBaseData.duty_infos, so every
            // member's duty must be a key there.
            GUI.Label(this.OffsetRect(this.guiRes.rects[5], offsetX, offsetY), GuildManager.GuildBaseData.duty_infos[list[i].duty_type].name, CommonText.str20middleStyles[styleIndex]);
            // A rank of -1 shows the not-ranked text instead of a number.
            GUI.Label(this.OffsetRect(this.guiRes.rects[6], offsetX, offsetY), (list[i].rank == -1) ? "未上榜" : list[i].rank.ToString(), CommonText.str20middleStyles[styleIndex]);
            // No menu opens for the player's own row or while the slider does not report a click.
            // The member is passed as the menu's object and comes back in the callback.
            if (GUI.Button(this.OffsetRect(this.guiRes.rects[9], offsetX, offsetY), string.Empty, CommonStyle.rectEmptyButtonStyle) && list[i].id != PlayerManager.player.id && this.slide.IsClick)
            {
                Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, list[i], new GameMenuGUI.OnCallBack(this.OnMenuCallBack), new string[]
                    {
                        "查看玩家",
                        "发送邮件",
                        "添加好友",
                        "复制名称"
                    }));
            }
            offsetY += this.guiRes.rects[9].height;
        }
        // The scroll range is the member count times the row height. For example, 12 members with
        // 60 px rows give 720.
        this.slide.MaxLength = list.Count * this.guiRes.rects[9].height;
        this.slide.DrawSlideBar(this.guiRes.rects[10], 10f, null);
        GUI.EndGroup();
    }

    /// <summary>
    /// obj is the GuildMember the menu was opened with. The view label is handled directly. Other
    /// labels go through rt, and only case numbers 0, 1 and 3 act; any other label does nothing.
    /// </summary>
    private void OnMenuCallBack(string item, int item_index, object obj)
    {
        GuildMember guildMember = (GuildMember)obj;
        string text = item;
        switch (text)
        {
            case "查看玩家":
                Control.playerManager.RequestOtherPlayerData(true, guildMember.id, null);
                break;
            default:
                if (text != null)
                {
                    if (rt==null){
                        rt=new Dictionary<string, int>();
                        rt.Add("发送邮件",0);
                        rt.Add("添加好友",1);
                        rt.Add("查看宠物",2);
                        rt.Add("复制名称",3);
                        
                    }
                    
                    int labelIndex;
                    if (rt.TryGetValue(text, out labelIndex))
                    {
                        switch (labelIndex)
                        {
                            case 0:
                                SocialGUI.WriteMailToPlayer(guildMember.id, guildMember.name, null);
                                break;
                            case 1:
                                SocialManager.Add(true, guildMember.name, guildMember.id, 1, null);
                                break;
                            case 3:
                                // The name is appended to any text already in the chat input, and
                                // then the chat window is opened.
                                ChatMainGUI.Instance.InputContent += guildMember.name;
                                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                                break;
                        }
                    }
                }
                break;
        }
    }

    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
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
        return this.guiData;
    }

    public void GUIEvent(int eventType)
    {
    }

    public void SetFoucs(bool ok)
    {
        // Focus and slider enabling are kept equal.
        this.slide.Enable = (this.guiData.isFocus = ok);
    }
}
