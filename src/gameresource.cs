/*
 * Reference-counted holder for one loaded texture or prefab. The constructor starts the count at
 * 1, Process(true) adds a reference, Process(false) removes one, and when the count falls below 1
 * the asset is released and Process returns true.
 */
using UnityEngine;

/**
 * 游戏资源
 * 数据保存，减少内存泄露
 */
public class GameResource
{
    public static short RES_TEXTURE = 1;
    public static short RES_PREFAB = 2;

    public Texture2D tex;
    public GameObject go;
    public int count;

    int type;


    bool isResLoad = false;
    /// <summary>
    /// A type other than RES_TEXTURE or RES_PREFAB stores neither tex nor go.
    /// </summary>
    public GameResource(Object obj, int type, bool resload = false)
    {
        this.type = type;
        if (type == RES_TEXTURE)
        {
            this.tex = (Texture2D)obj;
        }
        else if (type == RES_PREFAB)
        {
            this.go = (GameObject)obj;
        }

        this.count = 1;
        isResLoad = resload;
    }

    public bool Process(bool load)
    {
        if (load) count++;
        else count--;

        // Example: constructed at 1, Process(true) makes it 2, then two Process(false) calls bring
        // it to 0 and only the second returns true.
        if (count < 1)
        {
            if (type == RES_TEXTURE)
            {
                // Textures flagged resload at construction are released with
                // Resources.UnloadAsset; all others are destroyed with Destroy.
                if (isResLoad)
                {
                    // 中间代码层内存使用过高，对SceneMaterials场景门贴图进行销毁.
                    Resources.UnloadAsset(tex);
                }
                else {
                    GameObject.Destroy(tex);    
                }
              
                tex = null;
            }
            else if (type == RES_PREFAB)
            {
                GameObject.Destroy(go);
                go = null;
            }
            return true;
        }
        return false;
    }
}
