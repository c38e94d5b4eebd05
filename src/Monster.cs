/*
 * Plain record of one monster's spawn settings: model, name, AI, alert and chase ranges, facing,
 * position, event, skill ids, effect ids, scale and skin. Effect ids and camp default to 0 and
 * both scales to 1.
 */
using UnityEngine;


public class Monster
{
    public int      lActorId;
    public string   strModel;
    public string   strName;
    public bool     slowFlag;
    public float    fAlertRange;
    public float    fCharseRange;
    public Vector3 dir;
    public Vector3 bornPos;
    public string   strAi;
    public byte     bAiSpeed;
    public int      iEvent;
    public int[] skills;

    public int iBlindVisual = 0;
    public int iCamp = 0;
    public int iBornVisual = 0;
    public int iBornAction = 0;
    public int iHitVisual = 0;
    public int iNormalDeathVisual = 0;
    public int iCritDeathVisual = 0;

    public float fSize = 1.0f;
    public float fVisualScale = 1.0f;

    public Color skinColor;
    public string strSkinTex;
}
