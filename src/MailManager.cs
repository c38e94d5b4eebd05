/*
 * Client-side mail handling. Most public methods are called twice: once with isReq true to build
 * and send a request message under a fixed opcode, and once with isReq false and the server's
 * reply to read a status short and apply the result. Two cached lists hold the new and old
 * mailboxes, and dirty flags decide whether a list request actually goes out. GetMailList replies
 * fill the lists, GetMailContent replies add the body and attachments, and mail moves from the new
 * list to the old one when it is read without an attachment or when its attachments are picked.
 * new_mail_count is shared by the list, content, pick and notify paths and feeds the notification
 * badge.
 */
#define DEBUG_LOG_
using System;
using System.Collections.Generic;
using UnityEngine;


public static class MailManager
{
    #region New & Old Mail

    /// <summary>
    /// Holds the new mailbox, sorted newest first by send_data after each reload. A Mail object
    /// moved to old_mail_list is the same object, so content already loaded into it carries over.
    /// </summary>
    static List<Mail> new_mail_list = new List<Mail>();
    static List<Mail> old_mail_list = new List<Mail>();
    /// <summary>
    /// Starts true so the first new-box request is sent. Only a successful list reply for box 0
    /// clears it. Reset and HandleNewMailNotify set it again.
    /// </summary>
    static bool is_new_dirty = true; //标记new_mail_list是否需要重新载入
    /// <summary>
    /// Cleared only by a successful list reply for box 1, and set again only by Reset.
    /// </summary>
    static bool is_old_dirty = true; //标记old_mail_list是否需要重新载入

    /// <summary>
    /// Both properties return the live cached lists, so callers see later reloads and moves.
    /// </summary>
    public static List<Mail> NewMailList { get { return new_mail_list; } }
    public static List<Mail> OldMailList { get { return old_mail_list; } }

    //因地图切换需要强制的重置
    public static void Reset()
    {
        // Clearing the lists and setting both flags forces the next GetMailList request for each
        // box to reach the server. new_mail_count is left unchanged here.
        new_mail_list.Clear();
        old_mail_list.Clear();
        is_new_dirty = true;
        is_old_dirty = true;
        SocialGUI.mail_to_send = new Mail();
    }
    #endregion

    #region DataIO
    /// <summary>
    /// 发送邮件
    /// </summary>
    public static void SendMail(bool isReq, Mail mail, Message msg = null)
    {
        // The request writes the receiver id, receiver name, subject and content in that order
        // under opcode 3100. The reply arrives later through the else branch.
        if (isReq)
        {
            msg = new Message(3100);
            msg.PutInt(mail.receiver_id);
            msg.PutString(mail.receiver_name);
            msg.PutString(mail.subject);
            msg.PutString(mail.content);
            msg.Send();
            MessageHandler.EnableSendingStatus(13100);                  //成功得到返回信息前,禁用下一可发送时间
        }
        else
        {
            // The reply path takes the recipient from SocialGUI.mail_to_send, not from the mail
            // argument, so that draft must still hold the sent mail when the reply is handled.
            short sendstatu = msg.GetShort();
            switch (sendstatu)
            {
                case 0:     //成功
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送邮件成功", false));
                        // The client deducts the 2000 YinBi cost itself with a negative amount,
                        // because this reply carries only the status short.
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.YinBi, -2000, 3);
                        // The recipient is added as a Friend entry, then the draft is replaced so
                        // a later reply cannot reuse it.
                        SocialManager.Add(true, SocialGUI.mail_to_send.receiver_name, SocialGUI.mail_to_send.receiver_id, (byte)SocialType.Friend, null);
                        SocialGUI.mail_to_send = new Mail();
                    }
                    break;
                case -1:    //失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送邮件失败" + "(错误码:-1)", Color.red, false));
                    break;
                case -2:    //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送邮件失败,服务器错误" + "(错误码:-2)", Color.red, false));
                    break;
                case -100:  //金钱不足
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送邮件失败,金钱不足", Color.red, false));
                    break;

                case -101:  //目标角色不存在
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送邮件失败,目标角色不存在", Color.red, false));
                    break;
                case -108:  //对方将你拉黑
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送邮件失败,您已被对方加入黑名单", Color.red, false));
                    break;
                case -110:  //对方邮箱满
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送邮件失败,对方邮箱已满", Color.red, false));
                    break;
                // Unlisted status codes are ignored without any tip.
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// 获取邮件列表
    /// </summary>
    public static void GetMailList(bool isReq, byte mailbox_type, Message msg = null)
    {
        #region Send Mail Require(type:0-new; 1-old)
        // A request is sent only for box type 0 or 1, and only while that box's flag is dirty. For
        // example, opening the new box twice with no notify in between sends a single request.
        if (isReq)
        {
            if (mailbox_type == 0)
            {
                if (!is_new_dirty)
                    return;
            }
            else if (mailbox_type == 1)
            {
                if (!is_old_dirty)
                    return;
            }
            else return;

            msg = new Message(3104);
            msg.PutByte(mailbox_type);
            msg.Send();
        }
        #endregion

        #region Get Response
        else
        {
            short getstatu = msg.GetShort();
            switch (getstatu)
            {
                case 0:     //成功
                    #region logic
                    // The reply repeats the box type. Any value other than 1 is written into
                    // new_mail_list.
                    mailbox_type = msg.GetByte();
                    List<Mail> tempList = new_mail_list;
                    if (mailbox_type == 1)
                        tempList = old_mail_list;

                    // The list is cleared and rebuilt from new Mail objects, so content fetched
                    // earlier by GetMailContent must be requested again.
                    tempList.Clear();
                    short list_count = msg.GetShort();
                    for (int i = 0; i < list_count; i++)
                    {
                        Mail mail = new Mail();

                        mail.mail_type = msg.GetByte();
                        mail.id = msg.GetLong();
                        mail.sender_name = msg.GetString();
                        mail.subject = msg.GetString();
                        mail.readed = msg.GetByte() == 1;
                        mail.has_attachment = msg.GetByte() == 1;
                        mail.send_data = msg.GetInt();
                        mail.valid_time = msg.GetInt();
                        // get_time records the local Time.time in whole seconds at the moment the
                        // list arrived. It is separate from the server's send_data.
                        mail.get_time = (int)Time.time;
                        tempList.Add(mail);
                    }

                    // Sorts in descending order because m2 is compared to m1; send_data 200 sorts
                    // before 100.
                    tempList.Sort((Mail m1, Mail m2) => { return m2.send_data.CompareTo(m1.send_data); });

                    if (mailbox_type == 0)  //new mailbox
                    {
                        // The new-box count is taken from the list size. For a box type other than
                        // 0 or 1, new_mail_list is filled but no flag is cleared.
                        new_mail_count = tempList.Count;
                        is_new_dirty = false;
                    }
                    else if (mailbox_type == 1) //old mailbox
                    {
                        is_old_dirty = false;
                    }

                    #endregion
                    break;
                case -1:    //失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取邮件列表失败" + "(错误码:-1)", Color.red, false));
                    break;
                case -2:    //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取邮件列表失败,服务器错误" + "(错误码:-2)", Color.red, false));
                    break;
                default:
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// 阅读具体邮件
    /// </summary>
    public static void GetMailContent(bool isReq, long mail_id, Message msg = null)
    {
        #region Send Mail Require
        if (isReq)
        {
            // The request is skipped when the mail is cached in either box with full_loaded set,
            // so reopening a mail costs no round trip. Ids not found in either box are still
            // requested.
            Mail curMail = new_mail_list.Find((Mail item) => { return item.id == mail_id; });
            if (null == curMail)
                curMail = old_mail_list.Find((Mail item) => { return item.id == mail_id; });
            if (null != curMail && curMail.full_loaded)
                return;

            msg = new Message(3105);
            msg.PutLong(mail_id);
            msg.Send();
            MessageHandler.EnableSendingStatus(13105);
        }
        #endregion

        #region Get Response
        else
        {
            short getstatu = msg.GetShort();
            switch (getstatu)
            {
                case 0:     //成功
                    #region logic
                    // The mail id comes from the reply, not the argument. The new box is searched
                    // first, and isNewMail records whether the mail was found there.
                    mail_id = msg.GetLong();

                    bool isNewMail = true;
                    Mail mail = new_mail_list.Find((Mail item) => { return item.id == mail_id; });
                    if (null == mail)
                    {
                        mail = old_mail_list.Find((Mail item) => { return item.id == mail_id; });
                        isNewMail = false;
                    }
                    if (null == mail)
                    {
                        // A reply for a mail missing from both caches, for example after Reset, is
                        // logged and dropped.
                        Debuger.Log(string.Format("无法找到邮件 ID:{0}", mail_id));
                        return;
                    }

                    mail.sender_id = msg.GetInt();
                    mail.content = msg.GetString();
                    // Leading whitespace is stripped, then two full-width spaces are prefixed as
                    // paragraph indentation.
                    mail.content = "　　" + mail.content.TrimStart();
                    if (null != mail.attachments)
                        mail.attachments.Clear();
                    // An existing attachment list is cleared and refilled. A count of zero sets
                    // attachments to null, so readers must check for null.
                    short att_count = msg.GetShort();
                    if (att_count > 0)
                    {
                        if (null == mail.attachments)
                            mail.attachments = new List<Reward>();
                        for (int i = 0; i < att_count; i++)
                        {
                            Reward attach = new Reward();
                            // Fields are read in this fixed order; it must match the server's
                            // layout, or every later read shifts.
                            attach.iType = msg.GetByte();
                            attach.id = msg.GetInt();
                            attach.iNum = msg.GetInt();
                            attach.strName = msg.GetString();
                            attach.strIcon = msg.GetString();
                            attach.iQuality = msg.GetByte();
                            attach.iPlayerLevel = msg.GetShort();
                            attach.strDes = msg.GetString();
                            attach.IsPicked = msg.GetByte() == 1;

                            mail.attachments.Add(attach);
                        }
                    }
                    else
                    {
                        mail.attachments = null;
                    }

                    mail.readed = true;

                    // Reading moves a mail to the old box only when its list-level has_attachment
                    // is false. Mails with attachments stay in the new box until PickAttachment
                    // succeeds.
                    if (!mail.has_attachment && new_mail_list.Contains(mail))
                    {
                        new_mail_list.Remove(mail);
                        if (!old_mail_list.Contains(mail))
                        {
                            old_mail_list.Add(mail);
                            old_mail_list.Sort((Mail m1, Mail m2) => { return m2.send_data.CompareTo(m1.send_data); });
                        }
                    }

                    // A personal mail (type 0) found in the new box adds its sender as a Friend.
                    // isNewMail stays true even though the mail may have just moved above.
                    if (mail.mail_type == 0/*个人邮件*/ && isNewMail)
                    {
                        SocialManager.Add(true, mail.sender_name, mail.sender_id, (byte)SocialType.Friend, null);
                    }

                    new_mail_count = new_mail_list.Count;
                    // Set last, so a failure status or an unknown id never marks a mail as loaded.
                    mail.full_loaded = true;
                    #endregion
                    break;
                case -1:    //失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取邮件内容失败" + "(错误码:-1)", Color.red, false));
                    break;
                case -2:    //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取邮件内容失败,服务器错误" + "(错误码:-2)", Color.red, false));
                    break;
                case -107:  //邮件过期
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取邮件内容失败,邮件已过期", Color.red, false));
                    break;
                default:
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// 提取附件
    /// </summary>
    public static void PickAttachment(bool isReq, long mail_id, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(3107);
            msg.PutLong(mail_id);
            msg.Send();
        }
        else
        {
            // The status is read first. The mail id follows it in every reply, including failures,
            // so it is read after the switch.
            short getstatu = msg.GetShort();
            switch (getstatu)
            {
                case 0:     //成功
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "提取附件成功!", Color.green, false));
                    break;
                case -1:    //失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "提取附件失败" + "(错误码:-1)", Color.red, false));
                    break;
                case -2:    //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "提取附件失败,服务器错误" + "(错误码:-2)", Color.red, false));
                    break;
                case -100:  //金钱不足
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "提取附件失败,金钱不足", Color.red, false));
                    break;
                case -102:  //包裹空间不足
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "提取附件失败,包裹空间不足", Color.red, false));
                    break;
                default:
                    break;
            }

            mail_id = msg.GetLong();
            if (getstatu != 0)
            {
                // On failure, the content request path is used to refresh the attachment state.
                // That path sends only when the mail is not cached as fully loaded.
                GetMailContent(true, mail_id, null);
                return;
            }
            // Only the new box is searched, because mails with unpicked attachments remain there.
            Mail mail = new_mail_list.Find((Mail item) => { return item.id == mail_id; });
            if (null == mail)
            {
                Debuger.Log(string.Format("提取附件 未找到邮件 ID:{0}", mail_id));
                return;
            }
            if (null != mail.attachments)
            {
                for (int i = 0; i < mail.attachments.Count; i++)
                {
                    // Every attachment of the mail is marked picked at once.
                    mail.attachments[i].IsPicked = true;
                }
            }
            // The reply lists economic changes as a type byte plus an int amount. Each change is
            // applied locally except Diamond; for example, entries YinBi 500 and Diamond 10 add
            // only the 500.
            short item_num = msg.GetShort();
            for (int i = 0; i < item_num; i++)
            {
                EnumManager.EnumEconomicValue econo_type = (EnumManager.EnumEconomicValue)msg.GetByte();
                int value = msg.GetInt();
                if (econo_type != EnumManager.EnumEconomicValue.Diamond)
                    PlayerManager.player.AddOrReduceEconomicValue(econo_type, value, 3);
            }
            // After a successful pick, the mail moves to the old box, which is re-sorted newest
            // first.
            if (new_mail_list.Contains(mail))
            {
                new_mail_list.Remove(mail);
                if (!old_mail_list.Contains(mail))
                {
                    old_mail_list.Add(mail);
                    old_mail_list.Sort((Mail m1, Mail m2) => { return m2.send_data.CompareTo(m1.send_data); });
                }
            }
            new_mail_count = new_mail_list.Count;
        }
    }

    public static void HandleNewMailNotify(Message msg)
    {
        // The server's count overwrites the local one, even when it is 0. The sound, the chat
        // notice and the dirty flag apply only when the count is positive.
        new_mail_count = msg.GetInt();
        if (new_mail_count > 0)
        {
            #region 处理新邮件
            Control.audioManager.PlaySound("yx_ui_xx_youjian", 0f, 0f);
            ChatSystemManager.HandleLoaclMessage("您有新邮件,请注意查收!", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
            is_new_dirty = true;
            #endregion
        }
        // The badge on the haoyou button sums pending applications, 1 if a precious reward can be
        // picked, and new mails. For example, 2 applications, a pickable reward and 3 mails give
        // 6.
        Control.fightGUI.SetNotifyNum(BtnFunc.haoyou, 0, SocialManager.CurrentSocialBodyCount[SocialType.Apply] + (SocialManager.PreciousCanPick ? 1 : 0) + new_mail_count);
    }

    public static int NewMailCount { get { return new_mail_count; } }
    #endregion
    /// <summary>
    /// Shared by the list, content, pick and notify paths; NewMailCount exposes it.
    /// </summary>
    static int new_mail_count = 0;

    #region 发送反馈
    public static void SendFeedback(bool isReq, short feedback_type, string content, Message reMsg)
    {
        if (isReq)
        {
            // Opcode 4002 carries the feedback type and content. The reply comes back through
            // reMsg, not through a msg parameter.
            Message msg = new Message(4002);
            msg.PutShort(feedback_type);
            msg.PutString(content);
            msg.Send();
        }
        else
        {
            // 0 means success. -1 to -4 each show their own tip, and any other value shows
            // nothing.
            short result = reMsg.GetShort();
            if (result == 0)
            {
                // A second short is present only on success. Values 1 to 4 show the submitted
                // notice, 5 shows the redemption code message, and other values show nothing.
                short auto_reply = reMsg.GetShort();

                switch (auto_reply)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        Control.guiManager.OpenGUI(new ShowInfoGUI("您的问题已提交成功，感谢您对游戏的支持与热爱，客服人员将第一时间通过系统邮件给予回复处理，敬请留意！", null));
                        break;
                    case 5:
                        Control.guiManager.OpenGUI(new ShowInfoGUI("兑换码发送成功！", null));
                        break;
                }
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送反馈请求失败！（错误码：-1）", Color.red, false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送反馈服务器错误！（错误码：-2）", Color.red, false));
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送反馈兑换码已发送过！（错误码：-3）", Color.red, false));
            }
            else if (result == -4)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送反馈操作太频繁！（错误码：-4）", Color.red, false));
            }
        }
    }
    #endregion
}
