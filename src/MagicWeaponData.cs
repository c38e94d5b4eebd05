/*
 * Data types for weapon slots, pieces, attributes and weapons, plus BaptizeReq. MagicWeaponPiece,
 * MagicWeapon and BaptizeReq each repeat the same icon pattern. On first use, the icon getter
 * loads the texture through Resource.GetIcon. Free returns it through Resource.FreeIcon, and a
 * later read then loads it again.
 */
using System.Collections.Generic;
using UnityEngine;

// 法宝插槽
public class MagicWeaponSlot
{
    public byte slot_id;			// 插槽ID
    public byte lock_flag;			// 是否被锁住(跟随角色升级解锁)
    public short unlock_lv_req;	    // 解锁所需角色等级
    /// <summary>
    /// Starts at -1, the same default as MagicWeapon.id.
    /// </summary>
    public int magic_weapon_id = -1;	// 镶嵌在插槽上的法宝
}

// 法宝碎片
public class MagicWeaponPiece
{
    public byte slot;
    public int prop_id;
    public string icon_file;
    public short level;
    public int fed_count;
    public int max_need;
    /// <summary>
    /// Gives the progress as a fraction: fed_count 3 and max_need 10 give 0.3. Because this is
    /// float division, max_need 0 yields Infinity, or NaN when fed_count is also 0, instead of
    /// throwing.
    /// </summary>
    public float updata_percent
    {
        get
        {
            return fed_count / (float)max_need;
        }
    }

    private Texture icon_tex;	// 图标资源
    private bool loaded_icon;	// 标记是否请求过图标资源

    // 读取图标资源
    public Texture icon
    {
        get
        {
            // A failed load still sets loaded_icon, so it is not retried; Free clears the flag
            // only when a texture is held.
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
        // Resetting both fields after FreeIcon lets the next icon read load the file again.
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

public class MagicWeaponAtti
{
    public byte slot_id;
    public short activate_lv_req;
    public short type;
    public int value;
    public byte quality;
    public byte max_quality;
    public bool locked;
}

// 法宝
public class MagicWeapon
{
    public int id = -1;				// ID
    public string name;			    // 名称
    public string desc;             // 描述
    public string icon_file;		// 图标文件名
    public string model_file;		// 模型文件名
    public short level;			    // 品阶
    public short upgrade_lv_req;	// 升级所需的角色等级
    public int skill_cd;			// 技能CD
    public bool activated;		    // 是否已开放
    public List<MagicWeaponPiece> pieces;	// 碎片
    public List<MagicWeaponAtti> attis;	    // 属性
    public int activated_attis;	// 已激活属性加成数量
    private Texture icon_tex;	    // 图标资源
    private bool loaded_icon;	    // 标记是否请求过图标资源

    // 读取图标资源
    public Texture icon
    {
        get
        {
            // Same single-attempt load as MagicWeaponPiece.icon: loaded_icon blocks a second
            // Resource.GetIcon call.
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
        // Releases only when a texture was actually loaded; otherwise nothing is passed to
        // Resource.FreeIcon.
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

public class BaptizeReq
{
    public byte lock_num;
    public int prop_id;
    public string prop_name;
    public string icon_file;
    public byte prop_quality;
    public short prop_count;

    private Texture icon_tex;	    // 图标资源
    private bool loaded_icon;	    // 标记是否请求过图标资源

    // 读取图标资源
    public Texture icon
    {
        get
        {
            // Loaded on the first read and kept cached until Free.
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
        // Both fields must be reset together; with icon_tex null but loaded_icon still true, the
        // getter would neither reload nor return a texture.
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
