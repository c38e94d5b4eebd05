/*
 * Runs the game's startup update. On a worker thread it fetches a JSON version record and
 * plain-text file lists over HTTP. From these it chooses a client package download, a diffed
 * resource download or a zip resource download, and Update then streams the chosen files into
 * Resource.S_DIR one chunk per frame. Before each chunk, a resume record (file name, offset, total
 * bytes, file count) is written to PlayerPrefs so a later run can pick up where it stopped. The
 * fields status and statusCode are shared by the worker thread, Update and OnGUI: status picks the
 * next step, while statusCode carries one-shot results that Update turns into dialogs. The
 * expected order is Start, ConnectServer, then DoUpdate to begin downloading; Finish saves the new
 * version and then installs the client or reloads resources.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Text;
using System;

using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using LitJson;

/// <summary>
/// Unity component whose Update and OnGUI act only while Control.gameStatus is the version-check or
/// update phase. Its static fields are shared by every instance and are also written from the
/// CheckVer worker thread.
/// </summary>
public class UpdateManager : MonoBehaviour
{
    //Client URL
    public static string DOWNLOAD_URL;
    /// <summary>
    /// Compared with UpdateUtil.UPDATE_SDK in CheckVer; when they match, a client version mismatch
    /// does not start a client download. Filled from device metadata in Start only when
    /// Config.enableAnySDK is set.
    /// </summary>
    public static int clientUpdateType;
    /// <summary>
    /// Text shown in the dialog when Update receives STATUS_CODE_TIPS_UPDATE_CLIENT.
    /// </summary>
    public static string clientUpdateTips;
    public static string clientUpdateURL;
    //Version
    public string clientVer;
    /// <summary>
    /// Starts from PlayerPrefs, falls back to Config.resourceVer, and is overwritten by
    /// SaveResourceVer. Its dot-separated parts are compared part by part with the server's
    /// res_ver.
    /// </summary>
    public string resourceVer;
    /// <summary>
    /// Both server versions come from the JSON read in CheckVer; Finish persists whichever one
    /// applies to the update that ran.
    /// </summary>
    private string serverClientVer;
    private string serverResourceVer;
    //try upate
    private int status = UpdateUtil.STATUS_CHECK_UPDATE;
    /// <summary>
    /// One-shot result code. GetStatusCode returns it and resets it to STATUS_CODE_NULL, so each
    /// code is handled by Update only once.
    /// </summary>
    private int statusCode = UpdateUtil.STATUS_CODE_NULL;
    /// <summary>
    /// Stays TYPE_NO unless CheckVer, ReadRemoteFilelist or CheckLocalFileLost finds something to
    /// download; TYPE_NO makes the START step finish immediately.
    /// </summary>
    private int updateType = UpdateUtil.TYPE_NO;
    //上次是不是传输错误
    private bool isSendError;
    /// <summary>
    /// Set only when the client version differs, the update type is not UpdateUtil.UPDATE_SDK, and
    /// the platform is not iPhone. In that case the download list holds the single client package.
    /// </summary>
    private bool isUpdateClient = false;
    /// <summary>
    /// Set when the local fl_0.dat is missing. The download list then comes from fl_zip.txt, and
    /// each downloaded file is extracted as a zip archive.
    /// </summary>
    private bool isResourceFullUpdate = false;
    //客户端 包名称
    private string clientFileName;
    //客户端 包大小
    private int clientFileSize;
    //全部文件列表
    private Dictionary<string, MyFileInfo> localFileDict = new Dictionary<string, MyFileInfo>();
    /// <summary>
    /// Keyed by file name. Filled from remote lists, then rebuilt by BuildUpdateFileListInfo to
    /// hold only files that need downloading.
    /// </summary>
    private Dictionary<string, MyFileInfo> serverFileDict = new Dictionary<string, MyFileInfo>();
    //需要更新的文件列表
    private Dictionary<string, string[]> serverFileLists = new Dictionary<string, string[]>();
    //当前下载文件
    private string currentSendFileName;
    //要重传的文件
    private string lastSendFileName;
    //要重传当前文件的位置
    private int lastSendSeek = 0;
    //最大可能的下载容量
    private double sendMaxSize = 0;
    //实际下载容量
    private double currentSendSize = 0;
    //总文件数
    private int maxFileNumber = 0;
    //已下载文件数
    private int currentFileNumber = 0;
    //当前文件索引
    private int currectFileIndex;
    //当前文件读取的位置
    private int currentFileSeek;
    //不完整
    public bool isLocalFileLost = false;
    /// <summary>
    /// Set by CheckLocalFileLost when listed files are missing from disk; Update uses it only to
    /// choose the prompt text.
    /// </summary>
    public bool isLocalFileLostPart = false;

    /// <summary>
    /// Remote folder for resource lists and files, replaced by the JSON field res_dir. URLs take
    /// the form resourceRootDir/android/name.
    /// </summary>
    public string resourceRootDir = "data";

    /// <summary>
    /// Entries parsed from local fl_&lt;n&gt;.dat files; CheckLocalFileLost uses them to find
    /// listed files that are absent from disk.
    /// </summary>
    private List<MyFileInfo> localFileInfoList = new List<MyFileInfo>();
    /// <summary>
    /// Ordered download queue indexed by currectFileIndex; HandlerReqSendFile takes the name of the
    /// current entry from it.
    /// </summary>
    private List<MyFileInfo> serverFileInfoList = new List<MyFileInfo>();

    /// <summary>
    /// Set by DoCheckVer; Update gives up with STATUS_CODE_DELAY_ERROR when a check is still
    /// pending 20 seconds later.
    /// </summary>
    private float startTime;

    /// <summary>
    /// Response stream of the file being downloaded; read one buffer per SEND_FILE step.
    /// </summary>
    private Stream httpStream;
    /// <summary>
    /// Destination file opened by NewFile. UpdateFile closes it when the stream ends or a write
    /// fails.
    /// </summary>
    private FileStream fileStream;
    /// <summary>
    /// Set by UpdateFile when a download must start over; HandlerEndSendFile then requests the same
    /// index again instead of moving on.
    /// </summary>
    private bool isNeedRestartSendFile;
    /// <summary>
    /// Expected MD5 of the client package from the JSON field md5. It is checked only for client
    /// downloads.
    /// </summary>
    private string filemd5;

    public string[] sections = null;
    private string anysdk_channel;

    /// <summary>
    /// Archive path read by the extraction thread. ExtractZipFile joins the previous thread before
    /// changing it, so a running extraction never sees it change.
    /// </summary>
    private string zipName;
    private Thread processThread;
    private Thread extractThread;
    /// <summary>
    /// Set by the extraction thread on any exception; HandlerEndSendFile checks it after the final
    /// join and reports STATUS_CODE_FILE_ERROR.
    /// </summary>
    private bool isExtractError;

    /// <summary>
    /// Reused for every chunk read from httpStream, so each frame reads at most UpdateUtil.MAX_BYTE
    /// bytes.
    /// </summary>
    private byte[] fileBuffer = new byte[UpdateUtil.MAX_BYTE];

    #region Unity Function
    /// <summary>
    /// Base used for the version check. CheckVer replaces it with the JSON download_url, which
    /// HandlerReqSendFile then uses for client package downloads.
    /// </summary>
    public static string REMOTE_URL = "http://172.16.1.6/downloads/clients/";

    /// <summary>
    /// Every archive path passed to ExtractZipFile is recorded here, even names without a .zip
    /// extension. After a client archive is extracted, every recorded path is deleted.
    /// </summary>
    private List<string> zipDelList = new List<string>();

    /// <summary>
    /// Waits for any running extraction, so only one extraction thread exists at a time and callers
    /// see its final isExtractError.
    /// </summary>
    private void JoinExtractThread()
    {
        if (extractThread != null)
        {
            extractThread.Join();
            extractThread = null;
        }
    }

    /// <summary>
    /// Called for each finished file during a full resource update. The path is always queued for
    /// deletion, but a thread is started only for names containing .zip or .ZIP.
    /// </summary>
    private void ExtractZipFile(string name)
    {
        JoinExtractThread();
        zipName = Resource.S_DIR + name;
        zipDelList.Add(zipName);
        if (name.Contains(".zip") || name.Contains(".ZIP"))
        {
            extractThread = new Thread(ExtractZipFile);
            extractThread.Start();
        }
    }

    /// <summary>
    /// Worker-thread body. It writes each zip entry over any existing file under Resource.S_DIR and
    /// then deletes the archive. An exception stops the whole extraction and is only recorded in
    /// isExtractError.
    /// </summary>
    private void ExtractZipFile()
    {
        try
        {
            FileStream ins = File.OpenRead(zipName);
            ZipInputStream zis = new ZipInputStream(ins);
            ZipEntry ze = zis.GetNextEntry();
            while (ze != null)
            {
                string file = Resource.S_DIR + ze.Name;
                // Entries that are directories, or whose path resolves outside Resource.S_DIR (for
                // example through "../"), are skipped rather than written.
                if (ze.IsFile && IsInsideDir(Resource.S_DIR, file))
                {
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                    byte[] data = new byte[4096];
                    FileStream outs = File.Create(file);
                    ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(zis, outs, data);
                    outs.Close();
                    Thread.Sleep(50);
                }
                ze = zis.GetNextEntry();
            }
            ze = null;
            ins.Close();
            zis.Close();
            File.Delete(zipName);
            // An archive whose path contains "client" also deletes every archive recorded in
            // zipDelList, after a one-second pause.
            if (zipName.Contains("client"))
            {
                Thread.Sleep(1000);
                foreach (string name in zipDelList)
                {
                    File.Delete(name);
                }
            }

        }
        catch (Exception)
        {
            isExtractError = true;
        }
    }

    /// <summary>
    /// Compares absolute normalized paths with an ordinal prefix test. Example: base "/a/res" and
    /// path "/a/res/../x" resolve to "/a/res/" and "/a/x", so the result is false. An empty base
    /// means the current directory.
    /// </summary>
    private static bool IsInsideDir(string baseDir, string path)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        // The trailing separator keeps a sibling such as "/a/res2/f" from matching the root
        // "/a/res".
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string full = Path.GetFullPath(path);
        return full.StartsWith(root, StringComparison.Ordinal);
    }


    private static string CHECK_UPDATE_STRING = "正在检查更新...";

    /// <summary>
    /// Versions saved by earlier updates take precedence over the build's Config values.
    /// PlayerPrefs.GetString returns an empty string for a missing key, which the empty checks
    /// below cover.
    /// </summary>
    void Start()
    {
        clientVer = ReadVer("clientVer");
        resourceVer = ReadVer("resourceVer");
        if (clientVer == null || clientVer == string.Empty)
        {
            clientVer = Config.ver;
        }
        if (resourceVer == null || resourceVer == string.Empty)
        {
            resourceVer = Config.resourceVer;
        }
        status = UpdateUtil.STATUS_CHECK_UPDATE;
        statusCode = UpdateUtil.STATUS_CODE_NULL;
        updateType = UpdateUtil.TYPE_NO;
        if (Config.enableAnySDK)
        {
            // int.Parse throws here if the UpdateType metadata value is not an integer.
            clientUpdateType = int.Parse(DeviceInterface.GetMetaData("UpdateType"));
            clientUpdateTips = DeviceInterface.GetMetaData("UpdateTips");
            clientUpdateURL = DeviceInterface.GetMetaData("UpdateURL");
        }
    }
    #endregion

    #region interface

    public void ConnectServer()
    {
        DoCheckVer();
    }

    /// <summary>
    /// Resets the timeout clock, points DOWNLOAD_URL back at REMOTE_URL, and then runs CheckVer on
    /// a new thread so the network wait does not block the frame.
    /// </summary>
    private void DoCheckVer()
    {
        startTime = Time.realtimeSinceStartup;
        // The check and the resource files are fetched from the update server the settings name.
        DOWNLOAD_URL = REMOTE_URL;
        if (Config.enableAnySDK)
        {
            // The channel ID is read here on the calling thread, and CheckVer later uses the
            // stored value.
            anysdk_channel = DeviceInterface.AnySDK_GetChannelID();
        }
        processThread = new Thread(new ThreadStart(CheckVer));
        processThread.Start();
    }


    /// <summary>
    /// Worker-thread step that ends by setting status to STATUS_START, which Update picks up. If
    /// the version request fails, RequestFile sets status to COMPLETE with a network error code,
    /// and nothing else here runs.
    /// </summary>
    private void CheckVer()
    {
        string filename = "version(" + Config.ver + ").txt";
        string channel = Config.CHANNEL_ID + "";
        if (Config.enableAnySDK)
        {
            channel = anysdk_channel;
        }
        Stream sr = null;
        string url = null;
        string platform = "android";
        platform = "android";
        url = "client/" + platform + "/" + channel + "/" + filename;
        sr = RequestFile(url, 0, 0);
        if (sr != null)
        {
            JsonData o = JsonMapper.ToObject(GetRemoteFileInfo(sr));
            serverClientVer = (string)o["client_ver"];
            serverResourceVer = (string)o["res_ver"];
            clientFileName = (string)o["file_name"];
            clientFileSize = int.Parse((string)o["file_size"]);
            filemd5 = (string)o["md5"];
            REMOTE_URL = (string)o["download_url"];
            resourceRootDir = (string)o["res_dir"];
            sections = UpdateUtil.HandleSectionsString((string)o["sections"]);
            // A client version mismatch takes priority, so resources are compared only when the
            // client versions match.
            if (!clientVer.Equals(serverClientVer))
            {
                if (clientUpdateType != UpdateUtil.UPDATE_SDK)
                {
                    if (Application.platform != RuntimePlatform.IPhonePlayer)
                    {
                        isUpdateClient = true;
                        sendMaxSize = clientFileSize;
                        maxFileNumber = 1;
                        serverFileInfoList.Add(new MyFileInfo(clientFileName, "0", clientFileSize));
                    }
                    // Set even on iPhone, where no download is queued; DoUpdate then goes straight
                    // to InstallClient.
                    updateType = UpdateUtil.TYPE_CLIENT;
                }
            }
            else if (!resourceVer.Equals(serverResourceVer))
            {
                // Part i of a dotted version belongs to file list fl_i. Example: local "1.2.3",
                // server "1.3.3" and local lists fl_0 and fl_1 give needUpdateList ["1"]. A part
                // whose local list is absent is never compared.
                List<string> clientList = new List<string>(resourceVer.Split('.'));
                List<string> serverList = new List<string>(serverResourceVer.Split('.'));                
                List<string> localList = GetLocalFileListNums();//依靠这个来判断
                List<string> needUpdateList = new List<string>();
                bool needUpdate = false;
                // With no fl_* files in client/, list 0 is requested, and ReadSingleFile then
                // finds fl_0.dat missing and switches to a full update.
                if (localList.Count > 0)
                {
                    for (int i = 0; i < clientList.Count; i++)
                    {
                        if (localList.Contains(i + ""))
                        {
                            if (clientList[i] != serverList[i])
                            {
                                needUpdate = true;
                                needUpdateList.Add(i + "");
                            }
                        }
                    }
                }
                else
                {
                    needUpdate = true;
                    needUpdateList.Add("0");
                }
                // If the changed parts have no local lists, the new version is stored at once,
                // because nothing will be downloaded for it.
                if (!needUpdate)
                {
                    SaveResourceVer(serverResourceVer);
                }
                // Local lists must be read before remote ones: a missing fl_0.dat sets
                // isResourceFullUpdate, which ReadRemoteFilelist uses to fetch fl_zip.txt instead
                // of the indexed lists.
                ReadLocalFilelist(needUpdateList);
                ReadRemoteFilelist(needUpdateList);
            }
            // The on-disk check runs even when the versions match, so deleted resource files are
            // downloaded again.
            if (!isUpdateClient && !isResourceFullUpdate)
            {
                CheckLocalFileLost();
            }
            status = UpdateUtil.STATUS_START;
            sr.Close();
            sr = null;
        }
    }

    /// <summary>
    /// Collects the text between the first "_" and the first "." of each client/fl_* file name
    /// without duplicates. For example, "fl_3.dat" gives "3".
    /// </summary>
    public List<string> GetLocalFileListNums()
    {
        List<string> list = new List<string>();
        DirectoryInfo root = new DirectoryInfo(Resource.S_DIR + "client/");
        foreach (FileInfo f in root.GetFiles())
        {
            if (f.Name.StartsWith("fl_"))
            {
                int begin = f.Name.IndexOf("_");
                int end = f.Name.IndexOf('.');
                string listNum = f.Name.Substring(begin + 1, end - begin - 1);
                if (!list.Contains(listNum))
                {
                    list.Add(listNum);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Returns true when Resource.S_DIR or any of the fixed subfolders listed below does not exist.
    /// </summary>
    private bool CheckDir()
    {
        bool anyDirMissing = false;
        if (!Directory.Exists(Resource.S_DIR))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "ef/"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "ef/cm"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "ef/sk"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "au/"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "au/ui"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "i/"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "sc/"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "sc/m"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "a/"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "d/"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "o/"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "s/"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "client/"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "bt/"))
        {
            anyDirMissing = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "sk/"))
        {
            anyDirMissing = true;
        }
        return anyDirMissing;
    }

    private string ReadVer(string name)
    {
        return PlayerPrefs.GetString(name);
    }

    private void SaveClientVer(string v)
    {
        PlayerPrefs.SetString("clientVer", v);
        clientVer = v;
    }

    public void SaveResourceVer(string v)
    {
        PlayerPrefs.SetString("resourceVer", v);
        resourceVer = v;
    }

    /// <summary>
    /// These getters read the resume record written by SaveReveiceFileInfo; a missing key reads as
    /// an empty string or 0.
    /// </summary>
    private string GetRestartFile()
    {
        return PlayerPrefs.GetString("SendFile");
    }
    private int GetFileSeek()
    {
        return PlayerPrefs.GetInt("SendFileSeek");
    }
    private double GetLastSendSize()
    {
        return PlayerPrefs.GetInt("SendSize");
    }
    private int GetLastFileNumber()
    {
        return PlayerPrefs.GetInt("FileNumber");
    }

    /// <summary>
    /// Percentage of bytes received, capped at 100 because the received total can exceed the
    /// expected size.
    /// </summary>
    public float GetCurrentSend100()
    {
        float result = (float)(GetCurrentSendSize() / (GetMaxSendSize()) * 100);
        if (result > 100)
        {
            result = 100;
        }
        return result;
    }

    /// <summary>
    /// Also clamps the field itself, so later calls see the capped value. Example: 5242880 bytes
    /// gives "5.00".
    /// </summary>
    public string GetCurrentSendSizeString()
    {
        if (currentSendSize > sendMaxSize)
        {
            currentSendSize = sendMaxSize;
        }
        return (currentSendSize / (1024.0 * 1024.0)).ToString("f2");
    }

    public double GetCurrentSendSize()
    {
        return currentSendSize;
    }

    public string GetMaxSendSizeString()
    {
        return (sendMaxSize / (1024.0 * 1024.0)).ToString("f2");
    }

    public double GetMaxSendSize()
    {
        return sendMaxSize;
    }

    public int GetCurrentFileNum()
    {
        return currentFileNumber;
    }

    public int GetMaxFileNum()
    {
        return maxFileNumber;
    }

    public string GetCurrentSendFile()
    {
        return currentSendFileName;
    }

    /// <summary>
    /// Persists progress as the resume record. The size is stored as an int, and Finish clears the
    /// record by writing all zeros.
    /// </summary>
    private void SaveReveiceFileInfo(string file, int seek, double size, int number)
    {
        PlayerPrefs.SetString("SendFile", file);
        PlayerPrefs.SetInt("SendFileSeek", seek);
        PlayerPrefs.SetInt("SendSize", (int)size);
        PlayerPrefs.SetInt("FileNumber", number);
    }

    /// <summary>
    /// Loads the resume record before downloading. An all-zero record means no interrupted
    /// download. Otherwise isSendError makes NewFile keep the partial file and UpdateFile seek into
    /// it.
    /// </summary>
    private void RestoreReveiceFileInfo()
    {
        lastSendFileName = GetRestartFile();
        lastSendSeek = GetFileSeek();
        currentSendSize = GetLastSendSize();
        currentFileNumber = GetLastFileNumber();
        if (lastSendSeek == 0 && currentSendSize == 0 && currentFileNumber == 0)
        {
            //ignore
            return;
        }
        isSendError = true;
        // A resource download restarts the interrupted file from its first byte: its received
        // bytes are taken off the total and its index is found by name. Example: 5000000 total and
        // offset 200000 leave 4800000, with an offset of 0.
        if (!isUpdateClient)
        {
            currentSendSize -= lastSendSeek;
            lastSendSeek = 0;
            currectFileIndex = -1;
            if (serverFileInfoList != null)
                for (int i = 0; i < serverFileInfoList.Count; i++)
                {
                    if (serverFileInfoList[i].name.Equals(lastSendFileName))
                    {
                        currectFileIndex = i;
                        break;
                    }
                }
            if (currectFileIndex < 0)
            {
                currectFileIndex = 0;//删文件没成功
                lastSendSeek = 0;
                currentSendSize = 0;
                //如果断掉是刚删完文件就断掉的话 就可能找不到这个文件 所以要重下载
            }
        }
        else
        {
            // The client package is the only queued file, so it keeps lastSendSeek and resumes
            // from there with an HTTP range request.
            currectFileIndex = 0;
        }

        currentFileSeek = lastSendSeek;
    }

    #endregion

    public void InstallClient()
    {
        DeviceInterface.InstallClient(Resource.S_DIR + "client/" + clientFileName);
        Control.QuitGame();
    }

    /// <summary>
    /// Uses the package name saved by Finish, so it works in a later session where clientFileName
    /// was never set.
    /// </summary>
    public void InstallAPK()
    {
        DeviceInterface.InstallClient(Resource.S_DIR + "client/" + PlayerPrefs.GetString("clientFileName"));
        Control.QuitGame();
    }

    /// <summary>
    /// Releases the lists and dictionaries by setting them to null. After this call, any method
    /// that touches them throws, so it must come after the last use.
    /// </summary>
    private void Free()
    {
        serverFileDict.Clear();
        serverFileDict = null;

        localFileDict.Clear();
        localFileDict = null;

        serverFileInfoList.Clear();
        serverFileInfoList = null;

        localFileInfoList.Clear();
        localFileInfoList = null;

        serverFileLists.Clear();
        serverFileLists = null;

        fileBuffer = null;

        if (httpStream != null)
        {
            httpStream.Close();
            httpStream = null;
        }

        processThread = null;
    }

    /// <summary>
    /// Clears the resume record before saving versions, so the next start does not resume a
    /// download that already finished.
    /// </summary>
    private void Finish()
    {
        statusCode = UpdateUtil.STATUS_CODE_FINISH;
        Free();
        SaveReveiceFileInfo(string.Empty, 0, 0, 0);
        if (isUpdateClient)
        {
            SaveClientVer(serverClientVer);
            PlayerPrefs.SetString("updateClientVer", serverClientVer);
            PlayerPrefs.SetString("clientFileName", clientFileName);
            InstallClient();
        }
        else
        {
            SaveResourceVer(serverResourceVer);
            // For a resource update, the new version is saved and asset folders and resource names
            // are reloaded so the new files are used.
            Control.InitAssetDir();
            Resource.LoadAllResourcesNameFromDat();
        }
    }

    public int GetStatusCode()
    {
        int errcode = statusCode;
        statusCode = UpdateUtil.STATUS_CODE_NULL;
        return errcode;
    }

    public int GetStatus()
    {
        return status;
    }

    public void SetStatus(int s)
    {
        status = s;
    }

    /// <summary>
    /// Draws during the check and update phases only. While checking, the label blinks: it is
    /// visible for 250 ms of every 500 ms.
    /// </summary>
    void OnGUI()
    {
        if (Control.gameStatus == Control.STATUS_UPDATEVER || Control.gameStatus == Control.STATUS_CHECKVER)
        {
            GUI.matrix = GUIManager.gui_matrix;
            if (Control.gameStatus == Control.STATUS_CHECKVER)
            {
                Graphics.DrawLogoImage();
                if (Utils.GetSystemMillisecond() % 500 < 250)
                {
                    MyGUI.Label(new Rect(0, 0, Screen.width, Screen.height), CHECK_UPDATE_STRING, CommonText.str30middleStyles[10]);
                }
            }
            else if (Control.gameStatus == Control.STATUS_UPDATEVER)
            {
                // The progress bar appears only after the first bytes are counted, and the
                // percentage label is hidden once status is COMPLETE.
                if (currentSendSize > 0)
                {
                    GUI.Label(new Rect(2, Screen.height - 38 * Utils.scaleY, 300 * Utils.scaleX, 30 * Utils.scaleY), string.Format("下载：{0}M / {1}M", GetCurrentSendSizeString(), GetMaxSendSizeString()), CommonText.str20leftStyles[0]);
                    float value = GetCurrentSend100();
                    Rect displayRect = new Rect(183, 357, 914, 25);
                    Rect scaleRect = new Rect(208, 361, 865, 11);
                    Rect colorRect = new Rect(113, 236, 176, 160);
                    Graphics.DrawProcessingBar(displayRect, scaleRect, colorRect, value, 100);
                    if (GetStatus() != UpdateUtil.STATUS_COMPLETE)
                    {
                        GUI.Label(new Rect(Screen.width - 80 * Utils.scaleX, Screen.height - 38 * Utils.scaleY, 80 * Utils.scaleX, 30 * Utils.scaleY), ((int)value) + "%", CommonText.str20leftStyles[0]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each frame, this turns the one-shot status code into a dialog or phase change, then advances
    /// the download state machine by one step.
    /// </summary>
    void Update()
    {
        if (Control.gameStatus != Control.STATUS_CHECKVER && Control.gameStatus != Control.STATUS_UPDATEVER)
        {
            return;
        }
        if (Control.gameStatus == Control.STATUS_CHECKVER)
        {
            if (GetStatus() == UpdateUtil.STATUS_START)
            {
                Control.gameStatus = Control.STATUS_UPDATEVER;
            }
            else
            {
                int errcode = GetStatusCode();
                // Codes at or below STATUS_CODE_ERROR are treated as failures of the version
                // check.
                if (errcode <= UpdateUtil.STATUS_CODE_ERROR)
                {
                    InstallUpdateErrorQuestion q = new InstallUpdateErrorQuestion(errcode);
                    ShowInfoGUI gui = new ShowInfoGUI("检测更新失败(" + errcode + ")");
                    gui.SetGUIEvent(q);
                    Control.guiManager.OpenGUI(gui);
                }
            }
        }
        else if (Control.gameStatus == Control.STATUS_UPDATEVER)
        {
            int errcode = GetStatusCode();
            string err = null;
            bool isErr = false;
            if (errcode == UpdateUtil.STATUS_CODE_FILE_ERROR)
            {
                err = "更新失败！手机容量不足或者储存卡错误！";
                isErr = true;
            }
            else if (errcode == UpdateUtil.STATUS_CODE_DELAY_ERROR)
            {
                err = "更新失败！网络连接超时！";
                isErr = true;
            }
            else if (errcode == UpdateUtil.STATUS_CODE_NETWORK_ERROR)
            {
                err = "更新失败，不能获取版本信息！";
                isErr = true;
            }
            else if (errcode == UpdateUtil.STATUS_CODE_REQUIRE_ERROR)
            {
                err = "更新失败，请求文件不存在！";
                isErr = true;
            }
            else if (errcode == UpdateUtil.STATUS_CODE_TIPS_UPDATE_CLIENT)
            {
                UpdateClientResourceQuestion q = new UpdateClientResourceQuestion(true);
                ShowInfoGUI gui = new ShowInfoGUI(clientUpdateTips);
                gui.SetGUIEvent(q);
                Control.guiManager.OpenGUI(gui);
            }
            else if (errcode == UpdateUtil.STATUS_CODE_TIPS_UPDATE_RESOURCE)
            {
                UpdateClientResourceQuestion q = new UpdateClientResourceQuestion(false);
                string content = null;
                if (isLocalFileLostPart)
                {
                    content = "游戏资源不完整，需要更新资源！";
                }
                else if (isLocalFileLost)
                {
                    content = "游戏资源不完整，需要更新资源！";
                }
                else
                {
                    content = "发现新版本资源，请更新！";
                }
                ShowInfoGUI gui = new ShowInfoGUI(content);
                gui.SetGUIEvent(q);
                Control.guiManager.OpenGUI(gui);
            }
            else if (errcode == UpdateUtil.STATUS_CODE_FINISH)
            {
                Control.gameStatus = Control.STATUS_LOGO;
            }

            if (isErr)
            {
                InstallUpdateErrorQuestion q = new InstallUpdateErrorQuestion(errcode);
                ShowInfoGUI gui = new ShowInfoGUI(err);
                gui.SetGUIEvent(q);
                Control.guiManager.OpenGUI(gui);
            }
        }

        if (status == UpdateUtil.STATUS_CHECK_UPDATE)
        {
            // A check still pending 20 seconds after DoCheckVer is reported as a timeout, even if
            // the worker thread finishes later.
            if (Time.realtimeSinceStartup - startTime > 20)
            {
                statusCode = UpdateUtil.STATUS_CODE_DELAY_ERROR;
                status = UpdateUtil.STATUS_COMPLETE;
            }
        }
        else if (status == UpdateUtil.STATUS_START)
        {
            // Status is set to COMPLETE first, so this branch runs only once and waits for
            // DoUpdate to set STATUS_REQ_FILE.
            status = UpdateUtil.STATUS_COMPLETE;
            if (updateType != UpdateUtil.TYPE_NO)
            {
                RestoreReveiceFileInfo();

                if (updateType == UpdateUtil.TYPE_CLIENT)
                {
                    statusCode = UpdateUtil.STATUS_CODE_TIPS_UPDATE_CLIENT;
                }
                else if (updateType == UpdateUtil.TYPE_RESOURCE)
                {
                    statusCode = UpdateUtil.STATUS_CODE_TIPS_UPDATE_RESOURCE;
                }
            }
            else
            {
                statusCode = UpdateUtil.STATUS_CODE_FINISH;
                Free();
            }
        }
        else if (status == UpdateUtil.STATUS_REQ_FILE)
        {
            HandlerReqSendFile();
        }
        else if (status == UpdateUtil.STATUS_SEND_FILE)
        {
            HandlerSendFileData();
        }
        else if (status == UpdateUtil.STATUS_WAIT_DATA)
        {
            status = UpdateUtil.STATUS_SEND_FILE;
        }
        else if (status == UpdateUtil.STATUS_SEND_FINISH)
        {
            HandlerEndSendFile();
        }
        else if (status == UpdateUtil.STATUS_COMPLETE)
        {
        }
    }

    /// <summary>
    /// Opens the target file and the HTTP stream for the entry at currectFileIndex. A nonzero
    /// lastSendSeek turns the request into a ranged resume from that byte.
    /// </summary>
    private void HandlerReqSendFile()
    {
        //request file by server
        string url = null;
        int start = 0;
        int end = 0;
        currentSendFileName = serverFileInfoList[currectFileIndex].name;
        // The target path must resolve inside Resource.S_DIR. Otherwise the update stops with
        // STATUS_CODE_REQUIRE_ERROR before any file is created.
        if (!IsInsideDir(Resource.S_DIR, Resource.S_DIR + (isUpdateClient ? "client/" + clientFileName : currentSendFileName)))
        {
            ErrorSendFile(currentSendFileName);
            return;
        }
        if (lastSendSeek > 0)
        {
            start = lastSendSeek;
            end = serverFileInfoList[currectFileIndex].size;
        }
        if (isUpdateClient)
        {
            NewFile("client/" + clientFileName);
            // Client package URLs use Config.CHANNEL_ID and the download_url base, unlike the
            // version request, which may use the AnySDK channel.
            url = "client/android/" + Config.CHANNEL_ID + "/" + currentSendFileName;
            if (!DOWNLOAD_URL.Equals(REMOTE_URL))
            {
                DOWNLOAD_URL = REMOTE_URL;
            }
            httpStream = RequestFile(url, start, end);
        }
        else
        {
            NewFile(currentSendFileName);
            url = resourceRootDir + "/android/" + currentSendFileName;
            httpStream = RequestFile(url, start, end);
        }
        status = UpdateUtil.STATUS_SEND_FILE;
    }

    /// <summary>
    /// If RequestFile failed, httpStream is null, so the read below throws and the failure is
    /// reported through ErrorSendFile.
    /// </summary>
    private void HandlerSendFileData()
    {
        int len = 0;
        try
        {
            len = httpStream.Read(fileBuffer, 0, UpdateUtil.MAX_BYTE);
        }
        catch (System.Exception)
        {
            ErrorSendFile(currentSendFileName);
            return;
        }
        // Stream.Read returns 0 only at the end of the stream, so a zero length marks the file as
        // complete.
        bool isEnd = (len > 0) ? false : true;
        UpdateFile(fileBuffer, len, isEnd);
        // UpdateFile sets COMPLETE when a write fails; returning here keeps that state from being
        // overwritten.
        if (status == UpdateUtil.STATUS_COMPLETE)
        {
            return;
        }
        if (!isEnd)
        {
            status = UpdateUtil.STATUS_WAIT_DATA;
        }
        else
        {
            status = UpdateUtil.STATUS_SEND_FINISH;
        }
    }

    /// <summary>
    /// Retries the same index if UpdateFile flagged a bad file. Otherwise it moves to the next
    /// entry, and after the last one it waits for extraction, saves the lists and calls Finish.
    /// </summary>
    private void HandlerEndSendFile()
    {
        if (isNeedRestartSendFile)
        {
            isNeedRestartSendFile = false;
            status = UpdateUtil.STATUS_REQ_FILE;
            return;
        }
        if (isResourceFullUpdate)
        {
            ExtractZipFile(currentSendFileName);
        }
        currectFileIndex++;
        status = UpdateUtil.STATUS_REQ_FILE;
        if (currectFileIndex >= serverFileInfoList.Count)
        {
            status = UpdateUtil.STATUS_COMPLETE;
            // The last archive may still be extracting, so the join must come before
            // isExtractError is read.
            JoinExtractThread();
            if (isExtractError)
            {
                statusCode = UpdateUtil.STATUS_CODE_FILE_ERROR;
                return;
            }
            SaveFileInfoList();
            Finish();
        }
    }

    /// <summary>
    /// Deletes each locally listed file whose name is not a key of serverFileDict, ignoring
    /// failures to delete.
    /// </summary>
    private void HandlerDelFile()
    {
        if (localFileInfoList == null)
        {
            return;
        }
        for (int i = 0; i < localFileInfoList.Count; i++)
        {
            string name = localFileInfoList[i].name;
            if (!serverFileDict.ContainsKey(name))
            {
                string localFilePath = Resource.S_DIR + name;
                try
                {
                    File.Delete(localFilePath);
                }
                catch (System.Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Without a resume flag, an existing file is deleted and recreated so stale bytes are not
    /// kept. With the flag, the partial file is kept for UpdateFile to seek into.
    /// </summary>
    private void NewFile(string name)
    {
        string f = Resource.S_DIR + name;
        if (!File.Exists(f))
        {
            File.Create(f).Close();
        }
        else if (!isSendError)
        {
            File.Delete(f);
            File.Create(f).Close();
        }
        fileStream = File.OpenWrite(f);
    }

    /// <summary>
    /// Writes one chunk and advances the per-file offset and the total. When the stream ends, it
    /// checks the file and either counts it or flags a restart.
    /// </summary>
    private void UpdateFile(byte[] data, int len, bool isend)
    {
        if (isSendError)
        {
            isSendError = false;
            fileStream.Seek(lastSendSeek, SeekOrigin.Begin);
            lastSendSeek = 0;
        }
        // The record is saved before the write, so it holds the progress up to the previous chunk;
        // an interruption then loses at most this chunk.
        SaveReveiceFileInfo(currentSendFileName, currentFileSeek, currentSendSize, currentFileNumber);
        if (len > 0)
        {
            try
            {
                fileStream.Write(data, 0, len);
                currentFileSeek = currentFileSeek + len;
                currentSendSize += len;
            }
            catch (System.Exception)
            {
                fileStream.Flush();
                fileStream.Close();
                statusCode = UpdateUtil.STATUS_CODE_FILE_ERROR;
                status = UpdateUtil.STATUS_COMPLETE;
            }
        }
        // A client package larger than its expected size is treated as corrupt. All counters reset
        // and a restart is flagged, which HandlerEndSendFile acts on once the stream ends.
        if (isUpdateClient && currentSendSize > sendMaxSize)
        {
            SaveReveiceFileInfo(string.Empty, 0, 0, 0);
            currentFileSeek = 0;
            currentSendSize = 0;
            currentFileNumber = 0;
            isNeedRestartSendFile = true;
            Control.guiManager.OpenGUI(new TipsInfoGUI("网络不稳定导致下载文件损坏，需要重新下载！"));
            return;
        }
        if (isend)
        {
            fileStream.Flush();
            fileStream.Close();
            fileStream = null;
            bool fileMD5CheckBad = false;
            // An exception while computing the MD5, or a null result, leaves the file counted as
            // good.
            if (isUpdateClient)
            {
                try
                {
                    string localClientMd5 = Utils.GetFileMD5(Resource.S_DIR + "client/" + clientFileName);
                    if (localClientMd5 != null)
                        fileMD5CheckBad = filemd5.Equals(localClientMd5) ? false : true;
                }
                catch (System.Exception)
                {
                }
            }

            // Example: a listed size of 1000 with 900 bytes written triggers a retry and takes 900
            // off the total. For the client package the total goes back to 0 and the resume record
            // is cleared.
            if ((serverFileInfoList[currectFileIndex].size != currentFileSeek) || fileMD5CheckBad)
            {
                isNeedRestartSendFile = true;
                currentSendSize -= currentFileSeek;
                if (isUpdateClient)
                {
                    currentSendSize = 0;
                    SaveReveiceFileInfo(string.Empty, 0, 0, 0);
                    Control.guiManager.OpenGUI(new TipsInfoGUI("网络不稳定导致下载文件损坏，需要重新下载！"));
                }
            }
            else
            {
                currentFileNumber++;
            }
            currentFileSeek = 0;
        }
    }

    /// <summary>
    /// Closes any open destination file and stops the update with STATUS_CODE_REQUIRE_ERROR.
    /// </summary>
    private void ErrorSendFile(string name)
    {
        if (fileStream != null)
        {
            fileStream.Flush();
            fileStream.Close();
            fileStream = null;
        }
        statusCode = UpdateUtil.STATUS_CODE_REQUIRE_ERROR;
        status = UpdateUtil.STATUS_COMPLETE;
    }

    //-----------------------------------------------
    private string GetRemoteFileInfo(Stream sr)
    {
        MemoryStream buffer = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(buffer);
        byte[] data = new byte[4096];
        int len = sr.Read(data, 0, data.Length);
        while (len > 0)
        {
            Thread.Sleep(20);
            bw.Write(data, 0, len);
            len = sr.Read(data, 0, data.Length);
        }
        string s = Encoding.GetEncoding("utf-8").GetString(buffer.ToArray());
        bw.Close();
        buffer.Close();
        data = null;
        return s;
    }

    /// <summary>
    /// Keeps the server entries whose name is absent locally or whose MD5 differs. It then
    /// recomputes the dictionary, byte total and file count from those entries alone, replacing the
    /// header totals added by RequestSingleFile. Example: three listed files with one unchanged
    /// leave two files. Returns false when nothing needs downloading.
    /// </summary>
    private bool BuildUpdateFileListInfo()
    {
        if (isResourceFullUpdate)
        {
            return true;
        }
        List<MyFileInfo> list = new List<MyFileInfo>();
        for (int i = 0; i < serverFileInfoList.Count; i++)
        {
            string name = serverFileInfoList[i].name;
            if (localFileDict.ContainsKey(name))
            {
                string md5 = localFileDict[name].md5;
                if (!serverFileInfoList[i].md5.Equals(md5))
                {
                    list.Add(serverFileInfoList[i]);
                }
            }
            else
            {
                list.Add(serverFileInfoList[i]);
            }
        }
        serverFileDict.Clear();
        serverFileInfoList = list;
        list = null;
        sendMaxSize = 0;
        for (int i = 0; i < serverFileInfoList.Count; i++)
        {
            serverFileDict.Add(serverFileInfoList[i].name, serverFileInfoList[i]);
            sendMaxSize += serverFileInfoList[i].size;
        }
        maxFileNumber = serverFileInfoList.Count;
        if (maxFileNumber < 1)
        {
            return false;
        }
        return true;
    }

    private void ReadRemoteFilelist(List<string> needUpdateList)
    {
        string updateUrl = null;
        string platform = "android";
        platform = "android";
        // A full update downloads the archives named in fl_zip.txt and is always treated as a
        // resource update.
        if (isResourceFullUpdate)
        {
            updateUrl = resourceRootDir + "/" + platform + "/fl_zip.txt";
            RequestSingleFile(updateUrl);
            updateType = UpdateUtil.TYPE_RESOURCE;
        }
        else
        {
            foreach (string fileIndex in needUpdateList)
            {
                updateUrl = resourceRootDir + "/" + platform + "/fl_" + fileIndex + ".txt";
                RequestSingleFile(updateUrl, fileIndex);
            }
            if (BuildUpdateFileListInfo())
            {
                updateType = UpdateUtil.TYPE_RESOURCE;
            }
        }
    }

    private void RequestSingleFile(string filename, string file = "")
    {
        Stream sr = RequestFile(filename, 0, 0);
        if (sr != null)
        {
            StringReader updateStr = new StringReader(GetRemoteFileInfo(sr));
            string value_1 = updateStr.ReadLine();
            maxFileNumber += int.Parse(value_1);
            string value_2 = updateStr.ReadLine();
            sendMaxSize += int.Parse(value_2);
            int maxSize = int.Parse(value_1) * 3 + 2;
            string[] lineArry = new string[maxSize];
            lineArry[0] = value_1;
            lineArry[1] = value_2;
            for (int i = 2; i < maxSize; i += 3)
            {
                string name = updateStr.ReadLine();
                string md5 = updateStr.ReadLine();
                string size = updateStr.ReadLine();
                lineArry[i] = name;
                lineArry[i + 1] = md5;
                lineArry[i + 2] = size;
                MyFileInfo info = new MyFileInfo(name, md5, int.Parse(size));
                serverFileInfoList.Add(info);
                // Dictionary.Add throws if the same name appears twice across the lists read in
                // one run.
                serverFileDict.Add(name, info);
            }
            updateStr.Close();
            updateStr = null;
            sr.Close();
            sr = null;
            if (!file.Equals(string.Empty))
            {
                serverFileLists.Add(file, lineArry);
            }
        }
    }

    private void ReadLocalFilelist(List<string> needUpdateList)
    {
        foreach (string fileIndex in needUpdateList)
        {
            ReadSingleFile(Resource.S_DIR + "client/fl_" + fileIndex + ".dat", fileIndex);
        }
    }

    /// <summary>
    /// Reads a local .dat in the same three-line layout from the third line onward, skipping
    /// entries already present. A missing fl_0.dat means no base list exists and triggers a full
    /// update.
    /// </summary>
    private void ReadSingleFile(string localfile, string fileIndex)
    {
        if (File.Exists(localfile))
        {
            string[] localFilelist = File.ReadAllLines(localfile);
            int i = 2;
            int max = int.Parse(localFilelist[0]);
            for (; i < localFilelist.Length; i += 3)
            {
                string fileName = localFilelist[i];
                string md5 = localFilelist[i + 1];
                int size = int.Parse(localFilelist[i + 2]);
                MyFileInfo fileInfo = new MyFileInfo(fileName, md5, size);
                if (!localFileInfoList.Contains(fileInfo))
                {
                    localFileInfoList.Add(fileInfo);
                }
                if (!localFileDict.ContainsKey(fileName))
                {
                    localFileDict.Add(fileName, fileInfo);
                }
            }
        }
        else if (fileIndex == "0")
        {
            isResourceFullUpdate = true;
        }
    }

    private List<string> allDirsList = new List<string>();
    private Dictionary<string, string> allFilesDict = new Dictionary<string, string>();

    /// <summary>
    /// Finds files named in the local lists that are missing from disk and queues them using the
    /// local MD5 and size, adding their sizes to the totals. With no fl_0.dat, it queues the full
    /// zip update instead.
    /// </summary>
    private void CheckLocalFileLost()
    {
        // Lists every subdirectory below Resource.S_DIR recursively; the root itself is not added.
        GetAllDir(Resource.S_DIR);
        isLocalFileLost = false;
        isLocalFileLostPart = false;
        List<string> list = GetLocalFileListNums();
        if (!list.Contains("0"))
        {
            list.Add("0");
        }
        ReadLocalFilelist(list);
        if (isResourceFullUpdate)
        {
            List<string> listNums = new List<string>();
            listNums.Add("0");
            ReadRemoteFilelist(listNums);
            isLocalFileLost = true;
        }
        else
        {
            for (int i = 0; i < allDirsList.Count; i++)
            {
                string[] tempStr = Directory.GetFiles(allDirsList[i]);
                for (int j = 0; j < tempStr.Length; j++)
                {
                    // Turns each path into a name relative to Resource.S_DIR with forward slashes,
                    // so it matches the names in the lists.
                    string t = tempStr[j].Replace(Resource.S_DIR, string.Empty);
                    t = t.Replace("\\", "/");
                    allFilesDict.Add(t, t);
                }
            }
            List<int> needDownloadIndex = new List<int>();
            for (int j = 0; j < localFileInfoList.Count; j++)
            {
                if (!allFilesDict.ContainsKey(localFileInfoList[j].name))
                {
                    sendMaxSize += localFileInfoList[j].size;
                    maxFileNumber++;
                    needDownloadIndex.Add(j);
                }
            }

            allDirsList.Clear();
            allDirsList = null;
            allFilesDict.Clear();
            allFilesDict = null;

            if (needDownloadIndex.Count < 1)
            {
                needDownloadIndex.Clear();
                needDownloadIndex = null;
                return;
            }
            isLocalFileLostPart = true;
            foreach (int i in needDownloadIndex)
            {
                string name = localFileInfoList[i].name;
                string md5 = localFileInfoList[i].md5;
                int size = localFileInfoList[i].size;
                serverFileInfoList.Add(new MyFileInfo(name, md5, size));
            }
            needDownloadIndex.Clear();
            needDownloadIndex = null;
            updateType = UpdateUtil.TYPE_RESOURCE;
        }
    }


    void GetAllDir(string dir)
    {
        string[] tempDir = Directory.GetDirectories(dir);
        if (tempDir != null)
        {
            for (int i = 0; i < tempDir.Length; i++)
            {
                allDirsList.Add(tempDir[i]);
                GetAllDir(tempDir[i]);
            }
        }
    }

    /// <summary>
    /// The .dat lists are written only after every file has downloaded, so an interrupted run keeps
    /// the old lists and compares again next time. A full update records a build time instead of
    /// writing lists.
    /// </summary>
    private void SaveFileInfoList()
    {
        if (isResourceFullUpdate)
        {
            Control.installManager.SaveBuildTime();
            return;
        }
        if (isUpdateClient || isResourceFullUpdate)
        {
            return;
        }
        if (serverFileLists == null || serverFileLists.Count <= 0)
        {
            return;
        }
        foreach (KeyValuePair<string, string[]> kv in serverFileLists)
        {
            List<string> lines = new List<string>();
            for (int i = 0; i < kv.Value.Length; i++)
            {
                lines.Add(kv.Value[i]);
            }
            string path = Resource.S_DIR + "client/fl_" + kv.Key + ".dat";
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            File.WriteAllLines(path, lines.ToArray());
            lines.Clear();
            lines = null;
        }
    }

    /// <summary>
    /// Issues a GET to DOWNLOAD_URL plus the given path. A positive start adds a Range header from
    /// that byte to the end, and end is not used. On any failure it sets a network error, marks the
    /// update complete and returns null.
    /// </summary>
    private Stream RequestFile(string filename, int start, int end)
    {
        Stream result = null;
        string url = DOWNLOAD_URL + filename;
        try
        {
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
            req.Method = "GET";
            if (start > 0)
            {
                req.AddRange(start);
            }
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            result = resp.GetResponseStream();
        }
        catch (System.Exception)
        {
            statusCode = UpdateUtil.STATUS_CODE_NETWORK_ERROR;
            status = UpdateUtil.STATUS_COMPLETE;
            if (result != null)
            {
                result.Close();
                result = null;
            }
        }
        return result;
    }

    /// <summary>
    /// Without Wi-Fi, and unless skip is set, it only opens a question dialog. Otherwise it starts
    /// the download machine, except for a client update on iPhone, which goes straight to
    /// InstallClient.
    /// </summary>
    public void DoUpdate(bool isclient, bool skip = false)
    {
        if (!skip && !DeviceInterface.GetWifiConnect())
        {
            QuestionGUI g = new QuestionGUI("检测到设备当前没有WIFI连接，推荐使用WIFI下载，是否继续更新？", new UseWifiDownloadQuestion(isclient), false);
            Control.guiManager.OpenGUI(g);
        }
        else
        {
            if (!isclient)
            {
                SetStatus(UpdateUtil.STATUS_REQ_FILE);
            }
            else
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    InstallClient();
                }
                else
                {
                    SetStatus(UpdateUtil.STATUS_REQ_FILE);
                }
            }
        }
    }
}
