/*
 * Holds the game client's process-wide static settings and constants, and saves user preferences
 * through Unity's PlayerPrefs. The login helpers treat PlayerManager.userNameAndPwdList as a list
 * of records, each made of the name, \x1E, the password and \x1D. They move the record they touch
 * to index 0 and join the list into the "username" key, so the first record is the one
 * GetUsernameInList and GetPasswordInList read. Most setting properties create their key with a
 * default on the first read and then read it back. Several setters also apply the choice at once,
 * to the camera, QualitySettings, the screen or DomeSceneCore.HIDE_ROLE_DIS.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;
using Newtonsoft.Json;


public class Config
{
    public static string ver;
    public static string resourceVer;

    public static int CHANNEL_ID;
    public static string CHANNEL_NAME = string.Empty;

    public static string loginType = "http";

    public static bool enableUpdate;
    public static bool enableLogin;
    public static bool enableInstall;
    public static bool enablePay;
    public static bool enableExit;

    public static bool enableThirdScreen;

    public static bool enableAnySDK;
    public static bool enableLoginActive;

    public static string packageID = "0";

    public static string packageCode = string.Empty;
    public static string AVATAR_PATH = "/Avatar/";
    public const int PLAYER_SKILL_EQUIP = 5;
    public const int DAEMON_SKILL_EQUIP = 3;
    public const int TRY_AROUND_POS = 2;
    public const float REQ_ROLE_DATA_INTERVAL = 5;
    public const int FUBEN_RELIVE_COUNT = 3;
    public const float BOSS_BLOOD_DIS = 25;
    public const int SLOW_MOTION_TIME = 2;
    public const float SLOW_MOTION_VALUE = 0.25f;
    public const int SLOW_MOTION_DIS = 5;
    public const int UI_HIDE_DIS = 15;

    public const float SCENE_SYNC_DIS = 5;
    public const float AUTO_FIND_ENEMY = 0.33f;

    public const int MAX_PROMPT = 5;
    public const int PAY_FOR_RELIVE = 10;

    /// <summary>
    /// This flag lives only in memory and is not read from PlayerPrefs.
    /// SaveUserNameAndPasswordInList sets it to true and UnSavePasswordInList sets it to false.
    /// </summary>
    public static bool isRememberPassword = true;
    public static float viewDistance = 40;
    public static float moveSyncMaxDistance = 40;
    public static float moveSyncMinDistance = 20;
    public static bool isMusic = true;
    public static bool isSoundEffect = true;
    public static bool isVisualAngle = false;
    public static bool isShowNames = true;
    /// <summary>
    /// These private fields back the properties below. Their getters overwrite them from
    /// PlayerPrefs on every read, so the initializers matter only before the first read.
    /// </summary>
    private static bool isHideOtherPlayerInScene = false;
    private static int textureValue = 1;
    private static int shadowValue = 1;
    private static int nopValue = 1;
    private static int qualityValue = 2;
    private static bool isShowLessRoleInScene = true;
    public static float fShowOtherRoleDis = 10f;
    public static bool isShowOtherPlayerName = true;

    /// <summary>
    /// This field is held in memory only, so it goes back to false on each run.
    /// </summary>
    private static bool isHideOtherPlayerInSafeZone = false;

    public static bool isEnableTeam = true;
    public static bool isDebugLog = false;

    public static float screenRatio = 1.6f;
    public static string buildTime;

    public static string parm1;
    public static string parm2;
    public static string parm3;
    public static string parm4;
    public static string parm5;

    public static string tkID;

    public static int frameRate = 30;
    public static bool isDisableShowName = false;

    public static List<string> listWithOutQuestion = new List<string>();

    public static float TIMING_RECOVERY_TIME = 1f;

    public static int GROUP_SIZE = 3;

    public static int CLAN_SIZE = 5;

    public static float ROLE_LIST_RADIUS = 30.0f;
    public static float ROLE_DES_DISTANCE_SCENE = 50.0f;
    /// <summary>
    /// This is initialised from BOSS_BLOOD_DIS, so it starts at 25.
    /// </summary>
    public static float ROLE_DES_DISTANCE_WILD = BOSS_BLOOD_DIS;
    public static float COLLECTION_DISTANCE = 4.0f;

    public static float ACCEPT_VELOCITY = 15.0f;
    public static float ACCEPT_DISTANCE = 10.0f;
    /// <summary>
    /// This is initialised from PAY_FOR_RELIVE, so it starts at 10.
    /// </summary>
    public static int REQUEST_BUSINESS_LEVEL = PAY_FOR_RELIVE;
    /// <summary>
    /// This is initialised from UI_HIDE_DIS, so it starts at 15.
    /// </summary>
    public static int REQUEST_BUSINESS_DISTANCE = UI_HIDE_DIS;
    public static float REQUEST_ATTACK_ANGLE = 30.0f;
    public static float CLOSE_ATTACK_CORRECTION_ANGLE = 60.0f;
    public static float REMOTE_ATTACK_CORRECTION_DIS = 1.0f;
    public static float ROLE_DELAY_TIME = 900.0f;
    public static float NOTIFICATION_DELAY = 15.0f;
    public static float CORPSE_RETENTION_DROP = 90.0f;
    public static float CORPSE_RETENTION_NOT_DROP = 30.0f;
    /// <summary>
    /// This is initialised from PAY_FOR_RELIVE, so it starts at 10.
    /// </summary>
    public static int RONDOM_LANTERNS_NUM = PAY_FOR_RELIVE;
    public static int MAX_OWN_LANTERNS_NUM = 5;
    public static int MAX_LANTERN_GOODS = 3;

    private static bool isShowOtherPlayerEffect = false;

    //30 40 50 60
    public static int MinFieldOfView = 30;
    /// <summary>
    /// SaveFieldOfView and GetFieldOfView2 map the stored indexes 0, 1, 2 and 3 to these four
    /// angles, in this order.
    /// </summary>
    public static int DefaultFieldOfView = 40;
    public static int BigFieldOfView = 50;
    public static int MaxFieldOfView = 60;

    /// <summary>
    /// TextureValue indexes this array, so the texture value must be 0 or 1.
    /// </summary>
    public static string[] TextureStrs = { "l", "h" };
    /// <summary>
    /// ShadowValue indexes this array, so the shadow value must be 0 to 3.
    /// </summary>
    public static string[] ShadowStrs = { "o", "l", "m", "h" };
    /// <summary>
    /// Every key that SetTextureShadow can build is present here. The value is a position in the
    /// project's QualitySettings level list; for example, texture "h" with shadow "m" gives 6.
    /// </summary>
    public static Dictionary<string, int> TextureShadowIndex = new Dictionary<string, int>()
    {
        {"Texture_l_Shadow_o",0},
        {"Texture_l_Shadow_l",1},
        {"Texture_l_Shadow_m",2},
        {"Texture_l_Shadow_h",3},
        {"Texture_h_Shadow_o",4},
        {"Texture_h_Shadow_l",5},
        {"Texture_h_Shadow_m",6},
        {"Texture_h_Shadow_h",7}
    };
    /// <summary>
    /// The value is stored as 1 or 0. An absent key reads as 0, so the property is false until it
    /// is set.
    /// </summary>
    public static bool IsYunyingzhengce
    {
        get
        {
            return PlayerPrefs.GetInt("IsYunyinzhence") == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("IsYunyinzhence", value ? 1 : 0);
        }
    }
    #region 记住密码
    public static bool GetRememberPwdFlag()
    {
        return isRememberPassword;
    }

    public static void SetRememberPwdFlag(bool isRemember)
    {
        isRememberPassword = isRemember;
    }

    public static void SaveUsername(string username)
    {
        SaveUserInList(username);
    }

    /// <summary>
    /// The search compares only the text before the first \x1E. A matching record keeps its saved
    /// password; a new name gets a record with an empty password.
    /// </summary>
    public static void SaveUserInList(string username)
    {
        string str = string.Empty;

        bool getSameUsername = false;
        int index = -1;
        string pweuser = string.Empty;
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            // Null or empty entries are skipped while searching, but they still take part when the
            // list is joined below.
            if (PlayerManager.userNameAndPwdList[i] != null && PlayerManager.userNameAndPwdList[i].Length > 0)
            {
                string[] split = PlayerManager.userNameAndPwdList[i].Split('\x1E');

                // The comparison is an exact, case-sensitive match on the name part of the record.
                if (split[0] == username)
                {
                    index = i;
                    getSameUsername = true;
                    break;
                }
            }
        }
        if (getSameUsername)
        {
            // Removing the record and inserting it at 0 moves it to the front and keeps the other
            // records in their relative order. For example, ["a\x1Ep1\x1D","b\x1E\x1D"] with "b"
            // becomes ["b\x1E\x1D","a\x1Ep1\x1D"].
            pweuser = PlayerManager.userNameAndPwdList[index];
            PlayerManager.userNameAndPwdList.RemoveAt(index);
            PlayerManager.userNameAndPwdList.Insert(0, pweuser);
        }
        else
        {
            PlayerManager.userNameAndPwdList.Insert(0, username + '\x1E' + string.Empty + '\x1D');
        }
        //合并列表中所有数据为一个字符串
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            // No separator is added here, because each record already ends in \x1D.
            str += PlayerManager.userNameAndPwdList[i];
        }
        // The whole list is written back on every call, so the saved value always matches the
        // list's new order.
        PlayerPrefs.SetString("username", str);
    }

    public static void SavePassword(string username, string password)
    {
        SaveUserNameAndPasswordInList(username, password);
    }

    /// <summary>
    /// This works like SaveUserInList, except that an existing record's password is replaced before
    /// the record is moved to the front. It also marks the password as remembered.
    /// </summary>
    public static void SaveUserNameAndPasswordInList(string username, string password)
    {
        string str = string.Empty;
        //对当前用户名和密码处理
        bool getSameUsername = false;
        int index = -1;
        string pweuser = string.Empty;
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            if (PlayerManager.userNameAndPwdList[i] != null && PlayerManager.userNameAndPwdList[i].Length > 0)
            {
                string[] split = PlayerManager.userNameAndPwdList[i].Split('\x1E');

                if (split[0] == username)
                {
                    getSameUsername = true;
                    index = i;
                    break;
                }
            }
        }
        if (getSameUsername)
        {
            // The record is rebuilt in full, so any old password is dropped and not merged.
            PlayerManager.userNameAndPwdList[index] = username + '\x1E' + password + '\x1D';
            pweuser = PlayerManager.userNameAndPwdList[index];
            PlayerManager.userNameAndPwdList.RemoveAt(index);
            PlayerManager.userNameAndPwdList.Insert(0, pweuser);
        }
        else
        {
            PlayerManager.userNameAndPwdList.Insert(0, username + '\x1E' + password + '\x1D');
        }
        //合并列表中所有数据为一个字符串
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            str += PlayerManager.userNameAndPwdList[i];
        }
        PlayerPrefs.SetString("username", str);
        isRememberPassword = true;
    }

    public static void UnSavePassword(string username)
    {
        UnSavePasswordInList(username);
    }

    /// <summary>
    /// This blanks the password of the matching record and moves that record to the front. The list
    /// changes only in memory here; SaveListToPlayerPrefs is what writes it to the "username" key.
    /// If no record matches, only the flag changes.
    /// </summary>
    public static void UnSavePasswordInList(string username)
    {
        string str = string.Empty;
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            if (PlayerManager.userNameAndPwdList[i] != null && PlayerManager.userNameAndPwdList[i].Length > 0)
            {
                string[] split = PlayerManager.userNameAndPwdList[i].Split('\x1E');
                if (split[0] == username)
                {
                    PlayerManager.userNameAndPwdList[i] = username + '\x1E' + string.Empty + '\x1D';
                    //对当前用户名和密码处理
                    string pweuser = PlayerManager.userNameAndPwdList[i];
                    PlayerManager.userNameAndPwdList.RemoveAt(i);
                    PlayerManager.userNameAndPwdList.Insert(0, pweuser);

                    // The loop has to stop here, because RemoveAt and Insert have just shifted the
                    // indexes it is walking.
                    break;
                }
            }
        }

        isRememberPassword = false;
    }

    public static string GetUsernameString()
    {
        return GetUsernameInList();
    }

    /// <summary>
    /// This reads only the front record and returns an empty string when the list is empty. A
    /// record with \x1E yields the text before it, so "a\x1Ep1\x1D" gives "a". A record without
    /// \x1E yields the text before \x1D, so "c\x1D" gives "c".
    /// </summary>
    public static string GetUsernameInList()
    {
        string getName = string.Empty;

        if (PlayerManager.userNameAndPwdList.Count > 0)
        {
            if (PlayerManager.userNameAndPwdList[0].Contains('\x1E'.ToString()))
            {
                getName = PlayerManager.userNameAndPwdList[0].Split('\x1E')[0];
            }
            else
            {
                getName = PlayerManager.userNameAndPwdList[0].Split('\x1D')[0];
            }
        }

        return getName;
    }

    public static void SaveListToPlayerPrefs()
    {
        //合并列表中所有数据为一个字符串
        string str = string.Empty;
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            str += PlayerManager.userNameAndPwdList[i];
        }
        // This logs only the count, not the records themselves.
        Debuger.Log("allNameAndPwd count: " + PlayerManager.userNameAndPwdList.Count);
        PlayerPrefs.SetString("username", str);
    }


    public static string GetPasswordString()
    {
        return GetPasswordInList();
    }

    /// <summary>
    /// This reads the front record's second \x1E field and removes every \x1D from it. For example,
    /// "a\x1Ep1\x1D" splits into "a" and "p1\x1D", which becomes "p1". An empty list, an empty
    /// record or a record without \x1E gives an empty string.
    /// </summary>
    public static string GetPasswordInList()
    {
        string password = string.Empty;

        if (PlayerManager.userNameAndPwdList.Count > 0)
        {
            if (PlayerManager.userNameAndPwdList[0] != null && PlayerManager.userNameAndPwdList[0].Length > 0)
            {
                Debuger.Log("PlayerManager.userNameAndPwdList[0] loaded");
                if (PlayerManager.userNameAndPwdList[0].Split('\x1E').Length >= 2)
                {
                    password = PlayerManager.userNameAndPwdList[0].Split('\x1E')[1];
                    if (password.Contains('\x1D'.ToString()))
                    {
                        return password.Replace('\x1D'.ToString(), string.Empty);
                    }
                    else
                    {
                        return password;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                Debuger.Log("PlayerManager.userNameAndPwdList[0]为空");
            }
        }

        return password;
    }
    #endregion

    #region 最近登陆服务器
    public static void SaveLastLoginServer(int server_id)
    {
        PlayerPrefs.SetInt("last_login_server_id" , server_id  );
    }

    public static int GetLastLoginServer()
    {
       // PlayerPrefs.GetInt returns 0 when the key is absent, so 0 means no server has been saved.
       return  PlayerPrefs.GetInt("last_login_server_id");
    }
    #endregion

    #region 在线送礼
    public static void SavePostVersion(int iPostVersion)
    {
        PlayerPrefs.SetInt("PostVersion", iPostVersion);
    }

    public static int GetPostVersion()
    {
        // This returns 0 when no version has been saved.
        return PlayerPrefs.GetInt("PostVersion");
    }
    #endregion

    #region 视角设置/视角广度
    /// <summary>
    /// Indexes 0 to 3 set the main camera to 30, 40, 50 or 60. Any other index leaves the camera as
    /// it is but is still stored. Control.sceneManager.mainCamera must exist when this is called.
    /// </summary>
    public static void SaveFieldOfView(int iFieldOfView)
    {
        //30 40 50 60
        if (iFieldOfView == 0)
        {
            Control.sceneManager.mainCamera.fieldOfView = MinFieldOfView;
        }
        else if (iFieldOfView == 1)
        {
            Control.sceneManager.mainCamera.fieldOfView = DefaultFieldOfView;
        }
        else if (iFieldOfView == 2)
        {
            Control.sceneManager.mainCamera.fieldOfView = BigFieldOfView;
        }
        else if (iFieldOfView == 3)
        {
            Control.sceneManager.mainCamera.fieldOfView = MaxFieldOfView;
        }
        PlayerPrefs.SetInt("FieldOfView1", iFieldOfView);
    }

    /// <summary>
    /// This returns the raw stored index, not an angle, and 0 when the key is absent.
    /// </summary>
    public static int GetFieldOfView()
    {
        return PlayerPrefs.GetInt("FieldOfView1");
    }

    public static int GetFieldOfView2()
    {
        int value = 0;

        // An absent key counts as index 0, so a fresh install gets MinFieldOfView (30) rather than
        // DefaultFieldOfView.
        if (!PlayerPrefs.HasKey("FieldOfView1"))
        {
            value = 0;
        }
        else
        {
            value = PlayerPrefs.GetInt("FieldOfView1");
        }

        //30 40 50 60
        if (value == 0)
        {
            return MinFieldOfView;
        }
        else if (value == 1)
        {
            return DefaultFieldOfView;
        }
        else if (value == 2)
        {
            return BigFieldOfView;
        }
        else if (value == 3)
        {
            return MaxFieldOfView;
        }

        // DefaultFieldOfView is reached only when the stored index is outside 0 to 3.
        return DefaultFieldOfView;
    }
    #endregion

    public static void SaveTableVersion(int type, int value)
    {
        return;
    }

    /// <summary>
    /// This returns 1 for every type, whatever SaveTableVersion was given.
    /// </summary>
    public static int GetTableVersion(int type)
    {
        return 1;
    }

    public static void RequestStaticDataTableVersionCheck()
    {
    }

    public static void ProcessDataFromServer(Message msg)
    {
    }



    #region 测试关闭光照
    /// <summary>
    /// One method both saves and loads. When issave is true it stores ok and returns false, and
    /// that return value carries no meaning. When issave is false it ignores ok and returns the
    /// stored flag, which is false if the key is absent.
    /// </summary>
    public static bool ProcessLight(bool issave, bool ok)
    {
        if (issave)
        {
            PlayerPrefs.SetInt("light", ok ? 1 : 0);
            return false;
        }
        else
        {
            return PlayerPrefs.GetInt("light") == 1 ? true : false;
        }
    }

    /// <summary>
    /// This follows the same save-or-load pattern as ProcessLight, using the "fog" key.
    /// </summary>
    public static bool ProcessFog(bool issave, bool ok)
    {
        if (issave)
        {
            PlayerPrefs.SetInt("fog", ok ? 1 : 0);
            return false;
        }
        else
        {
            return PlayerPrefs.GetInt("fog") == 1 ? true : false;
        }
    }
    #endregion


    #region 引导相关
    /// <summary>
    /// The caller supplies the key itself, so guide entries share the PlayerPrefs namespace with
    /// every other key in this class.
    /// </summary>
    public static void SetGuideValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetGuideValue(string key)
    {
        // This returns 0 for a key that was never set or was removed by DeleteGuideValue.
        return PlayerPrefs.GetInt(key);
    }


    public static void DeleteGuideValue(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    #endregion


    #region 游戏设置相关
    /// <summary>
    /// An absent key returns true but leaves isMusic untouched. A stored key refreshes isMusic,
    /// because the assignment expression is returned.
    /// </summary>
    public static bool GetIsMusic()
    {
        if (PlayerPrefs.HasKey("music"))
        {
            if (PlayerPrefs.GetInt("music") == 1)
            {
               return isMusic = true;
            }
            else
            {
                return isMusic = false;
            }
        }
        return true;
    }

    /// <summary>
    /// This writes only PlayerPrefs; isMusic changes on the next GetIsMusic call.
    /// </summary>
    public static void SetIsMusic(bool ok)
    {
        PlayerPrefs.SetInt("music", ok ? 1 : 0);
    }

    /// <summary>
    /// This follows the GetIsMusic pattern: true by default, and isSoundEffect is refreshed only
    /// when the key exists.
    /// </summary>
    public static bool GetIsSoundEffect()
    {
        if (PlayerPrefs.HasKey("soundeffect"))
        {
            if (PlayerPrefs.GetInt("soundeffect") == 1)
            {
                return isSoundEffect = true;
            }
            else
            {
                return isSoundEffect = false;
            }
        }
        return true;
    }

    /// <summary>
    /// This writes only PlayerPrefs; isSoundEffect changes on the next GetIsSoundEffect call.
    /// </summary>
    public static void SetIsSoundEffect(bool ok)
    {
        PlayerPrefs.SetInt("soundeffect", ok ? 1 : 0);
    }

    /// <summary>
    /// An absent key returns true, so the view angle counts as locked until the user changes it,
    /// even though isVisualAngle starts out false.
    /// </summary>
    public static bool GetIsLockedVisualAngle()
    {
        if (PlayerPrefs.HasKey("lockedVisualAngle"))
        {
            if (PlayerPrefs.GetInt("lockedVisualAngle") == 1)
            {
                return isVisualAngle = true;
            }
            else
            {
                return isVisualAngle = false;
            }
        }
        return true;
    }

    public static void SetIsLockedVisualAngle(bool ok)
    {
        PlayerPrefs.SetInt("lockedVisualAngle", ok ? 1 : 0);
    }

    /// <summary>
    /// This applies the stored lock state to the camera: a locked view gets CameraFollow.lockAngle
    /// and an unlocked one gets 0. It then always resets the ambient light.
    /// </summary>
    public static void setVisualAngle()
    {
        bool isLockedVisualAngle = Config.GetIsLockedVisualAngle();
        if (isLockedVisualAngle)
        {
            // Unity's object truth test skips the call when the camera script is missing or
            // destroyed.
            if (Control.sceneManager.mainCameraScript)
            {
                Control.sceneManager.mainCameraScript.SetAngle(CameraFollow.lockAngle);
            }
        }
        else
        {
            if (Control.sceneManager.mainCameraScript)
            {
                Control.sceneManager.mainCameraScript.SetAngle(0);
            }
        }

        SetAmbientLight();
    }


    /// <summary>
    /// This returns true when the key is absent, and refreshes isShowNames only when the key is
    /// stored.
    /// </summary>
    public static bool GetIsShowNames()
    {
        if (PlayerPrefs.HasKey("shownames"))
        {
            if (PlayerPrefs.GetInt("shownames") == 1)
            {
                return isShowNames = true;
            }
            else
            {
                return isShowNames = false;
            }
        }

        return true;
    }

    public static void SetIsShowNames(bool ok)
    {
        PlayerPrefs.SetInt("shownames", ok ? 1 : 0);
    }

    /// <summary>
    /// The getter writes a default of 0 on first read, so it reports false until the value is set.
    /// </summary>
    public static bool IsHideOtherPlayerInScene
    {
        get
        {
            if (!PlayerPrefs.HasKey("hideotherplayer"))
            {
                PlayerPrefs.SetInt("hideotherplayer", 0);
            }

            isHideOtherPlayerInScene = PlayerPrefs.GetInt("hideotherplayer") == 1 ? true : false;
            return isHideOtherPlayerInScene;
        }

        // Together with the IsShowLessRoleInScene setter, this keeps one rule for HIDE_ROLE_DIS: 0
        // when other players are hidden, otherwise 10 when fewer roles are shown, otherwise the
        // current scene's hide distance.
        set
        {
            isHideOtherPlayerInScene = value;
            PlayerPrefs.SetInt("hideotherplayer", isHideOtherPlayerInScene ? 1 : 0);
            if (isHideOtherPlayerInScene)
            {
                DomeSceneCore.HIDE_ROLE_DIS = 0;
            }
            else
            {
                // Reading IsShowLessRoleInScene can create its key with a default of true.
                if (IsShowLessRoleInScene)
                {
                    DomeSceneCore.HIDE_ROLE_DIS = 10;
                }
                else
                {
                    DomeSceneCore.HIDE_ROLE_DIS = SceneManager.iCurSceneHideDistance;
                }
            }
        }
    }

    /// <summary>
    /// This defaults to 1. The setter only stores the value, so the quality level changes only when
    /// SetTextureShadow runs, for example through the ShadowValue setter.
    /// </summary>
    public static int TextureValue
    {
        get
        {
            if (!PlayerPrefs.HasKey("textureValue"))
            {
                PlayerPrefs.SetInt("textureValue", 1);
            }

            textureValue = PlayerPrefs.GetInt("textureValue");
            return textureValue;
        }

        set
        {
            textureValue = value;
            PlayerPrefs.SetInt("textureValue", textureValue);

        }
    }

    /// <summary>
    /// This defaults to 1. The setter applies the quality level at once, using whatever
    /// TextureValue holds at that moment, so set the texture before the shadow.
    /// </summary>
    public static int ShadowValue
    {
        get
        {
            if (!PlayerPrefs.HasKey("shadowValue"))
            {
                PlayerPrefs.SetInt("shadowValue", 1);
            }
            shadowValue = PlayerPrefs.GetInt("shadowValue");
            return shadowValue;
        }
        set
        {
            shadowValue = value;
            PlayerPrefs.SetInt("shadowValue", shadowValue);
            SetTextureShadow();
        }
    }

    /// <summary>
    /// This builds the lookup key from the two stored indexes. For example, TextureValue 1 and
    /// ShadowValue 2 give "Texture_h_Shadow_m", which is level 6. A stored value outside the array
    /// ranges makes the array access throw.
    /// </summary>
    public static void SetTextureShadow()
    {
        string textureStr = TextureStrs[TextureValue];
        string shadowStr = ShadowStrs[ShadowValue];
        string key = "Texture_" + textureStr + "_Shadow_" + shadowStr;
        QualitySettings.SetQualityLevel(TextureShadowIndex[key], true);
    }

    /// <summary>
    /// This defaults to 1, and the value is only stored and read back.
    /// </summary>
    public static int NopValue
    {
        get
        {
            if (!PlayerPrefs.HasKey("nopValue"))
            {
                PlayerPrefs.SetInt("nopValue", 1);
            }

            nopValue = PlayerPrefs.GetInt("nopValue");
            return nopValue;
        }
        set
        {
            nopValue = value;
            PlayerPrefs.SetInt("nopValue", nopValue);
        }
    }
    /// <summary>
    /// The value is stored under "qualityValue2" with a default of 2. The setter casts it to
    /// EResolutionQuality and applies the resolution straight away.
    /// </summary>
    public static int QualityValue
    {
        get
        {
            if (!PlayerPrefs.HasKey("qualityValue2"))
            {
                PlayerPrefs.SetInt("qualityValue2", 2);
            }

            qualityValue = PlayerPrefs.GetInt("qualityValue2");
            return qualityValue;
        }
        set
        {
            qualityValue = value;
            PlayerPrefs.SetInt("qualityValue2", qualityValue);
            Screen.SetResolution((EResolutionQuality)(qualityValue));
        }
    }

    /// <summary>
    /// This is not persisted, so it resets to false on each run.
    /// </summary>
    public static bool IsHideOtherPlayerInSafeZone
    {
        get
        {
            return isHideOtherPlayerInSafeZone;
        }

        set
        {
            isHideOtherPlayerInSafeZone = value;
        }
    }

    /// <summary>
    /// This defaults to true on first read.
    /// </summary>
    public static bool IsShowLessRoleInScene
    {
        get
        {
            if (!PlayerPrefs.HasKey("showlessrole"))
            {
                PlayerPrefs.SetInt("showlessrole", 1);
            }

            isShowLessRoleInScene = PlayerPrefs.GetInt("showlessrole") == 1 ? true : false;
            return isShowLessRoleInScene;
        }

        set
        {
            isShowLessRoleInScene = value;
            PlayerPrefs.SetInt("showlessrole", isShowLessRoleInScene ? 1 : 0);

            // While other players are hidden, HIDE_ROLE_DIS must stay 0, so only the preference is
            // saved.
            if (IsHideOtherPlayerInScene)
            {
                return;
            }

            if (isShowLessRoleInScene)
            {
                DomeSceneCore.HIDE_ROLE_DIS = 10;
            }
            else
            {
                DomeSceneCore.HIDE_ROLE_DIS = SceneManager.iCurSceneHideDistance;
            }
        }
    }

    /// <summary>
    /// This defaults to true on first read.
    /// </summary>
    public static bool IsEnableTeam
    {
        get
        {
            if (!PlayerPrefs.HasKey("enableteam"))
            {
                PlayerPrefs.SetInt("enableteam", 1);
            }

            isEnableTeam = PlayerPrefs.GetInt("enableteam") == 1 ? true : false;
            return isEnableTeam;
        }

        set
        {
            isEnableTeam = value;
            PlayerPrefs.SetInt("enableteam", isEnableTeam ? 1 : 0);
        }
    }
    #endregion

    /// <summary>
    /// The mask is stored as a single int and reads as 0 until it is set.
    /// </summary>
    public static int ChatMsgBannedMask
    {
        get
        {
            if (!PlayerPrefs.HasKey("ChatChannelBannedMask"))
            {
                PlayerPrefs.SetInt("ChatChannelBannedMask", 0);
            }

            return PlayerPrefs.GetInt("ChatChannelBannedMask");
        }

        set
        {
            PlayerPrefs.SetInt("ChatChannelBannedMask", value);
        }
    }

    #region 背包一键
    /// <summary>
    /// This relies on the enums' numeric order. A profession outside Ace to Peixiang becomes
    /// Phantom rather than the nearest bound, and a quality outside Good to Orange becomes Orange.
    /// </summary>
    public static void SetExtractConfig(int iProfessor, int iMaxQuality)
    {
        if (iProfessor < (int)CampIndex.Ace || iProfessor > (int)CampIndex.Peixiang)
        {
            iProfessor = (int)CampIndex.Phantom;
        }
        PlayerPrefs.SetInt("ExtractProfessor", iProfessor);


        if (iMaxQuality < (int)GoodsInfo.ItemQuality.ITEM_QUALITY_Good || iMaxQuality > (int)GoodsInfo.ItemQuality.ITEM_QUALITY_Orange)
        {
            iMaxQuality = (int)GoodsInfo.ItemQuality.ITEM_QUALITY_Orange;
        }

        PlayerPrefs.SetInt("ExtractQuality", iMaxQuality);
    }

    /// <summary>
    /// Index 0 holds the profession and index 1 the quality. The profession is returned unchecked,
    /// so it is 0 if never saved, while a quality of 0 or less becomes Orange.
    /// </summary>
    public static int[] GetExtractConfig()
    {
        int[] arrResult = new int[2];
        arrResult[0] = PlayerPrefs.GetInt("ExtractProfessor");
        arrResult[1] = PlayerPrefs.GetInt("ExtractQuality");

        if (arrResult[1] <= 0)
        {
            arrResult[1] = (int)GoodsInfo.ItemQuality.ITEM_QUALITY_Orange;
        }


        return arrResult;
    }

    /// <summary>
    /// This matches SetExtractConfig, except that an out-of-range quality falls back to Purple
    /// instead of Orange.
    /// </summary>
    public static void SetSellConfig(int iProfessor, int iMaxQuality)
    {
        if (iProfessor < (int)CampIndex.Ace || iProfessor > (int)CampIndex.Peixiang)
        {
            iProfessor = (int)CampIndex.Phantom;
        }
        PlayerPrefs.SetInt("SellProfessor", iProfessor);


        if (iMaxQuality < (int)GoodsInfo.ItemQuality.ITEM_QUALITY_Good || iMaxQuality > (int)GoodsInfo.ItemQuality.ITEM_QUALITY_Orange)
        {
            iMaxQuality = (int)GoodsInfo.ItemQuality.ITEM_QUALITY_Purple;
        }

        PlayerPrefs.SetInt("SellQuality", iMaxQuality);
    }

    /// <summary>
    /// This matches GetExtractConfig, except that a missing quality reads as Purple.
    /// </summary>
    public static int[] GetSellConfig()
    {
        int[] arrResult = new int[2];
        arrResult[0] = PlayerPrefs.GetInt("SellProfessor");
        arrResult[1] = PlayerPrefs.GetInt("SellQuality");

        if (arrResult[1] <= 0)
        {
            arrResult[1] = (int)GoodsInfo.ItemQuality.ITEM_QUALITY_Purple;
        }


        return arrResult;
    }
    #endregion
    /// <summary>
    /// setVisualAngle calls this, so every camera angle update also resets the ambient light to
    /// white.
    /// </summary>
    public static void SetAmbientLight()
    {
        RenderSettings.ambientLight=Color.white;
    }
    /// <summary>
    /// This is held only in memory and defaults to false.
    /// </summary>
    public static bool ShowOtherPlayerSkillEffect
    {
        get
        {
            return isShowOtherPlayerEffect;
        }

        set
        {
            isShowOtherPlayerEffect = value;
        }
    }

    /// <summary>
    /// Config.ver must be set before this runs. A non-empty "updateClientVer" that differs from it
    /// switches the game to the install status and opens a dialog. A matching value clears the key
    /// so the check does not fire again.
    /// </summary>
    public static void InitSystem()
    {
        string str = PlayerPrefs.GetString("updateClientVer");
        if (str != null && str != string.Empty)
        {
            if (!str.Equals(Config.ver))
            {
                Control.gameStatus = Control.STATUS_INSTALL_APK;

                ShowInfoGUI gui = new ShowInfoGUI("新版本客户端未安装，需要触发安装！", null);
                
                // The RestartClientInstall handler is attached before the dialog is opened, so the
                // dialog's event is in place when it is shown.
                gui.SetGUIEvent(new RestartClientInstall());
                Control.guiManager.OpenGUI(gui);
            }
            else
            {
                PlayerPrefs.SetString("updateClientVer", string.Empty);
            }


        }

        float fWidth = Screen.width;
        float fHeight = Screen.height;

        // fWidth is a float, so this is a true division; for example, 1024 by 768 gives about
        // 1.333.
        screenRatio = fWidth / fHeight;

        // Ratios up to and including 1.5, such as 960 by 640, use the shrunk layout. For example,
        // 1024 by 768 gives a GUI width of 1024 − 51 = 973, because 1024*5/100 is integer
        // arithmetic.
        if (screenRatio <= 1.5f)
        {
            GUIManager.is43Screen = true;
            GUIManager.guiWidth = Screen.width - (Screen.width * 5 / 100);//比真实屏幕小
            // The height is 9/15 of the reduced width, which gives a 15:9 area.
            GUIManager.guiHeight = GUIManager.guiWidth /15*9;

        }
        else
        {
            GUIManager.is43Screen = false;
            // Wider screens, such as 1920 by 1080 at about 1.778, use the full screen size.
            GUIManager.guiWidth = Screen.width;
            GUIManager.guiHeight = Screen.height;
        }

    }




}
