/*
 * Turns a checkpoint's position strings into UI-scaled points, then places template rects relative
 * to them. InitDrawPos must run before ComputeRect, which reads startPoint and linePos. A point
 * that cannot be parsed becomes (-1000,-1000).
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class Checkpoint
{
	public bool isMain;
	public int iCheckpointId;
	public string strName;
	public string strIcon;
	public int iAppraisal;
	
	public Vector2 pos;
	public Vector2[] linePos;
	public List<int> regional;
	public byte bdifficulty;
	
	
	public bool Regional;
	public Vector2 startPoint;
	public Rect iconRect;
	public Rect typeRect;
	public Rect nameRect;
	public Rect nameBgRect;
	public Rect linkRect;
	public Rect[] appRects;
	public Rect[] linkRects;
	
	
	//计算相关区域
	public void ComputeRect(Rect icon,Rect type,Rect name,Rect nameBg,Rect[] app,Rect link){
		// Each template rect is relative, so adding startPoint moves it onto the checkpoint and
		// keeps its size; e.g. startPoint (100,50) and icon (10,5,40,40) give (110,55,40,40).
		iconRect = new Rect(startPoint.x+icon.x,startPoint.y+icon.y,icon.width,icon.height);
		typeRect = new Rect(startPoint.x+type.x,startPoint.y+type.y,type.width,type.height);
		nameRect = new Rect(startPoint.x+name.x,startPoint.y+name.y,name.width,name.height);
		nameBgRect = new Rect(startPoint.x+nameBg.x,startPoint.y+nameBg.y,nameBg.width,nameBg.height);
		
		// With a null app array, appRects keeps its earlier value.
		if(app!=null){
			appRects = new Rect[app.Length];
			for(int i=0;i<app.Length;i++)
				appRects[i] = new Rect(startPoint.x+app[i].x,startPoint.y+app[i].y,app[i].width,app[i].height);
		}
		
		// Link rects sit at the absolute line points, not offset by startPoint, and all take the
		// size of link.
		if(linePos!=null){
			linkRects = new Rect[linePos.Length];
			for(int i=0;i<linePos.Length;i++)
				linkRects[i] = new Rect(linePos[i].x,linePos[i].y,link.width,link.height);
		}
		
	}
	
	//解析副本显示位置
	public void InitDrawPos(string[] pos){
		// Empty input leaves startPoint and linePos unchanged.
		if(pos==null||pos.Length<1){
			return;
		}
		// The first entry is the start point; every later entry becomes a line point.
		startPoint = GetVector2(pos[0]);
		
		List<Vector2> lineList = new List<Vector2>();
		for(int i=1;i<pos.Length;i++){
			lineList.Add(GetVector2(pos[i]));
		}
		linePos = lineList.ToArray();
	}
	
	//解析点数据
	Vector2 GetVector2(string pos)
	{
		// Expects "x,y" and ignores extra parts; e.g. "10,20" with scales 2 and 1.5 gives (20,30).
		string[] strPos = pos.Split(',');
		if(strPos!=null&&strPos.Length>=2){
			try{
				float xPos = float.Parse(strPos[0])*GUIManager.scaleUIX;
				float yPos = float.Parse(strPos[1])*GUIManager.scaleUIY;
				return new Vector2(xPos,yPos);
			}
			catch(Exception){
				
			}
		}
		// Used for too few parts or a failed parse.
		return new Vector2(-1000,-1000);
	}
	
	
	public int iChapterIndex;
	
	public int iChapterId;
	
	public int iIndex;
}
