/*
 * Plain record of one monster placement in a scene: ids, facing, position, timing, and event, AI
 * and strXuluo strings that default to null.
 */
using UnityEngine;

public class SceneMonster
{
	public int		iScene;
	public int 		iActorId;
	public int 		iEventId;
	public int		iFenQu;
	public int 		iXuhao;
	public int 		iTempleteId;
	public string 	strName;
	public Vector3 	dir;
	public Vector3 	bornPos;
    public int      iBornTime;      //由配表时间控制
    public float    fBornDuration;  //后台存储用
	public string 	strEvents        = null;
	public string	strAi            = null;
	public string	strXuluo         = null;
}
