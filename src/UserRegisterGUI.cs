/*
 * Runs the account registration form. Init loads the layout at the resource origin. While the form
 * is focused, Action re-checks the name, password and confirmation through Utils every frame and
 * treats a click outside the window as event 1. Event 1 closes all GUIs and opens a new
 * UserLoginGUI. ShowMainWindow draws each field with a placeholder when empty, or a pass or fail
 * icon from the cached checks. Event 2 registers only when all three checks pass, and event 3
 * opens the terms window.
 */
using UnityEngine;

public class UserRegisterGUI : IGUI {
    GUIResource guiRes;
    GuiData gdata;
    string username = string.Empty;
    string firstpassword = string.Empty;
    string secondpassword = string.Empty;
    string usernameTips = "账号只允许6-12位英文和数字.不区分大小写.";
    string firstPWDTips = "密码只允许6-12位英文和数字.不区分大小写.";
    string secondPWDTips = "再次输入密码要和密码一致.";
    /// <summary>
    /// Set by Action on each focused frame; ShowMainWindow and event 2 read them, so they reflect
    /// the fields as of the latest Action.
    /// </summary>
    bool isUsernameTrue, isFirstPWDTrue, isSecondPWDTrue;
    
    /// <summary>
    /// Does nothing; Init has to run before Open, Draw or GUIEvent, which all read gdata.
    /// </summary>
    public UserRegisterGUI() {
    }
    
    public void SetGUIResourceList() {
        Control.guiManager.guiResources.Add( guiRes );
    }
    
    public void Open() {
        gdata.isShow = true;
        Control.audioManager.PlaySound( "yx_ui_chuangkou3", 0, 0 );
    }
    
    public void Close() {
        Free();
    }
    
    public void Init() {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_UserRegisterGUI;
        guiRes = new GUIResource( "UserRegisterGUI",true,-1,-1 );
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
    }
    
    /// <summary>
    /// Nulls gdata, so Draw stops rendering, and releases the layout through guiRes.Free.
    /// </summary>
    void Free() {
        gdata = null;
        if ( guiRes != null ) {
            guiRes.Free();
            guiRes = null;
        }
        username = null;
        firstpassword = null;
        secondpassword = null;
        usernameTips = null;
        firstPWDTips = null;
        secondPWDTips = null;
    }
    
    public void Action() {
        if ( gdata != null && gdata.isShow ) {
            if ( gdata.isFocus ) {
                isUsernameTrue = Utils.CheckUserName( username );
                isFirstPWDTrue = Utils.CheckPassword( firstpassword );
                isSecondPWDTrue = Utils.CheckSecondPassword( firstpassword,secondpassword );
                Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
                if ( Control.inputManager.GetMouseButtonDown(0) ) {
                   // Compares the scaled mouse position with the window's own rectangle, so any
                   // press outside the form counts as leaving it.
                   if( !(new Rect(gdata.x,gdata.y,gdata.width,gdata.height).Contains(pos)) ) {
                      GUIEvent(1); 
                      return; 
                   }
                }
            }
        }
    }
    
    public void Draw() {
        if ( gdata != null && gdata.isShow ) {
            GUI.BeginGroup( new Rect( gdata.x,gdata.y,gdata.width,gdata.height ) );
                ShowMainWindow( gdata.id );
            GUI.EndGroup();
        }
    }
    
    void ShowMainWindow( int windowID ) {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3],guiRes.images[3],10);
        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        MyGUI.Label(guiRes.rects[103],"账号注册",CommonText.str30middleStyles[0],1.0f);
        
        GUI.Label( guiRes.rects[24],"账号",CommonText.str20leftStyles[10] );//"账号" 

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        if( gdata != null && gdata.isFocus ) {
            username = GUI.TextArea( guiRes.rects[18],username,12,CommonText.str18leftStyles[10] );
        }
        // Each field has three states: empty shows the placeholder, valid draws images[13] and
        // invalid draws images[21] at the field's mark rectangle.
        if( username.Length == 0 ) {
            GUI.Label( guiRes.rects[18],"6-12位英文或数字",CommonText.str18leftStyles[9] );
        } else if ( isUsernameTrue ) {
            GUI.DrawTexture( guiRes.rects[13], guiRes.images[13]);
        } else {
            GUI.DrawTexture( guiRes.rects[13], guiRes.images[21]);
        }

        GUI.Label( guiRes.rects[20],"密码",CommonText.str20leftStyles[10] );//"密码" 
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[5]);
        if( gdata != null && gdata.isFocus ) {
            // Masked with '*' and capped at 12 characters, like the name field.
            firstpassword = Utils.GUIPasswordField( guiRes.rects[10],firstpassword,'*',12 ,CommonText.str18leftStyles[10]);

        }
        if( firstpassword.Length == 0 ) {
            GUI.Label( guiRes.rects[10],"6-12位英文或数字",CommonText.str18leftStyles[9] );
        } else if ( isFirstPWDTrue ) {
            GUI.DrawTexture( guiRes.rects[2], guiRes.images[13]);
        } else {
            GUI.DrawTexture( guiRes.rects[2], guiRes.images[21]);
        }

        GUI.Label( guiRes.rects[22],"确认密码",CommonText.str20leftStyles[10] );        //"确认密码" 
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[5]);
        if( gdata != null && gdata.isFocus ) {
            secondpassword = Utils.GUIPasswordField( guiRes.rects[11],secondpassword,'*',12 ,CommonText.str18leftStyles[10]);
        }
        if( secondpassword.Length == 0 ) {
            GUI.Label( guiRes.rects[11],"请再次输入密码.",CommonText.str18leftStyles[9] );//"请再次输入密码."
        } else if ( isSecondPWDTrue ) {
            GUI.DrawTexture( guiRes.rects[4], guiRes.images[13]);
        } else {
            GUI.DrawTexture( guiRes.rects[4], guiRes.images[21]);
        }
        
        GUI.Label( guiRes.rects[14],"注册即同意",CommonText.str20middleStyles[9] );//"注册即同意" 
        GUI.Label( guiRes.rects[15],"《游戏服务条款》",CommonText.str20middleStyles[5] );//"《游戏服务条款》" 

        // An invisible button over the terms label opens the terms window.
        if( GUI.Button( guiRes.rects[15],string.Empty,GUIStyle.none ) ) {
            GUIEvent(3);
        }
        if( MyGUI.Button( guiRes.rects[8],"确定注册",CommonStyle.buttonStyle ) ) {
            GUIEvent(2);
        }
    }    
    
    public void DrawHintBox( Rect targetposition, bool showme, HintType type )
    {
    }        
    
    public GuiData GetGUIData() {
        return gdata;
    }
    
    public int CurrentClickButton() {
        return 0;        
    }
    
    public void GUIEvent( int eventType ) {
        // The event type is recorded before the focus and input checks, which drop the event
        // unless both pass; accepted events play the click sound.
        Control.guiManager.currentGUIEventType = eventType;
        if ( !gdata.isFocus || !Control.inputManager.GetState() )
            return;
        Control.audioManager.PlaySound( "yx_ui_dianji", 0, 0 );

        switch( eventType ) {
            case 1:{
                        // All GUIs are closed and a new UserLoginGUI is built with the
                        // parameterless constructor, so it reads the saved name and password from
                        // Config again.
                        Control.guiManager.CloseAllGUI();
                        Control.guiManager.OpenGUI(new UserLoginGUI());
                   }
                   break;
            
            case 2:{
                       // Submits only when all three cached checks pass. PlayerManager keeps the
                       // entered name and password, while Register receives the password through
                       // Utils.SimpleEncrypt. Any failed check shows a single tip that does not
                       // say which field failed.
                       if ( isUsernameTrue && isFirstPWDTrue && isSecondPWDTrue ) {
                           PlayerManager.strLoginAccount = username;
                           PlayerManager.strLoginPwd = firstpassword;
                           Control.messageHandler.Register( username,Utils.SimpleEncrypt(firstpassword));						   
                       } else {
			               Control.guiManager.OpenGUI(new TipsInfoGUI( 2.0f,"信息填写不正确！",CommonText.textColors[7],false));    
			           }
                       break;
                   }
            case 3:{
                       Control.guiManager.OpenGUI(new QuabeVelServiceGUI() );
                       break;   
                   }
        }
    }    
    
    public void SetFoucs( bool ok ) {
        gdata.isFocus = ok;
    }
    
    public string GetUsername(){
        return username;
    }
    
    /// <summary>
    /// Empties the three fields; the check flags follow on the next focused Action.
    /// </summary>
    public void ClearEditContent(){
        username = string.Empty;
        firstpassword = string.Empty;
        secondpassword = string.Empty;
    }
}
