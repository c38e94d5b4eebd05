/*
 * Update asks GetHeadTaskStatus for a fresh status only on the frame after needCheckHeadStatus is
 * set, then clears it, so setting the flag again requests one more scan. The flag object stays
 * hidden while a shout shows, and OnGUI draws that shout on each GUI pass until Update's timer
 * clears isShowBoardcastTalk.
 */
using UnityEngine;

/// <summary>
/// The script on an NPC's model: keeps its head task flag, shows its shout for
/// NPCManager.NPC_TALK_SHOW_TIME seconds and activates it when the player arrives after a path.
/// </summary>
public class NPCState : MonoBehaviour
{
	public NPC npc = new NPC();
	public Transform tf;
	public GameObject taskFlag;			//头顶任务标记

	private GUIStyle talkStyle;

	void Awake()
	{
		npc.npcState = this;
		tf = transform;
		taskFlag = new GameObject("taskFlag");
		taskFlag.transform.parent = tf;
		taskFlag.SetActive(false);
	}

	void Update()
	{
		if (npc.needCheckHeadStatus)
		{
			npc.needCheckHeadStatus = false;
			npc.headTaskStatus = npc.GetHeadTaskStatus();
		}

		if (npc.isShowBoardcastTalk && Time.realtimeSinceStartup - npc.showStartTime > NPCManager.NPC_TALK_SHOW_TIME)
		{
			npc.isShowBoardcastTalk = false;
		}
		taskFlag.SetActive(npc.headTaskStatus > 0 && !npc.isShowBoardcastTalk);

		// 寻路到达
		if (npc.checkFindroad && PlayerManager.playerPos != null
			&& (tf.position - PlayerManager.playerPos.CurrPosition).sqrMagnitude <= NPCManager.NPC_TURN_AROUND_RANGE)
		{
			// The range is compared with a squared distance, and clearing checkFindroad before
			// Active makes one arrival open the talk only once.
			npc.checkFindroad = false;
			Control.npcManager.ResetTargetNPC();
			npc.Active();
		}
	}

	void OnGUI()
	{
		if (!npc.isShowBoardcastTalk || string.IsNullOrEmpty(npc.boardcastTak) || Camera.main == null)
		{
			return;
		}
		Vector3 point = Camera.main.WorldToScreenPoint(tf.position + Vector3.up * 2.5f);
		// A point behind the camera has z at or below zero, so no label is drawn.
		if (point.z <= 0)
		{
			return;
		}
		if (talkStyle == null)
		{
			talkStyle = new GUIStyle(CommonText.str20middleStyles[0]);
			talkStyle.wordWrap = true;
		}
		GUI.matrix = GUIManager.gui_matrix;
		float x = point.x / GUIManager.gui_scale.x;
		float y = (Screen.height - point.y) / GUIManager.gui_scale.y;
		// The label is 300 wide, centred on the point, with its bottom edge at the point: x 500
		// and y 400 give a rect spanning 350 to 650 across and 340 to 400 down.
		GUI.Label(new Rect(x - 150f, y - 60f, 300f, 60f), npc.boardcastTak, talkStyle);
	}
}
