/*
 * Shared definitions and helpers for the update process. UpdateUtil holds integer codes for update
 * stages, for results (the negative ones are named as errors), for update kinds and for client
 * versus resource types, plus two helpers: one sorts the parts of a dotted string, the other
 * builds the local folder tree. MyFileInfo pairs a file name with its MD5 text and size.
 * UseWifiDownloadQuestion answers a dialog: OK closes it and calls Control.updateManager.DoUpdate
 * again with the stored client flag and true, while Cancel closes it and quits the game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
class UpdateUtil
{
    public static int MAX_BYTE = 65536;
    public static int STATUS_CHECK_UPDATE = 1;
    public static int STATUS_START = 2;
    public static int STATUS_REQ_FILE = 3;
    public static int STATUS_SEND_FILE = 4;
    public static int STATUS_WAIT_DATA = 5;
    public static int STATUS_SEND_FINISH = 6;
    public static int STATUS_COMPLETE = 7;

    public static int STATUS_CODE_NULL = 0;
    public static int STATUS_CODE_REQUIRE_ERROR = -5;
    public static int STATUS_CODE_DELAY_ERROR = -4;
    public static int STATUS_CODE_NETWORK_ERROR = -3;
    public static int STATUS_CODE_FILE_ERROR = -2;
    public static int STATUS_CODE_ERROR = -1;

    public static int STATUS_CODE_OK = 1;
    public static int STATUS_CODE_SEND = 2;
    public static int STATUS_CODE_FINISH = 4;

    public static int STATUS_CODE_TIPSGUI1 = 5;
    public static int STATUS_CODE_TIPSGUI2 = 6;
	public static int STATUS_CODE_TIPS_UPDATE_CLIENT = 7;
	public static int STATUS_CODE_TIPS_UPDATE_RESOURCE = 8;

    public static int UPDATE_DOWNLOAD = 1;
    public static int UPDATE_TIPS = 2;
    public static int UPDATE_URL = 3;
    public static int UPDATE_SDK = 4;

    public static int TYPE_CLIENT = 1;
    public static int TYPE_RESOURCE = 2;

    public static int TYPE_NO = 0;

    public static string[] HandleSectionsString(string sections)
    {
        // Splits on '.' and returns the parts in the default string sort order, so "b.a.c" gives
        // ["a", "b", "c"]. An empty input gives one empty element.
        string[] ss = sections.Split(new char[] { '.' });
        if (ss != null)
        {
            List<string> temp = new List<string>(ss);
            temp.Sort();
            string[] targets = temp.ToArray();
            return targets;
        }
        return null;
    }

    public static void SetupDir()
    {
        // Each path is S_DIR followed directly by a relative path, so S_DIR must end with a
        // separator for these to land inside it. CreateDirectory also creates missing parents and
        // does nothing for folders that already exist, so calling this repeatedly is harmless.
        Directory.CreateDirectory(Resource.S_DIR);
        Directory.CreateDirectory(Resource.S_DIR + "ef/");
        Directory.CreateDirectory(Resource.S_DIR + "ef/cm");
        Directory.CreateDirectory(Resource.S_DIR + "ef/sk");
        Directory.CreateDirectory(Resource.S_DIR + "au/");
        Directory.CreateDirectory(Resource.S_DIR + "au/ui");
        Directory.CreateDirectory(Resource.S_DIR + "i/");
        Directory.CreateDirectory(Resource.S_DIR + "sc/");
        Directory.CreateDirectory(Resource.S_DIR + "sc/m");
        Directory.CreateDirectory(Resource.S_DIR + "a/");
        Directory.CreateDirectory(Resource.S_DIR + "d/");
        Directory.CreateDirectory(Resource.S_DIR + "o/");
        Directory.CreateDirectory(Resource.S_DIR + "s/");
        Directory.CreateDirectory(Resource.S_DIR + "client/");
        Directory.CreateDirectory(Resource.S_DIR + "bt/");

        Directory.CreateDirectory(Resource.S_DIR + "sk/");
    }

}
public class MyFileInfo
{
    public string name;
    public string md5;
    public int size;
    public MyFileInfo(string name, string md5, int size)
    {
        this.name = name;
        this.md5 = md5;
        this.size = size;
    }
}
/// <summary>
///  WIFI重新下载
/// </summary>
public class UseWifiDownloadQuestion : IGUIEvent
{
    private bool isClient;
    public UseWifiDownloadQuestion(bool isclient)
    {
        this.isClient = isclient;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        // Passes the client flag saved by the constructor, so the retry covers the same update
        // type.
        Control.updateManager.DoUpdate(isClient,true);
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
        // Declining ends the game rather than continuing without the update.
        Control.QuitGame();
    }
}
