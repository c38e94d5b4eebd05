/*
 * Asset callback that reports every loaded visual asset as handled without using it and ignores
 * load failures.
 */
using UnityEngine;

public class VisualRequest : IAssetEvent
{
    public VisualRequest(string assetName)
        : base(assetName)
    {
    }

    public override bool OnAssetLoad(Asset asset)
    {
        return true;
    }
    public override void OnAssetLoadFailed(string error)
    {
    }
}
