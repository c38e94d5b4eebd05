/*
 * Shows a popup list of social contacts split into tabs, one SocialFilter per tab, with tag_names
 * holding the matching labels index for index. Init lays out the window and scroller; Open asks
 * SocialManager for totals and collects the nearby list. Each frame WindowFunc picks the selected
 * tab's list and DrawSocialList draws its rows. When the view scrolls past the rows fetched so
 * far, it requests the next page of six. Clicking a row calls onSelect and closes the window, and
 * a click outside the window also closes it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 数据直接取SocialManager的列表
/// 分页参数直接用 SocialManager.CurrentSocialBodyCount 和 SocialManager.CurrentGettingType 看
/// </summary>
public class SocialMiniGUI : IGUI
{
    /// <summary>
    /// Labels for the SocialType-only constructor; a type absent here makes that constructor throw
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<SocialType, string> social_title = new Dictionary<SocialType, string>
    { 
        { SocialType.Friend , "好友"}, { SocialType.Black, "黑名单"}, { SocialType.Enemy, "仇人"}, 
        { SocialType.Contact, "联系"}, { SocialType.Teammate, "队友" }, { SocialType.Apply, "申请"}, {SocialType.Nearby , "附近"}
    };
    /// <summary>
    /// Rows requested so far per list. Keys are the list objects, compared by reference, as they
    /// were when this GUI was built. nears has no entry, so the nearby tab uses its real count
    /// instead.
    /// </summary>
    Dictionary<List<SocialBody>, int> already_load_counts = new Dictionary<List<SocialBody>, int>()
    {
        { SocialManager.Friends, 0 } , { SocialManager.Blacks, 0 } , { SocialManager.Enemies , 0 }, { SocialManager.Contacts, 0}, { SocialManager.Teammates, 0}, { SocialManager.Applies, 0}
    };
    /// <summary>
    /// Total row count for the selected tab's type, reread from
    /// SocialManager.CurrentSocialBodyCount on every frame.
    /// </summary>
    int need_load_count;
    /// <summary>
    /// Next page number to request per list, post-incremented on each request so the first request
    /// asks for page 0; as a byte it wraps from 255 to 0.
    /// </summary>
    Dictionary<List<SocialBody>, byte> list_page_index = new Dictionary<List<SocialBody>, byte>()
    {
        { SocialManager.Friends, 0 } , { SocialManager.Blacks,0 } , { SocialManager.Enemies , 0}, { SocialManager.Contacts, 0}, { SocialManager.Teammates, 0}, { SocialManager.Applies, 0}
    };

    OnSelectSocialBodyCallBack onSelect;

    GuiData guiData = null;
    GUIResource guiRes = null;

    Slide slide; // 列表的滑窗

    Vector2 pos;

    /// <summary>
    /// Filled only when Open runs, so the nearby tab shows that snapshot until the window is opened
    /// again.
    /// </summary>
    List<SocialBody> nears = new List<SocialBody>();

    List<SocialFilter> social_tag_filters = new List<SocialFilter>();
    string[] tag_names;
    /// <summary>
    /// Indexes both social_tag_filters and tag_names; the selection grid updates it at the end of
    /// each WindowFunc.
    /// </summary>
    int select_social_tag_index = 0;

    /// <summary>
    /// tag_filters 不能为空，SocialMiniGUI所有需要的数据都是由tag决定。
    /// 不需要任何过滤参数请用 默认参数构造 public SocialMiniGUI(Vector2 pos, OnSelectSocialBodyCallBack onSelect, params SocialType[] tags_to_show)
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="onSelect"></param>
    /// <param name="tag_filters"></param>
    public SocialMiniGUI(Vector2 pos, OnSelectSocialBodyCallBack onSelect, params SocialFilter[] tag_filters)
	{
        this.pos = pos;

        // tag_names is kept parallel to social_tag_filters, so the grid's returned index selects
        // the matching filter.
        tag_names = new string[tag_filters.Length];
        for (int i = 0; i < tag_filters.Length; ++i)
        {
            this.social_tag_filters.Add(tag_filters[i]);
            tag_names[i] = tag_filters[i].tag_name;
        }

        this.onSelect = onSelect;
	}

    public SocialMiniGUI(Vector2 pos, OnSelectSocialBodyCallBack onSelect, params KeyValuePair<SocialType, string>[] tags_to_show)
    {
        this.pos = pos;

        tag_names = new string[tags_to_show.Length];
        for (int i = 0; i < tags_to_show.Length; ++i)
        {
            // Each pair gives the tab's type and label; offline rows are shown and the extra icon
            // is off.
            SocialFilter filter = new SocialFilter(tags_to_show[i].Key, tags_to_show[i].Value, true);
            social_tag_filters.Add(filter);

            tag_names[i] = filter.tag_name;
        }

        this.onSelect = onSelect;
    }

    public SocialMiniGUI(Vector2 pos, OnSelectSocialBodyCallBack onSelect, params SocialType[] tags_to_show)
    {
        this.pos = pos;

        tag_names = new string[tags_to_show.Length];
        for (int i = 0; i < tags_to_show.Length; ++i)
        {
            // Labels come from social_title, with offline rows shown and the extra icon off by
            // default.
            SocialFilter filter = new SocialFilter(tags_to_show[i], social_title[tags_to_show[i]]);
            social_tag_filters.Add(filter);
            tag_names[i] = filter.tag_name;
        }
        this.onSelect = onSelect;
    }

    /// <summary>
    /// guiRes is created in Init, so this must run after Init or it registers null.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's rect stays unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    public void Init()
    {
        guiRes = new GUIResource("SocialMiniGUI", true);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_SocialMiniGUI;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        // Clamps only the right and bottom edges onto the screen. For example, pos.x 900, screen
        // width 1024 and window width 300 give x 724. Negative positions are left as they are.
        guiData.x = Mathf.Min(pos.x, Screen.width - guiData.width);
        guiData.y = Mathf.Min(pos.y, Screen.height - guiData.height);

        // Treats the grid rect's original height as room for four tabs and scales it to the tab
        // count. For example, height 200 with two filters becomes 200 / 4 * 2 = 100.
        guiRes.rects[45] = new Rect(guiRes.rects[45].x, guiRes.rects[45].y,
            guiRes.rects[45].width, guiRes.rects[45].height / 4.0f * social_tag_filters.Count);
        // The scroller gets rects[46] moved into screen coordinates, because it works outside the
        // GUI group that Draw opens.
        slide = new Slide(OffsetRect(guiRes.rects[46], guiData.x, guiData.y), Control.inputManager);
    }

    public void Open()
    {
        guiData.isShow = true;
        // The totals fetched here feed need_load_count, which limits paging.
        SocialManager.GetCount();
        SocialManager.CollectNears(ref nears);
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
                Rect win_rc = new Rect(guiData.x, guiData.y, guiData.width, guiData.height);
                if (!win_rc.Contains(Control.inputManager.ScaledScreenMousePosition))
                {
                    // The flag is set before closing, and the return skips slide.Update for this
                    // click.
                    SceneManager.isTouchGUIButton = true;
                    Control.guiManager.CloseGUI(this);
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
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 10);

        // need_load_count is read before the list is drawn, because DrawSocialList compares
        // against it when deciding whether to fetch a page.
        need_load_count = SocialManager.CurrentSocialBodyCount[social_tag_filters[select_social_tag_index].base_type];

        // A base type with no case here draws no list for that tab.
        switch (social_tag_filters[select_social_tag_index].base_type)
        {
            case SocialType.Friend:
                {
                    DrawSocialList(SocialManager.Friends);
                    break;
                }
            case SocialType.Nearby:
				{
					DrawSocialList (nears);
					break;
				}
            case SocialType.Enemy:
				{
					DrawSocialList (SocialManager.Enemies);
					break;
				}
            case SocialType.Contact:
				{
					DrawSocialList (SocialManager.Contacts);
					break;
				}
            case SocialType.Apply:
                {
					DrawSocialList (SocialManager.Applies);
					break;
                }
            case SocialType.Black:
				{
					DrawSocialList (SocialManager.Blacks);
					break;
            	}
            case SocialType.Teammate:
				{
					DrawSocialList (SocialManager.Teammates);
					break;
				}
        }

        // 分类标签按钮
        select_social_tag_index = MyGUI.SelectionGrid(guiRes.rects[45], select_social_tag_index, tag_names, 1, CommonStyle.buttonStyle40);
    }
	
    /// <summary>
    /// 不要直接在按钮的回调中使用当前的list
    /// </summary>
    /// <param name="list"></param>
    private void DrawSocialList(List<SocialBody> list)
    {
        if (list == null)
            return;

        int socialcount;

        GUI.BeginGroup(guiRes.rects[46]);
        // Row rects are laid out in window coordinates, so the group origin is subtracted; adding
        // CurrSlidePos scrolls the rows. For example, with rects[46].y 100 and CurrSlidePos -50, y
        // is -150, so a row rect at y 110 lands at -40 inside the group.
        float x = -guiRes.rects[46].x, y = slide.CurrSlidePos - guiRes.rects[46].y;

        for (int i = 0; i < list.Count; ++i)
        {
            if (!social_tag_filters[select_social_tag_index].show_offline && !list[i].online)
            {
                // Skips the offline row and goes on with the rows after it.
                continue;
            }
            if (social_tag_filters[select_social_tag_index].show_robot)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[37], x, y), guiRes.images[37]);
            }
            
            GUI.DrawTexture(OffsetRect(guiRes.rects[5], x, y), guiRes.images[5]);
            GUI.DrawTexture(OffsetRect(guiRes.rects[9], x, y), guiRes.images[9]);

            // Professions beyond the icon table simply get no icon.
            if (list[i].profession < CommonIcon.ProfessorIcon.Length)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[3], x, y), CommonIcon.ProfessorIcon[list[i].profession]);
            }
			
            MyGUI.Label(OffsetRect(guiRes.rects[32], x, y), list[i].name, CommonText.str18leftStyles[12], 1);
            GUI.Label(OffsetRect(guiRes.rects[34], x, y), string.Format("Lv.{0}", list[i].level), CommonText.str18leftStyles[12]);

            if (social_tag_filters[select_social_tag_index].onShowExtraInfo == null)
            {
                GUI.Label(OffsetRect(guiRes.rects[1], x, y), list[i].online ? list[i].scene_name : "角色不在线", CommonText.str18rightStyles[10]);
            }
            else
            {
                // 直接调用这个大类型的附加信息回调
                social_tag_filters[select_social_tag_index].onShowExtraInfo.Invoke(list[i], social_tag_filters[select_social_tag_index], OffsetRect(guiRes.rects[1], x, y));
            }

            GUI.Label(OffsetRect(guiRes.rects[33], x, y), string.Format("战力:{0}",list[i].force), CommonText.str18leftStyles[12]);

            // Level 0 and levels past the icon table draw no VIP icon.
            if (list[i].vip_level > 0 && list[i].vip_level < CommonTexture2.VipIcon.Length)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[10], x, y), CommonTexture2.VipIcon[list[i].vip_level]);
            }

            // GUI.Button runs first, so the button is drawn every frame. A press counts only when
            // the window has focus and slide.IsClick is true.
            if (GUI.Button(OffsetRect(guiRes.rects[5], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle) && guiData.isFocus && slide.IsClick)
            {
                if (onSelect != null)
                    onSelect(list[i], social_tag_filters[select_social_tag_index].base_type, social_tag_filters[select_social_tag_index].tag_name);
                Control.guiManager.CloseGUI(this);
                // Closes the group opened above before leaving early; the scroll bar and paging
                // are skipped this frame.
                GUI.EndGroup();
                return;
            }

            // y grows only for drawn rows, so rows after a hidden offline row move up to close the
            // gap.
            y += guiRes.rects[2].height;
        }

        socialcount = list.Count;

        // Scroll length uses the full list count, hidden offline rows included.
        slide.MaxLength = list.Count * guiRes.rects[2].height;
        if (already_load_counts.ContainsKey(list))
        { socialcount = already_load_counts[list]; }
        // A page is fetched when all three hold: the view's bottom passes the rows requested so
        // far, fewer rows are requested than the total, and CurrentGettingType is 0. For example,
        // with row height 50, view height 300, 6 requested and a scroll of 10, 310 > 300 triggers
        // a fetch if the total exceeds 6.
        if ((-slide.CurrSlidePos) + guiRes.rects[46].height > socialcount * guiRes.rects[2].height
            && socialcount < need_load_count
            && SocialManager.CurrentGettingType == 0)
        {
            //加载下一页
            byte page_index = list_page_index[list]++;
            SocialManager.GetList(true, page_index, 6, (byte)social_tag_filters[select_social_tag_index].base_type);
            // Adds a full page of 6 whatever the reply holds, which stops a repeat request for the
            // same page on later frames.
            already_load_counts[list] += 6;
        }
        slide.DrawSlideBar(guiRes.rects[46], 10);
        GUI.EndGroup();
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
        // The scroller is enabled only while the window has focus.
        slide.Enable = guiData.isFocus = ok;
    }
}
