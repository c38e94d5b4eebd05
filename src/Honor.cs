/*
 * Holds data for Honor, its groups and its attribute pairs, plus HonorSlot, which holds two
 * Honors. Honor loads its icon lazily and releases it in Free, and it computes a local countdown
 * against Time.time. HonorSlot sorts its pair of Honors into an EHonorSlotFlag.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// 属性
public class Attri
{
    public byte type;			// 属性类型
    public int value;			// 属性数值
}

// 称号组
public class HonorGroup
{
    public byte id;				// ID
    public string name;			// 类型
}

// 称号
public class Honor
{
    public int id;              // 称号ID
    public bool locked;         // 是否已锁定(永久称号才有)
    public string name;		    // 名称
    public string icon_file;	// 图标文件名
    public byte group_id;		// 类型
    public EHonorType type;   // 状态 "永久" : "临时"
    public int left_time;	    // 有效时长
    public string desc;		    // 描述
    public List<Attri> attris;	        // 属性
    public List<string> effects;        // 特效名称
    public string adron;		// 头托名称
    public int start_time = -1;	// 开始计时时间

    // 有效时间
    public float ValidTime
    {
        // Counts down only for an unlocked Honor whose left_time is not -1 and whose start_time is
        // 0 or more: left_time 600, start_time 100 and Time.time 160 give 540. The result is not
        // clamped, so it drops below zero once left_time seconds have passed; in every other case
        // left_time is returned as is.
        get
        {
            // 若已佩戴且为临时称号,那么显示为本地计算的倒计时
            return (!locked && left_time != -1 && start_time >= 0) ? (left_time - (Time.time - start_time)) : left_time;
        }
    }

    private Texture icon_tex;	// 图标资源
    private bool loaded_icon;	// 标记是否请求过图标资源

    // 读取图标资源
    public Texture icon
    {
        get
        {
            // A load that returned nothing still sets loaded_icon, so it is not retried.
            if (!icon_tex &&
                !loaded_icon &&
                icon_file != null && icon_file.Length > 0
                )
            {
                icon_tex = Resource.GetIcon(icon_file, 0, 0, false, false);
                loaded_icon = true;
            }
            return icon_tex;
        }
    }

    // 释放图标资源
    public void Free()
    {
        // Clearing both fields lets the next icon read load the file again.
        if (icon_file != null && icon_file.Length > 0 &&
            icon_tex &&
            loaded_icon
            )
        {
            Resource.FreeIcon(icon_file);
            icon_tex = null;
            loaded_icon = false;
        }
    }
}

// 称号套管理
public class HonorSlot
{
    public byte slot_id;            // 套管ID
    public Honor[] honors = new Honor[2];	// 称号

    public HonorSlot()
    {
    }

    public HonorSlot(HonorSlot source)
    {
        // Copies the Honor references, so the two arrays are separate but the Honor objects are
        // shared.
        slot_id = source.slot_id;
        honors[0] = source.honors[0];
        honors[1] = source.honors[1];
    }

    // 称号套中的称号类型
    public EHonorSlotFlag ContentFlag
    {
        get
        {
            // && binds tighter than ||, so Half means exactly one side is filled and that Honor is
            // Exclusive; two Honors, or a lone non-Exclusive one, give Full.
            if (honors[0] == null && honors[1] == null)
            {
                // 无称号
                return EHonorSlotFlag.Empty;
            }
            else if (honors[0] != null && honors[0].type == EHonorType.Exclusive &&
                     honors[1] == null ||
                     honors[1] != null && honors[1].type == EHonorType.Exclusive &&
                     honors[0] == null
                     )
            {
                // 半永久
                return EHonorSlotFlag.Half;
            }
            else
            {
                // 全临时
                return EHonorSlotFlag.Full;
            }
        }
    }
}
