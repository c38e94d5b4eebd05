/*
 * Asset-load callbacks that spawn dropped items. DropAssetEvent instantiates the loaded model at
 * the drop's position, attaches and initializes a DropState, and for drops whose bIdType is not 1
 * queues a second load of a quality-indexed effect. DropEffectAssetEvent then instantiates that
 * effect as a child of the drop object. Load failures are ignored by both.
 */
using UnityEngine;
using ComponentEngine;

/**
 * 物品掉落资源事件
 */
public class DropAssetEvent : IAssetEvent
{
    public Drop data;


    public DropAssetEvent(string asset, Drop data) : base(asset)
    {
        this.data = data;
    }

    private static string[] drop_effect = new string[]
    {
        "gx_baiguang",
        "gx_lvguang",
        "gx_languang",
        "gx_ziguang",
        "gx_chengguang",
        "gx_jinguang"
    };

    public override bool OnAssetLoad(Asset asset)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(asset.main_asset, data.pos, Quaternion.identity);
        DropState state = obj.AddComponent<DropState>();
        state.InitData(data, null);

        if (data.bIdType != 1)
        {
            // bPinZhi is clamped to the table's indexes 0..5 and written back to the drop, so
            // quality 9 picks the last entry and the drop keeps the clamped value.
            data.bPinZhi = (byte)Mathf.Clamp(data.bPinZhi, 0, drop_effect.Length - 1);
            Control.assetManager.LoadAsset(new DropEffectAssetEvent(drop_effect[data.bPinZhi], obj), Resource.S_DIR + "ef/sk/");
        }
        return true;
    }

    public override void OnAssetLoadFailed(string error)
    {
    }
}

/**
 * 物品掉落特效资源事件
 */
public class DropEffectAssetEvent : IAssetEvent
{
    public GameObject root;

    public DropEffectAssetEvent(string asset, GameObject data) : base(asset)
    {
        this.root = data;
    }

    public override bool OnAssetLoad(Asset asset)
    {
        // A drop object destroyed before the effect finished loading compares equal to null under
        // Unity, so nothing is spawned and false is returned.
        if (root == null) return false;

        // The effect is created at the root's position, then reparented and given a zero local
        // position, so it sits at the drop's origin and moves with it.
        GameObject ef = (GameObject)GameObject.Instantiate(asset.main_asset, root.transform.position, Quaternion.identity);
        ef.transform.parent = root.transform;
        ef.transform.localPosition = Vector3.zero;
        return true;
    }

    public override void OnAssetLoadFailed(string error)
    {
    }
}
