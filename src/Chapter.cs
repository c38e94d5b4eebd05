/*
 * Plain data holder for a chapter: identifiers, name and description, the checkpoint list, a state
 * code and AppAward tiers, each pairing an iNeedApp threshold with rewards, claim flags and two
 * cached Rects.
 */
using UnityEngine;
using System.Collections.Generic;
public class Chapter 
{
	public int iChapterID;
	public int iScene;
	public int iLevel;
	public string strName;
	public string strDes;
	public int iCurrApp;
	public int iMaxApp;
	public List<Checkpoint> checkpoints;
	public bool hadLoadResource;
	
	//0.未开放，1.可开始，2.已通关把
	public int iState = 2;
	
	public class AppAward{
		public int iNeedApp;
		public Reward[] allAwards;
		public bool hadGet;
		public bool canGet;
		public Rect storeRect;
		public Rect valueRect;
	}
	public AppAward[] appAwards;
	public bool hadComputeRect;
	public AppAward currAward;
}
