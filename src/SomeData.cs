/*
 * Data holders for mounts. A Mount holds its visual forms, and each MountVisualize holds the
 * effect names it hides, its skill info and the props needed to own it forever or for a limited
 * time. MountProp recomputes its count color each time HadCount is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Mount
{
    public int          iRealId;                //真实id
    public int          iTemplateId;            //模板id
    public string       strName;                //名字
    public string       strIcon;                //图标
    public string       strModel;               //模型
    public float        fSpeed;                 //速度
    public float        fFightCoefficient;      //战斗力
    public float        fScale = 1.0f;          //放大比例
    
    public Color        skinColor;              //皮肤
    public bool         isBattle;               //是否出战
    public float        fSurTime;               //坐骑剩余时间    
    public long         recordTime;             //坐骑计时时间

    public GameObject   modelShow;              //Mount Model

    public GameObject[] visualizeModel;
    public Texture2D tex = null;

    public MountVisualize[] visualize;

    public int iCurrVisualize;

    public int iSelectedVisualize;

    public int iLastSelectedVisualize;

    public MountVisualize currVisualize;
}

public class MountVisualize
{
    public string strName;
    public byte iLevel;
    public bool isHad;

    public float fSurTime;
    public string strTex;
    public List<string> hideVisuals;

    /// <summary>
    /// Splits name on '|' into a new hideVisuals list. A null name leaves the list unchanged, and
    /// an empty name gives one empty entry.
    /// </summary>
    public void InitVisualNames(string name)
    {     
        if (name == null)
        {
            return;
        }

        string[] strVisuals = name.Split('|');
        if (strVisuals != null)
        {
            hideVisuals = new List<string>();

            foreach (string str in strVisuals)
            {
                hideVisuals.Add(str);
            }
        }
    }

    public MountProp foreverNeed;
    public MountProp limitTimeNeed;

    public string strSkillName;
    public int iSkillId;
    public string strSkillIcon;
    public string strSkillDes;
    public Texture2D skillTex = null;

    public string strIcon;

    public Texture2D icon = null;
}

public class MountProp
{
    public int iProp;
    public string strIcon;
    public string strName;
    public Texture2D icon = null;
    public int iNeedCount;
    /// <summary>
    /// Setting HadCount also picks iCountColor: 1 when the owned count reaches iNeedCount, 7
    /// otherwise. With a need of 3, having 3 gives 1 and having 2 gives 7. The color is recomputed
    /// only here, so set iNeedCount first.
    /// </summary>
    public int HadCount
    {
        get { return iHadCount; }
        set 
        {
            iHadCount = value;

            if (iHadCount >= iNeedCount)
            {
                iCountColor = 1;
            }
            else
            {
                iCountColor = 7;
            }
        }
    }

    private int iHadCount;
    public int iCountColor;
    public int iQuality;
}
