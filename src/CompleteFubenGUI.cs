/*
 * Shows the results panel after a dungeon run, built from a server message. The singleton is
 * fetched with Instance, InitAttribute reads the message, and Init then builds the layout and
 * animation state from the fields it set, so the message must be parsed first. Each frame, Action
 * advances two animations in turn: first the condition stars scale in, then the rating textures
 * slide in from the left. Draw renders the panel, and the action button appears only once the
 * slide has finished. Button clicks go through GUIEvent, which pages the reward rows, opens reward
 * details, opens the flop panel, exits, or returns to town.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//副本通关
public  class CompleteFubenGUI:IGUI
{
	/// <summary>
	/// Total stars for a run; the first condition starts with all of them and gives one to each
	/// extra condition in InitAttribute.
	/// </summary>
	public const int MAX_STAR_VALUE = 3;
	/// <summary>
	/// Number of reward slots shown per page, which is also the size of each reward rect array
	/// built in Init.
	/// </summary>
	public const int DROP_PER_LINE = 3;
	private  GuiData  guiData;
	private  GUIResource guiRes;
	static private CompleteFubenGUI completeFubenGUI;
	private CompleteFubenGUI ()
	{
	
	}
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	/// <summary>
	/// Lazily creates the single instance; Close sets it back to null, so the next call starts from
	/// fresh field defaults.
	/// </summary>
	static public CompleteFubenGUI Instance()
	{
		if(null == completeFubenGUI)
		{
			completeFubenGUI = new CompleteFubenGUI();
		}
		return completeFubenGUI;
	}
	private int iSceneId;
	private ComponentEngine.ESceneType iSceneType;
	private bool isFinish;
	private int iAppraisal;
	private float fCompleteTime;
	private byte iTowerCount;
	private int iTili;
	private byte iFreeFlopTime;
	private byte iPayFlopTime;
	private byte iPayFlopType;
	private int iPayFlopValue;
	/// <summary>
	/// Reads the message strictly in sequence: scene id, type, finish flag, time, appraisal, extra
	/// conditions, tower count, three reward lists and flop info. Any change to the read order
	/// misaligns every later field. Returns the shared instance after applying side effects to
	/// player currency and scene progress.
	/// </summary>
	public CompleteFubenGUI InitAttribute(Message reMsg)
	{
		iSceneId = reMsg.GetInt();
		iSceneType = (ComponentEngine.ESceneType)reMsg.GetByte();
		isFinish = ((1==reMsg.GetByte())?true:false);
		fCompleteTime = reMsg.GetFloat();
		iAppraisal = reMsg.GetByte();

		List<CompleteFubenNeed> completeFubenNeedList = new List<CompleteFubenNeed>();
		//通关需求
		{
			// Entry 0 is always the clear-the-dungeon condition, and its completion is the finish
			// flag.
			CompleteFubenNeed need = new CompleteFubenNeed();
			need.strComplete = "通关副本";
			need.iStar = MAX_STAR_VALUE;
			need.isComplete = isFinish;
			completeFubenNeedList.Add(need);
		}

		short iCompleteCount = reMsg.GetShort();
		// Each extra condition is worth one star and takes one from entry 0. With two extra
		// conditions, entry 0 ends with 3 - 2 = 1 star, so the stars still add up to three.
		for(int i=0; i<iCompleteCount; i++)
		{
			CompleteFubenNeed need = new CompleteFubenNeed();
			need.type = reMsg.GetByte();
			need.value = reMsg.GetInt();
			need.iStar = 1;
			need.strComplete = string.Format("通关耗时少于{0}秒",need.value);
			// Type 2 is worded as a minimum-health percentage; every other type keeps the
			// time-limit text set just above.
			if(need.type == 2)
			{
				need.strComplete = string.Format("血量不曾低于{0}%",need.value);
			}
			need.isComplete = ((1==reMsg.GetByte())?true:false);
			completeFubenNeedList[0].iStar--;
			completeFubenNeedList.Add(need);
		}
		completeNeed = completeFubenNeedList.ToArray();
		iTowerCount = reMsg.GetByte();

		List<Reward> awardList = new List<Reward>();
		short iDropItemCount;
		//首次通关奖励
		iDropItemCount = reMsg.GetShort();
		// First-clear rewards. Type 1 items are credited to the player's currency at once and
		// logged to statistics; other types are only listed.
		for(int i=0; i<iDropItemCount; i++)
		{
			Reward item = new Reward();
			item.iType = reMsg.GetByte();
			item.id = reMsg.GetInt();
			item.iNum = reMsg.GetInt();
			item.strName = reMsg.GetString();
			item.strIcon = reMsg.GetString();
			item.iQuality = reMsg.GetByte();
			item.iPlayerLevel = reMsg.GetShort();
			item.strDes = reMsg.GetString();
			// Marks the item so DrawFinishAward overlays images[14] on it.
			item.isFirstFinish = true;
			if(item.iType == 1)
			{
				PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)item.id,item.iNum,EnumManager.EconomicValueFrom.eEVF_Award_Checkpoint);
				Statistics.OnReward(item.iNum,string.Format("通关-首通奖励:{0}",EnumManager.strEnumEconomicValue[item.id]));
			}
			awardList.Add(item);
		}
		//通关奖励
		iDropItemCount = reMsg.GetShort();
		// Normal clear rewards go into the same list, so finishAward holds first-clear items
		// followed by these.
		for(int i=0; i<iDropItemCount; i++)
		{
			Reward item = new Reward();
			item.iType = reMsg.GetByte();
			item.id = reMsg.GetInt();
			item.iNum = reMsg.GetInt();
			item.strName = reMsg.GetString();
			item.strIcon = reMsg.GetString();
			item.iQuality = reMsg.GetByte();
			item.iPlayerLevel = reMsg.GetShort();
			item.strDes = reMsg.GetString();
			if(item.iType == 1)
			{
				PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)item.id,item.iNum,EnumManager.EconomicValueFrom.eEVF_Award_Checkpoint);
				Statistics.OnReward(item.iNum,string.Format("通关-通关奖励:{0}",EnumManager.strEnumEconomicValue[item.id]));
			}
			awardList.Add(item);
		}
		finishAward = awardList.ToArray();

		// The list is reused for drops after finishAward already holds its own array copy.
		awardList.Clear();
		//通关掉落
		iDropItemCount = reMsg.GetShort();
		for(int i=0; i<iDropItemCount; i++)
		{
			Reward item = new Reward();
			item.iType = reMsg.GetByte();
			item.id = reMsg.GetInt();
			item.iNum = reMsg.GetInt();
			item.strName = reMsg.GetString();
			item.strIcon = reMsg.GetString();
			item.iQuality = reMsg.GetByte();
			item.iPlayerLevel = reMsg.GetShort();
			item.strDes = reMsg.GetString();
			if(item.iType == 1)
			{
				PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)item.id,item.iNum,EnumManager.EconomicValueFrom.eEVF_Award_Checkpoint);
				Statistics.OnReward(item.iNum,string.Format("通关-掉落奖励:{0}",EnumManager.strEnumEconomicValue[item.id]));
			}
			awardList.Add(item);
		}
		dropAward = awardList.ToArray();
		awardList.Clear();
		awardList = null;

		short iFlopInfo = reMsg.GetShort();
		iFreeFlopTime = 0;
		iPayFlopTime = 0;
		iPayFlopType = 0;
		iPayFlopValue = 0;
		// A positive count means four flop fields follow; otherwise the free and paid flop counts
		// stay zero, and Window then offers exit or return instead of flop.
		if(iFlopInfo >0)
		{
			iFreeFlopTime = reMsg.GetByte();
			iPayFlopTime = reMsg.GetByte();
			iPayFlopType = reMsg.GetByte();
			iPayFlopValue = reMsg.GetInt();
		}

		// Records the result with the manager matching the scene type; other scene types update
		// nothing here.
		switch(iSceneType)
		{
		case ComponentEngine.ESceneType.ECheckpoint:
			FubenManager.ModifyCrossingState(iSceneId,(byte)iAppraisal);
			FubenManager.ReduceEnterTime(iSceneId,EnumManager.ConsumeFrom.eCF_Fuben_Complete);
			break;
		case ComponentEngine.ESceneType.ETrial:
			TrialsGUI.ReduceEnterTime(EnumManager.ConsumeFrom.eCF_Trial_Complete);
			break;
		case ComponentEngine.ESceneType.ETower:
			TowerGUI.ModifyCrossingState(iSceneId,(byte)iAppraisal);
			break;
		case ComponentEngine.ESceneType.ETeamFuben:
			TeamFubenGUI.ModifyCrossingApp(iSceneId,(byte)iAppraisal);
			break;
		}
		if(PlayerManager.playerState.IsAiControl)
		{
			PlayerManager.playerState.EndAiControl();
		}
		return completeFubenGUI;
	}
	/// <summary>
	/// Builds rects and animation state from guiRes, plus isFinish, iAppraisal and completeNeed set
	/// by InitAttribute. There are three condition rows, each with a name rect and a starting star
	/// rect; later stars sit fStarWidth apart.
	/// </summary>
	public void Init()
	{
		guiData = new GuiData();
		guiData.isShow = false;
		guiData.id = (int)GuiIndex.GI_CompleteFuben;
		guiData.isSingleUI = true;
		guiRes = new GUIResource("CompleteFubenGUI");
		guiData.x = (int)guiRes.ox;
		guiData.y = (int)guiRes.oy;
		guiData.width = guiRes.width;
		guiData.height = guiRes.height;

		//初始化通关需求名称和星星的位置
		{
			completeNeedNameRect = new Rect[3];
			completeNeedNameRect[0] = guiRes.rects[32];
			completeNeedNameRect[1] = guiRes.rects[37];
			completeNeedNameRect[2] = guiRes.rects[39];

			completeNeedStarRect = new Rect[3];
			completeNeedStarRect[0] = guiRes.rects[36];
			completeNeedStarRect[1] = guiRes.rects[13];
			completeNeedStarRect[2] = guiRes.rects[1];
			fStarWidth = (guiRes.rects[11].x - guiRes.rects[36].x);
		}
		//初始化通关奖励和掉落奖励数量
		{
			// Count labels keep the same offset from their icon as rects[10] has from rects[17].
			// Slot i is shifted right by i*fLinePos, so slot 2 sits two line steps from the first.
			float fPosX = guiRes.rects[10].x - guiRes.rects[17].x;
			float fPosY = guiRes.rects[10].y - guiRes.rects[17].y;
			float fLinePos = guiRes.rects[18].x - guiRes.rects[17].x;
			finishAwardRects = new Rect[3];
			finishAwardCountRects = new Rect[3];
			dropAwardRects = new Rect[3];
			dropAwardCountRects = new Rect[3];
			for(int i=0; i<DROP_PER_LINE; i++)
			{
				finishAwardRects[i] = guiRes.rects[17];
				finishAwardRects[i].x = finishAwardRects[i].x +i*fLinePos;
				finishAwardCountRects[i] = guiRes.rects[10];
				finishAwardCountRects[i].x = finishAwardRects[i].x + fPosX;
				finishAwardCountRects[i].y = finishAwardRects[i].y + fPosY;

				dropAwardRects[i] = guiRes.rects[19];
				dropAwardRects[i].x = dropAwardRects[i].x +i*fLinePos;
				dropAwardCountRects[i] = guiRes.rects[10];
				dropAwardCountRects[i].x = dropAwardRects[i].x + fPosX;
				dropAwardCountRects[i].y = dropAwardRects[i].y + fPosY;
			}
		}

		// Speed is chosen so the distance rects[33].x is covered in fStarsMoveTime (0.5 s);
		// entries whose end x lies farther away take longer.
		fStarsMoveSpeed = guiRes.rects[33].x/fStarsMoveTime;
		if(isFinish)
		{
			// With a rating, the scale phase runs first and the slide index is set only when it
			// ends, so -1 draws nothing from moveRects meanwhile.
			iCurrMoveIndex = -1;
			if(iAppraisal >0 )
			{
				if(completeNeed != null && completeNeed.Length > 0)
				{
					isScaleCompleteNeed = true;
					iCurScaleCompleteNeed = 0;
					// Starting at -1 means the first ease pass scales no star and acts as a short
					// delay before star 0.
					iCurScaleApp = -1;
					appPivot = new Vector2(completeNeedStarRect[0].x + completeNeedStarRect[0].width/2,completeNeedStarRect[0].y + completeNeedStarRect[0].height/2);
					fCurScale = 2;
					lastTime = Time.time;
				}

				// One banner plus one texture per rating star. For iAppraisal 2, entry 0 uses
				// rects[31] and entries 1 and 2 use rects[33], offset by 0 and 1 times
				// (rects[44].x - rects[33].x).
				moveRects = new Rect[iAppraisal+1];
				moveRects[0] = guiRes.rects[31];
				moveTexs = new Texture2D[iAppraisal+1];
				moveTexs[0] = guiRes.images[31];
				for(int i=1; i<moveTexs.Length; i++)
				{
					moveRects[i] = guiRes.rects[33];
					moveRects[i].x = guiRes.rects[33].x + (i-1)*(guiRes.rects[44].x - guiRes.rects[33].x);
					moveTexs[i] = guiRes.images[33];
				}
			}
			else
			{
				// A finish with no rating skips scaling and slides only the rects[31] banner in
				// from x 0.
				moveRects = new Rect[1];
				moveRects[0] = guiRes.rects[31];
				moveTexs = new Texture2D[1];
				moveTexs[0] = guiRes.images[31];
				isScaleCompleteNeed = false;
				iCurrMoveIndex = 0;
				startRect = moveRects[iCurrMoveIndex];
				startRect.x = 0;
				fEndPosX = moveRects[iCurrMoveIndex].x;
			}
		}
		else
		{
			// A failed run slides only the rects[4] texture and never scales stars.
			isScaleCompleteNeed = false;
			moveRects = new Rect[1];
			moveRects[0] = guiRes.rects[4];
			moveTexs = new Texture2D[1];
			moveTexs[0] = guiRes.images[4];
			iCurrMoveIndex = 0;
			startRect = moveRects[iCurrMoveIndex];
			startRect.x = 0;
			fEndPosX = moveRects[iCurrMoveIndex].x;
		}

		isFinishMoveApp = false;
		LoadIcon(ref finishAward);
		LoadIcon(ref dropAward);
	}
	/// <summary>
	/// Fetches 60x60 icons by name for each non-null reward; FreeIcon releases the same names.
	/// </summary>
	void LoadIcon(ref Reward[] awards)
	{
		if(awards != null)
		{
			foreach(Reward award in awards)
			{
				if(award == null) 
					continue;
				award.texIcon = Resource.GetIcon(award.strIcon,60,60  );
			}
		}
	}

	void FreeIcon(ref Reward[] awards)
	{
		if(awards != null)
		{
			foreach(Reward award in awards)
			{
				if(award == null) 
					continue;
				// Null or empty icon names are skipped so only loaded names are released.
				if(award.strIcon != null && award.strIcon != string.Empty)
				{
					Resource.FreeIcon(award.strIcon  );
				}
				award.texIcon = null;
			}
		}
	}
	public void Open()
	{
		guiData.isShow = true;
	}
	/// <summary>
	/// Frees GUI and icon resources and drops the singleton, so the panel must be rebuilt through
	/// Instance, InitAttribute and Init.
	/// </summary>
	public void Close()
	{
		guiData.isShow = false;
		guiData = null;
		guiRes.Free();
		FreeIcon(ref finishAward);
		FreeIcon(ref dropAward);

		// With no flop turns, the fight GUI countdown is set to 10 seconds here; otherwise it is
		// left unchanged.
		if(iFreeFlopTime+iPayFlopTime <= 0)
		{
			Control.fightGUI.fFubenCountDownTime = 10.0f;
		}
		completeFubenGUI = null;
	}
	float fStarsMoveTime = 0.5f;
	float fStarsMoveSpeed;
	int iCurrMoveIndex;
	Rect startRect;
	float fEndPosX;
	Rect[] moveRects;
	Texture2D[] moveTexs;

	bool isScaleCompleteNeed;
	int iCurScaleApp;
	int iCurScaleCompleteNeed;
	float fCurScale;
	Vector2 appPivot;
	float lastTime;

	int iStartFinishAwardIndex;
	Rect[] finishAwardRects;
	Rect[] finishAwardCountRects;

	Rect[] dropAwardRects;
	Rect[] dropAwardCountRects;
	int iStartDropIndex;
	Reward[] finishAward;
	Reward[] dropAward;
	Reward clickAward;
	Rect[] completeNeedNameRect;
	Rect[] completeNeedStarRect;
	CompleteFubenNeed[] completeNeed;
	float fStarWidth;
	/// <summary>
	/// Quintic ease-in: returns b + c*(t/d)^5. Called with b 2, c -1.5, d 0.5, it goes from 2 at t
	/// 0 to 0.5 at t 0.5 and crosses 1 near t 0.46 s, where Action stops the scale.
	/// </summary>
	float QuintEaseIn(float t, float b, float c, float d)
	{
		float ts= (t/=d)*t;
		float tc= ts*t;
		return c*tc*ts + b;
	}
	bool isFinishMoveApp;
	bool isFinishScaleApp;
	/// <summary>
	/// 动作控制，修改相关参数。
	/// </summary>
	public  void Action()
	{
		// Runs only while the panel has focus, so the animations pause when focus moves elsewhere.
		if(null != guiData && guiData.isFocus)
		{
			if(isScaleCompleteNeed)
			{
				if(fCurScale > 1.0f )
				{
					// Time since lastTime drives the ease; each star restarts it by resetting
					// fCurScale to 2 and lastTime to now.
					fCurScale = QuintEaseIn(Time.time - lastTime, 2,-1.5f,0.5f);
					if(fCurScale <= 1.0f ) 
					{
						iCurScaleApp ++;
						// Moves to the next star of the same condition while its index is below
						// that condition's star count.
						if(iCurScaleApp < completeNeed[iCurScaleCompleteNeed].iStar)
						{
							appPivot = new Vector2(completeNeedStarRect[iCurScaleCompleteNeed].x + completeNeedStarRect[iCurScaleCompleteNeed].width/2,completeNeedStarRect[iCurScaleCompleteNeed].y + completeNeedStarRect[iCurScaleCompleteNeed].height/2);
							appPivot.x +=  iCurScaleApp*fStarWidth;
							fCurScale = 2;
							lastTime = Time.time;
						}
						else
						{
							// Skips conditions that were not met. When the list runs out, the
							// scale phase ends and the slide of moveRects[0] starts from x 0.
							while(true)
							{
								iCurScaleCompleteNeed++;
								if(iCurScaleCompleteNeed < completeNeed.Length)
								{
									//如果达成了，则开始控制
									if(completeNeed[iCurScaleCompleteNeed].isComplete)
									{
										iCurScaleApp = 0;
										appPivot = new Vector2(completeNeedStarRect[iCurScaleCompleteNeed].x + completeNeedStarRect[iCurScaleCompleteNeed].width/2,completeNeedStarRect[iCurScaleCompleteNeed].y + completeNeedStarRect[iCurScaleCompleteNeed].height/2);
										appPivot.x +=  iCurScaleApp*fStarWidth;
										fCurScale = 2;
										lastTime = Time.time;
										break;
									}
								}
								else
								{
									isScaleCompleteNeed = false;
									isFinishMoveApp = true;
									if(moveRects.Length > 0)
									{
										isFinishMoveApp = false;
										iCurrMoveIndex = 0;
										startRect = moveRects[iCurrMoveIndex];
										startRect.x = 0;
										fEndPosX = moveRects[iCurrMoveIndex].x;
										
									}
									break;
								}
							}
						}
					}
				}
			}
			else
			{
				// Slides the current texture right, clamps it at its target, and then either moves
				// to the next entry with a sound or, after the last entry, sets isFinishMoveApp.
				if(!isFinishMoveApp && startRect.x < fEndPosX)
				{
					startRect.x +=fStarsMoveSpeed*Time.deltaTime;
					if(startRect.x > fEndPosX)
					{
						startRect.x = fEndPosX;
						if(iCurrMoveIndex < moveRects.Length-1)
						{
							Control.audioManager.PlaySound("yx_ui_tgxingxing",0,0);
						}
						if(iCurrMoveIndex < moveRects.Length-1)
						{
							iCurrMoveIndex ++;
							startRect = moveRects[iCurrMoveIndex];
							startRect.x = 0;
							fEndPosX = moveRects[iCurrMoveIndex].x;
						}
						else
						{
							// The index is pushed past the end so DrawMoveTex draws every entry at
							// its final rect.
							iCurrMoveIndex ++;
							isFinishMoveApp = true;
						}
					}
				}
			}

		}
	}
	/// <summary>
	/// 绘制UGGUI.
	/// </summary>
   	public  void Draw()
	{
		if(null != guiData && guiData.isShow)
		{
			GUI.BeginGroup(new Rect(guiData.x,guiData.y,guiData.width,guiData.height));
	     	Window(guiData.id);
	    	GUI.EndGroup();
		}
	}
	/// <summary>
	/// 具体执行绘制UGGUI的函数．
	/// </summary>
	/// <param name="windowId">Window identifier.</param>
	private void Window(int windowId)
	{
		GUI.DrawTexture(guiRes.rects[84],guiRes.images[84]);
		GUI.Label(guiRes.rects[38],"达成通关条件：",CommonText.str22leftStyles[1]);
		GUI.Label(guiRes.rects[45],"通关奖励",CommonText.str22leftStyles[1]);
		GUI.Label(guiRes.rects[46],"掉落奖励",CommonText.str22leftStyles[1]);
		DrawMoveTex();
		DrawCompleteNeed();
		DrawFinishAward();
		DrawDropAward();
		// Until the slide ends, no action button is drawn, so the player cannot leave during the
		// animation.
		if(!isFinishMoveApp)
		{
			return ;
		}
		//评星未完成 或者翻牌未完成
		if(( isFinish && iFreeFlopTime+iPayFlopTime >0))
		{
			if(MyGUI.Button(guiRes.rects[41],"翻牌",CommonStyle.buttonStyle))
			{
				GUIEvent(6);
			}
			
		}
		else if(isFinish)
		{
			if(MyGUI.Button(guiRes.rects[41],"退出",CommonStyle.buttonStyle))
			{
				GUIEvent(1);
			}
		}
		else if(MyGUI.Button(guiRes.rects[41],"回城",CommonStyle.buttonStyle))
		{
			GUIEvent(9);
		}
	}
	/// <summary>
	/// Entries already passed are drawn at their final rects, the current one at its moving
	/// startRect, and later ones not at all.
	/// </summary>
	private void DrawMoveTex()
	{
		if(moveRects.Length <= 0 ) return;
		for(int i=0; i<moveRects.Length; i++)
		{
			if(i < iCurrMoveIndex)
			{
				GUI.DrawTexture(moveRects[i],moveTexs[i]);
			}
			else if(i == iCurrMoveIndex)
			{
				GUI.DrawTexture(startRect,moveTexs[i]);
			}
		}
	}
	private void DrawCompleteNeed()
	{
		if(completeNeed != null && completeNeed.Length > 0)
		{
			for(int i=0; i<completeNeedNameRect.Length; i++)
			{
				// Only as many rows as there are name rects (three) are drawn, even if there are
				// more conditions.
				if(i>=completeNeed.Length) break;
				GUI.Label(completeNeedNameRect[i],completeNeed[i].strComplete,CommonText.str20leftStyles[10]);
				DrawStar(completeNeedStarRect[i],completeNeed[i].iStar,completeNeed[i].isComplete,i);
			}
		}
	}

	/// <summary>
	/// Stars of conditions not yet reached by the scale phase are drawn grey (images[43]). Met
	/// conditions are drawn lit (images[36]), unmet ones grey.
	/// </summary>
	void DrawStar(Rect start,int count,bool isComplete,int index)
	{
		if(count > 0)
		{
			Rect starRect = start;
			if(index > iCurScaleCompleteNeed)
			{
				for(int i=0; i<count; i++)
				{
					starRect.x = start.x + i*fStarWidth;
					GUI.DrawTexture(starRect,guiRes.images[43]);
				}
				return;
			}
			if(isComplete)
			{
				// During scaling, the star at iCurScaleApp is drawn at fCurScale around its rect;
				// the other stars of this condition are drawn lit over grey.
				if(isScaleCompleteNeed && index == iCurScaleCompleteNeed)
				{
					for(int i=0; i<count; i++)
					{
						starRect.x = start.x + i*fStarWidth;
						GUI.DrawTexture(starRect,guiRes.images[43]);
						if(iCurScaleApp == i)
						{
							Graphics.DrawScaleTexture(starRect,new Vector2(fCurScale,fCurScale),guiRes.images[36]);
						}
						else
						{
							GUI.DrawTexture(starRect,guiRes.images[43]);
							GUI.DrawTexture(starRect,guiRes.images[36]);
						}
							
					}
				}
				else
				{
					for(int i=0; i<count; i++)
					{
						starRect.x = start.x + i*fStarWidth;
						GUI.DrawTexture(starRect,guiRes.images[36]);
						
					}
				}
			}
			else
			{
				for(int i=0; i<count; i++)
				{
					starRect.x = start.x + i*fStarWidth;
					GUI.DrawTexture(starRect,guiRes.images[43]);
				}
			}
		}
	}

	void DrawFinishAward()
	{
		if( finishAward == null || finishAward.Length<1)
		{
			GUI.Label(guiRes.rects[49],"无",CommonText.str18leftStyles[10]);
			return ;
		}
		// Shows up to three rewards starting at the page index. With five rewards, page 0 shows 0
		// to 2 and the right arrow appears since 0+3<5; page 3 shows 3 and 4 and the left arrow
		// appears.
		int start = iStartFinishAwardIndex;
		for(int i=0; i<DROP_PER_LINE; i++)
		{

			if(finishAward.Length > start)
			{
				Graphics.DrawRewardInfo(finishAwardRects[i],finishAward[start],true);
				if(finishAward[start].isFirstFinish)
				{
					GUI.DrawTexture(finishAwardRects[i],guiRes.images[14]);

				}
				// An invisible button over the icon stores the reward and raises event 4 to show
				// its details.
				if(GUI.Button(finishAwardRects[i],string.Empty,GUIStyle.none))
				{
					clickAward = finishAward[start];
					GUIEvent(4);
				}
				start++;
			}
		}
		if(finishAward.Length >DROP_PER_LINE)
		{
			if(iStartFinishAwardIndex >=DROP_PER_LINE && GUI.Button(guiRes.rects[9],string.Empty,CommonStyle.leftPageBtnSmallStyle))
			{
			
				GUIEvent(7);
				 
			}
	
			if( iStartFinishAwardIndex+DROP_PER_LINE <finishAward.Length && GUI.Button(guiRes.rects[8],string.Empty,CommonStyle.rightPageBtnSmallStyle))
			{
				GUIEvent(8);
			}
		}
	}

	void DrawDropAward()
	{
		if(dropAward != null && dropAward.Length > 0)
		{
			// Same paging as finish rewards, using iStartDropIndex with events 2 and 3; there is
			// no first-clear overlay.
			int start = iStartDropIndex;
			for(int i=0; i<DROP_PER_LINE; i++)
			{
				if(start< dropAward.Length)
				{
					Graphics.DrawRewardInfo(dropAwardRects[i],dropAward[start],true);
					if(GUI.Button(dropAwardRects[i],string.Empty,GUIStyle.none))
					{
						clickAward = dropAward[start];
						GUIEvent(4);
					}
				}
				start++;
			}
			if(iStartDropIndex >=DROP_PER_LINE && GUI.Button(guiRes.rects[6],string.Empty,CommonStyle.leftPageBtnSmallStyle))
			{
				GUIEvent(2);
			}

			if( iStartDropIndex+DROP_PER_LINE <dropAward.Length && GUI.Button(guiRes.rects[47],string.Empty,CommonStyle.rightPageBtnSmallStyle))
			{
				GUIEvent(3);
			}
		}
		else
		{
			GUI.Label(guiRes.rects[2],"无",CommonText.str18leftStyles[10]);
		}

	}
	
	/// <summary>
	/// 检查鼠标所在的按钮
	/// </summary>
	/// <returns>The click button.</returns>
	public  int CurrentClickButton()
	{	
		// Always -1; this panel reports no hovered button.
		return( -1);
	}
	
	/// <summary>
	/// 绘制提示框。
	/// </summary>
	/// <param name="targetposition">Targetposition.</param>
	/// <param name="showme">是不是显示.</param>
	/// <param name="type">提示类型</param>
	public  void DrawHintBox(Rect targetposition,bool showme,HintType type)
	{
	
	}
	
	public GuiData GetGUIData()
	{
		return guiData;
	}
	
	/// <summary>
	/// When a filter is set, only the matching event passes. Actions also need focus and the input
	/// manager's state to be true, though the event type is recorded either way.
	/// </summary>
	public  void GUIEvent(int eventType)
	{
		if(guiData.filterEvent != -1 && guiData.filterEvent != eventType)
		{
			return;
		}
		Control.guiManager.currentGUIEventType = eventType;
		if(guiData.isFocus && Control.inputManager.GetState())
		{
			switch(eventType)
			{
			case 1://退出
				Control.guiManager.CloseGUI();
				break;
			case 2:
				iStartDropIndex -= DROP_PER_LINE;
				break;
			case 3:
				iStartDropIndex += DROP_PER_LINE;
				break;
			case 4:
				if(clickAward != null)
				{
					Control.packageManager.ViewReward(clickAward);
				}
				break;
			case 6://翻牌
				// Opens the flop panel with the four flop values read in InitAttribute, then
				// closes this panel by id, which sends Close through the GUI manager.
				Control.guiManager.OpenGUI(FlopGUI.Instance(iFreeFlopTime,iPayFlopTime,iPayFlopType,iPayFlopValue));
				Control.guiManager.CloseGUI(guiData.id);
				break;
			case 7:
				iStartFinishAwardIndex -= DROP_PER_LINE;
				break;
			case 8:
				iStartFinishAwardIndex += DROP_PER_LINE;
				break;
			case 9:
				// Return to town leaves through the dungeon manager without closing this panel
				// here.
				FubenManager.HandleExitCheckpoint(true,null);
				break;
			}
		}
	}
	
	/// <summary>
	/// Focus gates both Action and GUIEvent.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		guiData.isFocus = ok;
	}
}
