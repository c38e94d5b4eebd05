/*
 * Draws a chapter-selection screen as an IMGUI group and turns its clicks into actions. Init
 * builds the GuiData and GUIResource, sets up layout through FubenManager and loads the current
 * chapter. Draw then renders the chapter name, its checkpoints, the star-reward button and the
 * paging and return buttons each frame. Every click goes to GUIEvent as a numeric code, and
 * GUIEvent checks the event filter, the guide manager and input focus before acting. Click
 * handlers first store the clicked checkpoint id or reward data in fields, which GUIEvent then
 * reads; paging changes FubenManager.iSelectedIndex and reloads currChapter.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡选择界面.
/// </summary>
public class ChooseFubenGUI:IGUI
{
	/// <summary>
	/// 难度最大档次.
	/// </summary>
	public const int MAX_DIFFICULT_TYPE = 3;
	/// <summary>
	/// 每个章的最大关卡星数总和.
	/// </summary>
	public const int MAX_STAR_VALUE = 3;
	/// <summary>
	/// 每个章的章节(关卡组)奖励数量.
	/// </summary>
	public const int MAX_AWARD_VALUE = 3;

	private GuiData guiData;
	private GUIResource guiRes;
	/// <summary>
	/// Singleton reference; Close sets it back to null, so the next Instance call builds a fresh
	/// object that needs Init again.
	/// </summary>
	private static ChooseFubenGUI chooseFubenGUI = null;

	//当前章节.
	private static int iSelectedChapter;
	private string strName;
	private string strDes;

	/// <summary>
	/// 难度纹理.
	/// </summary>
	private Texture2D[] texDiffcult;
	/// <summary>
	/// Id of the last checkpoint icon clicked, written by DrawCheckpoints just before GUIEvent(4)
	/// reads it.
	/// </summary>
	private int clickCheckpoint;

	/// <summary>
	/// Reward list and star requirement copied from the chapter award at click time and read by
	/// events 5 and 6; the requirement is narrowed to short by a cast.
	/// </summary>
	Reward[] clickStore;
	short clickStoreNeedApp;

	/// <summary>
	/// Chapter being shown; while null, Window draws only the frame, the decorations and the return
	/// button.
	/// </summary>
	private Chapter currChapter;

	private ChooseFubenGUI()
	{
	}

	/// <summary>
	/// Sets the GU ires list.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	/// <summary>
	/// 单例模式把章索引传进去.
	/// 章索引大于 0 表示 打开界面的同时重置 章索引
	/// </summary>
	/// <returns>The instance.</returns>
	public static ChooseFubenGUI Instance(int chapter = -1)
	{
		if (chooseFubenGUI == null) {
			chooseFubenGUI = new ChooseFubenGUI ();
		}
		// Overwritten on every call, so calling Instance without an argument resets the chapter to
		// -1 even when the object already exists.
		iSelectedChapter = chapter;
		return chooseFubenGUI;
	}

	public void FinishLoadAllChapterData()
	{
		// Loads only when no chapter was obtained yet; an already loaded chapter is kept as it is.
		if (this.currChapter == null) {
			this.currChapter = FubenManager.GetCurrChapterInfo (currChapter, iSelectedChapter);//重置
		}
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		//总控
		guiData = new GuiData ();
		guiData.isShow = false;
		guiData.id = GUIDef.GUI_ChooseFubenGUI;
		guiData.isSingleUI = true;
		//主界面资源
		guiRes = new GUIResource ("ChooseFubenGUI", true);
		guiData.x = (int)guiRes.ox;
		guiData.y = (int)guiRes.oy;
		guiData.width = guiRes.width;
		guiData.height = guiRes.height;

		//获取 三种难度的卡牌 ---- 基础背景 定义
		texDiffcult = new Texture2D[3];
		// Indexed by Checkpoint.bdifficulty in DrawCheckpoints, so that value must be 0, 1 or 2.
		texDiffcult[0] = guiRes.images[1];
		texDiffcult[1] = guiRes.images[2];
		texDiffcult[2] = guiRes.images[17];

		//初始化各 可变组件 位置
		FubenManager.InitGUIRects (guiRes);//这里的组件位置变化包括变化摆列逻辑
		// Layout is set up from guiRes before the chapter info is requested with the chapter index
		// passed to Instance.
		currChapter = FubenManager.GetCurrChapterInfo (currChapter, iSelectedChapter);//章(一组关卡)信息
	}

	/// <summary>
	/// Open this instance.
	/// </summary>
	public void Open()
	{
		guiData.isShow = true;
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	public void Close()
	{
		guiData.isShow = false;
		// Dropping the singleton and guiData means Draw skips this object and GetGUIData returns
		// null afterwards.
		chooseFubenGUI = null;
		guiData = null;
		guiRes.Free();
	}

	/// <summary>
	/// Action this instance.
	/// </summary>
	public void Action()
	{
	}

	/// <summary>
	/// Draw this instance.
	/// </summary>
	public void Draw()
	{
		// guiData is null after Close, so this check keeps a closed screen from drawing.
		if (guiData != null && guiData.isShow)
		{
			GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
			Window(guiData.id);
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Window the specified windowId.
	/// </summary>
	/// <param name="windowId">Window identifier.</param>
	void Window(int windowId)
	{
		// With no chapter, only the frame, the return button and the fixed decorations are drawn.
		if (this.currChapter == null) {//异常结构界面处理
			GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
			GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
			if (GUI.Button(guiRes.rects[10], string.Empty, CommonStyle.returnButtonStyle))
			{
				// Returns at once so nothing more is drawn after the close request.
				GUIEvent(1);//OUT
				return;
			}
			GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
			GUI.DrawTexture(guiRes.rects[30], guiRes.images[30]);
			GUI.DrawTexture(guiRes.rects[34], guiRes.images[34]);
			return;
		}
		GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
		GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
		GUI.Label(guiRes.rects[31], currChapter.strName, CommonText.str30leftStyles[4]);

		//渲染关卡数据
		DrawCheckpoints(currChapter.checkpoints);
		
		GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);
		GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
		// Star progress against the award threshold, shown for example as "5/9".
		GUI.Label(guiRes.rects[22], string.Format("{0}/{1}", currChapter.iCurrApp, currChapter.currAward.iNeedApp), CommonText.str20leftStyles[0]);

		// Three states: claimed shows image 39 and opens a reward preview (event 6); claimable but
		// unclaimed shakes the icon and requests the award (event 5); not yet claimable draws it
		// gray and also previews (event 6).
		if (currChapter.currAward.canGet)
		{
			if(currChapter.currAward.hadGet){//领了奖
				GUI.DrawTexture(guiRes.rects[27], guiRes.images[39]);//领了奖
				if(GUI.Button(guiRes.rects[27], string.Empty, GUIStyle.none)){//需要打开一个界面展示 奖励内容
					clickStoreNeedApp = (short)currChapter.currAward.iNeedApp;
					clickStore = currChapter.currAward.allAwards;
					GUIEvent(6);
				}
			}else{//未领奖
				Graphics.DrawShockTexture(guiRes.rects[27],guiRes.images[27],1.5f,10.0f);
				if(GUI.Button(guiRes.rects[27], string.Empty, GUIStyle.none))
				{
					clickStoreNeedApp = (short)currChapter.currAward.iNeedApp;
					// Only the threshold is stored here; event 5 sends it together with
					// currChapter.iChapterID.
					GUIEvent(5);
				}
			}
		}
		else
		{
			Graphics.DrawGrayTexture(guiRes.rects[27], guiRes.images[27]);
			if(GUI.Button(guiRes.rects[27], string.Empty, GUIStyle.none))
			{
				clickStoreNeedApp = (short)currChapter.currAward.iNeedApp;
				clickStore = currChapter.currAward.allAwards;
				GUIEvent(6);
			}
		}

		GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
		GUI.DrawTexture(guiRes.rects[30], guiRes.images[30]);

		GUI.DrawTexture(guiRes.rects[34], guiRes.images[34]);//绘制碗
		//左右翻页
		if (FubenManager.iSelectedIndex > 0)
		{
			if(FubenManager.allChapters.Count > 1)
			if (GUI.Button(guiRes.rects[20], string.Empty, CommonStyle.leftPageButtonStyle))
			{
				GUIEvent(2);
			}
		}
		
		// The right arrow shows while index + 1 <= iMaxIndex; with iMaxIndex 3, index 2 shows it
		// and index 3 hides it.
		if (FubenManager.iSelectedIndex + 1 <= FubenManager.iMaxIndex)
			if (GUI.Button(guiRes.rects[19], string.Empty, CommonStyle.rightPageButtonStyle))
		{
			GUIEvent(3);
		}
		
		if (GUI.Button(guiRes.rects[10], string.Empty, CommonStyle.returnButtonStyle))
		{
			GUIEvent(1);
		}
	}

	private void DrawCheckpoints(List<Checkpoint> checkpoints)
	{
		if (checkpoints == null)
		{
			return;
		}

		int j;
		foreach (Checkpoint fuben in checkpoints)
		{
			// A checkpoint with a negative appraisal is neither drawn nor clickable.
			if (fuben.iAppraisal < 0)
			{
				continue;
			}

			GUI.DrawTexture(fuben.nameBgRect, guiRes.images[9]);

			GUI.Label(fuben.nameRect, fuben.strName, CommonText.str20middleStyles[0]);

			GUI.DrawTexture(fuben.typeRect, texDiffcult[fuben.bdifficulty]);
			if (GUI.Button(fuben.iconRect, string.Empty, GUIStyle.none))
			{
				clickCheckpoint = fuben.iCheckpointId;
				GUIEvent(4);
			}

			if (fuben.linkRects != null)
			{
				// Main-line checkpoints draw their links with image 40, others with image 15.
				if (fuben.isMain)
				{
					foreach (Rect drawRect in fuben.linkRects)
					{
						GUI.DrawTexture(drawRect, guiRes.images[40]);
					}
				}
				else
				{
					foreach (Rect drawRect in fuben.linkRects)
					{
						GUI.DrawTexture(drawRect, guiRes.images[15]);
					}
				}
			}

			//绘制星级
			for (j = 0; j < fuben.appRects.Length; j++)
			{
				// iAppraisal counts lit stars; with iAppraisal 2 and three rects, j = 0 and 1 are
				// lit and j = 2 is dark.
				if (fuben.iAppraisal > j)
				{
					GUI.DrawTexture(fuben.appRects[j], guiRes.images[13]);//亮的
				}
				else
				{
					GUI.DrawTexture(fuben.appRects[j], guiRes.images[6]);//暗的
				}
			}
		}
	}

	/// <summary>
	/// Currents the click button.
	/// </summary>
	/// <returns>The click button.</returns>
	public int CurrentClickButton()
	{
		return -1;
	}

	public void DrawHintBox(Rect targetposition,bool showme,HintType type)
	{		
	}
	
	/// <summary>
	/// Gets the GU ion data.
	/// </summary>
	/// <returns>The GU ion data.</returns>
	public GuiData GetGUIData()
	{
		return guiData;
	}

	/// <summary>
	/// Guis the event.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	public void GUIEvent(int eventType)
	{
		//进入关卡UI, 三星领奖部分 的点击事件
		if (guiData.filterEvent != -1 && guiData.filterEvent != eventType)
		{
			return;
		}
		// The event type is recorded before the guide check, so it is stored even when the guide
		// then blocks the event.
		Control.guiManager.currentGUIEventType = eventType;
		if (!Control.myGuideManager.CanTriggerUiEvent())
		{
			return;
		}

		if (!guiData.isFocus || !Control.inputManager.GetState())
		{
			return;
		}

		switch (eventType)
		{
			case 1://关
			{
				Control.guiManager.CloseGUI();
			}
			break;
			case 2:
			{
				// GUIEvent does not bound the index itself; only the arrow visibility in Window
				// limits it.
				FubenManager.iSelectedIndex -= 1;
				this.currChapter = FubenManager.GetCurrChapterInfo (currChapter);
			}
			break;
			case 3:
			{
				FubenManager.iSelectedIndex += 1;
				this.currChapter = FubenManager.GetCurrChapterInfo (currChapter);
			}
			break;
			case 4:
			{
				// Only a positive checkpoint id opens the detail screen.
				if (clickCheckpoint > 0)
				{
					Control.guiManager.OpenGUI(FubenInfoGUI.Instance(clickCheckpoint));
				}
			}
			break;
			case 5:
			{
				FubenManager.HandleGetChapterAward(true,currChapter.iChapterID,clickStoreNeedApp);//请求
			}
			break;
			case 6:
			{
				// The reward viewer opens only for a non-empty list, titled with the star
				// threshold.
				if(clickStore != null && clickStore.Length >0){
					Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(clickStore,string.Format("累积{0}星奖励",clickStoreNeedApp)));
				}
			}
			break;
			default:
			break;
		}
	}

	/// <summary>
	/// Sets the foucs.
	/// </summary>
	/// <param name="ok">If set to <c>true</c> ok.</param>
	public void SetFoucs(bool ok)
	{
		// GUIEvent ignores every event while isFocus is false.
		guiData.isFocus = ok;
	}
}
