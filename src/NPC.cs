using System.Collections.Generic;

/// <summary>
/// NPC: what the player talks to. Active opens its talk (or the tracked task's talk); after the
/// talk HandleFuncUI opens its function buttons.
/// </summary>
public class NPC
{
	public long id;
	public string name;
	public string strPhoto;
	public string talk;
	public NPCState npcState;

	public string[] functionIDS;		//NPCManager.btnDic 的键
	public string[] functionNames;
	public string[] functionParams;

	public int headTaskStatus;			//0无 1可接 2进行中 3可交付, taskFlagTexture[headTaskStatus - 1]
	public bool needCheckHeadStatus = true;
	public bool checkFindroad;			//寻路到达后激活

	public string boardcastTak;			//头顶喊话
	public bool isShowBoardcastTalk;
	public float showStartTime;

	/// <summary>
	/// "id,name|id,name": the function buttons; a button without a name keeps the one of btnDic.
	/// Empty or "~" means none.
	/// </summary>
	public void SetFunction(string function)
	{
		functionIDS = null;
		functionNames = null;
		if (string.IsNullOrEmpty(function) || function == "~")
		{
			return;
		}
		string[] items = function.Split('|');
		functionIDS = new string[items.Length];
		functionNames = new string[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			string[] pair = items[i].Split(',');
			functionIDS[i] = pair[0];
			FunctionBtn fb;
			if (pair.Length > 1)
			{
				functionNames[i] = pair[1];
			}
			else if (Control.npcManager.btnDic.TryGetValue(pair[0], out fb))
			{
				functionNames[i] = fb.name;
			}
		}
		SetFunctionParam(null);
	}

	/// <summary>
	/// "param|param", one for each function button in the same order.
	/// </summary>
	public void SetFunctionParam(string func_flags)
	{
		if (functionIDS == null)
		{
			functionParams = null;
			return;
		}
		functionParams = new string[functionIDS.Length];
		if (string.IsNullOrEmpty(func_flags) || func_flags == "~")
		{
			return;
		}
		string[] items = func_flags.Split('|');
		for (int i = 0; i < items.Length && i < functionParams.Length; i++)
		{
			functionParams[i] = items[i];
		}
	}

	//打开对话: the talk of a tracked task, else the NPC's own
	public void Active()
	{
		Control.npcManager.SetCurrentNPC(this);
		string taskTalk = Control.npcManager.taskTalkid != -1 ? Control.npcManager.GetNPCTalk(Control.npcManager.taskTalkid) : null;
		if (taskTalk != null)
		{
			StoryInfo info = new StoryInfo();
			info.storyType = EnumStoryType.Dialog;
			info.dialogInfos = new DialogInfo[1];
			info.dialogInfos[0] = new DialogInfo();
			info.dialogInfos[0].iPosition = 1;
			info.dialogInfos[0].strFace = strPhoto;
			info.dialogInfos[0].strName = name;
			info.dialogInfos[0].strWords = taskTalk;
			Control.guiManager.OpenGUI(new GameStoryGUI(info, 2));
		}
		else
		{
			Control.guiManager.OpenGUI(new GameStoryGUI(1, strPhoto, name, talk));
		}
	}

	//打开功能界面
	public void HandleFuncUI()
	{
		Control.guiManager.OpenGUI(new NPCFunctionGUI(this));
	}

	/// <summary>
	/// 3 when a step of an accepted task sends the player to this NPC ("0,npcid,talkid" or
	/// "1,npcid,talkid"), else 0.
	/// </summary>
	public int GetHeadTaskStatus()
	{
		if (Control.taskManager == null || Control.taskManager.tasks == null)
		{
			return 0;
		}
		foreach (Task task in Control.taskManager.tasks.Values)
		{
			if (task.state != Task.STATE_ACCEPTED || task.task_event == null)
			{
				continue;
			}
			foreach (TaskEvent te in task.task_event)
			{
				if (te.state != TaskEvent.STATE_ACCEPTED || te.guide == null)
				{
					continue;
				}
				string[] guide = te.guide.Split(',');
				long npcid;
				if (guide.Length > 1 && (guide[0] == "0" || guide[0] == "1") && long.TryParse(guide[1], out npcid) && npcid == id)
				{
					return 3;
				}
			}
		}
		return 0;
	}
}
