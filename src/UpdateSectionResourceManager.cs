/*
 * Runs level-gated section resource downloads and tracks the rewards the server grants for them.
 * Update() drives two static state machines. status picks the phase: checking which sections are
 * missing, fetching each section's file list, then fetching every file those lists name.
 * download_status hands control between Update and the DownloadToLocal coroutine, so only one
 * transfer runs at a time. A section counts as installed only once its fl_N.dat exists, and that
 * file is renamed into place after every file has arrived. INIT and ReceiveReward each either send
 * a request or parse the matching reply, keeping resRewards and each reward's button status in
 * step with local files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// Needs a scene object so that Update, OnGUI and StartCoroutine run; status and download_status
/// are static, so every instance shares one download pipeline.
/// </summary>
public class UpdateSectionResourceManager : MonoBehaviour
{

    //第几段
    private List<int> sections = new List<int>();
    /// <summary>
    /// Holds one list file name per entry of sections, in the same order; both lists are read with
    /// current_file_index during the list phase.
    /// </summary>
    private List<string> sections_str = new List<string>();
    //文件信息列表
    private List<MyFileInfo> fileList = new List<MyFileInfo>();

    /// <summary>
    /// Shared by both download phases: during the list phase it indexes sections_str, during the
    /// file phase it indexes fileList, and it is reset to 0 between them.
    /// </summary>
    private int current_file_index;

    /// <summary>
    /// Sums the counts from the first line of every downloaded list file.
    /// </summary>
    public int fileCount;
    /// <summary>
    /// Sums the byte totals from the second line of every list file and is the denominator of the
    /// progress bar.
    /// </summary>
    public int fileSize;
    /// <summary>
    /// Adds each downloaded file's actual byte length; it may exceed fileSize and is clamped only
    /// for display.
    /// </summary>
    public int fileCurrentSize;

    //所有奖励
    public Dictionary<int, ResReward> resRewards = new Dictionary<int, ResReward>();
    //已下载
    private List<string> localFileListNums;

    /// <summary>
    /// Level whose reward ReceiveReward marks as received on success; nothing in this class sets
    /// it.
    /// </summary>
    public static int rewardLevel;

    //状态
    public static int STATUS_NULL = 0;
    public static int STATUS_CHECK_SECTION = 1;
    public static int STATUS_DOWNLOAD_FILELIST = 2;
    public static int STATUS_DOWNLOAD_FILE = 3;

    /// <summary>
    /// While download_status is STATUS_DOWNLOAD, a transfer is in flight and Update waits. While it
    /// is STATUS_DOWNLOADING, the next step may start on the coming frame.
    /// </summary>
    public static int STATUS_DOWNLOAD = 0;
    public static int STATUS_DOWNLOADING = 1;
    public static int STATUS_DOWNLOADED = 2;


    public static int status = STATUS_NULL;
    public static int download_status = STATUS_DOWNLOAD;

    public static bool isNeedShowProcessingBar = false;


    /// <summary>
    /// -1 means no single-level download is pending; DownloadSectionResource sets it and the
    /// completion branch of Update reads it.
    /// </summary>
    public static int currentDownloadFilelevel = -1;

    /// <summary>
    /// Recreates the lists because the completion paths in Update set sections, sections_str and
    /// fileList to null.
    /// </summary>
    public void Reset()
    {
        sections = new List<int>();
        sections_str = new List<string>();
        current_file_index = 0;
        fileList = new List<MyFileInfo>();
        fileCount = 0;
        fileSize = 0;
        fileCurrentSize = 0;
        currentDownloadFilelevel = -1;
    }

    private void Start()
    {
    }

    //*************************************
    //绘制进度条
    //*************************************
    void OnGUI()
    {
        if (isNeedShowProcessingBar)
        {
            // The null check is needed because sections_str is nulled when the list phase ends.
            if (status == STATUS_DOWNLOAD_FILELIST && sections_str != null)
            {
                MyGUI.Label(new Rect(183, 357, 914, 25), string.Format("正在初始化列表文件({0}/{1})", current_file_index + 1, sections_str.Count),
                    CommonText.str20middleStyles[0], 1.0f);
            }
            else
            {
                if (status == STATUS_DOWNLOAD_FILE)
                {
                    GUI.Label(new Rect(2, Screen.height - (38 * Utils.scaleY), 300 * Utils.scaleX, 30 * Utils.scaleY),
                        string.Format("下载：{0}M / {1}M", GetCurrentSendSizeString(), GetMaxSendSizeString()),
                        CommonText.str20leftStyles[0]);

                    // Truncated to an int for the percent label; for example, 37.8 shows as 37%.
                    float rate100 = GetCurrentSend100();
                    Rect rect1 = new Rect(183, 357, 914, 25);
                    Rect rect2 = new Rect(208, 361, 865, 11);
                    Rect rect3 = new Rect(113, 236, 176, 160);
                    Graphics.DrawProcessingBar(rect1, rect2, rect3, rate100);
                    GUI.Label(new Rect(Screen.width - 80 * Utils.scaleX, Screen.height - (38 * Utils.scaleY), 80 * Utils.scaleX, 30 * Utils.scaleY),
                        (int)rate100 + "%",
                        CommonText.str20leftStyles[0]);
                }
            }
        }

    }

    public float GetCurrentSend100()
    {
        // Both getters return double, so the division is floating point; 5242880 of 10485760 bytes
        // gives 50.
        float rate100 = (float)((GetCurrentSendSize() / GetMaxSendSize()) * 100);
        // The clamp is needed because fileCurrentSize counts real bytes received, which can
        // overrun the size declared in the lists.
        if (rate100 > 100)
        {
            rate100 = 100;
        }
        return rate100;
    }

    public string GetCurrentSendSizeString()
    {
        // This display getter writes back to fileCurrentSize, so the clamped value is also what
        // GetCurrentSend100 reads afterwards.
        if (fileCurrentSize > fileSize)
        {
            fileCurrentSize = fileSize;
        }
        // Converts bytes to MiB with two decimals; for example, 3145728 bytes gives "3.00".
        return (fileCurrentSize / 1048576f).ToString("f2");
    }

    public double GetCurrentSendSize()
    {
        return fileCurrentSize;
    }

    public string GetMaxSendSizeString()
    {
        return (fileSize / 1048576f).ToString("f2");
    }

    public double GetMaxSendSize()
    {
        return fileSize;
    }
    public int GetCurrentFileNum()
    {
        return current_file_index;
    }
    public int GetMaxFileNum()
    {
        return fileCount;
    }

    //*************************************
    //main
    //*************************************
    void Update()
    {
        if (status == STATUS_NULL)
        {
        }
        else if (status == STATUS_CHECK_SECTION)
        {
            // Resets status first so the check runs once; nothing here moves the pipeline on, it
            // only asks the player through the question dialog.
            status = STATUS_NULL;
            Reset();
            int maxS = UpdateSectionResource(PlayerManager.player.iLevel);
            // Walks section indices 0..maxS and keeps those whose fl_i.dat is absent; a maxS of -1
            // keeps none.
            for (int i = 0; i <= maxS; i++)
            {
                if (IsNeedDownloadRes(i))
                {
                    sections.Add(i);
                }
            }
            if (sections.Count > 0)
            {
                for (int j = 0; j < sections.Count; j++)
                {
                    sections_str.Add("fl_" + sections[j] + ".txt");
                }

                Control.guiManager.OpenGUI(new QuestionGUI("根据目前等级，检测到强制资源更新，要继续游戏，必须下载！",
                            new UpdateResourceQuestion(), "下载", "退出游戏"));
            }
            else
            {
                status = STATUS_NULL;
            }

        }
        else if (status == STATUS_DOWNLOAD_FILELIST)
        {
            //在等待下载中
            if (download_status == STATUS_DOWNLOAD)
            {
            }
            else if (download_status == STATUS_DOWNLOADING)
            {
                // Marks a transfer as in flight so later frames wait until the coroutine sets
                // download_status back to STATUS_DOWNLOADING.
                download_status = STATUS_DOWNLOAD;

                // All list files are done, so switch to the file phase. Setting STATUS_DOWNLOADING
                // lets the next frame start fetching fileList[0].
                if (current_file_index >= sections_str.Count)
                {
                    sections_str.Clear();
                    sections_str = null;
                    current_file_index = 0;

                    status = STATUS_DOWNLOAD_FILE;
                    download_status = STATUS_DOWNLOADING;
                }
                else
                {
                    // A failed download leaves current_file_index unchanged, so the same list file
                    // is requested again on the next frame.
                    StartCoroutine(DownloadToLocal());
                }
            }
        }
        else if (status == STATUS_DOWNLOAD_FILE)
        {
            //在等待下载中
            if (download_status == STATUS_DOWNLOAD)
            {
            }
            else if (download_status == STATUS_DOWNLOADING)
            {
                download_status = STATUS_DOWNLOAD;

                if (current_file_index >= fileList.Count)
                {
                    fileList.Clear();
                    fileList = null;
                    for (int j = 0; j < sections.Count; j++)
                    {
                        // Renames each section's list from _bak.dat to .dat only after every file
                        // has arrived, so IsNeedDownloadRes keeps reporting the section as missing
                        // until then. File.Move throws if the target already exists.
                        File.Move(Resource.S_DIR + "client/fl_" + sections[j] + "_bak.dat", Resource.S_DIR + "client/fl_" + sections[j] + ".dat");
                    }

                    sections.Clear();
                    sections = null;

                    status = STATUS_NULL;
                    download_status = STATUS_DOWNLOAD;

                    // Restores the fight UI and joystick only when the download ran with the
                    // progress bar shown.
                    if (Control.fightGUI != null && isNeedShowProcessingBar)
                    {
                        Control.fightGUI.HideAllUI = false;
                        Control.inputManager.HideJoystickTex(false);
                    }

                    ResReward reward;
                    // The -1 set by Reset never matches a reward level, so rewards change here
                    // only after DownloadSectionResource.
                    if (resRewards.TryGetValue(currentDownloadFilelevel, out reward))
                    {
                        if (reward.received == 0)
                        {
                            reward.status = ResReward.STATUS_DOWNLOADED_UNRECEIVED;
                        }
                        else
                        {
                            reward.status = ResReward.STATUS_RECEIVED;
                        }
                    }

                    if (isNeedShowProcessingBar)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "分段资源已更新完", Color.green, false));
                        isNeedShowProcessingBar = false;
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, string.Format("等级【{0}】分段资源已下载完。", currentDownloadFilelevel),
                                Color.green, false));
                        currentDownloadFilelevel = -1;

                    }
                    // Re-reads the asset directory and resource names so the new files can be
                    // found.
                    Control.InitAssetDir();
                    Resource.LoadAllResourcesNameFromDat();

                    return;
                }
                else
                {
                    StartCoroutine(DownloadToLocal());
                }
            }
        }
    }

    /// <summary>
    /// Counts the leading entries of the ascending level list that are at or below level, then
    /// subtracts one to get the highest unlocked section index. For example, with sections
    /// "0","10","20" and level 15, t is 2 and the result is 1. A level below the first entry
    /// returns -1.
    /// </summary>
    public int UpdateSectionResource(int level)
    {
        // With fewer than two entries there is nothing beyond section 0, so 0 is returned.
        if (Control.updateManager.sections.Length < 2)
        {
            return 0;
        }
        else
        {
            int t = 0;

            for (int i = 0; i < Control.updateManager.sections.Length; i++)
            {
                if (int.Parse(Control.updateManager.sections[i]) <= level)
                {
                    t++;
                }
                else
                {
                    break;
                }
            }

            return t - 1;
        }
    }

    //检测本地是否存在
    public bool IsNeedDownloadRes(int fileIndex)
    {
        // The presence of fl_N.dat alone marks section N as installed; the files it lists are not
        // checked.
        string path = Resource.S_DIR + "client/fl_" + fileIndex + ".dat";
        if (File.Exists(path))
        {
            return false;
        }
        return true;
    }

    //文件下载
    IEnumerator DownloadToLocal()
    {
        // url and fileName depend on the phase: a list phase writes fl_N_bak.dat, and a file phase
        // writes the path named in the list, relative to S_DIR.
        string url = null;
        string fileName = null;

        if (status == STATUS_DOWNLOAD_FILELIST)
        {
            url = UpdateManager.DOWNLOAD_URL
             + Control.updateManager.resourceRootDir
             + "/android/"
             + sections_str[current_file_index];


            fileName = Resource.S_DIR + "client/fl_" + sections[current_file_index] + "_bak.dat";
        }
        else
        {
            url = UpdateManager.DOWNLOAD_URL
            + Control.updateManager.resourceRootDir
            + "/android/"
            + fileList[current_file_index].name;


            fileName = Resource.S_DIR + fileList[current_file_index].name;

            // Skips any list entry that resolves outside S_DIR, for example one containing "..".
            // It advances the index so the pipeline carries on with the next file.
            if (!IsInsideDir(Resource.S_DIR, fileName))
            {
                Debuger.Log("invalid file name: " + fileList[current_file_index].name);
                current_file_index++;
                download_status = STATUS_DOWNLOADING;
                yield break;
            }
        }

        WWW www = new WWW(url);
        // Suspends until the request ends; no transfer is started again until this coroutine sets
        // download_status.
        yield return www;

        if (www.error == null)
        {
            //下载数据完成 写文件 更新进度
            byte[] temp_bytes = www.bytes;
            int temp_length = temp_bytes.Length;
            FileStream fs = File.Create(fileName);
            fs.Write(temp_bytes, 0, temp_length);
            fs.Flush();
            fs.Close();

            //记录二级列表数据
            if (status == STATUS_DOWNLOAD_FILELIST)
            {
                //读取文本内容
                StringReader sr = new StringReader(System.Text.Encoding.GetEncoding("utf-8").GetString(temp_bytes));
                // List file layout: a file count, a total byte size, then three lines per file
                // (two strings and an integer, passed to MyFileInfo in that order).
                int tempFileCount = int.Parse(sr.ReadLine());
                fileCount += tempFileCount;
                fileSize += int.Parse(sr.ReadLine());

                // The loop runs exactly tempFileCount times; for a count of 2, lines_count is 8
                // and i takes the values 2 and 5.
                int lines_count = tempFileCount * 3 + 2;
                for (int i = 2; i < lines_count; i += 3)
                {
                    fileList.Add(new MyFileInfo(sr.ReadLine(), sr.ReadLine(), int.Parse(sr.ReadLine())));
                }
            }
            else
            {
                fileCurrentSize += temp_length;
            }

            //清空资源
            temp_bytes = null;
            // The index advances only on success; the error branch below only signals Update, so
            // the same entry is retried.
            current_file_index++;
            download_status = STATUS_DOWNLOADING;
        }
        else
        {
            Debuger.Log(www.error);
            download_status = STATUS_DOWNLOADING;
        }
    }
    /// <summary>
    /// Tests whether path lies under baseDir after both are made absolute; an empty baseDir means
    /// the current directory.
    /// </summary>
    private static bool IsInsideDir(string baseDir, string path)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        // The trailing separator stops a sibling such as /data/resX/a from matching the root
        // /data/res.
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string full = Path.GetFullPath(path);
        // Ordinal comparison makes the match case-sensitive on every platform.
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// 初始化分段资源信息
    /// </summary>
    /// <param name="msg"></param>
    public void INIT(bool isReq, Message msg = null)
    {
        // With isReq the call sends the request and returns; a later call with the reply message
        // does the parsing.
        if (isReq)
        {
            Message message = new Message(4700);
            message.Send();

            MessageHandler.EnableSendingStatus(14700);
            return;
        }
        short result = msg.GetShort();
        if (result == 0)
        {
            // Rebuilt from scratch on every successful reply; Dictionary.Add throws if two rewards
            // share a level.
            resRewards.Clear();
            localFileListNums = Control.updateManager.GetLocalFileListNums();
            short len = msg.GetShort();
            for (int i = 0; i < len; i++)
            {
                ResReward reward = new ResReward();
                reward.id = msg.GetInt();
                reward.level = msg.GetInt();
                reward.level_desc = msg.GetString();
                reward.size_desc = msg.GetString();
                reward.reward = msg.GetInt();
                reward.received = msg.GetByte();

                resRewards.Add(reward.level, reward);
            }

            if (Control.updateManager.sections != null)
            {
                for (int i = 0; i < Control.updateManager.sections.Length; i++)
                {
                    ResReward reward;
                    // Section entries hold levels, so each reward is found by level, while
                    // CheckStatus is given the section index i to compare with local list numbers.
                    if (resRewards.TryGetValue(int.Parse(Control.updateManager.sections[i]), out reward))
                    {
                        CheckStatus(i, reward);
                    }
                }

                // 下载条形
                IGUI igui = Control.guiManager.FindGUI(GUIDef.GUI_RewardMainGUI);
                // Refreshes the resource panel layout only if the reward window is already open.
                if (igui != null)
                {
                    ResourceGUI resourceGUI = ((RewardMainGUI)igui).resourceGUI;
                    if (resourceGUI != null)
                    {
                        resourceGUI.SetSideHeight();
                    }
                }
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "远程分段资源标识为空！", Color.red, false));
            }
        }
        else if (result == -1)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "初始化资源奖励请求失败！（错误码：-1）", Color.red, false));
        }
        else if (result == -2)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "初始化资源奖励服务器错误！（错误码：-2）", Color.red, false));
        }
    }

    /// <summary>
    /// Combines the server's received flag with local presence of section i to set one of four
    /// button states. Any other received value leaves status unchanged.
    /// </summary>
    private void CheckStatus(int i, ResReward reward)
    {
        if (reward.received == ResReward.RECEIVED_CODE_NO)
        {
            if (localFileListNums.Contains(i.ToString()))
            {
                reward.status = ResReward.STATUS_DOWNLOADED_UNRECEIVED;
            }
            else
            {
                reward.status = ResReward.STATUS_NOT_DOWNLOAD_NOT_RECEIVED;
            }
        }
        else if (reward.received == ResReward.RECEIVED_CODE_YES)
        {
            if (localFileListNums.Contains(i.ToString()))
            {
                reward.status = ResReward.STATUS_RECEIVED;
            }
            else
            {
                reward.status = ResReward.STATUS_NOT_DOWNLOAD_RECEIVED; ;
            }
        }
    }

    //领取资源激励
    public void ReceiveReward(bool isReq, int reward_id, Message msg = null)
    {
        // Request and reply share this method, as in INIT; reward_id is used only when sending.
        if (isReq)
        {
            Message message = new Message(4701);
            message.PutInt(reward_id);
            message.Send();

            MessageHandler.EnableSendingStatus(14701);
            return;
        }
        short result = msg.GetShort();
        switch (result)
        {
            case 0:
                // The reply carries a count followed by pairs of a one-byte currency type and an
                // int amount, each applied to the player.
                short ecomLen = msg.GetShort();
                for (int i = 0; i < ecomLen; i++)
                {
                    byte type = msg.GetByte();
                    int value = msg.GetInt();

                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)type, value, 3);
                }

                ResReward reward;
                // Marks the reward at rewardLevel even if the request was for another reward_id.
                if (resRewards.TryGetValue(rewardLevel, out reward))
                {
                    reward.received = 1;
                    reward.status = ResReward.STATUS_RECEIVED;
                }
                break;
            case -1:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "领取资源奖励-请求失败！（错误码：-1）", Color.red, false));
                break;
            // Result codes not listed here fall through with no feedback.
            case -2:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "领取资源奖励-服务器错误！（错误码：-2）", Color.red, false));
                break;
            case -3:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "领取资源奖励-背包已满！（错误码：-3）", Color.red, false));
                break;
            case -4:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "领取资源奖励-奖励已领取！（错误码：-4）", Color.red, false));
                break;
        }
    }

    public void DownloadSectionResource(int level)
    {
        if (Control.updateManager.sections == null)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "连接资源服务器失败！", Color.red, false));
            return;
        }
        int index = 0;
        // Finds the section index whose level equals level; when there is no match, index stays 0.
        for (int i = 0; i < Control.updateManager.sections.Length; i++)
        {
            if (int.Parse(Control.updateManager.sections[i]) == level)
            {
                index = i;
                break;
            }
        }

        // Index 0 means both "not found" and the first section, and both are refused. For example,
        // with "0","10","20", level 20 gives index 2, while level 0 or 15 is rejected.
        if (index <= 0 || index > Control.updateManager.sections.Length - 1)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "不存在该段资源！", Color.red, false));
            return;
        }

        // Queues a single section and sets the static state so the next Update starts its list
        // file. No question dialog is shown.
        Reset();
        sections.Add(index);
        sections_str.Add("fl_" + index + ".txt");

        currentDownloadFilelevel = level;

        status = STATUS_DOWNLOAD_FILELIST;
        download_status = STATUS_DOWNLOADING;

        // With the bar hidden, completion shows the level-specific tip and resets
        // currentDownloadFilelevel.
        isNeedShowProcessingBar = false;
    }
}
/// <summary>
/// 资源更新奖励
/// </summary>
public class ResReward
{
    //奖励领取状态
    public const byte RECEIVED_CODE_NO = 0;
    /// <summary>
    /// Compared against the received byte that INIT reads; ReceiveReward sets it to 1 directly.
    /// </summary>
    public const byte RECEIVED_CODE_YES = 1;

    //按钮状态
    public const int STATUS_DOWNLOADED_UNRECEIVED = 0;  //可领奖    橙
    /// <summary>
    /// Shown when the section is not yet local and the reward has not been claimed.
    /// </summary>
    public const int STATUS_NOT_DOWNLOAD_NOT_RECEIVED = 1;
    public const int STATUS_RECEIVED = 2;   //已领取    灰
    public const int STATUS_NOT_DOWNLOAD_RECEIVED = 3;  //立即下载（当对应段资源未下载时）    橙

    public int id;
    public int level;
    public string level_desc;
    public string size_desc;
    public int reward;
    public byte received;

    /// <summary>
    /// Stays STATUS_RECEIVED until CheckStatus, a completed download or a successful claim assigns
    /// a state.
    /// </summary>
    public int status = STATUS_RECEIVED;    //默认值
}
