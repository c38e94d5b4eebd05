/*
 * Timed yes/no prompt for an incoming invitation; only team invitations get wording and a handler.
 * For team invitations, the constructor and Modify build the question text and a
 * TeamInvitationQuestion, which receives OK or cancel. Action counts down 20 seconds and cancels
 * by itself when time runs out, and Draw shows the prompt as a centred window kept in front.
 * Modify and Remove let the caller match a new or withdrawn invitation to this dialog by inviter
 * id and type.
 */
using UnityEngine;


public class InvitationGUI :  IGUI
{
    GUIResource guiRes;
    GuiData gdata;
    IGUIEvent guievent;

    string strQuestion;

    int iIntiver;
    string strIntiver;
    string strTarget;
    EInvitationType currType;

    /// <summary>
    /// Seconds left. The value -1 marks that the timeout has already fired.
    /// </summary>
    float limitTime = 20;

    public InvitationGUI(int intiverId, string intiverName,string target,int sceneID,
        EInvitationType type, string profession = "", int level = 0)
    {
        iIntiver = intiverId;
        strIntiver = intiverName;
        strTarget = target;
        currType = type;
        // Only the Team case sets strQuestion and guievent. Other types leave both null, so no
        // question is shown and the OK and cancel buttons do nothing.
        switch (currType)
        {
            case EInvitationType.Clan:// 入帮邀请
                break;

            case EInvitationType.Team://组队邀请
                strQuestion = strIntiver + "邀请你进入" + strTarget + ",是否同意?"
                    + "\n（可在系统设置中屏蔽组队邀请）";
                guievent = new TeamInvitationQuestion( iIntiver,sceneID);
                break;

            case EInvitationType.Apprentice:// 收徒邀请
                break;

            case EInvitationType.Recruit:// 入队招募
                break;
        }
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public bool Modify(int role, string target, int sceneID, EInvitationType type, string profession = "", int level = 0)
    {
        // A different inviter or type returns false, so the caller can open a separate dialog.
        if (role != iIntiver || currType != type)
        {
            return false;
        }
        strTarget = target;
        switch (type)
        {
            case EInvitationType.Clan:// 入帮邀请
                break;

            case EInvitationType.Team://组队邀请
                // Rebuilds the text and the handler with the new target and scene.
                strQuestion = string.Format("{0}邀请你进入{1},是否同意?", strIntiver, target);
                guievent = new TeamInvitationQuestion(iIntiver, sceneID);
                break;

            case EInvitationType.Apprentice:// 收徒邀请
                break;

            case EInvitationType.Recruit:// 入队招募
                break;
        }

        // Refreshing restarts the full 20-second countdown.
        limitTime = 20;

        return true;
    }

    // 删除掉对应的邀请对话框
    public bool Remove(int role, EInvitationType type)
    {
        // Only reports whether this dialog matches; closing it is left to the caller.
        if (iIntiver == role && type == currType)
        {
            return true;
        }
        return false;
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_InvitationGUI;
        guiRes = new GUIResource("QuestionGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centred on the screen rather than placed at the resource origin.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;
    }

    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        strQuestion = null;
        gdata = null;
        guievent = null;
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        if (limitTime != -1)
        {
            // For example, with 0.5 s left and a 0.6 s frame, limitTime becomes -0.1, is then set
            // to -1, and cancel fires once.
            limitTime -= Time.deltaTime;
            if (limitTime <= 0)
            {
                limitTime = -1;
                // GUIEvent skips the cancel if the dialog has no focus, and the -1 value stops
                // later frames from trying again.
                GUIEvent((int)GUIEventType.GUICancel);
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.Window(gdata.id, new Rect(gdata.x, gdata.y, gdata.width, gdata.height), QuestionWindow, string.Empty, GUIStyle.none);
            // Called every frame so the prompt stays above other windows.
            GUI.BringWindowToFront(gdata.id);
        }
    }

    void QuestionWindow(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)Rects.R3], guiRes.images[(int)Rects.R3], 10);
        // The countdown is shown in whole seconds, so 19.7 shows as (19). Once the value is -1 the
        // suffix disappears.
        GUI.Label(guiRes.rects[(int)Rects.R5], strQuestion + ((limitTime > 0) ? ("(" + (int)limitTime + ")") : string.Empty), CommonText.str22middleStyles[16]);
        if (MyGUI.Button(guiRes.rects[(int)Rects.R8], "拒绝", CommonStyle.buttonStyle35))
        {
            GUIEvent((int)GUIEventType.GUICancel);
            // Returning right after the event skips the rest of the window for this frame.
            return;
        }
        if (MyGUI.Button(guiRes.rects[(int)Rects.R1], "同意", CommonStyle.buttonStyle))
        {
            GUIEvent((int)GUIEventType.GUIOk);
            return;
        }
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
    public GuiData GetGUIData()
    {
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        // Every event needs focus before it is handled.
        if (!gdata.isFocus)
        {
            return;
        }

        if (eventType == (int)GUIEventType.GUIClose)
        {
            guievent.ProcessCancel();
        }
        else if (eventType == (int)GUIEventType.GUIOk)
        {
            if (guievent != null)
            {
                guievent.ProcessOK();
            }
        }
        else if (eventType == (int)GUIEventType.GUICancel)
        {
            if (guievent != null)
            {
                guievent.ProcessCancel();
            }
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}
