/*
 * Draws a two-tab window, social lists and mail, with Unity's immediate-mode GUI, and turns its
 * clicks into requests to SocialManager, MailManager and other windows. Init must run before
 * Action or Draw, because it creates the resources and the two Slide scrollers those methods use.
 * Each frame, Draw calls WindowFunc, which draws the tab strip and then calls DrawSocial or
 * DrawMail. Row and footer buttons record the chosen SocialBody and go through GUIEvent. Social
 * lists are fetched page by page as the user scrolls, tracked in two dictionaries keyed by list
 * instance. Mail drafts live in the static mail_to_send, which SetMailReceiver and
 * WriteMailToPlayer fill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implements IGUI for the GUI manager. Coordinates from the GUIResource rect tables are
/// window-local, which is why drawing happens inside a BeginGroup at the window origin.
/// </summary>
public class SocialGUI : IGUI
{
    /// <summary>
    /// Codes passed to GUIEvent. GUIEvent also stores each one in the GUI manager's
    /// currentGUIEventType before it checks focus.
    /// </summary>
    public const int EVENT_CLOSE = 0;
    public const int EVENT_BLESS = 2;
    public const int EVENT_CHAT = 3;
    public const int EVENT_ADD_FRD = 4;
    public const int EVENT_REFUSE = 5;
    public const int EVENT_ACCEPT = 6;
    public const int EVENT_RM_BLACK = 7;
    public const int EVENT_ADD_FRD_BY_NAME = 8;
    public const int EVENT_ONEKEY_BLESS = 9;
    public const int EVENT_CLEAR_APPLIES = 10;
    public const int EVENT_ACCEPT_APPLIES = 11;
    public const int EVENT_ADD_BLC_BY_NAME = 12;
    public const int EVENT_COLLECT_PRECIOUS = 13;
    public const int EVENT_COLLECT_ATTACHMENTS = 14;

    /// <summary>
    /// Filled by SocialManager.CollectNears when the nearby tab is clicked. It is not a key in the
    /// paging dictionaries below.
    /// </summary>
    private List<SocialBody> nears = new List<SocialBody>();
    /// <summary>
    /// Selected top-level tab: 0 draws DrawSocial and 1 draws DrawMail. It indexes tag_names and is
    /// also set to 1 by SetMailReceiver.
    /// </summary>
    private int gui_tag;
    private readonly string[] tag_names = new string[] { "好\n友", "邮\n件" };
    /// <summary>
    /// Index shared by social_names and social_tag_map. The two arrays are parallel, so adding a
    /// tab means adding to both at the same position.
    /// </summary>
    private int select_social_tag_index;
    private readonly string[] social_names = new string[] { "好友", "宝藏", "附近的人", "最近联系", "好友申请", "仇人", "黑名单" };
    /// <summary>
    /// The treasure entry maps to SocialType.UnKnow, which DrawSocial routes to DrawPrecious
    /// instead of a list.
    /// </summary>
    private readonly SocialType[] social_tag_map = new SocialType[] { SocialType.Friend, SocialType.UnKnow, SocialType.Nearby, SocialType.Contact, SocialType.Apply, SocialType.Enemy, SocialType.Black };
    private GuiData guiData;
    private GUIResource guiRes;
    /// <summary>
    /// Scroller for the social list area (guiRes rect 57). Action updates it only while the social
    /// tab is shown.
    /// </summary>
    private Slide slide;
    /// <summary>
    /// Set by a row button just before the GUIEvent call that reads it, for example EVENT_CHAT or
    /// EVENT_BLESS.
    /// </summary>
    private SocialBody select_social_body;
    /// <summary>
    /// Created when the instance is constructed and destroyed in Close, so an instance should not
    /// be drawn again after Close.
    /// </summary>
    private Material add_material = new Material(Shader.Find("TalraLia/UI Effect/Alpha Blended"));
    /// <summary>
    /// Number of rows already requested for each server-paged list. List&lt;T&gt; does not override
    /// Equals, so keys match by reference, which means the exact SocialManager list objects. It
    /// grows by 6 per request in DrawSocialList.
    /// </summary>
    private Dictionary<List<SocialBody>, int> already_load_counts = new Dictionary<List<SocialBody>, int>
    {
        { SocialManager.Friends, 0 },
        { SocialManager.Blacks, 0 },
        { SocialManager.Enemies, 0 },
        { SocialManager.Contacts, 0 },
        { SocialManager.Teammates, 0 },
        { SocialManager.Applies, 0 },
    };
    /// <summary>
    /// Server-reported total for the current tab, refreshed every DrawSocial frame. Paging stops
    /// once already-requested rows reach it.
    /// </summary>
    private int need_load_count;
    /// <summary>
    /// Next page number to request for each list. It is a byte, post-incremented on each GetList
    /// call, and reset for Applies by OnAddFriendByName's sibling OnAddFriendByOther.
    /// </summary>
    private Dictionary<List<SocialBody>, byte> list_page_index = new Dictionary<List<SocialBody>, byte>
    {
        { SocialManager.Friends, 0 },
        { SocialManager.Blacks, 0 },
        { SocialManager.Enemies, 0 },
        { SocialManager.Contacts, 0 },
        { SocialManager.Teammates, 0 },
        { SocialManager.Applies, 0 },
    };
    private GUIResource mailRes;
    private GUIResource mailContentRes;
    private GUIResource mailWriteRes;
    /// <summary>
    /// Mail sub-tabs: index 0 and 1 show the new and history lists, and 2 shows the compose form.
    /// The index is also sent to MailManager.GetMailList as a byte.
    /// </summary>
    private string[] mail_tags = new string[] { "新邮件", "历史邮件", "写邮件" };
    private int selected_mail_tag;
    /// <summary>
    /// When non-null, DrawMail shows this mail's content instead of the list or compose view, and
    /// no sub-tab is drawn highlighted.
    /// </summary>
    private Mail selected_mail;
    private Slide mail_slide;
    /// <summary>
    /// Built on the first DrawMail call as a clipping copy of a shared text style. DrawWriteMail
    /// also uses it and is only reached through DrawMail.
    /// </summary>
    private GUIStyle mail_content_style;

    #region 常规方法
    /// <summary>
    /// Clamp keeps the starting tab valid for the two tag_names: an init_tag of 5 becomes 1, and -1
    /// becomes 0.
    /// </summary>
    public SocialGUI(int init_tag = 0)
    {
        gui_tag = Mathf.Clamp(init_tag, 0, tag_names.Length - 1);
    }
    /// <summary>
    /// Static draft shared by every instance, so the receiver, subject and content survive closing
    /// and reopening the window.
    /// </summary>
    public static Mail mail_to_send = new Mail();
    /// <summary>
    /// Registers only the social resource. The three mail resources are not added here, although
    /// Close frees them.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// Creates the four GUI resources, the window data and the scrollers. Window position and size
    /// come from the SocialGUI resource, so the mail views are drawn in the same frame.
    /// </summary>
    public void Init()
    {
        guiRes = new GUIResource("SocialGUI");
        mailRes = new GUIResource("MailBoxGUI");
        mailContentRes = new GUIResource("MailContentGUI");
        mailWriteRes = new GUIResource("MailWriteGUI");

        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_SocialGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.isSingleUI = true;        

        // The scroller works in screen space, so its window-local rect is shifted by the window
        // origin. The mail scroller below uses the same origin even though its rect comes from
        // mailRes.
        slide = new Slide(
         OffsetRect(guiRes.rects[57], guiData.x, guiData.y),
         Control.inputManager,
         -1f,
         SlideType.UpDown,
         1000f
        );

        mail_slide = new Slide(
         OffsetRect(mailRes.rects[16], guiData.x, guiData.y),
         Control.inputManager,
         -1f,
         SlideType.UpDown,
         1000f
        );
    }
    /// <summary>
    /// Reuses the open social window or opens a new one on the mail tab, then points the draft at
    /// the player and switches to the compose sub-tab. A non-null subject replaces the draft's
    /// subject and clears its content; a null subject keeps the existing draft text.
    /// </summary>
    public static void WriteMailToPlayer(int player_id, string player_name,string subject=null)
    {
        SocialGUI gui = Control.guiManager.FindGUI(GUIDef.GUI_SocialGUI) as SocialGUI;
        if (gui==null)
        {
            gui = new SocialGUI(1);
            Control.guiManager.OpenGUI(gui);
        }
        gui.SetMailReceiver(new SocialBody { id = player_id, name = player_name },SocialType.UnKnow,null);
        if (subject!=null)
        {
            mail_to_send.subject = subject;
            mail_to_send.content = string.Empty;
        }
    }    
    /// <summary>
    /// Asks SocialManager for fresh list counts before showing the window. The tab badges and
    /// need_load_count read those counts.
    /// </summary>
    public void Open()
    {
        SocialManager.GetCount(true);
        guiData.isShow = true;
    }
    /// <summary>
    /// Hides the window, frees the resources, releases the attachment icons DrawMailContent loaded,
    /// resets the main-screen badge and destroys the material.
    /// </summary>
    public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
        mailRes.Free();
        mailContentRes.Free();
        mailWriteRes.Free();

        // Only fully loaded mails with an attachment list can hold icons. Icons are freed only
        // where texIcon was set, which DrawMailContent does the first time it draws each
        // attachment.
        for (int i = 0; i < MailManager.NewMailList.Count; i++)
        {
            if (MailManager.NewMailList[i].full_loaded&&MailManager.NewMailList[i].attachments!=null)
            {
                for (int j = 0; j < MailManager.NewMailList[i].attachments.Count; j++)
                {
                    if (MailManager.NewMailList[i].attachments[j].texIcon)
                    {
                        Resource.FreeIcon(MailManager.NewMailList[i].attachments[j].strIcon);
                    }
                }
            }
        }

        for (int i = 0; i < MailManager.OldMailList.Count; i++)
        {
            if (MailManager.OldMailList[i].full_loaded&& MailManager.OldMailList[i].attachments != null)
            {
                for (int j = 0; j < MailManager.OldMailList[i].attachments.Count; j++)
                {
                    if (MailManager.OldMailList[i].attachments[j].texIcon)
                    {
                        Resource.FreeIcon(MailManager.OldMailList[i].attachments[j].strIcon);
                    }
                }
            }
        }        
        // Badge total is pending applies, plus 1 when the treasure can be picked, plus new mails.
        // For example 2 applies, a pickable treasure and 3 new mails give 6.
        Control.fightGUI.SetNotifyNum(BtnFunc.haoyou, 0, SocialManager.CurrentSocialBodyCount[SocialType.Apply] + (SocialManager.PreciousCanPick ? 1 : 0)+MailManager.NewMailCount);
        GameObject.DestroyImmediate(add_material);
    }
    /// <summary>
    /// Only the scroller of the visible tab is updated, and only while the window has focus and is
    /// shown.
    /// </summary>
    public void Action()
    {
        if (guiData.isFocus&& guiData.isShow)
        {
            switch (gui_tag)
            {
                case 0: slide.Update(); break;
                case 1: mail_slide.Update(); break;
            }
        }
    }
    /// <summary>
    /// The group makes every rect inside WindowFunc relative to the window's top-left corner.
    /// </summary>
    public void Draw()
    {
        if(guiData!=null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x,guiData.y,guiData.width,guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }
    #endregion

    #region 界面显示
    private void WindowFunc(int id)
    {
        if(GUI.Button(guiRes.rects[38],string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(EVENT_CLOSE);
        }
        MyGUI.Label(guiRes.rects[65],"社交",CommonText.str30leftStyles[4]);
        GUI.DrawTexture(guiRes.rects[54],guiRes.images[54]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[15], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 10);

        // The previous value is kept so a tab change made by the SelectionGrid this frame can be
        // detected below.
        var old_tag = gui_tag;
        gui_tag = GUI.SelectionGrid(guiRes.rects[39], gui_tag, tag_names, 1, CommonStyle.buttonStyle3);

        // Red dots: the social tab gets one for any pending apply or a pickable treasure, and the
        // mail tab gets one for new mail. Both dots use image 68.
        var new_apply_count = SocialManager.CurrentSocialBodyCount[SocialType.Apply] + (SocialManager.PreciousCanPick ? 1 : 0);
        if (new_apply_count > 0)GUI.DrawTexture(guiRes.rects[68],guiRes.images[68]);
        if (MailManager.NewMailCount > 0) GUI.DrawTexture(guiRes.rects[70], guiRes.images[68]);

        // On a switch to the mail tab, the list for the remembered mail sub-tab is requested
        // again. Switching to the social tab only plays the sound.
        if (old_tag!=gui_tag)
        {
            Control.audioManager.PlaySound("yx_ui_tabqiehuan");
            switch (gui_tag)
            {
                case 0: break;
                case 1: MailManager.GetMailList(true,(byte)selected_mail_tag); break;
            }
        }
        switch (gui_tag)
        {
            case 0: DrawSocial(); break;
            case 1: DrawMail(); break;
        }
    }

    #region 社交
    /// <summary>
    /// Draws the strip of social tabs, then the list and footer controls for the selected tab.
    /// </summary>
    private void DrawSocial()
    {
        // Resource rects are window-local, so subtracting the group origin maps them into the
        // group. Each tab then moves right by rect 5's width.
        GUI.BeginGroup(guiRes.rects[6]);
        var offset_x = -guiRes.rects[6].x;
        var offset_y = -guiRes.rects[6].y;

        for (int i = 0; i < social_names.Length; i++)
        {
            // A click counts only while the window has focus. The click also runs the side effects
            // for that tab and scrolls the list back to the top.
            if (GUI.Button(OffsetRect(guiRes.rects[2], offset_x, offset_y), string.Empty, GUIStyle.none) && guiData.isFocus)
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                select_social_tag_index = i;
                // Nearby rebuilds the local nears list, treasure refreshes its state from
                // SocialManager, and opening enemies clears the new-enemy counter, which also
                // removes that tab's badge.
                if (social_tag_map[select_social_tag_index] == SocialType.Nearby)
                {
                    SocialManager.CollectNears(ref nears);
                }
                if (social_tag_map[select_social_tag_index]==SocialType.UnKnow)
                {
                    SocialManager.InitPrecious(true);
                }
                if (social_tag_map[select_social_tag_index] == SocialType.Enemy)
                {
                    SocialManager.NewEnemyCount = 0;
                }
                slide.MoveToTop();
            }
            // The selected tab uses the rect 3 image and style, and the others use rect 2.
            if (select_social_tag_index == i)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[3], offset_x, offset_y), guiRes.images[3]);
                MyGUI.Label(OffsetRect(guiRes.rects[3], offset_x, offset_y), social_names[i], CommonText.str22middleStyles[0]);
            }
            else
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[2], offset_x, offset_y), guiRes.images[2]);
                MyGUI.Label(OffsetRect(guiRes.rects[2], offset_x, offset_y), social_names[i],CommonText.str22middleStyles[10]);
            }

            // All three badges share rects 61 and 74. The treasure badge always reads 1, and the
            // others show their counts.
            if (social_tag_map[i] == SocialType.Apply && SocialManager.CurrentSocialBodyCount[SocialType.Apply] > 0)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[61], offset_x, offset_y), guiRes.images[61]);
                GUI.Label(OffsetRect(guiRes.rects[74], offset_x, offset_y), SocialManager.CurrentSocialBodyCount[SocialType.Apply].ToString(),CommonText.str16middleStyles[12]);
            }
            if (social_tag_map[i]==SocialType.UnKnow&&SocialManager.PreciousCanPick)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[61], offset_x, offset_y), guiRes.images[61]);
                GUI.Label(OffsetRect(guiRes.rects[74], offset_x, offset_y), "1", CommonText.str16middleStyles[12]);
            }
            if (social_tag_map[i] == SocialType.Enemy && SocialManager.NewEnemyCount > 0)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[61], offset_x, offset_y), guiRes.images[61]);
                GUI.Label(OffsetRect(guiRes.rects[74], offset_x, offset_y), SocialManager.NewEnemyCount.ToString(), CommonText.str16middleStyles[12]);
            }
            offset_x += guiRes.rects[5].width;
        }
        GUI.EndGroup();

        // Read every frame so DrawSocialList knows the server total for the visible list. On the
        // treasure tab this looks up UnKnow.
        need_load_count = SocialManager.CurrentSocialBodyCount[social_tag_map[select_social_tag_index]];
        switch (social_tag_map[select_social_tag_index])
        {
            case SocialType.Friend:
                DrawSocialList(SocialManager.Friends, guiRes.rects[57]); 
                // Mirrors the per-row rule in DrawSocialList: the one-key button is active only if
                // some friend is unblessed and has friendliness above 0. Otherwise a gray label is
                // drawn.
                if(SocialManager.Friends.Exists((item)=>{ return !item.already_bless && item.friendliness>0; }))
                {
                    if (MyGUI.Button(guiRes.rects[17], "一键祝福", CommonStyle.buttonStyle35))
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        GUIEvent(EVENT_ONEKEY_BLESS);
                    }
                }
                else
                {
                    MyGUI.Label(guiRes.rects[17], "一键祝福", CommonStyle.buttonGrayStyle);
                }
                if (MyGUI.Button(guiRes.rects[18], "添加好友", CommonStyle.buttonStyle))
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    GUIEvent(EVENT_ADD_FRD_BY_NAME);
                }
                GUI.Label(guiRes.rects[24],"好友数:",CommonText.str24rightStyles[12]);
                // Shown as online count over total count for friends.
                GUI.Label(guiRes.rects[25], string.Format("{0}/{1}", SocialManager.OnlineSocialBodyCount[SocialType.Friend], SocialManager.CurrentSocialBodyCount[SocialType.Friend]), CommonText.str24leftStyles[12]);
                break;
            // The treasure tab has no list; it draws the bless-point progress and chest instead.
            case SocialType.UnKnow:
                DrawPrecious(); break;
            case SocialType.Nearby:
                DrawSocialList(nears, guiRes.rects[57]);
                if (MyGUI.Button(guiRes.rects[18], "添加好友", CommonStyle.buttonStyle))
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    GUIEvent(EVENT_ADD_FRD_BY_NAME);
                }
                GUI.Label(guiRes.rects[24], "附近人数:", CommonText.str24rightStyles[12]);
                GUI.Label(guiRes.rects[25], string.Format("{0}", nears.Count), CommonText.str24leftStyles[12]);
                break;
            case SocialType.Contact:
                DrawSocialList(SocialManager.Contacts, guiRes.rects[57]);
                if (MyGUI.Button(guiRes.rects[18], "添加好友", CommonStyle.buttonStyle))
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    GUIEvent(EVENT_ADD_FRD_BY_NAME);
                }
                GUI.Label(guiRes.rects[24], "最近联系数量:", CommonText.str24rightStyles[12]);
                GUI.Label(guiRes.rects[25], string.Format("{0}/{1}", SocialManager.OnlineSocialBodyCount[SocialType.Contact], SocialManager.CurrentSocialBodyCount[SocialType.Contact]), CommonText.str24leftStyles[12]);
                break;
            case SocialType.Apply:
                DrawSocialList(SocialManager.Applies, guiRes.rects[57]);
                // Reject-all is offered only when there is at least one application, and it asks
                // for confirmation through ClearAppliesEvent.
                if (SocialManager.Applies.Count>0)
                {
                    if (MyGUI.Button(guiRes.rects[18], "全部拒绝", CommonStyle.buttonStyle35))
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        GUIEvent(EVENT_CLEAR_APPLIES);
                    }
                }
                else
                {
                    MyGUI.Label(guiRes.rects[18], "全部拒绝", CommonStyle.buttonGrayStyle);
                }
                GUI.Label(guiRes.rects[24], "好友申请数:", CommonText.str24rightStyles[12]);
                GUI.Label(guiRes.rects[25], string.Format("{0}/{1}", SocialManager.OnlineSocialBodyCount[SocialType.Apply], SocialManager.CurrentSocialBodyCount[SocialType.Apply]), CommonText.str24leftStyles[12]);
                break;
            case SocialType.Enemy:
                DrawSocialList(SocialManager.Enemies, guiRes.rects[57]);
                GUI.Label(guiRes.rects[24], "仇人数量:", CommonText.str24rightStyles[12]);
                GUI.Label(guiRes.rects[25], string.Format("{0}", SocialManager.CurrentSocialBodyCount[SocialType.Enemy]), CommonText.str24leftStyles[12]);
                break;
            case SocialType.Black:
                DrawSocialList(SocialManager.Blacks, guiRes.rects[57]);
                if (MyGUI.Button(guiRes.rects[18], "加黑名单", CommonStyle.buttonStyle))
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    GUIEvent(EVENT_ADD_BLC_BY_NAME);
                }
                GUI.Label(guiRes.rects[24], "黑名单数量:", CommonText.str24rightStyles[12]);
                GUI.Label(guiRes.rects[25], string.Format("{0}", SocialManager.CurrentSocialBodyCount[SocialType.Black]), CommonText.str24leftStyles[12]);
                break;
        }
    }

    // 直接 draw
    private void DrawSocialList(List<SocialBody> list, Rect rect)
    {
        // Draws one scrollable list with per-row buttons that depend on the selected tab, then
        // requests the next page when the view nears the last requested row. len starts as the row
        // count and becomes the requested count for server-paged lists.
        int len = list.Count;

        GUI.BeginGroup(rect);
        var offset_x = -rect.x;
        // Adding CurrSlidePos shifts every row by the scroll position. Each row then advances by
        // rect 14's height.
        var offset_y = -rect.y + slide.CurrSlidePos;

        for (int i = 0; i < list.Count; i++)
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[7], offset_x, offset_y), guiRes.images[7]);
            // Online rows use normal textures and colored text. Offline rows repeat the layout
            // with gray textures and a gray text style.
            if (list[i].online)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[8], offset_x, offset_y), guiRes.images[8]);
                // Bounds checks keep bad profession or VIP values from indexing past the icon
                // arrays. A VIP level of 0 draws no icon.
                if (list[i].profession < CommonIcon.ProfessorIcon.Length)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[9], offset_x, offset_y), CommonIcon.ProfessorIcon[list[i].profession]);
                }
                if (list[i].vip_level > 0 && list[i].vip_level < CommonTexture2.VipIcon.Length)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[10], offset_x, offset_y), CommonTexture2.VipIcon[list[i].vip_level]);
                }
                MyGUI.Label(OffsetRect(guiRes.rects[20], offset_x, offset_y), list[i].name, CommonText.str22leftStyles[12]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[12], offset_x, offset_y), guiRes.images[12]);
                GUI.Label(OffsetRect(guiRes.rects[75], offset_x, offset_y), string.Format("{0}", list[i].force), CommonText.str22leftStyles[10]);
                GUI.Label(OffsetRect(guiRes.rects[66], offset_x, offset_y), string.Format("Lv.{0}", list[i].level), CommonText.str22leftStyles[12]);

            }
            else
            {
                Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[8], offset_x, offset_y), guiRes.images[8]);
                if (list[i].profession < CommonIcon.ProfessorIcon.Length)
                {
                    Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[9], offset_x, offset_y), CommonIcon.ProfessorIcon[list[i].profession]);
                }
                if (list[i].vip_level > 0 && list[i].vip_level < CommonTexture2.VipIcon.Length)
                {
                    Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[10], offset_x, offset_y), CommonTexture2.VipIcon[list[i].vip_level]);
                }
                MyGUI.Label(OffsetRect(guiRes.rects[20], offset_x, offset_y), list[i].name, CommonText.str22leftStyles[9]);
                Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[12], offset_x, offset_y), guiRes.images[12]);
                GUI.Label(OffsetRect(guiRes.rects[75], offset_x, offset_y), string.Format("{0}", list[i].force), CommonText.str22leftStyles[9]);
                GUI.Label(OffsetRect(guiRes.rects[66], offset_x, offset_y), string.Format("Lv.{0}", list[i].level), CommonText.str22leftStyles[9]);
            }

            // The buttons depend on the selected tab, not on which list was passed in.
            switch (social_tag_map[select_social_tag_index])
            {
                case SocialType.Friend:

                    if (list[i].online)
                    {
                        GUI.DrawTexture(OffsetRect(guiRes.rects[13], offset_x, offset_y), guiRes.images[13]);
                        GUI.Label(OffsetRect(guiRes.rects[64], offset_x, offset_y), list[i].friendliness.ToString(), CommonText.str22leftStyles[10]);
                        GUI.Label(OffsetRect(guiRes.rects[21], offset_x, offset_y), list[i].scene_name, CommonText.str22leftStyles[10]);
                        // MyGUI.Button is evaluated first, so the button is always drawn.
                        // slide.IsClick then rejects a press that was part of a drag-scroll.
                        if (MyGUI.Button(OffsetRect(guiRes.rects[43], offset_x, offset_y), "聊天", CommonStyle.buttonStyle)&&slide.IsClick)
                        {
                            Control.audioManager.PlaySound("yx_ui_dianji");
                            select_social_body = list[i];
                            GUIEvent(EVENT_CHAT);
                        }
                    }
                    else
                    {
                        Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[13], offset_x, offset_y), guiRes.images[13]);
                        GUI.Label(OffsetRect(guiRes.rects[64], offset_x, offset_y), list[i].friendliness.ToString(), CommonText.str22leftStyles[9]);
                        GUI.Label(OffsetRect(guiRes.rects[21], offset_x, offset_y), "角色不在线", CommonText.str22leftStyles[9]);
                        MyGUI.Label(OffsetRect(guiRes.rects[43], offset_x, offset_y), "聊天", CommonStyle.buttonGrayStyle);
                    }
                    // Three cases: already blessed shows a gray label with the blessed text,
                    // friendliness of 0 shows a gray bless label, and otherwise the bless button
                    // is active.
                    if (!list[i].already_bless)
                    {
                        if(list[i].friendliness>0)
                        {
                            if (MyGUI.Button(OffsetRect(guiRes.rects[45], offset_x, offset_y), "祝福", CommonStyle.buttonStyle35)&&slide.IsClick)
                            {
                                Control.audioManager.PlaySound("yx_ui_dianji");
                                select_social_body = list[i];
                                GUIEvent(EVENT_BLESS);
                            }
                        }else
                        {
                            MyGUI.Label(OffsetRect(guiRes.rects[45], offset_x, offset_y), "祝福", CommonStyle.buttonGrayStyle);
                        }
                        
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(guiRes.rects[45], offset_x, offset_y), "已祝福", CommonStyle.buttonGrayStyle);
                    }
                    break;
                case SocialType.UnKnow:
                    break;
                case SocialType.Nearby:
                    GUI.Label(OffsetRect(guiRes.rects[21], offset_x, offset_y), SocialManager.SocialTypeNames[list[i].social_type], CommonText.str22leftStyles[10]);
                    // The Exists check comes first, so the add-friend button is not drawn at all
                    // for someone who is already a friend.
                    if (!SocialManager.Friends.Exists((item) => { return item.id == list[i].id; })&&MyGUI.Button(OffsetRect(guiRes.rects[45], offset_x, offset_y), "加为好友", CommonStyle.buttonStyle)&&slide.IsClick)
                    {
                        select_social_body = list[i];
                        GUIEvent(EVENT_ADD_FRD);
                    }
                    if (MyGUI.Button(OffsetRect(guiRes.rects[43], offset_x, offset_y), "聊天", CommonStyle.buttonStyle35)&&slide.IsClick)
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        select_social_body = list[i];
                        GUIEvent(EVENT_CHAT);
                    }
                    break;
                case SocialType.Contact:
                    if (list[i].online)
                    {
                        MyGUI.Label(OffsetRect(guiRes.rects[21], offset_x, offset_y), list[i].scene_name, CommonText.str22leftStyles[10]);
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(guiRes.rects[21], offset_x, offset_y), "角色不在线", CommonText.str22leftStyles[9]);
                    }
                    if (!SocialManager.Friends.Exists((item) => { return item.id == list[i].id; }) && MyGUI.Button(OffsetRect(guiRes.rects[45], offset_x, offset_y), "加为好友", CommonStyle.buttonStyle)&&slide.IsClick)
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        select_social_body = list[i];
                        GUIEvent(EVENT_ADD_FRD);
                    }
                    if (MyGUI.Button(OffsetRect(guiRes.rects[43], offset_x, offset_y), "聊天", CommonStyle.buttonStyle35)&&slide.IsClick)
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        select_social_body = list[i];
                        GUIEvent(EVENT_CHAT);
                    }
                    break;
                case SocialType.Apply:
                    if (MyGUI.Button(OffsetRect(guiRes.rects[45], offset_x, offset_y), "接受", CommonStyle.buttonStyle)&&slide.IsClick)
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        select_social_body = list[i];
                        GUIEvent(EVENT_ACCEPT);
                    }
                    if (MyGUI.Button(OffsetRect(guiRes.rects[43], offset_x, offset_y), "拒绝", CommonStyle.buttonStyle35)&&slide.IsClick)
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        select_social_body = list[i];
                        GUIEvent(EVENT_REFUSE);
                    }
                    break;
                case SocialType.Enemy:
                    if (list[i].online)
                    {
                        GUI.Label(OffsetRect(guiRes.rects[21], offset_x, offset_y), list[i].scene_name, CommonText.str22leftStyles[10]);
                    }
                    else
                    {
                        GUI.Label(OffsetRect(guiRes.rects[21], offset_x, offset_y), "角色不在线", CommonText.str22leftStyles[9]);
                    }
                    GUI.Label(OffsetRect(guiRes.rects[36], offset_x, offset_y), string.Format("击杀：{0}", list[i].kill_count), CommonText.str22leftStyles[10]);
                    GUI.Label(OffsetRect(guiRes.rects[42], offset_x, offset_y), string.Format("被杀：{0}", list[i].be_kill_count), CommonText.str22leftStyles[10]);
                    break;
                case SocialType.Black:
                    if (MyGUI.Button(OffsetRect(guiRes.rects[43], offset_x, offset_y), "移出", CommonStyle.buttonStyle35)&&slide.IsClick)
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        select_social_body = list[i];
                        GUIEvent(EVENT_RM_BLACK);
                    }
                    break;
            }

            // A full-row transparent button opens the context menu at the mouse.
            // Input.mousePosition counts y from the bottom while GUI counts from the top, so on a
            // 720-pixel screen a mouse y of 100 becomes 620.
            if (GUI.Button(OffsetRect(guiRes.rects[14], offset_x, offset_y), string.Empty, CommonStyle.rectEmptyButtonStyle)&&slide.IsClick)
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                Vector3 mousepos = Input.mousePosition;
                mousepos.y = Screen.height - mousepos.y;
                Control.guiManager.OpenGUI(new GameMenuGUI(mousepos, list[i], OnMenuCallBack, SocialManager.GenMenuItem(list[i].id)));
            }
            offset_y += guiRes.rects[14].height;
        }

        // Scroll range is rows times row height: 10 rows of 80 give 800.
        slide.MaxLength = list.Count * guiRes.rects[14].height;
        // For server-paged lists, paging compares against requested rows rather than received
        // rows. nears is not a key, so len stays its Count.
        if (already_load_counts.ContainsKey(list))
        {
            len = already_load_counts[list];
        }
        // Loads more when the scrolled distance (-CurrSlidePos) plus view height passes the
        // requested rows' height, the total is not reached, and no fetch is pending. Example: row
        // 80, view 400, scrolled 200 and 6 requested: 600 > 480, so the next page is fetched if
        // the total is above 6.
        if (-slide.CurrSlidePos + rect.height > len * guiRes.rects[14].height && len < need_load_count && SocialManager.CurrentGettingType == 0)
        {
            // Sends the current page then advances it, and counts 6 more rows at once so the next
            // frame does not request the same page again.
            SocialManager.GetList(true, list_page_index[list]++, 6, (byte)social_tag_map[select_social_tag_index]);
            already_load_counts[list] += 6;
        }
        slide.DrawSlideBar(rect, 10f);
        GUI.EndGroup();
    }
    /// <summary>
    /// Handles a context-menu choice by its exact text; any text not listed does nothing. obj is
    /// the SocialBody that was given to GameMenuGUI for the row.
    /// </summary>
    private void OnMenuCallBack(string item, int item_index, object obj)
    {
        SocialBody select_body = (SocialBody)obj; 
        switch (item)
        {
            case "查看":Control.playerManager.RequestOtherPlayerData(true, select_body.id);break;
            case "聊天": ChatSystemGUI.SetToPrivateChat(select_body.id, select_body.name, select_body.profession); break;
            case "送花":
                // With flowers in the bag, a number pad opens whose maximum is the current flower
                // count. With none, a question offers a jump to the item store.
                int flow_num = Control.packageManager.GetPropsNumByID(SocialManager.FlowerPropID, 1);
                if (flow_num>0)
                {
                    Props props = Control.packageManager.GetPropsByID(SocialManager.FlowerPropID);
                    Control.guiManager.OpenGUI(new NumberPadGUI(new FlowerNumPadEvent(select_body),string.Format("拥有{0}数量:{1}",props.strName, flow_num)));
                }else
                {
                    var event_ = new JumpToStoreQuestion();
                    event_.SetJumpType(BusinessManager.EnumStoreType.DaoJu);
                    Control.guiManager.OpenGUI(new QuestionGUI("您当前没有玫瑰花,是否前往购买?",event_,false));
                }
                break;
            case "邮件": SetMailReceiver(select_body,SocialType.UnKnow,null); break;
            // Three menu texts all add the player to the blacklist.
            case "拉黑":
            case "加黑名单":
            case "黑名单":
                SocialManager.Add(true,select_body.name,select_body.id,(byte)SocialType.Black);
                break;
            case "移除仇人":
                SocialManager.Del(true,select_body.id,(byte)SocialType.Enemy);break;
            case "添加好友":
                SocialManager.Add(true,select_body.name,select_body.id,(byte)SocialType.Friend);
                break;
            case "删除好友":
                SocialManager.Del(true,select_body.id,(byte)SocialType.Friend);
                break;
            case "邀请入会":
                GuildManager.InvitePlayerJoinGuild(true,select_body.id);break;
            case "复制名称":
                // Appends the name to the chat input, then opens the chat window so it can be
                // edited.
                ChatMainGUI.Instance.InputContent += select_body.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
        }
    }
    /// <summary>
    /// Shows the treasure chest, its button and a bar of current over required bless points.
    /// </summary>
    private void DrawPrecious()
    {
        GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);
        GUI.DrawTexture(guiRes.rects[37], guiRes.images[37]);
        GUI.Label(guiRes.rects[53], string.Format("集齐{0}个祝福可以获取宝藏",SocialManager.PreciousBlessPoint), CommonText.str28leftStyles[14]);
        // Three states: already collected shows a gray chest and opened label; enough points shows
        // a shaking chest with an active button; otherwise a still chest with a gray button.
        if (!SocialManager.AlreadyCollectedPrecious)
        {
            if (SocialManager.CurrentBlessPoint>=SocialManager.PreciousBlessPoint)
            {
                Graphics.DrawShockTexture(guiRes.rects[47], guiRes.images[47], 1.5f, 5f);
                if (MyGUI.Button(guiRes.rects[51], "开启宝藏", CommonStyle.buttonStyle))
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    GUIEvent(EVENT_COLLECT_PRECIOUS);
                }
            }else
            {
                GUI.DrawTexture(guiRes.rects[47], guiRes.images[47]);
                MyGUI.Label(guiRes.rects[51], "开启宝藏", CommonStyle.buttonGrayStyle);
            }
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[58], guiRes.images[58]);
            MyGUI.Label(guiRes.rects[51], "已开启", CommonStyle.buttonGrayStyle);
        }

        GUI.DrawTexture(guiRes.rects[48],guiRes.images[48]);
        var fill_rect = new Rect(guiRes.rects[50]);
        // Fill ratio is capped at 1: 3 of 5 points fills 60% of rect 50's width, and 7 of 5 fills
        // it fully.
        var val = Mathf.Min((float)SocialManager.CurrentBlessPoint/ SocialManager.PreciousBlessPoint,1f);
        fill_rect.width *= val;
        GUI.DrawTexture(fill_rect, guiRes.images[50]);
        GUI.Label(guiRes.rects[48], string.Format("{0}/{1}",SocialManager.CurrentBlessPoint,SocialManager.PreciousBlessPoint), CommonText.str22middleStyles[0]);
    }
    #endregion

    #region 邮件
    /// <summary>
    /// Draws the mail sub-tab strip, then either the open mail or the list or compose view for the
    /// selected sub-tab.
    /// </summary>
    private void DrawMail()
    {
        if (mail_content_style==null)
        {
            mail_content_style = new GUIStyle(CommonText.str22upperleftStyles[0]);
            mail_content_style.clipping = TextClipping.Clip;
        }
        var res = mailRes;
        GUI.BeginGroup(res.rects[6]);
        var offset_x = -res.rects[6].x;
        var offset_y = -res.rects[6].y;

        for (int i = 0; i < mail_tags.Length; i++)
        {
            // Choosing a sub-tab closes any open mail, enables scrolling only for the two list
            // views and requests that list from MailManager.
            if (GUI.Button(OffsetRect(res.rects[2], offset_x, offset_y), string.Empty, GUIStyle.none))
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                selected_mail = null;
                selected_mail_tag = i;
                mail_slide.Enable = selected_mail_tag == 0 || selected_mail_tag == 1;
                MailManager.GetMailList(true, (byte)selected_mail_tag);
            }
            // A sub-tab is highlighted only while no mail is open, so viewing a mail shows every
            // tab as unselected.
            if (selected_mail == null && selected_mail_tag == i)
            {
                GUI.DrawTexture(OffsetRect(res.rects[3], offset_x, offset_y), res.images[3]);
                MyGUI.Label(OffsetRect(res.rects[3], offset_x, offset_y), mail_tags[i], CommonText.str22middleStyles[0]);
            }
            else
            {
                GUI.DrawTexture(OffsetRect(res.rects[2], offset_x, offset_y), res.images[2]);
                MyGUI.Label(OffsetRect(res.rects[2], offset_x, offset_y), mail_tags[i], CommonText.str22middleStyles[10]);
            }

            // Only the new-mail tab gets a count badge.
            if (i == 0 && MailManager.NewMailList.Count > 0)
            {
                GUI.DrawTexture(OffsetRect(res.rects[61], offset_x, offset_y), res.images[61]);
                GUI.Label(OffsetRect(res.rects[74], offset_x, offset_y), MailManager.NewMailList.Count.ToString(), CommonText.str16middleStyles[12]);
            }
            offset_x += res.rects[5].width;
        }
        GUI.EndGroup();

        if (selected_mail==null)
        {
            switch(selected_mail_tag)
            {
                case 0: DrawMailList(MailManager.NewMailList); break;
                case 1: DrawMailList(MailManager.OldMailList); break;
                case 2: DrawWriteMail(); break;
            }
        }else
        {
            DrawMailContent(selected_mail);
        }
    }

    /// <summary>
    /// Draws the scrollable mail rows, the mail count and a collect-all button when any mail in a
    /// non-history list carries attachments.
    /// </summary>
    private void DrawMailList(List<Mail> list)
    {
        var res = mailRes;
        // Set only for lists other than OldMailList. It gates the collect-all button drawn after
        // the list.
        bool has_attachments = false;
        GUI.BeginGroup(res.rects[16]);
        var offset_x = -res.rects[16].x;
        var offset_y = mail_slide.CurrSlidePos - res.rects[16].y;

        for (int i = 0; i < list.Count; i++)
        {
            GUI.DrawTexture(OffsetRect(res.rects[7], offset_x, offset_y), res.images[7]);
            GUI.DrawTexture(OffsetRect(res.rects[9], offset_x, offset_y), res.images[9]);
            // Read mails draw the envelope and attachment icons in gray; unread mails draw them
            // normally.
            if (list[i].readed)
            {
                Graphics.DrawGrayTexture(OffsetRect(res.rects[12], offset_x, offset_y), res.images[12]);
                if (list[i].has_attachment)
                {
                    Graphics.DrawGrayTexture(OffsetRect(res.rects[1], offset_x, offset_y), res.images[1]);
                    if (list!=MailManager.OldMailList)
                    {
                        has_attachments = true;
                    }
                }
            }
            else
            {
                GUI.DrawTexture(OffsetRect(res.rects[12], offset_x, offset_y), res.images[12]);
                if (list[i].has_attachment)
                {
                    GUI.DrawTexture(OffsetRect(res.rects[1], offset_x, offset_y), res.images[1]);
                    if (list != MailManager.OldMailList)
                    {
                        has_attachments = true;
                    }
                }
            }
            // An empty subject falls back to a "mail from" title, using a colored system tag for
            // mail_type 1 and the sender name otherwise.
            if (list[i].subject.Length>0)
            {
                GUI.Label(OffsetRect(res.rects[20], offset_x, offset_y), string.Format("主题:{0}", list[i].subject), CommonText.str22upperleftStyles[12]);
            }else
            {
                GUI.Label(OffsetRect(res.rects[20], offset_x, offset_y), string.Format("主题:{0}的邮件", list[i].mail_type==1? ViewBlock.ColorText("[系统]",CommonText.textColors[5]):"["+list[i].sender_name +"]"), CommonText.str22upperleftStyles[12]);
            }            
            if (MailManager.NewMailList == list)
            {
                // Remaining seconds are valid_time minus the time since get_time, both measured on
                // Time.time, and never below 0. Example: valid 3600, got at 100, now 1000 gives
                // 2700. At 0 the row shows the expired text in red.
                var rest_time = Mathf.Max(list[i].valid_time - ((int)Time.time - list[i].get_time),0);
                GUI.Label(OffsetRect(res.rects[21], offset_x, offset_y), string.Format("{0}", rest_time>0? Utils.TimeFormateToSMHDSimple(rest_time):"<color=red>已过期</color>"), CommonText.str22rightStyles[0]);
            }
            else
            {
                GUI.Label(OffsetRect(res.rects[21], offset_x, offset_y), string.Format("{0}", Utils.TimeFormatToDate(list[i].send_data, "yyyy-MM-dd")), CommonText.str22rightStyles[10]);
            }

            if (list[i].mail_type == 1)
            {
                GUI.Label(OffsetRect(res.rects[10], offset_x, offset_y), string.Format("来自:{0}", "系统邮件"), CommonText.str22leftStyles[12]);
            }
            else
            {
                GUI.Label(OffsetRect(res.rects[10], offset_x, offset_y), string.Format("来自:{0}",list[i].sender_name), CommonText.str22leftStyles[10]);
            }

            // Opening a row requests its full content and freezes the list scroller while the
            // content view is shown.
            if (GUI.Button(OffsetRect(res.rects[14], offset_x, offset_y), string.Empty, CommonStyle.rectEmptyButtonStyle)&&mail_slide.IsClick)
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                selected_mail = list[i];
                MailManager.GetMailContent(true,selected_mail.id);
                mail_slide.Enable = false;
            }
            offset_y += res.rects[14].height;
        }

        mail_slide.MaxLength = list.Count * res.rects[14].height;
        mail_slide.DrawSlideBar(res.rects[16], 10f);
        GUI.EndGroup();
        GUI.Label(res.rects[24], "邮件数:", CommonText.str22rightStyles[14]);
        GUI.Label(res.rects[25], list.Count.ToString(), CommonText.str22leftStyles[12]);
        // Short-circuit means the button is drawn only when has_attachments is set. Each mail with
        // an attachment gets its own PickAttachment request.
        if (has_attachments&&MyGUI.Button(res.rects[18], "一键收取", CommonStyle.buttonStyle))
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
            var list_has_attachments = list.FindAll((item) => { return item.has_attachment == true; });
            for (int i = 0; i < list_has_attachments.Count; i++)
            {
                MailManager.PickAttachment(true, list_has_attachments[i].id);
            }
        }
    }

    /// <summary>
    /// Shows the sender, subject, body and attachments of one mail, with a collect button, or a
    /// reply button for plain mail without attachments.
    /// </summary>
    private void DrawMailContent(Mail mail)
    {
        var res = mailContentRes; 
        GUI.Label(res.rects[17], "发件人:", CommonText.str22leftStyles[0]);
        GUI.DrawTexture(res.rects[11], res.images[15]);
        // A negative sender id is shown as system mail.
        if (mail.sender_id<0)
        {
            GUI.Label(res.rects[2], "系统邮件", CommonText.str22leftStyles[5]);
        }else
        {
            GUI.Label(res.rects[2], mail.sender_name, CommonText.str22leftStyles[12]);
        }
        GUI.Label(res.rects[20], "主　题:", CommonText.str22leftStyles[0]);
        GUI.DrawTexture(res.rects[12], res.images[15]);
        if (mail.subject.Length>0)
        {
            GUI.Label(res.rects[3], mail.subject, CommonText.str22leftStyles[12]);
        }else
        {
            GUI.Label(res.rects[3], string.Format("{0}的邮件", mail.mail_type == 1 ? ViewBlock.ColorText("[系统]", CommonText.textColors[5]) : "[" + mail.sender_name + "]"), CommonText.str22leftStyles[12]);
        }
        Graphics.DrawTextureWithPixBorder(res.rects[8], res.images[15], 20);
        GUI.Label(res.rects[13], mail.content, mail_content_style);
        Graphics.DrawTextureWithPixBorder(res.rects[7], res.images[15], 20);
        if(mail.attachments!=null && mail.attachments.Count > 0)
        {
            var unpicked_count = 0;float width_offset = 0f;
            // Attachment icons load on first draw and stay on the attachment until Close frees
            // them. Each attachment slot moves right by rect 1's width.
            for (int i = 0; i < mail.attachments.Count; i++)
            {
                if (!mail.attachments[i].texIcon)
                {
                    mail.attachments[i].texIcon = Resource.GetIcon(mail.attachments[i].strIcon, 2, 2, false, false);
                }
                Graphics.DrawRewardInfo(OffsetRect(res.rects[9], width_offset, 0), mail.attachments[i]);
                if (mail.attachments[i].IsPicked)
                {
                    GUI.DrawTexture(OffsetRect(res.rects[10], width_offset, 0), res.images[10]);
                }
                else
                {
                    ++unpicked_count;
                }
                if (GUI.Button(OffsetRect(res.rects[9], width_offset, 0), string.Empty, CommonStyle.rectEmptyButtonStyle)) {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    Control.packageManager.ViewReward(mail.attachments[i]);
                }
                width_offset += res.rects[1].width;
            }
            // Same remaining-time rule as the list rows.
            var rest_time = Mathf.Max(mail.valid_time - ((int)Time.time - mail.get_time), 0);
                      
            // Checked in order: if everything is picked, show a collected label; if time has run
            // out, show expired; otherwise a collect button picks this mail's attachments.
            if (unpicked_count<1)
            {
                MyGUI.Label(res.rects[14], "已收取", CommonStyle.buttonGrayStyle);
            }else
            if(rest_time<=0)
            {
                MyGUI.Label(res.rects[14], "已过期", CommonStyle.buttonGrayStyle);
            }else
            if (MyGUI.Button(res.rects[14], "收取", CommonStyle.buttonStyle))
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                MailManager.PickAttachment(true, mail.id);
            }
        }else
        {
            // Reply appears only for mail_type 0. It fills the draft receiver from the sender and
            // switches to the compose view.
            if (mail.mail_type==0)
            {
                if (MyGUI.Button(res.rects[14], "回复", CommonStyle.buttonStyle))
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    SetMailReceiver(new SocialBody { id = mail.sender_id, name = mail.sender_name }, SocialType.UnKnow, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Draws the compose form bound directly to the static mail_to_send draft.
    /// </summary>
    private void DrawWriteMail()
    {
        var res = mailWriteRes;
        Graphics.DrawTextureWithPixBorder(res.rects[8], res.images[15], 20);
        // A receiver id other than -1 draws image 10 in the receiver slot; -1 draws image 23.
        if (mail_to_send.receiver_id!=-1)
        {
            GUI.DrawTexture(res.rects[10], res.images[10]);
        }else
        {
            GUI.DrawTexture(res.rects[10], res.images[23]);
        }
      
        GUI.DrawTexture(res.rects[11], res.images[15]);
        GUI.Label(res.rects[2], mail_to_send.receiver_name, CommonText.str22leftStyles[12]);
        if(MyGUI.Button(res.rects[13], "好友", CommonStyle.buttonStyle))
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
            // Opens a picker over friends, contacts, nearby players and teammates, which hands the
            // chosen player back through SetMailReceiver.
            Control.guiManager.OpenGUI(new SocialMiniGUI(Control.inputManager.ScaledScreenMousePosition, SetMailReceiver, new SocialType[] { SocialType.Friend, SocialType.Contact, SocialType.Nearby, SocialType.Teammate }));
        }
        GUI.DrawTexture(res.rects[12], res.images[15]);
        // The subject is limited to 20 characters and the content to 300.
        mail_to_send.subject = GUI.TextArea(res.rects[3], mail_to_send.subject, 20, CommonText.str22leftStyles[12]);
        mail_to_send.content = GUI.TextArea(res.rects[1], mail_to_send.content, 300, mail_content_style);
        // Sending needs non-empty content and a receiver name. The subject may be empty, which the
        // mail lists show with the fallback title.
        if (mail_to_send.content.Length<1 || mail_to_send.receiver_name.Length<1)
        {
            MyGUI.Label(res.rects[14], "确定", CommonStyle.buttonGrayStyle);
        }else
        if (MyGUI.Button(res.rects[14],"确定", CommonStyle.buttonStyle))
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
            MailManager.SendMail(true, mail_to_send);
        }
        // Clearing empties only the content, keeping the receiver and subject.
        if (MyGUI.Button(res.rects[16], "清空", CommonStyle.buttonStyle))
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
            mail_to_send.content = string.Empty;
        }
        GUI.Label(res.rects[17], "收件人:", CommonText.str22middleStyles[0]);
        GUI.Label(res.rects[20], "主　题:", CommonText.str22middleStyles[0]);
        GUI.Label(res.rects[24],ViewBlock.ColorText("发送邮件需消耗", CommonText.textColors[14]) + ViewBlock.ColorText("2000银币",CommonText.textColors[4]), CommonText.str22leftStyles[0]);
    }
    /// <summary>
    /// Switches to the mail tab and its compose sub-tab, closes any open mail and sets the draft's
    /// receiver id and name.
    /// </summary>
    private void SetMailReceiver(SocialBody role,SocialType type, string social_tag_name)
    {
        gui_tag = 1;
        mail_to_send.receiver_id = role.id;
        mail_to_send.receiver_name = role.name;
        selected_mail = null;
        selected_mail_tag = 2;
    }
    #endregion

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's rect is left unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src,float x,float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    #endregion

    #region 接口方法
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
    /// <summary>
    /// The event type is recorded even when the window lacks focus, but nothing else happens in
    /// that case.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!guiData.isFocus)
        {
            return;
        }
        switch(eventType)
        {
            case EVENT_CLOSE: Control.guiManager.CloseGUI(this); break;
            // The row-based events read select_social_body, which the row button sets just before
            // calling here.
            case EVENT_BLESS: SocialManager.SendBless(true,select_social_body.id); break;
            case EVENT_CHAT: ChatSystemGUI.SetToPrivateChat(select_social_body.id,select_social_body.name,select_social_body.profession); break;
            case EVENT_ADD_FRD: SocialManager.Add(true,select_social_body.name,select_social_body.id,(byte)SocialType.Friend); break;
            case EVENT_REFUSE: SocialManager.Del(true,select_social_body.id,(byte)SocialType.Apply);break;
            case EVENT_ACCEPT: SocialManager.Add(true, select_social_body.name, select_social_body.id, (byte)SocialType.Friend); break;
            case EVENT_RM_BLACK: SocialManager.Del(true,select_social_body.id,(byte)SocialType.Black); break;
            // Name input is limited to 12 characters, and the entered name goes to
            // OnAddFriendByName.
            case EVENT_ADD_FRD_BY_NAME: Control.guiManager.OpenGUI(new InputBoxGUI(OnAddFriendByName,12,string.Empty,"请输入玩家名字",false)); break;
            // -1 as the target id makes one bless request cover all friends.
            case EVENT_ONEKEY_BLESS: SocialManager.SendBless(true, -1); break;
            case EVENT_CLEAR_APPLIES: Control.guiManager.OpenGUI(new QuestionGUI("确定清空好友申请列表?", new ClearAppliesEvent(),false)); break;
            case EVENT_ADD_BLC_BY_NAME: Control.guiManager.OpenGUI(new InputBoxGUI(OnAddBlackByName, 12, string.Empty, "请输入玩家名字", false)); break;
            case EVENT_COLLECT_PRECIOUS: SocialManager.CollectPrecious(true); break;
        }
    }
    /// <summary>
    /// An empty name shows a red tip for 2 seconds. Otherwise the request is sent by name with id
    /// -1.
    /// </summary>
    private void OnAddFriendByName(string name)
    {
        if (name.Length<1)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "名称不能为空", Color.red,false));return;
        }
        SocialManager.Add(true,name,-1,(byte)SocialType.Friend);
    }
    private void OnAddBlackByName(string name)
    {
        if (name.Length < 1)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "名称不能为空", Color.red, false)); return;
        }
        SocialManager.Add(true, name, -1, (byte)SocialType.Black);
    }
    /// <summary>
    /// Focus also switches both scrollers on or off, so a window without focus ignores drags.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = slide.Enable = mail_slide.Enable = ok;
    }
    /// <summary>
    /// Restarts application paging at page 0 with nothing requested, so the list is fetched again
    /// from the start.
    /// </summary>
    public void OnAddFriendByOther()
    {
        already_load_counts[SocialManager.Applies] = 0;
        list_page_index[SocialManager.Applies] = 0;
    }
    #endregion

    /// <summary>
    /// Confirmation handler for reject-all: OK sends a delete of every application (id -1) and
    /// closes the question; cancel only closes it.
    /// </summary>
    public class ClearAppliesEvent : IGUIEvent
    {
        public ClearAppliesEvent()
        {
        }
        public void ProcessOK()
        {
            SocialManager.Del(true, -1, (byte)SocialType.Apply);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }
    /// <summary>
    /// Number-pad handler for sending flowers to one player. The range runs from 0 to the current
    /// flower count.
    /// </summary>
    private class FlowerNumPadEvent : INumPadEvent
    {
        private SocialBody social_body;
        public FlowerNumPadEvent(SocialBody social_body)
        {
            this.social_body = social_body;
        }
        public int CalculationMax()
        {
            return Control.packageManager.GetPropsNumByID(SocialManager.FlowerPropID, 1);
        }
        public int CalculationMin()
        {
            return 0;
        }
        public void ProcessOK(int inputNum)
        {
            // Zero sends nothing. The count is narrowed to short for SendFlower, and the pad
            // closes either way.
            if (inputNum>0)
            {
                SocialManager.SendFlower(true,social_body.id,(short)inputNum);
            }
            Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
        }
        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
        }
    }
}
