/*
 * Holds one tab's display settings for SocialMiniGUI. These are the social list it shows, its
 * label, whether offline rows stay visible, whether an extra rects[37] icon is drawn per row, and
 * an optional callback that replaces the default location text.
 */
using UnityEngine;

public class SocialFilter
{
    public bool show_robot;
    /// <summary>
    /// These initial values are replaced by the class's only constructor.
    /// </summary>
    public SocialType base_type = SocialType.Friend;
    public string tag_name = string.Empty;
    public bool show_offline = true;

    // 额外显示信息 (第二个参数是该过滤器，第3个是要显示的Rect
    public ShowExtraInfoDelegate onShowExtraInfo;

    public SocialFilter(SocialType base_type, string tag_name, bool show_offline = true, bool show_robot = false, ShowExtraInfoDelegate onShowExtraInfo = null)
	{
        this.base_type = base_type;
        this.tag_name = tag_name;
        this.show_offline = show_offline;
        this.show_robot = show_robot;
        this.onShowExtraInfo = onShowExtraInfo;
	}
}
