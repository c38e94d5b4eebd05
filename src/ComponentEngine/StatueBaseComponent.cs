using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// The pedestal model under a tower or statue, loaded from the effect folder. An attached
	/// pedestal is a child of the unit; otherwise it is only placed where the unit stands.
	/// </summary>
	public sealed class StatueBaseComponent : DomeComponent
	{
		GameObject model;

		public void SetModel(string file, bool attach)
		{
			AssetManager.Instance.LoadAsset(new LoadBaseEvent(file, this, attach), Resource.S_DIR + "ef/sk/");
		}

		public override void Deactivated()
		{
			if (model)
			{
				GameObject.Destroy(model);
			}
			base.Deactivated();
		}

		class LoadBaseEvent : IAssetEvent
		{
			StatueBaseComponent owner;
			bool attach;

			public LoadBaseEvent(string file_name, StatueBaseComponent owner, bool attach) : base(file_name)
			{
				this.owner = owner;
				this.attach = attach;
			}

			public override bool OnAssetLoad(Asset asset)
			{
				// The unit may be gone by the time the model arrives.
				if (!asset.main_asset || owner.Entity == null || !owner.Entity.Transform)
				{
					return false;
				}
				Transform unit = owner.Entity.Transform;
				owner.model = GameObject.Instantiate(asset.main_asset) as GameObject;
				owner.model.transform.position = unit.position;
				owner.model.transform.rotation = unit.rotation;
				if (attach)
				{
					owner.model.transform.parent = unit;
				}
				return true;
			}

			public override void OnAssetLoadFailed(string error)
			{
			}
		}
	}
}
