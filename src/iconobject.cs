/*
 * Base for objects with one lazily loaded icon: Icon fetches it from Resource.GetIcon on first
 * access and caches it, and FreeIcon releases it once and resets the flag so the next access
 * reloads. Subclasses override FreeIcon to release extra textures after calling the base.
 */
using System.Xml.Serialization;
using UnityEngine;

/**
 * 道具信息
 */
public class IconObject
{
    public string icon_file;
    private bool is_loaded;
    private Texture2D icon;
    public Texture2D Icon
    {
        get
        {
            if (!is_loaded)
            {
                icon = Resource.GetIcon(icon_file);
                is_loaded = true;
            }
            return icon;
        }
    }

    public virtual void FreeIcon()
    {
        if (is_loaded)
        {
            Resource.FreeIcon(icon_file);
            icon = null;
            is_loaded = false;
        }
    }
};
