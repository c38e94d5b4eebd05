using UnityEngine;

/// <summary>
/// Confirm handler for downloading a resource section. OK closes the prompt, sets the updater to
/// fetch the file list, marks it as downloading and shows the progress bar. Cancel frees the
/// account data instead.
/// </summary>
public class UpdateResourceQuestion : IGUIEvent
{
    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        UpdateSectionResourceManager.status = UpdateSectionResourceManager.STATUS_DOWNLOAD_FILELIST;
        UpdateSectionResourceManager.download_status = UpdateSectionResourceManager.STATUS_DOWNLOADING;
        UpdateSectionResourceManager.isNeedShowProcessingBar = true;

        //更改战斗界面的UI状态
        if (Control.fightGUI != null)
        {
            Control.fightGUI.HideAllUI = true;
            Control.inputManager.HideJoystickTex(true);
        }
    }

    public void ProcessCancel()
    {
        Control.actorManager.QuitAccountFreeData();
    }
}
