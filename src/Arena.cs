/*
 * Runs the client side of an arena (leitai) event and a runtime asset loader. Each ArenaManager
 * Handle method serves both directions of one message pair. With isReq true it builds and sends a
 * request; otherwise it reads a short result code from the server reply, then further fields in a
 * fixed order, and opens tips, prompts or arena windows to match. MakeInitLogDes turns a BattleLog
 * into rich-text markup for display. AssetManager, a MonoBehaviour exposing its last constructed
 * instance, indexes files under a root directory and answers load requests from a cache or through
 * one coroutine at a time. From Update it also feeds queued character-born records to a downloader
 * in priority order once the scene has loaded.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Holds arena state shared between the handlers: allowAi and timeOut come from the join
/// notification and isSighUp from the sign-up reply. Reset clears sign-up state and the cached
/// colour each time an arena info reply is handled.
/// </summary>
public class ArenaManager
{
    public int allowAi = 0;         //allowAI是实际替身参赛对应的替身类型 1机器人玩家2角色玩家 3宠物替身 
    /// <summary>
    /// Filled from a single byte of the join notification, so it ranges from 0 to 255, and passed
    /// to the join QuestionGUI.
    /// </summary>
    public float timeOut = 0;      //回应时间
    public bool isSighUp = false;  //是否报名

    /// <summary>
    /// Colour string without its first character, rebuilt by every MakeInitLogDes call; being
    /// static, it is shared across instances and nulled by Reset.
    /// </summary>
    private static string colorGrey = null;
    public int redayTime;
    public int fightTime;

    public bool isShowWait = false;

    /// <summary>
    /// Only the substitute type, the sign-up flag and the cached colour are cleared; timeOut,
    /// redayTime, fightTime and isShowWait keep their values.
    /// </summary>
    public void Reset()
    {
        allowAi = 0;
        isSighUp = false;
        colorGrey = null;
    }

    //获取擂台信息
    public void HandleGetLeiTaiInfo(bool isReq, Message reMsg)
    {
        // The request branch sends a message with no body; the server's answer comes back later
        // through this same method with isReq false.
        if (isReq)
        {
            Message reqMsg = new Message(MessageID.COMMON_GETLEITAIINFO_REQUEST);
            reqMsg.Send();
            reqMsg = null;
            Debuger.Log("获取擂台信息");
            // Called after the send, with the response ID rather than the request ID, so
            // MessageHandler is told which reply to expect.
            MessageHandler.EnableSendingStatus(MessageID.COMMON_GETLEITAIINFO_RESPONSE);
        }
        else
        {
            // Reset runs before the null check, so even a missing reply clears sign-up state and
            // the substitute type.
            Reset();
            if (reMsg == null) return;

            // Only the result is read here; on success the rest of the message is left unread and
            // handed to the arena window to parse.
            int result = reMsg.GetShort();
            Debuger.Log("获取擂台信息 result = " + result);
            if (result == 0)
            {
                Debuger.Log("获取擂台信息成功");
                // If the arena window is not open, a successful reply is dropped without being
                // parsed.
                ArenaGUI lei = (ArenaGUI)Control.guiManager.FindGUI(GUIDef.GUI_ArenaGUI);
                if (lei != null)
                {
                    lei.InitArenaData(reMsg);
                }
            }
            else if (result == -1)
            {
                // Result codes other than 0, -1 and -2 show nothing.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2 , "获取擂台信息失败!(错误码：-1)", CommonText.textColors[(int)GUICommonText.red], false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取擂台信息服务器错误!(错误码：-2)", CommonText.textColors[(int)GUICommonText.red], false));
            }
        }
    }

    //通知报名擂台
    public void HandleNotifySignupLeiTai(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message reqMsg = new Message(MessageID.COMMON_NOTIFYSIGNUPLEITAI_REQUEST);
            reqMsg.Send();
            reqMsg = null;
            Debuger.Log("通知报名擂台");
        }
        else
        {
            // The response branch expects a non-null reMsg.
            int result = reMsg.GetShort();
            Debuger.Log("通知报名擂台  result =  " + result);
            // Only OK is acted on; any other result is logged and otherwise ignored.
            switch (result)
            {
                case (int)MessageResult.OK:
                    IGUIEvent signUpLeitai = new SignUpLeiTaiQuestion();
                    string str = "擂台争霸即将开始，参与有机会获得丰厚奖励，是否报名参加？";
                    // The player's answer to the sign-up prompt is routed to the
                    // SignUpLeiTaiQuestion event object.
                    Control.guiManager.OpenGUI(new QuestionGUI(str, signUpLeitai, "报名", "放弃", false, 30));
                    break;
            }
        }
    }

    //角色报名擂台
    public void HandleSignupLeiTai(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message reqMsg = new Message(MessageID.COMMON_SIGNUPLEITAI_REQUEST);
            reqMsg.Send();
            reqMsg = null;
            Debuger.Log("报名擂台");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("报名擂台  result =  " + result);
            // str stays empty for OK and for unlisted codes, so the tip at the end opens only for
            // the five listed failures.
            string str = string.Empty;
            switch (result)
            {
                case (int)MessageResult.OK:
                    // isSighUp is set only here and cleared only by Reset.
                    isSighUp = true;
                    break;
                case -1:
                    str = "报名擂台失败(错误码：-1)";
                    break;
                case -2:
                    str = "报名擂台服务器错误(错误码：-2)";
                    break;
                case -3:
                    str = "非报名时间";
                    break;
                case -4:
                    str = "已报名";
                    break;
                case -5:
                    str = "角色等级不足";
                    break;
            }
            if (str != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, str, CommonText.textColors[(int)GUICommonText.red], false));
            }
        }
    }

    //通知角色加入擂台
    public void HandleNotifyJoinLeiTai(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message reqMsg = new Message(MessageID.COMMON_NOTIFYJOINLEITAI_REQUEST);
            reqMsg.Send();
            reqMsg = null;
            Debuger.Log("通知角色加入擂台");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("通知角色加入擂台  result =  " + result);
            switch (result)
            {
                // A bye is shown both as a tip and as a local system chat line, and nothing more
                // is read from the message.
                case (int)MessageResult.ARENA_LUNKONG:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您在本次擂台匹配中轮空，请等待！", false));
                    ChatSystemManager.HandleLoaclMessage("您在本次擂台匹配中轮空，请等待！", ChatMessageChannel.EMSGTYPE_SYSTEM, false);

                    break;
                case (int)MessageResult.OK:
                    {
                        // allowAi and timeOut are read as two bytes, in this order, after the
                        // result; allowAi keeps its value until the next Reset.
                        allowAi = reMsg.GetByte();
                        this.timeOut = reMsg.GetByte();

                        Debuger.LogError("allowAi: " + allowAi);

                        string content = "擂台匹配成功，请进入擂台！";

                        // With substitute days left and the arena window's static auto-replace
                        // flag set, the client joins at once with requestFlag 2 and skips the
                        // prompt. For example, iTiShenLeftDay 3 with isAIReplace true sends the
                        // join request immediately.
                        if(PlayerManager.player.iTiShenLeftDay>0)
                        {
                            if (ArenaGUI.isAIReplace)
                            {
                                Control.arenaManager.HandleJoinLeiTai(true, 2, null);
                            }
                            else
                            {
                                // Both prompt paths are identical: the answer goes to a new
                                // NotifyJoinLeitai and the prompt receives timeOut.
                                Control.guiManager.OpenGUI(new QuestionGUI(content, new NotifyJoinLeitai(), "参战", "放弃", false, this.timeOut, false));
                            }
                        }
                        else
                        {
                            Control.guiManager.OpenGUI(new QuestionGUI(content, new NotifyJoinLeitai(), "参战", "放弃", false, this.timeOut, false));
                        }
                    }
                    break;
            }
        }
    }

    //加入擂台
    public void HandleJoinLeiTai(bool isReq, byte requestFlag, Message reMsg)
    {
        if (isReq)
        {
            Message reqMsg = new Message(MessageID.COMMON_JOINLEITAI_REQUEST);
            // requestFlag is the only byte in the request body; the auto-replace path in
            // HandleNotifyJoinLeiTai sends 2.
            reqMsg.PutByte(requestFlag);
            reqMsg.Send();
            reqMsg = null;
            Debuger.Log("加入擂台");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("加入擂台  result =  " + result);
            switch (result)
            {
                case 0:
                    // On success the order is result, join type, countdown; both bytes are read
                    // even when the branch taken uses neither.
                    int joinType = reMsg.GetByte();
                    int countDown = reMsg.GetByte();        // 倒计时
                    Debuger.LogError("加入擂台flag =  " + joinType);
                    // joinType 0 shows the refusal tip, 1 shows a tip built with countDown only
                    // when it is above 0, and 2 shows the substitute-entry tip. Any other value
                    // shows nothing.
                    if (joinType == 0)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你已拒绝进入擂台！", false));
                    }
                    else if (joinType == 1)
                    {
                        if (countDown > 0)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(countDown, "战斗即将开始！", true));
                        }
                    }
                    else if (joinType == 2)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "已使用替身进入战斗！", false));
                    }
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "加入擂台失败(错误码：-1)", CommonText.textColors[(int)GUICommonText.red], false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "服务器错误(错误码：-2)", CommonText.textColors[(int)GUICommonText.red], false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "战斗未开始", CommonText.textColors[(int)GUICommonText.red], false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "角色已淘汰", CommonText.textColors[(int)GUICommonText.red], false));
                    break;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "本局结束，等待下一局", CommonText.textColors[(int)GUICommonText.red], false));
                    break;
                case -6:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "正在战斗中", CommonText.textColors[(int)GUICommonText.red], false));
                    break;
            }
        }
    }

    //擂台战报同步
    public void HandleLeiTaiFightResult(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message reqMsg = new Message(MessageID.COMMON_LEITAIFIGHTRESULT_REQUEST);
            reqMsg.Send();
            reqMsg = null;
            Debuger.Log("擂台战报同步");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("擂台战报同步  result =  " + result);
            
            switch (result)
            {
                // OK and OUT share one path, but result is still checked further down. For a
                // winner who entered in person outside the arena scene, result 0 gives the normal
                // win text and any other result gives the win-by-default text.
                case (int)MessageResult.OK:
                case (int)MessageResult.OUT:
                     byte replaceType = 0;
                    // When the arena window is open, it parses the whole report itself and any
                    // open result window is closed; otherwise the report is parsed inline below.
                    ArenaGUI gui = (ArenaGUI)Control.guiManager.FindGUI(GUIDef.GUI_ArenaGUI);
                    if (gui != null)
                    {
                        gui.AddBattleLog(reMsg);
                        if (Control.guiManager.FindGUI(GUIDef.GUI_ArenaCalcGUI) != null)
                        {
                            Control.guiManager.CloseGUI(GUIDef.GUI_ArenaCalcGUI);
                        }
                    }
                    else
                    {
                        if (reMsg == null) return;

                        // Read order is winner id, name, entry flag, win streak, award count and
                        // awards, then loser id, name, flag, streak, and finally replaceType.
                        // Reading a field out of order shifts every later one.
                        BattleLog log = new BattleLog();
                        byte selfEntryType = 0;  //0默认 1本人角色 2替身      

                        log.winRoleID = reMsg.GetInt();
                        Debuger.LogError("胜利角色id: " + log.winRoleID);

                        log.winRoleName = reMsg.GetString();
                        // log.flag is overwritten by the loser's flag below. The local variable
                        // selfEntryType keeps only the entry that belongs to the local player.
                        log.flag = reMsg.GetByte();
                       
                        // selfEntryType takes the flag of whichever side carries the local
                        // player's id. If neither side matches, it stays 0 and no personal message
                        // is shown outside the arena scene.
                        if (log.winRoleID == PlayerManager.player.id)
                        {
                            selfEntryType = log.flag;
                        }
                        log.winWinCount = reMsg.GetShort();

                        // Each award is a byte type followed by an int count; a count of 0 or less
                        // reads no awards and leaves winAwards null.
                        int count = reMsg.GetShort();
                        if (count > 0)
                        {
                            Awards[] winAwards = new Awards[count];
                            for (int i = 0; i < count; i++)
                            {
                                Awards ar = new Awards();
                                ar.type = reMsg.GetByte();
                                ar.count = reMsg.GetInt();
                                winAwards[i] = ar;
                            }
                            log.winAwards = winAwards;
                        }

                        log.loseRoleID = reMsg.GetInt();
                        Debuger.LogError("失败角色id " + log.loseRoleID);
                        log.loseRoleName = reMsg.GetString();
                        log.flag = reMsg.GetByte();
                        if (log.loseRoleID == PlayerManager.player.id)
                        {
                            selfEntryType = log.flag;
                        }
                        log.loseWinCount = reMsg.GetShort();

                        // replaceType 1 selects the elimination wording in the loss messages, and
                        // 0 adds the wait-for-next-round chat line at the end.
                        replaceType = reMsg.GetByte();
                        // Inside the arena scene, the result window opens with the static isWiner
                        // flag set before construction, and selfEntryType is not consulted.
                        if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EArena)
                        {

                          
                            if (log.winRoleID == PlayerManager.player.id)
                            {
                                ArenaCalcGUI.isWiner = true;
                                Control.guiManager.OpenGUI(new ArenaCalcGUI());
                                ChatSystemManager.HandleLoaclMessage("你在擂台比赛中取得一场胜利！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                            }
                            else if (log.loseRoleID == PlayerManager.player.id)
                            {
                                ArenaCalcGUI.isWiner = false;
                                Control.guiManager.OpenGUI(new ArenaCalcGUI());
                                if (replaceType == 1)
                                {
                                    ChatSystemManager.HandleLoaclMessage("你在擂台比赛中落败！你已被淘汰！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                                }
                                else
                                {
                                    ChatSystemManager.HandleLoaclMessage("你在擂台比赛中落败！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                                }
                            }    
                        }
                       
                        else if (log.winRoleID == PlayerManager.player.id)
                        {
                            if (selfEntryType == 1)
                            {
                                if (result == 0)
                                {
                                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你在擂台比赛中取得一场胜利！", false));
                                    ChatSystemManager.HandleLoaclMessage("你在擂台比赛中取得一场胜利！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                                }
                                else
                                {
                                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "由于对手未敢应战，您获得一场胜利！", false));
                                    ChatSystemManager.HandleLoaclMessage("因对手未敢应战，您获得一场胜利！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                                }
                            }
                            else if (selfEntryType == 2)
                            {
                                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你的替身在擂台比赛中为你取得一场胜利！", false));
                                ChatSystemManager.HandleLoaclMessage("你的替身在擂台比赛中为你取得一场胜利！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                            }
                        }
                        else if (log.loseRoleID == PlayerManager.player.id)
                        {
                            if (selfEntryType == 1)
                            {
                                if (replaceType == 1)
                                {
                                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你在擂台比赛中落败！你已被淘汰！", false));
                                    ChatSystemManager.HandleLoaclMessage("你在擂台比赛中落败！你已被淘汰！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                                }
                                else
                                {
                                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你在擂台比赛中落败！", false));
                                    ChatSystemManager.HandleLoaclMessage("你在擂台比赛中落败！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                                }
                            }
                            else if (selfEntryType == 2)
                            {
                                if (replaceType == 1)
                                {
                                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你的替身在擂台比赛中落败！你已被淘汰！", false));
                                    ChatSystemManager.HandleLoaclMessage("你的替身在擂台比赛中落败！你已被淘汰！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                                }
                                else
                                {
                                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你的替身在擂台比赛中落败！", false));
                                    ChatSystemManager.HandleLoaclMessage("你的替身在擂台比赛中落败！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                                }
                            }
                        }
                        // Runs for every report parsed here, even when the local player is neither
                        // the winner nor the loser.
                        if (replaceType == 0)
                        {
                            ChatSystemManager.HandleLoaclMessage("请等待下轮匹配！", ChatMessageChannel.EMSGTYPE_SYSTEM, false);
                        }
                    }
                    break;
            }
        }
    }

    //离开擂台界面
    public void HandleExitLeiTai(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message reqMsg = new Message(MessageID.COMMON_EXITLEITAI_REQUEST);
            reqMsg.Send();
            reqMsg = null;
            Debuger.Log("离开擂台界面");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("离开擂台界面  result =  " + result);
            switch (result)
            {
                case (int)MessageResult.OK:
                    break;
            }
        }
    }

    //使用替身道具
    public void HandleUseTishen(bool isReq, long guid, short count, Message reMsg)
    {
        if (isReq)
        {
            Message reqMsg = new Message(MessageID.COMMON_USETISHENITEM_REQUEST);
            reqMsg.PutLong(guid);
            reqMsg.PutShort(count);
            reqMsg.Send();
            reqMsg = null;
            Debuger.Log("使用替身道具");
        }
        else
        {
            // A null str means no tip; it stays null for OK and for unlisted codes.
            string str = null;
            int result = reMsg.GetShort();
            switch (result)
            {
                case (int)MessageResult.OK:
                    // leftDay is added to a positive remaining count or replaces a zero or
                    // negative one. For example, 3 left plus 7 gives 10, while -1 with 7 gives 7.
                    int leftDay = reMsg.GetShort();

                    if (PlayerManager.player.iTiShenLeftDay > 0)
                    {
                        PlayerManager.player.iTiShenLeftDay += leftDay;
                    }
                    else if (PlayerManager.player.iTiShenLeftDay <= 0)
                    {
                        PlayerManager.player.iTiShenLeftDay = leftDay;
                    }
                    break;
                case -1:
                    str = "使用替身道具失败(错误码：-1)";
                    break;
                case -2:
                    str = "使用替身道具服务器错误(错误码：-2)";
                    break;
                case -3:
                    str = "物品不存在!";
                    break;
                case -4:
                    str = "物品数量不足!";
                    break;
                case -5:
                    str = "角色等级不足!";
                    break;
            }
            if (str != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, str, CommonText.textColors[(int)GUICommonText.red], false));
            }
        }
    }

    /// <summary>
    /// Width given to every battle-log text view built by MakeInitLogDes.
    /// </summary>
    private static float fWidth = 800f;
    private static float fHeight = 22f;

    /// <summary>
    /// Builds log.strDes as Attr markup and wraps it in a MyTextView. If the local player is in the
    /// log, the matching name field is overwritten with the word for you, so the original name is
    /// lost from the log.
    /// </summary>
    public void MakeInitLogDes(BattleLog log)
    {
        colorGrey = Utils.ColorToHex(CommonText.textColors[(int)GUICommonText.xiangjingluse]);
        // Drops the first character of the string returned by ColorToHex before it is placed after
        // C in the tags.
        colorGrey = colorGrey.Substring(1, colorGrey.Length - 1);
        // Other players' names carry an e tag with their role id. The winner gets the cached
        // colour and the loser uses CW, while the local player's version of each tag omits the id.
        string strWinRoleName = string.Format("<Attr e{0}C{1}>[{2}]</Attr>", log.winRoleID, colorGrey, log.winRoleName);
        string strLoseRoleName = string.Format("<Attr e{0}CW>[{1}]</Attr>", log.loseRoleID, log.loseRoleName);
        // The winner check comes first, so if both ids matched the local player, only the winner's
        // name would be rewritten.
        if (log.winRoleID == PlayerManager.player.id)
        {
            log.winRoleName = "你";
            strWinRoleName = string.Format("<Attr C{0}>[{1}]</Attr>", colorGrey, log.winRoleName);
        }
        else if (log.loseRoleID == PlayerManager.player.id)
        {
            log.loseRoleName = "你";
            strLoseRoleName = string.Format("<Attr CW>[{0}]</Attr>", log.loseRoleName);
        }
        log.strDes = strWinRoleName;

        // The sentence is chosen by streaks. With the winner and the loser both below 2 it is a
        // plain victory. With the winner below 2 and the loser at 2 or more it announces the ended
        // streak, so loseWinCount 5 appends 5. With the winner at 2 or more it announces the
        // winner's streak and ignores the loser's.
        if (log.winWinCount < 2)
        {
            if (log.loseWinCount < 2)
            {
                log.strDes += "技高一筹,在擂台对战中战胜了";
                log.strDes += strLoseRoleName;
            }
            else if (log.loseWinCount >= 2)
            {
                log.strDes += "神威大发,在擂台战中终结了";
                log.strDes += strLoseRoleName;
                log.strDes += "的";
                log.strDes += log.loseWinCount;
                log.strDes += "连胜！";
            }
        }
        else if (log.winWinCount >= 2)
        {
            log.strDes += "勇不可挡,在擂台中战胜了";
            log.strDes += strLoseRoleName;
            log.strDes += ",获得";
            log.strDes += log.winWinCount;
            log.strDes += "连胜！";
        }

        log.textView = new MyTextView(log.strDes, CommonText.textColors[(int)GUICommonText.color1_1], fWidth, CommonFont.Small2, CommonFont.Size20);
    }

}

public class FightData
{
    public int totalWin = 0;
    public int totalLose = 0;
    public int currentWin = 0;
    public int maxWin = 0;
    public Awards[] shuZhiAwards;
}

public class Awards
{
    public int type;
    public int count;
}

/// <summary>
/// One fight report; strDes and textView are derived from the other fields by MakeInitLogDes.
/// </summary>
public class BattleLog
{
    public int winRoleID;
    public string winRoleName;
    public byte flag;               //0默认 1本人角色 2替身
    public int winWinCount;
    public Awards[] winAwards;

    public int loseRoleID;
    public string loseRoleName;
    public int loseWinCount;
    public Awards[] loseAwards;
    public MyTextView textView;
    public string strDes;
}

/// <summary>
/// Base type for load requests. AssetName is fixed at construction, AssetManager assigns FullPath
/// before loading, and the outcome is reported through OnAssetLoad or OnAssetLoadFailed.
/// </summary>
public abstract class IAssetEvent
{
    private string file_name;
    private string location_dir;

    /// <summary>
    /// 加载完成事件
    /// </summary>
    public abstract bool OnAssetLoad(Asset asset);

    /// <summary>
    /// 加载失败事件
    /// </summary>
    public abstract void OnAssetLoadFailed(string error);

    /// <summary>
    /// 构造函数
    /// </summary>
    public IAssetEvent(string file_name)
    {
        this.file_name = file_name;
    }

    /// <summary>
    /// 资源名称
    /// </summary>
    public string AssetName
    {
        get{return file_name;}
    }

    /// <summary>
    /// 加载路径，若不设置这个属性，则默认会先在查找目录文件结构中寻找资源，找不到时会返回错误
    /// </summary>
    public string FullPath
    {
        set{location_dir = value;}
        get{return location_dir;}
    }
}


/// <summary>
/// Unpacks a shared bundle into separate cache entries, so later requests for any of those object
/// names are answered straight from the cache.
/// </summary>
public class SceneSharedAssetEvent : IAssetEvent
{
    //构造函数
    public SceneSharedAssetEvent(string file_name) : base(file_name)
    {
    }

    /// <summary>
    /// 加载完成事件
    /// </summary>
    public override bool OnAssetLoad(Asset asset)
    {
        // A null asset, or a cached entry whose bundle was already released, is skipped; its
        // objects were added to the cache when the bundle was first loaded.
        if (asset == null || asset.assset_bundle == null)
            return true;
        // LoadAll runs while the bundle is still attached; AssetManager.Load unloads the bundle
        // only after this callback returns.
        UnityEngine.Object[] objs = asset.assset_bundle.LoadAll();

        if (asset != null && objs.Length > 0)
        {
            //循环资源包中的资源放入 AssetManager中统一管理
            for (int i = 0; i < objs.Length; i++ )
            {
                    // Each object becomes a resident cache entry with no bundle and a reference
                    // count of 1, keyed by its name. Materials get .mat appended so they do not
                    // share a key with another object of the same name, and a repeated name
                    // replaces the earlier entry.
                    Asset ass = new Asset();
                    ass.asset_name = objs[i].name;
                    ass.main_asset = objs[i];
                    ass.reference_count = 1;
                    ass.assset_bundle = null;

                    if(objs[i] is UnityEngine.Material )
                    {
                        ass.asset_name = ass.asset_name + ".mat";
                    }

                    // The path is the bundle's directory plus the entry name; a material named
                    // Stone in a bundle at a/sc/Shared gets a/sc/Stone.mat.
                    ass.full_path = System.IO.Path.GetDirectoryName(asset.full_path) + '/' + ass.asset_name;
                    // is_reside stops UnLoadAsset from destroying these objects however low the
                    // count falls.
                    ass.is_reside = true;

                    AssetManager.Instance.AddAssetToCache(ass);
            }
        }

        return true;
    }

    /// <summary>
    /// 加载失败事件
    /// </summary>
    public override void OnAssetLoadFailed(string error)
    {

    }
}


/// <summary>
/// 表示一个资源文件
/// </summary>
public class Asset
{
    /// <summary>
    /// 资源名称
    /// </summary>
    public string asset_name;

    /// <summary>
    /// 引用计数
    /// </summary>
    public int reference_count;

    /// <summary>
    /// 完整路径
    /// </summary>
    public string full_path;

    /// <summary>
    /// 资源包
    /// </summary>
    public UnityEngine.AssetBundle assset_bundle;

    /// <summary>
    /// 主资源实例
    /// </summary>
    public UnityEngine.Object main_asset;

    /// <summary>
    /// 是否常驻缓存
    /// </summary>
    public bool is_reside;

}

/// <summary>
/// 资源管理器
/// </summary>
public class AssetManager : UnityEngine.MonoBehaviour
{
    //单件实现
    private static AssetManager instance = null;
    /// <summary>
    /// Returns the instance set by the most recent constructor call, or null before any is
    /// constructed.
    /// </summary>
    public static AssetManager Instance
    {
        get { return instance; }
    }
	//文件路径头，一个系统定义
	public const string url_head = "file://";

    //查找资源目录池，这里放置所有的查找目录
    public List<string> asset_dirs = new List<string>();

    //文件池
    private List<string> file_pool = new List<string>();

    //资源缓存
    private Dictionary<string, Asset> asset_cache = new Dictionary<string, Asset>();

    //加载请求队列
    private Queue<IAssetEvent> event_list = new Queue<IAssetEvent>();
	//人物出生事件
	private Queue<BornSync> localPlayerBornQueue = new Queue<BornSync>();
	/// <summary>
	/// The three born queues are served by Update in priority order: local player first, then
	/// first-born actors once isLocalPlayerLoaded is set, then all other actors.
	/// </summary>
	private Queue<BornSync> firstBornQueue = new Queue<BornSync>();
	private Queue<BornSync> actorBornQueue = new Queue<BornSync>();
	/// <summary>
	/// Set by FinishLoadLocalPlayer; it gates the first-born queue in Update.
	/// </summary>
	public bool isLocalPlayerLoaded = false;
	/// <summary>
	/// Set when the first-born queue is empty after the local player has loaded, either in Update
	/// or in FinishLoadLocalPlayer.
	/// </summary>
	public bool isFirstActorLoaded = false;

    //当前正在进行处理的加载任务
    private IAssetEvent doing_event;
	
	/// <summary>
	/// One static downloader serves all born queues; at any time only the head record of the queue
	/// being served is using it.
	/// </summary>
	public static CharacterDownloader characterDownloader;

    //构造函数
    public AssetManager()
    {
        // Each construction overwrites the static instance and replaces the static downloader.
        instance = this;
		characterDownloader = new CharacterDownloader();
    }

    /// <summary>
    /// 添加文件
    /// </summary>
    public void AddAssetToCache(Asset asset)
    {
        // An existing entry with the same name is replaced instead of making Dictionary.Add throw,
        // so the last asset added under a name wins.
        if (asset_cache.ContainsKey(asset.asset_name))
        {
            asset_cache[asset.asset_name] = asset;
            return;
        }

        asset_cache.Add(asset.asset_name, asset);
    }

    /// <summary>
    /// 设置一个查找根目录，这个函数会自动遍历其子目录，将其添加到目录查找池中
    /// </summary>
    public void SetAssetDir(string dir)
    {
        // Both pools are cleared first, so an invalid dir leaves the manager with no pooled files
        // and no search directories.
        if (file_pool != null)
            file_pool.Clear();
        if (asset_dirs != null)
            asset_dirs.Clear();

        //无效路径
        if (dir == null || dir.Length < 1 || !System.IO.Directory.Exists(dir))
            return;

        //最后的斜杆
        if (!dir.EndsWith("/") && !dir.EndsWith("\\"))
            dir += "/";

        //查找所有子目录
        string[] directories = System.IO.Directory.GetDirectories(dir, "*", System.IO.SearchOption.AllDirectories);
        string[] asstes = null;

        // Each subdirectory gets a trailing separator, its files go into file_pool with full
        // paths, and it joins asset_dirs.
        for (int i = 0; i < directories.Length; i++)
        {
            if (!directories[i].EndsWith("/") && !directories[i].EndsWith("\\"))
                directories[i] += "/";

            //将所有文件添加到池中
            asstes = System.IO.Directory.GetFiles(directories[i]);

            foreach (string file in asstes)
                file_pool.Add(file);

            //资源目录池
            asset_dirs.Add(directories[i]);
        }

        //根目录下的文件也加入
        asstes = System.IO.Directory.GetFiles(dir);
        // Root files are pooled after the subdirectory files, so substring lookups in file_pool
        // find a subdirectory match before a root one.
        foreach (string file in asstes) file_pool.Add(file);

        //把场景共享资源包预先加载进来
        LoadAsset(new SceneSharedAssetEvent("SharedSceneAssetBundle"), Resource.S_DIR + "sc/");

        // The shared bundle request above is given an explicit directory, so it is queued without
        // consulting file_pool; the root itself is appended last to asset_dirs.
        asset_dirs.Add(dir);
    }

    /// <summary>
    /// 是否存在资源文件
    /// </summary>
    public bool HasFile(string file)
    {
        // Substring match on full paths: any pooled path containing file counts, so hero matches a
        // path ending in hero_01.bundle.
        return (null != file_pool.Find(
            delegate(string item)
            {
                return item.Contains(file);
            }));
    }

    /// <summary>
    /// 移除一个查找目录
    /// </summary>
    public void RemoveAssetDir(string dir)
    {
        // Removes only an exact string match; directories stored by SetAssetDir end with a
        // separator.
        asset_dirs.Remove(dir);
    }
	
	/// <summary>
	/// Searches asset_dirs in list order, each one recursively, and returns the first hit or null;
	/// asset_name is used as a GetFiles search pattern, so wildcards apply.
	/// </summary>
	public string GetAssetPath(string asset_name){
		//查找文件
        for (int i = 0; i < asset_dirs.Count; i++)
        {
            string[] files = System.IO.Directory.GetFiles(asset_dirs[i], asset_name, System.IO.SearchOption.AllDirectories);
            if (files.Length > 0)
            {
                return files[0];
            }
        }
		
		return null;
	}

	/// <summary>
	/// Runs every frame. While a coroutine load is in flight, doing_event is set and the whole
	/// method returns early, which also pauses the born queues.
	/// </summary>
	void Update()
	{
		if (null != doing_event)
			return;

		//遍历所有的资源加载请求
		while (event_list.Count > 0)
		{
			// Cached requests are answered synchronously and the loop goes on. The first uncached
			// request starts the coroutine and ends the loop, leaving later requests for following
			// frames.
			IAssetEvent asset_req = event_list.Dequeue();
			if (asset_cache.ContainsKey(asset_req.AssetName))
			{
				//直接返回资源
				Asset asset = asset_cache[asset_req.AssetName];
				asset_req.FullPath = asset.full_path;
				// As in Load, the count is raised after the callback has run.
				asset_req.OnAssetLoad(asset);

				//增加引用计数
				asset.reference_count++;
			}
			else
			{
                // StartCoroutine runs Load up to its first yield at once, so doing_event is
                // already set before the next frame's Update.
                StartCoroutine(Load(asset_req));
				
				break;
			}
		}
		
		// Born queues wait until a scene manager exists and its scene has finished loading.
		if(Control.sceneManager == null)
			return;

		if(Control.sceneManager.isLoadingScene() || !Control.sceneManager.isLoadingSceneCompleted)
		{
			return;
		}
		else if(localPlayerBornQueue.Count > 0)
		{
			LoadCharacterBornQueue(localPlayerBornQueue);
		}
		else if(isLocalPlayerLoaded && firstBornQueue.Count > 0)
		{
			LoadCharacterBornQueue(firstBornQueue);
			
			// Checked straight after serving, so the first-born completion fires in the frame the
			// last record is dequeued.
			if(firstBornQueue.Count <= 0)
			{
				isFirstActorLoaded = true;
				Control.actorManager.HandleFinishFirstBorn();
			}
		}
		else if(actorBornQueue.Count > 0)
		{
			LoadCharacterBornQueue(actorBornQueue);
		}
	}
	
	/// <summary>
	/// Works in two phases per head record. The first call starts a download, or drops the record,
	/// and marks it isload. Later calls poll the downloader and, once it is done, hand the object
	/// to the record and dequeue it. The queue must not be empty; Update calls this only with a
	/// count above 0.
	/// </summary>
	private void LoadCharacterBornQueue(Queue<BornSync> bornQueue)
	{
		BornSync cache = bornQueue.Peek();
		if(!cache.isload)
		{
			
			if(cache is MilitaryBornSync)
			{
					MilitaryBornSync temp = (MilitaryBornSync)cache;
					// A military record that carries local-player data for the local id updates
					// the local player state directly and is dropped without a download.
					if(temp!=null && temp.isSetLocalPlayerData && temp.iRealId == SceneManager.sceneCore.LocalPlayerId)
					{
					    MilitaryBornSync.SetUnitData(ref PlayerManager.playerState,temp);
					    PlayerManager.playerState.ModifyComponent();
					    bornQueue.Dequeue();
					    return;
					}

                // A military record whose real id already exists in the scene is dropped.
                if (ComponentEngine.DomeSceneCore.Instance.HadExistRealId(cache.iRealId))
                {
                    bornQueue.Dequeue();
                    return;
                }
			}
			
			bool downloadStarted = false;
			if(cache is ModifyElementsSync)
			{
				downloadStarted = characterDownloader.DownloadElements(cache.elements);
			}
			else
			{
				downloadStarted = characterDownloader.DownloadCharacter(cache.strModelName, cache.strAnimations , cache.elements, cache.bornPos, Vector3.zero);
			}


			// If no download starts, the record is dequeued at once; isload is still set on it
			// even though it has left the queue.
			if(!downloadStarted)
			{
				bornQueue.Dequeue();
			}
			
			cache.isload = true;
		}
		else
		{
			// Polled every frame until the downloader reports done; the character is then fetched
			// by the record's real id.
			if(characterDownloader.IsDone())
			{
				cache.OnCharacterLoad(characterDownloader.GetCurrCharacterObject(cache.iRealId));
				
				bornQueue.Dequeue();
			}
		}
	}

    //协同加载资源
    private IEnumerator Load(IAssetEvent asset_req)
    {
        //反锁定
        doing_event = asset_req;

        //重新判定缓冲池，协同加载过程中可能存在资源被添加到缓冲池的情况
        if (asset_cache.ContainsKey(asset_req.AssetName))
        {
            //直接返回资源
            Asset asset = asset_cache[asset_req.AssetName];
            // The cache is checked again because an earlier load may have added this name after
            // the request was queued; such a hit is answered without touching the file.
            asset_req.FullPath = asset.full_path;
            asset_req.OnAssetLoad(asset);

            //增加引用计数
            asset.reference_count++;
        }
        else
        {
            //文件URL
            string url = url_head + asset_req.FullPath;

            //开始异步加载资源
            WWW www = new WWW(url);
            // Suspends until the file download finishes, and Update stays blocked meanwhile
            // because doing_event is set.
            yield return www;

            //如果访问资源出错
            if (null != www.error)
            {
                string error = string.Format("无法加载资源文件:{0}", www.error);

                //加载失败回调
                asset_req.OnAssetLoadFailed(error);
            }
            else
            {
                try
                {
                    //获取assertbundle介质
                    AssetBundle asset_bundle = www.assetBundle;
                    // A Unity Object's bool conversion is false for a missing or destroyed bundle.
                    if (asset_bundle)
                    {
                        //构造一个资源对象，存储到缓冲池里
                        Asset asset = new Asset();
                        asset.asset_name = asset_req.AssetName;
                        asset.full_path = asset_req.FullPath;
                        asset.assset_bundle = asset_bundle;
                        // The entry is not resident, so once its count drops to zero UnLoadAsset
                        // may destroy main_asset.
                        asset.main_asset = asset_bundle.mainAsset;

                        //添加到cache中
                        asset_cache.Add(asset_req.AssetName, asset);

                        //加载成功回调
                        asset_req.OnAssetLoad(asset);

                        //增加引用计数
                        asset.reference_count++;

                        //释放资源包
                        asset.assset_bundle = null;
                        // The bundle is detached and then unloaded with false after the callback,
                        // so objects already taken from it stay alive. Callbacks that need the
                        // bundle, such as SceneSharedAssetEvent, must use it before returning, and
                        // later cache hits see a null bundle.
                        asset_bundle.Unload(false);
                    }
                    else
                    {
                        string error = string.Format("无法加载资源文件:{0}", asset_req.AssetName);

                        //回调
                        asset_req.OnAssetLoadFailed(error);
                    }
                }
                catch (Exception e)
                {
                    //回调
                    asset_req.OnAssetLoadFailed(e.Message);
                }
            }

            //释放资源
            www.Dispose();
            www = null;
        }

        // Reached on every path, including caught exceptions, so Update can go on with the queue
        // next frame.
        doing_event = null;
    }



    /// <summary>
    /// 添加一个资源请求
    /// </summary>
    private bool AddAssetReq(ref IAssetEvent asset_req, Queue<IAssetEvent> target_list, string target_dir = null)
    {
        //非指定目录下搜索
        if (null == target_dir)
        {
            //查找资源全路径
            string asset_name = asset_req.AssetName;
            // Takes the first pooled path that contains the name as a substring, so sword also
            // matches sword_big and pool order decides which path wins.
            string file_path = file_pool.Find(
                delegate(string item)
                {
                    return item.Contains(asset_name);
                });

            if (null != file_path)
            {
                //保存全路径
                asset_req.FullPath = file_path;

                // With a null target_list, FullPath is still stored and the method returns true.
                if (target_list != null)
                {
                    //添加到列表中
                    target_list.Enqueue(asset_req);
                }
				

                //返回
                return true;
            }
        }
        else
        {
            // With a target dir, the path is just dir plus name with no existence check; a missing
            // file shows up later as a load error in the coroutine.
            asset_req.FullPath = target_dir + asset_req.AssetName;
			if (target_list != null)
            {
                //添加到列表中
                target_list.Enqueue(asset_req);
            }
			
            //返回
            return true;
        }

        //无法找到文件
        string error = string.Format("无法找到资源文件:{0}", asset_req.AssetName);
        // Failure is reported through the request's callback as well as by the false result.
        asset_req.OnAssetLoadFailed(error);
        return false;
    }

    /// <summary>
    /// 加载asset
    /// </summary>
    public bool LoadAsset(IAssetEvent asset_req, string target_dir = null)
    {
        // A null or empty name returns false without calling the request's failure callback.
        if (null == asset_req.AssetName || asset_req.AssetName.Length == 0)
            return false;

        return AddAssetReq(ref asset_req, event_list, target_dir);
    }

    /// <summary>
    /// 卸载asset
    /// </summary>
    public bool UnLoadAsset(string asset_name, bool need_gc = false)
    {
        //在资源缓冲池中查找
        if (asset_cache.ContainsKey(asset_name))
        {
            //获取资源
            Asset asset = asset_cache[asset_name];
            // Each call decrements once. An asset loaded once and then hit in the cache once has
            // count 2, so it is destroyed on the second unload. Resident or still-referenced
            // entries stay cached, yet the method still returns true.
            asset.reference_count--;

            //如果只有属于自己这一个引用
            if (!asset.is_reside && asset.reference_count <= 0 && asset.main_asset)
            {
                // With true, asset-level objects are destroyed as well, so any other holder of
                // main_asset sees a destroyed object.
                DestroyImmediate(asset.main_asset, true);
                asset_cache.Remove(asset_name);

                //回收资源
                if (need_gc)
                {
                    // Full cleanup runs only when an entry was actually removed and need_gc is
                    // set.
                    UnityEngine.Resources.UnloadUnusedAssets();
                    GC.Collect();
                }
            }

            //返回成功
            return true;
        }
        else
        {
            //不存在这个资源
            return false;
        }
    }
    
	/// <summary>
	/// Marks the local player as loaded. If no first-born records are waiting, the first-born
	/// completion fires here; otherwise Update fires it once that queue drains.
	/// </summary>
	public void FinishLoadLocalPlayer(){
		
		isLocalPlayerLoaded = true;
		
		if(firstBornQueue.Count <= 0){
			isFirstActorLoaded = true;
			Control.actorManager.HandleFinishFirstBorn();
		}
	}
	
	/// <summary>
	/// The three Set methods only enqueue, and Update serves the queues in local, first-born, then
	/// actor order.
	/// </summary>
	public void SetLocalPlayerAsset(BornSync asset_req){
		localPlayerBornQueue.Enqueue(asset_req);
	}

	
	public void SetFirstBornAsset(BornSync asset_req){
		firstBornQueue.Enqueue(asset_req);
	}
	
	public void SetActorBornAsset(BornSync asset_req){
		actorBornQueue.Enqueue(asset_req);
	}
	
	/// <summary>
	/// This also drops a head record whose download has already started, so its result is never
	/// handed to OnCharacterLoad.
	/// </summary>
	public void ClearBornQueue(){
		localPlayerBornQueue.Clear();
		firstBornQueue.Clear();
		actorBornQueue.Clear();

	}
    /// <summary>
    /// 释放未用资源
    /// </summary>
    public void FreeAssetLoad()
    {
	}

}
