/*
 * Runs the account login screen. Init must run before Open, Draw or GUIEvent. It loads and centres
 * the layout, merges saved accounts from PlayerPrefs into the shared
 * PlayerManager.userNameAndPwdList and sizes the account drop-down. It can also restore the name,
 * password and remember flag from Config, and it loads the drop-down texture. ShowMainWindow
 * routes clicks to GUIEvent by number: 0 remember toggle, 1 register, 2 login, 3 quick entry, 4
 * settings, 5 drop-down toggle. Action logs in after a finished quick registration and closes the
 * drop-down on outside clicks. Close leaves gdata null.
 */
using UnityEngine;

/// <summary>
/// Name: 账号登录
/// Description: 登录界面需要登录账户以及错误处理
/// </summary>
public class UserLoginGUI : IGUI {
    GUIResource guiRes;
    GuiData gdata;
    string username = string.Empty;
    string password = string.Empty;
    /// <summary>
    /// Toggled by event 0 and written to Config only when a login is sent.
    /// </summary>
    bool isRememberPWD;
    GUIStyle listBtnStyle;
    string oldName = string.Empty;
    string currentName = string.Empty;
    bool isShowList;
    public static bool isModifySuccess;
    /// <summary>
    /// Screen-space area of the drop-down rows, built by SetShowListLength from the window position
    /// plus rects[28]; Action compares the scaled mouse position against it.
    /// </summary>
    Rect clickRectInList;
    /// <summary>
    /// Number of rows shown in the drop-down, from 0 to 5.
    /// </summary>
    int showListLength = 5;
    /// <summary>
    /// True for the parameterless constructor; when false, Init leaves the name and password empty
    /// and the remember flag off.
    /// </summary>
    bool isReadConfig;
    public UserLoginGUI() {
        this.isReadConfig = true;
    }
    
    public UserLoginGUI(bool isReadConfig) {
        this.isReadConfig = isReadConfig;
    }

    public static string modifyUserName = string.Empty;
    
    
    public void SetGUIResourceList() {
        Control.guiManager.guiResources.Add( guiRes );
    }
    
    public void Open() {
        gdata.isShow = true;
    }
    
    public void Close() {
        Free();
    }
    
    public void Init() {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_UserLoginGUI;
        guiRes = new GUIResource( "UserLoginGUI",true,-1,-1 );
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        gdata.ForceShowScene = true;
        // Overrides the resource origin with a centred position, which needs width and height set
        // first.
        gdata.x = ( Screen.width - gdata.width )/2.0f;
        gdata.y = ( Screen.height - gdata.height )/2.0f;
        
        // The list must be merged before SetShowListLength counts it, and that call also needs
        // gdata and guiRes for the click area.
        InitUserAndPwdList();
        SetShowListLength();
        
        if(isReadConfig){
            username = Config.GetUsernameString();
            password = Config.GetPasswordString();
            isRememberPWD = Config.GetRememberPwdFlag();
        }
       
        oldName = username;

        listBtnStyle = new GUIStyle();
        // The same texture serves the normal and active states; Free unloads both.
        listBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_dikuang12",typeof(Texture2D));
        listBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_dikuang12",typeof(Texture2D));
    }
    
    void Free() {
        username = null;
        password = null;
        gdata = null;
        if ( guiRes != null ) {
            guiRes.Free2();
            guiRes = null;
        }
        if(listBtnStyle != null){
           Resources.UnloadAsset(listBtnStyle.normal.background);
           Resources.UnloadAsset(listBtnStyle.active.background);
           listBtnStyle = null;
        }
    }
    
    public void Action() {
        if( gdata != null && gdata.isFocus){
             // Both flags are cleared before logging in, so the automatic login is sent once; it
             // uses the account and password stored on PlayerManager.
             if(MessageEvents.isQuickRegister && MessageEvents.isRegisterSuccess){
                  MessageEvents.isQuickRegister = false;
                  MessageEvents.isRegisterSuccess = false;
                  Control.messageHandler.Login( PlayerManager.strLoginAccount,Utils.SimpleEncrypt(PlayerManager.strLoginPwd) );
             }
        }
        
        if(gdata != null && gdata.isShow && gdata.isFocus){
             Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
	         if( Control.inputManager.GetMouseButtonDown(0) ) {
                 // A press outside the rows while the list is open fires event 5, which toggles
                 // the list shut, provided GUIEvent's focus and input checks pass.
                 if(isShowList && !clickRectInList.Contains(pos)){
                     GUIEvent(5);
                 }
             }
          }
    }
    
    public void Draw() {
        // Closes the list whenever another GUI is current; it stays closed until event 5 opens it
        // again.
        isShowList = (Control.guiManager.GetCurrentGUI() == this) && isShowList;
    	if ( gdata  != null && gdata.isShow && guiRes != null ) {
	        GUI.BeginGroup( new Rect( gdata.x,gdata.y,gdata.width,gdata.height ) );
				ShowMainWindow( gdata.id );
			GUI.EndGroup();
		}
    }
    
    void ShowMainWindow( int windowID ) {     
        // Disables the controls under the list while it is open, so clicks reach the rows instead.
        GUI.enabled = !isShowList && GUI.enabled;
        
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);      
        GUI.DrawTexture( guiRes.rects[9], guiRes.images[9]);      
        GUI.Label( guiRes.rects[16],"账号:",CommonText.str26leftStyles[0]);             //"账号"
        if(gdata == null)
           return;
        if( gdata.isFocus ) {
            // Edited only while focused and capped at 12 characters; when unfocused, only the
            // placeholder shows, and only when the name is empty.
            username = GUI.TextArea( guiRes.rects[19],username,12,CommonText.str26leftStyles[0] );
            currentName = username;
        }
        if( username.Length == 0 ) {
            GUI.Label( guiRes.rects[19],"点击输入账号.",CommonText.str26leftStyles[10] );    //"点击输入账号."
        }

        GUI.DrawTexture(guiRes.rects[7], guiRes.images[9]);
        GUI.Label( guiRes.rects[17],"密码:",CommonText.str26leftStyles[0] );            //"密码"
        if(gdata == null)
           return;
        if( gdata.isFocus ) {
            password = Utils.GUIPasswordField( guiRes.rects[20],password,"*"[0], 12,CommonText.str26leftStyles[10]);

        }
        if( password.Length == 0 ) {
            GUI.Label( guiRes.rects[20],"点击输入密码.",CommonText.str26leftStyles[10] );//"点击输入密码."
        }

        // The drop-down toggle exists only when at least one account is saved.
        if(showListLength >= 1 && GUI.Button( guiRes.rects[6],string.Empty,listBtnStyle)){
                GUIEvent(5); 
        }
        GUI.DrawTexture( guiRes.rects[24], guiRes.images[24]);
        GUI.DrawTexture( guiRes.rects[11], guiRes.images[11]);

        if ( isRememberPWD ) {
            GUI.DrawTexture( guiRes.rects[12], guiRes.images[12]);
        }

        GUI.Label( guiRes.rects[18],"记住密码",CommonText.str26middleStyles[9] );       //"记住密码"
        if ( GUI.Button( guiRes.rects[1],string.Empty,string.Empty ) ) {
            GUIEvent(0);
        }
        
        if( MyGUI.Button( guiRes.rects[3],"注册",CommonStyle.buttonStyle36 ) ) {
             GUIEvent(1);    
             return;
        }
         
        if( MyGUI.Button( guiRes.rects[10],"登录",CommonStyle.buttonStyle ) ) {
             GUIEvent(2);    
             return;
        }
        
        if( MyGUI.Button( guiRes.rects[4],"快速进入",CommonStyle.buttonStyle36 ) ) {
             GUIEvent(3);    
             return;
        }
        if( MyGUI.Button( guiRes.rects[2],"设置",CommonStyle.buttonStyle21 ) ) {
             GUIEvent(4);    
             return;
        }
        
        bool oldEnable = GUI.enabled;
        GUI.enabled = true;
        if(isShowList){
             GUI.DrawTexture(guiRes.rects[25], guiRes.images[25]);
             for(int i = 0; i < showListLength;i++){
               // Row i is shifted down by i row heights, so row 2 starts at rects[28].y plus twice
               // the row height.
               float by = guiRes.rects[28].height * i;
               string strNameInList = string.Empty;
               string strPwdInList = string.Empty;
               if(PlayerManager.userNameAndPwdList[i] != null && PlayerManager.userNameAndPwdList[i].Length > 0){
                   // Each entry holds the account name and password separated by U+001E, with a
                   // trailing U+001D added by InitUserAndPwdList. For "abc" U+001E "pw" U+001D,
                   // the split gives "abc" and "pw" U+001D, and the U+001D is stripped when the
                   // row is picked. An entry without U+001E yields the name and an empty password.
                   string [] usernameAndpwdInList = PlayerManager.userNameAndPwdList[i].Split('\u001E');
                   if(usernameAndpwdInList.Length > 1){
                       strNameInList = usernameAndpwdInList[0];
                       strPwdInList = usernameAndpwdInList[1];
                   }else if(usernameAndpwdInList.Length == 1){
                        strNameInList = usernameAndpwdInList[0];
                        strPwdInList = string.Empty;
                   }else{
                       strNameInList = string.Empty;
                       strPwdInList = string.Empty;
                   }
                  
                   
                   GUI.DrawTexture(new Rect(guiRes.rects[28].x,guiRes.rects[28].y + by,
                     guiRes.rects[28].width,guiRes.rects[28].height ), guiRes.images[28]);
                   GUI.Label( new Rect(guiRes.rects[30].x,guiRes.rects[30].y + by,guiRes.rects[30].width,guiRes.rects[30].height),strNameInList,CommonText.str22leftStyles[0] );//所有账号都是这个显示
                   if(GUI.Button(new Rect(guiRes.rects[30].x,guiRes.rects[30].y + by,guiRes.rects[30].width,guiRes.rects[30].height),string.Empty,GUIStyle.none)){
                       Debuger.Log(string.Format("点击的第{0}个账号",i));
                       username = strNameInList;
                       password = strPwdInList;
                       if(password.Contains('\u001D'.ToString())){
                           password = password.Replace('\u001D'.ToString(),string.Empty);
                       }

                       isShowList = false;
                   }
                   
                   //删除账号
                   GUI.DrawTexture(new Rect(guiRes.rects[26].x,guiRes.rects[26].y + by,
                     guiRes.rects[26].width,guiRes.rects[26].height ), guiRes.images[26]);
                   if(GUI.Button(new Rect(guiRes.rects[26].x,guiRes.rects[26].y + by,guiRes.rects[26].width,guiRes.rects[26].height),string.Empty,GUIStyle.none)){
                       Debuger.Log(string.Format("删除第{0}个账号",i));
                       PlayerManager.userNameAndPwdList.RemoveAt(i);
                       // Recounted at once so the loop bound shrinks with the list and i stays
                       // below its count for the rest of this frame.
                       SetShowListLength();
                       // If the deleted account was in the fields, they are refilled from the new
                       // first entry, with U+001D stripped, or cleared when no entry is left.
                       if(username == strNameInList){
                           if(PlayerManager.userNameAndPwdList.Count > 0){
                              username = PlayerManager.userNameAndPwdList[0].Split('\u001E')[0];
                              string [] firstEntry = PlayerManager.userNameAndPwdList[0].Split('\u001E');
                              password = firstEntry.Length > 1 ? firstEntry[1] : string.Empty;
                              if(password.Contains('\u001D'.ToString())){
                                   password = password.Replace('\u001D'.ToString(),string.Empty);
                               }
                           }else{
                              username = string.Empty;
                              password = string.Empty;
                           }
                       }
                       // When the last entry goes, the list closes; either way the change is saved
                       // to PlayerPrefs straight away.
                       if(PlayerManager.userNameAndPwdList.Count < 1){
                           isShowList = false;
                       }
                       //实时存储数据
                       Config.SaveListToPlayerPrefs();
                   }
               }
            }
        }else if(showListLength >= 1){
             //显示第一个账号
             GUI.DrawTexture(guiRes.rects[22], guiRes.images[22]);
        }
        
        GUI.enabled = oldEnable;
    }
    
    public void DrawHintBox( Rect targetposition, bool showme, HintType type ) {
    }        
    
    public GuiData GetGUIData() {
        return gdata;
    }
    
    public int CurrentClickButton() {
        return 0;        
    }
    
    public void GUIEvent( int eventType ) {
        // Recorded on the GUI manager even when the event is then ignored; accepted events need
        // focus and an enabled input state and play the click sound.
        Control.guiManager.currentGUIEventType = eventType;
        if ( !gdata.isFocus || !Control.inputManager.GetState() )
			return;
        Control.audioManager.PlaySound( "yx_ui_dianji", 0, 0 );
        Control.sceneManager.GetCamera();
        switch( eventType ) {
            case 0:{
                      if( isRememberPWD){
                           isRememberPWD = false;
                      } else {
                           isRememberPWD = true;
                      }
                      Debuger.Log("isRememberPWD: " + isRememberPWD);
                      break;
                   }
            case 1:{
                       // Only hides this screen. The registration screen's outside-click event
                       // later closes all GUIs and opens a fresh login screen.
                       gdata.isShow = false;
                       Control.guiManager.OpenGUI(new UserRegisterGUI());                        
                       break;
                   }
            case 2:{
	                   // The name is checked before the password, and each empty one gives its own
	                   // tip. Login receives the password through Utils.SimpleEncrypt.
	                   // PlayerManager keeps the entered name and password, which are the fields
	                   // Action's post-registration login reads.
	                   if (username == string.Empty) {
	                       Control.guiManager.OpenGUI(new TipsInfoGUI( 2.0f,"请输入您的账号！",CommonText.textColors[7],false));  
	                   } else if ( password == string.Empty ) {
                           Control.guiManager.OpenGUI(new TipsInfoGUI( 2.0f,"请输入您的密码！",CommonText.textColors[7],false));  
                       } else {
                           Control.messageHandler.Login( username, Utils.SimpleEncrypt(password) );
                           PlayerManager.strLoginAccount = username;
                           PlayerManager.strLoginPwd = password;
                           // The remember flag is persisted only here.
                           Config.SetRememberPwdFlag( isRememberPWD );
                       }
                       break;
                   }
            case 3: { Control.guiManager.OpenGUI(new QuickRegisterGUI());
                       break;}  
            
            case 4: { Control.guiManager.OpenGUI(new SettingGUI(1));
                       break;}
                       
            case 5: {
                       isShowList = !isShowList;
                        break;  
                  }                
        }
    }
    
    public void SetFoucs( bool ok ) {
        gdata.isFocus = ok;
    }
    
    public void SetPassWord( string pwd ) {
        password = pwd;
    }
    
    public void SetUserName( string user ) {
        username = user;
    }
    
    //根据缓存用户名串切换成list
    public void InitUserAndPwdList(){
         // The PlayerPrefs value "username" holds entries separated by U+001D. Each new entry is
         // stored with U+001D appended, and an entry whose name (the part before U+001E) is
         // already listed is skipped. Example: "a" U+001E "p1" U+001D "b" U+001E "p2", with "a"
         // already listed, adds only "b" U+001E "p2" U+001D. Because the list lives on
         // PlayerManager, running Init again adds no duplicates. An empty preference splits into
         // one empty entry, which is skipped.
         string names = PlayerPrefs.GetString("username");
         string [] nameAndPwds = names.Split('\u001D');
         bool  isHaveSame =false ;
         for(int i = 0; i < nameAndPwds.Length;i++){
              if(nameAndPwds[i] != null && nameAndPwds[i].Length > 0){
                  isHaveSame = false;
                  for(int j = 0; j < PlayerManager.userNameAndPwdList.Count;j++){
                     if(PlayerManager.userNameAndPwdList[j] != null && PlayerManager.userNameAndPwdList[j].Length > 0){
                         string [] name = (PlayerManager.userNameAndPwdList[j]).Split('\u001E');
                         if(name[0] == nameAndPwds[i].Split('\u001E')[0]){
                             isHaveSame =true;
                             Debuger.Log("列表中第" + j +"个与nameAndPwds[i]相等");
                             break;
                         }
                         
                     }
                  }
                  if(!isHaveSame){
                      PlayerManager.userNameAndPwdList.Add( nameAndPwds[i] + '\u001D');
                  }
              }
         }
    }

    public void SetShowListLength(){
       // Caps the row count at 5 and uses 0 for an empty list, so 7 saved accounts show 5 rows and
       // 3 show 3; the click area is one row height times that count.
       if(PlayerManager.userNameAndPwdList.Count > 0){
             if(PlayerManager.userNameAndPwdList.Count >= 5){
                 showListLength = 5;
             }else{
                 showListLength = PlayerManager.userNameAndPwdList.Count;
             }
        }else{
             showListLength = 0;
        }
        
        clickRectInList = new Rect(gdata.x + guiRes.rects[28].x,gdata.y + guiRes.rects[28].y,guiRes.rects[28].width,guiRes.rects[28].height * showListLength);
    }
}
