using System.Collections.Generic;

public class Mail
{
    /// <summary>
    /// -1 means no id has been assigned; string fields default to empty rather than null.
    /// </summary>
    public long id = -1;						// 邮件ID
    public byte mail_type;						// 邮件类型
    public bool readed = false;					// 是否已读
    public int valid_time = 0;					// 有效时间
    public int get_time = 0;					// 收到时间
    public int send_data = 0;					// 发件时间
    public int sender_id = -1;					// 发件人ID
    public string sender_name = string.Empty;	// 发件人
    public int receiver_id = -1;				// 收件人ID
    public string receiver_name = string.Empty;	// 收件人名
    public string subject = string.Empty;		// 邮件标题
    public string content = string.Empty;		// 邮件内容
    public bool has_attachment = false;			// 是否带有附件
    public List<Reward> attachments;			// 附件
    /// <summary>
    /// While false, only summary fields such as the subject may be present; the content and
    /// attachments can still be missing.
    /// </summary>
    public bool full_loaded;					// 是否加载完毕
}
