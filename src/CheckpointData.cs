/*
 * Holds one checkpoint's detail data and derives display values from it. Setting LimitTime also
 * refreshes strLimitTime. ModifyEnterTime recomputes iSurpTime and iSurpBuyTime from the enter,
 * buy and total counters plus the VIP permission's buy limit, so it must be rerun after those
 * counters change.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckpointData
{
	public int iChapterIndex;
	public int iMainFubenIndex;
	
	
	public int iCheckPointId;
	public int iFighting;
	public byte bdifficulty;
	public int iSpentTili;
	int iLimitTime;
	public int LimitTime{
		get{
			return iLimitTime;
		}
		set{
			iLimitTime = value;
			// Zero or negative means no time limit; otherwise the text comes from
			// Utils.TimeFormate.
			if(iLimitTime <= 0)
			{
				strLimitTime = "不限时";
			}
			else
			{
				strLimitTime = Utils.TimeFormate(value,false);
			}
		}
	}
	public string strLimitTime;
	public bool isCanTeam;
	public string strName;
	public Texture2D fubenIcon;
	public Texture2D monsterIcon;
	public string strFubenIcon;
	public string strMonsterIcon;
	public int iAppraisal;
	public int iMopUpApp;
	
	public string strDes;
	#region BestFinishRole
	public class BestFinishRole {
		public int iRole;
		public string strName;
	}
	#endregion
	
	
	public byte bTyprForBuy;
	public int iValueForBuy;
	
	
	public Reward[] firstFinishAward;
	public Reward[] finishAward;
	public float fFinishTime;
	public int iHadEnterTime;
	public int iHadBuyTime;
	public int iTotalEnterTime;
	public int iSurpTime;
	public int iSurpBuyTime;
	public string strDifficult;
	public string strFinish;
	public bool isTeamZone;
	public int state;
	public string strOpen;
	public int iBlindFuben;
	
	//计算剩余进入和购买次数
	public void ModifyEnterTime()
	{
		
		// A total of -1 marks unlimited entries and passes straight to iSurpTime, leaving
		// iSurpBuyTime as it was.
		if(iTotalEnterTime == -1)
		{
			iSurpTime = -1;
		}else
		{
			int buyNumber = 0;
			VIPPermission permission = Control.vipManager.GetPermissonBuyEnum(EnumPermission.FuBenBuyTotalCount);
			
			if(permission != null)
			{
				buyNumber = permission.iTotalCount;
			}
			
			// A missing permission or a negative count means no buys allowed.
			buyNumber = Mathf.Max(0,buyNumber);
			
			// Bought entries add to the base total; e.g. total 5, bought 2, entered 4 leaves 3,
			// and a buy limit of 3 leaves 1 buy.
			iSurpTime = iTotalEnterTime + iHadBuyTime - iHadEnterTime;
			
			iSurpBuyTime = buyNumber - iHadBuyTime;
			
			// Both counts are clamped at zero, so overspent counters show 0.
			iSurpTime = Mathf.Max(0,iSurpTime);
			
			iSurpBuyTime = Mathf.Max(0,iSurpBuyTime);
		}
		
	}
	
	public bool hadGetIndetailInfo;
	

	
	
	
	public List<CompleteFubenNeed> listCompleteNeed;
	
}
