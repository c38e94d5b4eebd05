using UnityEngine;

/// <summary>
/// Dialog handler after an account action, holding the save type, user name and password. OK acts
/// only for ModifySave: it closes the related windows and fills the open login window with the name
/// and an empty password. After a successful change it also forgets the stored password of the
/// modified account. Cancel closes every window and opens a fresh login window.
/// </summary>
public class SaveAccountAndPwd : IGUIEvent
{
    
    public enum EnumSaveAccountType
    {
        LoginSave,
        ModifySave,
        QuickRegSave
    }
    
    private EnumSaveAccountType saveType;
    private string strUserName;
    private string strPwd;

    public SaveAccountAndPwd(EnumSaveAccountType type,string username,string pwd)
    {
        saveType = type;
        strUserName = username;
        strPwd = pwd;
        // Writes the user name to the debug log at construction.
        Debuger.Log("strUserName: " + strUserName);
    }
        
    public void ProcessOK()
    {
        if (saveType == EnumSaveAccountType.LoginSave)
        {
        }
        else if(saveType == EnumSaveAccountType.ModifySave)
        {
            // The prompt and both password windows close before the login window is filled in.
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
            Control.guiManager.CloseGUI(GUIDef.GUI_ModifyPasswordGUI);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuickEnterGameGUI);            
            UserLoginGUI guilogin = (UserLoginGUI)Control.guiManager.FindGUI(GUIDef.GUI_UserLoginGUI);

            // If no login window is open, nothing is filled in.
            if (guilogin != null)
            {
                guilogin.SetUserName(strUserName);
                guilogin.SetPassWord(string.Empty);

                if (UserLoginGUI.isModifySuccess)
                {
                    // The password is forgotten for the static modified user name, not for
                    // strUserName.
                    Config.UnSavePassword(UserLoginGUI.modifyUserName);
                }
            }
        }
        else if(saveType == EnumSaveAccountType.QuickRegSave)
        {
        }
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseAllGUI();
        UserLoginGUI gui = new UserLoginGUI();
        Control.guiManager.OpenGUI(gui);
    }
}
