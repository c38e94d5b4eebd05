/*
 * Handles a loaded skill asset: the asset name is the skill id as text, and the main asset is
 * passed to the skill manager as a Skill. Load failures are ignored.
 */
using UnityEngine;

public class SkillRequest : IAssetEvent
{
    public SkillRequest(string assetName)
        : base(assetName)
    {
    }

    public override bool OnAssetLoad(Asset asset)
    {
        // int.Parse throws if the asset name is not a number.
        int iSkillId = int.Parse(AssetName);
        Control.skillManager.FinishLoadSkillResData(iSkillId, (Skill)asset.main_asset);
        return true;
    }

    public override void OnAssetLoadFailed(string error)
    {
    }
}
